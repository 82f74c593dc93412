/*
 * Holds a single shared list of ChartData, reached through Instance.
 */
namespace OscilloscopeLibrary
{
    #region Using

    using System.Collections.Generic;

    #endregion Using

    public class GraphChartsList
    {        
        /// <summary>
        /// List of chart datas
        /// </summary>
        public List<ChartData> ChartDataList { get; set; }

        #region Singleton
        public static GraphChartsList Instance
        {
            get
            {
                // The instance is created on first access; ChartDataList stays null until a caller
                // assigns it.
                if (m_Instance == null)
                {
                    m_Instance = new GraphChartsList();
                }

                return m_Instance;
            }
        }

        private static GraphChartsList m_Instance;
        #endregion Singleton
    }
}
