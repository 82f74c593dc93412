/*
 * Builds the starting ChartData for a new oscilloscope from a list of parameters. The chart gets a
 * fixed title, an X-axis source titled for recording time, one line per parameter and fixed frame
 * and grid settings. The constructor fills the color palette that CreateChartLines cycles through,
 * so line colors follow the order set there. GetDefaultChart runs the line and general-data steps
 * on one chart and returns it.
 */
namespace OscilloscopeLibrary
{
    #region Using

    using System.Collections.Generic;

    #endregion Using

    /// <summary>
    /// This class creates the charts that will be loaded once creating a new oscilloscope instance
    /// </summary>
    public class DefaultChartCreator
    {
        /// <summary>
        /// order of default colors to use on chart
        /// </summary>
        List<System.Windows.Media.Color> m_DefaultLineColor;

        /// <summary>
        /// Constructor
        /// </summary>
        public DefaultChartCreator()
        {
            // Palette order is the order in which lines are colored; CreateChartLines wraps back
            // to the start once it passes the last entry.
            m_DefaultLineColor = new List<System.Windows.Media.Color>();
            m_DefaultLineColor.Add(System.Windows.Media.Colors.Red);
            m_DefaultLineColor.Add(System.Windows.Media.Colors.Green);
            m_DefaultLineColor.Add(System.Windows.Media.Colors.Blue);
            m_DefaultLineColor.Add(System.Windows.Media.Colors.Purple);
        }

        /// <summary>
        /// GetDefaultChart - Configures the default chart and its values
        /// </summary>
        public ChartData GetDefaultChart(List<ParameterData> parameterDataList)
        {
            ChartData tempChart = new ChartData();

            tempChart.ChartTitle = "Chart 1";

            tempChart.ChartXAxis = new ChartDataSource();
            tempChart.ChartXAxis.Title = "Recording Time";

            // The field is passed by ref so CreateChartLines can assign the new list, or null,
            // directly onto the chart.
            CreateChartLines(parameterDataList, ref tempChart.ChartLines);
          
            SetGeneralData(ref tempChart);
            
            return tempChart;
        }

        /// <summary>
        /// SetMarkerData
        /// </summary>
        private void SetMarkerData(ref ChartData chartData)
        {
            MarkerData tempMarkerData = new MarkerData();

            tempMarkerData.MarkersType = ZedGraph.GraphMarkersType.Cross;

            tempMarkerData.MajorX = 0.0;
            tempMarkerData.MajorY = 0.0;

            tempMarkerData.MinorX = 0.0;
            tempMarkerData.MinorY = 0.0;

        }

        /// <summary>
        /// CreateChartLines
        /// </summary>
        private void CreateChartLines(List<ParameterData> parameterDataList, ref List<ChartDataSource> chartLinesList)
        {
            // A null parameter list leaves the chart with null ChartLines rather than an empty
            // list; an empty parameter list gives an empty list.
            chartLinesList = null;

            if (parameterDataList == null)
            {
                return;
            }

            chartLinesList = new List<ChartDataSource>();

            int colorIndex = 0;

            foreach (ParameterData parameter in parameterDataList)
            {
                ChartDataSource tempChart = new ChartDataSource();

                // The line title is whatever the parameter's ToString returns.
                tempChart.Title = parameter.ToString();                
                // Post-increment with modulo cycles the palette: with six parameters the indexes 0
                // to 5 map to Red, Green, Blue, Purple, Red, Green.
                tempChart.Color = m_DefaultLineColor[colorIndex++ % m_DefaultLineColor.Count];

                chartLinesList.Add(tempChart);
            }
        }

        /// <summary>
        /// SetGeneralData
        /// </summary>
        private void SetGeneralData(ref ChartData chartData)
        {
            chartData.FrameBackgroundColor = System.Windows.Media.Colors.White;
            chartData.GridLinesColor = System.Windows.Media.Color.FromRgb(111,111,111);
            // Together with the next line this gives a grid of five horizontal and five vertical
            // lines.
            chartData.GridLines_NumOfHorizontalLines = 5;
            chartData.GridLines_NumOfVerticalLines = 5;
            chartData.GridLines_IsVisible = true;


        }
    }
}
