/*
 * Hosts a WinForms ZedGraph chart inside a WPF user control and adds zoom modes, marker lines,
 * riders, a right-click menu and status labels on top of it. Mouse and zoom events from the chart
 * go first to the active Markers and Riders objects. They are then either raised outward for
 * charts that share their X axis or recorded locally. Outward events can be replayed into this
 * chart through the *Simulation methods, and two flags keep real and replayed events from
 * re-entering each other. Setup methods such as test, iniData, curveOne to curveFour and
 * iniChartAgain style the pane, attach the chart handlers, mark the control loaded and apply any
 * rider setting that GraphRidersData deferred. Several drawing methods read their series from the
 * static Parameter class, and a background thread started in the constructor polls
 * Parameter.trigerTest to redraw through a chain of one-shot timers.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using FenreRelServoForUserTools;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Controls;
using ZedGraph;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System;
using System.Threading;
using FenreRelCommunications;
using System.Xml.Linq;
using Color = System.Drawing.Color;
using Brushes = System.Windows.Media.Brushes;
using UserControl = System.Windows.Controls.UserControl;
using DashStyle = System.Drawing.Drawing2D.DashStyle;
using Point = System.Drawing.Point;


namespace OscilloscopeLibrary
{
    /// <summary>
    /// ZedGraphWrapper.xaml 的交互逻辑
    /// </summary>
    public partial class ZedGraphWrapper : UserControl
    {

        #region 变量
        /// <summary>
        /// ZedGraph图表控件
        /// </summary>
        private ZedGraphControl m_ZedGraphControl;

        /// <summary>
        /// ZedGraph右击菜单管理类
        /// </summary>
        private ZedGraphContextMenuHandler m_ZedGraphContextMenuHandler;

        /// <summary>
        /// 所有上一个事件到当前事件之间存储的事件列表
        /// </summary>
        private List<MouseEventArgs> m_MouseEventsList;

        /// <summary>
        /// 所有上一个事件到当前事件之间存储的事件列表
        /// </summary>
        private List<string> m_MouseEventsTypeList;

        /// <summary>
        /// 取点类型
        /// </summary>
        private GraphRidersType m_GraphRidersType;

        /// <summary>
        /// 标记线操作类实体
        /// </summary>
        private Markers m_Marker;

        /// <summary>
        /// Riders操作类实体
        /// </summary>
        private Riders m_Riders;

        /// <summary>
        /// 是否已经Load
        /// </summary>
        private bool m_IsLoaded;

        /// <summary>
        /// 需要在Load之后设置的Rider
        /// </summary>
        private RidersData m_RiderToSetAfterLoad;

        /// <summary>
        /// 与X轴相连时，模拟的Y轴位置
        /// </summary>
        private int m_YForConnectedPane;

        /// <summary>
        /// 是否模拟了自定义工具中的传递的事情
        /// </summary>
        private bool m_IsSimulatingMouseEvent;

        /// <summary>
        /// 是否是真实的Graph事情
        /// </summary>
        private bool m_IsRealMouseEvent;

        /// <summary>
        /// The constructor sets this to the most recently built wrapper. Because it is static and
        /// shared by every instance, with several charts on screen it refers only to the last one
        /// created.
        /// </summary>
        public static ZedGraphWrapper instance;

        /// <summary>
        /// Gate for the timer chain. WaitCommand_9002 clears the chart only while this is 0 and
        /// then raises it, and WaitCommand_9003 and WaitCommand_9000 put it back to 0. One trigger
        /// cycle therefore clears curves and graph objects once, however many redraw timers fire
        /// during it.
        /// </summary>
        public int lockNum;


        #endregion

        #region 事件定义
        /// <summary>
        /// 与X轴相连时的鼠标移动事件
        /// </summary>
        public event ZedGraphWrapperMouseEventHandler ZedGraphMouseMoveEvent;

        /// <summary>
        /// 与X轴相连时的鼠标按下事件
        /// </summary>
        public event ZedGraphWrapperMouseEventHandler ZedGraphMouseDownEvent;

        /// <summary>
        /// 与X轴相连时的鼠标弹起事件
        /// </summary>
        public event ZedGraphWrapperMouseEventHandler ZedGraphMouseUpEvent;

        /// <summary>
        /// 缩放事件
        /// </summary>
        public event ZedGraphWrapperZoomEventHandler ZoomEvent;

        /// <summary>
        /// 与X轴相连时的缩放事件
        /// </summary>
        public event ZedGraphWrapperZoomEventHandler ZoomEventForConnectedX;

        /// <summary>
        /// 设置与X轴相连事件
        /// </summary>
        public event ZedGraphWrapperSimpleEventHandler SetConnectedXEvent;

        /// <summary>
        /// 打开属性页事件
        /// </summary>
        public event SimpleEvent PropertiesEvent;

        /// <summary>
        /// 缩放类型改变事件
        /// </summary>
        public event SimpleEvent ZoomModeChangedEvent;

        /// <summary>
        /// 设置Markers事件
        /// </summary>
        public event MarkersDeltaChangedEvent MarkersSetEvent;

        /// <summary>
        /// 设置取点事件
        /// </summary>
        public event SimpleEvent RidersSetEvent;
        #endregion



        #region 初始化类实例
        public ZedGraphWrapper()
        {
            // InitializeComponent must run first because it creates the named XAML elements used
            // below and in the handlers, such as windowsFormsHost1, the status labels and the
            // borders.
            InitializeComponent();

            instance = this;

            //3. 初始化变量
            m_IsLoaded = false;
            // m_IsLoaded starts false, so any GraphRidersData assigned before a setup method runs
            // is parked in m_RiderToSetAfterLoad instead of being applied at once. The setup
            // methods apply it when they set m_IsLoaded.
            m_RiderToSetAfterLoad = null;
            // 1. 创建ZedGraph对象
            m_ZedGraphControl = new ZedGraphControl();
            // 2. 把m_ZedGraphControl放入宿主控件中
            windowsFormsHost1.Child = m_ZedGraphControl;
            // 4. 实例化右击菜单管理类
            m_ZedGraphContextMenuHandler = new ZedGraphContextMenuHandler();
            // 5. 添加各事件处理程序
            m_ZedGraphContextMenuHandler.ZommModeChangedEvent += new SimpleEvent(ZommModeChangedEventHandler);
            // Together with the zoom-mode subscription just above, these lines bind every
            // context-menu action to a private handler of this class. Handlers such as
            // ZommModeChangedEventHandler, SeeAllEventHandler, SetMarkerEventHandler and
            // SetRidersEventHandler read the chosen variant from the text in the event's Message,
            // for example "X", "Y" or a marker type name.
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
            // 6. 初始化为null
            m_MouseEventsList = null;
            // The recorded mouse-event lists start null and are created lazily by the first
            // locally handled press, release or wheel event. The two lists grow in step, one
            // holding each event and the other its kind as "Down", "Up" or "Wheel".
            m_MouseEventsTypeList = null;
            // Both re-entrancy flags start clear. m_IsSimulatingMouseEvent is raised only while a
            // *Simulation method drives the chart, and m_IsRealMouseEvent only while a real chart
            // handler is running.
            m_IsSimulatingMouseEvent = false;
            m_IsRealMouseEvent = false;

            // Background polling loop. Once a second it checks Parameter.trigerTest and, if the
            // flag is set, arms a one-shot 1000 ms timer whose Elapsed runs WaitCommand_9002. Only
            // WaitCommand_9003 clears the flag, three seconds after that redraw, so while the flag
            // stays set each pass of the loop arms another timer.
            Thread t = new Thread(new ThreadStart(() =>
            {
                while (true)
                {
                    Thread.Sleep(1000);
                    if (Parameter.trigerTest)
                    {
                        System.Timers.Timer WaitTimer = new System.Timers.Timer();
                        WaitTimer.Interval = 1000;
                        WaitTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_9002);
                        // With AutoReset false, each timer fires a single time and is not rearmed
                        // by itself.
                        WaitTimer.AutoReset = false;
                        WaitTimer.Enabled = true;
                        WaitTimer.Start();
                    }
                } 
            }));
            // IsBackground lets the process exit while this endless loop is still running. The
            // loop has no exit condition of its own.
            t.IsBackground = true;
            t.Start();



        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded runs the default setup, which attaches the chart handlers, styles the axes,
            // sets m_IsLoaded and applies any rider data stored before loading.
            test();
        }
        #endregion


        #region 成员方法
        /// <summary>
        /// 用于添加直线
        /// </summary>
        /// <param name="xPointsList">直线X轴数据集合</param>
        /// <param name="pointsList">直线Y轴数据集合</param>
        /// <param name="chartColor">直线颜色</param>
        /// <param name="lineName">直线名称</param>
        public void AddLine(List<double> xPointsList, List<double> pointsList, System.Drawing.Color lineColor, string lineName, DashStyle lineStyle = DashStyle.Solid, bool isX2Axis = false, List<double> x2PointsList = null)
        {
            // When x2PointsList is given, it replaces xPointsList as the X values and is paired
            // index by index with pointsList. For example, x2 [0, 1, 2] with Y [5, 6, 7] yields
            // the points (0,5), (1,6) and (2,7). The isX2Axis flag is not read in this body.
            PointPairList temPointPairList = null;
            if (x2PointsList == null)
            {
                temPointPairList = new PointPairList(xPointsList.ToArray(), pointsList.ToArray());
            }
            else
            {
                temPointPairList = new PointPairList(x2PointsList.ToArray(), pointsList.ToArray());
            }
            // The name passed in is replaced by an empty string before the LineItem is built, so
            // every curve added here carries empty legend text.
            lineName = "";

            LineItem temLineItem = new LineItem(lineName, temPointPairList, lineColor, SymbolType.None);

            temLineItem.Line.Style = lineStyle;

            m_ZedGraphControl.GraphPane.CurveList.Add(temLineItem);

            // Markers are told to recompute, so their crossing values and delta readout take the
            // new curve into account.
            if (m_Marker != null)
            {
                m_Marker.UpdateDeltaChanged();
            }

            // While the zoom stack holds fewer than two saved states, the scale is restored to fit
            // all curves, which brings a new line on a barely zoomed chart into view. A chart
            // zoomed deeper keeps its current window.
            if (m_ZedGraphControl.GraphPane.ZoomStack.Count < 2)
            {
                m_ZedGraphControl.RestoreScale(m_ZedGraphControl.GraphPane, false);
            }


        }

        /// <summary>
        /// 设置Chart图表标题
        /// </summary>
        /// <param name="title">Chart标题字符串</param>
        public void SetChartTitle(string title)
        {
            m_ZedGraphControl.GraphPane.Title.Text = title;
        }

        /// <summary>
        /// 设置图表背景颜色
        /// </summary>
        /// <param name="chartColor">图表背景颜色</param>
        public void SetChartColor(System.Drawing.Color chartColor)
        {
            // Passing the same colour as both ends of the gradient gives a flat fill, so the
            // 0-degree angle has no visible effect.
            m_ZedGraphControl.GraphPane.Chart.Fill = new Fill(chartColor, chartColor, 0.0f);
        }

        /// <summary>
        /// 设置图表网格线颜色
        /// </summary>
        /// <param name="linesColor">网格线颜色</param>
        public void SetGridLinesColor(System.Drawing.Color linesColor)
        {
            m_ZedGraphControl.GraphPane.XAxis.MajorGrid.Color = linesColor;
            m_ZedGraphControl.GraphPane.YAxis.MajorGrid.Color = linesColor;
        }

        /// <summary>
        /// 设置图表横向网格线是否可见
        /// </summary>
        /// <param name="isVisible">是否可见</param>
        public void IsHorizontalLinesVisible(bool isVisible)
        {
            // Horizontal grid lines belong to the Y axis and vertical ones to the X axis. That is
            // why this method changes YAxis.MajorGrid and IsVerticalLinesVisible changes
            // XAxis.MajorGrid.
            m_ZedGraphControl.GraphPane.YAxis.MajorGrid.IsVisible = isVisible;
        }

        /// <summary>
        /// 设置图表纵向网格线是否可见
        /// </summary>
        /// <param name="isVisible">是否可见</param>
        public void IsVerticalLinesVisible(bool isVisible)
        {
            m_ZedGraphControl.GraphPane.XAxis.MajorGrid.IsVisible = isVisible;
        }


        /// <summary>
        /// 设置X轴是否支持对数类型
        /// </summary>
        /// <param name="isLogarithmic">是否支持对数类型</param>
        public void IsXAxisLogarithmic(bool isLogarithmic)
        {
            // AxisChange below recomputes the scale range and ticks for the new axis type. The
            // chart is not invalidated here.
            if (isLogarithmic)
            {
                this.m_ZedGraphControl.GraphPane.XAxis.Type = AxisType.Log;
            }
            else
            {
                this.m_ZedGraphControl.GraphPane.XAxis.Type = AxisType.Linear;
            }

            m_ZedGraphControl.AxisChange();
        }


        public void Clear()
        {
            // Each curve's point list is emptied before the curve list itself is cleared. A full
            // garbage collection is then forced and the chart invalidated, so the empty pane gets
            // drawn. The cast assumes every curve's Points is a PointPairList, as it is for curves
            // added by this class.
            foreach (var curveItem in m_ZedGraphControl.GraphPane.CurveList)
            {
                (curveItem.Points as PointPairList).Clear();
            }
            m_ZedGraphControl.GraphPane.CurveList.Clear();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            m_ZedGraphControl.Invalidate();

        }

        /// <summary>
        /// 设置缩放类型
        /// </summary>
        /// <param name="zoomType">缩放类型</param>
        public void SetZoomType(string zoomType)
        {
            // Delegates to the menu's zoom-mode handler, so a call here updates the zoom
            // directions, the label and the menu mode, and raises ZoomModeChangedEvent, exactly as
            // a menu click does. Only "XY", "X" and "Y" change anything; any other string still
            // raises the event.
            ZommModeChangedEventHandler(this.m_ZedGraphControl, new FenreRelSimpleEventArgs(zoomType));
        }

        /// <summary>
        /// 设置取点方式
        /// </summary>
        /// <param name="selectedMarker">取点方式</param>
        public void SetMarker(GraphMarkersType selectedMarker)
        {
            // Any existing markers are removed and the per-curve marker values shown in the legend
            // are dropped before the new type is applied. Switching from x to y therefore never
            // leaves the old lines drawn.
            if (m_Marker != null)
            {
                m_Marker.Clear();
                m_Marker = null;
                m_ZedGraphControl.GraphPane.Legend.CurvsPositionForMarkers = null;
                m_ZedGraphControl.Invalidate();
            }

            // The default label state shows the drag-delta label. It flips to the marker label
            // only in the x or y case below, so the none type leaves the marker label hidden.
            this.LABEL_MarkerData.Visibility = System.Windows.Visibility.Hidden;
            this.LABEL_XYDelta.Visibility = System.Windows.Visibility.Visible;


            switch (selectedMarker)
            {
                case GraphMarkersType.x:
                case GraphMarkersType.y:
                    {
                        // This Markers constructor takes no positions, unlike the one
                        // GraphMarkerData uses. Subscribing before UpdateDeltaChanged makes the
                        // first delta reach MarkersDeltaChangedHandler and fill the readout at
                        // once.
                        m_Marker = new Markers(m_ZedGraphControl.GraphPane, selectedMarker);
                        m_Marker.MarkersDeltaChanged += MarkersDeltaChangedHandler;
                        m_Marker.UpdateDeltaChanged();

                        this.LABEL_MarkerData.Visibility = System.Windows.Visibility.Visible;
                        this.LABEL_XYDelta.Visibility = System.Windows.Visibility.Hidden;
                    }
                    break;
            }

            m_ZedGraphControl.Invalidate();
            //设置Markers
            if (MarkersSetEvent != null)
            {
                // The event is raised here with null arguments, while MarkersDeltaChangedHandler
                // raises it with full delta data. Subscribers must accept both forms.
                MarkersSetEvent(this, null);
            }
        }

        /// <summary>
        /// 设置取点类型
        /// </summary>
        /// <param name="selectedRiders">取点类型</param>
        public void SetRiders(GraphRidersType selectedRiders)
        {
            // The GraphRidersData getter reports the type from this field, not from m_Riders, so
            // it keeps the requested type whatever happens below.
            m_GraphRidersType = selectedRiders;

            if (m_Riders != null)
            {
                m_Riders.Clear();
                m_Riders = null;
            }

            switch (selectedRiders)
            {
                case GraphRidersType.active:
                case GraphRidersType.passive:
                    // If the Riders constructor throws Riders_XForAllCurvesNotFound_Exception, the
                    // menu's rider type is set back to none, a tip box is shown and m_Riders stays
                    // null. Other exception types are not caught here.
                    try
                    {
                        m_Riders = new Riders(m_ZedGraphControl.GraphPane, m_GraphRidersType);
                    }
                    catch (Riders_XForAllCurvesNotFound_Exception)
                    {
                        m_ZedGraphContextMenuHandler.RidersType = GraphRidersType.none;
                        System.Windows.Forms.MessageBox.Show("--", "Tips");
                        m_Riders = null;
                    }
                    break;
            }

            m_ZedGraphControl.Invalidate();
        }

        /// <summary>
        /// 设置缩放比例
        /// </summary>
        /// <param name="rect">缩放矩形</param>
        public void SetZoom(System.Drawing.RectangleF rect)
        {
            // The rectangle is read as X from Left to Right and Y from Top to Bottom, matching
            // GetZoom, where Y is the minimum and Height the Y span. For example, X 0..10 and Y
            // -5..5 give (0, -5, 10, 10), whose Right is 10 and Bottom is 5. If all four edges
            // equal the current scale, nothing changes.
            if (rect.Left == m_ZedGraphControl.GraphPane.XAxis.Scale.Min
                && rect.Top == m_ZedGraphControl.GraphPane.YAxis.Scale.Min
                && rect.Right == m_ZedGraphControl.GraphPane.XAxis.Scale.Max
                && rect.Bottom == m_ZedGraphControl.GraphPane.YAxis.Scale.Max)
            {
                return;
            }

            // Auto-range is switched off on both axes so that a later AxisChange keeps this
            // window. This method itself requests no recompute or redraw.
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
        /// 获取缩放窗口矩形
        /// </summary>
        /// <returns>缩放窗口矩形</returns>
        public System.Drawing.RectangleF GetZoom()
        {
            // The double scale values are narrowed to float, so very large or finely spaced ranges
            // lose precision in the returned rectangle.
            return new RectangleF((float)(m_ZedGraphControl.GraphPane.XAxis.Scale.Min),
                            (float)(m_ZedGraphControl.GraphPane.YAxis.Scale.Min),
                            (float)(m_ZedGraphControl.GraphPane.XAxis.Scale.Max - m_ZedGraphControl.GraphPane.XAxis.Scale.Min),
                            (float)(m_ZedGraphControl.GraphPane.YAxis.Scale.Max - m_ZedGraphControl.GraphPane.YAxis.Scale.Min));
        }

        /// <summary>
        /// 设置是否与X轴连接
        /// </summary>
        /// <param name="isConnectedX">是否与X轴连接</param>
        public void SetConncetedX(bool isConnectedX)
        {
            // Unlike SetConntedXEventHandler, this goes through InitConnectedX, which announces
            // the new state and the current window to listeners and updates the "(C)" label.
            m_ZedGraphControl.IsConnectedX = isConnectedX;
            InitConnectedX();
        }

        /// <summary>
        /// 设置右击菜单属性项是否可用
        /// </summary>
        /// <param name="isPropertiesEnabled">属性项是否可用</param>
        public void IsPropertiesEnabled(bool isPropertiesEnabled)
        {
            m_ZedGraphContextMenuHandler.IsPropertiesEnabled = isPropertiesEnabled;
        }

        /// <summary>
        /// 获取所有的曲线对象
        /// </summary>
        /// <returns>CurveList曲线对象</returns>
        public CurveList GetAllCurves()
        {
            return m_ZedGraphControl.GraphPane.CurveList;
        }


        #endregion
        #region 事件

        /// <summary>
        /// Graph鼠标滚动事件
        /// </summary>
        /// <param name="sender">Graph对象控件</param>
        /// <param name="e">已经产生的事件变量</param>
        protected void zedGraphControl1_MouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel input that arrives while a simulation is running is ignored. Otherwise, on an
            // unconnected chart, the event is appended to the recorded lists with kind "Wheel". On
            // a connected chart it is neither recorded nor forwarded.
            if (m_IsSimulatingMouseEvent)
            {
                return;
            }

            // m_IsRealMouseEvent stays true only for the span of this handler, so a *Simulation
            // call made from inside it returns at once.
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
        /// Graph鼠标弹起事件
        /// </summary>
        /// <param name="sender">Graph对象控件</param>
        /// <param name="e">已经产生的事件变量</param>
        private bool zedGraphControl1_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            // The drag-delta text is cleared before any check, so even a release that arrives
            // during a replay wipes the DX/DY readout.
            this.LABEL_XYDelta.Content = "";

            // During a replay, the handler returns true, ZedGraph's handled result, without
            // touching markers, riders, forwarding or the recorded lists.
            if (m_IsSimulatingMouseEvent)
            {
                return true;
            }

            m_IsRealMouseEvent = true;

            // Markers get the release first and riders second. A true result from either means it
            // consumed the release, and the method returns true at once, skipping forwarding and
            // recording.
            if (m_Marker != null)
            {
                // Whenever markers exist, the marker readout replaces the drag-delta label on
                // release, undoing the switch MouseMove makes while a drag rectangle is shown.
                this.LABEL_MarkerData.Visibility = System.Windows.Visibility.Visible;
                this.LABEL_XYDelta.Visibility = System.Windows.Visibility.Hidden;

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

            // Releases on a connected chart in a horizontal-zoom mode are forwarded to listeners,
            // tagged with the pane title and X-axis title, unless measuring is on. Every other
            // release, including those in Y-only zoom mode, is recorded locally as "Up".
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

            // Returning false lets ZedGraph continue its own handling of the release, such as
            // finishing a zoom drag.
            return false;
        }

        /// <summary>
        /// Graph鼠标按下事件
        /// </summary>
        /// <param name="sender">Graph对象控件</param>
        /// <param name="e">已经产生的事件变量</param>
        private bool zedGraphControl1_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            if (m_IsSimulatingMouseEvent)
            {
                return true;
            }

            m_IsRealMouseEvent = true;
            // Same order as the release handler: markers, then riders, then forwarding or
            // recording. A marker or rider that takes the press returns true, so ZedGraph does not
            // also start a zoom or pan from it.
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

            // The forwarding condition is the same as in the release handler. A press and its
            // release are therefore both forwarded or both recorded, unless the zoom mode or the
            // measuring flag changes between them.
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
        /// Graph鼠标移动事件
        /// </summary>
        /// <param name="sender">Graph对象</param>
        /// <param name="e">已经产生的事件变量</param>
        private bool zedGraphControl1_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            if (m_IsSimulatingMouseEvent)
            {
                return true;
            }

            m_IsRealMouseEvent = true;

            // The marker's move handler fills isNeedCursorChange by reference. X markers then
            // drive the left-right sizing cursor and Y markers the up-down one, and a true redraw
            // result repaints the chart.
            bool isNeedCursorChange = false;
            if (m_Marker != null)
            {
                bool isNeedRedraw = m_Marker.Marker_MouseMoveEvent(sender, e, ref isNeedCursorChange);

                if (m_Marker.MarkersType == GraphMarkersType.x)
                {
                    m_ZedGraphControl.IsSizeWECursor = isNeedCursorChange;
                }
                else if (m_Marker.MarkersType == GraphMarkersType.y)
                {
                    m_ZedGraphControl.IsSizeNSCursor = isNeedCursorChange;
                }


                if (isNeedRedraw)
                {
                    m_ZedGraphControl.Invalidate();
                }
            }

            if (m_Riders != null)
            {
                // Riders use only the left-right cursor. It is shown when either the marker or the
                // rider asks for it, so a rider that does not ask leaves the marker's request in
                // force. A rider move that needs a redraw also raises RidersSetEvent, so listeners
                // learn of the change.
                bool isNeedCursorChangeForRider = false;
                bool isNeedRedraw = m_Riders.Marker_MouseMoveEvent(sender, e, ref isNeedCursorChangeForRider);
                if (!isNeedCursorChange && !isNeedCursorChangeForRider)
                {
                    m_ZedGraphControl.IsSizeWECursor = false;
                }
                else
                {
                    m_ZedGraphControl.IsSizeWECursor = true;
                }
                if (isNeedRedraw)
                {
                    m_ZedGraphControl.Invalidate();
                    if (RidersSetEvent != null)
                    {
                        RidersSetEvent(this, new FenreRelSimpleEventArgs());
                    }
                }
            }

            // Unlike presses and releases, moves are forwarded on every connected chart whatever
            // the zoom mode or measuring state, and they are never recorded.
            if (m_ZedGraphControl.IsConnectedX)
            {
                if (ZedGraphMouseMoveEvent != null)
                {
                    ZedGraphMouseMoveEvent(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, e);
                }
            }

            // The pixel position is converted to data units only when it lies inside a chart
            // rectangle; outside, both readouts are blanked. E05 shows five decimals in exponent
            // form, so 1234.5 becomes 1.23450E+003.
            System.Drawing.PointF mousePoint = new System.Drawing.PointF(e.X, e.Y);

            GraphPane mousePane = sender.MasterPane.FindChartRect(mousePoint);

            if (mousePane != null)
            {
                double xPoint, yPoint;
                mousePane.ReverseTransform(mousePoint, out xPoint, out yPoint);
                LABEL_XYLocation.Content = "(" + xPoint.ToString("E05") + ", " + yPoint.ToString("E05") + ")";
                // GetDragRectDelta reuses xPoint and yPoint as out values for the drag size. When
                // it returns true, the readout switches from the marker label to the DX/DY label.
                if (m_ZedGraphControl.GetDragRectDelta(out xPoint, out yPoint))
                {
                    LABEL_XYDelta.FontSize = 9;
                    LABEL_XYLocation.FontSize = 9;
                    this.LABEL_MarkerData.Visibility = System.Windows.Visibility.Hidden;
                    this.LABEL_XYDelta.Visibility = System.Windows.Visibility.Visible;
                    LABEL_XYDelta.Content = "(DX=" + xPoint.ToString("E05") + ", DY=" + yPoint.ToString("E05") + ")";


                }
            }
            else
            {
                LABEL_XYLocation.Content = string.Empty;
                LABEL_XYDelta.Content = string.Empty;
            }

            // Both font sizes are reset to 9 on every move, whichever branch ran above.
            LABEL_XYDelta.FontSize = 9;
            LABEL_XYLocation.FontSize = 9;
            m_IsRealMouseEvent = false;
            return false;
        }
        /// <summary>
        /// 鼠标弹起事件安全模拟函数
        /// </summary>
        /// <param name="e">鼠标移动事件变量</param>
        public void MouseUpEventSimulation(MouseEventArgs e)
        {
            // A replayed release is dropped while a real chart event is being handled. The replay
            // runs with m_IsSimulatingMouseEvent set, so this chart's own handlers neither forward
            // nor record it again.
            if (m_IsRealMouseEvent)
            {
                return;
            }

            m_IsSimulatingMouseEvent = true;
            m_ZedGraphControl.MouseUpEventSimulation(m_ZedGraphControl, e);

            // The zoom mode is re-applied from the label text because MouseDownEventSimulation
            // forced X-only zoom. Removing the five characters of "Zoom " from "Zoom XY" gives
            // "XY", which restores the local mode after the replayed drag. The label must
            // therefore always start with "Zoom ", as ZommModeChangedEventHandler writes it.
            string zoomMode = ((string)LABEL_ZoomType.Content).Substring(("Zoom" + " ").Length);
            ZommModeChangedEventHandler(this, new FenreRelSimpleEventArgs(zoomMode));
            m_IsSimulatingMouseEvent = false;
        }

        /// <summary>
        /// 鼠标按下事件安全模拟函数
        /// </summary>
        /// <param name="e">鼠标事件变量</param>
        public void MouseDownEventSimulation(MouseEventArgs e)
        {
            // Unlike the move and release replays, a replayed press is also refused while another
            // replay is still in progress.
            if (m_IsRealMouseEvent || m_IsSimulatingMouseEvent)
            {
                return;
            }

            m_IsSimulatingMouseEvent = true;

            // A middle-button press records its Y so that later middle-button moves stay on that
            // row. With y = 120 at the press, a move to (300, 40) is replayed as (300, 120), so a
            // pan shifts only X.
            if (e.Button == MouseButtons.Middle)
            {
                m_YForConnectedPane = e.Y;
            }

            // Replayed presses always switch this chart to X-only zoom, so a replayed drag changes
            // only its X range. MouseUpEventSimulation restores the mode from the label
            // afterwards.
            m_ZedGraphControl.IsEnableHZoom = true;
            m_ZedGraphControl.IsEnableVZoom = false;
            m_ZedGraphControl.MouseDownEventSimulation(m_ZedGraphControl, e);
            m_IsSimulatingMouseEvent = false;
        }

        /// <summary>
        /// 鼠标移动事件安全模拟函数
        /// </summary>
        /// <param name="e">鼠标移动事件变量</param>
        public void MouseMoveEventSimulation(MouseEventArgs e)
        {
            if (m_IsRealMouseEvent)
            {
                return;
            }

            m_IsSimulatingMouseEvent = true;

            if (e.Button == MouseButtons.Middle)
            {
                // A new MouseEventArgs is built with Y replaced by the row saved on the
                // middle-button press; button, clicks, X and delta are carried over.
                e = new MouseEventArgs(e.Button, e.Clicks, e.X, m_YForConnectedPane, e.Delta);
            }

            m_ZedGraphControl.MouseMoveEventSimulation(m_ZedGraphControl, e);
            m_IsSimulatingMouseEvent = false;
        }

        /// <summary>
        /// 模拟缩放
        /// </summary>
        /// <param name="zoomRect">缩放矩形</param>
        public void ZoomSimulation(System.Drawing.RectangleF zoomRect)
        {
            // Only the X range is taken from the incoming rectangle, Left to Right, and only on a
            // connected chart; the Y window stays as it is. Unlike SetZoom, this recomputes the
            // axes and repaints at once.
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

        /// <summary>
        /// Graph右击菜单创建事件
        /// </summary>
        /// <param name="sender">Graph对象控件</param>
        /// <param name="menuStrip">菜单栏</param>
        /// <param name="mousePt">坐标</param>
        /// <param name="objState">选中对象</param>
        private void MyContextMenuBuilder(ZedGraphControl control, System.Windows.Forms.ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {
            // The menu is rebuilt on every right-click from the handler's current state. The mouse
            // point and the clicked-object state are not used.
            m_ZedGraphContextMenuHandler.BuildContextMenu(m_ZedGraphControl, menuStrip);
        }

        /// <summary>
        /// 缩放类型改变事件
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void ZommModeChangedEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // Each recognised mode sets both zoom directions, the label text ("Zoom " plus the
            // mode) and the menu's mode together, keeping the three in step.
            // MouseUpEventSimulation and ZoomToMerkersEventHandler rely on the label carrying that
            // prefix.
            if (e.Message == "XY")
            {
                m_ZedGraphControl.IsEnableHZoom = true;
                m_ZedGraphControl.IsEnableVZoom = true;

                LABEL_ZoomType.Content = "Zoom" + " " + "XY";
                m_ZedGraphContextMenuHandler.ContextMenuZoomMode = ZoomMode.XY;
            }
            else if (e.Message == "X")
            {
                m_ZedGraphControl.IsEnableHZoom = true;
                m_ZedGraphControl.IsEnableVZoom = false;

                LABEL_ZoomType.Content = "Zoom" + " " + "X";
                m_ZedGraphContextMenuHandler.ContextMenuZoomMode = ZoomMode.X;
            }
            else if (e.Message == "Y")
            {
                m_ZedGraphControl.IsEnableHZoom = false;
                m_ZedGraphControl.IsEnableVZoom = true;

                LABEL_ZoomType.Content = "Zoom" + " " + "Y";
                m_ZedGraphContextMenuHandler.ContextMenuZoomMode = ZoomMode.Y;
            }

            //发送缩放类型改变事件消息
            if (ZoomModeChangedEvent != null)
            {
                ZoomModeChangedEvent(this, e);
            }
        }

        /// <summary>
        /// 设置测量事件
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void MeasureEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // Flipping IsMeasuring also changes mouse routing: while it is true, presses and
            // releases on a connected chart are recorded locally instead of forwarded.
            m_ZedGraphControl.IsMeasuring = !m_ZedGraphControl.IsMeasuring;
        }

        /// <summary>
        /// 设置是否与X轴相连
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void ConnectedXEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // The menu toggle flips the connection and announces it through InitConnectedX, just
            // as SetConncetedX does for a given value.
            m_ZedGraphControl.IsConnectedX = !m_ZedGraphControl.IsConnectedX;
            InitConnectedX();
        }

        /// <summary>
        /// 撤销上一次缩放
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void UndoZoomEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            GraphPane pane = m_ZedGraphControl.GraphPane;
            if (pane != null)
            {
                // ZoomOut steps the pane back by one saved zoom state.
                m_ZedGraphControl.ZoomOut(pane);
            }
        }

        /// <summary>
        /// 重置图表的缩放比例与缩放类型
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void ResetGraphEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // The scale is restored both before and after the zoom stack is cleared, with markers
            // redrawn in between. The last change to the range is therefore RestoreScale, after
            // the markers have been redrawn.
            m_ZedGraphControl.RestoreScale(m_ZedGraphControl.GraphPane, true);
            GraphPane pane = m_ZedGraphControl.GraphPane;
            if (pane != null)
            {
                m_ZedGraphControl.ZoomOutAll(pane);
            }
            if (m_Marker != null)
            {
                m_Marker.Redraw();
            }
            m_ZedGraphControl.RestoreScale(m_ZedGraphControl.GraphPane, true);
        }

        /// <summary>
        /// 看到所有曲线
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void SeeAllEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            if (e.Message == "X")
            {
                // Both early exits return before auto-range is changed, so an empty chart keeps
                // its current X scale.
                if (m_ZedGraphControl.GraphPane.CurveList.Count == 0 || m_ZedGraphControl.GraphPane.CurveList[0].Points.Count == 0)
                    return;
                m_ZedGraphControl.GraphPane.XAxis.Scale.MaxAuto = false;
                m_ZedGraphControl.GraphPane.XAxis.Scale.MinAuto = false;

                // It takes the first and last X of the first curve, so it covers the data only
                // when X is ascending.
                PointPairList pointList = m_ZedGraphControl.GraphPane.CurveList[0].Points as PointPairList;
                m_ZedGraphControl.GraphPane.XAxis.Scale.Min = pointList[0].X;
                m_ZedGraphControl.GraphPane.XAxis.Scale.Max = pointList[pointList.Count - 1].X;

                m_ZedGraphControl.AxisChange();
                m_ZedGraphControl.Refresh();
            }
            else if (e.Message == "Y")
            {
                m_ZedGraphControl.GraphPane.YAxis.Scale.MaxAuto = false;
                m_ZedGraphControl.GraphPane.YAxis.Scale.MinAuto = false;

                // Both bounds start at 0, so the range always includes zero. Curves spanning 2 to
                // 8 give 0 to 8, and curves spanning -3 to -1 give -3 to 0. Empty curves are
                // skipped. If the bounds end up equal, for example when all Y values are zero, the
                // method returns after auto-range has already been switched off.
                double yMax = 0;
                double yMin = 0;

                foreach (CurveItem curveItem in m_ZedGraphControl.GraphPane.CurveList)
                {
                    List<double> curvesYAxis = (curveItem.Points as PointPairList).Select(pointPair => pointPair.Y).ToList();
                    if (curvesYAxis.Count == 0) continue;
                    if (curvesYAxis.Min() <= yMin)
                    {
                        yMin = curvesYAxis.Min();
                    }

                    if (curvesYAxis.Max() >= yMax)
                    {
                        yMax = curvesYAxis.Max();
                    }
                }

                if (yMax == yMin) return;

                m_ZedGraphControl.GraphPane.YAxis.Scale.Min = yMin;
                m_ZedGraphControl.GraphPane.YAxis.Scale.Max = yMax;

                m_ZedGraphControl.AxisChange();
                m_ZedGraphControl.Refresh();
            }
        }

        /// <summary>
        /// 打开属性页事件
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void PropertiesEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // The wrapper only re-raises the menu's request with fresh arguments; subscribers open
            // the property page.
            if (PropertiesEvent != null)
            {
                PropertiesEvent(this, new FenreRelSimpleEventArgs());
            }
        }

        /// <summary>
        /// 设置取点方式
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void SetMarkerEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // If e.Message names no GraphMarkersType member, TryParse writes
            // default(GraphMarkersType) into markerType, replacing the none assigned above.
            // SetMarker then builds markers only for x or y.
            GraphMarkersType markerType = GraphMarkersType.none;
            Enum.TryParse<GraphMarkersType>(e.Message, out markerType);
            SetMarker(markerType);


            m_ZedGraphControl.Invalidate();
        }

        /// <summary>
        /// 重置取点游标位置
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void ResetMarkersPositionEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // Requires m_Marker to be non-null.
            m_Marker.ResetPosition();
            m_ZedGraphControl.Invalidate();
        }

        private void ResetRidersPositionEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // Every rider is placed at the middle of the visible X range, one position per curve.
            // With the scale running from 2 to 10, each rider goes to 6. m_Riders must already
            // exist.
            double xMax = m_ZedGraphControl.GraphPane.XAxis.Scale.Max;
            double xMin = m_ZedGraphControl.GraphPane.XAxis.Scale.Min;
            double xLength = xMax - xMin;

            double defaultX = m_ZedGraphControl.GraphPane.XAxis.Scale.Min + xLength / 2.0;

            List<double> tempRiderPositions = new List<double>();
            foreach (CurveItem tempCurve in m_ZedGraphControl.GraphPane.CurveList)
            {
                tempRiderPositions.Add(defaultX);
            }
            m_Riders.RidersPositions = tempRiderPositions;

            m_ZedGraphControl.Invalidate();

        }

        /// <summary>
        /// 缩放到Markers范围事件
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void ZoomToMerkersEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // The current mode label is saved first because ZommModeChangedEventHandler rewrites
            // it. The zoom to the markers then runs under a single-axis mode, and the saved mode
            // is put back at the end. Any marker type other than x takes the Y branch.
            string currentZoominMode = this.LABEL_ZoomType.Content as string;

            if (m_Marker.MarkersType == GraphMarkersType.x)
            {
                ZommModeChangedEventHandler(this, new FenreRelSimpleEventArgs("X"));

                m_ZedGraphControl.GraphPane.XAxis.Scale.MaxAuto = false;
                m_ZedGraphControl.GraphPane.XAxis.Scale.MinAuto = false;

                // The two marker positions may come in either order, and the smaller becomes Min.
                // Markers at 7.5 and 2.5 give an X window from 2.5 to 7.5.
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

            // The "Zoom " prefix is stripped, so "Zoom XY" becomes "XY", and the mode active
            // before the markers zoom is re-applied. This raises ZoomModeChangedEvent a second
            // time in this handler.
            currentZoominMode = currentZoominMode.Substring(("Zoom" + " ").Length);
            ZommModeChangedEventHandler(this, new FenreRelSimpleEventArgs(currentZoominMode));
        }

        /// <summary>
        /// 设置取点类型事件
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void SetRidersEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // Parsing follows the same rule as SetMarkerEventHandler: an unknown message yields
            // default(GraphRidersType). RidersSetEvent is raised even when SetRiders could not
            // build riders.
            GraphRidersType ridersType = GraphRidersType.none;
            Enum.TryParse<GraphRidersType>(e.Message, out ridersType);
            SetRiders(ridersType);

            if (RidersSetEvent != null)
            {
                RidersSetEvent(this, new FenreRelSimpleEventArgs());
            }


        }

        /// <summary>
        /// 拷贝当前图表图片事件
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void CopyChartImageEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // Only the main pane is copied to the clipboard as an image.
            m_ZedGraphControl.CopyToClip(m_ZedGraphControl.GraphPane);
        }

        /// <summary>
        /// 拷贝所有图表图片事件
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void CopyAllChartsImageEventHandler(object sender, FenreRelSimpleEventArgs e)
        {

        }

        /// <summary>
        /// 设置是否与X轴相连
        /// </summary>
        /// <param name="isConnectedX">是否与X轴相连</param>
        public void SetConntedXEventHandler(bool isConnectedX)
        {
            // Changes the connection and its "(C)" label without raising SetConnectedXEvent or
            // ZoomEventForConnectedX, unlike SetConncetedX and the menu toggle.
            m_ZedGraphControl.IsConnectedX = isConnectedX;
            if (m_ZedGraphControl.IsConnectedX)
            {
                this.LABEL_IsConnected.Content = "(C)";
            }
            else
            {
                this.LABEL_IsConnected.Content = "";
            }
        }


        /// <summary>
        /// 缩放事件
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="oldState">事件参数</param>
        /// <param name="newState">事件参数</param>
        private void ZoomEventHandler(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            // Markers and riders adjust to the new scale before the window is published. The
            // rectangle is built as in GetZoom (X minimum, Y minimum, width, height), so X 0..10
            // and Y -5..5 give (0, -5, 10, 10). ZoomEvent always fires, and ZoomEventForConnectedX
            // fires as well when the X axis is connected; both are tagged with the pane and X-axis
            // titles.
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

            System.Drawing.RectangleF zoomRect = new RectangleF((float)m_ZedGraphControl.GraphPane.XAxis.Scale.Min,
                                (float)m_ZedGraphControl.GraphPane.YAxis.Scale.Min,
                                (float)(m_ZedGraphControl.GraphPane.XAxis.Scale.Max - m_ZedGraphControl.GraphPane.XAxis.Scale.Min),
                                (float)(m_ZedGraphControl.GraphPane.YAxis.Scale.Max - m_ZedGraphControl.GraphPane.YAxis.Scale.Min));

            //发送自身缩放事件
            if (this.ZoomEvent != null)
            {
                this.ZoomEvent(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, zoomRect);
            }

            if (m_ZedGraphControl.IsConnectedX && this.ZoomEventForConnectedX != null)
            {
                this.ZoomEventForConnectedX(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, zoomRect);
            }
        }
        #endregion

        #region 事件实现辅助函数
        /// <summary>
        /// 当移动标记线发生变化时的回调函数
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        public void MarkersDeltaChangedHandler(object sender, MarkersDeltaChanged_EventArgs e)
        {
            // Reads m_Marker, which is set when this runs from the marker that subscribed it. An x
            // marker shows its major X and the X distance; any other type shows the major Y and
            // the Y distance, in E05 form. For example, X 0.25 with DX 1.5 reads "X=2.50000E-001
            // DX=1.50000E+000".
            if (m_Marker.MarkersType == GraphMarkersType.x)
            {
                LABEL_MarkerData.Content = "X=" + e.MajorLocation.X.ToString("E05") + "  DX=" + e.DeltaBetweenMarkers.ToString("E05");
            }
            else
            {
                LABEL_MarkerData.Content = "Y=" + e.MajorLocation.Y.ToString("E05") + "  DY=" + e.DeltaBetweenMarkers.ToString("E05");
            }

            // The major marker's per-curve crossing values are formatted the same way and passed
            // to the legend. When the event carries none, the legend's list is set to null.
            List<string> curvesYPositions = null;
            if (e.MajorMarkerCurvsCrossPoints != null)
            {
                curvesYPositions = new List<string>();
                foreach (double curvesYPosition in e.MajorMarkerCurvsCrossPoints)
                {
                    curvesYPositions.Add(curvesYPosition.ToString("E05"));
                }
            }

            m_ZedGraphControl.GraphPane.Legend.CurvsPositionForMarkers = curvesYPositions;


            //设置Markers
            if (MarkersSetEvent != null)
            {
                // This time the event carries the full MarkersDeltaChanged_EventArgs, unlike the
                // null that SetMarker sends.
                MarkersSetEvent(this, e);
            }

            this.LABEL_MarkerData.FontSize = 9;

        }
        /// <summary>
        /// X轴标题
        /// </summary>
        public string X_AxisTitle
        {
            // The getter reads the WPF label rather than the pane, so label and pane title match
            // only when the title is set through this property.
            get { return this.LABEL_XAxisTitle.Content as string; }
            set
            {
                this.m_ZedGraphControl.GraphPane.XAxis.Title.Text = value;
                this.LABEL_XAxisTitle.Content = value;
            }
        }

        /// <summary>
        /// 用户控件尺寸改变事件
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The chart host fills the control except for a strip kept for the location label: a
            // 300-high control with a 20-high label gives a 280-high host. LABEL_XYLocation.Height
            // must have an explicit value, because an unset WPF Height is NaN and would make the
            // host height NaN.
            this.windowsFormsHost1.Width = this.ActualWidth;
            this.windowsFormsHost1.Height = this.ActualHeight - this.LABEL_XYLocation.Height;

            this.BORDER_Status.Width = this.ActualWidth;
            this.BORDER_Bottom.Width = this.ActualWidth;


            this.m_ZedGraphControl.Invalidate();
        }

        /// <summary>
        /// XYLocation尺寸改变后，设置LABEL_XYDelta和LABEL_MarkerData的位置
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void LABEL_XYLocation_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the delta and marker labels starting right after the location text on the
            // Canvas, since the location string changes width as the mouse moves.
            Canvas.SetLeft(this.LABEL_XYDelta, LABEL_XYLocation.ActualWidth);
            Canvas.SetLeft(this.LABEL_MarkerData, LABEL_XYLocation.ActualWidth);
        }

        /// <summary>
        /// 当前图形标记线的信息
        /// </summary>
        public MarkerData GraphMarkerData
        {
            get
            {
                // Returns a fresh MarkerData each time. With no marker, or a none marker, only the
                // type (if any) is filled and the positions keep their defaults.
                MarkerData data = new MarkerData();
                if (m_Marker == null)
                {
                    return data;
                }

                data.MarkersType = m_Marker.MarkersType;
                if (m_Marker.MarkersType == GraphMarkersType.none)
                {
                    return data;
                }

                data.MajorX = m_Marker.MajorX;
                data.MajorY = m_Marker.MajorY;
                data.MinorX = m_Marker.MinorX;
                data.MinorY = m_Marker.MinorY;

                return data;
            }
            set
            {
                // An assignment that IsSameData reports as equal to the current markers returns at
                // once, leaving the markers and labels untouched.
                if (value.IsSameData(m_Marker))
                {
                    return;
                }

                // A none value removes any markers, restores the drag-delta label and sets the
                // menu's marker type to none.
                if (value.MarkersType == GraphMarkersType.none)
                {
                    if (m_Marker != null)
                    {
                        m_Marker.Clear();
                        m_Marker = null;
                        m_ZedGraphControl.Invalidate();
                    }

                    this.LABEL_MarkerData.Visibility = System.Windows.Visibility.Hidden;
                    this.LABEL_XYDelta.Visibility = System.Windows.Visibility.Visible;

                    m_ZedGraphContextMenuHandler.MarkersType = value.MarkersType;
                }
                else
                {
                    // The markers shown so far are taken down first, as SetMarker does, so a change
                    // of type or place does not leave the old lines on the pane.
                    if (m_Marker != null)
                    {
                        m_Marker.MarkersDeltaChanged -= MarkersDeltaChangedHandler;
                        m_Marker.Clear();
                    }
                    // The markers are rebuilt at the given major and minor positions.
                    // UpdateDeltaChanged then fills the readout and legend through
                    // MarkersDeltaChangedHandler.
                    m_Marker = new Markers(m_ZedGraphControl.GraphPane, value.MarkersType, value.MajorX, value.MajorY, value.MinorX, value.MinorY);
                    m_Marker.MarkersDeltaChanged += MarkersDeltaChangedHandler;
                    m_Marker.UpdateDeltaChanged();

                    this.LABEL_MarkerData.Visibility = System.Windows.Visibility.Visible;
                    this.LABEL_XYDelta.Visibility = System.Windows.Visibility.Hidden;
                    m_ZedGraphContextMenuHandler.MarkersType = value.MarkersType;

                    m_ZedGraphControl.Invalidate();

                }

            }
        }

        /// <summary>
        /// 当前图形取点的信息
        /// </summary>
        public RidersData GraphRidersData
        {
            get
            {
                // The position list is the one m_Riders holds. It stays unset when no riders
                // exist, for example after a failed SetRiders or with type none.
                RidersData data = new RidersData();
                data.RiderType = m_GraphRidersType;
                if (m_Riders != null)
                {
                    data.RidersXPosition = m_Riders.RidersPositions;
                }
                return data;
            }
            set
            {
                // Before a setup method has run, only the latest value is kept. The setup methods
                // pass it back through this setter once m_IsLoaded is true.
                if (!m_IsLoaded)//如果没有准备好就记录下来
                {
                    m_RiderToSetAfterLoad = value;
                    return;
                }//数据记录做完
                SetRiders(value.RiderType);//设置取点 给m_Riders 赋值
                if (m_Riders != null)
                {
                    // Positions and the menu type are applied only when SetRiders produced riders.
                    // For none, or a failed build, the pending value is still discarded below.
                    m_Riders.RidersPositions = value.RidersXPosition;//设置当前点位置
                    m_ZedGraphContextMenuHandler.RidersType = value.RiderType;
                    m_ZedGraphControl.Invalidate();
                }
                m_RiderToSetAfterLoad = null;
            }
        }

        /// <summary>
        /// The new state is announced as the text "True" or "False". The current window, built as
        /// in GetZoom, goes out through ZoomEventForConnectedX only when SetConnectedXEvent also
        /// has subscribers. The "(C)" label is updated in every case.
        /// </summary>
        private void InitConnectedX()
        {
            if (this.SetConnectedXEvent != null)
            {
                this.SetConnectedXEvent(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, new FenreRelSimpleEventArgs(m_ZedGraphControl.IsConnectedX.ToString()));

                System.Drawing.RectangleF zoomRect = new RectangleF((float)m_ZedGraphControl.GraphPane.XAxis.Scale.Min,
                                    (float)m_ZedGraphControl.GraphPane.YAxis.Scale.Min,
                                    (float)(m_ZedGraphControl.GraphPane.XAxis.Scale.Max - m_ZedGraphControl.GraphPane.XAxis.Scale.Min),
                                    (float)(m_ZedGraphControl.GraphPane.YAxis.Scale.Max - m_ZedGraphControl.GraphPane.YAxis.Scale.Min));

                if (this.ZoomEventForConnectedX != null)
                {
                    this.ZoomEventForConnectedX(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, zoomRect);
                }
            }

            if (m_ZedGraphControl.IsConnectedX)
            {
                this.LABEL_IsConnected.Content = "(C)";
            }
            else
            {
                this.LABEL_IsConnected.Content = "";
            }
        }

        /// <summary>
        /// 图表标题
        /// </summary>
        public string GraphTitle
        {
            get
            {
                return m_ZedGraphControl.GraphPane.Title.Text;
            }
        }
        #endregion

        #region ZedGraph
        /// <summary>
        /// yAxis坐标显示格式
        /// </summary>
        /// <param name="myPane">图表</param>
        /// <param name="yAxis">Y轴</param>
        public static GraphPane SetNewYAxisStyle(GraphPane myPane, ZedGraph.YAxis yAxis)
        {
            // Removing before adding keeps exactly one subscription however often an axis is
            // styled, because delegates to the same static method compare equal. The pane is
            // returned unchanged so calls can be chained.
            yAxis.ScaleFormatEvent -= new YAxis.ScaleFormatHandler(yAxis_ScaleFormatEvent);
            yAxis.ScaleFormatEvent += new YAxis.ScaleFormatHandler(yAxis_ScaleFormatEvent);
            return myPane;
        }

        public static GraphPane SetNewY2AxisStyle(GraphPane myPane, ZedGraph.Y2Axis yAxis)
        {
            yAxis.ScaleFormatEvent -= new YAxis.ScaleFormatHandler(yAxis_ScaleFormatEvent);
            yAxis.ScaleFormatEvent += new YAxis.ScaleFormatHandler(yAxis_ScaleFormatEvent);
            return myPane;
        }
        /// <summary>
        /// Tick labels are printed with no decimals and rounded, so 1234.56 shows as 1235 and 0.4
        /// as 0.
        /// </summary>
        private static string yAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index)
        {
            return val.ToString("F0");
        }
        /// <summary>
        /// 初始化图表 原始的版本
        /// </summary>
        public void iniChartAgain()
        {
            // All the work goes through Dispatcher.Invoke, so this can be called from a non-UI
            // thread, and the call blocks until the UI thread has finished. Each call adds three
            // more Y2 axes, with fixed ranges of ±1000, ±5000 and ±8000 in orange, blue and black,
            // whose tick labels use the F0 formatter.
            this.Dispatcher.Invoke(new Action(() =>
            {
                //2.选项区域设置
                float fontSize = 10;
                GraphPane myPane = m_ZedGraphControl.GraphPane;
                myPane.Legend.Position = LegendPos.BottomFlushLeft;
                myPane.Legend.IsShowLegendSymbols = false;
                myPane.Legend.FontSpec.Size = fontSize;
                //3.坐标轴设置
                //X轴设置
                myPane.XAxis.Type = AxisType.Text;//x轴类型
                                                    //X轴 网格
                myPane.XAxis.MinorGrid.IsVisible = true;//显示设钩；
                myPane.XAxis.Color = Color.Black;//网格颜色；
                myPane.XAxis.MinorGrid.DashOff = 1f;//网格线样式
                myPane.XAxis.MinorGrid.DashOn = 1f;//网格线样式
                myPane.XAxis.MinorGrid.PenWidth = 1f;//网格线粗细
                m_ZedGraphControl.AxisChange();
                m_ZedGraphControl.Invalidate();
                //鼠标响应事件
                m_ZedGraphControl.MouseMoveEvent -= zedGraphControl1_MouseMoveEvent;
                m_ZedGraphControl.MouseMoveEvent += zedGraphControl1_MouseMoveEvent;
                m_ZedGraphControl.MouseDownEvent -= zedGraphControl1_MouseDownEvent;
                m_ZedGraphControl.MouseDownEvent += zedGraphControl1_MouseDownEvent;
                m_ZedGraphControl.MouseUpEvent -= zedGraphControl1_MouseUpEvent;
                m_ZedGraphControl.MouseUpEvent += zedGraphControl1_MouseUpEvent;
                //右击菜单响应事件
                m_ZedGraphControl.ContextMenuBuilder -= MyContextMenuBuilder;
                m_ZedGraphControl.ContextMenuBuilder += MyContextMenuBuilder;
                //滚轮滚动事件
                m_ZedGraphControl.MouseWheel -= zedGraphControl1_MouseWheel;
                m_ZedGraphControl.MouseWheel += zedGraphControl1_MouseWheel;
                //缩放
                m_ZedGraphControl.ZoomEvent -= ZoomEventHandler;
                m_ZedGraphControl.ZoomEvent += ZoomEventHandler;
                //3.标题隐藏
                myPane.Title.IsVisible = false;
                //4.Y轴暂时未使用 为了使Y2填写正确 先占用出来
                myPane.YAxis.Title.IsVisible = false;
                myPane.YAxis.Title.Text = "第一条Y轴标题";       //标题设置  暂未使用
                myPane.YAxis.Scale.FontSpec.Size = fontSize;      //标题大小设置
                myPane.YAxis.Scale.Format = "#,#.######";
                myPane.YAxis.Scale.Mag = 0;                         //数据除以10的nuit带幂
                myPane.YAxis.MajorGrid.IsZeroLine = true;//显示0线；
                myPane.YAxis.Scale.MaxGrace = 0;    //设置
                myPane.YAxis.Scale.MinGrace = 0;     //设置
                myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;//坐标轴之一 字体颜色
                myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
                myPane.YAxis.Color = Color.Red;
                //5.X轴坐标
                myPane.XAxis.Scale.FontSpec.Size = fontSize;
                myPane.XAxis.Title.IsVisible = true;
                myPane.XAxis.Title.FontSpec.Size = fontSize;
                myPane.XAxis.Scale.Format = "#,#.######";
                myPane.XAxis.Scale.Mag = 0;                         //数据除以10的nuit带幂
                myPane.XAxis.MajorGrid.IsZeroLine = true;
                myPane.XAxis.Scale.MaxGrace = 0;
                myPane.XAxis.Scale.MinGrace = 0;
                //6.Y2轴坐标设置
                Y2Axis myY21 = new Y2Axis();
                myY21.IsVisible = true;
                myPane.Y2AxisList.Add(myY21);
                //字体颜色
                myY21.Scale.FontSpec.FontColor = Color.Orange;
                myY21.Title.FontSpec.FontColor = Color.Orange;
                myY21.Color = Color.Orange;
                //坐标轴 穿刺设置
                myY21.MajorTic.IsInside = false;
                myY21.MinorTic.IsInside = false;
                myY21.MajorTic.IsOpposite = false;
                myY21.MinorTic.IsOpposite = false;
                myY21.Scale.Align = AlignP.Inside;
                // Setting Min and Max on a ZedGraph scale also turns its auto-range off, so these
                // axes keep their fixed ranges through later AxisChange calls.
                myY21.Scale.Min = -1000;
                myY21.Scale.Max = 1000;
                SetNewY2AxisStyle(myPane, myY21);

                Y2Axis myY22 = new Y2Axis();
                myY22.IsVisible = true;
                myPane.Y2AxisList.Add(myY22);
                //字体颜色
                myY22.Scale.FontSpec.FontColor = Color.Blue;
                myY22.Title.FontSpec.FontColor = Color.Blue;
                myY22.Color = Color.Blue;
                //坐标轴 穿刺设置
                myY22.MajorTic.IsInside = false;
                myY22.MinorTic.IsInside = false;
                myY22.MajorTic.IsOpposite = false;
                myY22.MinorTic.IsOpposite = false;
                myY22.Scale.Align = AlignP.Inside;
                myY22.Scale.Min = -5000;
                myY22.Scale.Max = 5000;
                SetNewY2AxisStyle(myPane, myY22);

                Y2Axis myY23 = new Y2Axis();
                myY23.IsVisible = true;
                myPane.Y2AxisList.Add(myY23);
                //字体颜色
                myY23.Scale.FontSpec.FontColor = Color.Black;
                myY23.Title.FontSpec.FontColor = Color.Black;
                myY23.Color = Color.Black;
                //坐标轴 穿刺设置
                myY23.MajorTic.IsInside = false;
                myY23.MinorTic.IsInside = false;
                myY23.MajorTic.IsOpposite = false;
                myY23.MinorTic.IsOpposite = false;
                myY23.Scale.Align = AlignP.Inside;
                myY23.Scale.Min = -8000;
                myY23.Scale.Max = 8000;
                SetNewY2AxisStyle(myPane, myY23);

                m_ZedGraphControl.IsShowCursorValues = false;
                m_ZedGraphControl.GraphPane.IsFontsScaled = false;//让字体不自动变化；
                this.Background = Brushes.Transparent;
                // Marking the control loaded and applying a deferred rider happen inside the
                // dispatcher call, after the pane has been styled.
                m_IsLoaded = true;
                if (m_RiderToSetAfterLoad != null)
                {
                    GraphRidersData = m_RiderToSetAfterLoad;
                }

            }),null);

        }
        /// <summary>
        /// 图表初始化
        /// </summary>
        public void test()
        {
            //2.选项区域设置
            float fontSize = 10;
            // Default setup, run on Loaded. It shares its steps with iniData and curveOne to
            // curveFour but leaves the existing curves alone and adds no data.
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = fontSize;

            //鼠标响应事件
            m_ZedGraphControl.MouseMoveEvent -= zedGraphControl1_MouseMoveEvent;
            // Every handler is unsubscribed before it is subscribed, so calling any setup method
            // again keeps each handler attached exactly once.
            m_ZedGraphControl.MouseMoveEvent += zedGraphControl1_MouseMoveEvent;
            m_ZedGraphControl.MouseDownEvent -= zedGraphControl1_MouseDownEvent;
            m_ZedGraphControl.MouseDownEvent += zedGraphControl1_MouseDownEvent;
            m_ZedGraphControl.MouseUpEvent -= zedGraphControl1_MouseUpEvent;
            m_ZedGraphControl.MouseUpEvent += zedGraphControl1_MouseUpEvent;
            //右击菜单响应事件
            m_ZedGraphControl.ContextMenuBuilder -= MyContextMenuBuilder;
            m_ZedGraphControl.ContextMenuBuilder += MyContextMenuBuilder;
            //滚轮滚动事件
            m_ZedGraphControl.MouseWheel -= zedGraphControl1_MouseWheel;
            m_ZedGraphControl.MouseWheel += zedGraphControl1_MouseWheel;
            //缩放
            m_ZedGraphControl.ZoomEvent -= ZoomEventHandler;
            m_ZedGraphControl.ZoomEvent += ZoomEventHandler;
            //3.标题隐藏
            myPane.Title.IsVisible = false;
            //4.Y轴暂时未使用 为了使Y2填写正确 先占用出来
            myPane.YAxis.Title.IsVisible = false;
            myPane.YAxis.Title.Text = "第一条Y轴标题";       //标题设置  暂未使用
            myPane.YAxis.Scale.FontSpec.Size = fontSize;      //标题大小设置
            myPane.YAxis.Scale.Format = "F0";
            // Mag 0 stops ZedGraph from scaling tick values by a power of ten, so the labels show
            // the raw values.
            myPane.YAxis.Scale.Mag = 0;                         //数据除以10的nuit带幂
            myPane.YAxis.MajorGrid.IsZeroLine = true;//显示0线；
            // With MaxGrace and MinGrace at 0, an auto-computed range gets no extra margin beyond
            // the data.
            myPane.YAxis.Scale.MaxGrace = 0;    //设置
            myPane.YAxis.Scale.MinGrace = 0;     //设置
            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;//坐标轴之一 字体颜色
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Color = Color.Red;
            //5.X轴坐标
            myPane.XAxis.Scale.FontSpec.Size = fontSize;
            myPane.XAxis.Title.IsVisible = false;
            myPane.XAxis.Title.FontSpec.Size = fontSize;
            // X ticks show up to six decimals with thousands separators, so 1234.5 appears as
            // 1,234.5, while Y ticks above use whole numbers.
            myPane.XAxis.Scale.Format = "#,#.######";
            myPane.XAxis.Scale.Mag = 0;                         //数据除以10的nuit带幂
            myPane.XAxis.MajorGrid.IsZeroLine = true;
            myPane.XAxis.Scale.MaxGrace = 0;
            myPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.IsShowCursorValues = false;//十字光标信息是否显示
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;//让字体不自动变化；
            this.Background = Brushes.Transparent;
            // From here on, GraphRidersData applies values at once. A value stored earlier is
            // applied now through the same setter, which then clears m_RiderToSetAfterLoad.
            m_IsLoaded = true;
            if (m_RiderToSetAfterLoad != null)
            {
                GraphRidersData = m_RiderToSetAfterLoad;
            }
            // IsShowCursorValues is off while the deferred rider is applied and is switched on as
            // the last step.
            m_ZedGraphControl.IsShowCursorValues = true;
        }

        /// <summary>
        /// 图表初始化
        /// </summary>
        public void test2()
        {
            // Builds a fixed demo of four curves over x = 0..29: velocity 2x, constant
            // acceleration 2, distance x and energy 100·(2x)²/2 = 200x². So x = 3 gives 6, 2, 3
            // and 1800.
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            PointPairList list = new PointPairList();
            PointPairList list2 = new PointPairList();
            PointPairList list3 = new PointPairList();
            PointPairList list4 = new PointPairList();
            for (int i = 0; i < 30; i++)
            {
                double x = (double)i;
                double vel = 2 * x;
                double pos = 2 * x / 2;
                double energy = 100 * (vel * vel) / 2;
                list2.Add(x, 2);
                list.Add(x, vel);
                list3.Add(x, energy);
                list4.Add(x, pos);
            }

            myPane.AddCurve("Velocity", list, Color.Red,
                                      SymbolType.Diamond).Symbol.Fill = new Fill(Color.White);
            LineItem Curve = myPane.AddCurve("Acceleration", list2, Color.Blue,
                  SymbolType.Circle);
            Curve.Symbol.Fill = new Fill(Color.White);
            Curve.IsY2Axis = true;//把此曲线添加到右侧Y2坐标轴刻度
            LineItem Curve2 = myPane.AddCurve("Distance", list4, Color.Green,
                                      SymbolType.Square);
            Curve2.Symbol.Fill = new Fill(Color.White);
            // YAxisIndex 1 refers to the second Y axis, myY2ndAxis, which is added to YAxisList
            // further down, before AxisChange runs.
            Curve2.YAxisIndex = 1;
            LineItem Curve3 = myPane.AddCurve("Energy", list3, Color.Black,
                                      SymbolType.Triangle);
            Curve3.Symbol.Fill = new Fill(Color.White);
            Curve3.IsY2Axis = true;
            // On the Y2 side, index 1 is the second Y2 axis, myY4thAxis, added below; the pane's
            // default Y2 axis is index 0.
            Curve3.YAxisIndex = 1;
            // X 轴设置
            myPane.XAxis.MajorGrid.IsVisible = true;
            // Y 轴设置
            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            //刻度外显
            myPane.YAxis.MajorTic.IsOpposite = false;
            myPane.YAxis.MinorTic.IsOpposite = false;
            // 隐藏 0 线
            myPane.YAxis.MajorGrid.IsZeroLine = false;
            myPane.YAxis.Scale.Align = AlignP.Inside;
            // Only the maximum is fixed for Y. Y2 gets both bounds, 1.5 to 3, which frame the
            // constant acceleration value of 2.
            myPane.YAxis.Scale.Max = 100;

            //右侧Y2轴
            myPane.Y2Axis.IsVisible = true;
            //颜色
            myPane.Y2Axis.Scale.FontSpec.FontColor = Color.Blue;
            myPane.Y2Axis.Title.FontSpec.FontColor = Color.Blue;
            //刻度外显
            myPane.Y2Axis.MajorTic.IsOpposite = false;
            myPane.Y2Axis.MinorTic.IsOpposite = false;
            // 开启 Y2 网格
            myPane.Y2Axis.MajorGrid.IsVisible = true;
            myPane.Y2Axis.Scale.Align = AlignP.Inside;
            myPane.Y2Axis.Scale.Min = 1.5;
            myPane.Y2Axis.Scale.Max = 3;

            // 创建一个新的Y轴第二刻度
            YAxis myY2ndAxis = new YAxis();
            //设置轴信息
            myY2ndAxis.Scale.FontSpec.FontColor = Color.Green;
            myY2ndAxis.Title.FontSpec.FontColor = Color.Green;
            myY2ndAxis.Color = Color.Green;
            //轴刻度
            myY2ndAxis.MajorTic.IsInside = false;
            myY2ndAxis.MinorTic.IsInside = false;
            myY2ndAxis.MajorTic.IsOpposite = false;
            myY2ndAxis.MinorTic.IsOpposite = false;
            //轴位置
            myY2ndAxis.Scale.Align = AlignP.Inside;
            //添加轴
            myPane.YAxisList.Add(myY2ndAxis);
            //生成第4个Y轴 因为无数据 就没有添加线
            Y2Axis myY4thAxis = new Y2Axis();
            myY4thAxis.IsVisible = true;
            //增加一个新的y坐标轴
            myPane.Y2AxisList.Add(myY4thAxis);
            myY4thAxis.MajorTic.IsInside = false;
            myY4thAxis.MinorTic.IsInside = false;
            myY4thAxis.MajorTic.IsOpposite = false;
            myY4thAxis.MinorTic.IsOpposite = false;
            myY4thAxis.Scale.Align = AlignP.Inside;
            //最小值
            myY4thAxis.Scale.Min = 100;
            // The chart area gets a gradient from white to light goldenrod at 45 degrees.
            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45.0f);

            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// 多Y轴示例图表 数据来自通讯参数
        /// </summary>
        public void test3()
        {
            // Same layout as test2, but with data from Parameter: chartDataMutiY is split into
            // halves for the two drawn curves, both paired with xAxisListMutiY, while the Distance
            // and Energy curves stay empty.
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Title.Text = "Demonstration of Multi Y Graph";
            myPane.XAxis.Title.Text = "Time, s";
            myPane.YAxis.Title.Text = "Velocity, m/s";
            myPane.Y2Axis.Title.Text = "Acceleration, m/s2";
            PointPairList list = new PointPairList();
            PointPairList list2 = new PointPairList();
            PointPairList list3 = new PointPairList();
            PointPairList list4 = new PointPairList();
            Parameter.yAxisList1MutiY.Clear();
            Parameter.yAxisList2MutiY.Clear();
            // With 10 values, the first half takes indexes 0..4 and the second 5..9. With 7
            // values, the first gets 3 and the second 4, and the pairing loop below stops at the
            // first half's count, so the last value is not drawn. xAxisListMutiY needs at least as
            // many entries as the first half.
            for (int i = 0; i < Parameter.chartDataMutiY.Count / 2; i++)
            {
                Parameter.yAxisList1MutiY.Add(Parameter.chartDataMutiY[i]);
            }
            for (int i = Parameter.chartDataMutiY.Count / 2; i < Parameter.chartDataMutiY.Count; i++)
            {
                Parameter.yAxisList2MutiY.Add(Parameter.chartDataMutiY[i]);
            }
            for (int i = 0; i < Parameter.yAxisList1MutiY.Count; i++)
            {
                list.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList1MutiY[i]);
                list2.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList2MutiY[i]);
            }

            myPane.AddCurve("", list, Color.Red,
                                      SymbolType.None).Symbol.Fill = new Fill(Color.White);
            LineItem Curve = myPane.AddCurve("", list2, Color.Orange,
                  SymbolType.None);
            Curve.Symbol.Fill = new Fill(Color.White);
            Curve.IsY2Axis = true;
            LineItem Curve2 = myPane.AddCurve("Distance", list3, Color.Green,
                                      SymbolType.Square);
            Curve2.Symbol.Fill = new Fill(Color.White);
            Curve2.YAxisIndex = 1;
            LineItem Curve3 = myPane.AddCurve("Energy", list4, Color.Black,
                                      SymbolType.Triangle);
            Curve3.Symbol.Fill = new Fill(Color.White);
            Curve3.IsY2Axis = true;
            Curve3.YAxisIndex = 1;
            // X 轴设置
            myPane.XAxis.MajorGrid.IsVisible = true;
            // Y 轴设置
            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            //刻度外显
            myPane.YAxis.MajorTic.IsOpposite = false;
            myPane.YAxis.MinorTic.IsOpposite = false;
            // 隐藏 0 线
            myPane.YAxis.MajorGrid.IsZeroLine = false;
            myPane.YAxis.Scale.Align = AlignP.Inside;
            // Max() throws on an empty list, so at least two values are needed for both halves to
            // be non-empty. The axis top is set 10% above the largest value, so 50 gives 55.
            myPane.YAxis.Scale.Max = Parameter.yAxisList1MutiY.Max() * 1.1;

            //右侧Y2轴
            myPane.Y2Axis.IsVisible = true;
            //颜色
            myPane.Y2Axis.Scale.FontSpec.FontColor = Color.Orange;
            myPane.Y2Axis.Title.FontSpec.FontColor = Color.Orange;
            //刻度外显
            myPane.Y2Axis.MajorTic.IsOpposite = false;
            myPane.Y2Axis.MinorTic.IsOpposite = false;
            // 开启 Y2 网格
            myPane.Y2Axis.MajorGrid.IsVisible = true;
            myPane.Y2Axis.Scale.Align = AlignP.Inside;
            myPane.Y2Axis.Scale.Max = Parameter.yAxisList2MutiY.Max() * 1.1;

            // 创建一个新的Y轴第二刻度
            YAxis myY2ndAxis = new YAxis();
            //添加轴
            myPane.YAxisList.Add(myY2ndAxis);
            //设置轴信息
            myY2ndAxis.Scale.FontSpec.FontColor = Color.Green;
            myY2ndAxis.Title.FontSpec.FontColor = Color.Green;
            myY2ndAxis.Color = Color.Green;
            //轴刻度
            myY2ndAxis.MajorTic.IsInside = false;
            myY2ndAxis.MinorTic.IsInside = false;
            myY2ndAxis.MajorTic.IsOpposite = false;
            myY2ndAxis.MinorTic.IsOpposite = false;
            //轴位置
            myY2ndAxis.Scale.Align = AlignP.Inside;
            //生成第4个Y轴
            Y2Axis myY4thAxis = new Y2Axis();
            myY4thAxis.IsVisible = true;
            myPane.Y2AxisList.Add(myY4thAxis);
            myY4thAxis.MajorTic.IsInside = false;
            myY4thAxis.MinorTic.IsInside = false;
            myY4thAxis.MajorTic.IsOpposite = false;
            myY4thAxis.MinorTic.IsOpposite = false;
            myY4thAxis.Scale.Align = AlignP.Inside;
            //最小值
            myY4thAxis.Scale.Min = 100;
            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45.0f);

            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// 多Y轴显示   1条
        /// </summary>
        public void MutiYAxis1()
        {
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            PointPairList list = new PointPairList();

            // Takes every value of chartDataMutiY for one curve, paired with xAxisListMutiY by
            // index. The curve is added to whatever curves the pane already holds, because
            // CurveList is not cleared here.
            Parameter.yAxisList1MutiY.Clear();
            for (int i = 0; i < Parameter.chartDataMutiY.Count; i++)
            {
                Parameter.yAxisList1MutiY.Add(Parameter.chartDataMutiY[i]);
            }
            for (int i = 0; i < Parameter.yAxisList1MutiY.Count; i++)
            {
                list.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList1MutiY[i]);
            }

            LineItem Curve = myPane.AddCurve("", list, Color.Red,
                  SymbolType.None);
            Curve.Symbol.Fill = new Fill(Color.White);
            Curve.Symbol.Fill = new Fill(Color.White);
            // X 轴设置
            myPane.XAxis.MajorGrid.IsVisible = true;

            myPane.YAxis.Scale.Max = Parameter.yAxisList1MutiY.Max() * 1.1;

            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45.0f);
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// 多Y轴显示   2条
        /// </summary>
        public void MutiYAxis2()
        {
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            PointPairList list = new PointPairList();
            PointPairList list2 = new PointPairList();
            Parameter.yAxisList1MutiY.Clear();
            Parameter.yAxisList2MutiY.Clear();
            // j and k are both half the count, rounded down, and r is the total. A count of 9
            // gives 4 values to the first list and 5 to the second; the pairing loop then draws 4
            // points per curve.
            int j = Parameter.chartDataMutiY.Count / 2;
            for (int i = 0; i < j; i++)
            {
                Parameter.yAxisList1MutiY.Add(Parameter.chartDataMutiY[i]);
            }
            int k = Parameter.chartDataMutiY.Count / 2;
            int r = Parameter.chartDataMutiY.Count;
            for (int i = k; i < r; i++)
            {
                Parameter.yAxisList2MutiY.Add(Parameter.chartDataMutiY[i]);
            }
            for (int i = 0; i < Parameter.yAxisList1MutiY.Count; i++)
            {
                list.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList1MutiY[i]);
                list2.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList2MutiY[i]);
            }

            myPane.AddCurve("", list, Color.Red,
                                      SymbolType.None).Symbol.Fill = new Fill(Color.White);
            LineItem Curve = myPane.AddCurve("", list2, Color.Orange,
                  SymbolType.None);
            Curve.Symbol.Fill = new Fill(Color.White);
            Curve.IsY2Axis = true;
            // Y2 axis index 0 is the pane's first Y2 axis, the same one whose maximum is set
            // through myPane.Y2Axis below.
            Curve.YAxisIndex = 0;

            myPane.YAxis.Scale.Max = Parameter.yAxisList1MutiY.Max() * 1.1;
            myPane.Y2Axis.Scale.Max = Parameter.yAxisList2MutiY.Max() * 1.1;

            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45.0f);
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// 多Y轴显示   3条
        /// </summary>
        public void MutiYAxis3()
        {
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            PointPairList list = new PointPairList();
            PointPairList list2 = new PointPairList();
            PointPairList list3 = new PointPairList();
            Parameter.yAxisList1MutiY.Clear();
            Parameter.yAxisList2MutiY.Clear();
            Parameter.yAxisList3MutiY.Clear();

            // The count is split into thirds, rounded down, with the remainder going to the last
            // list. A count of 10 gives 3, 3 and 4 values, and the pairing loop draws three points
            // per curve.
            int j = Parameter.chartDataMutiY.Count / 3;
            for (int i = 0; i < j; i++)
            {
                Parameter.yAxisList1MutiY.Add(Parameter.chartDataMutiY[i]);
            }
            int k = Parameter.chartDataMutiY.Count / 3;
            int l = (Parameter.chartDataMutiY.Count / 3) * 2;
            for (int i = k; i < l; i++)
            {
                Parameter.yAxisList2MutiY.Add(Parameter.chartDataMutiY[i]);
            }
            int m = (Parameter.chartDataMutiY.Count / 3) * 2;
            int n = Parameter.chartDataMutiY.Count;
            for (int i = m; i < n; i++)
            {
                Parameter.yAxisList3MutiY.Add(Parameter.chartDataMutiY[i]);
            }
            for (int i = 0; i < Parameter.yAxisList1MutiY.Count; i++)
            {
                list.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList1MutiY[i]);
                list2.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList2MutiY[i]);
                list3.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList3MutiY[i]);
            }

            myPane.AddCurve("", list, Color.Red,
                                      SymbolType.None).Symbol.Fill = new Fill(Color.White);
            LineItem Curve = myPane.AddCurve("", list2, Color.Orange,
                  SymbolType.None);
            Curve.Symbol.Fill = new Fill(Color.White);
            Curve.IsY2Axis = true;
            Curve.YAxisIndex = 0;
            LineItem Curve3 = myPane.AddCurve("", list3, Color.Blue,
                  SymbolType.None);
            Curve3.Symbol.Fill = new Fill(Color.White);
            Curve3.IsY2Axis = true;
            // Y2 index 1 needs a second Y2 axis on the pane, such as one of those iniChartAgain
            // adds; a new ZedGraph pane has only index 0.
            Curve3.YAxisIndex = 1;

            myPane.YAxis.Scale.Max = Parameter.yAxisList1MutiY.Max() * 1.1;
            myPane.Y2Axis.Scale.Max = Parameter.yAxisList2MutiY.Max() * 1.1;
            // The third curve's axis is fetched through MutiAisel3.GetY2AxisAt with the curve's
            // own index, so the maximum is set on the axis that curve is drawn against.
            MutiAisel3.GetY2AxisAt(myPane, Curve3.YAxisIndex).Scale.Max = Parameter.yAxisList3MutiY.Max() * 1.1;


            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45.0f);
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// 多Y轴显示   4条
        /// </summary>
        public void MutiYAxis4()
        {
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            PointPairList list = new PointPairList();
            PointPairList list2 = new PointPairList();
            PointPairList list3 = new PointPairList();
            PointPairList list4 = new PointPairList();
            Parameter.yAxisList1MutiY.Clear();
            Parameter.yAxisList2MutiY.Clear();
            Parameter.yAxisList3MutiY.Clear();
            Parameter.yAxisList4MutiY.Clear();

            // The count is split into quarters, rounded down, with the last list taking the
            // remainder: a count of 10 gives 2, 2, 2 and 4 values. Y2 indexes 0, 1 and 2 need
            // three Y2 axes on the pane.
            int j = Parameter.chartDataMutiY.Count / 4;
            for (int i = 0; i < j; i++)
            {
                Parameter.yAxisList1MutiY.Add(Parameter.chartDataMutiY[i]);
            }
            int k = Parameter.chartDataMutiY.Count / 4;
            int l = (Parameter.chartDataMutiY.Count / 4) * 2;
            for (int i = k; i < l; i++)
            {
                Parameter.yAxisList2MutiY.Add(Parameter.chartDataMutiY[i]);
            }
            int m = (Parameter.chartDataMutiY.Count / 4) * 2;
            int n = (Parameter.chartDataMutiY.Count / 4) * 3;
            for (int i = m; i < n; i++)
            {
                Parameter.yAxisList3MutiY.Add(Parameter.chartDataMutiY[i]);
            }
            int o = (Parameter.chartDataMutiY.Count / 4) * 3;
            int t = Parameter.chartDataMutiY.Count;
            for (int i = o; i < t; i++)
            {
                Parameter.yAxisList4MutiY.Add(Parameter.chartDataMutiY[i]);
            }
            for (int i = 0; i < Parameter.yAxisList1MutiY.Count; i++)
            {
                list.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList1MutiY[i]);
                list2.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList2MutiY[i]);
                list3.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList3MutiY[i]);
                list4.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList4MutiY[i]);
            }

            myPane.AddCurve("", list, Color.Red,
                                      SymbolType.None).Symbol.Fill = new Fill(Color.White);
            LineItem Curve = myPane.AddCurve("", list2, Color.Orange,
                  SymbolType.None);
            Curve.Symbol.Fill = new Fill(Color.White);
            Curve.IsY2Axis = true;
            Curve.YAxisIndex = 0;
            LineItem Curve3 = myPane.AddCurve("", list3, Color.Blue,
                  SymbolType.None);
            Curve3.Symbol.Fill = new Fill(Color.White);
            Curve3.IsY2Axis = true;
            Curve3.YAxisIndex = 1;
            LineItem Curve4 = myPane.AddCurve("", list4, Color.Black,
                  SymbolType.None);
            Curve4.Symbol.Fill = new Fill(Color.White);
            Curve4.IsY2Axis = true;
            Curve4.YAxisIndex = 2;

            myPane.YAxis.Scale.Max = Parameter.yAxisList1MutiY.Max() * 1.1;
            myPane.Y2Axis.Scale.Max = Parameter.yAxisList2MutiY.Max() * 1.1;
            MutiAisel3.GetY2AxisAt(myPane, Curve3.YAxisIndex).Scale.Max = Parameter.yAxisList3MutiY.Max() * 1.1;
            MutiAisel3.GetY2AxisAt(myPane, Curve4.YAxisIndex).Scale.Max = Parameter.yAxisList4MutiY.Max() * 1.1;


            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45.0f);
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// 刷新图表
        /// </summary>
        public void reFresh()
        {
            // AxisChange recomputes the scales after data or range changes, Invalidate queues a
            // repaint and Refresh paints at once.
            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();
        }
        /// <summary>
        /// 个曲线数据清除
        /// </summary>
        public void clearChart()
        {
            // Removes curves and graph objects placed on the pane, but keeps the axes, including
            // any Y2 axes added by earlier setup.
            GraphPane pane = m_ZedGraphControl.GraphPane;
            pane.CurveList.Clear();
            pane.GraphObjList.Clear();
        }
        #endregion

        /// <summary>
        /// Replaces all curves with 50 random points, x from 0 to 49 and y in [0, 1000). It then
        /// runs the same handler and axis setup as test, including marking the control loaded and
        /// applying a deferred rider.
        /// </summary>
        public void iniData()
        {
            float fontSize = 10;
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = fontSize;
            myPane.CurveList.Clear();

            Random rnd = new Random();
            PointPairList list1 = new PointPairList();

            for (int i = 0; i < 50; i++)
            {
                double x = (double)i;
                double y = rnd.NextDouble() * 1000.0;
                list1.Add(x, y);
            }

            myPane.AddCurve("曲线1", list1, Color.Red, SymbolType.None);


            //鼠标响应事件
            m_ZedGraphControl.MouseMoveEvent -= zedGraphControl1_MouseMoveEvent;
            m_ZedGraphControl.MouseMoveEvent += zedGraphControl1_MouseMoveEvent;
            m_ZedGraphControl.MouseDownEvent -= zedGraphControl1_MouseDownEvent;
            m_ZedGraphControl.MouseDownEvent += zedGraphControl1_MouseDownEvent;
            m_ZedGraphControl.MouseUpEvent -= zedGraphControl1_MouseUpEvent;
            m_ZedGraphControl.MouseUpEvent += zedGraphControl1_MouseUpEvent;
            //右击菜单响应事件
            m_ZedGraphControl.ContextMenuBuilder -= MyContextMenuBuilder;
            m_ZedGraphControl.ContextMenuBuilder += MyContextMenuBuilder;
            //滚轮滚动事件
            m_ZedGraphControl.MouseWheel -= zedGraphControl1_MouseWheel;
            m_ZedGraphControl.MouseWheel += zedGraphControl1_MouseWheel;
            //缩放
            m_ZedGraphControl.ZoomEvent -= ZoomEventHandler;
            m_ZedGraphControl.ZoomEvent += ZoomEventHandler;

            //标题隐藏
            myPane.Title.IsVisible = false;
            //Y轴暂时未使用 为了使Y2填写正确 先占用出来
            myPane.YAxis.Title.IsVisible = false;
            myPane.YAxis.Title.Text = "第一条Y轴标题";       //标题设置  暂未使用
            myPane.YAxis.Scale.FontSpec.Size = fontSize;      //标题大小设置
            myPane.YAxis.Scale.Format = "F0";
            myPane.YAxis.Scale.Mag = 0;                         //数据除以10的nuit带幂
            myPane.YAxis.MajorGrid.IsZeroLine = true;//显示0线；
            myPane.YAxis.Scale.MaxGrace = 0;    //设置
            myPane.YAxis.Scale.MinGrace = 0;     //设置
            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;//坐标轴之一 字体颜色
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Color = Color.Red;
            //X轴坐标
            myPane.XAxis.Scale.FontSpec.Size = fontSize;
            myPane.XAxis.Title.IsVisible = false;
            myPane.XAxis.Title.FontSpec.Size = fontSize;
            myPane.XAxis.Scale.Format = "#,#.######";
            myPane.XAxis.Scale.Mag = 0;                         //数据除以10的nuit带幂
            myPane.XAxis.MajorGrid.IsZeroLine = true;
            myPane.XAxis.Scale.MaxGrace = 0;
            myPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;//十字光标信息是否显示
            myPane.IsFontsScaled = false;//让字体不自动变化；
            this.Background = Brushes.Transparent;
            m_IsLoaded = true;

            if (m_RiderToSetAfterLoad != null)
            {
                GraphRidersData = m_RiderToSetAfterLoad;
            }

            m_ZedGraphControl.IsShowCursorValues = true;
        }


        /// <summary>
        /// 只含x轴与一条线
        /// </summary>
        public void curveOne()
        {
            float fontSize = 10;
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = fontSize;
            // Existing curves are removed first, so each call replaces what was drawn, whereas the
            // MutiYAxis methods add to it.
            myPane.CurveList.Clear();
            PointPairList list1 = new PointPairList();
            // Points are paired by index only up to the shorter of the X and Y lists, so 100 X
            // values with 98 Y values make 98 points.
            int minpairNum = Parameter.xAxisDataNew2.Count <= Parameter.yAxisDataNew2.Count ? Parameter.xAxisDataNew2.Count : Parameter.yAxisDataNew2.Count;
            for (int i = 0; i < minpairNum; i++)
            {
                double x = Parameter.xAxisDataNew2[i];
                double y = Parameter.yAxisDataNew2[i];
                list1.Add(x, y);
            }
            //绘制图形 目前只支持每个曲线一种颜色
            myPane.AddCurve("", list1, Color.Red,SymbolType.None);

            //鼠标响应事件
            m_ZedGraphControl.MouseMoveEvent -= zedGraphControl1_MouseMoveEvent;
            m_ZedGraphControl.MouseMoveEvent += zedGraphControl1_MouseMoveEvent;
            m_ZedGraphControl.MouseDownEvent -= zedGraphControl1_MouseDownEvent;
            m_ZedGraphControl.MouseDownEvent += zedGraphControl1_MouseDownEvent;
            m_ZedGraphControl.MouseUpEvent -= zedGraphControl1_MouseUpEvent;
            m_ZedGraphControl.MouseUpEvent += zedGraphControl1_MouseUpEvent;
            //右击菜单响应事件
            m_ZedGraphControl.ContextMenuBuilder -= MyContextMenuBuilder;
            m_ZedGraphControl.ContextMenuBuilder += MyContextMenuBuilder;
            //滚轮滚动事件
            m_ZedGraphControl.MouseWheel -= zedGraphControl1_MouseWheel;
            m_ZedGraphControl.MouseWheel += zedGraphControl1_MouseWheel;
            //缩放
            m_ZedGraphControl.ZoomEvent -= ZoomEventHandler;
            m_ZedGraphControl.ZoomEvent += ZoomEventHandler;
            //标题隐藏
            myPane.Title.IsVisible = false;
            //Y轴暂时未使用 为了使Y2填写正确 先占用出来
            myPane.YAxis.Title.IsVisible = false;
            myPane.YAxis.Title.Text = "第一条Y轴标题";       //标题设置  暂未使用
            myPane.YAxis.Scale.FontSpec.Size = fontSize;      //标题大小设置
            myPane.YAxis.Scale.Format = "F0";
            myPane.YAxis.Scale.Mag = 0;                         //数据除以10的nuit带幂
            myPane.YAxis.MajorGrid.IsZeroLine = true;//显示0线；
            myPane.YAxis.Scale.MaxGrace = 0;    //设置
            myPane.YAxis.Scale.MinGrace = 0;     //设置
            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;//坐标轴之一 字体颜色
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Color = Color.Red;
            //X轴坐标
            myPane.XAxis.Scale.FontSpec.Size = fontSize;
            myPane.XAxis.Title.IsVisible = false;
            myPane.XAxis.Title.FontSpec.Size = fontSize;
            myPane.XAxis.Scale.Format = "#,#.######";
            myPane.XAxis.Scale.Mag = 0;                         //数据除以10的nuit带幂
            myPane.XAxis.MajorGrid.IsZeroLine = true;
            myPane.XAxis.Scale.MaxGrace = 0;
            myPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;//十字光标信息是否显示
            myPane.IsFontsScaled = false;//让字体不自动变化；
            this.Background = Brushes.Transparent;
            m_IsLoaded = true;

            if (m_RiderToSetAfterLoad != null)
            {
                GraphRidersData = m_RiderToSetAfterLoad;
            }

            m_ZedGraphControl.IsShowCursorValues = true;
        }
        /// <summary>
        /// 只含x轴和 两条x线
        /// </summary>
        public void curveTwo()
        {
            float fontSize = 10;
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = fontSize;
            myPane.CurveList.Clear();
            PointPairList list1 = new PointPairList();
            PointPairList list2 = new PointPairList();
            int minpairNum = Parameter.xAxisDataNew2.Count <= Parameter.yAxisDataNew2.Count ? Parameter.xAxisDataNew2.Count : Parameter.yAxisDataNew2.Count;
            for (int i = 0; i < minpairNum; i++)
            {
                double x = Parameter.xAxisDataNew2[i];
                double y = Parameter.yAxisDataNew2[i];
                list1.Add(x, y);
            }
            // Each series is trimmed to the shorter of its own two lists, so the curves may differ
            // in length.
            minpairNum = Parameter.xAxisDataNew3.Count <= Parameter.yAxisDataNew3.Count ? Parameter.xAxisDataNew3.Count : Parameter.yAxisDataNew3.Count;
            for (int i = 0; i < minpairNum; i++)
            {
                double x = Parameter.xAxisDataNew3[i];
                double y = Parameter.yAxisDataNew3[i];
                list2.Add(x, y);
            }
            //绘制图形 目前只支持每个曲线一种颜色
            myPane.AddCurve("", list1, Color.Red, SymbolType.None);
            myPane.AddCurve("", list2, Color.Orange, SymbolType.None);


            //鼠标响应事件
            m_ZedGraphControl.MouseMoveEvent -= zedGraphControl1_MouseMoveEvent;
            m_ZedGraphControl.MouseMoveEvent += zedGraphControl1_MouseMoveEvent;
            m_ZedGraphControl.MouseDownEvent -= zedGraphControl1_MouseDownEvent;
            m_ZedGraphControl.MouseDownEvent += zedGraphControl1_MouseDownEvent;
            m_ZedGraphControl.MouseUpEvent -= zedGraphControl1_MouseUpEvent;
            m_ZedGraphControl.MouseUpEvent += zedGraphControl1_MouseUpEvent;
            //右击菜单响应事件
            m_ZedGraphControl.ContextMenuBuilder -= MyContextMenuBuilder;
            m_ZedGraphControl.ContextMenuBuilder += MyContextMenuBuilder;
            //滚轮滚动事件
            m_ZedGraphControl.MouseWheel -= zedGraphControl1_MouseWheel;
            m_ZedGraphControl.MouseWheel += zedGraphControl1_MouseWheel;
            //缩放
            m_ZedGraphControl.ZoomEvent -= ZoomEventHandler;
            m_ZedGraphControl.ZoomEvent += ZoomEventHandler;
            //标题隐藏
            myPane.Title.IsVisible = false;
            //Y轴暂时未使用 为了使Y2填写正确 先占用出来
            myPane.YAxis.Title.IsVisible = false;
            myPane.YAxis.Title.Text = "第一条Y轴标题";       //标题设置  暂未使用
            myPane.YAxis.Scale.FontSpec.Size = fontSize;      //标题大小设置
            myPane.YAxis.Scale.Format = "F0";
            myPane.YAxis.Scale.Mag = 0;                         //数据除以10的nuit带幂
            myPane.YAxis.MajorGrid.IsZeroLine = true;//显示0线；
            myPane.YAxis.Scale.MaxGrace = 0;    //设置
            myPane.YAxis.Scale.MinGrace = 0;     //设置
            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;//坐标轴之一 字体颜色
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Color = Color.Red;
            //X轴坐标
            myPane.XAxis.Scale.FontSpec.Size = fontSize;
            myPane.XAxis.Title.IsVisible = false;
            myPane.XAxis.Title.FontSpec.Size = fontSize;
            myPane.XAxis.Scale.Format = "#,#.######";
            myPane.XAxis.Scale.Mag = 0;                         //数据除以10的nuit带幂
            myPane.XAxis.MajorGrid.IsZeroLine = true;
            myPane.XAxis.Scale.MaxGrace = 0;
            myPane.XAxis.Scale.MinGrace = 0;

            // Every curve in these methods uses the single left Y axis, none is assigned to a Y2
            // axis, so all series share one vertical scale.
            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;//十字光标信息是否显示
            myPane.IsFontsScaled = false;//让字体不自动变化；
            this.Background = Brushes.Transparent;
            m_IsLoaded = true;

            if (m_RiderToSetAfterLoad != null)
            {
                GraphRidersData = m_RiderToSetAfterLoad;
            }

            m_ZedGraphControl.IsShowCursorValues = true;
        }

        /// <summary>
        /// 只含x轴和 三条x线
        /// </summary>
        public void curveThree()
        {
            float fontSize = 10;
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = fontSize;
            myPane.CurveList.Clear();
            PointPairList list1 = new PointPairList();
            PointPairList list2 = new PointPairList();
            PointPairList list3 = new PointPairList();
            int minpairNum = Parameter.xAxisDataNew2.Count <= Parameter.yAxisDataNew2.Count ? Parameter.xAxisDataNew2.Count : Parameter.yAxisDataNew2.Count;
            for (int i = 0; i < minpairNum; i++)
            {
                double x = Parameter.xAxisDataNew2[i];
                double y = Parameter.yAxisDataNew2[i];
                list1.Add(x, y);
            }
            minpairNum = Parameter.xAxisDataNew3.Count <= Parameter.yAxisDataNew3.Count ? Parameter.xAxisDataNew3.Count : Parameter.yAxisDataNew3.Count;
            for (int i = 0; i < minpairNum; i++)
            {
                double x = Parameter.xAxisDataNew3[i];
                double y = Parameter.yAxisDataNew3[i];
                list2.Add(x, y);
            }
            minpairNum = Parameter.xAxisDataNew4.Count <= Parameter.yAxisDataNew4.Count ? Parameter.xAxisDataNew4.Count : Parameter.yAxisDataNew4.Count;
            for (int i = 0; i < minpairNum; i++)
            {
                double x = Parameter.xAxisDataNew4[i];
                double y = Parameter.yAxisDataNew4[i];
                list3.Add(x, y);
            }
            //绘制图形 目前只支持每个曲线一种颜色
            myPane.AddCurve("", list1, Color.Red, SymbolType.None);
            myPane.AddCurve("", list2, Color.Orange, SymbolType.None);
            myPane.AddCurve("", list3, Color.Blue, SymbolType.None);

            //鼠标响应事件
            m_ZedGraphControl.MouseMoveEvent -= zedGraphControl1_MouseMoveEvent;
            m_ZedGraphControl.MouseMoveEvent += zedGraphControl1_MouseMoveEvent;
            m_ZedGraphControl.MouseDownEvent -= zedGraphControl1_MouseDownEvent;
            m_ZedGraphControl.MouseDownEvent += zedGraphControl1_MouseDownEvent;
            m_ZedGraphControl.MouseUpEvent -= zedGraphControl1_MouseUpEvent;
            m_ZedGraphControl.MouseUpEvent += zedGraphControl1_MouseUpEvent;
            //右击菜单响应事件
            m_ZedGraphControl.ContextMenuBuilder -= MyContextMenuBuilder;
            m_ZedGraphControl.ContextMenuBuilder += MyContextMenuBuilder;
            //滚轮滚动事件
            m_ZedGraphControl.MouseWheel -= zedGraphControl1_MouseWheel;
            m_ZedGraphControl.MouseWheel += zedGraphControl1_MouseWheel;
            //缩放
            m_ZedGraphControl.ZoomEvent -= ZoomEventHandler;
            m_ZedGraphControl.ZoomEvent += ZoomEventHandler;
            //标题隐藏
            myPane.Title.IsVisible = false;
            //Y轴暂时未使用 为了使Y2填写正确 先占用出来
            myPane.YAxis.Title.IsVisible = false;
            myPane.YAxis.Title.Text = "第一条Y轴标题";       //标题设置  暂未使用
            myPane.YAxis.Scale.FontSpec.Size = fontSize;      //标题大小设置
            myPane.YAxis.Scale.Format = "F0";
            myPane.YAxis.Scale.Mag = 0;                         //数据除以10的nuit带幂
            myPane.YAxis.MajorGrid.IsZeroLine = true;//显示0线；
            myPane.YAxis.Scale.MaxGrace = 0;    //设置
            myPane.YAxis.Scale.MinGrace = 0;     //设置
            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;//坐标轴之一 字体颜色
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Color = Color.Red;
            //X轴坐标
            myPane.XAxis.Scale.FontSpec.Size = fontSize;
            myPane.XAxis.Title.IsVisible = false;
            myPane.XAxis.Title.FontSpec.Size = fontSize;
            myPane.XAxis.Scale.Format = "#,#.######";
            myPane.XAxis.Scale.Mag = 0;                         //数据除以10的nuit带幂
            myPane.XAxis.MajorGrid.IsZeroLine = true;
            myPane.XAxis.Scale.MaxGrace = 0;
            myPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;//十字光标信息是否显示
            myPane.IsFontsScaled = false;//让字体不自动变化；
            this.Background = Brushes.Transparent;
            m_IsLoaded = true;

            if (m_RiderToSetAfterLoad != null)
            {
                GraphRidersData = m_RiderToSetAfterLoad;
            }

            m_ZedGraphControl.IsShowCursorValues = true;
        }
        /// <summary>
        /// 只含x轴和 四条y线
        /// </summary>
        public void curveFour()
        {
            float fontSize = 10;
            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = fontSize;
            myPane.CurveList.Clear();
            PointPairList list1 = new PointPairList();
            PointPairList list2 = new PointPairList();
            PointPairList list3 = new PointPairList();
            PointPairList list4 = new PointPairList();
            int minpairNum = Parameter.xAxisDataNew2.Count <= Parameter.yAxisDataNew2.Count ? Parameter.xAxisDataNew2.Count : Parameter.yAxisDataNew2.Count;
            for (int i = 0; i < minpairNum; i++)
            {
                double x = Parameter.xAxisDataNew2[i];
                double y = Parameter.yAxisDataNew2[i];
                list1.Add(x, y);
            }
            minpairNum = Parameter.xAxisDataNew3.Count <= Parameter.yAxisDataNew3.Count ? Parameter.xAxisDataNew3.Count : Parameter.yAxisDataNew3.Count;
            for (int i = 0; i < minpairNum; i++)
            {
                double x = Parameter.xAxisDataNew3[i];
                double y = Parameter.yAxisDataNew3[i];
                list2.Add(x, y);
            }
            minpairNum = Parameter.xAxisDataNew4.Count <= Parameter.yAxisDataNew4.Count ? Parameter.xAxisDataNew4.Count : Parameter.yAxisDataNew4.Count;
            for (int i = 0; i < minpairNum; i++)
            {
                double x = Parameter.xAxisDataNew4[i];
                double y = Parameter.yAxisDataNew4[i];
                list3.Add(x, y);
            }
            // The fourth series comes from xAxisDataNew5 and yAxisDataNew5, because the numbering
            // of the Parameter lists starts at 2 for the first curve.
            minpairNum = Parameter.xAxisDataNew5.Count <= Parameter.yAxisDataNew5.Count ? Parameter.xAxisDataNew5.Count : Parameter.yAxisDataNew5.Count;
            for (int i = 0; i < minpairNum; i++)
            {
                double x = Parameter.xAxisDataNew5[i];
                double y = Parameter.yAxisDataNew5[i];
                list4.Add(x, y);
            }
            //绘制图形 目前只支持每个曲线一种颜色
            myPane.AddCurve("", list1, Color.Red, SymbolType.None);
            myPane.AddCurve("", list2, Color.Orange, SymbolType.None);
            myPane.AddCurve("", list3, Color.Blue, SymbolType.None);
            myPane.AddCurve("", list4, Color.Black, SymbolType.None);

            //鼠标响应事件
            m_ZedGraphControl.MouseMoveEvent -= zedGraphControl1_MouseMoveEvent;
            m_ZedGraphControl.MouseMoveEvent += zedGraphControl1_MouseMoveEvent;
            m_ZedGraphControl.MouseDownEvent -= zedGraphControl1_MouseDownEvent;
            m_ZedGraphControl.MouseDownEvent += zedGraphControl1_MouseDownEvent;
            m_ZedGraphControl.MouseUpEvent -= zedGraphControl1_MouseUpEvent;
            m_ZedGraphControl.MouseUpEvent += zedGraphControl1_MouseUpEvent;
            //右击菜单响应事件
            m_ZedGraphControl.ContextMenuBuilder -= MyContextMenuBuilder;
            m_ZedGraphControl.ContextMenuBuilder += MyContextMenuBuilder;
            //滚轮滚动事件
            m_ZedGraphControl.MouseWheel -= zedGraphControl1_MouseWheel;
            m_ZedGraphControl.MouseWheel += zedGraphControl1_MouseWheel;
            //缩放
            m_ZedGraphControl.ZoomEvent -= ZoomEventHandler;
            m_ZedGraphControl.ZoomEvent += ZoomEventHandler;
            //标题隐藏
            myPane.Title.IsVisible = false;
            //Y轴暂时未使用 为了使Y2填写正确 先占用出来
            myPane.YAxis.Title.IsVisible = false;
            myPane.YAxis.Title.Text = "第一条Y轴标题";       //标题设置  暂未使用
            myPane.YAxis.Scale.FontSpec.Size = fontSize;      //标题大小设置
            myPane.YAxis.Scale.Format = "F0";
            myPane.YAxis.Scale.Mag = 0;                         //数据除以10的nuit带幂
            myPane.YAxis.MajorGrid.IsZeroLine = true;//显示0线；
            myPane.YAxis.Scale.MaxGrace = 0;    //设置
            myPane.YAxis.Scale.MinGrace = 0;     //设置
            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;//坐标轴之一 字体颜色
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Color = Color.Red;
            //X轴坐标
            myPane.XAxis.Scale.FontSpec.Size = fontSize;
            myPane.XAxis.Title.IsVisible = false;
            myPane.XAxis.Title.FontSpec.Size = fontSize;
            myPane.XAxis.Scale.Format = "#,#.######";
            myPane.XAxis.Scale.Mag = 0;                         //数据除以10的nuit带幂
            myPane.XAxis.MajorGrid.IsZeroLine = true;
            myPane.XAxis.Scale.MaxGrace = 0;
            myPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;//十字光标信息是否显示
            myPane.IsFontsScaled = false;//让字体不自动变化；
            this.Background = Brushes.Transparent;
            m_IsLoaded = true;

            if (m_RiderToSetAfterLoad != null)
            {
                GraphRidersData = m_RiderToSetAfterLoad;
            }

            m_ZedGraphControl.IsShowCursorValues = true;
        }

        private void WaitCommand_9000(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Resets the oscilloscope reload flag and Y-axis count kept in Parameter, sets lockNum
            // back to 0 and removes graph objects from the pane, leaving the curves in place.
            Parameter.osciReload = false;
            Parameter.YAxisNum = 0;
            lockNum = 0;
            m_ZedGraphControl.GraphPane.GraphObjList.Clear();

        }

        private void WaitCommand_9001(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Draws the three-way split of chartDataMutiY through MutiYAxis3, adding to the
            // existing curves.
            MutiYAxis3();
        }




        private void WaitCommand_9002(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Timer Elapsed is raised on a thread-pool thread, so the drawing is marshalled to the
            // UI thread with Dispatcher.Invoke, which waits until it has finished.
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Only the first pass of a trigger cycle clears curves and graph objects; lockNum
                // stays above 0 until WaitCommand_9003 resets it.
                if (lockNum == 0)
                {
                    clearChart();
                    lockNum++;
                }
                // Parameter.pNameNum picks how many series to draw, 1 to 4. Any other value draws
                // nothing new but still arms the follow-up timer.
                if (Parameter.pNameNum == 1)
                {
                    curveOne();
                }
                else if (Parameter.pNameNum == 2)
                {
                    curveTwo();
                }
                else if (Parameter.pNameNum == 3)
                {
                    curveThree();
                }
                else if (Parameter.pNameNum == 4)
                {
                    curveFour();
                }



                // A one-shot 3000 ms timer then runs WaitCommand_9003, which ends the cycle.
                System.Timers.Timer WaitTimer = new System.Timers.Timer();
                WaitTimer.Interval = 3000;
                WaitTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_9003);
                WaitTimer.AutoReset = false;
                WaitTimer.Enabled = true;
                WaitTimer.Start();
            }), null);
        }

        private void WaitCommand_9003(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Clearing trigerTest stops the constructor's loop from arming further redraws, and
            // setting lockNum to 0 lets the next cycle clear the chart again. Both are written
            // from the timer's thread, not the UI thread.
            Parameter.trigerTest = false;
            lockNum = 0;
        }
    }
}
