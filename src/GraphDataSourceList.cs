/*
 * Holds a single shared list of ChartDataSource lines for adding to a chart, reached through
 * Instance.
 */
namespace OscilloscopeLibrary
{
    #region Using

    using System.Collections.Generic;

    #endregion Using

    public class GraphDataSourceList
    {        

        /// <summary>
        /// List of Data lines to add to chart
        /// </summary>
        public List<ChartDataSource> DataSourceList { get; set; }

        #region Singleton
        public static GraphDataSourceList Instance
        {
            get
            {
                // The instance is created on the first read of Instance; DataSourceList stays null
                // until a caller assigns it.
                if (m_Instance == null)
                {
                    m_Instance = new GraphDataSourceList();
                }             

                return m_Instance;
            }
        }

        private static GraphDataSourceList m_Instance;
        #endregion Singleton
    }
}
