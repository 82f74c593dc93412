/*
 * Hosts a ZedGraph chart in a WPF user control and adds zoom modes, markers, riders and a
 * connected-X mode. In connected-X mode, charts share their horizontal range and replay each
 * other's drags. Real mouse input goes first to the marker and riders. Input they don't consume is
 * broadcast as events, which other charts feed into the *Simulation methods, while two flags stop
 * a chart from replaying its own events. Curves are rebuilt from the static Parameter lists, and a
 * background thread redraws every second while Parameter.MutiOsciOrder[1] is true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Timers;
using System.Threading;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Shapes;
using ZedGraph;
using FenreRelServoForUserTools;
using FenreRelCommunications;

namespace OscilloscopeLibrary
{
    /// <summary>
    /// Multi axis chart UserControl
    /// </summary>
    /// 
    public partial class MutiAisel2 : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The WinForms ZedGraph chart that does all plotting. It lives inside windowsFormsHost1,
        /// and almost every public member of this control reads or changes its GraphPane.
        /// </summary>
        private ZedGraphControl m_ZedGraphControl;
        /// <summary>
        /// Builds the right-click menu and raises the menu-item events wired in the constructor.
        /// When zoom mode, marker type or rider type change from code, this control writes them
        /// back into the handler so the menu's check state stays in step.
        /// </summary>
        private ZedGraphContextMenuHandler m_ZedGraphContextMenuHandler;
        /// <summary>
        /// Recorded real mouse events, created on first use. Index i here pairs with index i in
        /// m_MouseEventsTypeList, which holds "Wheel", "Up" or "Down", so both lists always grow
        /// together.
        /// </summary>
        private System.Collections.Generic.List<System.Windows.Forms.MouseEventArgs> m_MouseEventsList;
        private System.Collections.Generic.List<string> m_MouseEventsTypeList;
        /// <summary>
        /// Last rider type requested through SetRiders. It is kept even when rider creation fails,
        /// and GraphRidersData returns it.
        /// </summary>
        private GraphRidersType m_GraphRidersType;
        /// <summary>
        /// Current marker pair, or null when none. Mouse, zoom and legend code test it for null
        /// before forwarding events to it.
        /// </summary>
        private Markers m_Marker;
        private ZedGraph.Riders m_Riders;
        /// <summary>
        /// Set by the init methods. Until then, GraphRidersData's setter parks its value in
        /// m_RiderToSetAfterLoad instead of applying it.
        /// </summary>
        private bool m_IsLoaded;
        /// <summary>
        /// Rider settings waiting for m_IsLoaded. Each init method applies them through
        /// GraphRidersData, and the setter then clears this field.
        /// </summary>
        private RidersData m_RiderToSetAfterLoad;
        private int m_YForConnectedPane;     // save the Y value to sumilndy middle mouse down. it is for connected pane
        /// <summary>
        /// True while this control replays an event that came from another chart. The ZedGraph
        /// mouse handlers return at once while it is set, so replayed input is neither recorded nor
        /// broadcast again.
        /// </summary>
        private bool m_IsSimulatingMouseEvent;
        /// <summary>
        /// True while a real mouse handler runs. The simulation methods return at once while it is
        /// set, so an event this chart raises synchronously can't be replayed back into the same
        /// chart.
        /// </summary>
        private bool m_IsRealMouseEvent;

        /// <summary>
        /// Static reference overwritten by every constructor call, so with several instances it
        /// points at the most recently built one.
        /// </summary>
        public static MutiAisel2 instance=null;
        /// <summary>
        /// Gate used by WaitCommand_9002. At 0 the chart is cleared before drawing and the value
        /// goes to 1. WaitCommand_9000 and WaitCommand_9003 set it back to 0.
        /// </summary>
        public int lockNum = 0;

        /// <summary>
        /// The mouse events pass this chart's pane title and X axis title as the sender's identity,
        /// plus the raw WinForms arguments. Move fires in connected-X mode. Down and up fire only
        /// in connected-X mode with horizontal zoom on and measuring off.
        /// </summary>
        public event MutiAisel2MouseEventHandler ZedGraphMouseMoveEvent;
        public event MutiAisel2MouseEventHandler ZedGraphMouseDownEvent;
        public event MutiAisel2MouseEventHandler ZedGraphMouseUpEvent;
        /// <summary>
        /// ZoomEvent fires after every ZedGraph zoom. ZoomEventForConnectedX fires then only in
        /// connected-X mode, and it also fires when InitConnectedX broadcasts the current range.
        /// </summary>
        public event MutiAisel2ZoomEventHandler ZoomEvent;
        public event MutiAisel2ZoomEventHandler ZoomEventForConnectedX;
        public event MutiAise12SimpleEventHandler SetConnectedXEvent;
        public event SimpleEvent PropertiesEvent;
        public event SimpleEvent ZoomModeChangedEvent;
        public event MarkersDeltaChangedEvent MarkersSetEvent;
        public event SimpleEvent RidersSetEvent;

        /// <summary>
        /// Constructor
        /// </summary>
        public MutiAisel2()
        {
            // InitializeComponent must run first, because the XAML elements used below, such as
            // windowsFormsHost1 and the labels, are created by it.
            InitializeComponent();
            instance = this;

            m_IsLoaded = false;
            m_RiderToSetAfterLoad = null;

            // init and create zedgraph control
            m_ZedGraphControl = new ZedGraphControl();

            // create the ctrl host of a windows form ctrl, so we can put easily the windows form zedgraph ctrl inside a WPF ctrl 
            this.windowsFormsHost1.Child = m_ZedGraphControl;

            // init zedgraph context menu handler
            m_ZedGraphContextMenuHandler = new ZedGraphContextMenuHandler();
            // Menu items reach this control only through these subscriptions. The ZedGraph mouse,
            // zoom and menu-builder hooks are attached later by test() or the other init methods,
            // not here, so the chart ignores the mouse until one of them runs.
            m_ZedGraphContextMenuHandler.ZommModeChangedEvent += ZommModeChangedEventHandler;
            m_ZedGraphContextMenuHandler.MeasureEvent += MeasureEventHandler;
            m_ZedGraphContextMenuHandler.UndoZoomEvent += UndoZoomEventHandler;
            m_ZedGraphContextMenuHandler.ResetGraphEvent += ResetGraphEventHandler;
            m_ZedGraphContextMenuHandler.ConnectedXEvent += ConnectedXEventHandler;
            m_ZedGraphContextMenuHandler.SeeAllEvent += SeeAllEventHandler;
            m_ZedGraphContextMenuHandler.PropertiesEvent += PropertiesEventHandler;
            m_ZedGraphContextMenuHandler.SetMarkerEvent += SetMarkerEventHandler;
            m_ZedGraphContextMenuHandler.ZoomToMerkersEvent += ZoomToMerkersEventHandler;
            m_ZedGraphContextMenuHandler.ResetMarkersPositionEvent += ResetMarkersPositionEventHandler;
            m_ZedGraphContextMenuHandler.SetRidersEvent += SetRidersEventHandler;
            m_ZedGraphContextMenuHandler.CopyChartImageEvent += CopyChartImageEventHandler;
            m_ZedGraphContextMenuHandler.CopyAllChartsImageEvent += CopyAllChartsImageEventHandler;
            m_ZedGraphContextMenuHandler.ResetRidersPositionEvent += ResetRidersPositionEventHandler;

            m_MouseEventsList = null;
            m_MouseEventsTypeList = null;
            m_IsSimulatingMouseEvent = false;
            m_IsRealMouseEvent = false;
            // Polling thread. Once per second it checks Parameter.MutiOsciOrder[1] and, when that
            // is true, redraws on the UI thread: with curveOne_4 when Parameter.isTHC is set,
            // otherwise with ChartCreate. The loop has no exit, and IsBackground lets the process
            // end without waiting for it. WaitCommand_10001 sets the flag back to false, which
            // stops the redraws.
            new Thread(new ThreadStart(() =>
            {
                while (true)
                {
                    if (Parameter.MutiOsciOrder[1] == true)
                    {
                        if (!Parameter.isTHC)
                        {
                            // Dispatcher.Invoke blocks this thread until the redraw finishes on
                            // the UI thread. ZedGraph and WPF elements may only be touched from
                            // that thread.
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                ChartCreate();
                            }));
                        }
                        else
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                curveOne_4();
                            }));
                        }
                    }
                    // The sleep runs whether or not a redraw happened. Redraws therefore start at
                    // most about once per 1000 ms plus the time the redraw itself takes.
                    Thread.Sleep(1000);
                }
            })) { IsBackground = true }.Start();

        }

        #region Event Handlers
        /// <summary>
        /// Occurs when the user control is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // test() styles the pane, attaches the ZedGraph handlers and sets m_IsLoaded. Mouse
            // input therefore does nothing before Loaded, unless another init method ran earlier.
            test();
        }

        /// <summary>
        /// Adds one line to the graph control
        /// </summary>
        /// <param name="xPointsList"></param>
        /// <param name="pointsList"></param>
        /// <param name="lineColor"></param>
        /// <param name="lineName"></param>
        /// <param name="lineStyle"></param>
        /// <param name="isX2Axis"></param>
        /// <param name="x2PointsList"></param>
        public void AddLine(System.Collections.Generic.List<double> xPointsList, System.Collections.Generic.List<double> pointsList, System.Drawing.Color lineColor, string lineName, System.Drawing.Drawing2D.DashStyle lineStyle = System.Drawing.Drawing2D.DashStyle.Solid, bool isX2Axis = false, System.Collections.Generic.List<double> x2PointsList = null)
        {
            // When x2PointsList is given, it replaces xPointsList as the X values. pointsList
            // always supplies the Y values, and each array is copied with ToArray.
            PointPairList pointPairList = null;
            if (x2PointsList == null)
            {
                pointPairList = new PointPairList(xPointsList.ToArray(), pointsList.ToArray());
            }
            else
            {
                pointPairList = new PointPairList(x2PointsList.ToArray(), pointsList.ToArray());
            }
            // The passed name is overwritten with an empty string, so the new curve never shows a
            // legend label.
            lineName = "";
            LineItem lineItem = new LineItem(lineName, pointPairList, lineColor, ZedGraph.SymbolType.None);
            lineItem.Line.Style = lineStyle;

            m_ZedGraphControl.GraphPane.CurveList.Add(lineItem);
            // The marker must recompute its delta and its curve cross values, because a new curve
            // changes what the marker lines intersect.
            if (m_Marker != null)
            {
                m_Marker.UpdateDeltaChanged();
            }

            // The chart rescales to the data only while the zoom stack holds fewer than two saved
            // states. A chart the user has zoomed into twice or more keeps its view when lines are
            // added.
            if (m_ZedGraphControl.GraphPane.ZoomStack.Count < 2)
            {
                m_ZedGraphControl.RestoreScale(m_ZedGraphControl.GraphPane, false);
            }
        }

        public void SetChartTitle(string title)
        {
            m_ZedGraphControl.GraphPane.Title.Text = title;
        }

        public void SetChartColor(System.Drawing.Color chartColor)
        {
            // Using the same color at both ends with angle 0 gives a solid fill rather than a
            // gradient.
            m_ZedGraphControl.GraphPane.Chart.Fill = new Fill(chartColor, chartColor, 0f);
        }

        public void SetGridLinesColor(System.Drawing.Color linesColor)
        {
            // Only major grid lines are recolored; minor grids keep their colors.
            m_ZedGraphControl.GraphPane.XAxis.MajorGrid.Color = linesColor;
            m_ZedGraphControl.GraphPane.YAxis.MajorGrid.Color = linesColor;
        }

        public void IsHorizontalLinesVisible(bool isVisible)
        {
            // Horizontal grid lines belong to the Y axis, so this setting uses YAxis, while
            // IsVerticalLinesVisible uses XAxis.
            m_ZedGraphControl.GraphPane.YAxis.MajorGrid.IsVisible = isVisible;
        }

        public void IsVerticalLinesVisible(bool isVisible)
        {
            m_ZedGraphControl.GraphPane.XAxis.MajorGrid.IsVisible = isVisible;
        }

        public void IsXAxisLogarithmic(bool isLogarithmic)
        {
            if (isLogarithmic)
            {
                m_ZedGraphControl.GraphPane.XAxis.Type = AxisType.Log;
            }
            else
            {
                m_ZedGraphControl.GraphPane.XAxis.Type = AxisType.Linear;
            }
            // AxisChange recomputes the scale and tick steps, so the new axis type takes effect on
            // the next paint.
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// Clears all the lines from the graph
        /// </summary>
        public void Clear()
        {
            // Each curve's points are emptied before the list itself is cleared. The cast assumes
            // every curve uses a PointPairList; any other IPointList type throws
            // InvalidCastException here.
            foreach (CurveItem lineItem in m_ZedGraphControl.GraphPane.CurveList)
            {
                ((PointPairList)lineItem.Points).Clear();
            }
            m_ZedGraphControl.GraphPane.CurveList.Clear();

            // Forces a full collection and waits for pending finalizers, so this call blocks until
            // both finish.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            m_ZedGraphControl.Invalidate();
        }

        public void SetZoomType(string zoomType)
        {
            // Goes through the same handler as the context menu, so the label, menu state and
            // ZoomModeChangedEvent stay in step. A string other than "XY", "X" or "Y" leaves the
            // zoom flags unchanged.
            ZommModeChangedEventHandler(m_ZedGraphControl, new FenreRelSimpleEventArgs(zoomType));
        }

        public void SetMarker(GraphMarkersType selectedMarker)
        {
            // The old marker and the legend's per-curve marker values are cleared before the new
            // type is checked. Choosing None therefore leaves no marker at all.
            if (m_Marker != null)
            {
                m_Marker.Clear();
                m_Marker = null;
                m_ZedGraphControl.GraphPane.Legend.CurvsPositionForMarkers = null;
                m_ZedGraphControl.Invalidate();
            }

            LABEL_MarkerData.Visibility = System.Windows.Visibility.Hidden;
            LABEL_XYDelta.Visibility = System.Windows.Visibility.Visible;

            // Only enum values from Vetical through Horizontal, by numeric order, create a marker.
            // Any value outside that range, such as None, stops after the cleanup above, with the
            // delta label showing.
            if ((int)selectedMarker >= (int)GraphMarkersType.Vetical && (int)selectedMarker <= (int)GraphMarkersType.Horizontal)
            {
                m_Marker = new Markers(m_ZedGraphControl.GraphPane, selectedMarker);
                m_Marker.MarkersDeltaChanged += MarkersDeltaChangedHandler;
                // UpdateDeltaChanged runs right away, so LABEL_MarkerData is filled through
                // MarkersDeltaChangedHandler before the user drags anything.
                m_Marker.UpdateDeltaChanged();

                LABEL_MarkerData.Visibility = System.Windows.Visibility.Visible;
                LABEL_XYDelta.Visibility = System.Windows.Visibility.Hidden;
            }

            m_ZedGraphControl.Invalidate();

            // Raised with null arguments here. Listeners that need positions must read
            // GraphMarkerData.
            if (MarkersSetEvent != null)
            {
                MarkersSetEvent(this, null);
            }
        }

        public void SetRiders(GraphRidersType selectedRiders)
        {
            // The requested type is stored before creation, so GraphRidersData reports it even if
            // the constructor below throws.
            m_GraphRidersType = selectedRiders;
            if (m_Riders != null)
            {
                m_Riders.Clear();
                m_Riders = null;
            }

            // As in SetMarker, only values from Sync through Independ, by enum order, create
            // riders. Any other value leaves m_Riders null.
            if ((int)selectedRiders >= (int)GraphRidersType.Sync && (int)selectedRiders <= (int)GraphRidersType.Independ)
            {
                try
                {
                    // Riders need all curves to share their X values. When they don't, the
                    // constructor throws Riders_XForAllCurvesNotFound_Exception, the menu's rider
                    // type is reset to None and a message box is shown.
                    m_Riders = new ZedGraph.Riders(m_ZedGraphControl.GraphPane, m_GraphRidersType);
                }
                catch (Riders_XForAllCurvesNotFound_Exception)
                {
                    m_ZedGraphContextMenuHandler.RidersType = GraphRidersType.None;
                    System.Windows.Forms.MessageBox.Show("游标需要所有坐标取值相同", "Tips");
                    m_Riders = null;
                }
            }

            m_ZedGraphControl.Invalidate();
        }

        /// <summary>
        /// Set the zoom to the graph
        /// </summary>
        /// <param name="rect"></param>
        public void SetZoom(System.Drawing.RectangleF rect)
        {
            // Nothing changes when the rectangle already matches the current scales. The rectangle
            // follows GetZoom's layout: Left and Right give the X range, and Top and Bottom give
            // the Y minimum and maximum.
            if (rect.Left == m_ZedGraphControl.GraphPane.XAxis.Scale.Min && rect.Top == m_ZedGraphControl.GraphPane.YAxis.Scale.Min && rect.Right == m_ZedGraphControl.GraphPane.XAxis.Scale.Max && rect.Bottom == m_ZedGraphControl.GraphPane.YAxis.Scale.Max)
            {
                return;
            }

            // Turning off MinAuto and MaxAuto keeps a later AxisChange from replacing the manual
            // range. No AxisChange or repaint happens here, so the range appears on the next
            // redraw.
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
        /// Get the zoom for the grapg
        /// </summary>
        /// <returns></returns>
        public System.Drawing.RectangleF GetZoom()
        {
            // Packs the scales as (XMin, YMin, width, height). For X 0..10 and Y -2..3 this gives
            // RectangleF(0, -2, 10, 5), whose Right is 10 and Bottom is 3, so SetZoom reads it
            // back unchanged.
            return new System.Drawing.RectangleF((float)m_ZedGraphControl.GraphPane.XAxis.Scale.Min, (float)m_ZedGraphControl.GraphPane.YAxis.Scale.Min, (float)(m_ZedGraphControl.GraphPane.XAxis.Scale.Max - m_ZedGraphControl.GraphPane.XAxis.Scale.Min), (float)(m_ZedGraphControl.GraphPane.YAxis.Scale.Max - m_ZedGraphControl.GraphPane.YAxis.Scale.Min));
        }

        public void SetConncetedX(bool isConnectedX)
        {
            // InitConnectedX tells other charts about the change and broadcasts this chart's
            // range. SetConntedXEventHandler changes the flag without notifying anyone.
            m_ZedGraphControl.IsConnectedX = isConnectedX;
            InitConnectedX();
        }

        public void IsPropertiesEnabled(bool isPropertiesEnabled)
        {
            m_ZedGraphContextMenuHandler.IsPropertiesEnabled = isPropertiesEnabled;
        }

        public CurveList GetAllCurves()
        {
            // Returns the pane's own list rather than a copy, so adding or removing items through
            // it changes the chart directly.
            return m_ZedGraphControl.GraphPane.CurveList;
        }

        #endregion

        #region ZedGraph Event Handlers

        /// <summary>
        /// Wheel input is only recorded, and only outside connected-X mode. It is never forwarded
        /// to other charts.
        /// </summary>
        protected void zedGraphControl1_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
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
                    m_MouseEventsList = new List<System.Windows.Forms.MouseEventArgs>();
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

        private bool zedGraphControl1_MouseUpEvent(ZedGraphControl sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Cleared before the simulation check, so the drag delta text disappears on any
            // release, real or replayed.
            LABEL_XYDelta.Content = "";
            if (m_IsSimulatingMouseEvent)
            {
                return true;
            }
            m_IsRealMouseEvent = true;
            // The marker label comes back on release. A marker that consumes the event ends the
            // handler, so riders and other charts never see it.
            if (m_Marker != null)
            {
                LABEL_MarkerData.Visibility = System.Windows.Visibility.Visible;
                LABEL_XYDelta.Visibility = System.Windows.Visibility.Hidden;
                if (m_Marker.Marker_MouseUpEvent(sender, e))
                {
                    return true;
                }
            }

            // Riders get the release only when no marker claimed it.
            if (m_Riders != null)
            {
                if (m_Riders.Marker_MouseUpEvent(sender, e))
                {
                    return true;
                }
            }

            // In connected-X mode with horizontal zoom on and measuring off, the release is
            // broadcast so other charts finish the same drag. Otherwise it is recorded locally.
            if (m_ZedGraphControl.IsConnectedX && m_ZedGraphControl.IsEnableHZoom && !m_ZedGraphControl.IsMeasuring)
            {
                if (this.ZedGraphMouseUpEvent != null)
                {
                    this.ZedGraphMouseUpEvent(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, e);
                }
            }
            else
            {
                if (m_MouseEventsList == null)
                {
                    m_MouseEventsList = new System.Collections.Generic.List<System.Windows.Forms.MouseEventArgs>();
                }
                if (m_MouseEventsTypeList == null)
                {
                    m_MouseEventsTypeList = new System.Collections.Generic.List<string>();
                }
                m_MouseEventsList.Add(e);
                m_MouseEventsTypeList.Add("Up");
            }

            m_IsRealMouseEvent = false;

            return false;   // false - means to update graph inside ZedGraph component
        }

        private bool zedGraphControl1_MouseDownEvent(ZedGraphControl sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_IsSimulatingMouseEvent)
            {
                return true;
            }
            // Marks a real event, so a replay triggered synchronously by this chart's own
            // broadcast is refused until the handler ends.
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

            // The press is broadcast under the same conditions as the release, so other charts
            // start a replayed drag only when this chart will also broadcast its end.
            if (m_ZedGraphControl.IsConnectedX && m_ZedGraphControl.IsEnableHZoom && !m_ZedGraphControl.IsMeasuring)
            {
                if (this.ZedGraphMouseDownEvent != null)
                {
                    this.ZedGraphMouseDownEvent(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, e);
                }
            }
            else
            {
                if (m_MouseEventsList == null)
                {
                    m_MouseEventsList = new System.Collections.Generic.List<System.Windows.Forms.MouseEventArgs>();
                }
                if (m_MouseEventsTypeList == null)
                {
                    m_MouseEventsTypeList = new System.Collections.Generic.List<string>();
                }
                m_MouseEventsList.Add(e);
                m_MouseEventsTypeList.Add("Down");
            }

            m_IsRealMouseEvent = false;

            return false;   // false - means to update graph inside ZedGraph component
        }

        private bool zedGraphControl1_MouseMoveEvent(ZedGraphControl sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_IsSimulatingMouseEvent)
            {
                return true;
            }
            m_IsRealMouseEvent = true;

            // ZedGraph.Markers ....
            bool isOverMarker = false;
            // The marker reports through isOverMarker whether the pointer is on it. The resize
            // cursor follows its direction: east-west for vertical markers, north-south for
            // horizontal ones.
            if (m_Marker != null)
            {
                bool isRefresh = m_Marker.Marker_MouseMoveEvent(sender, e, ref isOverMarker);
                if (m_Marker.MarkersType == GraphMarkersType.Vetical)
                {
                    m_ZedGraphControl.IsSizeWECursor = isOverMarker;
                }
                else if (m_Marker.MarkersType == GraphMarkersType.Horizontal)
                {
                    m_ZedGraphControl.IsSizeNSCursor = isOverMarker;
                }

                if (isRefresh)
                {
                    m_ZedGraphControl.Invalidate();
                }
            }

            // ZedGraph.Riders ....
            if (m_Riders != null)
            {
                bool isOverRider = false;
                bool isRefresh = m_Riders.Marker_MouseMoveEvent(sender, e, ref isOverRider);
                // Riders then overwrite the east-west flag: it is on when the pointer is over a
                // rider or over any marker. With a horizontal marker and riders, both cursor flags
                // can end up set.
                if (!isOverMarker && !isOverRider)
                {
                    m_ZedGraphControl.IsSizeWECursor = false;
                }
                else
                {
                    m_ZedGraphControl.IsSizeWECursor = true;
                }

                if (isRefresh)
                {
                    m_ZedGraphControl.Invalidate();

                    // Rider positions changed during the drag, so RidersSetEvent lets listeners
                    // read the new GraphRidersData.
                    if (RidersSetEvent != null)
                    {
                        RidersSetEvent(this, new FenreRelSimpleEventArgs());
                    }
                }
            }

            // notify the other opened charts in the program about  MouseMove Event
            if (m_ZedGraphControl.IsConnectedX && ZedGraphMouseMoveEvent != null)
            {
                // Unlike press and release, the move is broadcast even after a marker or rider
                // handled it, and it doesn't depend on the zoom mode or measuring.
                ZedGraphMouseMoveEvent(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, e);
            }

            // display the xy mouse location, update the xy mouse delta
            PointF mousePt = new PointF(e.X, e.Y);
            // FindChartRect returns null when the pointer lies outside every chart area, and then
            // both labels are emptied.
            GraphPane pane = sender.MasterPane.FindChartRect(mousePt);
            if (pane != null)
            {
                // convert the mouse location point to project coordianates
                double x, y;
                // ReverseTransform turns pixel coordinates into axis values. With format E05, a
                // value of 0.0123 shows as 1.23000E-002.
                pane.ReverseTransform(mousePt, out x, out y);

                // display the main point location (x, y)
                LABEL_XYLocation.Content = "(" + x.ToString("E05") + ", " + y.ToString("E05") + ")";

                // display the mouse delta (DX, DY)
                // DY will be with sign if we move up the mouse DY will be negative, the value in the bar plot
                // for example from 0.1 to -0.2 => DY=-0.3
                if (m_ZedGraphControl.GetDragRectDelta(out x, out y))
                {
                    // x and y are reused for the drag delta, so the location text above must be
                    // built before this call. GetDragRectDelta is true only while a drag rectangle
                    // exists, and then the delta label replaces the marker label.
                    LABEL_MarkerData.Visibility = System.Windows.Visibility.Hidden;
                    LABEL_XYDelta.Visibility = System.Windows.Visibility.Visible;
                    LABEL_XYDelta.Content = "(DX=" + x.ToString("E05") + ", DY=" + y.ToString("E05") + ")";
                }
            }
            else
            {
                LABEL_XYLocation.Content = string.Empty;
                LABEL_XYDelta.Content = string.Empty;
            }

            m_IsRealMouseEvent = false;

            return false;   // false - means to update graph inside ZedGraph component
        }

        /// <summary>
        /// Replays a release from another chart. The zoom type is then restored from the label
        /// text: "Zoom XY" minus the "Zoom " prefix gives "XY", which undoes the X-only zoom forced
        /// by MouseDownEventSimulation.
        /// </summary>
        public void MouseUpEventSimulation(System.Windows.Forms.MouseEventArgs e)
        {
            if (m_IsRealMouseEvent)
            {
                return;
            }

            m_IsSimulatingMouseEvent = true;
            m_ZedGraphControl.MouseUpEventSimulation(m_ZedGraphControl, e);

            // simulate the zoom changed event
            string zoomType = ((string)LABEL_ZoomType.Content).Substring("Zoom ".Length);
            ZommModeChangedEventHandler(this, new FenreRelSimpleEventArgs(zoomType));

            m_IsSimulatingMouseEvent = false;
        }

        public void MouseDownEventSimulation(System.Windows.Forms.MouseEventArgs e)
        {
            // Unlike the move and release replays, the press replay also refuses to run while
            // another simulation is active, so one replayed drag can't start inside another.
            if (m_IsRealMouseEvent || m_IsSimulatingMouseEvent)
            {
                return;
            }

            m_IsSimulatingMouseEvent = true;
            if (e.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                // A middle-button press starts a pan. Its Y is stored so every replayed move keeps
                // that Y, which keeps the pan horizontal.
                m_YForConnectedPane = e.Y;
            }
            // A replayed drag always zooms horizontally only, since linked charts share just their
            // X range. MouseUpEventSimulation restores the user's own mode from the label.
            m_ZedGraphControl.IsEnableHZoom = true;
            m_ZedGraphControl.IsEnableVZoom = false;
            m_ZedGraphControl.MouseDownEventSimulation(m_ZedGraphControl, e);
            m_IsSimulatingMouseEvent = false;
        }

        public void MouseMoveEventSimulation(System.Windows.Forms.MouseEventArgs e)
        {
            if (m_IsRealMouseEvent)
            {
                return;
            }

            m_IsSimulatingMouseEvent = true;

            if (e.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                // MouseEventArgs can't be changed, so a copy is built with the stored Y. After a
                // press at Y=120, every replayed middle-button move uses Y=120.
                e = new System.Windows.Forms.MouseEventArgs(e.Button, e.Clicks, e.X, m_YForConnectedPane, e.Delta);
            }
            m_ZedGraphControl.MouseMoveEventSimulation(m_ZedGraphControl, e);

            m_IsSimulatingMouseEvent = false;
        }
        /// <summary>
        /// Set zoom to the linear graph, based on the zoomRect, by simulation zoom events
        /// </summary>
        /// <param name="zoomRect"></param>
        public void ZoomSimulation(System.Drawing.RectangleF zoomRect)
        {
            // Copies only the X range from another chart's rectangle, and only in connected-X
            // mode. The Y axis range and its auto flags are left as they are.
            if (m_IsRealMouseEvent)
            {
                return;
            }

            // if the graph is not connected to X other all open graphs, get out
            if (!m_ZedGraphControl.IsConnectedX)
            {
                return;
            }

            m_ZedGraphControl.GraphPane.XAxis.Scale.MaxAuto = false;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MinAuto = false;
            m_ZedGraphControl.GraphPane.XAxis.Scale.Min = zoomRect.Left;
            m_ZedGraphControl.GraphPane.XAxis.Scale.Max = zoomRect.Right;

            // Unlike SetZoom, this recomputes the axis and repaints at once with Refresh.
            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Refresh();
        }
        /// <summary>
        /// context menu as part of the control
        /// </summary>
        /// <param name="control"></param>
        /// <param name="menuStrip"></param>
        /// <param name="mousePt"></param>
        /// <param name="objState"></param>
        private void MyContextMenuBuilder(ZedGraphControl control, System.Windows.Forms.ContextMenuStrip menuStrip, System.Drawing.Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {
            // Menu contents are built entirely by the handler from the control's current state;
            // the click position and object state are not used.
            m_ZedGraphContextMenuHandler.BuildContextMenu(m_ZedGraphControl, menuStrip);
        }

        #endregion

        #region ContextMenu Event Handlers

        private void ZommModeChangedEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // Each mode sets both ZedGraph zoom flags, the label text and the menu state.
            // MouseUpEventSimulation and ZoomToMerkersEventHandler parse the label text back, so
            // its "Zoom " prefix must stay.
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

            // Raised for every message, including unknown ones that changed nothing.
            if(ZoomModeChangedEvent != null)
            {
                ZoomModeChangedEvent(this, e);
            }
        }

        private void MeasureEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // Toggles measuring. While it is on, connected-X presses and releases are recorded
            // locally instead of being broadcast.
            m_ZedGraphControl.IsMeasuring = !m_ZedGraphControl.IsMeasuring;
        }

        private void ConnectedXEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // Toggles linking, then announces the new state and the current range through
            // InitConnectedX.
            m_ZedGraphControl.IsConnectedX = !m_ZedGraphControl.IsConnectedX;
            InitConnectedX();
        }

        private void UndoZoomEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            GraphPane pane = m_ZedGraphControl.GraphPane;
            if (pane != null)
            {
                m_ZedGraphControl.ZoomOut(pane);
            }
        }

        private void ResetGraphEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // RestoreScale runs both before and after ZoomOutAll, so the final view is always the
            // auto-scaled full data range. The marker is redrawn in between because its screen
            // position depends on the scales.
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

        private void SeeAllEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            if (e.Message == "X")
            {
                // Uses only the first curve: the X values of its first and last points become the
                // X range, which assumes the points are sorted by X. With no curves or no points,
                // nothing changes.
                if (m_ZedGraphControl.GraphPane.CurveList.Count == 0 || m_ZedGraphControl.GraphPane.CurveList[0].Points.Count == 0)
                    return;
                m_ZedGraphControl.GraphPane.XAxis.Scale.MaxAuto = false;
                m_ZedGraphControl.GraphPane.XAxis.Scale.MinAuto = false;
                var curve = m_ZedGraphControl.GraphPane.CurveList[0] as LineItem;
                var pointPairs = curve.Points as PointPairList;
                m_ZedGraphControl.GraphPane.XAxis.Scale.Min = pointPairs[0].X;
                m_ZedGraphControl.GraphPane.XAxis.Scale.Max = pointPairs[pointPairs.Count - 1].X;

                m_ZedGraphControl.AxisChange();
                m_ZedGraphControl.Refresh();
            }
            else if (e.Message == "Y")
            {
                m_ZedGraphControl.GraphPane.YAxis.Scale.MaxAuto = false;
                m_ZedGraphControl.GraphPane.YAxis.Scale.MinAuto = false;

                // Min and max start at 0, so the range always includes zero: curves with Y values
                // between 5 and 20 give an axis from 0 to 20. Empty curves are skipped.
                double maxValue = 0;
                double minValue = 0;
                foreach (var curve in m_ZedGraphControl.GraphPane.CurveList)
                {
                    var arrays = (curve.Points as PointPairList).Select(pointPair => pointPair.Y).ToList();
                    if (arrays.Count == 0) continue;
                    if (arrays.Min() <= minValue)
                    {
                        minValue = arrays.Min();
                    }

                    if (arrays.Max() >= maxValue)
                    {
                        maxValue = arrays.Max();
                    }
                }

                // When the range is empty, for example when all values are 0 or there are no
                // curves, the method returns. The auto flags were already turned off above, so the
                // Y axis stays fixed at its last range.
                if (maxValue == minValue)
                {
                    return;
                }

                m_ZedGraphControl.GraphPane.YAxis.Scale.Min = minValue;
                m_ZedGraphControl.GraphPane.YAxis.Scale.Max = maxValue;

                m_ZedGraphControl.AxisChange();
                m_ZedGraphControl.Refresh();
            }
        }

        private void PropertiesEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            if(PropertiesEvent != null)
            {
                // A new, empty args object is passed; the menu's own arguments are not forwarded.
                PropertiesEvent(this, new FenreRelSimpleEventArgs());
            }
        }

        private void SetMarkerEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            GraphMarkersType selectedMarker;
            // The TryParse result is ignored. A failed parse leaves the enum's default value 0,
            // and SetMarker creates a marker for it only if 0 falls within its
            // Vetical-to-Horizontal range.
            Enum.TryParse(e.Message, out selectedMarker);
            SetMarker(selectedMarker);
            m_ZedGraphControl.Invalidate();
        }

        private void ResetMarkersPositionEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            m_Marker.ResetPosition();
            m_ZedGraphControl.Invalidate();
        }

        private void ResetRidersPositionEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // Every rider goes to the middle of the visible X range, one position per curve. For X
            // 0..10, each rider is placed at 5.
            double range = m_ZedGraphControl.GraphPane.XAxis.Scale.Max - m_ZedGraphControl.GraphPane.XAxis.Scale.Min;
            double xWorld = m_ZedGraphControl.GraphPane.XAxis.Scale.Min + range / 2;
            List<double> positions = new List<double>();
            foreach (CurveItem curveItem in m_ZedGraphControl.GraphPane.CurveList)
            {
                positions.Add(xWorld);
            }

            m_Riders.RidersPositions = positions;
            m_ZedGraphControl.Invalidate();
        }

        private void ZoomToMerkersEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // The label is saved first, because the mode is switched to X or Y below and then set
            // back from this text, for example "Zoom XY" yields "XY".
            string currentZoon = (string)LABEL_ZoomType.Content;

            // Vertical markers zoom the X axis between their X values; any other type zooms the Y
            // axis between their Y values. The smaller value always becomes Min, so MajorX 7 and
            // MinorX 3 give the range 3 to 7.
            if (m_Marker.MarkersType == GraphMarkersType.Vetical)
            {
                ZommModeChangedEventHandler(this, new FenreRelSimpleEventArgs("X"));
                m_ZedGraphControl.GraphPane.XAxis.Scale.MaxAuto = false;
                m_ZedGraphControl.GraphPane.XAxis.Scale.MinAuto = false;

                if(m_Marker.MajorX < m_Marker.MinorX)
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
            currentZoon = currentZoon.Substring("Zoom ".Length);
            ZommModeChangedEventHandler(this, new FenreRelSimpleEventArgs(currentZoon));
        }

        private void SetRidersEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            GraphRidersType selectedRiders;
            // A failed parse yields the default enum value, and SetRiders creates riders for it
            // only if it lies between Sync and Independ.
            Enum.TryParse(e.Message, out selectedRiders);
            SetRiders(selectedRiders);

            // Raised even when creation failed, so listeners then read the stored type from
            // GraphRidersData without any rider positions.
            if (RidersSetEvent != null)
            {
                RidersSetEvent(this, new FenreRelSimpleEventArgs());
            }
        }

        private void CopyChartImageEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // Puts an image of this pane on the clipboard.
            m_ZedGraphControl.CopyToClip(m_ZedGraphControl.GraphPane);
        }

        private void CopyAllChartsImageEventHandler(object sender, FenreRelSimpleEventArgs e)
        {

        }
        /// <summary>
        /// Sets the connected flag and the indicator without calling InitConnectedX. Unlike
        /// SetConncetedX, it raises neither SetConnectedXEvent nor ZoomEventForConnectedX.
        /// </summary>
        public void SetConntedXEventHandler(bool isConnectedX)
        {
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
        /// <summary>
        /// zedgraph control already raiseses the Zoom Event, Actually with this event we know that the horizontal 
        /// zoom was changed in this current window, and to update and connected opened windows thier horizontal zooms.
        /// for more information, see member intialiazation within the constructor available
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="oldState"></param>
        /// <param name="newState"></param>
        private void ZoomEventHandler(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            // Markers and riders get the old and new zoom states first, so their positions follow
            // the new scales before the range is broadcast.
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

            // Uses the same (XMin, YMin, width, height) layout as GetZoom, which SetZoom and
            // ZoomSimulation on the receiving charts read back.
            System.Drawing.RectangleF zoom = new System.Drawing.RectangleF((float)m_ZedGraphControl.GraphPane.XAxis.Scale.Min, (float)m_ZedGraphControl.GraphPane.YAxis.Scale.Min, (float)(m_ZedGraphControl.GraphPane.XAxis.Scale.Max - m_ZedGraphControl.GraphPane.XAxis.Scale.Min), (float)(m_ZedGraphControl.GraphPane.YAxis.Scale.Max - m_ZedGraphControl.GraphPane.YAxis.Scale.Min));
            if (ZoomEvent != null)
            {
                ZoomEvent(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, zoom);
            }

            if (m_ZedGraphControl.IsConnectedX && ZoomEventForConnectedX != null)
            {
                ZoomEventForConnectedX(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, zoom);
            }
        }

        public void MarkersDeltaChangedHandler(object sender, MarkersDeltaChanged_EventArgs e)
        {
            // Vertical markers show the major marker's X value and the X gap; other types show Y
            // values. With E05, a gap of 2.5 shows as DX=2.50000E+000.
            if (m_Marker.MarkersType == GraphMarkersType.Vetical)
            {
                LABEL_MarkerData.Content = "X=" + e.MajorLocation.X.ToString("E05") + "  DX=" + e.DeltaBetweenMarkers.ToString("E05");
            }
            else
            {
                LABEL_MarkerData.Content = "Y=" + e.MajorLocation.Y.ToString("E05") + "  DY=" + e.DeltaBetweenMarkers.ToString("E05");
            }

            // Each cross value becomes an E05 string for the legend. When the args carry no cross
            // points, the legend list is set to null, which clears the values shown.
            List<string> curvesCrossPoints = null;
            if (e.MajorMarkerCurvsCrossPoints != null)
            {
                curvesCrossPoints = new List<string>();
                foreach (double curvePoint in e.MajorMarkerCurvsCrossPoints)
                {
                    curvesCrossPoints.Add(curvePoint.ToString("E05"));
                }
            }
            m_ZedGraphControl.GraphPane.Legend.CurvsPositionForMarkers = curvesCrossPoints;
            // Unlike SetMarker, this passes the marker's own args on to listeners.
            if (MarkersSetEvent != null)
            {
                MarkersSetEvent(this, e);
            }
        }
        #endregion

        #region User Control Properties
        public string X_AxisTitle
        {
            get
            {
                // The getter reads the WPF label, which only this setter keeps equal to the pane's
                // X axis title.
                return (string)LABEL_XAxisTitle.Content;
            }
            set
            {
                m_ZedGraphControl.GraphPane.XAxis.Title.Text = value;
                LABEL_XAxisTitle.Content = value;
            }
        }
        #endregion

        #region Private methods

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The host fills the control except for the height of LABEL_XYLocation, which leaves
            // room for the status row under the chart.
            windowsFormsHost1.Width = ActualWidth;
            windowsFormsHost1.Height = ActualHeight - LABEL_XYLocation.Height;
            BORDER_Status.Width = ActualWidth;
            BORDER_Bottom.Width = ActualWidth;

            m_ZedGraphControl.Invalidate();
        }

        private void LABEL_XYLocation_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The delta and marker labels share one spot right of the location label. The rest of
            // the code keeps only one of them visible at a time.
            Canvas.SetLeft(LABEL_XYDelta, LABEL_XYLocation.ActualWidth);
            Canvas.SetLeft(LABEL_MarkerData, LABEL_XYLocation.ActualWidth);
        }

        public MarkerData GraphMarkerData
        {
            get
            {
                // With no marker, a default MarkerData is returned. Positions are copied only when
                // the marker's type isn't None.
                MarkerData retData = new MarkerData();
                if (m_Marker == null)
                {
                    return retData;
                }

                retData.MarkersType = m_Marker.MarkersType;
                if (m_Marker.MarkersType != GraphMarkersType.None)
                {
                    retData.MajorX = m_Marker.MajorX;
                    retData.MajorY = m_Marker.MajorY;
                    retData.MinorX = m_Marker.MinorX;
                    retData.MinorY = m_Marker.MinorY;
                }

                return retData;
            }
            set
            {
                // IsSameData compares against the current marker, which may be null. Setting the
                // same data again leaves the marker and its drag state untouched.
                if (value.IsSameData(m_Marker))
                {
                    return;
                }

                // None removes the marker and brings back the delta label. The menu's marker type
                // is updated so its check marks match.
                if (value.MarkersType == GraphMarkersType.None)
                {
                    if (m_Marker != null)
                    {
                        m_Marker.Clear();
                        m_Marker = null;
                        m_ZedGraphControl.Invalidate();
                    }
                    LABEL_MarkerData.Visibility = System.Windows.Visibility.Hidden;
                    LABEL_XYDelta.Visibility = System.Windows.Visibility.Visible;
                    m_ZedGraphContextMenuHandler.MarkersType = value.MarkersType;
                    return;
                }

                if (m_Marker != null)
                {
                    // The old marker is unsubscribed before clearing, so it can no longer write to
                    // the labels after it is replaced.
                    m_Marker.MarkersDeltaChanged -= MarkersDeltaChangedHandler;
                    m_Marker.Clear();
                }
                // The new marker is built at the given positions rather than default ones, and
                // UpdateDeltaChanged then fills the label at once.
                m_Marker = new Markers(m_ZedGraphControl.GraphPane, value.MarkersType, value.MajorX, value.MajorY, value.MinorX, value.MinorY);
                m_Marker.MarkersDeltaChanged += MarkersDeltaChangedHandler;
                m_Marker.UpdateDeltaChanged();
                LABEL_MarkerData.Visibility = System.Windows.Visibility.Visible;
                LABEL_XYDelta.Visibility = System.Windows.Visibility.Hidden;

                m_ZedGraphContextMenuHandler.MarkersType = value.MarkersType;
                m_ZedGraphControl.Invalidate();
            }
        }

        public RidersData GraphRidersData
        {
            get
            {
                RidersData retData = new RidersData();

                // The stored type is returned even when rider creation failed; in that case no
                // positions are set.
                retData.RiderType = m_GraphRidersType;
                if (m_Riders != null)
                {
                    retData.RidersXPosition = m_Riders.RidersPositions;
                }

                return retData;
            }
            set
            {
                // Before an init method sets m_IsLoaded, the value is only stored. Each init
                // method ends by applying it through this same setter.
                if (!m_IsLoaded)
                {
                    m_RiderToSetAfterLoad = value;
                    return;
                }

                this.SetRiders(value.RiderType);
                // Positions and the menu type are applied only when SetRiders succeeded. A failed
                // creation has already reset the menu to None.
                if (m_Riders != null)
                {
                    m_Riders.RidersPositions = value.RidersXPosition;
                    m_ZedGraphContextMenuHandler.RidersType = value.RiderType;
                    m_ZedGraphControl.Invalidate();
                }

                // Cleared in every case, so a later init method doesn't apply the same settings
                // again.
                m_RiderToSetAfterLoad = null;
            }
        }

        /// <summary>
        /// private, initilaize the connect x, so all graphs will be connected or not
        /// </summary>
        private void InitConnectedX()
        {
            // notify that the connected x was changed
            if (SetConnectedXEvent != null)
            {
                // The new state travels as the string "True" or "False". The pane title and X axis
                // title tell listeners which chart sent it.
                SetConnectedXEvent(this.m_ZedGraphControl.GraphPane.Title.Text, this.m_ZedGraphControl.GraphPane.XAxis.Title.Text, new FenreRelSimpleEventArgs(m_ZedGraphControl.IsConnectedX.ToString()));

                // update the horizontal zoom for the current graph (to update the already open graphes)
                System.Drawing.RectangleF zoom = new System.Drawing.RectangleF((float)m_ZedGraphControl.GraphPane.XAxis.Scale.Min, (float)m_ZedGraphControl.GraphPane.YAxis.Scale.Min, (float)(m_ZedGraphControl.GraphPane.XAxis.Scale.Max - m_ZedGraphControl.GraphPane.XAxis.Scale.Min), (float)(m_ZedGraphControl.GraphPane.YAxis.Scale.Max - m_ZedGraphControl.GraphPane.YAxis.Scale.Min));
                // Because this sits inside the subscriber check, the range is broadcast only when
                // SetConnectedXEvent has listeners. It is sent even when linking was just turned
                // off.
                if (ZoomEventForConnectedX != null)
                {
                    ZoomEventForConnectedX(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, zoom);
                }
            }

            // update indicator if only connected
            if (m_ZedGraphControl.IsConnectedX)
            {
                // The "(C)" indicator is updated whether or not anyone listens.
                LABEL_IsConnected.Content = "(C)";
            }
            else
            {
                LABEL_IsConnected.Content = "";
            }
        }

        public string GraphTitle
        {
            get
            {
                return m_ZedGraphControl.GraphPane.Title.Text;
            }
        }
        #endregion

        #region "初始化多Y轴数据"

        public static GraphPane SetNewYAxisStyle(GraphPane myPane, YAxis yAxis)
        {
            // Removing before adding keeps a single subscription however often this runs; removing
            // a handler that isn't attached does nothing. The pane is returned unchanged.
            yAxis.ScaleFormatEvent -= new Axis.ScaleFormatHandler(yAxis_ScaleFormatEvent);
            yAxis.ScaleFormatEvent += new Axis.ScaleFormatHandler(yAxis_ScaleFormatEvent);
            return myPane;
        }

        public static GraphPane SetNewY2AxisStyle(GraphPane myPane, Y2Axis yAxis)
        {
            yAxis.ScaleFormatEvent -= new Axis.ScaleFormatHandler(yAxis_ScaleFormatEvent);
            yAxis.ScaleFormatEvent += new Axis.ScaleFormatHandler(yAxis_ScaleFormatEvent);
            return myPane;
        }

        // 公共的AxisD Format函数
        private static string yAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index)
        {
            // Every axis using this handler shows whole numbers, for example 1234.7 as "1235".
            return val.ToString("F0");
        }

        /// <summary>
        /// 重新初始化图形
        /// </summary>
        public void iniChartAgain()
        {
            // Everything runs on the UI thread through Dispatcher.Invoke, so this can be called
            // from a timer or worker thread. The caller waits until it finishes.
            this.Dispatcher.Invoke(new Action(() =>
            {
                float textSize = 10.0f;

                GraphPane myPane = m_ZedGraphControl.GraphPane;
                myPane.Legend.Position = LegendPos.BottomFlushLeft;
                myPane.Legend.IsShowLegendSymbols = false;
                myPane.Legend.FontSpec.Size = textSize;

                // Switches the X axis to ZedGraph's text-label type. The other init methods never
                // set it back; only IsXAxisLogarithmic changes the type.
                myPane.XAxis.Type = AxisType.Text;
                myPane.XAxis.MinorGrid.IsVisible = true;
                myPane.XAxis.Color = System.Drawing.Color.Black;
                myPane.XAxis.MinorGrid.DashOff = 1.0F;
                myPane.XAxis.MinorGrid.DashOn = 1.0F;
                myPane.XAxis.MinorGrid.PenWidth = 1.0F;
                m_ZedGraphControl.AxisChange();
                m_ZedGraphControl.Invalidate();
                // Each handler is removed before it is added, so repeating an init method never
                // doubles the ZedGraph callbacks. The same block recurs in every init method.
                m_ZedGraphControl.MouseMoveEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
                m_ZedGraphControl.MouseMoveEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
                m_ZedGraphControl.MouseDownEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
                m_ZedGraphControl.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
                m_ZedGraphControl.MouseUpEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
                m_ZedGraphControl.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
                m_ZedGraphControl.ContextMenuBuilder -= new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
                m_ZedGraphControl.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
                m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
                m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
                m_ZedGraphControl.ZoomEvent -= new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
                m_ZedGraphControl.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

                //利用a对象设置主Y刻度  
                m_ZedGraphControl.GraphPane.Title.IsVisible = false;
                m_ZedGraphControl.GraphPane.YAxis.Title.IsVisible = false;
                m_ZedGraphControl.GraphPane.YAxis.Title.Text = "第一条Y轴标题";
                m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.Size = textSize;
                // With the custom format "#,#.######", 1234.5 shows as "1,234.5" and 0.25 as
                // ".25". Mag 0 stops ZedGraph from factoring a power of ten out of the labels.
                m_ZedGraphControl.GraphPane.YAxis.Scale.Format = "#,#.######";
                m_ZedGraphControl.GraphPane.YAxis.Scale.Mag = 0;
                m_ZedGraphControl.GraphPane.YAxis.MajorGrid.IsZeroLine = true;
                // Zero grace makes the auto range end exactly at the data minimum and maximum,
                // with no padding.
                m_ZedGraphControl.GraphPane.YAxis.Scale.MaxGrace = 0;
                m_ZedGraphControl.GraphPane.YAxis.Scale.MinGrace = 0;
                m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Red;
                m_ZedGraphControl.GraphPane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.Red;
                m_ZedGraphControl.GraphPane.YAxis.Color = System.Drawing.Color.Red;
                ////利用a对象设置X刻度  

                m_ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.Size = textSize;
                m_ZedGraphControl.GraphPane.XAxis.Title.IsVisible = true;
                m_ZedGraphControl.GraphPane.XAxis.Title.FontSpec.Size = textSize;
                m_ZedGraphControl.GraphPane.XAxis.Scale.Format = "#,#.######";
                m_ZedGraphControl.GraphPane.XAxis.Scale.Mag = 0;
                m_ZedGraphControl.GraphPane.XAxis.MajorGrid.IsZeroLine = true;
                m_ZedGraphControl.GraphPane.XAxis.Scale.MaxGrace = 0;
                m_ZedGraphControl.GraphPane.XAxis.Scale.MinGrace = 0;

                // Each call appends three more Y2 axes with fixed ranges of ±1000, ±5000 and
                // ±8000, colored orange, blue and black. These are the colors of the second to
                // fourth curves in curveTwo to curveFour. Calling this twice leaves six extra
                // axes.
                Y2Axis yAxis2 = new Y2Axis();
                yAxis2.IsVisible = true;

                myPane.Y2AxisList.Add(yAxis2);
                yAxis2.Scale.FontSpec.FontColor = System.Drawing.Color.Orange;
                yAxis2.Title.FontSpec.FontColor = System.Drawing.Color.Orange;
                yAxis2.Color = System.Drawing.Color.Orange;

                // Tics point outward and are not mirrored on the opposite side, so the tic marks
                // of axes placed side by side don't draw over each other.
                yAxis2.MajorTic.IsInside = false;
                yAxis2.MinorTic.IsInside = false;
                yAxis2.MajorTic.IsOpposite = false;
                yAxis2.MinorTic.IsOpposite = false;

                yAxis2.Scale.Align = AlignP.Inside;
                yAxis2.Scale.Min = -1000;
                yAxis2.Scale.Max = 1000;

                SetNewY2AxisStyle(myPane, yAxis2);

                Y2Axis yAxis3 = new Y2Axis();
                yAxis3.IsVisible = true;
                myPane.Y2AxisList.Add(yAxis3);

                yAxis3.Scale.FontSpec.FontColor = System.Drawing.Color.Blue;
                yAxis3.Title.FontSpec.FontColor = System.Drawing.Color.Blue;
                yAxis3.Color = System.Drawing.Color.Blue;

                yAxis3.MajorTic.IsInside = false;
                yAxis3.MinorTic.IsInside = false;
                yAxis3.MajorTic.IsOpposite = false;
                yAxis3.MinorTic.IsOpposite = false;

                yAxis3.Scale.Align = AlignP.Inside;
                yAxis3.Scale.Min = -5000;
                yAxis3.Scale.Max = 5000;

                SetNewY2AxisStyle(myPane, yAxis3);

                Y2Axis yAxis4 = new Y2Axis();
                yAxis4.IsVisible = true;
                myPane.Y2AxisList.Add(yAxis4);

                yAxis4.Scale.FontSpec.FontColor = System.Drawing.Color.Black;
                yAxis4.Title.FontSpec.FontColor = System.Drawing.Color.Black;
                yAxis4.Color = System.Drawing.Color.Black;

                yAxis4.MajorTic.IsInside = false;
                yAxis4.MinorTic.IsInside = false;
                yAxis4.MajorTic.IsOpposite = false;
                yAxis4.MinorTic.IsOpposite = false;

                yAxis4.Scale.Align = AlignP.Inside;
                yAxis4.Scale.Min = -8000;
                yAxis4.Scale.Max = 8000;

                SetNewY2AxisStyle(myPane, yAxis4);
                m_ZedGraphControl.IsShowCursorValues = false;
                m_ZedGraphControl.GraphPane.IsFontsScaled = false;
                this.Background = System.Windows.Media.Brushes.Transparent;

                // The control is marked loaded only after the pane is configured. Stored rider
                // settings are applied at that point, so riders are built against the finished
                // pane.
                m_IsLoaded = true;

                if (m_RiderToSetAfterLoad != null)
                {
                    this.GraphRidersData = m_RiderToSetAfterLoad;
                }
            }));
        }

        /// <summary>
        /// Init that runs on Loaded. It styles the pane for the single red Y axis, attaches the
        /// ZedGraph handlers, sets m_IsLoaded and applies stored riders; it adds no curves.
        /// </summary>
        public void test()
        {
            float textSize = 10.0f;

            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = textSize;

            m_ZedGraphControl.MouseMoveEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseMoveEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseDownEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseUpEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.ContextMenuBuilder -= new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
            m_ZedGraphControl.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
            m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.ZoomEvent -= new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
            m_ZedGraphControl.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

            //利用a对象设置主Y刻度  
            m_ZedGraphControl.GraphPane.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.YAxis.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.YAxis.Title.Text = "第一条Y轴标题";
            m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.Size = textSize;
            // F0 shows the primary Y labels as whole numbers, while iniChartAgain uses the
            // grouping format "#,#.######".
            m_ZedGraphControl.GraphPane.YAxis.Scale.Format = "F0";
            m_ZedGraphControl.GraphPane.YAxis.Scale.Mag = 0;
            m_ZedGraphControl.GraphPane.YAxis.MajorGrid.IsZeroLine = true;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MaxGrace = 0;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MinGrace = 0;
            m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Red;
            m_ZedGraphControl.GraphPane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.Red;
            m_ZedGraphControl.GraphPane.YAxis.Color = System.Drawing.Color.Red;
            ////利用a对象设置X刻度  

            m_ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.XAxis.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.XAxis.Title.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.XAxis.Scale.Format = "#,#.######";
            m_ZedGraphControl.GraphPane.XAxis.Scale.Mag = 0;
            m_ZedGraphControl.GraphPane.XAxis.MajorGrid.IsZeroLine = true;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MaxGrace = 0;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();

            // Cursor values are turned off here and on again at the end; only the last assignment
            // counts, leaving ZedGraph's cursor-value display on.
            m_ZedGraphControl.IsShowCursorValues = false;
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;
            this.Background = System.Windows.Media.Brushes.Transparent;

            m_IsLoaded = true;

            if (m_RiderToSetAfterLoad != null)
            {
                this.GraphRidersData = m_RiderToSetAfterLoad;
            }

            m_ZedGraphControl.IsShowCursorValues = true;

        }

        /// <summary>
        /// Draws fixed demo data on four axes. The pane isn't cleared first, so each call adds four
        /// more curves and two more axes.
        /// </summary>
        public void test2()
        {
            GraphPane panel = m_ZedGraphControl.GraphPane;
            PointPairList velocityPointsPairList = new PointPairList();
            PointPairList accelerationPointsPairList = new PointPairList();
            PointPairList distancePointsPairList = new PointPairList();
            PointPairList energyPointsPairList = new PointPairList();

            // Generate some data
            for (int x = 0; x < 30; x++)
            {
                // For each whole time t from 0 to 29: velocity is 2t, distance is t, energy is 50
                // times velocity squared, and acceleration is 2. At t=3 that gives 6, 3, 1800 and
                // 2.
                double time = (double)x;
                double velocity = 2 * time;
                double distance = 2 * time / 2;
                double energy = 100 * velocity * velocity / 2;

                accelerationPointsPairList.Add(time, 2);
                velocityPointsPairList.Add(time, velocity);
                energyPointsPairList.Add(time, energy);
                distancePointsPairList.Add(time, distance);
            }

            // Create velocity curve with red color
            panel.AddCurve("Velocity", velocityPointsPairList, System.Drawing.Color.Red, ZedGraph.SymbolType.Diamond).Symbol.Fill = new Fill(System.Drawing.Color.White);

            // Create accelration curve with blue color over Y2 axis
            LineItem includeToY2AccelarationLineItem = panel.AddCurve("Acceleration", accelerationPointsPairList, System.Drawing.Color.Blue, ZedGraph.SymbolType.Circle);
            includeToY2AccelarationLineItem.Symbol.Fill = new Fill(System.Drawing.Color.White);
            // IsY2Axis and YAxisIndex together choose the axis. Acceleration goes on Y2 index 0,
            // distance on Y index 1, and energy on Y2 index 1; the index-1 axes are added further
            // down.
            includeToY2AccelarationLineItem.IsY2Axis = true;

            // Create distance curve with green color using YAxisList[1] = Y axis of index 1 
            LineItem includeToSecondaryYAxis1DistnaceCurve = panel.AddCurve("Distance", distancePointsPairList, System.Drawing.Color.Green, ZedGraph.SymbolType.Square);
            includeToSecondaryYAxis1DistnaceCurve.Symbol.Fill = new Fill(System.Drawing.Color.White);
            includeToSecondaryYAxis1DistnaceCurve.YAxisIndex = 1;

            // Create energy curve with black color over Y2 axis and YAxisList[1] = Y axis of index 1
            LineItem includeToSecondaryYAxis1EnergyCurve = panel.AddCurve("Energy", energyPointsPairList, System.Drawing.Color.Black, ZedGraph.SymbolType.Triangle);
            includeToSecondaryYAxis1EnergyCurve.Symbol.Fill = new Fill(System.Drawing.Color.White);
            includeToSecondaryYAxis1EnergyCurve.IsY2Axis = true;
            includeToSecondaryYAxis1EnergyCurve.YAxisIndex = 1;

            // Show the x axis grid
            panel.XAxis.MajorGrid.IsVisible = true;

            // Make the Y axis scale red
            panel.YAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Red;
            panel.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.Red;
            // turn off the opposite tics so the Y tics don't show up on the Y2 axis
            panel.YAxis.MajorTic.IsOpposite = false;
            panel.YAxis.MinorTic.IsOpposite = false;
            // Don't display the Y zero line
            panel.YAxis.MajorGrid.IsZeroLine = false;
            // Align the Y axis labels so they are flush to the axis
            panel.YAxis.Scale.Align = AlignP.Inside;
            // Manually set the axis range
            panel.YAxis.Scale.Max = 100;

            // Enable the Y2 axis display
            panel.Y2Axis.IsVisible = true;
            // Make the Y2 axis scale blue
            panel.Y2Axis.Scale.FontSpec.FontColor = System.Drawing.Color.Blue;
            panel.Y2Axis.Title.FontSpec.FontColor = System.Drawing.Color.Blue;
            // turn off the opposite tics so the Y2 tics don't show up on the Y axis
            panel.Y2Axis.MajorTic.IsOpposite = false;
            panel.Y2Axis.MinorTic.IsOpposite = false;
            // Display the Y2 axis grid lines
            panel.Y2Axis.MajorGrid.IsVisible = true;
            // Align the Y2 axis labels so they are flush to the axis
            panel.Y2Axis.Scale.Align = AlignP.Inside;
            // Manually set the axis range
            panel.Y2Axis.Scale.Min = 1.5;
            panel.Y2Axis.Scale.Max = 3.0;

            // Create a second Y Axis, place it on the left side, and make it green
            YAxis distanceYAxis = new YAxis();
            panel.YAxisList.Add(distanceYAxis);
            distanceYAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Green;
            distanceYAxis.Title.FontSpec.FontColor = System.Drawing.Color.Green;
            distanceYAxis.Color = System.Drawing.Color.Green;
            distanceYAxis.MajorTic.IsInside = false;
            distanceYAxis.MinorTic.IsInside = false;
            distanceYAxis.MajorTic.IsOpposite = false;
            distanceYAxis.MinorTic.IsOpposite = false;
            distanceYAxis.Scale.Align = AlignP.Inside;

            // Create a third Y Axis and place it on the right side
            Y2Axis yAxis2 = new Y2Axis();
            yAxis2.IsVisible = true;
            panel.Y2AxisList.Add(yAxis2);
            yAxis2.MajorTic.IsInside = false;
            yAxis2.MinorTic.IsInside = false;
            yAxis2.MajorTic.IsOpposite = false;
            yAxis2.MinorTic.IsOpposite = false;
            yAxis2.Scale.Align = AlignP.Inside;
            yAxis2.Scale.Min = 100;

            // Fill the axis background with a gradient
            panel.Chart.Fill = new Fill(System.Drawing.Color.White, System.Drawing.Color.LightGoldenrodYellow, 45.0f);

            // Calculate the Axis Scale Ranges
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// Splits Parameter.chartDataMutiY into two halves and plots them against
        /// Parameter.xAxisListMutiY on Y and Y2. Curves and axes are appended to whatever the pane
        /// already holds.
        /// </summary>
        public void test3()
        {
            GraphPane panel = m_ZedGraphControl.GraphPane;

            // Set the titles and axis labels
            panel.Title.Text = "Demonstration of Multi Y Graph";
            panel.XAxis.Title.Text = "Time, s";
            panel.YAxis.Title.Text = "Velocity, m/s";
            panel.Y2Axis.Title.Text = "Acceleration, m/s2";

            PointPairList values1 = new PointPairList();
            PointPairList values2 = new PointPairList();
            PointPairList distancePointsPairList = new PointPairList();
            PointPairList energyPointsPairList = new PointPairList();

            Parameter.yAxisList1MutiY.Clear();
            Parameter.yAxisList2MutiY.Clear();

            // Integer division puts the extra value of an odd count in the second half: 11 values
            // give indexes 0-4 and 5-10. Points are paired only up to the first half's length, so
            // xAxisListMutiY needs at least that many entries.
            for (int i = 0; i < Parameter.chartDataMutiY.Count / 2; i++)
            {
                Parameter.yAxisList1MutiY.Add(Parameter.chartDataMutiY[i]);
            }

            for (int i = (Parameter.chartDataMutiY.Count / 2); i < Parameter.chartDataMutiY.Count; i++)
            {
                Parameter.yAxisList2MutiY.Add(Parameter.chartDataMutiY[i]);
            }
            // Generate some data
            for (int i = 0; i < Parameter.yAxisList1MutiY.Count; i++)
            {
                values1.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList1MutiY[i]);
                values2.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList2MutiY[i]);
            }

            // Get a reference to the CurveItem that is created when the curve is added
            panel.AddCurve("", values1, System.Drawing.Color.Red, ZedGraph.SymbolType.None).Symbol.Fill = new Fill(System.Drawing.Color.White);
            LineItem curveItem = panel.AddCurve("", values2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);

            // Set the fill color of the symbol, 
            // This overrides the automatic setting in the AddCurve methods
            curveItem.Symbol.Fill = new Fill(System.Drawing.Color.White);
            curveItem.IsY2Axis = true;

            // Create a green curve, accelration exceted energy (Y axis) 
            LineItem curveItem1 = panel.AddCurve("Distance", distancePointsPairList, System.Drawing.Color.Green, ZedGraph.SymbolType.Square);
            curveItem1.Symbol.Fill = new Fill(System.Drawing.Color.White);
            // The distance and energy lists stay empty, so these two curves are assigned axes but
            // draw nothing.
            curveItem1.YAxisIndex = 1;

            // Create black acceleration curve, acceleration vs energy curve (2nd Y axis), and place it on the second Y axis
            LineItem curveItem3 = panel.AddCurve("Energy", energyPointsPairList, System.Drawing.Color.Black, ZedGraph.SymbolType.Triangle);
            curveItem3.Symbol.Fill = new Fill(System.Drawing.Color.White);
            curveItem3.IsY2Axis = true;
            curveItem3.YAxisIndex = 1;


            // Show the x axis grid
            panel.XAxis.MajorGrid.IsVisible = true;

            // Make the Y axis scale red
            panel.YAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Red;
            panel.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.Red;
            // turn off the opposite tics so the Y tics don't show up on the Y2 axis
            panel.YAxis.MajorTic.IsOpposite = false;
            panel.YAxis.MinorTic.IsOpposite = false;
            // Don't display the Y zero line
            panel.YAxis.MajorGrid.IsZeroLine = false;
            // Align the Y axis labels so they are flush to the axis
            panel.YAxis.Scale.Align = AlignP.Inside;
            // Manually set the axis range
            panel.YAxis.Scale.Max = Parameter.yAxisList1MutiY.Max() * 1.1;

            // Enable the Y2 axis display
            panel.Y2Axis.IsVisible = true;
            // Make the Y2 axis scale orange
            panel.Y2Axis.Scale.FontSpec.FontColor = System.Drawing.Color.Orange;
            panel.Y2Axis.Title.FontSpec.FontColor = System.Drawing.Color.Orange;
            // turn off the opposite tics so the Y2 tics don't show up on the Y axis
            panel.Y2Axis.MajorTic.IsOpposite = false;
            panel.Y2Axis.MinorTic.IsOpposite = false;
            // Display the Y2 axis grid lines
            panel.Y2Axis.MajorGrid.IsVisible = true;
            // Align the Y2 axis labels so they are flush to the axis
            panel.Y2Axis.Scale.Align = AlignP.Inside;
            // Manually set the axis range
            panel.Y2Axis.Scale.Max = Parameter.yAxisList2MutiY.Max() * 1.1;

            // Create a second Y Axis, place it on the left side, and make it green
            YAxis distanceYAxis = new YAxis();
            panel.YAxisList.Add(distanceYAxis);
            distanceYAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Green;
            distanceYAxis.Title.FontSpec.FontColor = System.Drawing.Color.Green;
            distanceYAxis.Color = System.Drawing.Color.Green;
            distanceYAxis.MajorTic.IsInside = false;
            distanceYAxis.MinorTic.IsInside = false;
            distanceYAxis.MajorTic.IsOpposite = false;
            distanceYAxis.MinorTic.IsOpposite = false;
            distanceYAxis.Scale.Align = AlignP.Inside;

            // Create a third Y Axis and place it on the right side
            Y2Axis yAxis2 = new Y2Axis();
            yAxis2.IsVisible = true;
            panel.Y2AxisList.Add(yAxis2);
            yAxis2.MajorTic.IsInside = false;
            yAxis2.MinorTic.IsInside = false;
            yAxis2.MajorTic.IsOpposite = false;
            yAxis2.MinorTic.IsOpposite = false;
            yAxis2.Scale.Align = AlignP.Inside;
            yAxis2.Scale.Min = 100;

            // Fill the axis background with a gradient
            panel.Chart.Fill = new Fill(System.Drawing.Color.White, System.Drawing.Color.LightGoldenrodYellow, 45.0f);

            // Calculate the Axis Scale Ranges
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// Replaces all curves with 50 random points, X from 0 to 49 and Y in [0, 1000). It then
        /// applies the same styling and handler hookup as test().
        /// </summary>
        public void iniData()
        {
            float textSize = 10.0f;

            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = textSize;

            myPane.CurveList.Clear();
            Random rand = new Random();
            PointPairList list1 = new PointPairList();
            for (int i = 0; i < 50; i++)
            {
                double x = (double)i;
                double y = rand.NextDouble() * 1000;
                list1.Add(x, y);
            }

            myPane.AddCurve("曲线1", list1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);

            m_ZedGraphControl.MouseMoveEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseMoveEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseDownEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseUpEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.ContextMenuBuilder -= new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
            m_ZedGraphControl.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
            m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.ZoomEvent -= new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
            m_ZedGraphControl.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

            //利用a对象设置主Y刻度  
            m_ZedGraphControl.GraphPane.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.YAxis.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.YAxis.Title.Text = "第一条Y轴标题";
            m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.YAxis.Scale.Format = "F0";
            m_ZedGraphControl.GraphPane.YAxis.Scale.Mag = 0;
            m_ZedGraphControl.GraphPane.YAxis.MajorGrid.IsZeroLine = true;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MaxGrace = 0;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MinGrace = 0;
            m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Red;
            m_ZedGraphControl.GraphPane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.Red;
            m_ZedGraphControl.GraphPane.YAxis.Color = System.Drawing.Color.Red;
            ////利用a对象设置X刻度  

            m_ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.XAxis.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.XAxis.Title.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.XAxis.Scale.Format = "#,#.######";
            m_ZedGraphControl.GraphPane.XAxis.Scale.Mag = 0;
            m_ZedGraphControl.GraphPane.XAxis.MajorGrid.IsZeroLine = true;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MaxGrace = 0;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;
            this.Background = System.Windows.Media.Brushes.Transparent;

            m_IsLoaded = true;

            if (m_RiderToSetAfterLoad != null)
            {
                this.GraphRidersData = m_RiderToSetAfterLoad;
            }

            m_ZedGraphControl.IsShowCursorValues = true;
        }

        /// <summary>
        /// Rebuilds the pane with one red curve from Parameter.xAxisDataNew2 and yAxisDataNew2. The
        /// X list's count bounds the loop, so the Y list must be at least as long.
        /// </summary>
        public void curveOne()
        {
            #region 单线
            float textSize = 10.0f;

            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = textSize;

            myPane.CurveList.Clear();

            PointPairList list1 = new PointPairList();


            for (int i = 0; i < Parameter.xAxisDataNew2.Count; i++)
            {
                double x = (double)Parameter.xAxisDataNew2[i];
                double y = (double)Parameter.yAxisDataNew2[i];
                list1.Add(x, y);
            }

            myPane.AddCurve("", list1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);

            m_ZedGraphControl.MouseMoveEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseMoveEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseDownEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseUpEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.ContextMenuBuilder -= new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
            m_ZedGraphControl.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
            m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.ZoomEvent -= new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
            m_ZedGraphControl.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

            //利用a对象设置主Y刻度  
            m_ZedGraphControl.GraphPane.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.YAxis.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.YAxis.Title.Text = "第一条Y轴标题";
            m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.YAxis.Scale.Format = "F0";
            m_ZedGraphControl.GraphPane.YAxis.Scale.Mag = 0;
            m_ZedGraphControl.GraphPane.YAxis.MajorGrid.IsZeroLine = true;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MaxGrace = 0;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MinGrace = 0;
            m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Red;
            m_ZedGraphControl.GraphPane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.Red;
            m_ZedGraphControl.GraphPane.YAxis.Color = System.Drawing.Color.Red;
            ////利用a对象设置X刻度  

            m_ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.XAxis.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.XAxis.Title.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.XAxis.Scale.Format = "#,#.######";
            m_ZedGraphControl.GraphPane.XAxis.Scale.Mag = 0;
            m_ZedGraphControl.GraphPane.XAxis.MajorGrid.IsZeroLine = true;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MaxGrace = 0;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            // Refresh paints at once instead of waiting for the invalidated area to be painted
            // later.
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;
            this.Background = System.Windows.Media.Brushes.Transparent;

            m_IsLoaded = true;

            if (m_RiderToSetAfterLoad != null)
            {
                this.GraphRidersData = m_RiderToSetAfterLoad;
            }

            m_ZedGraphControl.IsShowCursorValues = true;

            #endregion
        }

        /// <summary>
        /// Same as curveOne, plus a second orange curve from the New3 lists. Each curve's loop runs
        /// over its own X list's count.
        /// </summary>
        public void curveTwo()
        {
            #region 两根
            float textSize = 10.0f;

            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = textSize;

            myPane.CurveList.Clear();

            PointPairList list1 = new PointPairList();
            PointPairList list2 = new PointPairList();

            for (int i = 0; i < Parameter.xAxisDataNew2.Count; i++)
            {
                double x = (double)Parameter.xAxisDataNew2[i];
                double y = (double)Parameter.yAxisDataNew2[i];
                list1.Add(x, y);
            }
            for (int i = 0; i < Parameter.xAxisDataNew3.Count; i++)
            {
                double x = (double)Parameter.xAxisDataNew3[i];
                double y = (double)Parameter.yAxisDataNew3[i];
                list2.Add(x, y);
            }

            myPane.AddCurve("", list1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            myPane.AddCurve("", list2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);

            m_ZedGraphControl.MouseMoveEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseMoveEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseDownEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseUpEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.ContextMenuBuilder -= new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
            m_ZedGraphControl.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
            m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.ZoomEvent -= new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
            m_ZedGraphControl.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

            //利用a对象设置主Y刻度  
            m_ZedGraphControl.GraphPane.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.YAxis.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.YAxis.Title.Text = "第一条Y轴标题";
            m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.YAxis.Scale.Format = "F0";
            m_ZedGraphControl.GraphPane.YAxis.Scale.Mag = 0;
            m_ZedGraphControl.GraphPane.YAxis.MajorGrid.IsZeroLine = true;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MaxGrace = 0;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MinGrace = 0;
            m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Red;
            m_ZedGraphControl.GraphPane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.Red;
            m_ZedGraphControl.GraphPane.YAxis.Color = System.Drawing.Color.Red;
            ////利用a对象设置X刻度  

            m_ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.XAxis.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.XAxis.Title.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.XAxis.Scale.Format = "#,#.######";
            m_ZedGraphControl.GraphPane.XAxis.Scale.Mag = 0;
            m_ZedGraphControl.GraphPane.XAxis.MajorGrid.IsZeroLine = true;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MaxGrace = 0;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;
            this.Background = System.Windows.Media.Brushes.Transparent;

            m_IsLoaded = true;

            if (m_RiderToSetAfterLoad != null)
            {
                this.GraphRidersData = m_RiderToSetAfterLoad;
            }

            m_ZedGraphControl.IsShowCursorValues = true;
            #endregion
        }

        /// <summary>
        /// Three curves from the New2, New3 and New4 lists, in red, orange and blue. All use the
        /// primary Y axis, since no axis index is set.
        /// </summary>
        public void curveThree()
        {
            #region 三根
            float textSize = 10.0f;

            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = textSize;

            myPane.CurveList.Clear();

            PointPairList list1 = new PointPairList();
            PointPairList list2 = new PointPairList();
            PointPairList list3 = new PointPairList();

            for (int i = 0; i < Parameter.xAxisDataNew2.Count; i++)
            {
                double x = (double)Parameter.xAxisDataNew2[i];
                double y = (double)Parameter.yAxisDataNew2[i];
                list1.Add(x, y);
            }
            for (int i = 0; i < Parameter.xAxisDataNew3.Count; i++)
            {
                double x = (double)Parameter.xAxisDataNew3[i];
                double y = (double)Parameter.yAxisDataNew3[i];
                list2.Add(x, y);
            }
            for (int i = 0; i < Parameter.xAxisDataNew4.Count; i++)
            {
                double x = (double)Parameter.xAxisDataNew4[i];
                double y = (double)Parameter.yAxisDataNew4[i];
                list3.Add(x, y);
            }

            myPane.AddCurve("", list1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            myPane.AddCurve("", list2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);
            myPane.AddCurve("", list3, System.Drawing.Color.Blue, ZedGraph.SymbolType.None);

            m_ZedGraphControl.MouseMoveEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseMoveEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseDownEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseUpEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.ContextMenuBuilder -= new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
            m_ZedGraphControl.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
            m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.ZoomEvent -= new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
            m_ZedGraphControl.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

            //利用a对象设置主Y刻度  
            m_ZedGraphControl.GraphPane.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.YAxis.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.YAxis.Title.Text = "第一条Y轴标题";
            m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.YAxis.Scale.Format = "F0";
            m_ZedGraphControl.GraphPane.YAxis.Scale.Mag = 0;
            m_ZedGraphControl.GraphPane.YAxis.MajorGrid.IsZeroLine = true;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MaxGrace = 0;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MinGrace = 0;
            m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Red;
            m_ZedGraphControl.GraphPane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.Red;
            m_ZedGraphControl.GraphPane.YAxis.Color = System.Drawing.Color.Red;
            ////利用a对象设置X刻度  

            m_ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.XAxis.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.XAxis.Title.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.XAxis.Scale.Format = "#,#.######";
            m_ZedGraphControl.GraphPane.XAxis.Scale.Mag = 0;
            m_ZedGraphControl.GraphPane.XAxis.MajorGrid.IsZeroLine = true;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MaxGrace = 0;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;
            this.Background = System.Windows.Media.Brushes.Transparent;

            m_IsLoaded = true;

            if (m_RiderToSetAfterLoad != null)
            {
                this.GraphRidersData = m_RiderToSetAfterLoad;
            }

            m_ZedGraphControl.IsShowCursorValues = true;

            #endregion
        }

        /// <summary>
        /// Four curves from the New2 to New5 lists, in red, orange, blue and black, all drawn
        /// against the primary Y axis.
        /// </summary>
        public void curveFour()
        {
            #region 四根
            float textSize = 10.0f;

            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = textSize;

            myPane.CurveList.Clear();

            PointPairList list1 = new PointPairList();
            PointPairList list2 = new PointPairList();
            PointPairList list3 = new PointPairList();
            PointPairList list4 = new PointPairList();

            for (int i = 0; i < Parameter.xAxisDataNew2.Count; i++)
            {
                double x = (double)Parameter.xAxisDataNew2[i];
                double y = (double)Parameter.yAxisDataNew2[i];
                list1.Add(x, y);
            }
            for (int i = 0; i < Parameter.xAxisDataNew3.Count; i++)
            {
                double x = (double)Parameter.xAxisDataNew3[i];
                double y = (double)Parameter.yAxisDataNew3[i];
                list2.Add(x, y);
            }
            for (int i = 0; i < Parameter.xAxisDataNew4.Count; i++)
            {
                double x = (double)Parameter.xAxisDataNew4[i];
                double y = (double)Parameter.yAxisDataNew4[i];
                list3.Add(x, y);
            }
            for (int i = 0; i < Parameter.xAxisDataNew5.Count; i++)
            {
                double x = (double)Parameter.xAxisDataNew5[i];
                double y = (double)Parameter.yAxisDataNew5[i];
                list4.Add(x, y);
            }

            myPane.AddCurve("", list1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            myPane.AddCurve("", list2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);
            myPane.AddCurve("", list3, System.Drawing.Color.Blue, ZedGraph.SymbolType.None);
            myPane.AddCurve("", list4, System.Drawing.Color.Black, ZedGraph.SymbolType.None);

            m_ZedGraphControl.MouseMoveEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseMoveEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseDownEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseUpEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.ContextMenuBuilder -= new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
            m_ZedGraphControl.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
            m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.ZoomEvent -= new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
            m_ZedGraphControl.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

            //利用a对象设置主Y刻度  
            m_ZedGraphControl.GraphPane.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.YAxis.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.YAxis.Title.Text = "第一条Y轴标题";
            m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.YAxis.Scale.Format = "F0";
            m_ZedGraphControl.GraphPane.YAxis.Scale.Mag = 0;
            m_ZedGraphControl.GraphPane.YAxis.MajorGrid.IsZeroLine = true;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MaxGrace = 0;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MinGrace = 0;
            m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Red;
            m_ZedGraphControl.GraphPane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.Red;
            m_ZedGraphControl.GraphPane.YAxis.Color = System.Drawing.Color.Red;
            ////利用a对象设置X刻度  

            m_ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.XAxis.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.XAxis.Title.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.XAxis.Scale.Format = "#,#.######";
            m_ZedGraphControl.GraphPane.XAxis.Scale.Mag = 0;
            m_ZedGraphControl.GraphPane.XAxis.MajorGrid.IsZeroLine = true;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MaxGrace = 0;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;
            this.Background = System.Windows.Media.Brushes.Transparent;

            m_IsLoaded = true;

            if (m_RiderToSetAfterLoad != null)
            {
                this.GraphRidersData = m_RiderToSetAfterLoad;
            }

            m_ZedGraphControl.IsShowCursorValues = true;

            #endregion
        }

        /// <summary>
        /// Copies all of chartDataMutiY into yAxisList1MutiY and plots it against xAxisListMutiY.
        /// The curve is added without clearing the pane.
        /// </summary>
        public void MutiYAxis1()
        {
            GraphPane panel = m_ZedGraphControl.GraphPane;

            // Generate some data
            PointPairList values1 = new PointPairList();
            Parameter.yAxisList1MutiY.Clear();
            for (int i = 0; i < Parameter.chartDataMutiY.Count; i++)
            {
                Parameter.yAxisList1MutiY.Add(Parameter.chartDataMutiY[i]);
            }
            for (int i = 0; i < Parameter.yAxisList1MutiY.Count; i++)
            {
                values1.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList1MutiY[i]);
            }

            // Get a reference to the CurveItem that is created when the curve is added
            LineItem curveItem = panel.AddCurve("", values1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);

            // Set the fill color of the symbol, 
            // This overrides the automatic setting in the AddCurve methods
            curveItem.Symbol.Fill = new Fill(System.Drawing.Color.White);

            curveItem.Symbol.Fill = new Fill(System.Drawing.Color.White);

            // Show the x axis grid
            panel.XAxis.MajorGrid.IsVisible = true;

            // Gives 10% headroom above the largest value, so 50 becomes 55. Max() throws
            // InvalidOperationException when the list is empty.
            panel.YAxis.Scale.Max = Parameter.yAxisList1MutiY.Max() * 1.1;

            // Fill the axis background with a gradient
            panel.Chart.Fill = new Fill(System.Drawing.Color.White, System.Drawing.Color.LightGoldenrodYellow, 45.0f);

            // Calculate the Axis Scale Ranges
            m_ZedGraphControl.AxisChange();
        }

        public void MutiYAxis2()
        {
            GraphPane panel = m_ZedGraphControl.GraphPane;

            // Generate some data
            PointPairList values1 = new PointPairList();
            PointPairList values2 = new PointPairList();

            Parameter.yAxisList1MutiY.Clear();
            Parameter.yAxisList2MutiY.Clear();

            // Halves: with 8 values, indexes 0-3 go to the Y axis and 4-7 to Y2.
            for (int i = 0; i < Parameter.chartDataMutiY.Count / 2; i++)
            {
                Parameter.yAxisList1MutiY.Add(Parameter.chartDataMutiY[i]);
            }

            for (int i = (Parameter.chartDataMutiY.Count / 2); i < Parameter.chartDataMutiY.Count; i++)
            {
                Parameter.yAxisList2MutiY.Add(Parameter.chartDataMutiY[i]);
            }

            for (int i = 0; i < Parameter.yAxisList1MutiY.Count; i++)
            {
                values1.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList1MutiY[i]);
                values2.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList2MutiY[i]);
            }

            // Get a reference to the CurveItem that is created when the curve is added
            LineItem curveItem = panel.AddCurve("", values1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);

            // Set the fill color of the symbol, 
            // This overrides the automatic setting in the AddCurve methods
            curveItem.Symbol.Fill = new Fill(System.Drawing.Color.White);
            LineItem curveItem2 = panel.AddCurve("", values2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);
            curveItem2.Symbol.Fill = new Fill(System.Drawing.Color.White);
            curveItem2.IsY2Axis = true;
            // YAxisIndex 0 together with IsY2Axis selects the default Y2 axis, whose maximum is
            // set below.
            curveItem2.YAxisIndex = 0;

            panel.YAxis.Scale.Max = Parameter.yAxisList1MutiY.Max() * 1.1;

            panel.Y2Axis.Scale.Max = Parameter.yAxisList2MutiY.Max() * 1.1;


            // Fill the axis background with a gradient
            panel.Chart.Fill = new Fill(System.Drawing.Color.White, System.Drawing.Color.LightGoldenrodYellow, 45.0f);

            // Calculate the Axis Scale Ranges
            m_ZedGraphControl.AxisChange();
        }

        public void MutiYAxis3()
        {
            GraphPane panel = m_ZedGraphControl.GraphPane;

            // Generate some data
            PointPairList values1 = new PointPairList();
            PointPairList values2 = new PointPairList();
            PointPairList values3 = new PointPairList();

            Parameter.yAxisList1MutiY.Clear();
            Parameter.yAxisList2MutiY.Clear();
            Parameter.yAxisList3MutiY.Clear();

            // Three blocks by integer division: 10 values give 0-2, 3-5 and 6-9, with the last
            // block taking the remainder. Points are built only up to the first block's length, so
            // longer blocks lose their extra values.
            for (int i = 0; i < Parameter.chartDataMutiY.Count / 3; i++)
            {
                Parameter.yAxisList1MutiY.Add(Parameter.chartDataMutiY[i]);
            }

            for (int i = Parameter.chartDataMutiY.Count / 3; i < (Parameter.chartDataMutiY.Count / 3) * 2; i++)
            {
                Parameter.yAxisList2MutiY.Add(Parameter.chartDataMutiY[i]);
            }

            for (int i = (Parameter.chartDataMutiY.Count / 3) * 2; i < Parameter.chartDataMutiY.Count; i++)
            {
                Parameter.yAxisList3MutiY.Add(Parameter.chartDataMutiY[i]);
            }
            for (int i = 0; i < Parameter.yAxisList1MutiY.Count; i++)
            {
                values1.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList1MutiY[i]);
                values2.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList2MutiY[i]);
                values3.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList3MutiY[i]);

            }

            // Get a reference to the CurveItem that is created when the curve is added
            LineItem curveItem = panel.AddCurve("", values1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);

            // Set the fill color of the symbol, 
            // This overrides the automatic setting in the AddCurve methods
            curveItem.Symbol.Fill = new Fill(System.Drawing.Color.White);
            LineItem curveItem2 = panel.AddCurve("", values2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);
            curveItem2.Symbol.Fill = new Fill(System.Drawing.Color.White);

            curveItem2.IsY2Axis = true;
            curveItem2.YAxisIndex = 0;

            LineItem curveItem3 = panel.AddCurve("", values3, System.Drawing.Color.Blue, ZedGraph.SymbolType.None);
            curveItem3.Symbol.Fill = new Fill(System.Drawing.Color.White);
            curveItem3.IsY2Axis = true;
            // The third curve uses Y2 index 1, the first Y2 axis added after the default one, such
            // as those iniChartAgain adds.
            curveItem3.YAxisIndex = 1;

            panel.YAxis.Scale.Max = Parameter.yAxisList1MutiY.Max() * 1.1;

            panel.Y2Axis.Scale.Max = Parameter.yAxisList2MutiY.Max() * 1.1;

            // The maximum is set on the axis found through the curve's own index, so it changes
            // the axis this curve is drawn on.
            MutiAisel3.GetY2AxisAt(panel, curveItem3.YAxisIndex).Scale.Max = Parameter.yAxisList3MutiY.Max() * 1.1;

            // Fill the axis background with a gradient
            panel.Chart.Fill = new Fill(System.Drawing.Color.White, System.Drawing.Color.LightGoldenrodYellow, 45.0f);

            // Calculate the Axis Scale Ranges
            m_ZedGraphControl.AxisChange();
        }

        public void MutiYAxis4()
        {
            GraphPane panel = m_ZedGraphControl.GraphPane;

            // Generate some data
            PointPairList values1 = new PointPairList();
            PointPairList values2 = new PointPairList();
            PointPairList values3 = new PointPairList();
            PointPairList values4 = new PointPairList();

            Parameter.yAxisList1MutiY.Clear();
            Parameter.yAxisList2MutiY.Clear();
            Parameter.yAxisList3MutiY.Clear();
            Parameter.yAxisList4MutiY.Clear();

            // Four blocks: 10 values give 0-1, 2-3, 4-5 and 6-9, and plotting stops after two
            // points per curve.
            for (int i = 0; i < Parameter.chartDataMutiY.Count / 4; i++)
            {
                Parameter.yAxisList1MutiY.Add(Parameter.chartDataMutiY[i]);
            }

            for (int i = Parameter.chartDataMutiY.Count / 4; i < (Parameter.chartDataMutiY.Count / 4) * 2; i++)
            {
                Parameter.yAxisList2MutiY.Add(Parameter.chartDataMutiY[i]);
            }

            for (int i = (Parameter.chartDataMutiY.Count / 4) * 2; i < (Parameter.chartDataMutiY.Count / 4) * 3; i++)
            {
                Parameter.yAxisList3MutiY.Add(Parameter.chartDataMutiY[i]);
            }

            for (int i = (Parameter.chartDataMutiY.Count / 4) * 3; i < Parameter.chartDataMutiY.Count; i++)
            {
                Parameter.yAxisList4MutiY.Add(Parameter.chartDataMutiY[i]);
            }

            for (int i = 0; i < Parameter.yAxisList1MutiY.Count; i++)
            {
                values1.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList1MutiY[i]);
                values2.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList2MutiY[i]);
                values3.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList3MutiY[i]);
                values4.Add(Parameter.xAxisListMutiY[i], Parameter.yAxisList4MutiY[i]);


            }

            // Get a reference to the CurveItem that is created when the curve is added
            LineItem curveItem = panel.AddCurve("", values1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);

            // Set the fill color of the symbol, 
            // This overrides the automatic setting in the AddCurve methods
            curveItem.Symbol.Fill = new Fill(System.Drawing.Color.White);
            LineItem curveItem2 = panel.AddCurve("", values2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);
            curveItem2.Symbol.Fill = new Fill(System.Drawing.Color.White);

            curveItem2.IsY2Axis = true;
            curveItem2.YAxisIndex = 0;

            LineItem curveItem3 = panel.AddCurve("", values3, System.Drawing.Color.Blue, ZedGraph.SymbolType.None);
            curveItem3.Symbol.Fill = new Fill(System.Drawing.Color.White);
            curveItem3.IsY2Axis = true;
            curveItem3.YAxisIndex = 1;

            LineItem curveItem4 = panel.AddCurve("", values4, System.Drawing.Color.Black, ZedGraph.SymbolType.None);
            curveItem4.Symbol.Fill = new Fill(System.Drawing.Color.White);
            curveItem4.IsY2Axis = true;
            // The fourth curve uses Y2 index 2, the second Y2 axis added after the default one.
            curveItem4.YAxisIndex = 2;

            panel.YAxis.Scale.Max = Parameter.yAxisList1MutiY.Max() * 1.1;

            panel.Y2Axis.Scale.Max = Parameter.yAxisList2MutiY.Max() * 1.1;

            MutiAisel3.GetY2AxisAt(panel, curveItem3.YAxisIndex).Scale.Max = Parameter.yAxisList3MutiY.Max() * 1.1;

            MutiAisel3.GetY2AxisAt(panel, curveItem4.YAxisIndex).Scale.Max = Parameter.yAxisList4MutiY.Max() * 1.1;

            // Fill the axis background with a gradient
            panel.Chart.Fill = new Fill(System.Drawing.Color.White, System.Drawing.Color.LightGoldenrodYellow, 45.0f);

            // Calculate the Axis Scale Ranges
            m_ZedGraphControl.AxisChange();
        }

        public void reFresh()
        {
            // Recomputes the scales, then repaints at once.
            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();
        }

        public void clearChart()
        {
            GraphPane panel = m_ZedGraphControl.GraphPane;
            panel.CurveList.Clear();
            // GraphObjList holds text and shape overlays. Clearing it along with the curves leaves
            // only the axes.
            panel.GraphObjList.Clear();
            m_ZedGraphControl.Invalidate();
        }

        private void WaitCommand_9000(object sender, ElapsedEventArgs e)
        {
            // Resets the Parameter flags and lockNum, and clears the overlays. As a System.Timers
            // handler it runs on a thread-pool thread, not through the dispatcher.
            Parameter.osciReload = false;
            Parameter.YAxisNum = 0;
            lockNum = 0;

            m_ZedGraphControl.GraphPane.GraphObjList.Clear();


        }

        private void WaitCommand_9001(object sender, ElapsedEventArgs e)
        {
            // Calls MutiYAxis3 directly on the timer's thread, without Dispatcher.Invoke.
            MutiYAxis3();
        }
        private void WaitCommand_9002(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {


                // lockNum makes the clear happen once per cycle. The first call clears and sets it
                // to 1; later calls only redraw until WaitCommand_9003 resets it.
                if (lockNum == 0)
                {
                    clearChart();
                    lockNum++;
                }
                // Parameter.pNameNum from 1 to 4 selects how many curves to draw. Any other value
                // adds no curves.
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

                // Each call creates a new one-shot timer; with AutoReset false it fires
                // WaitCommand_9003 once after 3000 ms. Setting Enabled to true already starts it.
                System.Timers.Timer timerWaitCommand_9003 = new System.Timers.Timer()
                {
                    Interval =3000
                };
                timerWaitCommand_9003.Elapsed += WaitCommand_9003;
                timerWaitCommand_9003.AutoReset = false;
                timerWaitCommand_9003.Enabled = true;
                timerWaitCommand_9003.Start();
            }));
        }

        private void WaitCommand_9003(object sender, ElapsedEventArgs e)
        {
            // Runs 3000 ms after WaitCommand_9002. Resetting lockNum makes the next
            // WaitCommand_9002 clear the chart again.
            Parameter.trigerTest = false;
            lockNum = 0;
        }

        private void WaitCommand_10000(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                ChartCreate();
                // One-shot 5000 ms timer. When it fires, WaitCommand_10001 sets
                // Parameter.MutiOsciOrder[1] to false, which stops the constructor's polling
                // thread from redrawing.
                System.Timers.Timer timerWaitCommand_10001 = new System.Timers.Timer()
                {
                    Interval =5000
                };
                timerWaitCommand_10001.Elapsed += WaitCommand_10001;
                timerWaitCommand_10001.AutoReset = false;
                timerWaitCommand_10001.Enabled = true;
                timerWaitCommand_10001.Start();
            }));
        }

        private void WaitCommand_10001(object sender, ElapsedEventArgs e)
        {
            Parameter.MutiOsciOrder[1] = false;
        }

        /// <summary>
        /// Redraws the pane with one orange curve from Parameter.xAxisDataOrignal and
        /// m_yAxisDataList2, bounded by Parameter.m_Recording2.Count. The polling thread also calls
        /// it each second while MutiOsciOrder[1] is true and isTHC is false.
        /// </summary>
        public void ChartCreate()
        {
            #region 单线
            float textSize = 10.0f;

            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = textSize;

            myPane.CurveList.Clear();

            PointPairList list1 = new PointPairList();


            // Any exception ends the loop and is swallowed, and the points added before it are
            // still drawn. If either list holds 80 values against a count of 100, the curve keeps
            // the first 80 points.
            try
            {
                for (int i = 0; i < Parameter.m_Recording2.Count; i++)
                {
                    double x = (double)Parameter.xAxisDataOrignal[i];
                    double y = (double)Parameter.m_yAxisDataList2[i];
                    list1.Add(x, y);
                }
            }
            catch (Exception)
            {

            }

            // The curve is added even when it is empty, so the pane always ends with exactly one
            // curve.
            myPane.AddCurve("", list1, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);

            m_ZedGraphControl.MouseMoveEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseMoveEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseDownEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseUpEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.ContextMenuBuilder -= new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
            m_ZedGraphControl.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
            m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.ZoomEvent -= new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
            m_ZedGraphControl.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

            //利用a对象设置主Y刻度  
            m_ZedGraphControl.GraphPane.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.YAxis.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.YAxis.Title.Text = "第一条Y轴标题";
            m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.YAxis.Scale.Format = "F0";
            m_ZedGraphControl.GraphPane.YAxis.Scale.Mag = 0;
            m_ZedGraphControl.GraphPane.YAxis.MajorGrid.IsZeroLine = true;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MaxGrace = 0;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MinGrace = 0;
            m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Red;
            m_ZedGraphControl.GraphPane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.Red;
            m_ZedGraphControl.GraphPane.YAxis.Color = System.Drawing.Color.Red;
            ////利用a对象设置X刻度  

            m_ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.XAxis.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.XAxis.Title.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.XAxis.Scale.Format = "#,#.######";
            m_ZedGraphControl.GraphPane.XAxis.Scale.Mag = 0;
            m_ZedGraphControl.GraphPane.XAxis.MajorGrid.IsZeroLine = true;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MaxGrace = 0;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;
            this.Background = System.Windows.Media.Brushes.Transparent;

            m_IsLoaded = true;

            if (m_RiderToSetAfterLoad != null)
            {
                this.GraphRidersData = m_RiderToSetAfterLoad;
            }

            m_ZedGraphControl.IsShowCursorValues = true;

            #endregion
        }

        /// <summary>
        /// Same as ChartCreate, but reads m_Recording5 and m_yAxisDataList4 and draws in black. The
        /// polling thread uses it instead of ChartCreate when Parameter.isTHC is true.
        /// </summary>
        public void curveOne_4()
        {
            #region 单线
            float textSize = 10.0f;

            GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = textSize;

            myPane.CurveList.Clear();

            PointPairList list1 = new PointPairList();


            // Errors are swallowed here too, keeping the points gathered before the failing index.
            try
            {
                for (int i = 0; i < Parameter.m_Recording5.Count; i++)
                {
                    double x = (double)Parameter.xAxisDataOrignal[i];
                    double y = (double)Parameter.m_yAxisDataList4[i];
                    list1.Add(x, y);
                }
            }
            catch
            {

            }


            myPane.AddCurve("", list1, System.Drawing.Color.Black, ZedGraph.SymbolType.None);

            m_ZedGraphControl.MouseMoveEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseMoveEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseDownEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseUpEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.ContextMenuBuilder -= new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
            m_ZedGraphControl.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder);
            m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.ZoomEvent -= new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
            m_ZedGraphControl.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

            //利用a对象设置主Y刻度  
            m_ZedGraphControl.GraphPane.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.YAxis.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.YAxis.Title.Text = "第一条Y轴标题";
            m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.YAxis.Scale.Format = "F0";
            m_ZedGraphControl.GraphPane.YAxis.Scale.Mag = 0;
            m_ZedGraphControl.GraphPane.YAxis.MajorGrid.IsZeroLine = true;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MaxGrace = 0;
            m_ZedGraphControl.GraphPane.YAxis.Scale.MinGrace = 0;
            m_ZedGraphControl.GraphPane.YAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Red;
            m_ZedGraphControl.GraphPane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.Red;
            m_ZedGraphControl.GraphPane.YAxis.Color = System.Drawing.Color.Red;
            ////利用a对象设置X刻度  

            m_ZedGraphControl.GraphPane.XAxis.Scale.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.XAxis.Title.IsVisible = false;
            m_ZedGraphControl.GraphPane.XAxis.Title.FontSpec.Size = textSize;
            m_ZedGraphControl.GraphPane.XAxis.Scale.Format = "#,#.######";
            m_ZedGraphControl.GraphPane.XAxis.Scale.Mag = 0;
            m_ZedGraphControl.GraphPane.XAxis.MajorGrid.IsZeroLine = true;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MaxGrace = 0;
            m_ZedGraphControl.GraphPane.XAxis.Scale.MinGrace = 0;

            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();

            m_ZedGraphControl.IsShowCursorValues = false;
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;
            this.Background = System.Windows.Media.Brushes.Transparent;

            m_IsLoaded = true;

            if (m_RiderToSetAfterLoad != null)
            {
                this.GraphRidersData = m_RiderToSetAfterLoad;
            }

            m_ZedGraphControl.IsShowCursorValues = true;

            #endregion
        }
        #endregion
    }
}
