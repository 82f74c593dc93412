/*
 * Declares event signatures that tag each mouse, zoom or simple notification with the chart name
 * and x-axis title, so one handler can tell which chart raised it. The numbered families have
 * identical parameter lists but are still distinct delegate types. A method fits any of them, but
 * an instance of one cannot be assigned to another without wrapping it.
 */
using System.Windows.Forms;
using System.Drawing;
using FenreRelServoForUserTools;

namespace OscilloscopeLibrary
{
    public delegate void MutiAisel1MouseEventHandler(string chartName, string xAxisTitle, MouseEventArgs e);

    public delegate void MutiAisel2MouseEventHandler(string chartName, string xAxisTitle, MouseEventArgs e);

    public delegate void MutiAisel3MouseEventHandler(string chartName, string xAxisTitle, MouseEventArgs e);

    public delegate void MutiAisel4MouseEventHandler(string chartName, string xAxisTitle, MouseEventArgs e);

    public delegate void MutiAisel1ZoomEventHandler(string chartName, string xAxisTitle, RectangleF zoomRect);

    public delegate void MutiAisel2ZoomEventHandler(string chartName, string xAxisTitle, RectangleF zoomRect);

    public delegate void MutiAisel3ZoomEventHandler(string chartName, string xAxisTitle, RectangleF zoomRect);

    public delegate void MutiAisel4ZoomEventHandler(string chartName, string xAxisTitle, RectangleF zoomRect);

    public delegate void MutiAisel1SimpleEventHandler(string chartName, string xAxisTitle, FenreRelSimpleEventArgs e);

    public delegate void MutiAise12SimpleEventHandler(string chartName, string xAxisTitle, FenreRelSimpleEventArgs e);

    public delegate void MutiAise13SimpleEventHandler(string chartName, string xAxisTitle, FenreRelSimpleEventArgs e);

    public delegate void MutiAise14SimpleEventHandler(string chartName, string xAxisTitle, FenreRelSimpleEventArgs e);

    /// <summary>
    /// Passes the whole ZedGraph zoom state stack rather than a single rectangle, so handlers can
    /// see every saved zoom level.
    /// </summary>
    public delegate void ZoomStackUpdateEventHandler(string chartName, string xAxisTitle, ZoomStackUpdateEvent_EventArgs e);

    public delegate void ZedGraphWrapperZoomEventHandler(string chartName, string xAxisTitle, RectangleF zoomRect);

    public delegate void ZedGraphWrapperMouseEventHandler(string chartName, string xAxisTitle, MouseEventArgs e);

    public delegate void ZedGraphWrapperSimpleEventHandler(string chartName, string xAxisTitle, FenreRelSimpleEventArgs e);

    /// <summary>
    /// Unlike the other signatures here, uses the conventional sender and argument pair, with no
    /// chart name or axis title.
    /// </summary>
    public delegate void CurrentMarkerDataEventHandler(object sender, CurrentMarkerDataEvent_Args e);
}
