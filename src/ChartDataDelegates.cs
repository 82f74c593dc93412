/*
 * Declares sender-plus-arguments event signatures for chart data and chart data source
 * notifications.
 */
using FenreRelServoForUserTools;

namespace OscilloscopeLibrary
{
    public delegate void ChartDataEvent(object sender, ChartData_EventArgs e);

    public delegate void ChartDataSourceEvent(object sender, ChartDataSource_EventArgs e);
}
