/*
 * Hosts a ZedGraph WinForms chart inside a WPF user control and adds zoom modes, markers, riders,
 * a status bar of cursor readouts, and X-axis syncing with other charts. Context-menu events come
 * in through ZedGraphContextMenuHandler. Mouse events from the chart are first offered to the
 * marker, then to the riders, then either raised to listeners or appended to a local event log.
 * Peer charts replay raised events through the *Simulation methods, and two flags stop a replay
 * from echoing back. The curve-building methods read shared static lists on
 * FenreRelCommunications.Parameter, and a background thread rebuilds the chart once a second while
 * a shared order flag is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using FenreRelServoForUserTools;
using ZedGraph;

namespace OscilloscopeLibrary
{
    public partial class MutiAisel4: System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Raised from the move handler whenever connected-X is on, with the pane title, the X-axis
        /// title and the raw WinForms args. These are the inputs MouseMoveEventSimulation takes on
        /// another instance.
        /// </summary>
        public event MutiAisel4MouseEventHandler ZedGraphMouseMoveEvent;
        /// <summary>
        /// Down and up are raised only when connected-X is on, horizontal zoom is enabled and
        /// measuring is off. In every other case the handlers log the event locally instead.
        /// </summary>
        public event MutiAisel4MouseEventHandler ZedGraphMouseDownEvent;
        public event MutiAisel4MouseEventHandler ZedGraphMouseUpEvent;
      

       
        /// <summary>
        /// ZoomEvent fires after every zoom with the rectangle (X min, Y min, X width, Y height).
        /// ZoomEventForConnectedX sends the same rectangle, but only while connected-X is on, and
        /// InitConnectedX also raises it.
        /// </summary>
        public event MutiAisel4ZoomEventHandler ZoomEvent;
        public event MutiAisel4ZoomEventHandler ZoomEventForConnectedX;
        /// <summary>
        /// InitConnectedX raises this with IsConnectedX turned into text by bool.ToString, so the
        /// message is "True" or "False".
        /// </summary>
        public event MutiAise14SimpleEventHandler SetConnectedXEvent;
        public event SimpleEvent PropertiesEvent;
        public event SimpleEvent ZoomModeChangedEvent;
        /// <summary>
        /// SetMarker raises this with null args after it replaces the marker.
        /// MarkersDeltaChangedHandler raises it with the live delta args on every marker move.
        /// </summary>
        public event ZedGraph.MarkersDeltaChangedEvent MarkersSetEvent;
        /// <summary>
        /// Raised after a context-menu rider change and after a mouse move that changed the riders
        /// and needed a redraw.
        /// </summary>
        public event SimpleEvent RidersSetEvent;


        /// <summary>
        /// Created in the constructor and placed in the WindowsFormsHost. Every method here works
        /// on its single GraphPane.
        /// </summary>
        private ZedGraph.ZedGraphControl m_ZedGraphControl;
        /// <summary>
        /// Builds the right-click menu. Each of its events is wired in the constructor to one
        /// private handler below.
        /// </summary>
        private ZedGraphContextMenuHandler m_ZedGraphContextMenuHandler;
        /// <summary>
        /// Parallel logs: the entry at index i of m_MouseEventsTypeList ("Wheel", "Down" or "Up")
        /// names the kind of event at index i here. Both lists stay null until the first event is
        /// logged, and each is created on demand.
        /// </summary>
        private List<System.Windows.Forms.MouseEventArgs> m_MouseEventsList;
        private List<string> m_MouseEventsTypeList;

        /// <summary>
        /// Holds the rider type last passed to SetRiders. It keeps that value even when rider
        /// creation failed and m_Riders is null, and the GraphRidersData getter reports it either
        /// way.
        /// </summary>
        private ZedGraph.GraphRidersType m_GraphRidersType;
        private ZedGraph.Markers m_Marker;
        private ZedGraph.Riders m_Riders;
        /// <summary>
        /// Stays false until test, SetupDefaultChart or iniChartAgain has styled the pane. Until
        /// then the GraphRidersData setter parks its value in m_RiderToSetAfterLoad rather than
        /// building riders.
        /// </summary>
        private bool m_IsLoaded;
        private RidersData m_RiderToSetAfterLoad;

        /// <summary>
        /// Y position of the last simulated middle-button press. Later simulated middle-button
        /// moves reuse it, so a replayed middle drag has no vertical component whatever Y the peer
        /// sent.
        /// </summary>
        private int m_YForConnectedPane;
        /// <summary>
        /// Re-entrancy guards. While a simulation runs, the real mouse handlers return at once.
        /// While a real handler runs, the simulation methods return at once. Together they stop an
        /// event raised to a peer from being replayed back here.
        /// </summary>
        private bool m_IsSimulatingMouseEvent;
        private bool m_IsRealMouseEvent;

        /// <summary>
        /// Each new instance overwrites this, so it always refers to the most recently constructed
        /// control.
        /// </summary>
        public static MutiAisel4 instance;

        /// <summary>
        /// Per-cycle gate for WaitCommand_9002: 0 means the chart has not yet been cleared in this
        /// cycle. WaitCommand_9000 and WaitCommand_9003 set it back to 0.
        /// </summary>
        public int lockNum;



      


        /// <summary>
        /// Builds the chart control and wires the context menu. The mouse and zoom handlers are not
        /// attached here; a styling method such as test (run on Loaded) attaches them later.
        /// </summary>
        public MutiAisel4()
        {
            InitializeComponent();

            instance = this;

            m_IsLoaded = false;
            m_RiderToSetAfterLoad = null;

            // The control has to exist before any handler or public method touches
            // m_ZedGraphControl.GraphPane.
            m_ZedGraphControl = new ZedGraph.ZedGraphControl();
            this.windowsFormsHost1.Child = m_ZedGraphControl;

            // One subscription per menu command. Each handler acts on m_ZedGraphControl or
            // re-raises to this control's listeners.
            m_ZedGraphContextMenuHandler = new ZedGraphContextMenuHandler();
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

            // Poll loop: every 1000 ms it checks MutiOsciOrder[3] and, while the flag is true,
            // rebuilds the chart through ChartCreate. Dispatcher.Invoke blocks the thread until
            // the rebuild finishes on the UI thread. IsBackground keeps the thread from holding
            // the process open, since the loop never exits.
            new Thread(() =>
            {
                while (true)
                {
                    if (FenreRelCommunications.Parameter.MutiOsciOrder[3])
                    {
                        this.Dispatcher.Invoke(new System.Action(() =>
                        {
                            ChartCreate();
                        }));
                    }
                    Thread.Sleep(1000);
                }
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Applying styles on Loaded also attaches the mouse handlers, sets m_IsLoaded and applies
        /// any rider data deferred before load.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.test();
        }

        /// <summary>
        /// Adds one unsymbolled line. When x2PointsList is given, its values replace xPointsList as
        /// the X values, and pointsList is always the Y values. The lists are copied to arrays, so
        /// later changes to them do not reach the chart.
        /// </summary>
        public void AddLine(List<double> xPointsList, List<double> pointsList, System.Drawing.Color lineColor, string lineName, System.Drawing.Drawing2D.DashStyle lineStyle = System.Drawing.Drawing2D.DashStyle.Solid, bool isX2Axis = false, List<double> x2PointsList=null)
        {
            ZedGraph.PointPairList pointsListData = null;
            if (x2PointsList == null)
            {
                pointsListData = new ZedGraph.PointPairList(xPointsList.ToArray(), pointsList.ToArray());
            }
            else
            {
                pointsListData = new ZedGraph.PointPairList(x2PointsList.ToArray(), pointsList.ToArray());
            }
            lineName = "";
            ZedGraph.LineItem lineItem = new ZedGraph.LineItem(lineName, pointsListData, lineColor, ZedGraph.SymbolType.None);
            lineItem.Line.Style = lineStyle;
            m_ZedGraphControl.GraphPane.CurveList.Add(lineItem);
        
            // Makes the marker recompute its deltas and crossing points so the new curve is
            // included.
            if (m_Marker != null)
            {
                m_Marker.UpdateDeltaChanged();                
            }
            // Rescales to the data only when the zoom stack holds fewer than two states. A chart
            // zoomed in more deeply keeps its current view when a line is added.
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
            m_ZedGraphControl.GraphPane.Chart.Fill = new ZedGraph.Fill(chartColor, chartColor, 0.0f);
        }

        public void SetGridLinesColor(System.Drawing.Color linesColor)
        {
            m_ZedGraphControl.GraphPane.XAxis.MajorGrid.Color = linesColor;
            m_ZedGraphControl.GraphPane.YAxis.MajorGrid.Color = linesColor;
        }

        public void IsHorizontalLinesVisible(bool isVisible)
        {
            m_ZedGraphControl.GraphPane.YAxis.MajorGrid.IsVisible = isVisible;
        }

        public void IsVerticalLinesVisible(bool isVisible)
        {
            m_ZedGraphControl.GraphPane.XAxis.MajorGrid.IsVisible = isVisible;
        }

        /// <summary>
        /// AxisChange recalculates the scale so ticks suit the new axis type before the next paint.
        /// </summary>
        public void IsXAxisLogarithmic(bool isLogarithmic)
        {
            if (isLogarithmic)
            {
                m_ZedGraphControl.GraphPane.XAxis.Type = ZedGraph.AxisType.Log;
            }
            else
            {
                m_ZedGraphControl.GraphPane.XAxis.Type = ZedGraph.AxisType.Linear;
            }
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// The cast assumes every curve stores a PointPairList; any other point storage would throw
        /// InvalidCastException. The points are emptied before the list is dropped. The forced GC
        /// pass then collects the released arrays at once rather than on a later collection.
        /// </summary>
        public void Clear()
        {
           
            foreach (ZedGraph.CurveItem curveItem in m_ZedGraphControl.GraphPane.CurveList)
            {
                ((ZedGraph.PointPairList)(curveItem.Points)).Clear();
            }
            m_ZedGraphControl.GraphPane.CurveList.Clear();
            GC.Collect(); 
            GC.WaitForPendingFinalizers(); 
            m_ZedGraphControl.Invalidate();
           
        }

        /// <summary>
        /// Reuses the context-menu handler, so "XY", "X" or "Y" change the zoom axes and label. Any
        /// other string changes nothing but still raises ZoomModeChangedEvent.
        /// </summary>
        public void SetZoomType(string zoomType)
        {
            ZommModeChangedEventHandler(m_ZedGraphControl, new FenreRelSimpleEventArgs(zoomType));
        }

        /// <summary>
        /// Removes any existing marker and its legend crossing values, then shows the drag-delta
        /// label by default. Only Vertical and Horizontal create a new marker, which then swaps the
        /// labels to show marker data. Any other type leaves the chart without a marker. Listeners
        /// always get MarkersSetEvent with null args.
        /// </summary>
        public void SetMarker(ZedGraph.GraphMarkersType selectedMarker)
        {
            if (m_Marker != null)
            {
                m_Marker.Clear();
                m_Marker = null;
                m_ZedGraphControl.GraphPane.Legend.CurvsPositionForMarkers = null;
                m_ZedGraphControl.Invalidate();
            }
            LABEL_MarkerData.Visibility = System.Windows.Visibility.Hidden; 
            LABEL_XYDelta.Visibility = System.Windows.Visibility.Visible;

            switch (selectedMarker)
            {
                case ZedGraph.GraphMarkersType.Vertical:
                    m_Marker = new ZedGraph.Markers(m_ZedGraphControl.GraphPane, ZedGraph.GraphMarkersType.Vertical);
                    m_Marker.MarkersDeltaChanged += MarkersDeltaChangedHandler;
                    // Calling UpdateDeltaChanged right after subscribing fills the marker label
                    // and legend at once, instead of waiting for the first drag.
                    m_Marker.UpdateDeltaChanged();
                    LABEL_MarkerData.Visibility = System.Windows.Visibility.Visible;
                    LABEL_XYDelta.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case ZedGraph.GraphMarkersType.Horizontal:
                    m_Marker = new ZedGraph.Markers(m_ZedGraphControl.GraphPane, ZedGraph.GraphMarkersType.Horizontal);
                    m_Marker.MarkersDeltaChanged += MarkersDeltaChangedHandler;
                    m_Marker.UpdateDeltaChanged();
                    LABEL_MarkerData.Visibility = System.Windows.Visibility.Visible;
                    LABEL_XYDelta.Visibility = System.Windows.Visibility.Hidden;
                    break;
                default:
                    break;
            }
           
            m_ZedGraphControl.Invalidate();

            if (MarkersSetEvent != null)
            {
                MarkersSetEvent(this, null);
            }
        }
        /// <summary>
        /// Drops the old riders and builds new ones for Vertical or Horizontal. If Riders cannot
        /// find an X shared by all curves, it throws. The menu's rider type then falls back to None
        /// and a message box appears, but m_GraphRidersType keeps the requested value.
        /// </summary>
        public void SetRiders(ZedGraph.GraphRidersType selectedRiders)
        {
            m_GraphRidersType = selectedRiders;
            if (m_Riders != null)
            {
                m_Riders.Clear();
                m_Riders = null;
            }
            switch (selectedRiders)
            {
                case ZedGraph.GraphRidersType.Vertical:
                case ZedGraph.GraphRidersType.Horizontal:
                    try
                    {
                        m_Riders = new ZedGraph.Riders(m_ZedGraphControl.GraphPane, m_GraphRidersType);
                    }
                    catch (ZedGraph.Riders_XForAllCurvesNotFound_Exception)
                    {
                        m_ZedGraphContextMenuHandler.RidersType = ZedGraph.GraphRidersType.None;
                        System.Windows.Forms.MessageBox.Show("--", "Tips");
                        m_Riders = null;
                    }
                    break;
                default:
                    break;
            }

            m_ZedGraphControl.Invalidate();
        }

        /// <summary>
        /// Reads the rectangle as Left..Right for the X range and Top..Bottom for the Y range,
        /// which matches what GetZoom returns. For example, X 0..10 and Y -5..5 come back as (0,
        /// -5, 10, 10), so Top is -5 and Bottom is 5. If the pane already shows exactly that range,
        /// nothing changes.
        /// </summary>
        public void SetZoom(System.Drawing.RectangleF rect)
        {
            if (rect.Left == m_ZedGraphControl.GraphPane.XAxis.Scale.Min && rect.Top == m_ZedGraphControl.GraphPane.YAxis.Scale.Min &&
                rect.Right == m_ZedGraphControl.GraphPane.XAxis.Scale.Max && rect.Bottom == m_ZedGraphControl.GraphPane.YAxis.Scale.Max)
            {
                return;
            }
            // Turning off auto-scaling first keeps AxisChange from overwriting the fixed limits
            // set below.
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
        /// Returns (X min, Y min, X width, Y height) as floats. Scale values beyond float precision
        /// are rounded, so SetZoom with the result may not match exactly and can trigger a rescale.
        /// </summary>
        public System.Drawing.RectangleF GetZoom()
        {
            return new System.Drawing.RectangleF((float)m_ZedGraphControl.GraphPane.XAxis.Scale.Min, (float)m_ZedGraphControl.GraphPane.YAxis.Scale.Min,
                (float)(m_ZedGraphControl.GraphPane.XAxis.Scale.Max - m_ZedGraphControl.GraphPane.XAxis.Scale.Min),
                (float)(m_ZedGraphControl.GraphPane.YAxis.Scale.Max - m_ZedGraphControl.GraphPane.YAxis.Scale.Min));
        }
        /// <summary>
        /// Unlike SetConntedXEventHandler, this also goes through InitConnectedX, which tells
        /// listeners and sends the current zoom.
        /// </summary>
        public void SetConncetedX(bool isConnectedX)
        {
            m_ZedGraphControl.IsConnectedX = isConnectedX;
            InitConnectedX();
        }
        public void IsPropertiesEnabled(bool isPropertiesEnabled)
        {
            m_ZedGraphContextMenuHandler.IsPropertiesEnabled = isPropertiesEnabled;
        }

        public ZedGraph.CurveList GetAllCurves()
        {
            return m_ZedGraphControl.GraphPane.CurveList;
        }

        /// <summary>
        /// Ignored while a simulation runs. Outside connected-X mode, each wheel event is appended
        /// to the local log. A wheel event is never raised to peers.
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
        /// <summary>
        /// The delta label is cleared first, even during a simulation. Returning true tells
        /// ZedGraph the event was fully handled. That happens during simulation and when the marker
        /// or riders consume the release. Otherwise false lets ZedGraph finish its own zoom or pan.
        /// </summary>
        private bool zedGraphControl1_MouseUpEvent(ZedGraph.ZedGraphControl sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.LABEL_XYDelta.Content = "";
            if (m_IsSimulatingMouseEvent)
            {
                return true;
            }

            m_IsRealMouseEvent = true;

            // The marker gets the first chance at the release, then the riders. The marker label
            // is brought back into view because a drag rectangle may have swapped it out.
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

            // Releases are raised to peers only under the same three conditions as presses. This
            // keeps each raised press paired with a raised release on the peer side.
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
                    m_MouseEventsList = new List<System.Windows.Forms.MouseEventArgs>();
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
        /// Uses the same priority as the release handler: marker, then riders, then either raise to
        /// peers or log locally. Returning true during simulation or when a marker or rider grabs
        /// the press stops ZedGraph from starting a zoom drag.
        /// </summary>
        private bool zedGraphControl1_MouseDownEvent(ZedGraph.ZedGraphControl sender, System.Windows.Forms.MouseEventArgs e)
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
                    m_MouseEventsList = new List<System.Windows.Forms.MouseEventArgs>();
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
        /// Updates the resize cursors for markers and riders and raises the move to peers in
        /// connected-X mode. It then writes the data coordinates under the pointer, and the drag
        /// delta while a zoom rectangle is active. It returns false so ZedGraph still handles the
        /// move.
        /// </summary>
        private bool zedGraphControl1_MouseMoveEvent(ZedGraph.ZedGraphControl sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_IsSimulatingMouseEvent)
            {
                return true;
            }

            m_IsRealMouseEvent = true;

            bool isSizeCursor = false;
            if (m_Marker != null)
            {
                bool isNeedRedraw = m_Marker.Marker_MouseMoveEvent(sender, e, ref isSizeCursor);
                // A vertical marker drags sideways, so it sets the WE cursor; a horizontal marker
                // drags up and down, so it sets the NS cursor.
                if (m_Marker.MarkersType == ZedGraph.GraphMarkersType.Vertical)
                {
                    m_ZedGraphControl.IsSizeWECursor = isSizeCursor;
                }
                else if(m_Marker.MarkersType == ZedGraph.GraphMarkersType.Horizontal)
                {
                    m_ZedGraphControl.IsSizeNSCursor = isSizeCursor;
                }
                if (isNeedRedraw)
                {
                    m_ZedGraphControl.Invalidate();
                }
            }

            if (m_Riders != null)
            {
                bool isSizeCursorRuders = false;
                bool isNeedRedraw = m_Riders.Marker_MouseMoveEvent(sender, e, ref isSizeCursorRuders);
                // The WE cursor is set when either the marker step or the riders reported a hover.
                // A hovered horizontal marker therefore also turns the WE cursor on while riders
                // exist.
                if (!isSizeCursor && !isSizeCursorRuders)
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

            // Unlike press and release, moves are raised whenever connected-X is on, with no check
            // of zoom mode or measuring. Peers can then track the pointer and replay drags.
            if (m_ZedGraphControl.IsConnectedX)
            {
                if (ZedGraphMouseMoveEvent != null)
                {
                    ZedGraphMouseMoveEvent(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, e);
                }
            }

            System.Drawing.PointF mousePoint = new System.Drawing.PointF(e.X, e.Y);
            ZedGraph.GraphPane pane = sender.MasterPane.FindChartRect(mousePoint);
            if (pane != null)
            {
                double x, y;
                // E05 prints five decimals in scientific form, so an X of 1234.5 shows as
                // 1.23450E+003.
                pane.ReverseTransform(mousePoint, out x, out y);
                LABEL_XYLocation.Content = "(" + x.ToString("E05") + ", " + y.ToString("E05") + ")";

                // GetDragRectDelta returns true only while a zoom rectangle is being dragged. The
                // delta label then replaces the marker label until the next release.
                if (m_ZedGraphControl.GetDragRectDelta(out x, out y))
                {
                    LABEL_MarkerData.Visibility = System.Windows.Visibility.Hidden;
                    LABEL_XYDelta.Visibility = System.Windows.Visibility.Visible;
                    LABEL_XYDelta.Content = "(DX=" + x.ToString("E05") + ", DY=" + y.ToString("E05") + ")";
                }
            }
            else
            {
                // With the pointer outside any chart rectangle, both readouts are blanked rather
                // than left showing stale values.
                LABEL_XYLocation.Content = string.Empty;
                LABEL_XYDelta.Content = string.Empty;
            }
            m_IsRealMouseEvent = false;
            return false;
        }
         
        /// <summary>
        /// Replays a peer's release. MouseDownEventSimulation forced X-only zoom, so the mode named
        /// in the zoom label is applied again afterwards. For example, "Zoom XY" minus the "Zoom "
        /// prefix gives "XY". This relies on the label content always having that prefix, which
        /// ZommModeChangedEventHandler writes.
        /// </summary>
        public void MouseUpEventSimulation(System.Windows.Forms.MouseEventArgs e)
        {
            if (m_IsRealMouseEvent)
            {
                return;
            }

            m_IsSimulatingMouseEvent = true;

            m_ZedGraphControl.MouseUpEventSimulation(m_ZedGraphControl, e);

            string zoomTypeStr = ((string)LABEL_ZoomType.Content).Substring("Zoom ".Length);
            ZommModeChangedEventHandler(this, new FenreRelSimpleEventArgs(zoomTypeStr));

            m_IsSimulatingMouseEvent = false;
        }
        
        /// <summary>
        /// Replays a peer's press only when no real or simulated event is in progress. Horizontal
        /// zoom is forced on and vertical off, so a synced drag changes only X. A middle-button
        /// press also stores its Y for later replayed moves.
        /// </summary>
        public void MouseDownEventSimulation(System.Windows.Forms.MouseEventArgs e)
        {
            if (m_IsRealMouseEvent || m_IsSimulatingMouseEvent)
            {
                return;
            }

            m_IsSimulatingMouseEvent = true;

            if (e.Button == MouseButtons.Middle)
            {
                m_YForConnectedPane = e.Y;
            }

            m_ZedGraphControl.IsEnableHZoom = true;
            m_ZedGraphControl.IsEnableVZoom = false;
            m_ZedGraphControl.MouseDownEventSimulation(m_ZedGraphControl, e);

            m_IsSimulatingMouseEvent = false;
        }
        /// <summary>
        /// A middle-button move is rebuilt with the stored press Y, so only its X travels. Other
        /// buttons pass through unchanged.
        /// </summary>
        public void MouseMoveEventSimulation(System.Windows.Forms.MouseEventArgs e)
        {
            if (m_IsRealMouseEvent)
            {
                return;
            }

            m_IsSimulatingMouseEvent = true;

            if (e.Button == MouseButtons.Middle)
            {
                e = new System.Windows.Forms.MouseEventArgs(e.Button, e.Clicks, e.X, m_YForConnectedPane, e.Delta);
            }
            m_ZedGraphControl.MouseMoveEventSimulation(m_ZedGraphControl, e);

            m_IsSimulatingMouseEvent = false;
        }
        /// <summary>
        /// Applies a peer's X range, but only when this chart is in connected-X mode and no real
        /// event is running. Y limits are left alone. The chart is rescaled and repainted
        /// immediately.
        /// </summary>
        public void ZoomSimulation(System.Drawing.RectangleF zoomRect)
        {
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
        /// Builds the menu through the shared handler; the point and object state ZedGraph supplies
        /// are ignored.
        /// </summary>
        private void MyContextMenuBuilder(ZedGraph.ZedGraphControl control, System.Windows.Forms.ContextMenuStrip menuStrip, System.Drawing.Point mousePt, ZedGraph.ZedGraphControl.ContextMenuObjectState objState)
        {
            m_ZedGraphContextMenuHandler.BuildContextMenu(m_ZedGraphControl, menuStrip);
        }
        /// <summary>
        /// Maps "XY", "X" and "Y" onto ZedGraph's horizontal and vertical zoom switches, the status
        /// label and the menu's check state. The label format "Zoom " plus the mode is parsed back
        /// by MouseUpEventSimulation and ZoomToMerkersEventHandler. Listeners are told even for an
        /// unknown mode.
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
        /// Each call flips measuring on or off. While it is on, presses and releases are logged
        /// locally instead of raised to peers.
        /// </summary>
        private void MeasureEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            m_ZedGraphControl.IsMeasuring = !m_ZedGraphControl.IsMeasuring;
        }
        /// <summary>
        /// Flips connected-X and then announces the new state and the current zoom through
        /// InitConnectedX.
        /// </summary>
        private void ConnectedXEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            m_ZedGraphControl.IsConnectedX = !m_ZedGraphControl.IsConnectedX;
            InitConnectedX();
        }
        private void UndoZoomEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            ZedGraph.GraphPane pane = m_ZedGraphControl.GraphPane;
            if (pane != null)
            {
                m_ZedGraphControl.ZoomOut(pane);
            }
        }
        /// <summary>
        /// RestoreScale runs both before and after ZoomOutAll. The marker is redrawn in between so
        /// its lines follow the restored scale.
        /// </summary>
        private void ResetGraphEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            m_ZedGraphControl.RestoreScale(m_ZedGraphControl.GraphPane, true);

            ZedGraph.GraphPane pane = m_ZedGraphControl.GraphPane;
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
        /// "X" fits the X axis to the first curve's first and last points. "Y" fits the Y axis to
        /// every curve's values. Any other message does nothing.
        /// </summary>
        private void SeeAllEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            if (e.Message == "X")
            {
                // An empty chart or an empty first curve leaves the X axis untouched, which avoids
                // indexing into no points.
                if (m_ZedGraphControl.GraphPane.CurveList.Count == 0 || m_ZedGraphControl.GraphPane.CurveList[0].Points.Count == 0)
                    return;
                m_ZedGraphControl.GraphPane.XAxis.Scale.MaxAuto = false;
                m_ZedGraphControl.GraphPane.XAxis.Scale.MinAuto = false;
                // The first curve's first and last X become the range, so points are assumed to
                // be in ascending X order.
                ZedGraph.PointPairList pointList = (ZedGraph.PointPairList)(m_ZedGraphControl.GraphPane.CurveList[0] as ZedGraph.LineItem).Points;
                m_ZedGraphControl.GraphPane.XAxis.Scale.Min = pointList[0].X;
                m_ZedGraphControl.GraphPane.XAxis.Scale.Max = pointList[pointList.Count - 1].X;
                m_ZedGraphControl.AxisChange();
                m_ZedGraphControl.Refresh();
            }
            else if (e.Message == "Y")
            {
                m_ZedGraphControl.GraphPane.YAxis.Scale.MaxAuto = false;
                m_ZedGraphControl.GraphPane.YAxis.Scale.MinAuto = false;

                // Min and max start at 0, so the fitted range always includes zero. Curves
                // spanning 2..8 give 0..8, and curves spanning -3..5 give -3..5. Empty curves are
                // skipped.
                double maxValue = 0.0;
                double minValue = 0.0;
                foreach (ZedGraph.CurveItem item in m_ZedGraphControl.GraphPane.CurveList)
                {
                    List<double> pointList = ((ZedGraph.PointPairList)item.Points).Select(pointPair => pointPair.Y).ToList();
                    if (pointList.Count == 0) continue;
                    if (pointList.Min() <= minValue)
                    {
                        minValue = pointList.Min();
                    }
                    if (pointList.Max() >= maxValue)
                    {
                        maxValue = pointList.Max();
                    }
                }
                // When every value is 0, the range would collapse, so the method stops there. By
                // that point auto-scaling on Y has already been switched off.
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
            if (PropertiesEvent != null)
            {
                PropertiesEvent(this, new FenreRelSimpleEventArgs());
            }
        }

        /// <summary>
        /// A message that is not an enum name leaves TryParse's out value at the enum's default.
        /// SetMarker then acts on that default.
        /// </summary>
        private void SetMarkerEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            ZedGraph.GraphMarkersType graphMarkersType;
            Enum.TryParse<ZedGraph.GraphMarkersType>(e.Message, out graphMarkersType);
            SetMarker(graphMarkersType);
    
            m_ZedGraphControl.Invalidate();
        }
        /// <summary>
        /// Needs an active marker; calling it with m_Marker null throws NullReferenceException.
        /// </summary>
        private void ResetMarkersPositionEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            m_Marker.ResetPosition();
            m_ZedGraphControl.Invalidate();
        }
        /// <summary>
        /// Puts every rider at the centre of the visible X range, with one position per curve. For
        /// example, X 0..10 puts each rider at 5. Needs active riders.
        /// </summary>
        private void ResetRidersPositionEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            double scaleRange = m_ZedGraphControl.GraphPane.XAxis.Scale.Max - m_ZedGraphControl.GraphPane.XAxis.Scale.Min;
            double xPosition = m_ZedGraphControl.GraphPane.XAxis.Scale.Min + scaleRange / 2;
            List<double> ridersPoistionsList = new List<double>();
            foreach (ZedGraph.CurveItem curveItem in m_ZedGraphControl.GraphPane.CurveList)
            {
                ridersPoistionsList.Add(xPosition);
            }
            m_Riders.RidersPositions = ridersPoistionsList;
            m_ZedGraphControl.Invalidate();
        }
        /// <summary>
        /// Zooms to the span between the two markers along their own axis, then switches back to
        /// the zoom mode that was active before. The temporary switch also raises
        /// ZoomModeChangedEvent twice. Any marker type other than Vertical takes the Y branch.
        /// </summary>
        private void ZoomToMerkersEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            string zoomTypeStr = (string)LABEL_ZoomType.Content;
            if (m_Marker.MarkersType == ZedGraph.GraphMarkersType.Vertical)
            {
                ZommModeChangedEventHandler(this, new FenreRelSimpleEventArgs("X"));
                m_ZedGraphControl.GraphPane.XAxis.Scale.MaxAuto = false;
                m_ZedGraphControl.GraphPane.XAxis.Scale.MinAuto = false;
                // The markers can sit in either order, so the smaller value becomes the minimum.
                // For example, MajorX 7 and MinorX 3 give an X range of 3..7.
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

            zoomTypeStr = zoomTypeStr.Substring("Zoom ".Length);
            ZommModeChangedEventHandler(this, new FenreRelSimpleEventArgs(zoomTypeStr));
        }
        /// <summary>
        /// After the riders are rebuilt, listeners are told, even when rider creation failed and no
        /// riders exist.
        /// </summary>
        private void SetRidersEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            ZedGraph.GraphRidersType graphRidersType;
            Enum.TryParse<ZedGraph.GraphRidersType>(e.Message, out graphRidersType);
            SetRiders(graphRidersType);

            if (RidersSetEvent != null)
            {
                RidersSetEvent(this, new FenreRelSimpleEventArgs());
            }
        }
        /// <summary>
        /// Copies only this pane's image to the clipboard through ZedGraph.
        /// </summary>
        private void CopyChartImageEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            m_ZedGraphControl.CopyToClip(m_ZedGraphControl.GraphPane);
        }
        private void CopyAllChartsImageEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
         
        }

        /// <summary>
        /// Sets connected-X and its "(C)" label silently. Unlike SetConncetedX, it raises no events
        /// and sends no zoom.
        /// </summary>
        public void SetConntedXEventHandler(bool isConnectedX)
        {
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
        /// Called by ZedGraph after every zoom, pan or undo. The marker and riders adjust to the
        /// new view first, then the resulting scale rectangle goes to listeners, and also to
        /// connected peers while connected-X is on.
        /// </summary>
        private void ZoomEventHandler(ZedGraph.ZedGraphControl sender, ZedGraph.ZoomState oldState, ZedGraph.ZoomState newState)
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

            // The rectangle is laid out the same way as GetZoom, so a peer can pass it to SetZoom
            // or ZoomSimulation.
            System.Drawing.RectangleF rect = new System.Drawing.RectangleF((float)m_ZedGraphControl.GraphPane.XAxis.Scale.Min, (float)m_ZedGraphControl.GraphPane.YAxis.Scale.Min,
                (float)(m_ZedGraphControl.GraphPane.XAxis.Scale.Max - m_ZedGraphControl.GraphPane.XAxis.Scale.Min),
                (float)(m_ZedGraphControl.GraphPane.YAxis.Scale.Max - m_ZedGraphControl.GraphPane.YAxis.Scale.Min));
            if (ZoomEvent != null)
            {
                ZoomEvent(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, rect);
            }
            if (m_ZedGraphControl.IsConnectedX)
            {
                if (ZoomEventForConnectedX != null)
                {
                    ZoomEventForConnectedX(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, rect);
                }
            }
        }
        /// <summary>
        /// Formats the major marker position and the marker gap for the status label. It also
        /// copies the major marker's curve-crossing values into the legend, one E05 string per
        /// curve. A null list clears those legend values.
        /// </summary>
        public void MarkersDeltaChangedHandler(object sender, ZedGraph.MarkersDeltaChanged_EventArgs e)
        {
            if (m_Marker.MarkersType == ZedGraph.GraphMarkersType.Vertical)
            {
                LABEL_MarkerData.Content = "X=" + e.MajorLocation.X.ToString("E05") + "  DX=" + e.DeltaBetweenMarkers.ToString("E05");
            }
            else
            {
                LABEL_MarkerData.Content = "Y=" + e.MajorLocation.Y.ToString("E05") + "  DY=" + e.DeltaBetweenMarkers.ToString("E05");
            }

            List<string> curvsPositionList = null;
            if (e.MajorMarkerCurvsCrossPoints != null)
            {
                curvsPositionList = new List<string>();
                foreach (double value in e.MajorMarkerCurvsCrossPoints)
                {
                    curvsPositionList.Add(value.ToString("E05"));
                }
            }
            m_ZedGraphControl.GraphPane.Legend.CurvsPositionForMarkers = curvsPositionList;

            if (MarkersSetEvent != null)
            {
                MarkersSetEvent(this, e);
            }
        }

        /// <summary>
        /// The getter reads the WPF label, not the pane. The setter writes both, so they stay in
        /// agreement only when changes go through this property.
        /// </summary>
        public string X_AxisTitle
        {
            get
            {
                return (string)LABEL_XAxisTitle.Content;
            }
            set
            {
                m_ZedGraphControl.GraphPane.XAxis.Title.Text = value;
                LABEL_XAxisTitle.Content = value;
            }
        }

        /// <summary>
        /// The host takes the full width and the height minus the status label, which sits below
        /// the chart.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            windowsFormsHost1.Width = this.ActualWidth;
            windowsFormsHost1.Height = this.ActualHeight - this.LABEL_XYLocation.Height;
            BORDER_Status.Width = this.ActualWidth;
            BORDER_Bottom.Width = this.ActualWidth;
            m_ZedGraphControl.Invalidate();
        }

        /// <summary>
        /// The delta and marker labels share the same slot just to the right of the location
        /// readout and are shown one at a time.
        /// </summary>
        private void LABEL_XYLocation_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Canvas.SetLeft(LABEL_XYDelta, LABEL_XYLocation.ActualWidth);
            Canvas.SetLeft(LABEL_MarkerData, LABEL_XYLocation.ActualWidth);
        }

        /// <summary>
        /// The getter returns an empty MarkerData when no marker exists, and copies positions only
        /// for a type other than None. The setter skips data that matches the current marker. None
        /// removes the marker. Any other type rebuilds the marker at the given positions and syncs
        /// the menu's marker type.
        /// </summary>
        public MarkerData GraphMarkerData
        {
            get
            {
                MarkerData markerData = new MarkerData();
                if (m_Marker == null)
                {
                    return markerData;
                }
                markerData.MarkersType = m_Marker.MarkersType;
                if (m_Marker.MarkersType != ZedGraph.GraphMarkersType.None)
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
                if (value.IsSameData(m_Marker))
                {
                    return;
                }
                if (value.MarkersType == ZedGraph.GraphMarkersType.None)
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
                    // Unhooking the old marker before it is replaced stops its events from
                    // updating the labels after the new marker is created.
                    m_Marker.MarkersDeltaChanged -= MarkersDeltaChangedHandler;
                    m_Marker.Clear();
                }
                m_Marker = new ZedGraph.Markers(m_ZedGraphControl.GraphPane, value.MarkersType, value.MajorX, value.MajorY, value.MinorX, value.MinorY);
                m_Marker.MarkersDeltaChanged += MarkersDeltaChangedHandler;
                m_Marker.UpdateDeltaChanged();
                LABEL_MarkerData.Visibility = System.Windows.Visibility.Visible;
                LABEL_XYDelta.Visibility = System.Windows.Visibility.Hidden;
                m_ZedGraphContextMenuHandler.MarkersType = value.MarkersType;
                m_ZedGraphControl.Invalidate();
            }
        }

        /// <summary>
        /// The getter reports the requested rider type and, when riders exist, their positions.
        /// Before load the setter only stores the value, and a styling method applies it later.
        /// After load it rebuilds the riders and, if that succeeded, restores their positions and
        /// the menu's rider type.
        /// </summary>
        public RidersData GraphRidersData
        {
            get
            {
                RidersData riderData = new RidersData();
                riderData.RiderType = m_GraphRidersType;
                if (m_Riders != null)
                {
                    riderData.RidersXPosition = m_Riders.RidersPositions;
                }

                return riderData;
            }
            set
            {
                if (!m_IsLoaded)
                {
                    m_RiderToSetAfterLoad = value;
                    return;
                }
                SetRiders(value.RiderType);
                if (m_Riders != null)
                {
                    m_Riders.RidersPositions = value.RidersXPosition;
                    m_ZedGraphContextMenuHandler.RidersType = value.RiderType;
                    m_ZedGraphControl.Invalidate();
                }
                m_RiderToSetAfterLoad = null;
            }
        }

        /// <summary>
        /// With no SetConnectedXEvent subscriber, nothing is raised at all, not even
        /// ZoomEventForConnectedX. The "(C)" label is updated either way.
        /// </summary>
        private void InitConnectedX()
        {
            if (SetConnectedXEvent != null)
            {
                SetConnectedXEvent(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text,
                    new FenreRelSimpleEventArgs(m_ZedGraphControl.IsConnectedX.ToString()));
                System.Drawing.RectangleF rect = new System.Drawing.RectangleF((float)m_ZedGraphControl.GraphPane.XAxis.Scale.Min, (float)m_ZedGraphControl.GraphPane.YAxis.Scale.Min,
                (float)(m_ZedGraphControl.GraphPane.XAxis.Scale.Max - m_ZedGraphControl.GraphPane.XAxis.Scale.Min),
                (float)(m_ZedGraphControl.GraphPane.YAxis.Scale.Max - m_ZedGraphControl.GraphPane.YAxis.Scale.Min));
                if (ZoomEventForConnectedX != null)
                {
                    ZoomEventForConnectedX(m_ZedGraphControl.GraphPane.Title.Text, m_ZedGraphControl.GraphPane.XAxis.Title.Text, rect);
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

        public string GraphTitle
        {
            get
            {
                return m_ZedGraphControl.GraphPane.Title.Text;
            }
        }
        /// <summary>
        /// Removing the handler before adding it leaves exactly one subscription however often the
        /// method runs. The pane is returned unchanged.
        /// </summary>
        public static ZedGraph.GraphPane SetNewYAxisStyle(ZedGraph.GraphPane myPane, ZedGraph.YAxis yAxis)
        {
            yAxis.ScaleFormatEvent -= yAxis_ScaleFormatEvent;
            yAxis.ScaleFormatEvent += yAxis_ScaleFormatEvent;
          
            return myPane;
        }

        public static ZedGraph.GraphPane SetNewY2AxisStyle(ZedGraph.GraphPane myPane, ZedGraph.Y2Axis yAxis)
        {
            yAxis.ScaleFormatEvent -= yAxis_ScaleFormatEvent;
            yAxis.ScaleFormatEvent += yAxis_ScaleFormatEvent;
            return myPane;
        }

        /// <summary>
        /// Formats every tick on the axes passed to the two methods above as a whole number, so
        /// 1234.56 shows as "1235".
        /// </summary>
        private static string yAxis_ScaleFormatEvent(ZedGraph.GraphPane pane, ZedGraph.Axis axis, double val, int index)
        {
            return val.ToString("F0");
        }

        /// <summary>
        /// Marshals onto the UI thread, so any thread may call it. It styles the pane with
        /// text-type X labels, attaches the handlers once, and appends three fixed-range Y2 axes:
        /// -1000..1000, -5000..5000 and -8000..8000. Each call appends another three. It then marks
        /// the control loaded and applies deferred rider data.
        /// </summary>
        public void iniChartAgain()
        {
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                float tagFontSize = 10;
                ZedGraph.GraphPane myPane = m_ZedGraphControl.GraphPane;
                myPane.Legend.Position = ZedGraph.LegendPos.BottomFlushLeft;
                myPane.Legend.IsShowLegendSymbols = false;
                myPane.Legend.FontSpec.Size = tagFontSize;
                myPane.XAxis.Type = ZedGraph.AxisType.Text;
                myPane.XAxis.MinorGrid.IsVisible = true;
                myPane.XAxis.Color = System.Drawing.Color.Black;
                myPane.XAxis.MinorGrid.DashOff = 1.0F;
                myPane.XAxis.MinorGrid.DashOn = 1.0F;
                myPane.XAxis.MinorGrid.PenWidth = 1.0F;
                m_ZedGraphControl.AxisChange();
                m_ZedGraphControl.Invalidate();
                m_ZedGraphControl.MouseMoveEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
                m_ZedGraphControl.MouseMoveEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
                m_ZedGraphControl.MouseDownEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
                m_ZedGraphControl.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
                m_ZedGraphControl.MouseUpEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
                m_ZedGraphControl.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
                m_ZedGraphControl.ContextMenuBuilder -= new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
                m_ZedGraphControl.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
                m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
                m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
                m_ZedGraphControl.ZoomEvent -= new ZedGraph.ZedGraphControl.ZoomEventHandler(this.ZoomEventHandler);
                m_ZedGraphControl.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(this.ZoomEventHandler);

              

                myPane.Title.IsVisible = false;

                myPane.YAxis.Title.IsVisible = false;
                myPane.YAxis.Title.Text = "第一条Y轴标题";
                myPane.YAxis.Scale.FontSpec.Size = tagFontSize;
                // Scale Mag 0 stops ZedGraph from moving a power-of-ten factor into the axis
                // title, and the format drops trailing zeros. Zero grace keeps the axis range
                // tight to the data.
                myPane.YAxis.Scale.Format = "#,#.######";
                myPane.YAxis.Scale.Mag = 0;
                myPane.YAxis.MajorGrid.IsZeroLine = true;
                myPane.YAxis.Scale.MaxGrace = 0.0;
                myPane.YAxis.Scale.MinGrace = 0.0;

              
                myPane.YAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Red;
                myPane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.Red;
                myPane.YAxis.Color = System.Drawing.Color.Red;


                myPane.XAxis.Scale.FontSpec.Size = tagFontSize;
                myPane.XAxis.Title.IsVisible = true;
                myPane.XAxis.Title.FontSpec.Size = tagFontSize;
                myPane.XAxis.Scale.Format = "#,#.######";
                myPane.XAxis.Scale.Mag = 0;
                myPane.XAxis.MajorGrid.IsZeroLine = true;
                myPane.XAxis.Scale.MaxGrace = 0.0;
                myPane.XAxis.Scale.MinGrace = 0.0;

                ZedGraph.Y2Axis y2Axis1 = new ZedGraph.Y2Axis();
                y2Axis1.IsVisible = true;
                myPane.Y2AxisList.Add(y2Axis1);
                y2Axis1.Scale.FontSpec.FontColor = System.Drawing.Color.Orange;
                y2Axis1.Title.FontSpec.FontColor = System.Drawing.Color.Orange;
                y2Axis1.Color = System.Drawing.Color.Orange;
                y2Axis1.MajorTic.IsInside = false;
                y2Axis1.MinorTic.IsInside = false;
                y2Axis1.MajorTic.IsOpposite = false;
                y2Axis1.MinorTic.IsOpposite = false;
                y2Axis1.Scale.Align = ZedGraph.AlignP.Inside;
                y2Axis1.Scale.Min = -1000;
                y2Axis1.Scale.Max = 1000;
                SetNewY2AxisStyle(myPane, y2Axis1);

                ZedGraph.Y2Axis y2Axis2 = new ZedGraph.Y2Axis();
                y2Axis2.IsVisible = true;
                myPane.Y2AxisList.Add(y2Axis2);
                y2Axis2.Scale.FontSpec.FontColor = System.Drawing.Color.Blue;
                y2Axis2.Title.FontSpec.FontColor = System.Drawing.Color.Blue;
                y2Axis2.Color = System.Drawing.Color.Blue;

                y2Axis2.MajorTic.IsInside = false;
                y2Axis2.MinorTic.IsInside = false;
                y2Axis2.MajorTic.IsOpposite = false;
                y2Axis2.MinorTic.IsOpposite = false;
                y2Axis2.Scale.Align = ZedGraph.AlignP.Inside;
                y2Axis2.Scale.Min = -5000;
                y2Axis2.Scale.Max = 5000;
                SetNewY2AxisStyle(myPane, y2Axis2);

                ZedGraph.Y2Axis y2Axis3 = new ZedGraph.Y2Axis();
                y2Axis3.IsVisible = true;
                myPane.Y2AxisList.Add(y2Axis3);
                y2Axis3.Scale.FontSpec.FontColor = System.Drawing.Color.Black;
                y2Axis3.Title.FontSpec.FontColor = System.Drawing.Color.Black;
                y2Axis3.Color = System.Drawing.Color.Black;

                y2Axis3.MajorTic.IsInside = false;
                y2Axis3.MinorTic.IsInside = false;
                y2Axis3.MajorTic.IsOpposite = false;
                y2Axis3.MinorTic.IsOpposite = false;
                y2Axis3.Scale.Align = ZedGraph.AlignP.Inside;
                y2Axis3.Scale.Min = -8000;
                y2Axis3.Scale.Max = 8000;
                SetNewY2AxisStyle(myPane, y2Axis3);
                
               

                m_ZedGraphControl.IsShowCursorValues = false;
                m_ZedGraphControl.GraphPane.IsFontsScaled = false;
            
                this.Background = System.Windows.Media.Brushes.Transparent;
                m_IsLoaded = true;
                if (m_RiderToSetAfterLoad != null)
                {
                    this.GraphRidersData = m_RiderToSetAfterLoad;
                }
            }));
        }

        /// <summary>
        /// Applies the default look and attaches every handler once, then marks the control loaded
        /// and applies deferred rider data. It sets the same properties as SetupDefaultChart, apart
        /// from its extra Refresh.
        /// </summary>
        public void test()
        {
            float tagFontSize = 10;
            ZedGraph.GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = ZedGraph.LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = tagFontSize;


            m_ZedGraphControl.MouseMoveEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseMoveEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseDownEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseUpEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.ContextMenuBuilder -= new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            m_ZedGraphControl.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.ZoomEvent -= new ZedGraph.ZedGraphControl.ZoomEventHandler(this.ZoomEventHandler);
            m_ZedGraphControl.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(this.ZoomEventHandler);

            myPane.Title.IsVisible = false;

            myPane.YAxis.Title.IsVisible = false;
            myPane.YAxis.Title.Text = "第一条Y轴标题";
            myPane.YAxis.Scale.FontSpec.Size = tagFontSize;
            myPane.YAxis.Scale.Format = "F0";
            myPane.YAxis.Scale.Mag = 0;
            myPane.YAxis.MajorGrid.IsZeroLine = true;
            myPane.YAxis.Scale.MaxGrace = 0.0;
            myPane.YAxis.Scale.MinGrace = 0.0;


            myPane.YAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Red;
            myPane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.Red;
            myPane.YAxis.Color = System.Drawing.Color.Red;


            myPane.XAxis.Scale.FontSpec.Size = tagFontSize;
            myPane.XAxis.Title.IsVisible = false;
            myPane.XAxis.Title.FontSpec.Size = tagFontSize;
            myPane.XAxis.Scale.Format = "#,#.######";
            myPane.XAxis.Scale.Mag = 0;
            myPane.XAxis.MajorGrid.IsZeroLine = true;
            myPane.XAxis.Scale.MaxGrace = 0.0;
            myPane.XAxis.Scale.MinGrace = 0.0;

            // AxisChange has to run after the format and grace settings, or the scale would be
            // laid out with the old values.
            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();

            m_ZedGraphControl.IsShowCursorValues = false;
            m_ZedGraphControl.GraphPane.IsFontsScaled = false;

            this.Background = System.Windows.Media.Brushes.Transparent;
            // Deferred rider data is applied only now that the pane is styled and m_IsLoaded is
            // true. Otherwise the GraphRidersData setter would defer it again.
            m_IsLoaded = true;
            if (m_RiderToSetAfterLoad != null)
            {
                this.GraphRidersData = m_RiderToSetAfterLoad;
            }

            // Cursor values are switched off and then on again within the same call, so on return
            // the control shows cursor values.
            m_ZedGraphControl.IsShowCursorValues = true;
        }

        /// <summary>
        /// Plots four fixed 30-point series. list1 is y = 2i, list3 is y = i, list4 is y = 200·i²,
        /// and list2 is the constant 2. At i = 3 that gives 6, 3, 1800 and 2. The series go on the
        /// main Y axis, the Y2 axis, a second Y axis and a second Y2 axis, each styled in its own
        /// colour.
        /// </summary>
        public void test2()
        {
            ZedGraph.GraphPane myPane = this.m_ZedGraphControl.GraphPane;
            ZedGraph.PointPairList list1 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list2 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list3 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list4 = new ZedGraph.PointPairList();
            for (int i = 0; i < 30; i++)
            {
                double x = (double)i;
                double y1 = 2.0 * i;
                double y2 = 2.0 * i / 2.0;
                double y3 = 100.0 * y1 * y1 / 2.0;
                list2.Add(x, 2);
                list1.Add(x, y1);
                list4.Add(x, y3);
                list3.Add(x, y2);
            }

            // Generate a red curve with diamond
            // symbols, and "Velocity" in the legend
            ZedGraph.LineItem myCurve = myPane.AddCurve("Velocity",
                  list1, System.Drawing.Color.Red, ZedGraph.SymbolType.Diamond);
            myCurve.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);

            // Generate a blue curve with circle
            // symbols, and "Acceleration" in the legend
            ZedGraph.LineItem myCurve2 = myPane.AddCurve("Acceleration",
                    list2, System.Drawing.Color.Blue, ZedGraph.SymbolType.Circle);
            myCurve2.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);
            // Associate this curve with the Y2 axis
            myCurve2.IsY2Axis = true;

            // Generate a green curve with square
            // symbols, and "Distance" in the legend
            ZedGraph.LineItem myCurve3 = myPane.AddCurve("Distance",
                 list3, System.Drawing.Color.Green, ZedGraph.SymbolType.Square);
            myCurve3.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);
            // Associate this curve with the second Y axis
            myCurve3.YAxisIndex = 1;

            // Generate a Black curve with triangle
            // symbols, and "Energy" in the legend
            ZedGraph.LineItem myCurve4 = myPane.AddCurve("Energy",
                  list4, System.Drawing.Color.Black, ZedGraph.SymbolType.Triangle);
            myCurve4.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);
            // Associate this curve with the second Y axis
            myCurve4.IsY2Axis = true;
            myCurve4.YAxisIndex = 1;

            // Show the x axis grid
            myPane.XAxis.MajorGrid.IsVisible = true;

            //y轴1
            // Make the Y axis scale red
            myPane.YAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Red;
            myPane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.Red;
            // turn off the opposite tics so the Y tics don't show up on the Y2 axis
            myPane.YAxis.MajorTic.IsOpposite = false;
            myPane.YAxis.MinorTic.IsOpposite = false;
            // Don't display the Y zero line
            myPane.YAxis.MajorGrid.IsZeroLine = false;
            // Align the Y axis labels so they are flush to the axis
            myPane.YAxis.Scale.Align = ZedGraph.AlignP.Inside;
            myPane.YAxis.Scale.Max = 100;

            //y轴2
            // Enable the Y2 axis display
            myPane.Y2Axis.IsVisible = true;
            // Make the Y2 axis scale blue
            myPane.Y2Axis.Scale.FontSpec.FontColor = System.Drawing.Color.Blue;
            myPane.Y2Axis.Title.FontSpec.FontColor = System.Drawing.Color.Blue;
            // turn off the opposite tics so the Y2 tics don't show up on the Y axis
            myPane.Y2Axis.MajorTic.IsOpposite = false;
            myPane.Y2Axis.MinorTic.IsOpposite = false;
            // Display the Y2 axis grid lines
            myPane.Y2Axis.MajorGrid.IsVisible = true;
            // Align the Y2 axis labels so they are flush to the axis
            myPane.Y2Axis.Scale.Align = ZedGraph.AlignP.Inside;
            // Manually set the axis range
            myPane.Y2Axis.Scale.Min = 1.5;
            // The fixed Y2 range 1.5..3 frames the constant 2 of the curve on the Y2 axis.
            myPane.Y2Axis.Scale.Max = 3;

            //第三条Y轴
            ZedGraph.YAxis THURDyaix = new ZedGraph.YAxis();
            myPane.YAxisList.Add(THURDyaix);
            THURDyaix.Scale.FontSpec.FontColor = System.Drawing.Color.Green;
            THURDyaix.Title.FontSpec.FontColor = System.Drawing.Color.Green;
            THURDyaix.Color = System.Drawing.Color.Green;
            THURDyaix.MajorTic.IsInside = false;
            THURDyaix.MinorTic.IsInside = false;
            THURDyaix.MajorTic.IsOpposite = false;
            THURDyaix.MinorTic.IsOpposite = false;
            THURDyaix.Scale.Align = ZedGraph.AlignP.Inside;

            ZedGraph.Y2Axis fourthAxis = new ZedGraph.Y2Axis();
            fourthAxis.IsVisible = true;
            myPane.Y2AxisList.Add(fourthAxis);
            fourthAxis.MajorTic.IsInside = false;
            fourthAxis.MinorTic.IsInside = false;
            fourthAxis.MajorTic.IsOpposite = false;
            fourthAxis.MinorTic.IsOpposite = false;
            fourthAxis.Scale.Align = ZedGraph.AlignP.Inside;
            fourthAxis.Scale.Min = 100;

            myPane.Chart.Fill = new ZedGraph.Fill(System.Drawing.Color.White, System.Drawing.Color.LightGoldenrodYellow, 45.0F);
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// Splits chartDataMutiY into a first half and a second half and plots each against
        /// xAxisListMutiY. For example, 7 values give half = 3, so indices 0..2 and 3..6. Only 3
        /// pairs are plotted, because the loop runs to the first list's count. Fewer than two
        /// values leave the first list empty, and Max() then throws InvalidOperationException.
        /// </summary>
        public void test3()
        {
            ZedGraph.GraphPane myPane = this.m_ZedGraphControl.GraphPane;
            myPane.Title.Text = "Demonstration of Multi Y Graph";
            myPane.XAxis.Title.Text = "Time, s";
            myPane.YAxis.Title.Text = "Velocity, m/s";
            myPane.Y2Axis.Title.Text = "Acceleration, m/s2";

            ZedGraph.PointPairList list1 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list2 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list3 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list4 = new ZedGraph.PointPairList();

            FenreRelCommunications.Parameter.yAxisList1MutiY.Clear();
            FenreRelCommunications.Parameter.yAxisList2MutiY.Clear();
            int half = FenreRelCommunications.Parameter.chartDataMutiY.Count / 2;
            for (int i = 0; i < half; i++)
            {
                FenreRelCommunications.Parameter.yAxisList1MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = half; i < FenreRelCommunications.Parameter.chartDataMutiY.Count; i++)
            {
                FenreRelCommunications.Parameter.yAxisList2MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.yAxisList1MutiY.Count; i++)
            {
                list1.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList1MutiY[i]);
                list2.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList2MutiY[i]);
            }

            ZedGraph.LineItem myCurve = myPane.AddCurve("", list1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            myCurve.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);

            ZedGraph.LineItem myCurve2 = myPane.AddCurve("", list2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);
            myCurve2.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);
            myCurve2.IsY2Axis = true;

            ZedGraph.LineItem myCurve3 = myPane.AddCurve("Distance", list3, System.Drawing.Color.Green, ZedGraph.SymbolType.Square);
            myCurve3.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);
            myCurve3.YAxisIndex = 1;

            ZedGraph.LineItem myCurve4 = myPane.AddCurve("Energy", list4, System.Drawing.Color.Black, ZedGraph.SymbolType.Triangle);
            myCurve4.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);
            myCurve4.IsY2Axis = true;
            myCurve4.YAxisIndex = 1;

            myPane.XAxis.MajorGrid.IsVisible = true;

            myPane.YAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Red;
            myPane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.Red;
            myPane.YAxis.MajorTic.IsOpposite = false;
            myPane.YAxis.MinorTic.IsOpposite = false;
            myPane.YAxis.MajorGrid.IsZeroLine = false;
            myPane.YAxis.Scale.Align = ZedGraph.AlignP.Inside;
            // Each axis top is set 10% above its data maximum, so a maximum of 50 gives 55.
            myPane.YAxis.Scale.Max = FenreRelCommunications.Parameter.yAxisList1MutiY.Max() * 1.1;

            myPane.Y2Axis.IsVisible = true;
            myPane.Y2Axis.Scale.FontSpec.FontColor = System.Drawing.Color.Orange;
            myPane.Y2Axis.Title.FontSpec.FontColor = System.Drawing.Color.Orange;
            myPane.Y2Axis.MajorTic.IsOpposite = false;
            myPane.Y2Axis.MinorTic.IsOpposite = false;
            myPane.Y2Axis.MajorGrid.IsVisible = true;
            myPane.Y2Axis.Scale.Align = ZedGraph.AlignP.Inside;
            myPane.Y2Axis.Scale.Max = FenreRelCommunications.Parameter.yAxisList2MutiY.Max() * 1.1;

            ZedGraph.YAxis thirdAxis = new ZedGraph.YAxis();
            myPane.YAxisList.Add(thirdAxis);
            thirdAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Green;
            thirdAxis.Title.FontSpec.FontColor = System.Drawing.Color.Green;
            thirdAxis.Color = System.Drawing.Color.Green;
            thirdAxis.MajorTic.IsInside = false;
            thirdAxis.MinorTic.IsInside = false;
            thirdAxis.MajorTic.IsOpposite = false;
            thirdAxis.MinorTic.IsOpposite = false;
            thirdAxis.Scale.Align = ZedGraph.AlignP.Inside;

            ZedGraph.Y2Axis fourthAxis = new ZedGraph.Y2Axis();
            fourthAxis.IsVisible = true;
            myPane.Y2AxisList.Add(fourthAxis);
            fourthAxis.MajorTic.IsInside = false;
            fourthAxis.MinorTic.IsInside = false;
            fourthAxis.MajorTic.IsOpposite = false;
            fourthAxis.MinorTic.IsOpposite = false;
            fourthAxis.Scale.Align = ZedGraph.AlignP.Inside;
            fourthAxis.Scale.Min = 100;

            myPane.Chart.Fill = new ZedGraph.Fill(System.Drawing.Color.White, System.Drawing.Color.LightGoldenrodYellow, 45.0F);
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// Replaces all curves with one random 50-point curve, each Y drawn from 0 up to 1000, then
        /// applies the default style.
        /// </summary>
        public void iniData()
        {
            float tagFontSize = 10;
            ZedGraph.GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = ZedGraph.LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = tagFontSize;
            myPane.CurveList.Clear();

            Random random = new Random();
            ZedGraph.PointPairList list = new ZedGraph.PointPairList();
            for (int i = 0; i < 50; i++)
            {
                double x = (double)i;
                double y = random.NextDouble() * 1000.0;
                list.Add(x, y);
            }
            myPane.AddCurve("曲线1", list, System.Drawing.Color.Red, ZedGraph.SymbolType.None);

            SetupDefaultChart(myPane, tagFontSize);
        }

        /// <summary>
        /// Pairs xAxisDataNew2 with yAxisDataNew2 by index. The Y list must be at least as long as
        /// the X list.
        /// </summary>
        public void curveOne()
        {
            float tagFontSize = 10;
            ZedGraph.GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = ZedGraph.LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = tagFontSize;
            myPane.CurveList.Clear();

            ZedGraph.PointPairList list1 = new ZedGraph.PointPairList();
            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew2.Count; i++)
            {
                list1.Add(FenreRelCommunications.Parameter.xAxisDataNew2[i], FenreRelCommunications.Parameter.yAxisDataNew2[i]);
            }
            myPane.AddCurve("", list1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);

            SetupDefaultChart(myPane, tagFontSize);
        }

        /// <summary>
        /// Same pattern as curveOne, with a second curve built from the Data3 lists. Each curve's
        /// length follows its own X list.
        /// </summary>
        public void curveTwo()
        {
            float tagFontSize = 10;
            ZedGraph.GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = ZedGraph.LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = tagFontSize;
            myPane.CurveList.Clear();

            ZedGraph.PointPairList list1 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list2 = new ZedGraph.PointPairList();
            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew2.Count; i++)
            {
                list1.Add(FenreRelCommunications.Parameter.xAxisDataNew2[i], FenreRelCommunications.Parameter.yAxisDataNew2[i]);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew3.Count; i++)
            {
                list2.Add(FenreRelCommunications.Parameter.xAxisDataNew3[i], FenreRelCommunications.Parameter.yAxisDataNew3[i]);
            }
            myPane.AddCurve("", list1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            myPane.AddCurve("", list2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);

            SetupDefaultChart(myPane, tagFontSize);
        }

        /// <summary>
        /// Adds a third curve from the Data4 lists in blue. Red, orange and blue follow the order
        /// the curves are added.
        /// </summary>
        public void curveThree()
        {
            float tagFontSize = 10;
            ZedGraph.GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = ZedGraph.LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = tagFontSize;
            myPane.CurveList.Clear();

            ZedGraph.PointPairList list1 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list2 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list3 = new ZedGraph.PointPairList();
            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew2.Count; i++)
            {
                list1.Add(FenreRelCommunications.Parameter.xAxisDataNew2[i], FenreRelCommunications.Parameter.yAxisDataNew2[i]);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew3.Count; i++)
            {
                list2.Add(FenreRelCommunications.Parameter.xAxisDataNew3[i], FenreRelCommunications.Parameter.yAxisDataNew3[i]);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew4.Count; i++)
            {
                list3.Add(FenreRelCommunications.Parameter.xAxisDataNew4[i], FenreRelCommunications.Parameter.yAxisDataNew4[i]);
            }
            myPane.AddCurve("", list1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            myPane.AddCurve("", list2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);
            myPane.AddCurve("", list3, System.Drawing.Color.Blue, ZedGraph.SymbolType.None);

            SetupDefaultChart(myPane, tagFontSize);
        }

        /// <summary>
        /// Draws the four Data2..Data5 series in red, orange, blue and black after clearing the
        /// pane. Each X list sets its curve's length.
        /// </summary>
        public void curveFour()
        {
            float tagFontSize = 10;
            ZedGraph.GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = ZedGraph.LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = tagFontSize;
            myPane.CurveList.Clear();

            ZedGraph.PointPairList list1 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list2 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list3 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list4 = new ZedGraph.PointPairList();
            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew2.Count; i++)
            {
                list1.Add(FenreRelCommunications.Parameter.xAxisDataNew2[i], FenreRelCommunications.Parameter.yAxisDataNew2[i]);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew3.Count; i++)
            {
                list2.Add(FenreRelCommunications.Parameter.xAxisDataNew3[i], FenreRelCommunications.Parameter.yAxisDataNew3[i]);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew4.Count; i++)
            {
                list3.Add(FenreRelCommunications.Parameter.xAxisDataNew4[i], FenreRelCommunications.Parameter.yAxisDataNew4[i]);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.xAxisDataNew5.Count; i++)
            {
                list4.Add(FenreRelCommunications.Parameter.xAxisDataNew5[i], FenreRelCommunications.Parameter.yAxisDataNew5[i]);
            }
            myPane.AddCurve("", list1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            myPane.AddCurve("", list2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);
            myPane.AddCurve("", list3, System.Drawing.Color.Blue, ZedGraph.SymbolType.None);
            myPane.AddCurve("", list4, System.Drawing.Color.Black, ZedGraph.SymbolType.None);

            SetupDefaultChart(myPane, tagFontSize);
        }

        /// <summary>
        /// Copies all of chartDataMutiY into the first shared Y list and plots it against
        /// xAxisListMutiY. The pane's curves are not cleared first, so the new curve is added to
        /// any already present.
        /// </summary>
        public void MutiYAxis1()
        {
            ZedGraph.GraphPane myPane = m_ZedGraphControl.GraphPane;
            ZedGraph.PointPairList list1 = new ZedGraph.PointPairList();

            FenreRelCommunications.Parameter.yAxisList1MutiY.Clear();
            for (int i = 0; i < FenreRelCommunications.Parameter.chartDataMutiY.Count; i++)
            {
                FenreRelCommunications.Parameter.yAxisList1MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.yAxisList1MutiY.Count; i++)
            {
                list1.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList1MutiY[i]);
            }

            ZedGraph.LineItem myCurve = myPane.AddCurve("", list1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            myCurve.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);

            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.YAxis.Scale.Max = FenreRelCommunications.Parameter.yAxisList1MutiY.Max() * 1.1;
            myPane.Chart.Fill = new ZedGraph.Fill(System.Drawing.Color.White, System.Drawing.Color.LightGoldenrodYellow, 45.0F);
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// Splits the data in halves, with the second half on the primary Y2 axis. As in
        /// MutiYAxis1, it adds to the existing curves.
        /// </summary>
        public void MutiYAxis2()
        {
            ZedGraph.GraphPane myPane = m_ZedGraphControl.GraphPane;
            ZedGraph.PointPairList list1 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list2 = new ZedGraph.PointPairList();

            FenreRelCommunications.Parameter.yAxisList1MutiY.Clear();
            FenreRelCommunications.Parameter.yAxisList2MutiY.Clear();
            int half = FenreRelCommunications.Parameter.chartDataMutiY.Count / 2;
            for (int i = 0; i < half; i++)
            {
                FenreRelCommunications.Parameter.yAxisList1MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = half; i < FenreRelCommunications.Parameter.chartDataMutiY.Count; i++)
            {
                FenreRelCommunications.Parameter.yAxisList2MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.yAxisList1MutiY.Count; i++)
            {
                list1.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList1MutiY[i]);
                list2.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList2MutiY[i]);
            }

            ZedGraph.LineItem myCurve = myPane.AddCurve("", list1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            myCurve.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);

            ZedGraph.LineItem myCurve2 = myPane.AddCurve("", list2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);
            myCurve2.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);
            myCurve2.IsY2Axis = true;
            myCurve2.YAxisIndex = 0;

            myPane.YAxis.Scale.Max = FenreRelCommunications.Parameter.yAxisList1MutiY.Max() * 1.1;
            myPane.Y2Axis.Scale.Max = FenreRelCommunications.Parameter.yAxisList2MutiY.Max() * 1.1;
            myPane.Chart.Fill = new ZedGraph.Fill(System.Drawing.Color.White, System.Drawing.Color.LightGoldenrodYellow, 45.0F);
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// Splits the data into thirds, and the last part takes the remainder. For example, 10
        /// values give third = 3, so parts 0..2, 3..5 and 6..9. Only 3 points per curve are
        /// plotted.
        /// </summary>
        public void MutiYAxis3()
        {
            ZedGraph.GraphPane myPane = m_ZedGraphControl.GraphPane;
            ZedGraph.PointPairList list1 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list2 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list3 = new ZedGraph.PointPairList();

            FenreRelCommunications.Parameter.yAxisList1MutiY.Clear();
            FenreRelCommunications.Parameter.yAxisList2MutiY.Clear();
            FenreRelCommunications.Parameter.yAxisList3MutiY.Clear();
            int third = FenreRelCommunications.Parameter.chartDataMutiY.Count / 3;
            for (int i = 0; i < third; i++)
            {
                FenreRelCommunications.Parameter.yAxisList1MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = third; i < third * 2; i++)
            {
                FenreRelCommunications.Parameter.yAxisList2MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = third * 2; i < FenreRelCommunications.Parameter.chartDataMutiY.Count; i++)
            {
                FenreRelCommunications.Parameter.yAxisList3MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.yAxisList1MutiY.Count; i++)
            {
                list1.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList1MutiY[i]);
                list2.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList2MutiY[i]);
                list3.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList3MutiY[i]);
            }

            ZedGraph.LineItem myCurve = myPane.AddCurve("", list1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            myCurve.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);

            ZedGraph.LineItem myCurve2 = myPane.AddCurve("", list2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);
            myCurve2.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);
            myCurve2.IsY2Axis = true;
            myCurve2.YAxisIndex = 0;

            ZedGraph.LineItem myCurve3 = myPane.AddCurve("", list3, System.Drawing.Color.Blue, ZedGraph.SymbolType.None);
            myCurve3.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);
            myCurve3.IsY2Axis = true;
            myCurve3.YAxisIndex = 1;

            myPane.YAxis.Scale.Max = FenreRelCommunications.Parameter.yAxisList1MutiY.Max() * 1.1;
            myPane.Y2Axis.Scale.Max = FenreRelCommunications.Parameter.yAxisList2MutiY.Max() * 1.1;
            // The curve's YAxisIndex is passed to MutiAisel3.GetY2AxisAt, and the axis it returns
            // gets the third part's top.
            MutiAisel3.GetY2AxisAt(myPane, myCurve3.YAxisIndex).Scale.Max = FenreRelCommunications.Parameter.yAxisList3MutiY.Max() * 1.1;
            myPane.Chart.Fill = new ZedGraph.Fill(System.Drawing.Color.White, System.Drawing.Color.LightGoldenrodYellow, 45.0F);
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// Splits the data into quarters, and the last part takes the remainder. The second to
        /// fourth parts go on Y2 axes 0, 1 and 2. The pane must already hold Y2 axes at those
        /// indexes for the scale lookups to succeed.
        /// </summary>
        public void MutiYAxis4()
        {
            ZedGraph.GraphPane myPane = m_ZedGraphControl.GraphPane;
            ZedGraph.PointPairList list1 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list2 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list3 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list4 = new ZedGraph.PointPairList();

            FenreRelCommunications.Parameter.yAxisList1MutiY.Clear();
            FenreRelCommunications.Parameter.yAxisList2MutiY.Clear();
            FenreRelCommunications.Parameter.yAxisList3MutiY.Clear();
            FenreRelCommunications.Parameter.yAxisList4MutiY.Clear();
            int quarter = FenreRelCommunications.Parameter.chartDataMutiY.Count / 4;
            for (int i = 0; i < quarter; i++)
            {
                FenreRelCommunications.Parameter.yAxisList1MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = quarter; i < quarter * 2; i++)
            {
                FenreRelCommunications.Parameter.yAxisList2MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = quarter * 2; i < quarter * 3; i++)
            {
                FenreRelCommunications.Parameter.yAxisList3MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = quarter * 3; i < FenreRelCommunications.Parameter.chartDataMutiY.Count; i++)
            {
                FenreRelCommunications.Parameter.yAxisList4MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
            }
            for (int i = 0; i < FenreRelCommunications.Parameter.yAxisList1MutiY.Count; i++)
            {
                list1.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList1MutiY[i]);
                list2.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList2MutiY[i]);
                list3.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList3MutiY[i]);
                list4.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList4MutiY[i]);
            }

            ZedGraph.LineItem myCurve = myPane.AddCurve("", list1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            myCurve.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);

            ZedGraph.LineItem myCurve2 = myPane.AddCurve("", list2, System.Drawing.Color.Orange, ZedGraph.SymbolType.None);
            myCurve2.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);
            myCurve2.IsY2Axis = true;
            myCurve2.YAxisIndex = 0;

            ZedGraph.LineItem myCurve3 = myPane.AddCurve("", list3, System.Drawing.Color.Blue, ZedGraph.SymbolType.None);
            myCurve3.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);
            myCurve3.IsY2Axis = true;
            myCurve3.YAxisIndex = 1;

            ZedGraph.LineItem myCurve4 = myPane.AddCurve("", list4, System.Drawing.Color.Black, ZedGraph.SymbolType.None);
            myCurve4.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.White);
            myCurve4.IsY2Axis = true;
            myCurve4.YAxisIndex = 2;

            myPane.YAxis.Scale.Max = FenreRelCommunications.Parameter.yAxisList1MutiY.Max() * 1.1;
            myPane.Y2Axis.Scale.Max = FenreRelCommunications.Parameter.yAxisList2MutiY.Max() * 1.1;
            MutiAisel3.GetY2AxisAt(myPane, myCurve3.YAxisIndex).Scale.Max = FenreRelCommunications.Parameter.yAxisList3MutiY.Max() * 1.1;
            MutiAisel3.GetY2AxisAt(myPane, myCurve4.YAxisIndex).Scale.Max = FenreRelCommunications.Parameter.yAxisList4MutiY.Max() * 1.1;
            myPane.Chart.Fill = new ZedGraph.Fill(System.Drawing.Color.White, System.Drawing.Color.LightGoldenrodYellow, 45.0F);
            m_ZedGraphControl.AxisChange();
        }

        /// <summary>
        /// Recomputes the scale, then Refresh paints right away instead of waiting for the queued
        /// Invalidate.
        /// </summary>
        public void reFresh()
        {
            m_ZedGraphControl.AxisChange();
            m_ZedGraphControl.Invalidate();
            m_ZedGraphControl.Refresh();
        }

        /// <summary>
        /// Unlike Clear, this also removes drawn graph objects, and it does not repaint.
        /// </summary>
        public void clearChart()
        {
            ZedGraph.GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.CurveList.Clear();
            myPane.GraphObjList.Clear();
        }

        /// <summary>
        /// System.Timers callbacks run on a thread-pool thread when no synchronizing object is set.
        /// This one resets the shared reload state and lockNum, then empties the pane's graph
        /// objects from there.
        /// </summary>
        private void WaitCommand_9000(object sender, ElapsedEventArgs e)
        {
            FenreRelCommunications.Parameter.osciReload = false;
            FenreRelCommunications.Parameter.YAxisNum = 0;
            lockNum = 0;
            m_ZedGraphControl.GraphPane.GraphObjList.Clear();
        }

        private void WaitCommand_9001(object sender, ElapsedEventArgs e)
        {
            MutiYAxis3();
        }

        /// <summary>
        /// Runs one plotting cycle on the UI thread. The pane is cleared only on the first pass,
        /// while lockNum is 0. Curves are drawn for pNameNum 1..4, and any other value draws
        /// nothing. A one-shot 3000 ms timer then ends the cycle through WaitCommand_9003.
        /// </summary>
        private void WaitCommand_9002(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                if (lockNum == 0)
                {
                    clearChart();
                    lockNum++;
                }
                if (FenreRelCommunications.Parameter.pNameNum == 1)
                {
                    curveOne();
                }
                else if (FenreRelCommunications.Parameter.pNameNum == 2)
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
                // AutoReset false makes the timer fire exactly once. Each call creates its own
                // timer.
                System.Timers.Timer timer = new System.Timers.Timer() { Interval = 3000 };
                timer.Elapsed += new ElapsedEventHandler(WaitCommand_9003);
                timer.AutoReset = false;
                timer.Enabled = true;
                timer.Start();
            }));
        }

        /// <summary>
        /// Clears the shared trigger flag and lockNum, so the next WaitCommand_9002 clears the pane
        /// again.
        /// </summary>
        private void WaitCommand_9003(object sender, ElapsedEventArgs e)
        {
            FenreRelCommunications.Parameter.trigerTest = false;
            lockNum = 0;
        }

        /// <summary>
        /// Rebuilds the chart on the UI thread, then starts a one-shot 5000 ms timer that clears
        /// MutiOsciOrder[1].
        /// </summary>
        private void WaitCommand_10000(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                ChartCreate();
                System.Timers.Timer timer = new System.Timers.Timer() { Interval = 5000 };
                timer.Elapsed += new ElapsedEventHandler(WaitCommand_10001);
                timer.AutoReset = false;
                timer.Enabled = true;
                timer.Start();
            }));
        }

        private void WaitCommand_10001(object sender, ElapsedEventArgs e)
        {
            FenreRelCommunications.Parameter.MutiOsciOrder[1] = false;
        }

        /// <summary>
        /// Rebuilds a single black curve from xAxisDataOrignal and m_yAxisDataList4, then restyles
        /// the pane. The loop length comes from m_Recording5.Count.
        /// </summary>
        public void ChartCreate()
        {
            float tagFontSize = 10;
            ZedGraph.GraphPane myPane = m_ZedGraphControl.GraphPane;
            myPane.Legend.Position = ZedGraph.LegendPos.BottomFlushLeft;
            myPane.Legend.IsShowLegendSymbols = false;
            myPane.Legend.FontSpec.Size = tagFontSize;
            myPane.CurveList.Clear();

            ZedGraph.PointPairList list1 = new ZedGraph.PointPairList();
            // Any exception, such as an index past the end of either source list, ends the loop
            // silently. Points already added stay and are still plotted.
            try
            {
                for (int i = 0; i < FenreRelCommunications.Parameter.m_Recording5.Count; i++)
                {
                    list1.Add(FenreRelCommunications.Parameter.xAxisDataOrignal[i], FenreRelCommunications.Parameter.m_yAxisDataList4[i]);
                }
            }
            catch (Exception)
            {
            }
            myPane.AddCurve("", list1, System.Drawing.Color.Black, ZedGraph.SymbolType.None);

            SetupDefaultChart(myPane, tagFontSize);
        }

        /// <summary>
        /// The shared default style used by the curve builders. It attaches every handler exactly
        /// once by removing it before adding it. It formats both axes with Mag 0 and zero grace,
        /// marks the control loaded and applies deferred rider data.
        /// </summary>
        private void SetupDefaultChart(ZedGraph.GraphPane myPane, float tagFontSize)
        {
            m_ZedGraphControl.MouseMoveEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseMoveEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
            m_ZedGraphControl.MouseDownEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
            m_ZedGraphControl.MouseUpEvent -= new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
            m_ZedGraphControl.ContextMenuBuilder -= new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            m_ZedGraphControl.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            m_ZedGraphControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.zedGraphControl1_MouseWheel);
            m_ZedGraphControl.ZoomEvent -= new ZedGraph.ZedGraphControl.ZoomEventHandler(this.ZoomEventHandler);
            m_ZedGraphControl.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(this.ZoomEventHandler);

            myPane.Title.IsVisible = false;

            myPane.YAxis.Title.IsVisible = false;
            myPane.YAxis.Title.Text = "第一条Y轴标题";
            myPane.YAxis.Scale.FontSpec.Size = tagFontSize;
            myPane.YAxis.Scale.Format = "F0";
            myPane.YAxis.Scale.Mag = 0;
            myPane.YAxis.MajorGrid.IsZeroLine = true;
            myPane.YAxis.Scale.MaxGrace = 0.0;
            myPane.YAxis.Scale.MinGrace = 0.0;

            myPane.YAxis.Scale.FontSpec.FontColor = System.Drawing.Color.Red;
            myPane.YAxis.Title.FontSpec.FontColor = System.Drawing.Color.Red;
            myPane.YAxis.Color = System.Drawing.Color.Red;

            myPane.XAxis.Scale.FontSpec.Size = tagFontSize;
            myPane.XAxis.Title.IsVisible = false;
            myPane.XAxis.Title.FontSpec.Size = tagFontSize;
            myPane.XAxis.Scale.Format = "#,#.######";
            myPane.XAxis.Scale.Mag = 0;
            myPane.XAxis.MajorGrid.IsZeroLine = true;
            myPane.XAxis.Scale.MaxGrace = 0.0;
            myPane.XAxis.Scale.MinGrace = 0.0;

            // Refresh after Invalidate paints right away, so the new curves appear before control
            // returns to the caller.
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
    }
}
