/*
 * Hosts a ZedGraph chart inside a WPF user control and draws oscilloscope-style curves from series
 * kept in the shared static Parameter class, redrawing when a background polling loop or timer
 * callbacks say new data is ready. Each chart-building method clears or extends the single
 * GraphPane, attaches the mouse, wheel, zoom and context-menu handlers once, styles the axes, sets
 * m_IsLoaded and replays any riders state that arrived before loading. Mouse handlers offer each
 * event to the markers and riders first, then either raise events for charts linked on X or queue
 * the event locally. Two flags stop real and simulated mouse events from re-entering each other.
 * Context-menu commands come back as SimpleEvent callbacks that change zoom mode, markers, riders
 * and scale, while status-bar labels show cursor position, drag deltas, marker readings and a
 * zoom-mode text that is parsed back whenever a mode must be restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Shapes;
using FenreRelServoForUserTools;
using System.Drawing;

namespace OscilloscopeLibrary
{
    //ZedGraph.Scale奇怪的类型转换
    using ZedGraph;
    public partial class MutiAisel1 : System.Windows.Controls.UserControl
    {
        # region --------- 自定义消息 --------------------

        /// <summary>
        /// Mouse events re-raised for other charts, carrying the pane title and the X-axis title so
        /// a listener can tell which chart sent them; the move event goes out whenever X is
        /// connected, down and up only when X is connected, horizontal zoom is on and measuring is
        /// off.
        /// </summary>
        public event MutiAisel1MouseEventHandler ZedGraphMouseMoveEvent;
        public event MutiAisel1MouseEventHandler ZedGraphMouseDownEvent;
        public event MutiAisel1MouseEventHandler ZedGraphMouseUpEvent;
        /// <summary>
        /// Raised by ZoomEventHandler after each ZedGraph zoom with the visible range packed as
        /// (xMin, yMin, width, height), the same layout GetZoom returns.
        /// </summary>
        public event MutiAisel1ZoomEventHandler ZoomEvent;
        /// <summary>
        /// Carries the same rectangle as ZoomEvent but only while X is connected; InitConnectedX
        /// also raises it when the connected state is set or toggled.
        /// </summary>
        public event MutiAisel1ZoomEventHandler ZoomEventForConnectedX;
        /// <summary>
        /// Raised by InitConnectedX with the connected state as the text of a bool, "True" or
        /// "False".
        /// </summary>
        public event MutiAisel1SimpleEventHandler SetConnectedXEvent;
        public event SimpleEvent PropertiesEvent;
        /// <summary>
        /// Raised at the end of every zoom-mode request, including messages that match none of
        /// "XY", "X" or "Y".
        /// </summary>
        public event SimpleEvent ZoomModeChangedEvent;
        /// <summary>
        /// Raised with null arguments when SetMarker adds or removes markers, and with the delta
        /// arguments each time the markers report a change.
        /// </summary>
        public event MarkersDeltaChangedEvent MarkersSetEvent;
        /// <summary>
        /// Raised after riders are chosen from the context menu and whenever a mouse move over the
        /// riders asks for a repaint.
        /// </summary>
        public event SimpleEvent RidersSetEvent;

        #endregion

        # region -------- Control中的变量 ------------------
                
        /// <summary>
        /// The WinForms chart placed in windowsFormsHost1; every method here draws through its
        /// single GraphPane.
        /// </summary>
        private ZedGraphControl m_ZedGraphControl;
        /// <summary>
        /// Fills the context menu and reports each command back through the SimpleEvent handlers
        /// wired in the constructor; it also keeps the zoom mode, markers type and riders type the
        /// menu shows, which the code here keeps in step.
        /// </summary>
        private ZedGraphContextMenuHandler m_ZedGraphContextMenuHandler;
        /// <summary>
        /// Parallel to m_MouseEventsTypeList: entry i of each list describes the same event, with
        /// type "Wheel", "Down" or "Up". Both lists are created on the first event that is recorded
        /// rather than forwarded.
        /// </summary>
        private List<MouseEventArgs> m_MouseEventsList;
        private List<string> m_MouseEventsTypeList;
        /// <summary>
        /// The type last passed to SetRiders; the GraphRidersData getter reports this value.
        /// </summary>
        private GraphRidersType m_GraphRidersType;
        /// <summary>
        /// Marker and rider overlays; each is null when switched off, and the mouse handlers give
        /// them first refusal of every event before zoom or linking logic runs.
        /// </summary>
        private Markers m_Marker;
        private Riders m_Riders;
        /// <summary>
        /// Set to true by every chart setup method (test, iniData, curveOne to curveFour,
        /// ChartCreate, createPane, iniChartAgain); until then the GraphRidersData setter only
        /// stores its value.
        /// </summary>
        private bool m_IsLoaded;//Wpf已载入标志
        private RidersData m_RiderToSetAfterLoad;//Wpf未载入时,ZedGraph收到set Riders信号(我们一般会将其作为initialization Event)，则在载入后再set Riders
        /// <summary>
        /// Y pixel captured by a simulated middle-button down and reused by
        /// MouseMoveEventSimulation so a linked pan keeps a fixed height.
        /// </summary>
        private int m_YForConnectedPane;
        #endregion

        /// <summary>
        /// True while a simulated event is being forwarded into ZedGraph; the real mouse handlers
        /// then return at once, so an event received from a linked chart is not raised back out
        /// again.
        /// </summary>
        private bool m_IsSimulatingMouseEvent;
        /// <summary>
        /// True while a real mouse event is being handled; the simulation methods return
        /// immediately while it is set, so events from another chart cannot interleave with local
        /// handling.
        /// </summary>
        private bool m_IsRealMouseEvent;

        /// <summary>
        /// Points to the most recently constructed control; each constructor call overwrites it.
        /// </summary>
        public static MutiAisel1 instance;
        #region random
        System.Random ran = new System.Random();
        /// <summary>
        /// One list object shared by createPane, which binds it to a curve, and updateGraph, which
        /// appends to it, so each appended point appears on that curve after a refresh.
        /// </summary>
        ZedGraph.PointPairList listData = new ZedGraph.PointPairList();
        #endregion
        /// <summary>
        /// Zero means the next WaitCommand_9002 clears the chart before drawing; that call raises
        /// it to 1, and WaitCommand_9000 and WaitCommand_9003 put it back to 0.
        /// </summary>
        public int lockNum;
        private bool m_clear;

        /// <summary>
        /// Builds the chart, puts it in the WPF host, wires every context-menu command to its
        /// handler and starts the polling loop; mouse and zoom handlers are not attached here but
        /// by the chart setup methods.
        /// </summary>
        public MutiAisel1()
        {
            InitializeComponent();
            instance = this;
            m_IsLoaded = false;
            m_RiderToSetAfterLoad = null;

            m_ZedGraphControl = new ZedGraphControl();
            windowsFormsHost1.Child = m_ZedGraphControl;

            m_ZedGraphContextMenuHandler = new ZedGraphContextMenuHandler();
            m_ZedGraphContextMenuHandler.ZommModeChangedEvent += new SimpleEvent(ZommModeChangedEventHandler);
            m_ZedGraphContextMenuHandler.MeasureEvent += new SimpleEvent(MeasureEventHandler);
            m_ZedGraphContextMenuHandler.UndoZoomEvent += new SimpleEvent(UndoZoomEventHandler);
            m_ZedGraphContextMenuHandler.ResetGraphEvent += new SimpleEvent(ResetGraphEventHandler);
            m_ZedGraphContextMenuHandler.ConnectedXEvent += new SimpleEvent(ConnectedXEventHandler);
            m_ZedGraphContextMenuHandler.SeeAllEvent += new SimpleEvent(SeeAllEventHandler);
            m_ZedGraphContextMenuHandler.PropertiesEvent += new SimpleEvent(PropertiesEventHandler);
            m_ZedGraphContextMenuHandler.SetMarkerEvent += new SimpleEvent(SetMarkerEventHandler);
            m_ZedGraphContextMenuHandler.ZoomToMerkersEvent += new SimpleEvent(ZoomToMerkersEventHandler);
            m_ZedGraphContextMenuHandler.ResetMarkersPositionEvent += new SimpleEvent(ResetMarkersPositionEventHandler);
            m_ZedGraphContextMenuHandler.SetRidersEvent += new SimpleEvent(SetRidersEventHandler);
            m_ZedGraphContextMenuHandler.CopyChartImageEvent += new SimpleEvent(CopyChartImageEventHandler);
            m_ZedGraphContextMenuHandler.CopyAllChartsImageEvent += new SimpleEvent(CopyAllChartsImageEventHandler);
            m_ZedGraphContextMenuHandler.ResetRidersPositionEvent += new SimpleEvent(ResetRidersPositionEventHandler);

            m_MouseEventsList = null;
            m_MouseEventsTypeList = null;
            m_IsSimulatingMouseEvent = false;
            m_IsRealMouseEvent = false;

            // Polls every 1000 ms; while MutiOsciOrder[0] is true it redraws on the UI thread
            // through Dispatcher.Invoke, which blocks the loop until drawing ends, choosing
            // ChartCreate when isTHC is false and curveThree when it is true. The redraw repeats
            // each second until WaitCommand_10001 clears the flag.
            Thread waitServoThread = new Thread(() =>
            {
                while (true)
                {
                    if (FenreRelCommunications.Parameter.MutiOsciOrder[0])
                    {
                        if (!FenreRelCommunications.Parameter.isTHC)
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                ChartCreate();
                            }));
                        }
                        else if (FenreRelCommunications.Parameter.isTHC)
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                curveThree();
                            }));
                        }

                    }
                    System.Threading.Thread.Sleep(1000);
                }            
            });
            waitServoThread.Start();
            waitServoThread.IsBackground = true;
        }

        #region ---------- public 函数 -------------
        /// <summary>
        /// Runs test(), the default chart setup, once WPF has loaded the control, which attaches
        /// the mouse and zoom handlers and marks the control loaded.
        /// </summary>
        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            test();
        }
        /// <summary>
        /// 添加Line
        /// </summary>
        /// <param name="xPointsList">Line上点的X轴坐标</param>
        /// <param name="pointsList">Line上点的Y轴坐标</param>
        /// <param name="lineColor">线的颜色</param>
        /// <param name="lineName">线的名字</param>
        /// <param name="lineStyle">线的类型</param>
        /// <param name="isX2Axis">判定是否应用X2轴，默认不应用</param>
        /// <param name="x2PointsList">Line上点的X2轴坐标</param>
        public void AddLine(List<double> xPointsList, List<double> pointsList, System.Drawing.Color lineColor, string lineName, System.Drawing.Drawing2D.DashStyle lineStyle = System.Drawing.Drawing2D.DashStyle.Solid, bool isX2Axis = false, List<double> x2PointsList = null)
        {
            // Pairs values by position: X comes from x2PointsList when it is given, otherwise from
            // xPointsList, and Y from pointsList; for x [0,1,2] and y [5,6,7] the points are
            // (0,5), (1,6), (2,7).
            ZedGraph.PointPairList pointPairList = null;
            if (x2PointsList == null)
            {
                pointPairList = new ZedGraph.PointPairList(xPointsList.ToArray(), pointsList.ToArray());
            }
            else
            {
                pointPairList = new ZedGraph.PointPairList(x2PointsList.ToArray(), pointsList.ToArray());
            }
            lineName = "";
            ZedGraph.LineItem lineItem
                = new ZedGraph.LineItem(lineName, pointPairList, lineColor, ZedGraph.SymbolType.None);
            lineItem.Line.Style = lineStyle;
            m_ZedGraphControl.GraphPane.CurveList.Add(lineItem);
            // Markers recompute their deltas and curve crossings so the new line shows up in the
            // marker readings and legend.
            if (m_Marker != null)
            {
                m_Marker.UpdateDeltaChanged();
            }
            // The scale is restored only while the zoom stack holds fewer than two states, so a
            // curve added after the user has zoomed in further keeps that zoom.
            if (m_ZedGraphControl.GraphPane.ZoomStack.Count < 2)
            {
                m_ZedGraphControl.RestoreScale(m_ZedGraphControl.GraphPane, false);
            }
        }

        /// <summary>
        /// 设置Title
        /// </summary>
        /// <param name="title">要设置的Title</param>
        public void SetChartTitle(String title)
        {
            m_ZedGraphControl.GraphPane.Title.Text = title;
        }

        /// <summary>
        /// 设置图表区域的背景颜色
        /// </summary>
        /// <param name="chartColor">要设置的背景色</param>
        public void SetChartColor(System.Drawing.Color chartColor)
        {
            // Same colour at both ends of the fill with angle 0 gives a solid background.
            m_ZedGraphControl.GraphPane.Chart.Fill = new ZedGraph.Fill(chartColor, chartColor, 0.0f);
        }
        
        /// <summary>
        /// 设置线的颜色
        /// </summary>
        /// <param name="linesColor">要设置的颜色</param>
        public void SetGridLinesColor(System.Drawing.Color linesColor)
        {
            // Only the major grid lines change colour; minor grid lines keep theirs.
            m_ZedGraphControl.GraphPane.XAxis.MajorGrid.Color = linesColor;
            m_ZedGraphControl.GraphPane.YAxis.MajorGrid.Color = linesColor;
        }

        /// <summary>
        /// 设置所有水平线是否可见 通过Y轴设置
        /// </summary>
        /// <param name="isVisible">线是否可见</param>
        public void IsHorizontalLinesVisible(bool isVisible)
        {
            m_ZedGraphControl.GraphPane.YAxis.MajorGrid.IsVisible = isVisible;
        }

        /// <summary>
        /// 设置所有垂直线是否可见 通过X轴设置
        /// </summary>
        /// <param name="isVisible">线是否可见</param>
        public void IsVerticalLinesVisible(bool isVisible)
        {
            m_ZedGraphControl.GraphPane.XAxis.MajorGrid.IsVisible = isVisible;
        }

        //判断是否是LOG形式，相当于类型转换为LOG
        public void IsXAxisLogarithmic(bool isLogarithmic)
        {
            // Switches the X axis between log and linear scale types; AxisChange afterwards
            // recalculates the ranges for the new type.
            if (isLogarithmic)
            {
                m_ZedGraphControl.GraphPane.XAxis.Type = AxisType.Log;
            }
            else
            {
                m_ZedGraphControl.GraphPane.XAxis.Type = AxisType.Linear;
            }

            //类型转换后重新画图
            m_ZedGraphControl.AxisChange();
        }
        /// <summary>
        /// 清除所有包含在图表中的Line
        /// </summary>
        public void Clear()
        {
            // Empties each curve's point list before removing the curves; the cast expects a
            // PointPairList, which is what every curve added in this control holds. A forced
            // collection and finalizer pass follow, then Invalidate repaints the empty chart.
            foreach (CurveItem curveItem in m_ZedGraphControl.GraphPane.CurveList)
            {
                ((ZedGraph.PointPairList)curveItem.Points).Clear();
            }
            m_ZedGraphControl.GraphPane.CurveList.Clear();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            m_ZedGraphControl.Invalidate();
        }

        /// <summary>
        /// 设置Zoom的模式 拉伸的方向
        /// </summary>
        /// <param name="zoomType">拉伸模式的名称  包括 XY,Y,X</param>
        public void SetZoomType(string zoomType)
        {
            // Reuses the context-menu handler, so zoomType must be exactly "XY", "X" or "Y"; any
            // other text leaves zoom flags unchanged and only raises ZoomModeChangedEvent.
            ZommModeChangedEventHandler(m_ZedGraphControl, new FenreRelSimpleEventArgs(zoomType));
        }

        /// <summary>
        /// 是否设置Markers
        /// </summary>
        /// <param name="selectedMarker">是否设置Markers的名称选择 包括 None,XMarkers,YMarkers </param>
        public void SetMarker(GraphMarkersType selectedMarker)
        {
            // The old marker set is cleared and the legend's marker readings dropped before
            // anything new is built, so at most one set of markers is on the pane.
            if (m_Marker != null)
            {
                m_Marker.Clear();
                m_Marker = null;
                m_ZedGraphControl.GraphPane.Legend.CurvsPositionForMarkers = null;
                m_ZedGraphControl.Invalidate();
            }

            // The drag-delta label is the default; only the marker cases below switch the status
            // bar to the marker reading.
            LABEL_MarkerData.Visibility = System.Windows.Visibility.Hidden;
            LABEL_XYDelta.Visibility = System.Windows.Visibility.Visible;
            switch (selectedMarker)
            {
                case GraphMarkersType.None:
                    {
                        break;
                    }
                case GraphMarkersType.XMarkers:
                case GraphMarkersType.YMarkers:
                    {
                        // New markers attach to the current pane; UpdateDeltaChanged pushes an
                        // initial reading through MarkersDeltaChangedHandler so the label is
                        // filled straight away.
                        m_Marker = new Markers(m_ZedGraphControl.GraphPane, selectedMarker);
                        m_Marker.MarkersDeltaChanged += new MarkersDeltaChangedEvent(MarkersDeltaChangedHandler);
                        m_Marker.UpdateDeltaChanged();
                        LABEL_MarkerData.Visibility = System.Windows.Visibility.Visible;
                        LABEL_XYDelta.Visibility = System.Windows.Visibility.Hidden;
                        break;
                    }
            }
            m_ZedGraphControl.Invalidate();
            // Listeners receive null arguments here, unlike the delta arguments sent from
            // MarkersDeltaChangedHandler.
            if (MarkersSetEvent != null)
            {
                MarkersSetEvent(this, null);
            }
        }

        /// <summary>
        /// 是否设置Riders
        /// </summary>
        /// <param name="selectedRiders">是否设置Riders的名称选择 包括 None,XRiders,YRiders </param>
        public void SetRiders(GraphRidersType selectedRiders)
        {
            // The requested type is stored first and old riders removed, so a new set is built on
            // the current curves.
            m_GraphRidersType = selectedRiders;
            //清除原有设置
            if (m_Riders != null)
            {
                m_Riders.Clear();
                m_Riders = null;
            }            

            switch (selectedRiders)
            {
                case GraphRidersType.None:
                    {
                        break;
                    }
                case GraphRidersType.XRiders:
                case GraphRidersType.YRiders:
                    {
                        try
                        {
                            // If the Riders constructor throws
                            // Riders_XForAllCurvesNotFound_Exception, the menu's riders choice is
                            // set back to None, a tip says the curves share no X position, and no
                            // riders remain.
                            m_Riders = new Riders(m_ZedGraphControl.GraphPane, m_GraphRidersType);
                        }
                        catch (Riders_XForAllCurvesNotFound_Exception)
                        {
                            m_ZedGraphContextMenuHandler.RidersType = GraphRidersType.None;
                            System.Windows.Forms.MessageBox.Show("所有曲线的X轴位置都不同，所以没有显示riders", "Tips");
                            m_Riders = null;
                        }
                        break;
                    }
            }

            // Repaints whether riders were built, removed or refused.
            m_ZedGraphControl.Invalidate();
        }

        /// <summary>
        /// 设置Zoom的矩形
        /// </summary>
        /// <param name="rect">设置Zoom的矩形区域</param>
        public void SetZoom(System.Drawing.RectangleF rect)
        {
            // Expects the layout GetZoom produces, where Top is Y min and Bottom (Y + Height) is Y
            // max. Example: X 0 to 10, Y -5 to 5 gives (0, -5, 10, 10); passing that back matches
            // every edge and returns without change.
            if (rect.Left == m_ZedGraphControl.GraphPane.XAxis.Scale.Min
                && rect.Top == m_ZedGraphControl.GraphPane.YAxis.Scale.Min
                && rect.Right == m_ZedGraphControl.GraphPane.XAxis.Scale.Max
                && rect.Bottom == m_ZedGraphControl.GraphPane.YAxis.Scale.Max)
            {
                return;
            }

            // Auto scaling is switched off on both axes so a later AxisChange keeps these limits
            // instead of refitting to the data.
            m_ZedGraphControl.GraphPane.XAxis.Scale.MaxAuto = false;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MinAuto = false;

            m_ZedGraphControl.GraphPane.XAxis.Scale.Min = rect.Left;
            m_ZedGraphControl.GraphPane.XAxis.Scale.Max = rect.Right;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MaxAuto = false;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MinAuto = false;
            m_ZedGraphControl.GraphPane.YAxis.Scale.Min = rect.Top;
            m_ZedGraphControl.GraphPane.YAxis.Scale.Max = rect.Bottom;
        }
        /// <summary>
        /// 得到Zoom的矩形
        /// </summary>
        /// <returns></returns>
        public System.Drawing.RectangleF GetZoom()
        {
            // Packs the visible range as (xMin, yMin, width, height) in floats; X 0 to 10 and Y -5
            // to 5 gives (0, -5, 10, 10).
            return new System.Drawing.RectangleF((float)m_ZedGraphControl.GraphPane.XAxis.Scale.Min,
                                                 (float)m_ZedGraphControl.GraphPane.YAxis.Scale.Min,
                                                 (float)(m_ZedGraphControl.GraphPane.XAxis.Scale.Max - m_ZedGraphControl.GraphPane.XAxis.Scale.Min),
                                                 (float)(m_ZedGraphControl.GraphPane.YAxis.Scale.Max - m_ZedGraphControl.GraphPane.YAxis.Scale.Min));
        }

        /// <summary>
        /// 设置是否进行拉伸的X轴的相连接
        /// </summary>
        /// <param name="isConnectedX">是否进行X轴相连接</param>
        public void SetConncetedX(bool isConnectedX)
        {
            // Unlike SetConntedXEventHandler, this goes through InitConnectedX and so broadcasts
            // the new state and current range to listeners.
            m_ZedGraphControl.IsConnectedX = isConnectedX;
            InitConnectedX();
        }

        /// <summary>
        ///  为Properties按钮生成加入快捷菜单加入相应的新消息
        /// </summary>
        /// <param name="isPropertiesEnabled">是否加入快捷菜单加入相应的新消息</param>
        public void IsPropertiesEnabled(bool isPropertiesEnabled)
        {
            m_ZedGraphContextMenuHandler.IsPropertiesEnabled = isPropertiesEnabled;
        }

        public CurveList GetAllCurves()
        {
            // Returns the pane's own curve list, so changes made through it act on the chart
            // directly.
            return m_ZedGraphControl.GraphPane.CurveList;
        }
        #endregion

        #region ---------- ZedGraphControl的事件 ------------

        /// <summary>
        /// Wheel events are recorded only when X is not connected; nothing is forwarded to linked
        /// charts from here.
        /// </summary>
        protected void zedGraphControl1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (m_IsSimulatingMouseEvent)
            {
                return;
            }
            m_IsRealMouseEvent = true;
            if (!m_ZedGraphControl.IsConnectedX)
            {
                if (m_MouseEventsList == null)
                {
                    m_MouseEventsList = new List<MouseEventArgs>();
                }
                if (m_MouseEventsTypeList == null)
                {
                    m_MouseEventsTypeList = new List<string>();
                }
                m_MouseEventsList.Add(e);
                m_MouseEventsTypeList.Add("Wheel");
            }
            m_IsRealMouseEvent = false;
        }

        /// <summary>
        /// Returns true while a simulation is running or when markers or riders consume the
        /// release; returning false lets ZedGraph carry on with its own handling.
        /// </summary>
        private bool zedGraphControl1_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            // The drag-delta text is cleared on every release, simulated or real, before any other
            // check.
            LABEL_XYDelta.Content = "";
            if (m_IsSimulatingMouseEvent)
            {
                return true;
            }
            m_IsRealMouseEvent = true;
            // On release the marker reading comes back into view, since the move handler hides it
            // while a drag rectangle is shown.
            if (m_Marker != null)
            {
                LABEL_MarkerData.Visibility = System.Windows.Visibility.Visible;
                LABEL_XYDelta.Visibility = System.Windows.Visibility.Hidden;
                if (m_Marker.Marker_MouseUpEvent(sender, e))
                {
                    return true;
                }
            }

            if (m_Riders != null)
            {
                if (m_Riders.Marker_MouseUpEvent(sender, e))
                {
                    return true;
                }
            }

            // With X linked, horizontal zoom on and measuring off, the release is handed to
            // listeners so other charts can follow; otherwise it is recorded as "Up".
            if (m_ZedGraphControl.IsConnectedX && m_ZedGraphControl.IsEnableHZoom && !m_ZedGraphControl.IsMeasuring)
            {
                if (ZedGraphMouseUpEvent != null)
                {
                    ZedGraphMouseUpEvent(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, e);
                }
            }
            else
            {
                if (m_MouseEventsList == null)
                {
                    m_MouseEventsList = new List<MouseEventArgs>();
                }
                if (m_MouseEventsTypeList == null)
                {
                    m_MouseEventsTypeList = new List<string>();
                }
                m_MouseEventsList.Add(e);
                m_MouseEventsTypeList.Add("Up");
            }
            m_IsRealMouseEvent = false;
            return false;
        }
        /// <summary>
        /// Same order as the release handler: simulation guard, markers, riders, then forward to
        /// linked charts or record as "Down".
        /// </summary>
        private bool zedGraphControl1_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            if (m_IsSimulatingMouseEvent)
            {
                return true;
            }
            m_IsRealMouseEvent = true;
            if (m_Marker != null)
            {
                if (m_Marker.Marker_MouseDownEvent(sender, e))
                {
                    return true;
                }
            }
            if (m_Riders != null)
            {
                if (m_Riders.Marker_MouseDownEvent(sender, e))
                {
                    return true;
                }
            }
            // Forwarding needs horizontal zoom, so in "Y" zoom mode or while measuring a press is
            // recorded instead of sent to other charts.
            if (m_ZedGraphControl.IsConnectedX && m_ZedGraphControl.IsEnableHZoom && !m_ZedGraphControl.IsMeasuring)
            {
                if (ZedGraphMouseDownEvent != null)
                {
                    ZedGraphMouseDownEvent(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, e);
                }
            }
            else
            {
                if (m_MouseEventsList == null)
                {
                    m_MouseEventsList = new List<MouseEventArgs>();
                }
                if (m_MouseEventsTypeList == null)
                {
                    m_MouseEventsTypeList = new List<string>();
                }
                m_MouseEventsList.Add(e);
                m_MouseEventsTypeList.Add("Down");
            }
            m_IsRealMouseEvent = false;
            return false;
        }
        /// <summary>
        /// Lets markers and riders track the pointer and set the resize cursor, forwards the move
        /// to linked charts, then updates the position and drag-delta labels; it returns true only
        /// during a simulation.
        /// </summary>
        private bool zedGraphControl1_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            if (m_IsSimulatingMouseEvent)
            {
                return true;
            }
            m_IsRealMouseEvent = true;
            bool isCurserMoved = false;
            if (m_Marker != null)
            {
                bool isRepaint = m_Marker.Marker_MouseMoveEvent(sender, e, ref isCurserMoved);
                // X markers are vertical lines dragged sideways, hence the west-east cursor; Y
                // markers use the north-south cursor.
                if (m_Marker.MarkersType == GraphMarkersType.XMarkers)
                {
                    m_ZedGraphControl.IsSizeWECursor = isCurserMoved;
                }
                else if (m_Marker.MarkersType == GraphMarkersType.YMarkers)
                {
                    m_ZedGraphControl.IsSizeNSCursor = isCurserMoved;
                }
                if (isRepaint)
                {
                    m_ZedGraphControl.Invalidate();
                }
            }

            if (m_Riders != null)
            {
                bool isCurserMovedForRiders = false;
                bool isRepaint = m_Riders.Marker_MouseMoveEvent(sender, e, ref isCurserMovedForRiders);
                // With riders present the west-east cursor shows when either markers or riders
                // report the pointer on a line, and is reset only when neither does.
                if (isCurserMoved == false && isCurserMovedForRiders == false)
                {
                    //如果Markers没有设置，则要Reset Cursor
                    m_ZedGraphControl.IsSizeWECursor = false;
                }
                else
                {
                    //否则，set Cursor
                    m_ZedGraphControl.IsSizeWECursor = true;
                }

                if (isRepaint)
                {
                    m_ZedGraphControl.Invalidate();
                    // Any repaint from riders moving counts as a riders change for listeners.
                    if (RidersSetEvent != null)
                    {
                        RidersSetEvent(this, new FenreRelSimpleEventArgs());
                    }
                }
            }

            // Moves go to linked charts whenever X is connected, without the zoom and measuring
            // checks used for press and release.
            if (m_ZedGraphControl.IsConnectedX)
            {
                if (ZedGraphMouseMoveEvent != null)
                {
                    ZedGraphMouseMoveEvent(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, e);
                }
            }


            // Pixel position is mapped to data values on the pane under the pointer; a value of
            // 1234.5 shows as 1.23450E+003 in the "E05" format.
            System.Drawing.PointF cursorPoint = new System.Drawing.PointF(e.X, e.Y);
            GraphPane graphPane = sender.MasterPane.FindChartRect(cursorPoint);
            if (graphPane != null)
            {
                double _xPosition, _yPosition;
                graphPane.ReverseTransform(cursorPoint, out _xPosition, out _yPosition);
                LABEL_XYLocation.Content = "(" + _xPosition.ToString("E05") + ", " + _yPosition.ToString("E05") + ")";
                double dragRectDeltaX, dragRectDeltaY;
                // While a drag rectangle is open the DX/DY text replaces the marker reading in the
                // same place.
                if (m_ZedGraphControl.GetDragRectDelta(out dragRectDeltaX, out dragRectDeltaY))
                {
                    //由于将测量的位置放到了status bar栏下，而ZedGraph带有的mouse tools选择在方格中，所以不存在mouse tools的选项选择
                    LABEL_MarkerData.Visibility = System.Windows.Visibility.Hidden;
                    LABEL_XYDelta.Visibility = System.Windows.Visibility.Visible;
                    LABEL_XYDelta.Content = "(DX=" + dragRectDeltaX.ToString("E05") + ", DY=" + dragRectDeltaY.ToString("E05") + ")";
                }
            }
            else
            {
                // Outside any chart rectangle both labels are blanked.
                LABEL_XYLocation.Content = string.Empty;
                LABEL_XYDelta.Content = string.Empty;
            }
            m_IsRealMouseEvent = false;
            return false;
        }
        #endregion
        /// <summary>
        /// 模拟MouseUp事件
        /// </summary>
        /// <param name="e">MouseUpEventArgs</param>
        public void MouseUpEventSimulation(MouseEventArgs e)
        {
            // Only a real event in progress blocks this; unlike the down simulation it does not
            // check for a simulation already running.
            if (m_IsRealMouseEvent)
            {
                return;
            }
            m_IsSimulatingMouseEvent = true;

            m_ZedGraphControl.MouseUpEventSimulation(m_ZedGraphControl, e);
            // Restores the zoom mode that MouseDownEventSimulation overrode: label "Zoom XY" minus
            // the five characters of "Zoom " gives "XY". The label must keep that prefix for this
            // to work.
            string zoomType = ((string)LABEL_ZoomType.Content).Substring("Zoom ".Length);
            ZommModeChangedEventHandler(this, new FenreRelSimpleEventArgs(zoomType));

            m_IsSimulatingMouseEvent = false;
        }

        /// <summary>
        /// 模拟MouseDown事件
        /// </summary>
        /// <param name="e">MouseDown事件args</param>
        public void MouseDownEventSimulation(MouseEventArgs e)
        {
            // Ignored while a real event or another simulation is in progress.
            if (m_IsRealMouseEvent || m_IsSimulatingMouseEvent)
            {
                return;
            }
            m_IsSimulatingMouseEvent = true;

            // Stores the press height for a middle-button drag, which MouseMoveEventSimulation
            // then holds fixed.
            if (e.Button == MouseButtons.Middle)
            {
                m_YForConnectedPane = e.Y;
            }
            // Forces X-only zoom so a drag copied from a linked chart changes only the X range;
            // the release simulation switches back to the mode on the label.
            m_ZedGraphControl.IsEnableHZoom = true;
            m_ZedGraphControl.IsEnableVZoom = false;
            m_ZedGraphControl.MouseDownEventSimulation(m_ZedGraphControl, e);

            m_IsSimulatingMouseEvent = false;
        }

        /// <summary>
        /// 模拟MouseMove事件
        /// </summary>
        /// <param name="e">MouseMove事件args</param>
        public void MouseMoveEventSimulation(MouseEventArgs e)
        {
            if (m_IsRealMouseEvent)
            {
                return;
            }
            m_IsSimulatingMouseEvent = true;
            
            // Middle-button moves keep the Y stored at press: a press at Y 120 followed by a move
            // to (300, 45) is forwarded as (300, 120), so the pan stays horizontal.
            if (e.Button == MouseButtons.Middle)
            {
                e = new MouseEventArgs(e.Button, e.Clicks, e.X, m_YForConnectedPane, e.Delta);
            }

            m_ZedGraphControl.MouseMoveEventSimulation(m_ZedGraphControl, e);

            m_IsSimulatingMouseEvent = false;
        }

        /// <summary>
        /// 放大模拟
        /// </summary>
        /// <param name="zoomRect">所要放大到的区域</param>
        public void ZoomSimulation(System.Drawing.RectangleF zoomRect)
        {
            // Applies only the X limits from another chart and only while X is connected; the Y
            // range is left as it is. AxisChange and Refresh redraw at once.
            if (m_IsRealMouseEvent)
            {
                return;
            }
            if (!m_ZedGraphControl.IsConnectedX)
            {
                return;
            }
            m_ZedGraphControl.GraphPane.XAxis.Scale.MaxAuto = false;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MinAuto = false;
            m_ZedGraphControl.GraphPane.XAxis.Scale.Min = zoomRect.Left;
            m_ZedGraphControl.GraphPane.XAxis.Scale.Max = zoomRect.Right;
            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Refresh();
        }

        #region --------------------- Context Menu ----------------------

        /// <summary>
        /// ZedGraph calls this when it opens its context menu; the handler fills the strip with
        /// this control's commands.
        /// </summary>
        private void MyContextMenuBuilder(ZedGraphControl control, System.Windows.Forms.ContextMenuStrip menuStrip, System.Drawing.Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {
            m_ZedGraphContextMenuHandler.BuildContextMenu(m_ZedGraphControl, menuStrip);
        }

        /// <summary>
        /// Accepts "XY", "X" or "Y", setting the horizontal and vertical zoom flags, the label text
        /// "Zoom " plus the mode, and the menu's mode together so they never disagree.
        /// </summary>
        private void ZommModeChangedEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            if (e.Message == "XY")
            {
                m_ZedGraphControl.IsEnableHZoom = true;
                m_ZedGraphControl.IsEnableVZoom = true;
                LABEL_ZoomType.Content = "Zoom XY";
                m_ZedGraphContextMenuHandler.ContextMenuZoomMode = ZoomMode.XY;
            }
            else if (e.Message == "X")
            {
                m_ZedGraphControl.IsEnableHZoom = true;
                m_ZedGraphControl.IsEnableVZoom = false;
                LABEL_ZoomType.Content = "Zoom X";
                m_ZedGraphContextMenuHandler.ContextMenuZoomMode = ZoomMode.X;

            }
            else if (e.Message == "Y")
            {
                m_ZedGraphControl.IsEnableHZoom = false;
                m_ZedGraphControl.IsEnableVZoom = true;
                LABEL_ZoomType.Content = "Zoom Y";
                m_ZedGraphContextMenuHandler.ContextMenuZoomMode = ZoomMode.Y;
            }
            if (ZoomModeChangedEvent != null)
            {
                ZoomModeChangedEvent(this, e);
            }
        }

        /// <summary>
        /// Toggles measuring; while it is on, press and release are recorded rather than forwarded
        /// to linked charts.
        /// </summary>
        private void MeasureEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            m_ZedGraphControl.IsMeasuring = !m_ZedGraphControl.IsMeasuring;
        }

        /// <summary>
        /// Toggles linking and broadcasts the new state and range through InitConnectedX.
        /// </summary>
        private void ConnectedXEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            m_ZedGraphControl.IsConnectedX = !m_ZedGraphControl.IsConnectedX;
            InitConnectedX();
        }

        /// <summary>
        /// ZoomOut steps back one entry on ZedGraph's zoom stack.
        /// </summary>
        private void UndoZoomEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            GraphPane graphPane = m_ZedGraphControl.GraphPane
                 ;
            if (graphPane != null)
            {
                m_ZedGraphControl.ZoomOut(graphPane);
            }
        }

        /// <summary>
        /// Restores the scale, pops the whole zoom stack with ZoomOutAll, lets markers redraw
        /// against the new range, then restores the scale again so the last step decides the final
        /// range.
        /// </summary>
        private void ResetGraphEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            m_ZedGraphControl.RestoreScale(m_ZedGraphControl.GraphPane, true);
            GraphPane graphPane = m_ZedGraphControl.GraphPane;
            if (graphPane != null)
            {
                m_ZedGraphControl.ZoomOutAll(graphPane);
            }
            if (m_Marker != null)
            {
                m_Marker.Redraw();
            }
            m_ZedGraphControl.RestoreScale(m_ZedGraphControl.GraphPane, true);
        }

        /// <summary>
        /// ContextMenu的SeeAll事件处理
        /// </summary>
        private void SeeAllEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // "X" fits the X axis to the first curve's first and last points, so it assumes that
            // curve runs in X order and covers the others; with no curves or an empty first curve
            // nothing changes.
            if (e.Message == "X")
            {
                if (m_ZedGraphControl.GraphPane.CurveList.Count == 0 || m_ZedGraphControl.GraphPane.CurveList[0].Points.Count == 0)
                    return;
                m_ZedGraphControl.GraphPane.XAxis.Scale.MaxAuto = false;
                m_ZedGraphControl.GraphPane.XAxis.Scale.MinAuto = false;
                PointPairList points = ((LineItem)m_ZedGraphControl.GraphPane.CurveList[0]).Points as PointPairList;
                m_ZedGraphControl.GraphPane.XAxis.Scale.Min = points[0].X;
                m_ZedGraphControl.GraphPane.XAxis.Scale.Max = points[points.Count - 1].X;
                m_ZedGraphControl.AxisChange();
                m_ZedGraphControl.Refresh();
            }
            else if (e.Message == "Y")
            {
                // "Y" fits to all curves, but min and max start at 0 so the range always includes
                // zero: values 5 to 20 give 0 to 20. Empty curves are skipped, and if min equals
                // max (for example no values at all) the scale is left unchanged.
                m_ZedGraphControl.GraphPane.YAxis.Scale.MaxAuto = false;
                m_ZedGraphControl.GraphPane.YAxis.Scale.MinAuto = false;
                double max = 0.0;
                double min = 0.0;
                foreach (CurveItem item in m_ZedGraphControl.GraphPane.CurveList)
                {
                    List<double> yList = (from pointPair in ((PointPairList)item.Points) select pointPair.Y).ToList();
                    if (yList.Count == 0) continue;
                    if (yList.Min() <= min) min = yList.Min();
                    if (yList.Max() >= max) max = yList.Max();
                }
                if (min == max)
                {
                    return;
                }
                m_ZedGraphControl.GraphPane.YAxis.Scale.Min = min;
                m_ZedGraphControl.GraphPane.YAxis.Scale.Max = max;
                m_ZedGraphControl.AxisChange();
                m_ZedGraphControl.Refresh();
            }
        }

        /// <summary>
        /// Passes the menu's Properties command to listeners with empty arguments.
        /// </summary>
        private void PropertiesEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            if (PropertiesEvent != null)
            {
                PropertiesEvent(this, new FenreRelSimpleEventArgs());
            }
        }

        /// <summary>
        /// The menu sends the enum name as text; if it doesn't parse, TryParse leaves the default
        /// value of GraphMarkersType, which is what SetMarker then receives.
        /// </summary>
        private void SetMarkerEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            GraphMarkersType selectedMarker;
            System.Enum.TryParse<GraphMarkersType>(e.Message, out selectedMarker);
            SetMarker(selectedMarker);
            m_ZedGraphControl.Invalidate();
        }

        private void ResetMarkersPositionEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // Relies on markers being present when the menu offers this command.
            m_Marker.ResetPosition();
            m_ZedGraphControl.Invalidate();
        }

        /// <summary>
        /// Puts one rider per curve at the middle of the visible X range: with X 0 to 100 every
        /// rider goes to 50. The list length equals the curve count.
        /// </summary>
        private void ResetRidersPositionEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            double width = m_ZedGraphControl.GraphPane.XAxis.Scale.Max - m_ZedGraphControl.GraphPane.XAxis.Scale.Min;
            double middle = m_ZedGraphControl.GraphPane.XAxis.Scale.Min + width / 2;
            
            List<double> ridersPositions = new List<double>();
            foreach (CurveItem item in m_ZedGraphControl.GraphPane.CurveList)
            {                
                ridersPositions.Add(middle);
            }
            m_Riders.RidersPositions = ridersPositions;
            m_ZedGraphControl.Invalidate();
        }

        /// <summary>
        /// Switches to the matching zoom mode, sets the axis from the smaller to the larger marker
        /// (MajorX 8 and MinorX 3 give 3 to 8), then puts back the mode that was on the label.
        /// </summary>
        private void ZoomToMerkersEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            string curZoomTypeText = (string)LABEL_ZoomType.Content;
            if (m_Marker.MarkersType == GraphMarkersType.XMarkers)
            {
                ZommModeChangedEventHandler(this, new FenreRelSimpleEventArgs("X"));
                m_ZedGraphControl.GraphPane.XAxis.Scale.MaxAuto = false;
                m_ZedGraphControl.GraphPane.XAxis.Scale.MinAuto = false;
                if (m_Marker.MajorX < m_Marker.MinorX)
                {
                    m_ZedGraphControl.GraphPane.XAxis.Scale.Min = m_Marker.MajorX;
                    m_ZedGraphControl.GraphPane.XAxis.Scale.Max = m_Marker.MinorX;
                }
                else
                {
                    m_ZedGraphControl.GraphPane.XAxis.Scale.Min = m_Marker.MinorX;
                    m_ZedGraphControl.GraphPane.XAxis.Scale.Max = m_Marker.MajorX;
                }
            }
            else
            {
                ZommModeChangedEventHandler(this, new FenreRelSimpleEventArgs("Y"));
                m_ZedGraphControl.GraphPane.YAxis.Scale.MaxAuto = false;
                m_ZedGraphControl.GraphPane.YAxis.Scale.MinAuto = false;
                if (m_Marker.MajorY < m_Marker.MinorY)
                {
                    m_ZedGraphControl.GraphPane.YAxis.Scale.Min = m_Marker.MajorY;
                    m_ZedGraphControl.GraphPane.YAxis.Scale.Max = m_Marker.MinorY;
                }
                else
                {
                    m_ZedGraphControl.GraphPane.YAxis.Scale.Min = m_Marker.MinorY;
                    m_ZedGraphControl.GraphPane.YAxis.Scale.Max = m_Marker.MajorY;
                }
            }
            m_ZedGraphControl.Invalidate();
            // "Zoom X" minus the "Zoom " prefix gives "X", which the mode handler accepts again.
            curZoomTypeText = curZoomTypeText.Substring("Zoom ".Length);
            ZommModeChangedEventHandler(this, new FenreRelSimpleEventArgs(curZoomTypeText));
        }

        /// <summary>
        /// Same parsing as the marker command; after applying riders, listeners are told even if
        /// riders could not be built.
        /// </summary>
        private void SetRidersEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            GraphRidersType selectedRiders;
            System.Enum.TryParse<GraphRidersType>(e.Message, out selectedRiders);
            SetRiders(selectedRiders);
            if (RidersSetEvent != null)
            {
                RidersSetEvent(this, new FenreRelSimpleEventArgs());
            }
        }
        private void CopyChartImageEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // Copies an image of this pane through the chart's CopyToClip.
            m_ZedGraphControl.CopyToClip(m_ZedGraphControl.GraphPane);
        }
        private void CopyAllChartsImageEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
        }
        #endregion

        #region ex zedgraph的事件
        //SetConnectedX事件
        public void SetConntedXEventHandler(bool isConnectedX)//SetConnectedX:int a, chartHandler, int connectedX, int selected);	// 0 =disconnected, 	1 =connected	 
        {
            // Sets linking and its label without raising any event, so a state received from
            // another chart is applied without being broadcast back.
            m_ZedGraphControl.IsConnectedX = isConnectedX;
            if (m_ZedGraphControl.IsConnectedX)
            {
                LABEL_IsConnected.Content = "(C)";
            }
            else
            {
                LABEL_IsConnected.Content = "";
            }
        }
        #endregion

        /// <summary>
        /// Called by ZedGraph after a zoom; markers and riders adjust to the new range first, then
        /// the range is sent to listeners, and a second time to linked charts when X is connected.
        /// </summary>
        private void ZoomEventHandler(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            if (m_Marker != null)
            {
                m_Marker.ZoomEventHandler(sender, oldState, newState);
                m_ZedGraphControl.Invalidate();
            }
            if (m_Riders != null)
            {
                m_Riders.ZoomEventHandler(sender, oldState, newState);
                m_ZedGraphControl.Invalidate();
            }

            // Same (xMin, yMin, width, height) packing as GetZoom, so listeners can pass the
            // rectangle straight to SetZoom.
            System.Drawing.RectangleF rect = new System.Drawing.RectangleF((float)m_ZedGraphControl.GraphPane.XAxis.Scale.Min,
                                                                           (float)m_ZedGraphControl.GraphPane.YAxis.Scale.Min,
                                                                           (float)(m_ZedGraphControl.GraphPane.XAxis.Scale.Max - m_ZedGraphControl.GraphPane.XAxis.Scale.Min),
                                                                           (float)(m_ZedGraphControl.GraphPane.YAxis.Scale.Max - m_ZedGraphControl.GraphPane.YAxis.Scale.Min));
            if (ZoomEvent != null)
            {
                ZoomEvent(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, rect);
            }

            if (m_ZedGraphControl.IsConnectedX && ZoomEventForConnectedX != null)
            {
                ZoomEventForConnectedX(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, rect);
            }

        }

        /// <summary>
        /// Shows the major marker position and the gap between markers in "E05" form, for example
        /// X=1.00000E+001  DX=2.50000E+000, using X or Y by marker type.
        /// </summary>
        public void MarkersDeltaChangedHandler(object sender, MarkersDeltaChanged_EventArgs e)
        {
            if (m_Marker.MarkersType == GraphMarkersType.XMarkers)
            {
                LABEL_MarkerData.Content = "X=" + e.MajorLocation.X.ToString("E05") + "  DX=" + (e.DeltaBetweenMarkers).ToString("E05");
            }
            else
            {
                LABEL_MarkerData.Content = "Y=" + e.MajorLocation.Y.ToString("E05") + "  DY=" + (e.DeltaBetweenMarkers).ToString("E05");
            }

            // Each crossing value becomes a legend string; when the arguments carry no crossings
            // the legend list is set to null and shows none.
            List<string> curvesPositionStrs = null;
            if (e.MajorMarkerCurvsCrossPoints != null)
            {
                curvesPositionStrs = new List<string>();
                foreach (double value in e.MajorMarkerCurvsCrossPoints)
                {
                    curvesPositionStrs.Add(value.ToString("E05"));
                }
            }
            m_ZedGraphControl.GraphPane.Legend.CurvsPositionForMarkers = curvesPositionStrs;

            // The same arguments go out to listeners after the labels are updated.
            if (MarkersSetEvent != null)
            {
                MarkersSetEvent(this, e);
            }
        }
        //设置Xaxis 的title
       public string X_AxisTitle
        {
            // Returns the status-bar label, so it only reflects titles set through this property.
            get
            {
                return (string)LABEL_XAxisTitle.Content;
            }
            set
            {
                // Sets both the pane's axis title, which is also sent with mouse and zoom events,
                // and the visible label.
                m_ZedGraphControl.GraphPane.XAxis.Title.Text = value;
                LABEL_XAxisTitle.Content = value;
            }
        }
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The chart fills the control above the status bar: a control 400 high with a 25-high
            // location label gives a 375-high host.
            windowsFormsHost1.Width = this.ActualWidth;
            windowsFormsHost1.Height = this.ActualHeight - LABEL_XYLocation.Height;
            BORDER_Status.Width = this.ActualWidth;
            BORDER_Bottom.Width = this.ActualWidth;


            m_ZedGraphControl.Invalidate();
        }

        private void LABEL_XYLocation_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Delta and marker labels share one spot just right of the location label; only one of
            // them is visible at a time.
            Canvas.SetLeft(LABEL_XYDelta, LABEL_XYLocation.ActualWidth);
            Canvas.SetLeft(LABEL_MarkerData, LABEL_XYLocation.ActualWidth);
        }
     
        /// <summary>
        /// 图表中的marker参数：类型、两个位置
        /// </summary>
        public MarkerData GraphMarkerData
        {
            // With no markers the getter returns a fresh MarkerData untouched; positions are
            // copied only for a type other than None.
            get
            {
                MarkerData markerData = new MarkerData();
                if (m_Marker == null)
                {
                    return markerData;
                }
                markerData.MarkersType = m_Marker.MarkersType;
                if (m_Marker.MarkersType != GraphMarkersType.None)
                {
                    markerData.MajorX = m_Marker.MajorX;
                    markerData.MajorY = m_Marker.MajorY;
                    markerData.MinorX = m_Marker.MinorX;
                    markerData.MinorY = m_Marker.MinorY;
                }

                return markerData;
            }
            set
            {
                // Unchanged data returns early, so markers are not rebuilt and listeners not
                // disturbed.
                if (value.IsSameData(m_Marker))
                {
                    return;
                }

                // None removes any markers, restores the delta label and tells the menu, without
                // raising MarkersSetEvent.
                if (value.MarkersType == GraphMarkersType.None)
                {
                    //这里做这样的判断，是因为保存時要保存釋放前的位置参数
                    if (m_Marker != null)
                    {
                        //避免GC的判断
                        m_Marker.Clear();
                        m_Marker = null;
                        m_ZedGraphControl.Invalidate();
                    }
                    LABEL_MarkerData.Visibility = System.Windows.Visibility.Hidden;
                    LABEL_XYDelta.Visibility = System.Windows.Visibility.Visible;

                    m_ZedGraphContextMenuHandler.MarkersType = value.MarkersType;
                    return;
                }
                // Markers are rebuilt at the saved positions rather than the default ones, after
                // the old ones are taken down.
                if (m_Marker != null)
                {
                    // The old marker object is detached from the handler before it is cleared, so
                    // it cannot update labels afterwards.
                    m_Marker.MarkersDeltaChanged -= new MarkersDeltaChangedEvent(MarkersDeltaChangedHandler);
                    m_Marker.Clear();
                }
                // Unlike SetMarker, positions come from the stored data; UpdateDeltaChanged then
                // refreshes the labels for them.
                m_Marker = new Markers(m_ZedGraphControl.GraphPane, value.MarkersType, value.MajorX, value.MajorY, value.MinorX, value.MinorY);
                m_Marker.MarkersDeltaChanged += new MarkersDeltaChangedEvent(MarkersDeltaChangedHandler);
                m_Marker.UpdateDeltaChanged();

                LABEL_MarkerData.Visibility = System.Windows.Visibility.Visible;
                LABEL_XYDelta.Visibility = System.Windows.Visibility.Hidden;

                // Keeps the context menu's markers choice in step with what is drawn.
                m_ZedGraphContextMenuHandler.MarkersType = value.MarkersType;
                m_ZedGraphControl.Invalidate();
            }
        }


        /// <summary>
        /// riders的position,connectedX, and connectedY 存储类
        /// </summary>
        public RidersData GraphRidersData
        {
            get
            {
                // RiderType always comes from the last SetRiders call; positions only when riders
                // exist.
                RidersData ridersData = new RidersData();
                ridersData.RiderType = m_GraphRidersType;
                if (m_Riders != null)
                {
                    ridersData.RidersXPosition = m_Riders.RidersPositions;
                }               
                return ridersData;
            }
            set
            {
                // Before a setup method has run, the value is only stored; the setup method
                // assigns it back here once m_IsLoaded is true.
                if (!m_IsLoaded)
                {
                    m_RiderToSetAfterLoad = value;
                    return;
                }
                // SetRiders builds riders on the current curves; stored positions are then applied
                // and the menu updated only if that succeeded.
                SetRiders(value.RiderType);
                if (m_Riders != null)
                {
                    m_Riders.RidersPositions = value.RidersXPosition;
                    m_ZedGraphContextMenuHandler.RidersType = value.RiderType;
                    m_ZedGraphControl.Invalidate();
                }
                // Clearing the stored value stops a later setup method from applying it again.
                m_RiderToSetAfterLoad = null;
            }
        }

        /// <summary>
        /// Broadcasts the connected state and, only when someone listens for it, the current range
        /// to linked charts, then updates the "(C)" marker on the status bar.
        /// </summary>
        private void InitConnectedX()
        {
            if (SetConnectedXEvent != null)
            {
                SetConnectedXEvent(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, new FenreRelSimpleEventArgs(m_ZedGraphControl.IsConnectedX.ToString()));
                System.Drawing.RectangleF rect = new System.Drawing.RectangleF((float)m_ZedGraphControl.GraphPane.XAxis.Scale.Min,
                                                                               (float)m_ZedGraphControl.GraphPane.YAxis.Scale.Min,
                                                                               (float)(m_ZedGraphControl.GraphPane.XAxis.Scale.Max - m_ZedGraphControl.GraphPane.XAxis.Scale.Min),
                                                                               (float)(m_ZedGraphControl.GraphPane.YAxis.Scale.Max - m_ZedGraphControl.GraphPane.YAxis.Scale.Min));
                if (ZoomEventForConnectedX != null)
                {
                    ZoomEventForConnectedX(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, rect);
                }
            }
            if (m_ZedGraphControl.IsConnectedX)
            {
                LABEL_IsConnected.Content = "(C)";
            }
            else
            {
                LABEL_IsConnected.Content = "";
            }
        }

        /// <summary>
        /// 设置图层的标题
        /// </summary>
        public string GraphTitle
        {
            get
            {
                return m_ZedGraphControl.GraphPane.Title.Text;
            }
        }

        //设置Y轴样式
        public static GraphPane SetNewYAxisStyle(GraphPane myPane, YAxis yAxis)
        {
            // Removing before adding leaves exactly one subscription however often this runs; the
            // handler is static, so both delegates compare equal. The pane is returned unchanged.
            yAxis.ScaleFormatEvent -= new Axis.ScaleFormatHandler(yAxis_ScaleFormatEvent);
            yAxis.ScaleFormatEvent += new Axis.ScaleFormatHandler(yAxis_ScaleFormatEvent);
            return myPane;
        }
        //设置Y2轴样式 
        public static GraphPane SetNewY2AxisStyle(GraphPane myPane, Y2Axis yAxis)
        {
            yAxis.ScaleFormatEvent -= new Axis.ScaleFormatHandler(yAxis_ScaleFormatEvent);
            yAxis.ScaleFormatEvent += new Axis.ScaleFormatHandler(yAxis_ScaleFormatEvent);
            return myPane;
        }

       /// <summary>
       /// Tick labels on axes passed through the style methods show whole numbers: 1234.56 becomes
       /// "1235".
       /// </summary>
       private static string yAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index)
        {
            return val.ToString("F0");
        }
        #region 多y轴写成一个方法有冲突
        /// <summary>
        /// Rebuilds styling on the UI thread through Dispatcher.Invoke, so it can be called from
        /// any thread. The X axis becomes a text axis and three extra Y2 axes with fixed ranges are
        /// appended.
        /// </summary>
        public void iniChartAgain()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                float fontsize = 10;
                GraphPane myPane = m_ZedGraphControl.GraphPane;

                myPane.Legend.Position = LegendPos.BottomFlushLeft;
                myPane.Legend.IsShowLegendSymbols = false;
                myPane.Legend.FontSpec.Size = fontsize;
                myPane.XAxis.Type = AxisType.Text;
                myPane.XAxis.MinorGrid.IsVisible = true;
                myPane.XAxis.Color = Color.Black;
                myPane.XAxis.MinorGrid.DashOff = 1f;
                myPane.XAxis.MinorGrid.DashOn = 1f;
                myPane.XAxis.MinorGrid.PenWidth = 1f;
                m_ZedGraphControl.AxisChange();
                m_ZedGraphControl.Invalidate();
                //添加鼠标事件便于测量
                m_ZedGraphControl.MouseMoveEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
                m_ZedGraphControl.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
                m_ZedGraphControl.MouseDownEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
                m_ZedGraphControl.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
                m_ZedGraphControl.MouseUpEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
                m_ZedGraphControl.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
                m_ZedGraphControl.ContextMenuBuilder -= new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
                m_ZedGraphControl.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
                m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(zedGraphControl1_MouseWheel);
                m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(zedGraphControl1_MouseWheel);
                m_ZedGraphControl.ZoomEvent -= new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
                m_ZedGraphControl.ZoomEvent += new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

                myPane.Title.IsVisible = false;
                myPane.YAxis.Title.IsVisible = false;
                myPane.YAxis.Title.Text = "第一条Y轴标题";
                myPane.YAxis.Scale.FontSpec.Size = fontsize;
                //Y轴格式设置
                myPane.YAxis.Scale.Format = "#,#.######";
                myPane.YAxis.Scale.Mag = 0;

                myPane.YAxis.MajorGrid.IsZeroLine = true;
                // Zero grace leaves no margin beyond the data range, so curves touch the axis
                // ends.
                myPane.YAxis.Scale.MaxGrace = 0;
                myPane.YAxis.Scale.MinGrace = 0;

                myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
                myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
                myPane.YAxis.Color = Color.Red;

                myPane.XAxis.Scale.FontSpec.Size = fontsize;
                myPane.XAxis.Title.IsVisible = true;
                myPane.XAxis.Title.FontSpec.Size = fontsize;
                //X轴格式设置
                myPane.XAxis.Scale.Format = "#,#.######";
                myPane.XAxis.Scale.Mag = 0;
                myPane.XAxis.MajorGrid.IsZeroLine = true;
                myPane.XAxis.Scale.MaxGrace = 0;
                myPane.XAxis.Scale.MinGrace = 0;
                                
                // The pane starts with one Y2 axis, so the three axes added on the first call sit
                // at Y2 indexes 1 (±1000), 2 (±5000) and 3 (±8000); each further call appends
                // three more.
                Y2Axis myAxis3 = new Y2Axis();
                myAxis3.IsVisible = true;
                myPane.Y2AxisList.Add(myAxis3);
                myAxis3.Scale.FontSpec.FontColor = Color.Orange;//60压力
                myAxis3.Title.FontSpec.FontColor = Color.Orange;
                myAxis3.Color = Color.Orange;
                myAxis3.MajorTic.IsInside = false;
                myAxis3.MinorTic.IsInside = false;
                myAxis3.MajorTic.IsOpposite = false;
                myAxis3.MinorTic.IsOpposite = false;
                myAxis3.Scale.Align = AlignP.Inside;
                myAxis3.Scale.Min = -1000;
                myAxis3.Scale.Max = 1000;
                SetNewY2AxisStyle(myPane, myAxis3);

                Y2Axis myAxis2 = new Y2Axis();
                myAxis2.IsVisible = true;
                myPane.Y2AxisList.Add(myAxis2);
                myAxis2.Scale.FontSpec.FontColor = Color.Blue;//60压力
                myAxis2.Title.FontSpec.FontColor = Color.Blue;
                myAxis2.Color = Color.Blue;
                myAxis2.MajorTic.IsInside = false;
                myAxis2.MinorTic.IsInside = false;
                myAxis2.MajorTic.IsOpposite = false;
                myAxis2.MinorTic.IsOpposite = false;
                myAxis2.Scale.Align = AlignP.Inside;
                myAxis2.Scale.Min = -5000;
                myAxis2.Scale.Max = 5000;
                SetNewY2AxisStyle(myPane, myAxis2);

                Y2Axis myAxis4 = new Y2Axis();
                myAxis4.IsVisible = true;
                myPane.Y2AxisList.Add(myAxis4);
                myAxis4.Scale.FontSpec.FontColor = Color.Black;//60压力
                myAxis4.Title.FontSpec.FontColor = Color.Black;
                myAxis4.Color = Color.Black;
                myAxis4.MajorTic.IsInside = false;
                myAxis4.MinorTic.IsInside = false;
                myAxis4.MajorTic.IsOpposite = false;
                myAxis4.MinorTic.IsOpposite = false;
                myAxis4.Scale.Align = AlignP.Inside;
                myAxis4.Scale.Min = -8000;
                myAxis4.Scale.Max = 8000;
                SetNewY2AxisStyle(myPane, myAxis4);


                m_ZedGraphControl.IsShowCursorValues = false;
                m_ZedGraphControl.GraphPane.IsFontsScaled = false;

                this.Background = System.Windows.Media.Brushes.Transparent;
                // Marks the control loaded and replays riders data that arrived earlier.
                m_IsLoaded = true;
                if (m_RiderToSetAfterLoad != null)
                {
                    GraphRidersData = m_RiderToSetAfterLoad;
                }
              
            }));
        }
        #endregion

        #region MatlabPlot输出图像到图框里面
        /// <summary>
        /// Default setup run on load: legend at bottom left without symbols, handlers attached,
        /// whole-number Y labels, grouped X labels, no grace on either axis, then the loaded flag
        /// and any stored riders.
        /// </summary>
        public void test()
        {
            float fontsize = 10;
            GraphPane myPane = m_ZedGraphControl.GraphPane;

            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = fontsize;
            //添加鼠标事件便于测量
            m_ZedGraphControl.MouseMoveEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseDownEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseUpEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.ContextMenuBuilder -= new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            m_ZedGraphControl.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(zedGraphControl1_MouseWheel);
            m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(zedGraphControl1_MouseWheel);
            m_ZedGraphControl.ZoomEvent -= new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
            m_ZedGraphControl.ZoomEvent += new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

            myPane.Title.IsVisible = false;
            myPane.YAxis.Title.IsVisible = false;
            myPane.YAxis.Title.Text = "第一条Y轴标题";
            myPane.YAxis.Scale.FontSpec.Size = fontsize;
            //Y轴格式设置
            myPane.YAxis.Scale.Format = "F0";
            myPane.YAxis.Scale.Mag = 0;

            myPane.YAxis.MajorGrid.IsZeroLine = true;
            myPane.YAxis.Scale.MaxGrace = 0;
            myPane.YAxis.Scale.MinGrace = 0;

            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Color = Color.Red;

            myPane.XAxis.Scale.FontSpec.Size = fontsize;
            myPane.XAxis.Title.IsVisible = false;
            myPane.XAxis.Title.FontSpec.Size = fontsize;
            //X轴格式设置
            myPane.XAxis.Scale.Format = "#,#.######";
            myPane.XAxis.Scale.Mag = 0;
            myPane.XAxis.MajorGrid.IsZeroLine = true;
            myPane.XAxis.Scale.MaxGrace = 0;
            myPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();

            m_ZedGraphControl.IsShowCursorValues = false;
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;

            this.Background = System.Windows.Media.Brushes.Transparent;
            m_IsLoaded = true;
            if (m_RiderToSetAfterLoad != null)
            {
                GraphRidersData = m_RiderToSetAfterLoad;
            }

            // Ends with ZedGraph's cursor-value display turned on.
            m_ZedGraphControl.IsShowCursorValues = true;
        }

        #endregion

        /// <summary>
        /// Demo chart of 30 points with constant acceleration 2: at t = 3 velocity is 6, distance
        /// is 3 and energy 100·6²/2 is 1800.
        /// </summary>
        public void test2()
        {
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            PointPairList velocityList = new PointPairList();
            PointPairList accelerationList = new PointPairList();
            PointPairList distanceList = new PointPairList();
            PointPairList energyList = new PointPairList();

            for (int i = 0; i < 30; i++)
            {
                double time = i;
                double acceleration = 2.0;
                double velocity = acceleration * time;
                double distance = acceleration * time / 2.0;
                double energy = 100.0 * velocity * velocity / 2.0;
                accelerationList.Add(time, acceleration);
                velocityList.Add(time, velocity);
                energyList.Add(time, energy);
                distanceList.Add(time, distance);
            }

            // Axis layout: velocity on the main Y axis, acceleration on the first Y2 axis,
            // distance on Y axis index 1 (yAxis3 below) and energy on Y2 axis index 1 (yAxis4),
            // given that the pane starts with one axis of each kind.
            myPane.AddCurve("Velocity", velocityList, Color.Red, SymbolType.Diamond).Symbol.Fill = new ZedGraph.Fill(Color.White);

            LineItem accelerationCurve = myPane.AddCurve("Acceleration", accelerationList, Color.Blue, SymbolType.Circle);
            accelerationCurve.Symbol.Fill = new ZedGraph.Fill(Color.White);
            accelerationCurve.IsY2Axis = true;

            LineItem distanceCurve = myPane.AddCurve("Distance", distanceList, Color.Green, SymbolType.Square);
            distanceCurve.Symbol.Fill = new ZedGraph.Fill(Color.White);
            distanceCurve.YAxisIndex = 1;

            LineItem energyCurve = myPane.AddCurve("Energy", energyList, Color.Black, SymbolType.Triangle);
            energyCurve.Symbol.Fill = new ZedGraph.Fill(Color.White);
            energyCurve.IsY2Axis = true;
            energyCurve.YAxisIndex = 1;

            myPane.XAxis.MajorGrid.IsVisible = true;

            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.YAxis.MajorTic.IsOpposite = false;
            myPane.YAxis.MinorTic.IsOpposite = false;
            myPane.YAxis.MajorGrid.IsZeroLine = false;
            myPane.YAxis.Scale.Align = AlignP.Inside;
            // Fixed limits: main Y tops out at 100 and the first Y2 axis spans 1.5 to 3.
            myPane.YAxis.Scale.Max = 100;

            myPane.Y2Axis.IsVisible = true;
            myPane.Y2Axis.Scale.FontSpec.FontColor = Color.Blue;
            myPane.Y2Axis.Title.FontSpec.FontColor = Color.Blue;
            myPane.Y2Axis.MajorTic.IsOpposite = false;
            myPane.Y2Axis.MinorTic.IsOpposite = false;
            myPane.Y2Axis.MajorGrid.IsVisible = true;
            myPane.Y2Axis.Scale.Align = AlignP.Inside;
            myPane.Y2Axis.Scale.Min = 1.5;
            myPane.Y2Axis.Scale.Max = 3;

            YAxis yAxis3 = new YAxis();
            myPane.YAxisList.Add(yAxis3);
            yAxis3.Scale.FontSpec.FontColor = Color.Green;
            yAxis3.Title.FontSpec.FontColor = Color.Green;
            yAxis3.Color = Color.Green;
            yAxis3.MajorTic.IsInside = false;
            yAxis3.MinorTic.IsInside = false;
            yAxis3.MajorTic.IsOpposite = false;
            yAxis3.MinorTic.IsOpposite = false;
            yAxis3.Scale.Align = AlignP.Inside;

            Y2Axis yAxis4 = new Y2Axis();
            yAxis4.IsVisible = true;
            myPane.Y2AxisList.Add(yAxis4);
            yAxis4.MajorTic.IsInside = false;
            yAxis4.MinorTic.IsInside = false;
            yAxis4.MajorTic.IsOpposite = false;
            yAxis4.MinorTic.IsOpposite = false;
            yAxis4.Scale.Align = AlignP.Inside;
            yAxis4.Scale.Min = 100;

            // Gradient from white to light yellow at 45 degrees behind the plot.
            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45f);
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// Like test2 but from measured data: chartDataMutiY is split in half, the first half drawn
        /// on the main Y axis and the second on the first Y2 axis.
        /// </summary>
        public void test3()
        {
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Title.Text = "Demonstration of Multi Y Graph";
            myPane.XAxis.Title.Text = "Time, s";
            myPane.YAxis.Title.Text = "Velocity, m/s";
            myPane.Y2Axis.Title.Text = "Acceleration, m/s2";

            PointPairList xAxisDataNewY1 = new PointPairList();
            PointPairList xAxisDataNewY2 = new PointPairList();
            PointPairList distanceList = new PointPairList();
            PointPairList energyList = new PointPairList();

            FenreRelCommunications.Parameter.yAxisList1MutiY.Clear();
            FenreRelCommunications.Parameter.yAxisList2MutiY.Clear();
            // Ten values go 0 to 4 into list 1 and 5 to 9 into list 2; eleven give five and six,
            // and only the first five of each are plotted.
            for (int i = 0; i < FenreRelCommunications.Parameter.chartDataMutiY.Count / 2; i++)
            {
                FenreRelCommunications.Parameter.yAxisList1MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = FenreRelCommunications.Parameter.chartDataMutiY.Count / 2; i < FenreRelCommunications.Parameter.chartDataMutiY.Count; i++)
            {
                FenreRelCommunications.Parameter.yAxisList2MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            // Both curves share X by index from xAxisListMutiY, which needs at least as many
            // entries as list 1.
            for (int i = 0; i < FenreRelCommunications.Parameter.yAxisList1MutiY.Count; i++)
            {
                xAxisDataNewY1.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList1MutiY[i]);
                xAxisDataNewY2.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList2MutiY[i]);
            }

            myPane.AddCurve("", xAxisDataNewY1, Color.Red, SymbolType.None).Symbol.Fill = new ZedGraph.Fill(Color.White);

            LineItem Curve1_2 = myPane.AddCurve("", xAxisDataNewY2, Color.Orange, SymbolType.None);
            Curve1_2.Symbol.Fill = new ZedGraph.Fill(Color.White);
            Curve1_2.IsY2Axis = true;

            // Distance and energy lists are never filled here, so these curves bind to the extra
            // axes but draw no points.
            LineItem distanceCurve = myPane.AddCurve("Distance", distanceList, Color.Green, SymbolType.Square);
            distanceCurve.Symbol.Fill = new ZedGraph.Fill(Color.White);
            distanceCurve.YAxisIndex = 1;

            LineItem energyCurve = myPane.AddCurve("Energy", energyList, Color.Black, SymbolType.Triangle);
            energyCurve.Symbol.Fill = new ZedGraph.Fill(Color.White);
            energyCurve.IsY2Axis = true;
            energyCurve.YAxisIndex = 1;

            myPane.XAxis.MajorGrid.IsVisible = true;

            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.YAxis.MajorTic.IsOpposite = false;
            myPane.YAxis.MinorTic.IsOpposite = false;
            myPane.YAxis.MajorGrid.IsZeroLine = false;
            myPane.YAxis.Scale.Align = AlignP.Inside;
            // Each axis tops out 10% above its largest value: a maximum of 200 gives 220. Max
            // needs the list to be non-empty.
            myPane.YAxis.Scale.Max = FenreRelCommunications.Parameter.yAxisList1MutiY.Max() * 1.1;

            myPane.Y2Axis.IsVisible = true;
            myPane.Y2Axis.Scale.FontSpec.FontColor = Color.Orange;
            myPane.Y2Axis.Title.FontSpec.FontColor = Color.Orange;
            myPane.Y2Axis.MajorTic.IsOpposite = false;
            myPane.Y2Axis.MinorTic.IsOpposite = false;
            myPane.Y2Axis.MajorGrid.IsVisible = true;
            myPane.Y2Axis.Scale.Align = AlignP.Inside;
            myPane.Y2Axis.Scale.Max = FenreRelCommunications.Parameter.yAxisList2MutiY.Max() * 1.1;

            YAxis yAxis3 = new YAxis();
            myPane.YAxisList.Add(yAxis3);
            yAxis3.Scale.FontSpec.FontColor = Color.Green;
            yAxis3.Title.FontSpec.FontColor = Color.Green;
            yAxis3.Color = Color.Green;
            yAxis3.MajorTic.IsInside = false;
            yAxis3.MinorTic.IsInside = false;
            yAxis3.MajorTic.IsOpposite = false;
            yAxis3.MinorTic.IsOpposite = false;
            yAxis3.Scale.Align = AlignP.Inside;

            Y2Axis yAxis4 = new Y2Axis();
            yAxis4.IsVisible = true;
            myPane.Y2AxisList.Add(yAxis4);
            yAxis4.MajorTic.IsInside = false;
            yAxis4.MinorTic.IsInside = false;
            yAxis4.MajorTic.IsOpposite = false;
            yAxis4.MinorTic.IsOpposite = false;
            yAxis4.Scale.Align = AlignP.Inside;
            yAxis4.Scale.Min = 100;

            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45f);
            m_ZedGraphControl.AxisChange();
        }

        # region --------图表中数据的绘图--------------------
        /// <summary>
        /// Clears the pane and draws 50 random points, X 0 to 49 and Y in the range 0 to 1000, then
        /// applies the standard styling and load steps.
        /// </summary>
        public void iniData()
        {        
            float fontsize = 10;
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = fontsize;

            myPane.CurveList.Clear();

            Random random = new Random();
            PointPairList tmpPointPairList = new PointPairList();
            for (int i = 0; i < 50; i++)
            {
                double x = i;
                double y = random.NextDouble() * 1000;
                tmpPointPairList.Add(x, y);
            }
            myPane.AddCurve("曲线1", tmpPointPairList, Color.Red, SymbolType.None);

            //添加鼠标事件便于测量
            m_ZedGraphControl.MouseMoveEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseDownEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseUpEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.ContextMenuBuilder -= new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            m_ZedGraphControl.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(zedGraphControl1_MouseWheel);
            m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(zedGraphControl1_MouseWheel);
            m_ZedGraphControl.ZoomEvent -= new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
            m_ZedGraphControl.ZoomEvent += new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

            myPane.Title.IsVisible = false;

            myPane.YAxis.Title.IsVisible = false;
            myPane.YAxis.Title.Text = "第一条Y轴标题";
            myPane.YAxis.Scale.FontSpec.Size = fontsize;
            //Y轴格式设置
            myPane.YAxis.Scale.Format = "F0";
            myPane.YAxis.Scale.Mag = 0;

            myPane.YAxis.MajorGrid.IsZeroLine = true;
            myPane.YAxis.Scale.MaxGrace = 0;
            myPane.YAxis.Scale.MinGrace = 0;

            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Color = Color.Red;

            myPane.XAxis.Scale.FontSpec.Size = fontsize;
            myPane.XAxis.Title.IsVisible = false;
            myPane.XAxis.Title.FontSpec.Size = fontsize;
            //X轴格式设置
            myPane.XAxis.Scale.Format = "#,#.######";
            myPane.XAxis.Scale.Mag = 0;
            myPane.XAxis.MajorGrid.IsZeroLine = true;
            myPane.XAxis.Scale.MaxGrace = 0;
            myPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;
            //文本框变小也不用调整大小
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;

            this.Background = System.Windows.Media.Brushes.Transparent;
            m_IsLoaded = true;
            if (m_RiderToSetAfterLoad != null)
            {
                GraphRidersData = m_RiderToSetAfterLoad;
            }
            m_ZedGraphControl.IsShowCursorValues = true;
           
        }

        /// <summary>
        /// Clears the pane and draws one red curve from xAxisDataNew2 and yAxisDataNew2 paired by
        /// index; the Y list must be at least as long as the X list.
        /// </summary>
        public void curveOne()
        {
            float fontsize = 10;
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = fontsize;

            myPane.CurveList.Clear();

            PointPairList tmpPointPairList = new PointPairList();

            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew2.Count; i++)
            {
                double x = FenreRelCommunications.Parameter.xAxisDataNew2[i];
                double y = FenreRelCommunications.Parameter.yAxisDataNew2[i];
                tmpPointPairList.Add(x, y);
            }
            myPane.AddCurve("", tmpPointPairList, Color.Red, SymbolType.None);

            //添加鼠标事件便于测量
            m_ZedGraphControl.MouseMoveEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseDownEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseUpEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.ContextMenuBuilder -= new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            m_ZedGraphControl.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(zedGraphControl1_MouseWheel);
            m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(zedGraphControl1_MouseWheel);
            m_ZedGraphControl.ZoomEvent -= new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
            m_ZedGraphControl.ZoomEvent += new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

            myPane.Title.IsVisible = false;

            myPane.YAxis.Title.IsVisible = false;
            myPane.YAxis.Title.Text = "第一条Y轴标题";
            myPane.YAxis.Scale.FontSpec.Size = fontsize;
            //Y轴格式设置
            myPane.YAxis.Scale.Format = "F0";
            myPane.YAxis.Scale.Mag = 0;

            myPane.YAxis.MajorGrid.IsZeroLine = true;
            myPane.YAxis.Scale.MaxGrace = 0;
            myPane.YAxis.Scale.MinGrace = 0;

            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Color = Color.Red;

            myPane.XAxis.Scale.FontSpec.Size = fontsize;
            myPane.XAxis.Title.IsVisible = false;
            myPane.XAxis.Title.FontSpec.Size = fontsize;
            //X轴格式设置
            myPane.XAxis.Scale.Format = "#,#.######";
            myPane.XAxis.Scale.Mag = 0;
            myPane.XAxis.MajorGrid.IsZeroLine = true;
            myPane.XAxis.Scale.MaxGrace = 0;
            myPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;
            //文本框变小也不用调整大小
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;

            this.Background = System.Windows.Media.Brushes.Transparent;
            m_IsLoaded = true;
            if (m_RiderToSetAfterLoad != null)
            {
                GraphRidersData = m_RiderToSetAfterLoad;
            }
            m_ZedGraphControl.IsShowCursorValues = true;
        }

        /// <summary>
        /// Clears the pane and draws two curves paired by index: red from the New2 lists and orange
        /// from the New3 lists.
        /// </summary>
        public void curveTwo()
        {
            float fontsize = 10;
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = fontsize;

            myPane.CurveList.Clear();

            PointPairList tmpPointPairList = new PointPairList();
            PointPairList dataPointPairList = new PointPairList();

            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew2.Count; i++)
            {
                double x = FenreRelCommunications.Parameter.xAxisDataNew2[i];
                double y = FenreRelCommunications.Parameter.yAxisDataNew2[i];
                tmpPointPairList.Add(x, y);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew3.Count; i++)
            {
                double x = FenreRelCommunications.Parameter.xAxisDataNew3[i];
                double y = FenreRelCommunications.Parameter.yAxisDataNew3[i];
                dataPointPairList.Add(x, y);
            }
            myPane.AddCurve("", tmpPointPairList, Color.Red, SymbolType.None);
            myPane.AddCurve("", dataPointPairList, Color.Orange, SymbolType.None);
            //添加鼠标事件便于测量
            m_ZedGraphControl.MouseMoveEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseDownEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseUpEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.ContextMenuBuilder -= new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            m_ZedGraphControl.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(zedGraphControl1_MouseWheel);
            m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(zedGraphControl1_MouseWheel);
            m_ZedGraphControl.ZoomEvent -= new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
            m_ZedGraphControl.ZoomEvent += new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

            myPane.Title.IsVisible = false;

            myPane.YAxis.Title.IsVisible = false;
            myPane.YAxis.Title.Text = "第一条Y轴标题";
            myPane.YAxis.Scale.FontSpec.Size = fontsize;
            //Y轴格式设置
            myPane.YAxis.Scale.Format = "F0";
            myPane.YAxis.Scale.Mag = 0;

            myPane.YAxis.MajorGrid.IsZeroLine = true;
            myPane.YAxis.Scale.MaxGrace = 0;
            myPane.YAxis.Scale.MinGrace = 0;

            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Color = Color.Red;

            myPane.XAxis.Scale.FontSpec.Size = fontsize;
            myPane.XAxis.Title.IsVisible = false;
            myPane.XAxis.Title.FontSpec.Size = fontsize;
            //X轴格式设置
            myPane.XAxis.Scale.Format = "#,#.######";
            myPane.XAxis.Scale.Mag = 0;
            myPane.XAxis.MajorGrid.IsZeroLine = true;
            myPane.XAxis.Scale.MaxGrace = 0;
            myPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;
            //文本框变小也不用调整大小
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;

            this.Background = System.Windows.Media.Brushes.Transparent;
            m_IsLoaded = true;
            if (m_RiderToSetAfterLoad != null)
            {
                GraphRidersData = m_RiderToSetAfterLoad;
            }
            m_ZedGraphControl.IsShowCursorValues = true;
        }

        /// <summary>
        /// Clears the pane and draws up to three curves sharing X from xAxisDataOrignal; each loop
        /// runs as many times as its recording list has entries and reads the same index from the
        /// matching Y list.
        /// </summary>
        public void curveThree()
        {
            float fontsize = 10;
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = fontsize;

            myPane.CurveList.Clear();

            PointPairList dataPointPairList1 = new PointPairList();
             PointPairList dataPointPairList2 = new PointPairList();
             PointPairList dataPointPairList3 = new PointPairList();

             // Each series has its own catch, so an index missing in one list ends only that
             // series, keeping the points gathered so far, and the others are still built.
             try
             {
                 for (int i = 0; i < FenreRelCommunications.Parameter.m_Recording.Count; i++)
                {
                    double x_1 = FenreRelCommunications.Parameter.xAxisDataOrignal[i];
                    double y_1 = FenreRelCommunications.Parameter.m_yAxisDataList1[i];
                    dataPointPairList1.Add(x_1, y_1);
                }

             } catch
             {

             }

                try
                {
                    for (int i = 0; i < FenreRelCommunications.Parameter.m_Recording2.Count; i++)
                    {
                        double x_2 = FenreRelCommunications.Parameter.xAxisDataOrignal[i];
                        double y_2 = FenreRelCommunications.Parameter.m_yAxisDataList2[i];
                        dataPointPairList2.Add(x_2, y_2);
                    }
                }
                catch
                {

                }

                try
                {
                    for (int i = 0; i < FenreRelCommunications.Parameter.m_Recording4.Count; i++)
                    {
                        double x_3 = FenreRelCommunications.Parameter.xAxisDataOrignal[i];
                        double y_3 = FenreRelCommunications.Parameter.m_yAxisDataList3[i];
                        dataPointPairList3.Add(x_3, y_3);
                    }

                }
                catch
                {

                }

                    // All three curves are added even when empty, so curve positions in the list
                    // stay red, orange, blue.
                    myPane.AddCurve("", dataPointPairList1, Color.Red, SymbolType.None);
                    myPane.AddCurve("", dataPointPairList2, Color.Orange, SymbolType.None);
                    myPane.AddCurve("", dataPointPairList3, Color.Blue, SymbolType.None);
                    //添加鼠标事件便于测量
                    m_ZedGraphControl.MouseMoveEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
                    m_ZedGraphControl.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
                    m_ZedGraphControl.MouseDownEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
                    m_ZedGraphControl.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
                    m_ZedGraphControl.MouseUpEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
                    m_ZedGraphControl.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
                    m_ZedGraphControl.ContextMenuBuilder -= new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
                    m_ZedGraphControl.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
                    m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(zedGraphControl1_MouseWheel);
                    m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(zedGraphControl1_MouseWheel);
                    m_ZedGraphControl.ZoomEvent -= new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
                    m_ZedGraphControl.ZoomEvent += new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

                    myPane.Title.IsVisible = false;

                    myPane.YAxis.Title.IsVisible = false;
                    myPane.YAxis.Title.Text = "第一条Y轴标题";
                    myPane.YAxis.Scale.FontSpec.Size = fontsize;
                    //Y轴格式设置
                    myPane.YAxis.Scale.Format = "F0";
                    myPane.YAxis.Scale.Mag = 0;

                    myPane.YAxis.MajorGrid.IsZeroLine = true;
                    myPane.YAxis.Scale.MaxGrace = 0;
                    myPane.YAxis.Scale.MinGrace = 0;

                    myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
                    myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
                    myPane.YAxis.Color = Color.Red;

                    myPane.XAxis.Scale.FontSpec.Size = fontsize;
                    myPane.XAxis.Title.IsVisible = false;
                    myPane.XAxis.Title.FontSpec.Size = fontsize;
                    //X轴格式设置
                    myPane.XAxis.Scale.Format = "#,#.######";
                    myPane.XAxis.Scale.Mag = 0;
                    myPane.XAxis.MajorGrid.IsZeroLine = true;
                    myPane.XAxis.Scale.MaxGrace = 0;
                    myPane.XAxis.Scale.MinGrace = 0;

                    m_ZedGraphControl.AxisChange();
                    m_ZedGraphControl.Invalidate();
                    m_ZedGraphControl.Refresh();

                    m_ZedGraphControl.IsShowCursorValues = false;
                    //文本框变小也不用调整大小
                    m_ZedGraphControl.GraphPane.IsFontsScaled = false;

                    this.Background = System.Windows.Media.Brushes.Transparent;
                    m_IsLoaded = true;
                    if (m_RiderToSetAfterLoad != null)
                    {
                        GraphRidersData = m_RiderToSetAfterLoad;
                    }
                    m_ZedGraphControl.IsShowCursorValues = true;
        }

        /// <summary>
        /// Clears the pane and draws four curves, each paired by index from its own New2 to New5 X
        /// and Y lists, in red, orange, blue and black.
        /// </summary>
        public void curveFour()
        {
            float fontsize = 10;
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = fontsize;

            myPane.CurveList.Clear();

            PointPairList dataPointPairList1 = new PointPairList();
            PointPairList dataPointPairList2 = new PointPairList();
            PointPairList dataPointPairList3 = new PointPairList();
            PointPairList dataPointPairList4 = new PointPairList();

            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew2.Count; i++)
            {
                double x_1 = FenreRelCommunications.Parameter.xAxisDataNew2[i];
                double y_1 = FenreRelCommunications.Parameter.yAxisDataNew2[i];
                dataPointPairList1.Add(x_1, y_1);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew3.Count; i++)
            {
                double x_2 = FenreRelCommunications.Parameter.xAxisDataNew3[i];
                double y_2 = FenreRelCommunications.Parameter.yAxisDataNew3[i];
                dataPointPairList2.Add(x_2, y_2);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew4.Count; i++)
            {
                double x_3 = FenreRelCommunications.Parameter.xAxisDataNew4[i];
                double y_3 = FenreRelCommunications.Parameter.yAxisDataNew4[i];
                dataPointPairList3.Add(x_3, y_3);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew5.Count; i++)
            {
                double x_4 = FenreRelCommunications.Parameter.xAxisDataNew5[i];
                double y_4 = FenreRelCommunications.Parameter.yAxisDataNew5[i];
                dataPointPairList4.Add(x_4, y_4);
            }
            myPane.AddCurve("", dataPointPairList1, Color.Red, SymbolType.None);
            myPane.AddCurve("", dataPointPairList2, Color.Orange, SymbolType.None);
            myPane.AddCurve("", dataPointPairList3, Color.Blue, SymbolType.None);
            myPane.AddCurve("", dataPointPairList4, Color.Black, SymbolType.None);

            //添加鼠标事件便于测量
            m_ZedGraphControl.MouseMoveEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseDownEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseUpEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.ContextMenuBuilder -= new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            m_ZedGraphControl.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(zedGraphControl1_MouseWheel);
            m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(zedGraphControl1_MouseWheel);
            m_ZedGraphControl.ZoomEvent -= new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
            m_ZedGraphControl.ZoomEvent += new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

            myPane.Title.IsVisible = false;

            myPane.YAxis.Title.IsVisible = false;
            myPane.YAxis.Title.Text = "第一条Y轴标题";
            myPane.YAxis.Scale.FontSpec.Size = fontsize;
            //Y轴格式设置
            myPane.YAxis.Scale.Format = "F0";
            myPane.YAxis.Scale.Mag = 0;

            myPane.YAxis.MajorGrid.IsZeroLine = true;
            myPane.YAxis.Scale.MaxGrace = 0;
            myPane.YAxis.Scale.MinGrace = 0;

            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Color = Color.Red;

            myPane.XAxis.Scale.FontSpec.Size = fontsize;
            myPane.XAxis.Title.IsVisible = false;
            myPane.XAxis.Title.FontSpec.Size = fontsize;
            //X轴格式设置
            myPane.XAxis.Scale.Format = "#,#.######";
            myPane.XAxis.Scale.Mag = 0;
            myPane.XAxis.MajorGrid.IsZeroLine = true;
            myPane.XAxis.Scale.MaxGrace = 0;
            myPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;
            //文本框变小也不用调整大小
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;

            this.Background = System.Windows.Media.Brushes.Transparent;
            m_IsLoaded = true;
            if (m_RiderToSetAfterLoad != null)
            {
                GraphRidersData = m_RiderToSetAfterLoad;
            }
            m_ZedGraphControl.IsShowCursorValues = true;
        }

        #endregion
        #region 

        /// <summary>
        /// Copies all of chartDataMutiY into list 1 and plots it against xAxisListMutiY; the curve
        /// is appended to whatever the pane already holds, and clearChart is what empties it.
        /// </summary>
        public void MutiYAxis1()
        {
            GraphPane myPane = m_ZedGraphControl.GraphPane;

            #region ---------- Curve 1 ----------
            PointPairList xAxisDataNewY2 = new PointPairList();

            FenreRelCommunications.Parameter.yAxisList1MutiY.Clear();

            for (int i = 0; i < FenreRelCommunications.Parameter.chartDataMutiY.Count; i++)
            {
                FenreRelCommunications.Parameter.yAxisList1MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }

            for (int i = 0; i < FenreRelCommunications.Parameter.yAxisList1MutiY.Count; i++)
            {
                xAxisDataNewY2.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList1MutiY[i]);
            }
            LineItem Curve1_1 = myPane.AddCurve("", xAxisDataNewY2, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            Curve1_1.Symbol.Fill = new ZedGraph.Fill(Color.White);
            Curve1_1.Symbol.Fill = new ZedGraph.Fill(Color.White);
            #endregion

            myPane.XAxis.MajorGrid.IsVisible = true;

            // Top of the main Y axis is 10% above the largest value, so 50 gives 55.
            myPane.YAxis.Scale.Max = FenreRelCommunications.Parameter.yAxisList1MutiY.Max() * 1.1;

            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45f);
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// Splits chartDataMutiY in half for two curves on the main Y axis and the first Y2 axis;
        /// curves are appended, not replacing existing ones.
        /// </summary>
        public void MutiYAxis2()
        {
            GraphPane myPane = m_ZedGraphControl.GraphPane;

            #region ---------- Curve 1 ----------
            PointPairList xAxisDataNewY1 = new PointPairList();
            PointPairList xAxisDataNewY2 = new PointPairList();

            FenreRelCommunications.Parameter.yAxisList1MutiY.Clear();
            FenreRelCommunications.Parameter.yAxisList2MutiY.Clear();
            for (int i = 0; i < FenreRelCommunications.Parameter.chartDataMutiY.Count/2; i++)
            {
                FenreRelCommunications.Parameter.yAxisList1MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = FenreRelCommunications.Parameter.chartDataMutiY.Count / 2; i < FenreRelCommunications.Parameter.chartDataMutiY.Count; i++)
            {
                FenreRelCommunications.Parameter.yAxisList2MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }

        
            for (int i = 0; i < FenreRelCommunications.Parameter.yAxisList1MutiY.Count; i++)
            {
                xAxisDataNewY1.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList1MutiY[i]);
                xAxisDataNewY2.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList2MutiY[i]);
            }
            LineItem Curve1_1 = myPane.AddCurve("", xAxisDataNewY1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            Curve1_1.Symbol.Fill = new ZedGraph.Fill(Color.White);

            LineItem Curve1_2 = myPane.AddCurve("", xAxisDataNewY2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);
            Curve1_2.Symbol.Fill = new ZedGraph.Fill(Color.White);

            // Y2 index 0 is the pane's built-in Y2 axis, which myPane.Y2Axis also returns.
            Curve1_2.IsY2Axis = true;
            Curve1_2.YAxisIndex = 0;

            #endregion

            myPane.YAxis.Scale.Max = FenreRelCommunications.Parameter.yAxisList1MutiY.Max() * 1.1;

            myPane.Y2Axis.Scale.Max = FenreRelCommunications.Parameter.yAxisList2MutiY.Max() * 1.1;

            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45f);
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// Splits chartDataMutiY into thirds by integer division: 9 values give 0–2, 3–5, 6–8; 10
        /// give 0–2, 3–5 and 6–9, with only the first three of the last group plotted.
        /// </summary>
        public void MutiYAxis3()
        {
            GraphPane myPane = m_ZedGraphControl.GraphPane;

            #region ---------- Curve 1 ----------
            PointPairList xAxisDataNewY1 = new PointPairList();
            PointPairList xAxisDataNewY2 = new PointPairList();
            PointPairList xAxisDataNewY3 = new PointPairList();

            FenreRelCommunications.Parameter.yAxisList1MutiY.Clear();
            FenreRelCommunications.Parameter.yAxisList2MutiY.Clear();
            FenreRelCommunications.Parameter.yAxisList3MutiY.Clear();
            for (int i = 0; i < FenreRelCommunications.Parameter.chartDataMutiY.Count / 3; i++)
            {
                FenreRelCommunications.Parameter.yAxisList1MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = FenreRelCommunications.Parameter.chartDataMutiY.Count / 3; i < FenreRelCommunications.Parameter.chartDataMutiY.Count / 3 * 2; i++)
            {
                FenreRelCommunications.Parameter.yAxisList2MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = FenreRelCommunications.Parameter.chartDataMutiY.Count / 3 * 2; i < FenreRelCommunications.Parameter.chartDataMutiY.Count ; i++)
            {
                FenreRelCommunications.Parameter.yAxisList3MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.yAxisList1MutiY.Count; i++)
            {
                xAxisDataNewY1.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList1MutiY[i]);
                xAxisDataNewY2.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList2MutiY[i]);
                xAxisDataNewY3.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList3MutiY[i]);
            }
            LineItem Curve1_1 = myPane.AddCurve("", xAxisDataNewY1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            Curve1_1.Symbol.Fill = new ZedGraph.Fill(Color.White);

            LineItem Curve1_2 = myPane.AddCurve("", xAxisDataNewY2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);
            Curve1_2.Symbol.Fill = new ZedGraph.Fill(Color.White);

            LineItem Curve1_3 = myPane.AddCurve("", xAxisDataNewY3, System.Drawing.Color.Blue, ZedGraph.SymbolType.None);
                Curve1_3.Symbol.Fill = new ZedGraph.Fill(Color.White);

            // The third curve uses Y2 index 1, the first Y2 axis added after the built-in one.
            Curve1_2.IsY2Axis = true;
            Curve1_2.YAxisIndex = 0;

            Curve1_3.IsY2Axis = true;
            Curve1_3.YAxisIndex = 1;

            #endregion

            //Left Y9
            myPane.YAxis.Scale.Max = FenreRelCommunications.Parameter.yAxisList1MutiY.Max() * 1.1;

            //Y2 Axis
            myPane.Y2Axis.Scale.Max = FenreRelCommunications.Parameter.yAxisList2MutiY.Max() * 1.1;

            //Y3 Axis
            MutiAisel3.GetY2AxisAt(myPane, Curve1_3.YAxisIndex).Scale.Max = FenreRelCommunications.Parameter.yAxisList3MutiY.Max() * 1.1;

            // Same background gradient as the demo charts, then AxisChange recalculates all axes.
            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45f);
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// Splits into quarters: 10 values give 0–1, 2–3, 4–5 and 6–9, and only the first two of
        /// each group are plotted because pairing follows list 1.
        /// </summary>
        public void MutiYAxis4()
        {
            GraphPane myPane = m_ZedGraphControl.GraphPane;

            #region ---------- Curve 1 ----------
            PointPairList xAxisDataNewY1 = new PointPairList();
            PointPairList xAxisDataNewY2 = new PointPairList();
            PointPairList xAxisDataNewY3 = new PointPairList();
            PointPairList xAxisDataNewY4 = new PointPairList();

            FenreRelCommunications.Parameter.yAxisList1MutiY.Clear();
            FenreRelCommunications.Parameter.yAxisList2MutiY.Clear();
            FenreRelCommunications.Parameter.yAxisList3MutiY.Clear();
            FenreRelCommunications.Parameter.yAxisList4MutiY.Clear();
            for (int i = 0; i < FenreRelCommunications.Parameter.chartDataMutiY.Count / 4; i++)
            {
                FenreRelCommunications.Parameter.yAxisList1MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = FenreRelCommunications.Parameter.chartDataMutiY.Count / 4; i < FenreRelCommunications.Parameter.chartDataMutiY.Count / 4 * 2; i++)
            {
                FenreRelCommunications.Parameter.yAxisList2MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = FenreRelCommunications.Parameter.chartDataMutiY.Count / 4 * 2; i < FenreRelCommunications.Parameter.chartDataMutiY.Count / 4 * 3; i++)
            {
                FenreRelCommunications.Parameter.yAxisList3MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = FenreRelCommunications.Parameter.chartDataMutiY.Count / 4 * 3; i < FenreRelCommunications.Parameter.chartDataMutiY.Count; i++)
            {
                FenreRelCommunications.Parameter.yAxisList4MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.yAxisList1MutiY.Count; i++)
            {
                xAxisDataNewY1.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList1MutiY[i]);
                xAxisDataNewY2.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList2MutiY[i]);
                xAxisDataNewY3.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList3MutiY[i]);
                xAxisDataNewY4.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList4MutiY[i]);
            }
            LineItem Curve1_1 = myPane.AddCurve("", xAxisDataNewY1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            Curve1_1.Symbol.Fill = new ZedGraph.Fill(Color.White);

            LineItem Curve1_2 = myPane.AddCurve("", xAxisDataNewY2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);
            Curve1_2.Symbol.Fill = new ZedGraph.Fill(Color.White);

            LineItem Curve1_3 = myPane.AddCurve("", xAxisDataNewY3, System.Drawing.Color.Blue, ZedGraph.SymbolType.None);
            Curve1_3.Symbol.Fill = new ZedGraph.Fill(Color.White);

            LineItem Curve1_4 = myPane.AddCurve("", xAxisDataNewY4, System.Drawing.Color.Black, ZedGraph.SymbolType.None);
            Curve1_4.Symbol.Fill = new ZedGraph.Fill(Color.White);

            // Curves 2 to 4 go on Y2 indexes 0, 1 and 2, so the pane needs two Y2 axes beyond the
            // built-in one.
            Curve1_2.IsY2Axis = true;
            Curve1_2.YAxisIndex = 0;

            Curve1_3.IsY2Axis = true;
            Curve1_3.YAxisIndex = 1;
            Curve1_4.IsY2Axis = true;
            Curve1_4.YAxisIndex = 2;
            #endregion

            //Left Y9
            myPane.YAxis.Scale.Max = FenreRelCommunications.Parameter.yAxisList1MutiY.Max() * 1.1;

            //Y2 Axis
            myPane.Y2Axis.Scale.Max = FenreRelCommunications.Parameter.yAxisList2MutiY.Max() * 1.1;

            //Y3 Axis
            MutiAisel3.GetY2AxisAt(myPane, Curve1_3.YAxisIndex).Scale.Max = FenreRelCommunications.Parameter.yAxisList3MutiY.Max() * 1.1;
            MutiAisel3.GetY2AxisAt(myPane, Curve1_4.YAxisIndex).Scale.Max = FenreRelCommunications.Parameter.yAxisList4MutiY.Max() * 1.1;

            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45f);
            m_ZedGraphControl.AxisChange();
        }


        #endregion



        /// <summary>
        /// Recalculates the axes, then repaints at once.
        /// </summary>
        public void reFresh()
        {
            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();
        }

        /// <summary>
        /// Removes curves and graph objects from the pane without repainting; the caller refreshes.
        /// </summary>
        public void clearChart()
        {
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.CurveList.Clear();
            myPane.GraphObjList.Clear();
        }

        /// <summary>
        /// Timer callback that resets the reload flag, the Y axis count and the clearing gate, and
        /// removes graph objects.
        /// </summary>
        private void WaitCommand_9000(object sender, System.Timers.ElapsedEventArgs e)
        {
            FenreRelCommunications.Parameter.osciReload = false;
            FenreRelCommunications.Parameter.YAxisNum = 0;
            lockNum = 0;
            m_ZedGraphControl.GraphPane.GraphObjList.Clear();
        }

        private void WaitCommand_9001(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Timer callback that appends the three-way split chart.
            MutiYAxis3();
        }

        /// <summary>
        /// On the UI thread, clears the chart once per cycle (while lockNum is 0), draws one to
        /// four curves by pNameNum, and schedules WaitCommand_9003 after 3000 ms; values outside 1
        /// to 4 draw nothing new.
        /// </summary>
        private void WaitCommand_9002(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (lockNum == 0)
                {
                    clearChart();
                    lockNum++;
                }
                if(FenreRelCommunications.Parameter.pNameNum ==1)
                {
                    curveOne();
                }
                else if (FenreRelCommunications.Parameter.pNameNum ==2)
                {
                    curveTwo();
                }
                else if (FenreRelCommunications.Parameter.pNameNum == 3)
                {
                    curveThree();
                }
                else if (FenreRelCommunications.Parameter.pNameNum == 4)
                {
                    curveFour();
                }

                System.Timers.Timer waitCommand9003 = new System.Timers.Timer();
                waitCommand9003.Interval = 3000;
                waitCommand9003.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_9003);
                // AutoReset false makes the timer fire once.
                waitCommand9003.AutoReset = false;
                waitCommand9003.Enabled = true;
                waitCommand9003.Start();
               
            }));
        }
        private void WaitCommand_9003(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Clears the trigger flag and reopens the gate so the next WaitCommand_9002 clears the
            // chart again.
            FenreRelCommunications.Parameter.trigerTest = false;
            lockNum = 0;
        }

        private void WaitCommand_10000(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Draws the chart on the UI thread, then after 5000 ms WaitCommand_10001 ends the
            // polling loop's redraws.
            this.Dispatcher.Invoke(new Action(() =>
            {
                ChartCreate();

                System.Timers.Timer waitCommand10001 = new System.Timers.Timer();
                waitCommand10001.Interval = 5000;
                
                waitCommand10001.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_10001);
                waitCommand10001.AutoReset = false;
                waitCommand10001.Enabled = true;
                waitCommand10001.Start();
            }));
        }
        private void WaitCommand_10001(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Clearing this flag stops the constructor's loop from redrawing each second.
            FenreRelCommunications.Parameter.MutiOsciOrder[0] = false;
        }

        /// <summary>
        /// Clears the pane and draws one red curve from xAxisDataOrignal against m_yAxisDataList1,
        /// as many points as m_Recording has entries, then applies the standard styling and load
        /// steps.
        /// </summary>
        public void ChartCreate()
        {
            
            float fontsize = 10;
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = fontsize;
            myPane.CurveList.Clear();
            PointPairList tmpPointPairList = new PointPairList();
            // A missing index ends the loop silently and the curve keeps the points gathered so
            // far.
            try
            {
                for (int i = 0; i < FenreRelCommunications.Parameter.m_Recording.Count; i++)
            {
                double x = FenreRelCommunications.Parameter.xAxisDataOrignal[i];
                double y = FenreRelCommunications.Parameter.m_yAxisDataList1[i];
                tmpPointPairList.Add(x, y);
            }

            }
            catch (Exception)
            {

                
            }

            myPane.AddCurve("", tmpPointPairList, Color.Red, SymbolType.None);
            //添加鼠标事件便于测量
            m_ZedGraphControl.MouseMoveEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseDownEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseUpEvent -= new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.ContextMenuBuilder -= new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            m_ZedGraphControl.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(zedGraphControl1_MouseWheel);
            m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(zedGraphControl1_MouseWheel);
            m_ZedGraphControl.ZoomEvent -= new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
            m_ZedGraphControl.ZoomEvent += new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

            myPane.Title.IsVisible = false;

            myPane.YAxis.Title.IsVisible = false;
            myPane.YAxis.Title.Text = "第一条Y轴标题";
            myPane.YAxis.Scale.FontSpec.Size = fontsize;
            //Y轴格式设置
            myPane.YAxis.Scale.Format = "F0";
            myPane.YAxis.Scale.Mag = 0;

            myPane.YAxis.MajorGrid.IsZeroLine = true;
            myPane.YAxis.Scale.MaxGrace = 0;
            myPane.YAxis.Scale.MinGrace = 0;

            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Color = Color.Red;

            myPane.XAxis.Scale.FontSpec.Size = fontsize;
            myPane.XAxis.Title.IsVisible = false;
            myPane.XAxis.Title.FontSpec.Size = fontsize;
            //X轴格式设置
            myPane.XAxis.Scale.Format = "#,#.######";
            myPane.XAxis.Scale.Mag = 0;
            myPane.XAxis.MajorGrid.IsZeroLine = true;
            myPane.XAxis.Scale.MaxGrace = 0;
            myPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;
            //文本框变小也不用调整大小
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;

            this.Background = System.Windows.Media.Brushes.Transparent;
            m_IsLoaded = true;
            if (m_RiderToSetAfterLoad != null)
            {
                GraphRidersData = m_RiderToSetAfterLoad;
            }
            m_ZedGraphControl.IsShowCursorValues = true;

        }


        /// <summary>
        /// Sets up a live chart: the X axis shows dates, the curve is bound to the shared listData,
        /// and updateGraph adds points to it; the pane is styled from m_ZedGraphControl.
        /// </summary>
        public void createPane(ZedGraphControl zgc)
        {
            float fontsize = 10;
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = fontsize;

            myPane.CurveList.Clear();

            //X轴以时间序列为单位
            myPane.XAxis.Type = AxisType.Date;

                // Binding the list object itself means points added later by updateGraph appear
                // without re-adding the curve.
                myPane.AddCurve("", listData, Color.Red, SymbolType.None); 

            myPane.Title.IsVisible = false;

            myPane.YAxis.Title.IsVisible = false;
            myPane.YAxis.Title.Text = "第一条Y轴标题";
            myPane.YAxis.Scale.FontSpec.Size = fontsize;
            //Y轴格式设置
            myPane.YAxis.Scale.Format = "F0";
            myPane.YAxis.Scale.Mag = 0;

            myPane.YAxis.MajorGrid.IsZeroLine = true;
            myPane.YAxis.Scale.MaxGrace = 0;
            myPane.YAxis.Scale.MinGrace = 0;

            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Color = Color.Red;

            myPane.XAxis.Scale.FontSpec.Size = fontsize;
            myPane.XAxis.Title.IsVisible = false;
            myPane.XAxis.Title.FontSpec.Size = fontsize;
            //X轴格式设置
            myPane.XAxis.Scale.Format = "#,#.######";
            myPane.XAxis.Scale.Mag = 0;
          
            myPane.XAxis.MajorGrid.IsZeroLine = true;
            myPane.XAxis.Scale.MaxGrace = 0;
            myPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;
            //文本框变小也不用调整大小
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;

            this.Background = System.Windows.Media.Brushes.Transparent;
            m_IsLoaded = true;
            if (m_RiderToSetAfterLoad != null)
            {
                GraphRidersData = m_RiderToSetAfterLoad;
            }
            m_ZedGraphControl.IsShowCursorValues = true;
        }
        #region 画动图
        /// <summary>
        /// Appends one point on the UI thread: X is the current time as a ZedGraph date, Y the last
        /// value of realYAxisData1, which must not be empty; X max is set back to automatic so the
        /// axis follows the newest point.
        /// </summary>
        public void updateGraph()
        { 
            
            this.Dispatcher.Invoke(new Action(() =>
            {
                m_ZedGraphControl.GraphPane.XAxis.Scale.MaxAuto = true;
                // XDate holds a day count whose fraction is the time of day, so noon adds 0.5 to
                // the day number.
                ZedGraph.XDate time = new ZedGraph.XDate(DateTime.Now);
                double x = (double)time;
                int y = FenreRelCommunications.Parameter.realYAxisData1.Last();
                listData.Add(x, y);
                m_ZedGraphControl.AxisChange();
                m_ZedGraphControl.Refresh(); 

            }));
            
        }
        #endregion
    }

}
