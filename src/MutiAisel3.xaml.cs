/*
 * Hosts a WinForms ZedGraph chart inside a WPF user control and plots data held in the shared
 * Parameter lists. The build routines (ChartCreate, curveOne to curveFour, iniData, test and
 * iniChartAgain) style the single GraphPane, add curves where they have any, re-attach the mouse,
 * zoom and context-menu handlers, then set m_IsLoaded and apply rider settings that were held back
 * until load. A background thread started in the constructor calls ChartCreate on the UI thread
 * while its order flag is set. Context-menu commands arrive through ZedGraphContextMenuHandler
 * events and are handled here. Zoom and mouse actions go out through public events keyed by pane
 * title and X-axis title, the Simulation methods let another pane replay them, and two flags keep
 * real and replayed input from feeding back into each other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using ZedGraph;
using FenreRelServoForUserTools;
using System.Windows;
using System.Windows.Controls;
using FenreRelCommunications;
using System.Windows.Forms;
using System.Timers;

namespace OscilloscopeLibrary
{
  /// <summary>
	/// Interaction logic for MutiAisel3.xaml
	/// </summary>
	public partial class MutiAisel3 : System.Windows.Controls.UserControl
	{
    /// <summary>
    /// Mouse events are raised with the pane title and the X-axis title ahead of the mouse
    /// arguments, so a listener that serves several panes can tell which pane sent them.
    /// </summary>
    public event MutiAisel3MouseEventHandler ZedGraphMouseMoveEvent;
    public event MutiAisel3MouseEventHandler ZedGraphMouseDownEvent;
    public event MutiAisel3MouseEventHandler ZedGraphMouseUpEvent;
    /// <summary>
    /// ZoomEvent fires on every zoom of this pane. ZoomEventForConnectedX fires as well only while
    /// connected-X mode is on, and InitConnectedX also fires it when that mode is set or toggled.
    /// </summary>
    public event MutiAisel3ZoomEventHandler ZoomEvent;
    public event MutiAisel3ZoomEventHandler ZoomEventForConnectedX;
    /// <summary>
    /// Raised from InitConnectedX with the message "True" or "False" whenever connected-X mode is
    /// set through SetConncetedX or toggled from the menu.
    /// </summary>
    public event MutiAise13SimpleEventHandler SetConnectedXEvent;

    public event SimpleEvent PropertiesEvent;

    public event SimpleEvent ZoomModeChangedEvent;
    /// <summary>
    /// Raised with null arguments when SetMarker picks a marker type, and with the delta arguments
    /// each time MarkersDeltaChangedHandler runs.
    /// </summary>
    public event MarkersDeltaChangedEvent MarkersSetEvent;
    public event SimpleEvent RidersSetEvent;

    ZedGraphControl m_ZedGraphControl = null;
    /// <summary>
    /// Builds the chart's context menu on demand and raises the menu-command events that the
    /// constructor routes to the handlers below.
    /// </summary>
    ZedGraphContextMenuHandler m_ZedGraphContextMenuHandler = null;
    /// <summary>
    /// These two lists grow in step: each recorded mouse event sits at the same index as its
    /// "Wheel", "Down" or "Up" tag. Both stay null until the first event is recorded.
    /// </summary>
    List<System.Windows.Forms.MouseEventArgs> m_MouseEventsList = null;
    List<string> m_MouseEventsTypeList = null;

    /// <summary>
    /// The rider type last requested through SetRiders. GraphRidersData reports it even when no
    /// Riders object exists.
    /// </summary>
    GraphRidersType m_GraphRidersType = GraphRidersType.NoRiders;

    /// <summary>
    /// Both stay null while no markers or riders are shown. The mouse and zoom handlers check for
    /// null before passing events on to them.
    /// </summary>
    Markers m_Marker = null;
    Riders m_Riders = null;

    /// <summary>
    /// m_IsLoaded becomes true once one of the build routines has run. Until then the
    /// GraphRidersData setter parks its value in m_RiderToSetAfterLoad instead of applying it.
    /// </summary>
    bool m_IsLoaded = false;
    RidersData m_RiderToSetAfterLoad = null;

    /// <summary>
    /// Y coordinate of the last replayed middle-button press. MouseMoveEventSimulation reuses it to
    /// hold the vertical position of a replayed drag fixed.
    /// </summary>
    int m_YForConnectedPane = 0;
    /// <summary>
    /// The two flags keep real and replayed input apart. While m_IsSimulatingMouseEvent is set,
    /// this control's own mouse handlers return at once. While m_IsRealMouseEvent is set, the
    /// Simulation methods ignore calls that arrive during handling of a real event.
    /// </summary>
    bool m_IsSimulatingMouseEvent = false;
    bool m_IsRealMouseEvent = false;
    /// <summary>
    /// Set by every construction, so with several of these controls in use it refers to the one
    /// built last.
    /// </summary>
    public static MutiAisel3 instance;
    /// <summary>
    /// lockNum gates the one-time clearChart call in WaitCommand_9002. WaitCommand_9000 and
    /// WaitCommand_9003 set it back to zero.
    /// </summary>
    public int lockNum;
    public bool clearStatus = true;
    /// <summary>
    /// Creates the WinForms chart, places it in the WPF host and routes every context-menu command
    /// to its handler. The mouse, wheel, zoom and menu-builder handlers are attached later by the
    /// build routines, not here.
    /// </summary>
    public MutiAisel3()
		{
			InitializeComponent();
      instance = this;
      m_IsLoaded = false;
      m_RiderToSetAfterLoad = null;

      // The ZedGraph control is a WinForms control, so it is shown through windowsFormsHost1
      // rather than placed in the WPF tree directly.
      m_ZedGraphControl = new ZedGraphControl();
      windowsFormsHost1.Child = m_ZedGraphControl;

      m_ZedGraphContextMenuHandler = new ZedGraphContextMenuHandler();

      // Each menu action is routed to a handler in this class. The menu's items are built each
      // time it opens, in MyContextMenuBuilder.
      m_ZedGraphContextMenuHandler.ZommModeChangedEvent += new SimpleEvent( ZommModeChangedEventHandler );
      m_ZedGraphContextMenuHandler.MeasureEvent += new SimpleEvent( MeasureEventHandler );
      m_ZedGraphContextMenuHandler.UndoZoomEvent += new SimpleEvent( UndoZoomEventHandler );
      m_ZedGraphContextMenuHandler.ResetGraphEvent += new SimpleEvent( ResetGraphEventHandler );
      m_ZedGraphContextMenuHandler.ConnectedXEvent += new SimpleEvent( ConnectedXEventHandler );
      m_ZedGraphContextMenuHandler.SeeAllEvent += new SimpleEvent( SeeAllEventHandler );
      m_ZedGraphContextMenuHandler.PropertiesEvent += new SimpleEvent( PropertiesEventHandler );
      m_ZedGraphContextMenuHandler.SetMarkerEvent += new SimpleEvent( SetMarkerEventHandler );
      m_ZedGraphContextMenuHandler.ZoomToMerkersEvent += new SimpleEvent( ZoomToMerkersEventHandler );
      m_ZedGraphContextMenuHandler.ResetMarkersPositionEvent += new SimpleEvent( ResetMarkersPositionEventHandler );
      m_ZedGraphContextMenuHandler.SetRidersEvent += new SimpleEvent( SetRidersEventHandler );
      m_ZedGraphContextMenuHandler.CopyChartImageEvent += new SimpleEvent( CopyChartImageEventHandler );
      m_ZedGraphContextMenuHandler.CopyAllChartsImageEvent += new SimpleEvent( CopyAllChartsImageEventHandler );
      m_ZedGraphContextMenuHandler.ResetRidersPositionEvent += new SimpleEvent( ResetRidersPositionEventHandler );

      m_MouseEventsList = null;
      m_MouseEventsTypeList = null;
      m_IsSimulatingMouseEvent = false;
      m_IsRealMouseEvent = false;

      // Background polling loop: once a second, while the page's order flag for this pane,
      // Parameter.MutiOsciOrder[2], is set, the chart is rebuilt from the recorded data. The thread is marked as background, so it does not keep
      // the process alive. It never exits and keeps running for the life of the process.
      new Thread(new ThreadStart(() =>
            {
                while (true)
                {
                    if (Parameter.MutiOsciOrder[2] == true)
                    {
                        // Dispatcher.Invoke waits until ChartCreate has finished on the UI thread,
                        // so the one-second sleep below only starts after the rebuild is done.
                        this.Dispatcher.Invoke(new System.Action(() =>
                        {
                            ChartCreate();
                        }), null);                      
                    }
                    Thread.Sleep(1000);
                }
            })) { IsBackground = true }.Start();
		}

    /// <summary>
    /// Runs the base styling and handler wiring in test once the control is in the visual tree,
    /// which also marks the control as loaded.
    /// </summary>
    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        test();
    }
    /// <summary>
    /// Builds one line from parallel lists, pairing the X and Y values index by index. When
    /// x2PointsList is given it supplies the X values in place of xPointsList.
    /// </summary>
    public void AddLine(List<double> xPointsList,
                           List<double> pointsList,
                           Color lineColor,
                           string lineName,
                           DashStyle lineStyle = DashStyle.Solid,
                           bool isX2Axis = false,
                           List<double> x2PointsList = null)
    {
        PointPairList ppl = null;

        if ( x2PointsList == null )
        {
          ppl = new PointPairList( xPointsList.ToArray(), pointsList.ToArray() );
        }
        else
        {
          ppl = new PointPairList( x2PointsList.ToArray(), pointsList.ToArray() );
        }

        lineName = "";
        LineItem li = new LineItem( lineName, ppl, lineColor, SymbolType.None);
        li.Line.Style = lineStyle;
        m_ZedGraphControl.GraphPane.CurveList.Add( li );

        // The marker readout depends on the curves under the markers, so it is recomputed after
        // each added line.
        if ( m_Marker != null )
        {
          m_Marker.UpdateDeltaChanged();
        }
    
        // Rescales to the data only while the zoom stack holds fewer than two states. After deeper
        // zooming the user's view is kept as it is.
        if ( m_ZedGraphControl.GraphPane.ZoomStack.Count < 2 )
        {
          m_ZedGraphControl.RestoreScale( m_ZedGraphControl.GraphPane, false );
        }
    }

    public void SetChartTitle(string title)
    {
      m_ZedGraphControl.GraphPane.Title.Text = title;
    }

    public void SetChartColor(Color chartColor)
    {
      // The start and end colors are the same, so the gradient fill comes out as one solid color.
      m_ZedGraphControl.GraphPane.Chart.Fill =
                                      new ZedGraph.Fill(chartColor, chartColor, 0);
    }

    public void SetGridLinesColor(Color linesColor)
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

    public void IsXAxisLogarithmic(bool isLogarithmic)
    {
      if (isLogarithmic == true)
      {
        m_ZedGraphControl.GraphPane.XAxis.Type = AxisType.Log;
      }
      else
      {
        m_ZedGraphControl.GraphPane.XAxis.Type = AxisType.Linear;
      }

      // AxisChange recomputes the scale so the new axis type is in effect before the next paint.
      m_ZedGraphControl.AxisChange();
    }

    /// <summary>
    /// Empties every curve's point list and then drops the curves. The cast expects each curve's
    /// points to be a PointPairList, which is what every curve added in this class uses.
    /// </summary>
    public void Clear()
    {
      foreach (CurveItem curveItem in m_ZedGraphControl.GraphPane.CurveList)
      {
        ((PointPairList)curveItem.Points).Clear();
      }

      m_ZedGraphControl.GraphPane.CurveList.Clear();

      // Forces a full collection and waits for pending finalizers, so the memory held by the
      // emptied point lists is reclaimed now and not at some later collection.
      System.GC.Collect();
      System.GC.WaitForPendingFinalizers();

      m_ZedGraphControl.Invalidate();
    }

    /// <summary>
    /// Reuses the menu handler, so zoomType is expected to be "XY", "X" or "Y". Any other string
    /// leaves the zoom flags and label unchanged but still raises ZoomModeChangedEvent.
    /// </summary>
    public void SetZoomType(string zoomType)
    {
      ZommModeChangedEventHandler( m_ZedGraphControl,
                                   new FenreRelSimpleEventArgs(zoomType) );
    }

    /// <summary>
    /// Replaces any current marker with a new one of the requested type. Only VertialMarkers and
    /// HorizontalMarkers create a marker. Any other value ends with no marker and the XY-delta
    /// label showing. MarkersSetEvent subscribers are told afterwards.
    /// </summary>
    public void SetMarker(GraphMarkersType selectedMarker)
    {
      if ( m_Marker != null )
      {
        m_Marker.Clear();
        m_Marker = null;
        // Clearing the legend's cross-point values keeps readings from the removed marker off the
        // legend.
        m_ZedGraphControl.GraphPane.Legend.CurvsPositionForMarkers = null;
        m_ZedGraphControl.Invalidate();
      }

      LABEL_MarkerData.Visibility = System.Windows.Visibility.Hidden;
      LABEL_XYDelta.Visibility = System.Windows.Visibility.Visible;

      if ( selectedMarker == GraphMarkersType.VertialMarkers )
      {
        m_Marker = new Markers( m_ZedGraphControl.GraphPane,
                                GraphMarkersType.VertialMarkers );
        // The handler is attached before UpdateDeltaChanged, so anything that call raises reaches
        // MarkersDeltaChangedHandler and fills LABEL_MarkerData.
        m_Marker.MarkersDeltaChanged += new MarkersDeltaChangedEvent( MarkersDeltaChangedHandler );
        m_Marker.UpdateDeltaChanged();
        LABEL_MarkerData.Visibility = System.Windows.Visibility.Visible;
        LABEL_XYDelta.Visibility = System.Windows.Visibility.Hidden;
      }
      else if ( selectedMarker == GraphMarkersType.HorizontalMarkers )
      {
        m_Marker = new Markers( m_ZedGraphControl.GraphPane,
                                GraphMarkersType.HorizontalMarkers );
        m_Marker.MarkersDeltaChanged += new MarkersDeltaChangedEvent( MarkersDeltaChangedHandler );
        m_Marker.UpdateDeltaChanged();
        LABEL_MarkerData.Visibility = System.Windows.Visibility.Visible;
        LABEL_XYDelta.Visibility = System.Windows.Visibility.Hidden;
      }

      m_ZedGraphControl.Invalidate();

      if ( MarkersSetEvent != null )
      {
        // MarkersSetEvent carries null arguments here, unlike the delta updates sent from
        // MarkersDeltaChangedHandler.
        MarkersSetEvent( this, null );
      }
    }

    /// <summary>
    /// Discards any current riders and, unless NoRiders is asked for, builds new ones for the pane.
    /// If Riders throws Riders_XForAllCurvesNotFound_Exception, the menu's rider type is reset to
    /// NoRiders, a message box is shown and no riders remain.
    /// </summary>
    public void SetRiders(GraphRidersType selectedRiders)
    {
      m_GraphRidersType = selectedRiders;

      if ( m_Riders != null )
      {
        m_Riders.Clear();
        m_Riders = null;
      }

      if ( selectedRiders != GraphRidersType.NoRiders )
      {
        try
        {
          m_Riders = new Riders( m_ZedGraphControl.GraphPane,
                                     m_GraphRidersType );
        }
        catch ( Riders_XForAllCurvesNotFound_Exception )
        {
          m_ZedGraphContextMenuHandler.RidersType = GraphRidersType.NoRiders;

          System.Windows.Forms.MessageBox.Show( "--", "Tips" );

          m_Riders = null;
        }
      }

      m_ZedGraphControl.Invalidate();
    }

    /// <summary>
    /// Expects a rectangle in the form GetZoom returns. Left and Right give the X range; Top and
    /// Bottom give the Y range, with Top as the lower Y value. For X 0..10 and Y -5..5 the
    /// rectangle is (0, -5, 10, 10), so Right is 10 and Bottom is 5. A rectangle equal to the
    /// current scales returns early, leaving auto-scaling switched on if it was.
    /// </summary>
    public void SetZoom(RectangleF rect)
    {
      if ( (rect.Left == m_ZedGraphControl.GraphPane.XAxis.Scale.Min) &&
           (rect.Top == m_ZedGraphControl.GraphPane.YAxis.Scale.Min) &&
           (rect.Right == m_ZedGraphControl.GraphPane.XAxis.Scale.Max) &&
           (rect.Bottom == m_ZedGraphControl.GraphPane.YAxis.Scale.Max) )
      {
        return;
      }

      // Auto-scaling is switched off so later scale recalculation keeps these explicit limits
      // instead of fitting the data again.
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
    /// Packs the current X and Y ranges into a rectangle of minimum corner plus width and height,
    /// the same shape SetZoom reads and ZoomEventHandler sends. Values are narrowed to float.
    /// </summary>
    public RectangleF GetZoom()
    {
      return new RectangleF( (float)m_ZedGraphControl.GraphPane.XAxis.Scale.Min,
                             (float)m_ZedGraphControl.GraphPane.YAxis.Scale.Min,
                             (float)(m_ZedGraphControl.GraphPane.XAxis.Scale.Max - 
                                     m_ZedGraphControl.GraphPane.XAxis.Scale.Min),
                             (float)(m_ZedGraphControl.GraphPane.YAxis.Scale.Max -
                                     m_ZedGraphControl.GraphPane.YAxis.Scale.Min) );
    }

    /// <summary>
    /// Sets connected-X directly and then announces the new state through InitConnectedX, which
    /// also updates the "(C)" label.
    /// </summary>
    public void SetConncetedX(bool isConnectedX)
    {
      m_ZedGraphControl.IsConnectedX = isConnectedX;
      InitConnectedX();
    }

    public void IsPropertiesEnabled(bool isPropertiesEnabled)
    {
      this.m_ZedGraphContextMenuHandler.IsPropertiesEnabled = isPropertiesEnabled;
    }

    public CurveList GetAllCurves()
    {
      return m_ZedGraphControl.GraphPane.CurveList;
    }

    /// <summary>
    /// Wheel events are recorded only while connected-X mode is off. During a replay they are
    /// ignored.
    /// </summary>
    protected void zedGraphControl1_MouseWheel(object sender, MouseEventArgs e)
    {
      if ( m_IsSimulatingMouseEvent == true )
      {
        return;
      }

      // m_IsRealMouseEvent brackets the handling, so replays that other panes ask for in the
      // meantime are refused.
      m_IsRealMouseEvent = true;

      if ( m_ZedGraphControl.IsConnectedX == false )
      {
        if ( m_MouseEventsList == null )
        {
          m_MouseEventsList = new List<MouseEventArgs>();
        }

        if ( m_MouseEventsTypeList == null )
        {
          m_MouseEventsTypeList = new List<string>();
        }

        m_MouseEventsList.Add( e );
        m_MouseEventsTypeList.Add( "Wheel" );
      }

      m_IsRealMouseEvent = false;
    }

    /// <summary>
    /// Returning true tells ZedGraph the event is handled and its own processing is skipped.
    /// Markers get the release first, then riders. Only if neither claims it is the release either
    /// passed to connected panes or recorded as an "Up" event.
    /// </summary>
    bool zedGraphControl1_MouseUpEvent( ZedGraphControl sender,
                                        MouseEventArgs e )
    {
      // The drag-delta text is cleared on every release, including replayed ones, because this
      // runs before the replay check.
      LABEL_XYDelta.Content = "";
      if ( m_IsSimulatingMouseEvent == true )
      {
        return true;
      }

      m_IsRealMouseEvent = true;

      // With markers present, the marker readout replaces the XY-delta label on release.
      if ( m_Marker != null )
      {
        LABEL_MarkerData.Visibility = System.Windows.Visibility.Visible;
        LABEL_XYDelta.Visibility = System.Windows.Visibility.Hidden;
        if ( m_Marker.Marker_MouseUpEvent( sender, e ) == true )
        {
          return true;
        }
      }
      
      if ( m_Riders != null )
      {
        if ( m_Riders.Marker_MouseUpEvent( sender, e ) == true )
        {
          return true;
        }
      }

      // In connected-X mode with horizontal zoom on and measuring off, the release is passed to
      // listeners so other panes can replay it. Otherwise it is recorded here.
      if ( (m_ZedGraphControl.IsConnectedX == true) && 
           (m_ZedGraphControl.IsEnableHZoom == true) &&
           (m_ZedGraphControl.IsMeasuring == false) )
      {
        if ( ZedGraphMouseUpEvent != null )
        {
          ZedGraphMouseUpEvent( m_ZedGraphControl.GraphPane.Title.Text,
                                m_ZedGraphControl.GraphPane.XAxis.Title.Text,
                                e );
        }
      }
      else
      {
        if ( m_MouseEventsList == null )
        {
          m_MouseEventsList = new List<MouseEventArgs>();
        }

        if ( m_MouseEventsTypeList == null )
        {
          m_MouseEventsTypeList = new List<string>();
        }

        m_MouseEventsList.Add( e );
        m_MouseEventsTypeList.Add( "Up" );
      }

      m_IsRealMouseEvent = false;

      return false;
    }

    /// <summary>
    /// Routes a press the same way as the release handler: markers first, then riders, then either
    /// forwarding to connected panes or recording as a "Down" event.
    /// </summary>
    bool zedGraphControl1_MouseDownEvent( ZedGraphControl sender, 
                                          MouseEventArgs e )
    {
      if ( m_IsSimulatingMouseEvent == true )
      {
        return true;
      }

      m_IsRealMouseEvent = true;

      if (m_Marker != null)
      {
        if (m_Marker.Marker_MouseDownEvent(sender, e) == true)
        {
          return true;
        }
      }

      
      if (m_Riders != null)
      {
        if (m_Riders.Marker_MouseDownEvent(sender, e) == true)
        {
          return true;
        }
      }

      if ( (m_ZedGraphControl.IsConnectedX == true) && 
           (m_ZedGraphControl.IsEnableHZoom == true) &&
           (m_ZedGraphControl.IsMeasuring == false) )
      {
        if ( ZedGraphMouseDownEvent != null )
        {
          ZedGraphMouseDownEvent( m_ZedGraphControl.GraphPane.Title.Text,
                                  m_ZedGraphControl.GraphPane.XAxis.Title.Text,
                                  e );
        }
      }
      else
      {
        if ( m_MouseEventsList == null )
        {
          m_MouseEventsList = new List<MouseEventArgs>();
        }

        if ( m_MouseEventsTypeList == null )
        {
          m_MouseEventsTypeList = new List<string>();
        }

        m_MouseEventsList.Add( e );
        m_MouseEventsTypeList.Add( "Down" );
      }

      m_IsRealMouseEvent = false;

      return false;
    }

    /// <summary>
    /// Updates hover cursors and drag state for markers and riders, forwards the move in
    /// connected-X mode, and refreshes the coordinate and drag-delta labels. Unlike the press and
    /// release handlers it returns false for every real event, so ZedGraph's own move handling
    /// still runs.
    /// </summary>
    bool zedGraphControl1_MouseMoveEvent( ZedGraphControl sender, 
                                          MouseEventArgs e )
    {
      if ( m_IsSimulatingMouseEvent == true )
      {
        return true;
      }

      m_IsRealMouseEvent = true;

      bool isMarkerMouseover = false;

      if (m_Marker != null)
      {
        bool isMarkerMoved = m_Marker.Marker_MouseMoveEvent(sender, e,
                                                ref isMarkerMouseover);

        // Vertical markers are dragged sideways and horizontal markers up and down, so each gets
        // the matching resize cursor while the mouse is over one.
        if (m_Marker.MarkersType == GraphMarkersType.VertialMarkers)
        {
          m_ZedGraphControl.IsSizeWECursor = isMarkerMouseover;
        }
        else if (m_Marker.MarkersType == GraphMarkersType.HorizontalMarkers)
        {
          m_ZedGraphControl.IsSizeNSCursor = isMarkerMouseover;
        }

        if (isMarkerMoved == true)
        {
          m_ZedGraphControl.Invalidate();
        }
      }

      
      if (m_Riders != null)
      {
        bool isRiderMouseover = false;

        bool isRidersMoved = m_Riders.Marker_MouseMoveEvent(sender, e,
                                                     ref isRiderMouseover);

        // With riders present this overrides the marker cursor choice: the west-east cursor shows
        // if either a marker or a rider is under the mouse.
        if ((isMarkerMouseover == false) && (isRiderMouseover == false))
        {
          m_ZedGraphControl.IsSizeWECursor = false;
        }
        else
        {
          m_ZedGraphControl.IsSizeWECursor = true;
        }

        if (isRidersMoved == true)
        {
          m_ZedGraphControl.Invalidate();

          // A rider drag is reported at once, so listeners can follow rider positions while they
          // move.
          if (RidersSetEvent != null)
          {
            RidersSetEvent(this, new FenreRelSimpleEventArgs());
          }
        }

      }

      // Moves are forwarded whenever connected-X is on, whatever the zoom mode or measuring state,
      // unlike presses and releases.
      if ( (m_ZedGraphControl.IsConnectedX == true) )
      {
        if ( ZedGraphMouseMoveEvent != null )
        {
          ZedGraphMouseMoveEvent( m_ZedGraphControl.GraphPane.Title.Text,
                                  m_ZedGraphControl.GraphPane.XAxis.Title.Text,
                                  e );
        }
      }

      PointF mousePoint = new PointF( (float)e.X, (float)e.Y );
      // FindChartRect returns null when the point lies outside every chart area, and both labels
      // are then blanked.
      GraphPane mousePane = sender.MasterPane.FindChartRect( mousePoint );

      if ( mousePane != null )
      {
        double xValue, yValue;

        mousePane.ReverseTransform( mousePoint, out xValue, out yValue );
        // The E05 format gives five decimals in scientific form, so 1234.5 is shown as
        // 1.23450E+003.
        LABEL_XYLocation.Content = "(" + xValue.ToString( "E05" ) + ", " +
                                    yValue.ToString( "E05" ) + ")";

        // While GetDragRectDelta reports true, the drag's X and Y extent replaces the marker
        // readout.
        if ( m_ZedGraphControl.GetDragRectDelta( out xValue, out yValue ) == true )
        {
          LABEL_MarkerData.Visibility = System.Windows.Visibility.Hidden;
          LABEL_XYDelta.Visibility = System.Windows.Visibility.Visible;
          LABEL_XYDelta.Content = "(DX=" + xValue.ToString( "E05" ) + ", " +
                                   "DY=" + yValue.ToString( "E05" ) + ")";
        }
      }
      else
      {
        LABEL_XYLocation.Content = string.Empty;
        LABEL_XYDelta.Content = string.Empty;
      }

      m_IsRealMouseEvent = false;

      return false;
    }

    /// <summary>
    /// Replays a release from another pane. The replayed press forces X-only zoom, so afterwards
    /// the zoom mode is restored from the label: "Zoom XY" with the five-character "Zoom " prefix
    /// removed gives "XY".
    /// </summary>
    public void MouseUpEventSimulation( MouseEventArgs e )
    {
      if ( m_IsRealMouseEvent == true ) return;

      m_IsSimulatingMouseEvent = true;

      m_ZedGraphControl.MouseUpEventSimulation( m_ZedGraphControl, e );

      string zoomMode = ((string)LABEL_ZoomType.Content).Substring("Zoom ".Length);

      ZommModeChangedEventHandler( this, new FenreRelSimpleEventArgs( zoomMode ) );

      m_IsSimulatingMouseEvent = false;
    }

    /// <summary>
    /// Replays a press from another pane. Calls that arrive during a real event or during another
    /// replay are dropped.
    /// </summary>
    public void MouseDownEventSimulation( MouseEventArgs e )
    {
      if ( m_IsRealMouseEvent == true ) return;
      if ( m_IsSimulatingMouseEvent == true ) return;

      m_IsSimulatingMouseEvent = true;

      // The middle button's Y is saved so that MouseMoveEventSimulation can pin later replayed
      // moves to it.
      if ( e.Button == MouseButtons.Middle )
      {
        m_YForConnectedPane = e.Y;
      }

      // Horizontal zoom on and vertical zoom off, so a drag replayed here changes only the X range
      // of this pane.
      m_ZedGraphControl.IsEnableHZoom = true;
      m_ZedGraphControl.IsEnableVZoom = false;
      m_ZedGraphControl.MouseDownEventSimulation( m_ZedGraphControl, e );

      m_IsSimulatingMouseEvent = false;
    }

    public void MouseMoveEventSimulation( MouseEventArgs e )
    {
      if ( m_IsRealMouseEvent == true ) return;

      m_IsSimulatingMouseEvent = true;

      // For a middle-button move only X comes from the source pane, and Y is replaced with the
      // saved press position. A press at Y=120 followed by a move to (300, 40) is replayed as
      // (300, 120).
      if ( e.Button == MouseButtons.Middle )
      {
        e = new MouseEventArgs( e.Button, e.Clicks, e.X, 
                                m_YForConnectedPane, e.Delta );
      }

      m_ZedGraphControl.MouseMoveEventSimulation( m_ZedGraphControl, e );

      m_IsSimulatingMouseEvent = false;
    }

    /// <summary>
    /// Applies another pane's X range here and leaves the Y range untouched.
    /// </summary>
    public void ZoomSimulation( RectangleF zoomRect )
    {
      if ( m_IsRealMouseEvent == true ) return;
      // A replayed zoom is ignored unless this pane is itself in connected-X mode.
      if ( m_ZedGraphControl.IsConnectedX == false ) return;

      m_ZedGraphControl.GraphPane.XAxis.Scale.MaxAuto = false;
      m_ZedGraphControl.GraphPane.XAxis.Scale.MinAuto = false;

      m_ZedGraphControl.GraphPane.XAxis.Scale.Min = zoomRect.Left;
      m_ZedGraphControl.GraphPane.XAxis.Scale.Max = zoomRect.Right;

      // AxisChange recomputes ticks for the new range, and Refresh paints at once instead of
      // waiting for the next paint cycle.
      m_ZedGraphControl.AxisChange();
      m_ZedGraphControl.Refresh();
    }

    /// <summary>
    /// ZedGraph calls this each time it opens its context menu, and the handler class fills
    /// menuStrip with its own items.
    /// </summary>
    private void MyContextMenuBuilder( ZedGraphControl control,
                                       ContextMenuStrip menuStrip,
                                       System.Drawing.Point mousePt,
                                       ZedGraphControl.ContextMenuObjectState objState )
    {
      m_ZedGraphContextMenuHandler.BuildContextMenu( m_ZedGraphControl, menuStrip );
    }

    /// <summary>
    /// Maps "XY", "X" or "Y" to the horizontal and vertical zoom flags, the label text and the
    /// menu's checked mode. LABEL_ZoomType keeps the "Zoom " prefix, which MouseUpEventSimulation
    /// and ZoomToMerkersEventHandler strip off to recover the mode.
    /// </summary>
    void ZommModeChangedEventHandler( object sender, FenreRelSimpleEventArgs e )
    {
      if ( e.Message == "XY" )
      {
        m_ZedGraphControl.IsEnableHZoom = true;
        m_ZedGraphControl.IsEnableVZoom = true;
        LABEL_ZoomType.Content = "Zoom XY";
        m_ZedGraphContextMenuHandler.ContextMenuZoomMode = ZoomMode.XY;
      }
      else if ( e.Message == "X" )
      {
        m_ZedGraphControl.IsEnableHZoom = true;
        m_ZedGraphControl.IsEnableVZoom = false;
        LABEL_ZoomType.Content = "Zoom X";
        m_ZedGraphContextMenuHandler.ContextMenuZoomMode = ZoomMode.X;
      }
      else if ( e.Message == "Y" )
      {
        m_ZedGraphControl.IsEnableHZoom = false;
        m_ZedGraphControl.IsEnableVZoom = true;
        LABEL_ZoomType.Content = "Zoom Y";
        m_ZedGraphContextMenuHandler.ContextMenuZoomMode = ZoomMode.Y;
      }

      // Raised for any message, including one that matched no branch above.
      if ( ZoomModeChangedEvent != null )
      {
        ZoomModeChangedEvent( this, e );
      }
    }

    /// <summary>
    /// Toggles measuring. While measuring is on, presses and releases are recorded here instead of
    /// being forwarded to connected panes.
    /// </summary>
    void MeasureEventHandler( object sender, FenreRelSimpleEventArgs e )
    {
      if ( m_ZedGraphControl.IsMeasuring == false )
      {
        m_ZedGraphControl.IsMeasuring = true;
      }
      else
      {
        m_ZedGraphControl.IsMeasuring = false;
      }
    }

    /// <summary>
    /// Toggles connected-X and then announces the new state through InitConnectedX.
    /// </summary>
    void ConnectedXEventHandler( object sender, FenreRelSimpleEventArgs e )
    {
      if ( m_ZedGraphControl.IsConnectedX == false )
      {
        m_ZedGraphControl.IsConnectedX = true;
      }
      else
      {
        m_ZedGraphControl.IsConnectedX = false;
      }

      InitConnectedX();
    }

    /// <summary>
    /// Steps back one zoom state. ResetGraphEventHandler unwinds the whole stack instead.
    /// </summary>
    void UndoZoomEventHandler( object sender, FenreRelSimpleEventArgs e )
    {
      GraphPane pane = m_ZedGraphControl.GraphPane;

      if ( pane != null )
      {
        m_ZedGraphControl.ZoomOut( pane );
      }
    }

    /// <summary>
    /// Restores the scale, unwinds the whole zoom stack, redraws any markers at the restored scale,
    /// and restores the scale once more after the markers are redrawn.
    /// </summary>
    void ResetGraphEventHandler( object sender, FenreRelSimpleEventArgs e )
    {
      m_ZedGraphControl.RestoreScale( m_ZedGraphControl.GraphPane, true );

      GraphPane pane = m_ZedGraphControl.GraphPane;

      if ( pane != null )
      {
        m_ZedGraphControl.ZoomOutAll( pane );
      }

      if ( m_Marker != null )
      {
        m_Marker.Redraw();
      }

      m_ZedGraphControl.RestoreScale( m_ZedGraphControl.GraphPane, true );
    }

    /// <summary>
    /// For "X", the range is taken from the first and last point of the first curve only, so that
    /// curve is expected to be in X order. A curve with X from 0 to 49 gives an axis of 0..49. An
    /// empty pane or an empty first curve leaves the axis alone.
    /// </summary>
    void SeeAllEventHandler( object sender, FenreRelSimpleEventArgs e )
    {
      if ( e.Message == "X" )
      {
        if ( m_ZedGraphControl.GraphPane.CurveList.Count == 0 || m_ZedGraphControl.GraphPane.CurveList[0].Points.Count == 0 )
          return;
        // Auto-scaling is turned off so the limits taken from the data stay fixed.
        m_ZedGraphControl.GraphPane.XAxis.Scale.MaxAuto = false;
        m_ZedGraphControl.GraphPane.XAxis.Scale.MinAuto = false;

        PointPairList ppl =
          (PointPairList)((LineItem)m_ZedGraphControl.GraphPane.CurveList[0]).Points;

        m_ZedGraphControl.GraphPane.XAxis.Scale.Min = ppl[0].X;
        m_ZedGraphControl.GraphPane.XAxis.Scale.Max = ppl[ppl.Count - 1].X;

        m_ZedGraphControl.AxisChange();
        m_ZedGraphControl.Refresh();
      }
    else if (e.Message == "Y")
    {
        m_ZedGraphControl.GraphPane.YAxis.Scale.MaxAuto = false;
        m_ZedGraphControl.GraphPane.YAxis.Scale.MinAuto = false;

        // Both bounds start at zero, so the Y range always includes zero: curves whose Y values
        // lie between 5 and 10 give an axis from 0 to 10. Empty curves are skipped. If the bounds
        // end up equal, for example when every value is zero, the limits are not changed.
        double max = 0;
        double min = 0;

        foreach ( CurveItem curveItem in m_ZedGraphControl.GraphPane.CurveList )
        {
          List<double> pointsList = ((PointPairList)curveItem.Points).Select(
                                     pointPair => pointPair.Y ).ToList();

          if ( pointsList.Count == 0 ) continue;

          if ( pointsList.Min() <= min )
          {
            min = pointsList.Min();
          }

          if ( pointsList.Max() >= max )
          {
            max = pointsList.Max();
          }
        }

        if ( max == min ) return;

        m_ZedGraphControl.GraphPane.YAxis.Scale.Min = min;
        m_ZedGraphControl.GraphPane.YAxis.Scale.Max = max;

        m_ZedGraphControl.AxisChange();
        m_ZedGraphControl.Refresh();
      }
    }


    /// <summary>
    /// Passes the menu's properties request on to this control's own PropertiesEvent subscribers.
    /// </summary>
    void PropertiesEventHandler( object sender, FenreRelSimpleEventArgs e )
    {
      if ( PropertiesEvent != null )
      {
        PropertiesEvent( this, new FenreRelSimpleEventArgs() );
      }
    }

    /// <summary>
    /// If the message does not parse as a marker type, markersType keeps the enum's default value
    /// and SetMarker is called with that.
    /// </summary>
    void SetMarkerEventHandler( object sender, FenreRelSimpleEventArgs e )
    {
      GraphMarkersType markersType;
      Enum.TryParse<GraphMarkersType>( e.Message, out markersType );

      this.SetMarker( markersType );

      m_ZedGraphControl.Invalidate();
    }

    void ResetMarkersPositionEventHandler( object sender, FenreRelSimpleEventArgs e )
    {
      m_Marker.ResetPosition( );
      m_ZedGraphControl.Invalidate();
    }

    /// <summary>
    /// Puts one rider per curve at the middle of the visible X range. For an axis from 0 to 100,
    /// every rider goes to 50.
    /// </summary>
    void ResetRidersPositionEventHandler( object sender, FenreRelSimpleEventArgs e )
    {
      double axisLength = m_ZedGraphControl.GraphPane.XAxis.Scale.Max - 
                          m_ZedGraphControl.GraphPane.XAxis.Scale.Min;

      double xPosition = m_ZedGraphControl.GraphPane.XAxis.Scale.Min +
                         (axisLength / 2);

      List<double> newRidersPositions = new List<double>();

      foreach ( CurveItem curve in m_ZedGraphControl.GraphPane.CurveList )
      {
        newRidersPositions.Add( xPosition );
      }

      m_Riders.RidersPositions = newRidersPositions;
      m_ZedGraphControl.Invalidate();
    }

    /// <summary>
    /// Zooms to the span between the two markers on the axis the markers measure, then restores the
    /// zoom mode that was active before. The mode is first switched to X or Y so the flags and
    /// label match the axis being changed. With MajorX 8 and MinorX 3 the X axis becomes 3..8,
    /// because the comparison puts the smaller value at Min whichever marker holds it.
    /// </summary>
    void ZoomToMerkersEventHandler( object sender, FenreRelSimpleEventArgs e )
    {
      // The label is read now because the mode switch below overwrites it.
      string zoomMode = (string)LABEL_ZoomType.Content;

      if ( m_Marker.MarkersType == GraphMarkersType.VertialMarkers )
      {
        this.ZommModeChangedEventHandler( this, 
           new FenreRelSimpleEventArgs( "X" ) );

        m_ZedGraphControl.GraphPane.XAxis.Scale.MaxAuto = false;
        m_ZedGraphControl.GraphPane.XAxis.Scale.MinAuto = false;

        if ( m_Marker.MajorX < m_Marker.MinorX )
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
        this.ZommModeChangedEventHandler( this, 
           new FenreRelSimpleEventArgs( "Y" ) );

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

      zoomMode = zoomMode.Substring( "Zoom ".Length );

      ZommModeChangedEventHandler( this, 
                                   new FenreRelSimpleEventArgs( zoomMode ) );
    }

    /// <summary>
    /// Parses the menu's rider type, applies it through SetRiders and tells RidersSetEvent
    /// subscribers. An unparsed message leaves ridersType at the enum's default value.
    /// </summary>
    void SetRidersEventHandler( object sender, FenreRelSimpleEventArgs e )
    {
      GraphRidersType ridersType;
      Enum.TryParse<GraphRidersType>( e.Message, out ridersType );

      this.SetRiders( ridersType );

      if (RidersSetEvent != null)
      {
        RidersSetEvent(this, new FenreRelSimpleEventArgs());
      }
    }

	  void CopyChartImageEventHandler( object sender, FenreRelSimpleEventArgs e )
	  {
		  m_ZedGraphControl.CopyToClip( m_ZedGraphControl.GraphPane );
	  }

	  void CopyAllChartsImageEventHandler( object sender, FenreRelSimpleEventArgs e )
	  {

	  }

	  /// <summary>
	  /// Sets connected-X and the "(C)" label but, unlike SetConncetedX, raises no events, so a
	  /// state received from another pane is not sent back out.
	  /// </summary>
	  public void SetConntedXEventHandler( bool isConnectedX )
    {
      m_ZedGraphControl.IsConnectedX = isConnectedX;

	  if ( m_ZedGraphControl.IsConnectedX == true )
	  {
		LABEL_IsConnected.Content = "(C)";
	  }
	  else
	  {
		LABEL_IsConnected.Content = "";
	  }
    }

    /// <summary>
    /// Called by ZedGraph after a zoom or pan. Markers and riders are told first so they follow the
    /// new scale. Then the new ranges are sent out as a rectangle in GetZoom's form.
    /// </summary>
    void ZoomEventHandler( ZedGraphControl sender,
                           ZoomState oldState,
                           ZoomState newState )
    {
      if ( m_Marker != null )
      {
        m_Marker.ZoomEventHandler( sender, oldState, newState );
        m_ZedGraphControl.Invalidate();
      }
    
      if ( m_Riders != null )
      {
        m_Riders.ZoomEventHandler( sender, oldState, newState );
        m_ZedGraphControl.Invalidate();
      }

      // The rectangle holds minimum X, minimum Y, width and height, the same layout GetZoom
      // returns.
      RectangleF zoomRect = new RectangleF( (float)m_ZedGraphControl.GraphPane.XAxis.Scale.Min,
                  (float)m_ZedGraphControl.GraphPane.YAxis.Scale.Min,
                  (float)(m_ZedGraphControl.GraphPane.XAxis.Scale.Max -
                          m_ZedGraphControl.GraphPane.XAxis.Scale.Min),
                  (float)(m_ZedGraphControl.GraphPane.YAxis.Scale.Max -
                          m_ZedGraphControl.GraphPane.YAxis.Scale.Min) );

      if ( ZoomEvent != null )
      {
        ZoomEvent( m_ZedGraphControl.GraphPane.Title.Text,
                   m_ZedGraphControl.GraphPane.XAxis.Title.Text,
                   zoomRect );
      }

      // Connected panes get the rectangle only while this pane is in connected-X mode. ZoomEvent
      // above goes out either way.
      if ( (m_ZedGraphControl.IsConnectedX == true) &&
           (ZoomEventForConnectedX != null) )
      {
        ZoomEventForConnectedX( m_ZedGraphControl.GraphPane.Title.Text,
                                m_ZedGraphControl.GraphPane.XAxis.Title.Text,
                                zoomRect );
      }
    }

    /// <summary>
    /// Writes the major marker's position and the gap between the two markers into
    /// LABEL_MarkerData: X and DX for vertical markers, Y and DY otherwise. Each point where the
    /// major marker crosses a curve is formatted and given to the legend. When the event carries no
    /// cross points, null is passed, which clears the legend values.
    /// </summary>
    public void MarkersDeltaChangedHandler(object sender,
                                MarkersDeltaChanged_EventArgs e)
    {
      if (m_Marker.MarkersType == GraphMarkersType.VertialMarkers)
      {
        LABEL_MarkerData.Content = "X=" + e.MajorLocation.X.ToString("E05") + "  DX=" +
          e.DeltaBetweenMarkers.ToString("E05");
      }
      else
      {
        LABEL_MarkerData.Content = "Y=" + e.MajorLocation.Y.ToString("E05") + "  DY=" +
          e.DeltaBetweenMarkers.ToString("E05");
      }

      List<string> curvesCrossPoints = null;

      if ( e.MajorMarkerCurvsCrossPoints != null )
      {
        curvesCrossPoints = new List<string>();

        foreach ( double value in e.MajorMarkerCurvsCrossPoints )
        {
          curvesCrossPoints.Add( value.ToString( "E05" ) );
        }
      }

      m_ZedGraphControl.GraphPane.Legend.CurvsPositionForMarkers = curvesCrossPoints;

      if (MarkersSetEvent != null)
      {
        MarkersSetEvent(this, e);
      }
    }

    /// <summary>
    /// The getter reads the WPF label rather than the pane, so the two agree only when the title is
    /// set through this property.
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
    /// The chart host is sized to the control minus the height of the status label row. A control
    /// 400 high with a label 25 high gives a chart 375 high.
    /// </summary>
    private void UserControl_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
    {
      windowsFormsHost1.Width = this.ActualWidth;
      windowsFormsHost1.Height = this.ActualHeight - LABEL_XYLocation.Height;

      BORDER_Status.Width = this.ActualWidth;
      BORDER_Bottom.Width = this.ActualWidth;

      m_ZedGraphControl.Invalidate();
    }

    /// <summary>
    /// LABEL_XYDelta and LABEL_MarkerData share the spot just right of the location label. Only one
    /// of them is made visible at a time.
    /// </summary>
    private void LABEL_XYLocation_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
    {
      Canvas.SetLeft( LABEL_XYDelta, LABEL_XYLocation.ActualWidth );
      Canvas.SetLeft( LABEL_MarkerData, LABEL_XYLocation.ActualWidth );
    }

    /// <summary>
    /// With no marker, a fresh MarkerData is returned as it is. Positions are copied only when the
    /// marker type is not NoMarkers.
    /// </summary>
    public MarkerData GraphMarkerData
    {
      get
      {
        MarkerData markerData = new MarkerData();

        if ( m_Marker == null )
        {
          return markerData;
        }

        markerData.MarkersType = m_Marker.MarkersType;

        if ( m_Marker.MarkersType != GraphMarkersType.NoMarkers )
        {
          markerData.MajorX = m_Marker.MajorX;
          markerData.MajorY = m_Marker.MajorY;
          markerData.MinorX = m_Marker.MinorX;
          markerData.MinorY = m_Marker.MinorY;
        }

        return markerData;
      }

      // Does nothing when value matches the current marker according to IsSameData. NoMarkers
      // removes any marker. Any other type replaces the marker with one built at the given
      // positions. The menu's marker type is updated in both cases.
      set
      {
        if ( value.IsSameData( m_Marker ) == true )
        {
          return;
        }

        if ( value.MarkersType == GraphMarkersType.NoMarkers )
        {
          if ( m_Marker != null )
          {
            m_Marker.Clear();
            m_Marker = null;
            m_ZedGraphControl.Invalidate();
          }

          LABEL_MarkerData.Visibility = System.Windows.Visibility.Hidden;
          LABEL_XYDelta.Visibility = System.Windows.Visibility.Visible;
          m_ZedGraphContextMenuHandler.MarkersType = value.MarkersType;
        }
        else
        {
          // The new markers take the place of the old ones, which are cleared first. The values
          // given are used as the start positions.
          if ( m_Marker != null )
          {
            // The old marker's handler is removed so that only the new marker feeds
            // MarkersDeltaChangedHandler.
            m_Marker.MarkersDeltaChanged -= new MarkersDeltaChangedEvent( MarkersDeltaChangedHandler );
            m_Marker.Clear();
          }
          m_Marker = new Markers( m_ZedGraphControl.GraphPane,
                                  value.MarkersType,
                                  value.MajorX, value.MajorY,
                                  value.MinorX, value.MinorY );
          m_Marker.MarkersDeltaChanged += new MarkersDeltaChangedEvent( MarkersDeltaChangedHandler );
          m_Marker.UpdateDeltaChanged();
          LABEL_MarkerData.Visibility = System.Windows.Visibility.Visible;
          LABEL_XYDelta.Visibility = System.Windows.Visibility.Hidden;
          m_ZedGraphContextMenuHandler.MarkersType = value.MarkersType;
          m_ZedGraphControl.Invalidate();
        }
      }
    }

    /// <summary>
    /// Reports the last requested rider type, plus rider positions when riders exist.
    /// </summary>
    public RidersData GraphRidersData
    {
      get
      {
        RidersData ridersData = new RidersData();
        ridersData.RiderType = m_GraphRidersType;

        if ( m_Riders != null )
        {
          ridersData.RidersXPosition = m_Riders.RidersPositions;
        }

        return ridersData;
      }
      // Before the chart is loaded the value is only stored, and the build routines pass it back
      // into this setter after load. After load the setter rebuilds the riders, applies the
      // positions, syncs the menu and drops the stored value.
      set
      {
        if ( m_IsLoaded == false )
        {
          m_RiderToSetAfterLoad = value;
          return;
        }

        // SetRiders can leave m_Riders null, for instance when its constructor throws, and the
        // positions and menu type are then skipped.
        this.SetRiders(value.RiderType);

        if ( m_Riders != null )
        {
          m_Riders.RidersPositions = value.RidersXPosition;
          m_ZedGraphContextMenuHandler.RidersType = value.RiderType;
          m_ZedGraphControl.Invalidate();
        }
        
        m_RiderToSetAfterLoad = null;
      }
    }

    /// <summary>
    /// Announces the connected-X state and sends the current ranges through ZoomEventForConnectedX
    /// so connected panes can line up. Both go out only when SetConnectedXEvent has a subscriber.
    /// The "(C)" label is updated either way.
    /// </summary>
    private void InitConnectedX()
    {
      if (SetConnectedXEvent != null)
      {
        // Joining the bool to an empty string turns it into "True" or "False".
        SetConnectedXEvent(m_ZedGraphControl.GraphPane.Title.Text,
                               m_ZedGraphControl.GraphPane.XAxis.Title.Text,
                               new FenreRelSimpleEventArgs("" +
                                    m_ZedGraphControl.IsConnectedX));

        RectangleF zoomRect = new RectangleF( (float)m_ZedGraphControl.GraphPane.XAxis.Scale.Min,
                                    (float)m_ZedGraphControl.GraphPane.YAxis.Scale.Min,
                                    (float)(m_ZedGraphControl.GraphPane.XAxis.Scale.Max -
                                            m_ZedGraphControl.GraphPane.XAxis.Scale.Min),
                                    (float)(m_ZedGraphControl.GraphPane.YAxis.Scale.Max -
                                            m_ZedGraphControl.GraphPane.YAxis.Scale.Min));

        if ( ZoomEventForConnectedX != null )
        {
          ZoomEventForConnectedX( m_ZedGraphControl.GraphPane.Title.Text,
                                  m_ZedGraphControl.GraphPane.XAxis.Title.Text,
                                  zoomRect );
        }
      }

	  if ( m_ZedGraphControl.IsConnectedX == true )
	  {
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

    /// <summary>
    /// Removing the handler before adding it leaves exactly one subscription however often this is
    /// called, since delegates for the same static method compare equal. The handler then supplies
    /// the axis' tick label text. The pane is returned unchanged.
    /// </summary>
    public static GraphPane SetNewYAxisStyle(GraphPane myPane,
                                          YAxis yAxis)
    {

      yAxis.ScaleFormatEvent -=
                      new Axis.ScaleFormatHandler( yAxis_ScaleFormatEvent );

      yAxis.ScaleFormatEvent +=
        new Axis.ScaleFormatHandler( yAxis_ScaleFormatEvent );

      return myPane;
    }

    public static GraphPane SetNewY2AxisStyle(GraphPane myPane,
                                          Y2Axis yAxis )
    {
      yAxis.ScaleFormatEvent -=
                    new Axis.ScaleFormatHandler( yAxis_ScaleFormatEvent );

      yAxis.ScaleFormatEvent +=
          new Axis.ScaleFormatHandler( yAxis_ScaleFormatEvent );

      return myPane;
    }

    /// <summary>
    /// Tick labels become whole numbers, so a tick at 1234.56 is shown as 1235.
    /// </summary>
    private static string yAxis_ScaleFormatEvent( GraphPane pane, Axis axis, double val, int index )
    {
      return val.ToString( "F0" );
    }

    /// <summary>
    /// Restyles the pane on the UI thread with a text X axis and three extra right-hand axes with
    /// fixed ranges of ±1000, ±5000 and ±8000. Each call appends three more axes to Y2AxisList
    /// instead of replacing the earlier ones. Like the other build routines, it re-attaches the
    /// handlers, marks the control as loaded and applies any held-back rider data.
    /// </summary>
    public void iniChartAgain()
    {
       this.Dispatcher.Invoke(new System.Action(() =>
        {
        float fontScale = 10;

        GraphPane myPane = m_ZedGraphControl.GraphPane;
        myPane.Legend.Position = LegendPos.BottomFlushLeft;
        myPane.Legend.IsShowLegendSymbols = false;
        myPane.Legend.FontSpec.Size = fontScale;

        // A text axis places points by their ordinal position and labels them from text labels,
        // not by X value on a number line.
        myPane.XAxis.Type = AxisType.Text;

        myPane.XAxis.MinorGrid.IsVisible = true;
        myPane.XAxis.Color = Color.Black;

        myPane.XAxis.MinorGrid.DashOff = 1.0F;
        myPane.XAxis.MinorGrid.DashOn = 1.0F;
        myPane.XAxis.MinorGrid.PenWidth = 1.0F;

        m_ZedGraphControl.AxisChange();
        m_ZedGraphControl.Invalidate();

       // Each handler is removed before it is added, so repeated calls leave a single subscription
       // rather than one per call. Delegates for the same instance method compare equal, so the
       // removal matches the earlier addition.
       m_ZedGraphControl.MouseMoveEvent -=
                       new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
       m_ZedGraphControl.MouseMoveEvent +=
                       new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);

       m_ZedGraphControl.MouseDownEvent -=
          new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
       m_ZedGraphControl.MouseDownEvent +=
          new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);

       m_ZedGraphControl.MouseUpEvent -=
          new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
       m_ZedGraphControl.MouseUpEvent +=
          new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);

       m_ZedGraphControl.ContextMenuBuilder -= new ZedGraphControl.ContextMenuBuilderEventHandler( MyContextMenuBuilder );
       m_ZedGraphControl.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler( MyContextMenuBuilder );

       m_ZedGraphControl.MouseWheel -= new MouseEventHandler( zedGraphControl1_MouseWheel );
       m_ZedGraphControl.MouseWheel += new MouseEventHandler( zedGraphControl1_MouseWheel );
       m_ZedGraphControl.ZoomEvent -=
          new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
       m_ZedGraphControl.ZoomEvent +=
          new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

      myPane.Title.IsVisible = false;

      myPane.YAxis.Title.IsVisible = false;
      myPane.YAxis.Title.Text = "第一条Y轴标题";

      myPane.YAxis.Scale.FontSpec.Size = fontScale;

      // The pattern groups thousands and shows up to six decimals without trailing zeros, so
      // 12345.5 is shown as 12,345.5. Mag 0 keeps ZedGraph from scaling labels by a power of ten
      // and showing that factor apart from them.
      myPane.YAxis.Scale.Format = "#,#.######";
      myPane.YAxis.Scale.Mag = 0;

      myPane.YAxis.MajorGrid.IsZeroLine = true;

      // Zero grace makes an auto-scaled range end at the data limits with no extra margin.
      myPane.YAxis.Scale.MaxGrace = 0;
      myPane.YAxis.Scale.MinGrace = 0;

      myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
      myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
      myPane.YAxis.Color = Color.Red;

      myPane.XAxis.Scale.FontSpec.Size = fontScale;

      myPane.XAxis.Title.IsVisible = true;
      myPane.XAxis.Title.FontSpec.Size = fontScale;

      myPane.XAxis.Scale.Format = "#,#.######";  
      myPane.XAxis.Scale.Mag = 0;

      myPane.XAxis.MajorGrid.IsZeroLine = true;

      myPane.XAxis.Scale.MaxGrace = 0;
      myPane.XAxis.Scale.MinGrace = 0;

        Y2Axis y2Axis1 = new Y2Axis();
        y2Axis1.IsVisible = true;
        // The position of an axis in Y2AxisList is the index that a curve with IsY2Axis set names
        // through YAxisIndex.
        myPane.Y2AxisList.Add( y2Axis1 );
        y2Axis1.Scale.FontSpec.FontColor = Color.Orange;
        y2Axis1.Title.FontSpec.FontColor = Color.Orange;
        y2Axis1.Color = Color.Orange;

        y2Axis1.MajorTic.IsInside = false;
        y2Axis1.MinorTic.IsInside = false;

        y2Axis1.MajorTic.IsOpposite = false;
        y2Axis1.MinorTic.IsOpposite = false;

        y2Axis1.Scale.Align = AlignP.Inside;
        
        y2Axis1.Scale.Min = -1000;
        y2Axis1.Scale.Max = 1000;

        SetNewY2AxisStyle( myPane, y2Axis1 );

        Y2Axis y2Axis2 = new Y2Axis();
        y2Axis2.IsVisible = true;
        myPane.Y2AxisList.Add( y2Axis2 );
        y2Axis2.Scale.FontSpec.FontColor = Color.Blue;
        y2Axis2.Title.FontSpec.FontColor = Color.Blue;
        y2Axis2.Color = Color.Blue;

        y2Axis2.MajorTic.IsInside = false;
        y2Axis2.MinorTic.IsInside = false;

        y2Axis2.MajorTic.IsOpposite = false;
        y2Axis2.MinorTic.IsOpposite = false;

        y2Axis2.Scale.Align = AlignP.Inside;
        
        y2Axis2.Scale.Min = -5000;
        y2Axis2.Scale.Max = 5000;

        SetNewY2AxisStyle( myPane, y2Axis2 );

        Y2Axis y2Axis3 = new Y2Axis();
        y2Axis3.IsVisible = true;
        myPane.Y2AxisList.Add( y2Axis3 );
        y2Axis3.Scale.FontSpec.FontColor = Color.Black;
        y2Axis3.Title.FontSpec.FontColor = Color.Black;
        y2Axis3.Color = Color.Black;

        y2Axis3.MajorTic.IsInside = false;
        y2Axis3.MinorTic.IsInside = false;

        y2Axis3.MajorTic.IsOpposite = false;
        y2Axis3.MinorTic.IsOpposite = false;

        y2Axis3.Scale.Align = AlignP.Inside;

        y2Axis3.Scale.Min = -8000;
        y2Axis3.Scale.Max = 8000;

        SetNewY2AxisStyle(myPane, y2Axis3);

            m_ZedGraphControl.IsShowCursorValues = false;

            myPane.IsFontsScaled = false;

            this.Background = System.Windows.Media.Brushes.Transparent;

            // m_IsLoaded is set before the replay, so GraphRidersData applies the held value
            // instead of storing it again.
            m_IsLoaded = true;

            if ( m_RiderToSetAfterLoad != null )
            {
              GraphRidersData = m_RiderToSetAfterLoad;
            }
          }
            ), null);
    }

    /// <summary>
    /// Applies the base styling and handler wiring without adding any curves, and runs from
    /// UserControl_Loaded. Y tick labels are whole numbers (F0), while X uses the grouped
    /// six-decimal pattern. The call ends with IsShowCursorValues on, after switching it off
    /// earlier in the same call.
    /// </summary>
    public void test()
    {
      float fontScale = 10;

      GraphPane myPane = m_ZedGraphControl.GraphPane;
      myPane.Legend.Position = LegendPos.BottomFlushLeft;
      myPane.Legend.IsShowLegendSymbols = false;
      myPane.Legend.FontSpec.Size = fontScale;

      m_ZedGraphControl.MouseMoveEvent -=
                  new ZedGraphControl.ZedMouseEventHandler( zedGraphControl1_MouseMoveEvent );
      m_ZedGraphControl.MouseMoveEvent +=
                  new ZedGraphControl.ZedMouseEventHandler( zedGraphControl1_MouseMoveEvent );

      m_ZedGraphControl.MouseDownEvent -=
         new ZedGraphControl.ZedMouseEventHandler( zedGraphControl1_MouseDownEvent );
      m_ZedGraphControl.MouseDownEvent +=
         new ZedGraphControl.ZedMouseEventHandler( zedGraphControl1_MouseDownEvent );

      m_ZedGraphControl.MouseUpEvent -=
         new ZedGraphControl.ZedMouseEventHandler( zedGraphControl1_MouseUpEvent );
      m_ZedGraphControl.MouseUpEvent +=
         new ZedGraphControl.ZedMouseEventHandler( zedGraphControl1_MouseUpEvent );

      m_ZedGraphControl.ContextMenuBuilder -= new ZedGraphControl.ContextMenuBuilderEventHandler( MyContextMenuBuilder );
      m_ZedGraphControl.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler( MyContextMenuBuilder );

      m_ZedGraphControl.MouseWheel -= new MouseEventHandler( zedGraphControl1_MouseWheel );
      m_ZedGraphControl.MouseWheel += new MouseEventHandler( zedGraphControl1_MouseWheel );
      m_ZedGraphControl.ZoomEvent -=
         new ZedGraphControl.ZoomEventHandler( ZoomEventHandler );
      m_ZedGraphControl.ZoomEvent +=
         new ZedGraphControl.ZoomEventHandler( ZoomEventHandler );


      myPane.Title.IsVisible = false;

      myPane.YAxis.Title.IsVisible = false;
      myPane.YAxis.Title.Text = "第一条Y轴标题";

      myPane.YAxis.Scale.FontSpec.Size = fontScale;

      myPane.YAxis.Scale.Format = "F0";
      myPane.YAxis.Scale.Mag = 0;

      myPane.YAxis.MajorGrid.IsZeroLine = true;

      myPane.YAxis.Scale.MaxGrace = 0;
      myPane.YAxis.Scale.MinGrace = 0;

      myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
      myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
      myPane.YAxis.Color = Color.Red;

      myPane.XAxis.Scale.FontSpec.Size = fontScale;

      myPane.XAxis.Title.IsVisible = false;
      myPane.XAxis.Title.FontSpec.Size = fontScale;

      myPane.XAxis.Scale.Format = "#,#.######";
      myPane.XAxis.Scale.Mag = 0;

      myPane.XAxis.MajorGrid.IsZeroLine = true;

      myPane.XAxis.Scale.MaxGrace = 0;
      myPane.XAxis.Scale.MinGrace = 0;

      m_ZedGraphControl.AxisChange();
      m_ZedGraphControl.Invalidate();

      m_ZedGraphControl.IsShowCursorValues = false;

      myPane.IsFontsScaled = false;
      this.Background = System.Windows.Media.Brushes.Transparent;
      m_IsLoaded = true;

      if ( m_RiderToSetAfterLoad != null )
      {
        GraphRidersData = m_RiderToSetAfterLoad;
      }

      m_ZedGraphControl.IsShowCursorValues = true;
    }

    /// <summary>
    /// Plots four sample curves of 30 points each against extra Y and Y2 axes. For x = 29 the
    /// values are 58 for Velocity, 2 for Acceleration, 29 for Distance, and 100 · 58² / 2 = 168200
    /// for Energy.
    /// </summary>
    public void test2()
    {
      GraphPane myPane = m_ZedGraphControl.GraphPane;

      PointPairList list1 = new PointPairList();
      PointPairList list2 = new PointPairList();
      PointPairList list3 = new PointPairList();
      PointPairList list4 = new PointPairList();

      for ( int count = 0; count < 30; count++ )
      {
        double x = (double)count;
        double y1 = 2 * x;
        double y2 = 2 * x / 2;
        double y3 = 100.0 * y1 * y1 / 2.0;

        list2.Add( x, 2 );
        list1.Add( x, y1 );
        list3.Add( x, y3 );
        list4.Add( x, y2 );
      }

      LineItem myCurve = myPane.AddCurve( "Velocity",
              list1, Color.Red, SymbolType.Diamond );
      myCurve.Symbol.Fill = new Fill( Color.White );
      LineItem myCurve2 = myPane.AddCurve( "Acceleration",
              list2, Color.Blue, SymbolType.Circle );
      myCurve2.Symbol.Fill = new Fill( Color.White );

      myCurve2.IsY2Axis = true;

      LineItem myCurve3 = myPane.AddCurve( "Distance",
              list4, Color.Green, SymbolType.Square );
      myCurve3.Symbol.Fill = new Fill( Color.White );

      // YAxisIndex picks from YAxisList, or from Y2AxisList when IsY2Axis is set. Index 1 here is
      // yAxis1, which is added further down.
      myCurve3.YAxisIndex = 1;

      LineItem myCurve4 = myPane.AddCurve( "Energy",
              list3, Color.Black, SymbolType.Triangle );
      myCurve4.Symbol.Fill = new Fill( Color.White );
      myCurve4.IsY2Axis = true;
      // Energy uses Y2AxisList[1], which is y5Axis, added further down.
      myCurve4.YAxisIndex = 1;

      myPane.XAxis.MajorGrid.IsVisible = true;

      // Set the YAxis to the defined Scale and Color
      myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
      myPane.YAxis.Title.FontSpec.FontColor = Color.Red;

      myPane.YAxis.MajorTic.IsOpposite = false;
      myPane.YAxis.MinorTic.IsOpposite = false;

      myPane.YAxis.MajorGrid.IsZeroLine = false;
      myPane.YAxis.Scale.Align = AlignP.Inside;

      myPane.YAxis.Scale.Max = 100;

      myPane.Y2Axis.IsVisible = true;
      // Set the Y2Axis to the defined Scale and Color
      myPane.Y2Axis.Scale.FontSpec.FontColor = Color.Blue;
      myPane.Y2Axis.Title.FontSpec.FontColor = Color.Blue;

      myPane.Y2Axis.MajorTic.IsOpposite = false;
      myPane.Y2Axis.MinorTic.IsOpposite = false;

      // Display the Y2Axis Grid lines
      myPane.Y2Axis.MajorGrid.IsVisible = true;

      // Set the Y2 axes scale align
      myPane.Y2Axis.Scale.Align = AlignP.Inside;

      myPane.Y2Axis.Scale.Min = 1.5;
      myPane.Y2Axis.Scale.Max = 3;

      YAxis yAxis1 = new YAxis();
      myPane.YAxisList.Add( yAxis1 );

      // Set the Y3Axis to the defined Scale and Color
      yAxis1.Scale.FontSpec.FontColor = Color.Green;
      yAxis1.Title.FontSpec.FontColor = Color.Green;
      yAxis1.Color = Color.Green;

      yAxis1.MajorTic.IsInside = false;
      yAxis1.MinorTic.IsInside = false;

      yAxis1.MajorTic.IsOpposite = false;
      yAxis1.MinorTic.IsOpposite = false;

      yAxis1.Scale.Align = AlignP.Inside;

      Y2Axis y5Axis = new Y2Axis();
      y5Axis.IsVisible = true;

      myPane.Y2AxisList.Add(y5Axis);

      y5Axis.MajorTic.IsInside = false;
      y5Axis.MinorTic.IsInside = false;

      y5Axis.MajorTic.IsOpposite = false;
      y5Axis.MinorTic.IsOpposite = false;

      y5Axis.Scale.Align = AlignP.Inside;

      y5Axis.Scale.Min = 100;

      // Fill the chart background
      myPane.Chart.Fill = new Fill( Color.White,
             Color.LightGoldenrodYellow, 45.0f );

      m_ZedGraphControl.AxisChange();
    }

    /// <summary>
    /// Splits chartDataMutiY in half. The first half gives the Y values of the red curve on the
    /// left axis and the second half those of the orange curve on the right axis, both against X
    /// values from xAxisListMutiY. With 10 samples, items 0–4 go to the first list and 5–9 to the
    /// second. The Distance and Energy curves are added with empty point lists.
    /// </summary>
    public void test3()
    {
      GraphPane myPane = m_ZedGraphControl.GraphPane;

      //set title and labels
      myPane.Title.Text = "Demonstration of Multi Y Graph";
      myPane.XAxis.Title.Text = "Time, s";
      myPane.YAxis.Title.Text = "Velocity, m/s";
      myPane.Y2Axis.Title.Text = "Acceleration, m/s2";


      //set lists to store the data
      PointPairList list1 = new PointPairList();
      PointPairList list2 = new PointPairList();     //list2 is to display Acceleration in this example
      PointPairList list3 = new PointPairList();
      PointPairList list4 = new PointPairList();

      FenreRelCommunications.Parameter.yAxisList1MutiY.Clear();
      FenreRelCommunications.Parameter.yAxisList2MutiY.Clear();

      for (int i = 0; i < FenreRelCommunications.Parameter.chartDataMutiY.Count / 2; i++)
      {
          FenreRelCommunications.Parameter.yAxisList1MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
      }

      for (int i = FenreRelCommunications.Parameter.chartDataMutiY.Count / 2; i < FenreRelCommunications.Parameter.chartDataMutiY.Count; i++)
      {
          FenreRelCommunications.Parameter.yAxisList2MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
      }

      // The loop length follows the first list, so xAxisListMutiY needs at least that many
      // entries. With 9 samples the lists hold 4 and 5, and the second list's last value is not
      // plotted.
      for (int i = 0; i < FenreRelCommunications.Parameter.yAxisList1MutiY.Count; i++)
      {
          list1.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList1MutiY[i]);
          list2.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], FenreRelCommunications.Parameter.yAxisList2MutiY[i]);
      }

      //add curves to the graph
      LineItem myCurve = myPane.AddCurve( "",
              list1, Color.Red, SymbolType.None );
      myCurve.Symbol.Fill = new Fill( Color.White );

          LineItem myCurve2 = myPane.AddCurve( "",
                  list2, Color.Orange, SymbolType.None );
          myCurve2.Symbol.Fill = new Fill( Color.White );

          myCurve2.IsY2Axis = true;

      LineItem myCurve3 = myPane.AddCurve( "Distance",
              list3, Color.Green, SymbolType.Square );
      myCurve3.Symbol.Fill = new Fill( Color.White );

      myCurve3.YAxisIndex = 1;

      LineItem myCurve4 = myPane.AddCurve( "Energy",
              list4, Color.Black, SymbolType.Triangle );
      myCurve4.Symbol.Fill = new Fill( Color.White );
      myCurve4.IsY2Axis = true;
      myCurve4.YAxisIndex = 1;

      myPane.XAxis.MajorGrid.IsVisible = true;

      // Set the YAxis to the defined Scale and Color
      myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
      myPane.YAxis.Title.FontSpec.FontColor = Color.Red;

      myPane.YAxis.MajorTic.IsOpposite = false;
      myPane.YAxis.MinorTic.IsOpposite = false;

      myPane.YAxis.MajorGrid.IsZeroLine = false;
      myPane.YAxis.Scale.Align = AlignP.Inside;

      // Max() needs at least one value. The top of the axis sits 10% above the largest sample, so
      // a peak of 200 gives a maximum of 220.
      myPane.YAxis.Scale.Max = FenreRelCommunications.Parameter.yAxisList1MutiY.Max() * 1.1;

      myPane.Y2Axis.IsVisible = true;
      // Set the Y2Axis to the defined Scale and Color
      myPane.Y2Axis.Scale.FontSpec.FontColor = Color.Orange;     //set Y2Axis
      myPane.Y2Axis.Title.FontSpec.FontColor = Color.Orange;

      myPane.Y2Axis.MajorTic.IsOpposite = false;
      myPane.Y2Axis.MinorTic.IsOpposite = false;

      // Display the Y2Axis Grid lines
      myPane.Y2Axis.MajorGrid.IsVisible = true;

      // Set the Y2 axes scale align
      myPane.Y2Axis.Scale.Align = AlignP.Inside;

      myPane.Y2Axis.Scale.Max = FenreRelCommunications.Parameter.yAxisList2MutiY.Max() * 1.1;

      YAxis yAxis1 = new YAxis();
      myPane.YAxisList.Add( yAxis1 );

      // Set the Y3Axis to the defined Scale and Color
      yAxis1.Scale.FontSpec.FontColor = Color.Green;
      yAxis1.Title.FontSpec.FontColor = Color.Green;
      yAxis1.Color = Color.Green;

      yAxis1.MajorTic.IsInside = false;
      yAxis1.MinorTic.IsInside = false;

      yAxis1.MajorTic.IsOpposite = false;
      yAxis1.MinorTic.IsOpposite = false;

      yAxis1.Scale.Align = AlignP.Inside;

      Y2Axis y5Axis = new Y2Axis();
      y5Axis.IsVisible = true;

      myPane.Y2AxisList.Add( y5Axis );

      y5Axis.MajorTic.IsInside = false;
      y5Axis.MinorTic.IsInside = false;

      y5Axis.MajorTic.IsOpposite = false;
      y5Axis.MinorTic.IsOpposite = false;

      y5Axis.Scale.Align = AlignP.Inside;

      y5Axis.Scale.Min = 100;

      // Fill the chart background
      myPane.Chart.Fill = new Fill( Color.White,
             Color.LightGoldenrodYellow, 45.0f );

      m_ZedGraphControl.AxisChange();
    }

    /// <summary>
    /// Replaces all curves with one curve of 50 random points, X from 0 to 49 and Y in [0, 1000),
    /// then applies the same styling and wiring as the other build routines.
    /// </summary>
    public void iniData()
    {
      float fontScale = 10;

      GraphPane myPane = m_ZedGraphControl.GraphPane;
      myPane.Legend.Position = LegendPos.BottomFlushLeft;
      myPane.Legend.IsShowLegendSymbols = false;
      myPane.Legend.FontSpec.Size = fontScale;

      myPane.CurveList.Clear();

      Random rand = new Random();
      PointPairList spList = new PointPairList();

      for (int i = 0; i < 50; i++)
      {
          double x = (double)i;
          double y = rand.NextDouble() * 1000;
          spList.Add(x, y);
      }

      myPane.AddCurve("曲线1", spList, System.Drawing.Color.Red, SymbolType.None);

      m_ZedGraphControl.MouseMoveEvent -=
                  new ZedGraphControl.ZedMouseEventHandler( zedGraphControl1_MouseMoveEvent );
      m_ZedGraphControl.MouseMoveEvent +=
                  new ZedGraphControl.ZedMouseEventHandler( zedGraphControl1_MouseMoveEvent );

      m_ZedGraphControl.MouseDownEvent -=
         new ZedGraphControl.ZedMouseEventHandler( zedGraphControl1_MouseDownEvent );
      m_ZedGraphControl.MouseDownEvent +=
         new ZedGraphControl.ZedMouseEventHandler( zedGraphControl1_MouseDownEvent );

      m_ZedGraphControl.MouseUpEvent -=
         new ZedGraphControl.ZedMouseEventHandler( zedGraphControl1_MouseUpEvent );
      m_ZedGraphControl.MouseUpEvent +=
         new ZedGraphControl.ZedMouseEventHandler( zedGraphControl1_MouseUpEvent );

      m_ZedGraphControl.ContextMenuBuilder -= new ZedGraphControl.ContextMenuBuilderEventHandler( MyContextMenuBuilder );
      m_ZedGraphControl.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler( MyContextMenuBuilder );

      m_ZedGraphControl.MouseWheel -= new MouseEventHandler( zedGraphControl1_MouseWheel );
      m_ZedGraphControl.MouseWheel += new MouseEventHandler( zedGraphControl1_MouseWheel );
      m_ZedGraphControl.ZoomEvent -=
         new ZedGraphControl.ZoomEventHandler( ZoomEventHandler );
      m_ZedGraphControl.ZoomEvent +=
         new ZedGraphControl.ZoomEventHandler( ZoomEventHandler );

      
      myPane.Title.IsVisible = false;

      myPane.YAxis.Title.IsVisible = false;
      myPane.YAxis.Title.Text = "第一条Y轴标题";

      myPane.YAxis.Scale.FontSpec.Size = fontScale;

      myPane.YAxis.Scale.Format = "F0";
      myPane.YAxis.Scale.Mag = 0;

      myPane.YAxis.MajorGrid.IsZeroLine = true;

      myPane.YAxis.Scale.MaxGrace = 0;
      myPane.YAxis.Scale.MinGrace = 0;

      myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
      myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
      myPane.YAxis.Color = Color.Red;

      myPane.XAxis.Scale.FontSpec.Size = fontScale;

      myPane.XAxis.Title.IsVisible = false;
      myPane.XAxis.Title.FontSpec.Size = fontScale;

      myPane.XAxis.Scale.Format = "#,#.######";
      myPane.XAxis.Scale.Mag = 0;

      myPane.XAxis.MajorGrid.IsZeroLine = true;

      myPane.XAxis.Scale.MaxGrace = 0;
      myPane.XAxis.Scale.MinGrace = 0;

      m_ZedGraphControl.AxisChange();
      m_ZedGraphControl.Invalidate();
      // Refresh paints at once, whereas Invalidate only queues a repaint.
      m_ZedGraphControl.Refresh();

      m_ZedGraphControl.IsShowCursorValues = false;

      myPane.IsFontsScaled = false;
      this.Background = System.Windows.Media.Brushes.Transparent;
      m_IsLoaded = true;

      if (m_RiderToSetAfterLoad != null)
      {
        GraphRidersData = m_RiderToSetAfterLoad;
      }

      m_ZedGraphControl.IsShowCursorValues = true;
    }

    /// <summary>
    /// Rebuilds the pane with one red curve that pairs xAxisDataNew2 and yAxisDataNew2 by index.
    /// The loop follows the X list, so the Y list must be at least as long.
    /// </summary>
    public void curveOne()
    {
        float fontScale = 10;

        GraphPane myPane = m_ZedGraphControl.GraphPane;
        myPane.Legend.Position = LegendPos.BottomFlushLeft;
        myPane.Legend.IsShowLegendSymbols = false;
        myPane.Legend.FontSpec.Size = fontScale;

        myPane.CurveList.Clear();
        PointPairList spList1 = new PointPairList();

        for (int i = 0; i < Parameter.xAxisDataNew2.Count; i++)
        {
            double x1 = (double)Parameter.xAxisDataNew2[i];
            double y1 = Parameter.yAxisDataNew2[i];
            spList1.Add(x1, y1);
        }

        myPane.AddCurve("", spList1, System.Drawing.Color.Red, SymbolType.None);

        m_ZedGraphControl.MouseMoveEvent -=
                    new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
        m_ZedGraphControl.MouseMoveEvent +=
                    new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);

        m_ZedGraphControl.MouseDownEvent -=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
        m_ZedGraphControl.MouseDownEvent +=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);

        m_ZedGraphControl.MouseUpEvent -=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
        m_ZedGraphControl.MouseUpEvent +=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);

        m_ZedGraphControl.ContextMenuBuilder -= new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
        m_ZedGraphControl.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);

        m_ZedGraphControl.MouseWheel -= new MouseEventHandler(zedGraphControl1_MouseWheel);
        m_ZedGraphControl.MouseWheel += new MouseEventHandler(zedGraphControl1_MouseWheel);
        m_ZedGraphControl.ZoomEvent -=
           new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
        m_ZedGraphControl.ZoomEvent +=
           new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

        myPane.Title.IsVisible = false;

        myPane.YAxis.Title.IsVisible = false;
        myPane.YAxis.Title.Text = "第一条Y轴标题";

        myPane.YAxis.Scale.FontSpec.Size = fontScale;

        myPane.YAxis.Scale.Format = "F0";
        myPane.YAxis.Scale.Mag = 0;

        myPane.YAxis.MajorGrid.IsZeroLine = true;

        myPane.YAxis.Scale.MaxGrace = 0;
        myPane.YAxis.Scale.MinGrace = 0;

        myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
        myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
        myPane.YAxis.Color = Color.Red;

        myPane.XAxis.Scale.FontSpec.Size = fontScale;

        myPane.XAxis.Title.IsVisible = false;
        myPane.XAxis.Title.FontSpec.Size = fontScale;

        myPane.XAxis.Scale.Format = "#,#.######";
        myPane.XAxis.Scale.Mag = 0;

        myPane.XAxis.MajorGrid.IsZeroLine = true;

        myPane.XAxis.Scale.MaxGrace = 0;
        myPane.XAxis.Scale.MinGrace = 0;

        m_ZedGraphControl.AxisChange();
        m_ZedGraphControl.Invalidate();
        m_ZedGraphControl.Refresh();

        m_ZedGraphControl.IsShowCursorValues = false;
        

        myPane.IsFontsScaled = false;
        this.Background = System.Windows.Media.Brushes.Transparent;
        m_IsLoaded = true;

        if (m_RiderToSetAfterLoad != null)
        {
            GraphRidersData = m_RiderToSetAfterLoad;
        }

        m_ZedGraphControl.IsShowCursorValues = true;
    }

    /// <summary>
    /// Rebuilds the pane with two curves: red from the ...New2 lists and orange from the ...New3
    /// lists. Each loop runs over its own X list.
    /// </summary>
    public void curveTwo()
    {
        float fontScale = 10;

        GraphPane myPane = m_ZedGraphControl.GraphPane;
        myPane.Legend.Position = LegendPos.BottomFlushLeft;
        myPane.Legend.IsShowLegendSymbols = false;
        myPane.Legend.FontSpec.Size = fontScale;

        myPane.CurveList.Clear();
        PointPairList spList1 = new PointPairList();
        PointPairList spList2 = new PointPairList();

        for (int i = 0; i < Parameter.xAxisDataNew2.Count; i++)
        {
            double x1 = (double)Parameter.xAxisDataNew2[i];
            double y1 = Parameter.yAxisDataNew2[i];
            spList1.Add(x1, y1);
        }

        for (int i = 0; i < Parameter.xAxisDataNew3.Count; i++)
        {
            double x2 = (double)Parameter.xAxisDataNew3[i];
            double y2 = Parameter.yAxisDataNew3[i];
            spList2.Add(x2, y2);
        }

        myPane.AddCurve("", spList1, System.Drawing.Color.Red, SymbolType.None);
        myPane.AddCurve("", spList2, System.Drawing.Color.Orange, SymbolType.None);

        m_ZedGraphControl.MouseMoveEvent -=
                    new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
        m_ZedGraphControl.MouseMoveEvent +=
                    new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);

        m_ZedGraphControl.MouseDownEvent -=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
        m_ZedGraphControl.MouseDownEvent +=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);

        m_ZedGraphControl.MouseUpEvent -=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
        m_ZedGraphControl.MouseUpEvent +=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);

        m_ZedGraphControl.ContextMenuBuilder -= new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
        m_ZedGraphControl.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);

        m_ZedGraphControl.MouseWheel -= new MouseEventHandler(zedGraphControl1_MouseWheel);
        m_ZedGraphControl.MouseWheel += new MouseEventHandler(zedGraphControl1_MouseWheel);
        m_ZedGraphControl.ZoomEvent -=
           new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
        m_ZedGraphControl.ZoomEvent +=
           new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

        myPane.Title.IsVisible = false;

        myPane.YAxis.Title.IsVisible = false;
        myPane.YAxis.Title.Text = "第一条Y轴标题";

        myPane.YAxis.Scale.FontSpec.Size = fontScale;

        myPane.YAxis.Scale.Format = "F0";
        myPane.YAxis.Scale.Mag = 0;

        myPane.YAxis.MajorGrid.IsZeroLine = true;

        myPane.YAxis.Scale.MaxGrace = 0;
        myPane.YAxis.Scale.MinGrace = 0;

        myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
        myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
        myPane.YAxis.Color = Color.Red;

        myPane.XAxis.Scale.FontSpec.Size = fontScale;

        myPane.XAxis.Title.IsVisible = false;
        myPane.XAxis.Title.FontSpec.Size = fontScale;

        myPane.XAxis.Scale.Format = "#,#.######";
        myPane.XAxis.Scale.Mag = 0;

        myPane.XAxis.MajorGrid.IsZeroLine = true;

        myPane.XAxis.Scale.MaxGrace = 0;
        myPane.XAxis.Scale.MinGrace = 0;

        m_ZedGraphControl.AxisChange();
        m_ZedGraphControl.Invalidate();
        m_ZedGraphControl.Refresh();

        m_ZedGraphControl.IsShowCursorValues = false;

        myPane.IsFontsScaled = false;
        this.Background = System.Windows.Media.Brushes.Transparent;
        m_IsLoaded = true;

        if (m_RiderToSetAfterLoad != null)
        {
            GraphRidersData = m_RiderToSetAfterLoad;
        }

        m_ZedGraphControl.IsShowCursorValues = true;
    }

    /// <summary>
    /// Same as curveTwo plus a third, blue curve from xAxisDataNew4 and yAxisDataNew4.
    /// </summary>
    public void curveThree()
    {
        float fontScale = 10;

        GraphPane myPane = m_ZedGraphControl.GraphPane;
        myPane.Legend.Position = LegendPos.BottomFlushLeft;
        myPane.Legend.IsShowLegendSymbols = false;
        myPane.Legend.FontSpec.Size = fontScale;

        myPane.CurveList.Clear();
        PointPairList spList1 = new PointPairList();
        PointPairList spList2 = new PointPairList();
        PointPairList spList3 = new PointPairList();

        for (int i = 0; i < Parameter.xAxisDataNew2.Count; i++)
        {
            double x1 = (double)Parameter.xAxisDataNew2[i];
            double y1 = Parameter.yAxisDataNew2[i];
            spList1.Add(x1, y1);
        }

        for (int i = 0; i < Parameter.xAxisDataNew3.Count; i++)
        {
            double x2 = (double)Parameter.xAxisDataNew3[i];
            double y2 = Parameter.yAxisDataNew3[i];
            spList2.Add(x2, y2);
        }

        for (int i = 0; i < Parameter.xAxisDataNew4.Count; i++)
        {
            double x3 = (double)Parameter.xAxisDataNew4[i];
            double y3 = Parameter.yAxisDataNew4[i];
            spList3.Add(x3, y3);
        }

        myPane.AddCurve("", spList1, System.Drawing.Color.Red, SymbolType.None);
        myPane.AddCurve("", spList2, System.Drawing.Color.Orange, SymbolType.None);
        myPane.AddCurve("", spList3, System.Drawing.Color.Blue, SymbolType.None);

        m_ZedGraphControl.MouseMoveEvent -=
                    new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
        m_ZedGraphControl.MouseMoveEvent +=
                    new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);

        m_ZedGraphControl.MouseDownEvent -=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
        m_ZedGraphControl.MouseDownEvent +=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);

        m_ZedGraphControl.MouseUpEvent -=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
        m_ZedGraphControl.MouseUpEvent +=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);

        m_ZedGraphControl.ContextMenuBuilder -= new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
        m_ZedGraphControl.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);

        m_ZedGraphControl.MouseWheel -= new MouseEventHandler(zedGraphControl1_MouseWheel);
        m_ZedGraphControl.MouseWheel += new MouseEventHandler(zedGraphControl1_MouseWheel);
        m_ZedGraphControl.ZoomEvent -=
           new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
        m_ZedGraphControl.ZoomEvent +=
           new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

        myPane.Title.IsVisible = false;

        myPane.YAxis.Title.IsVisible = false;
        myPane.YAxis.Title.Text = "第一条Y轴标题";

        myPane.YAxis.Scale.FontSpec.Size = fontScale;

        myPane.YAxis.Scale.Format = "F0";
        myPane.YAxis.Scale.Mag = 0;

        myPane.YAxis.MajorGrid.IsZeroLine = true;

        myPane.YAxis.Scale.MaxGrace = 0;
        myPane.YAxis.Scale.MinGrace = 0;

        myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
        myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
        myPane.YAxis.Color = Color.Red;

        myPane.XAxis.Scale.FontSpec.Size = fontScale;

        myPane.XAxis.Title.IsVisible = false;
        myPane.XAxis.Title.FontSpec.Size = fontScale;

        myPane.XAxis.Scale.Format = "#,#.######";
        myPane.XAxis.Scale.Mag = 0;

        myPane.XAxis.MajorGrid.IsZeroLine = true;

        myPane.XAxis.Scale.MaxGrace = 0;
        myPane.XAxis.Scale.MinGrace = 0;

        m_ZedGraphControl.AxisChange();
        m_ZedGraphControl.Invalidate();
        m_ZedGraphControl.Refresh();

        m_ZedGraphControl.IsShowCursorValues = false;

        myPane.IsFontsScaled = false;
        this.Background = System.Windows.Media.Brushes.Transparent;
        m_IsLoaded = true;

        if (m_RiderToSetAfterLoad != null)
        {
            GraphRidersData = m_RiderToSetAfterLoad;
        }

        m_ZedGraphControl.IsShowCursorValues = true;
    }

    /// <summary>
    /// Same as curveThree plus a fourth, black curve from the ...New5 lists. The colors red,
    /// orange, blue and black match the curve order of MutiYAxis1 to MutiYAxis4.
    /// </summary>
    public void curveFour()
    {
        float fontScale = 10;

        GraphPane myPane = m_ZedGraphControl.GraphPane;
        myPane.Legend.Position = LegendPos.BottomFlushLeft;
        myPane.Legend.IsShowLegendSymbols = false;
        myPane.Legend.FontSpec.Size = fontScale;

        myPane.CurveList.Clear();
        PointPairList spList1 = new PointPairList();
        PointPairList spList2 = new PointPairList();
        PointPairList spList3 = new PointPairList();
        PointPairList spList4 = new PointPairList();

        for (int i = 0; i < Parameter.xAxisDataNew2.Count; i++)
        {
            double x1 = (double)Parameter.xAxisDataNew2[i];
            double y1 = Parameter.yAxisDataNew2[i];
            spList1.Add(x1, y1);
        }

        for (int i = 0; i < Parameter.xAxisDataNew3.Count; i++)
        {
            double x2 = (double)Parameter.xAxisDataNew3[i];
            double y2 = Parameter.yAxisDataNew3[i];
            spList2.Add(x2, y2);
        }

        for (int i = 0; i < Parameter.xAxisDataNew4.Count; i++)
        {
            double x3 = (double)Parameter.xAxisDataNew4[i];
            double y3 = Parameter.yAxisDataNew4[i];
            spList3.Add(x3, y3);
        }

        for (int i = 0; i < Parameter.xAxisDataNew5.Count; i++)
        {
            double x4 = (double)Parameter.xAxisDataNew5[i];
            double y4 = Parameter.yAxisDataNew5[i];
            spList4.Add(x4, y4);
        }


        myPane.AddCurve("", spList1, System.Drawing.Color.Red, SymbolType.None);
        myPane.AddCurve("", spList2, System.Drawing.Color.Orange, SymbolType.None);
        myPane.AddCurve("", spList3, System.Drawing.Color.Blue, SymbolType.None);

        myPane.AddCurve("", spList4, System.Drawing.Color.Black, SymbolType.None);

        m_ZedGraphControl.MouseMoveEvent -=
                    new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
        m_ZedGraphControl.MouseMoveEvent +=
                    new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);

        m_ZedGraphControl.MouseDownEvent -=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
        m_ZedGraphControl.MouseDownEvent +=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);

        m_ZedGraphControl.MouseUpEvent -=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
        m_ZedGraphControl.MouseUpEvent +=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);

        m_ZedGraphControl.ContextMenuBuilder -= new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
        m_ZedGraphControl.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);

        m_ZedGraphControl.MouseWheel -= new MouseEventHandler(zedGraphControl1_MouseWheel);
        m_ZedGraphControl.MouseWheel += new MouseEventHandler(zedGraphControl1_MouseWheel);
        m_ZedGraphControl.ZoomEvent -= new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
        m_ZedGraphControl.ZoomEvent += new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

        myPane.Title.IsVisible = false;

        myPane.YAxis.Title.IsVisible = false;
        myPane.YAxis.Title.Text = "第一条Y轴标题";

        myPane.YAxis.Scale.FontSpec.Size = fontScale;

        myPane.YAxis.Scale.Format = "F0";
        myPane.YAxis.Scale.Mag = 0;

        myPane.YAxis.MajorGrid.IsZeroLine = true;

        myPane.YAxis.Scale.MaxGrace = 0;
        myPane.YAxis.Scale.MinGrace = 0;

        myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
        myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
        myPane.YAxis.Color = Color.Red;

        myPane.XAxis.Scale.FontSpec.Size = fontScale;

        myPane.XAxis.Title.IsVisible = false;
        myPane.XAxis.Title.FontSpec.Size = fontScale;

        myPane.XAxis.Scale.Format = "#,#.######";
        myPane.XAxis.Scale.Mag = 0;

        myPane.XAxis.MajorGrid.IsZeroLine = true;

        myPane.XAxis.Scale.MaxGrace = 0;
        myPane.XAxis.Scale.MinGrace = 0;

        m_ZedGraphControl.AxisChange();
        m_ZedGraphControl.Invalidate();
        m_ZedGraphControl.Refresh();

        m_ZedGraphControl.IsShowCursorValues = false;

        myPane.IsFontsScaled = false;
        this.Background = System.Windows.Media.Brushes.Transparent;
        m_IsLoaded = true;

        if (m_RiderToSetAfterLoad != null)
        {
            GraphRidersData = m_RiderToSetAfterLoad;
        }

        m_ZedGraphControl.IsShowCursorValues = true;
    }

    /// <summary>
    /// Adds, without clearing existing curves, one red curve from all of chartDataMutiY against
    /// xAxisListMutiY. The left axis is topped 10% above the largest value.
    /// </summary>
    public void MutiYAxis1()
    {
        GraphPane myPane = m_ZedGraphControl.GraphPane;

        PointPairList spList1 = new PointPairList();

        FenreRelCommunications.Parameter.yAxisList1MutiY.Clear();

        for (int i = 0; i < Parameter.chartDataMutiY.Count; i++)
        {
            FenreRelCommunications.Parameter.yAxisList1MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
        }
        

        for (int i = 0; i < FenreRelCommunications.Parameter.yAxisList1MutiY.Count; i++)
        {
            spList1.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i], 
                        FenreRelCommunications.Parameter.yAxisList1MutiY[i]);
        }

        LineItem myCurve = myPane.AddCurve("", spList1, System.Drawing.Color.Red, SymbolType.None);
        myCurve.Symbol.Fill = new Fill(Color.White);

        myPane.XAxis.MajorGrid.IsVisible = true;

        myPane.YAxis.Scale.Max = FenreRelCommunications.Parameter.yAxisList1MutiY.Max() * 1.1;

        // Fill the chart background
        myPane.Chart.Fill = new Fill(Color.White,
               Color.LightGoldenrodYellow, 45.0f);

        m_ZedGraphControl.AxisChange();
    }

    /// <summary>
    /// Adds two curves from the two halves of chartDataMutiY, with the second on the first
    /// right-hand axis. With 7 samples the halves are items 0–2 and 3–6. The loop runs over the
    /// first half's 3 entries, so item 6 is not plotted.
    /// </summary>
    public void MutiYAxis2()
    {
        GraphPane myPane = m_ZedGraphControl.GraphPane;

        PointPairList spList1 = new PointPairList();
        PointPairList spList2 = new PointPairList();

        FenreRelCommunications.Parameter.yAxisList1MutiY.Clear();
        FenreRelCommunications.Parameter.yAxisList2MutiY.Clear();

        for (int i = 0; i < Parameter.chartDataMutiY.Count / 2; i++)
        {
            FenreRelCommunications.Parameter.yAxisList1MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
        }

        for (int i = Parameter.chartDataMutiY.Count / 2; i < Parameter.chartDataMutiY.Count; i++)
        {
            FenreRelCommunications.Parameter.yAxisList2MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
        }

        for (int i = 0; i < FenreRelCommunications.Parameter.yAxisList1MutiY.Count; i++)
        {
            spList1.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i],
                        FenreRelCommunications.Parameter.yAxisList1MutiY[i]);
            spList2.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i],
                        FenreRelCommunications.Parameter.yAxisList2MutiY[i]);
        }

        LineItem myCurve = myPane.AddCurve("", spList1, System.Drawing.Color.Red, SymbolType.None);
        myCurve.Symbol.Fill = new Fill(Color.White);
        LineItem myCurve2 = myPane.AddCurve("", spList2, System.Drawing.Color.Orange, SymbolType.None);
        myCurve2.Symbol.Fill = new Fill(Color.White);
        myCurve2.IsY2Axis = true;
        // IsY2Axis with YAxisIndex 0 puts the curve on Y2AxisList[0], the axis that Y2Axis
        // returns, whose maximum is set below.
        myCurve2.YAxisIndex = 0;

        myPane.YAxis.Scale.Max = FenreRelCommunications.Parameter.yAxisList1MutiY.Max() * 1.1;

        myPane.Y2Axis.Scale.Max = FenreRelCommunications.Parameter.yAxisList2MutiY.Max() * 1.1;

        // Fill the chart background
        myPane.Chart.Fill = new Fill(Color.White,
               Color.LightGoldenrodYellow, 45.0f);

        m_ZedGraphControl.AxisChange();
    }

    /// <summary>
    /// Splits chartDataMutiY into thirds by integer division. With 10 samples the bounds are 3 and
    /// 6, giving items 0–2, 3–5 and 6–9. Points are added for the first list's length, 3 here, so
    /// the last value of the final third is not plotted. The third curve goes on Y2AxisList[1].
    /// </summary>
    public void MutiYAxis3()
    {
        GraphPane myPane = m_ZedGraphControl.GraphPane;

        PointPairList spList1 = new PointPairList();
        PointPairList spList2 = new PointPairList();
        PointPairList spList3 = new PointPairList();

        FenreRelCommunications.Parameter.yAxisList1MutiY.Clear();
        FenreRelCommunications.Parameter.yAxisList2MutiY.Clear();
        FenreRelCommunications.Parameter.yAxisList3MutiY.Clear();

        for (int i = 0; i < Parameter.chartDataMutiY.Count / 3; i++)
        {
            FenreRelCommunications.Parameter.yAxisList1MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
        }

        for (int i = Parameter.chartDataMutiY.Count / 3; i < Parameter.chartDataMutiY.Count / 3 * 2; i++)
        {
            FenreRelCommunications.Parameter.yAxisList2MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
        }

        for (int i = Parameter.chartDataMutiY.Count / 3 * 2; i < Parameter.chartDataMutiY.Count; i++)
        {
            FenreRelCommunications.Parameter.yAxisList3MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
        }

        for (int i = 0; i < FenreRelCommunications.Parameter.yAxisList1MutiY.Count; i++)
        {
            spList1.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i],
                        FenreRelCommunications.Parameter.yAxisList1MutiY[i]);

            spList2.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i],
                        FenreRelCommunications.Parameter.yAxisList2MutiY[i]);

            spList3.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i],
                        FenreRelCommunications.Parameter.yAxisList3MutiY[i]);
        }

        LineItem myCurve = myPane.AddCurve("", spList1, System.Drawing.Color.Red, SymbolType.None);
        myCurve.Symbol.Fill = new Fill(Color.White);
        LineItem myCurve2 = myPane.AddCurve("", spList2, System.Drawing.Color.Orange, SymbolType.None);
        myCurve2.Symbol.Fill = new Fill(Color.White);
        myCurve2.IsY2Axis = true;
        myCurve2.YAxisIndex = 0;
        LineItem myCurve3 = myPane.AddCurve("", spList3, System.Drawing.Color.Blue, SymbolType.None);
        myCurve3.Symbol.Fill = new Fill(Color.White);
        myCurve3.IsY2Axis = true;
        myCurve3.YAxisIndex = 1;

        myPane.YAxis.Scale.Max = FenreRelCommunications.Parameter.yAxisList1MutiY.Max() * 1.1;

        myPane.Y2Axis.Scale.Max = FenreRelCommunications.Parameter.yAxisList2MutiY.Max() * 1.1;

        // GetY2AxisAt creates the second right-hand axis when the pane has only one, so this
        // assignment always finds an axis at that index.
        GetY2AxisAt( myPane, myCurve3.YAxisIndex ).Scale.Max = FenreRelCommunications.Parameter.yAxisList3MutiY.Max() * 1.1;

        // Fill the chart background
        myPane.Chart.Fill = new Fill(Color.White,
               Color.LightGoldenrodYellow, 45.0f);

        m_ZedGraphControl.AxisChange();
    }

    /// <summary>
    /// Splits into quarters. With 10 samples, 10 / 4 = 2 gives bounds 2, 4 and 6, so the parts are
    /// items 0–1, 2–3, 4–5 and 6–9. Curves two to four go on Y2AxisList indexes 0, 1 and 2.
    /// </summary>
    public void MutiYAxis4()
    {
        GraphPane myPane = m_ZedGraphControl.GraphPane;

        PointPairList spList1 = new PointPairList();
        PointPairList spList2 = new PointPairList();
        PointPairList spList3 = new PointPairList();
        PointPairList spList4 = new PointPairList();

        FenreRelCommunications.Parameter.yAxisList1MutiY.Clear();
        FenreRelCommunications.Parameter.yAxisList2MutiY.Clear();
        FenreRelCommunications.Parameter.yAxisList3MutiY.Clear();
        FenreRelCommunications.Parameter.yAxisList4MutiY.Clear();

        for (int i = 0; i < Parameter.chartDataMutiY.Count / 4; i++)
        {
            FenreRelCommunications.Parameter.yAxisList1MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
        }

        for (int i = Parameter.chartDataMutiY.Count / 4; i < Parameter.chartDataMutiY.Count / 4 * 2; i++)
        {
            FenreRelCommunications.Parameter.yAxisList2MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
        }

        for (int i = Parameter.chartDataMutiY.Count / 4 * 2; i < Parameter.chartDataMutiY.Count / 4 * 3; i++)
        {
            FenreRelCommunications.Parameter.yAxisList3MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
        }

        for (int i = Parameter.chartDataMutiY.Count / 4 * 3; i < Parameter.chartDataMutiY.Count; i++)
        {
            FenreRelCommunications.Parameter.yAxisList4MutiY.Add(FenreRelCommunications.Parameter.chartDataMutiY[i]);
        }

        for (int i = 0; i < FenreRelCommunications.Parameter.yAxisList1MutiY.Count; i++)
        {
            spList1.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i],
                        FenreRelCommunications.Parameter.yAxisList1MutiY[i]);

            spList2.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i],
                        FenreRelCommunications.Parameter.yAxisList2MutiY[i]);

            spList3.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i],
                        FenreRelCommunications.Parameter.yAxisList3MutiY[i]);

            spList4.Add(FenreRelCommunications.Parameter.xAxisListMutiY[i],
                        FenreRelCommunications.Parameter.yAxisList4MutiY[i]);
        }

        LineItem myCurve = myPane.AddCurve("", spList1, Color.Red, SymbolType.None);
        myCurve.Symbol.Fill = new Fill(Color.White);
        LineItem myCurve2 = myPane.AddCurve("", spList2, Color.Orange, SymbolType.None);
        myCurve2.Symbol.Fill = new Fill(Color.White);
        myCurve2.IsY2Axis = true;
        myCurve2.YAxisIndex = 0;

        LineItem myCurve3 = myPane.AddCurve("", spList3, Color.Blue, SymbolType.None);
        myCurve3.Symbol.Fill = new Fill(Color.White);
        myCurve3.IsY2Axis = true;
        myCurve3.YAxisIndex = 1;

        LineItem myCurve4 = myPane.AddCurve("", spList4, Color.Black, SymbolType.None);
        myCurve4.Symbol.Fill = new Fill(Color.White);
        myCurve4.IsY2Axis = true;
        myCurve4.YAxisIndex = 2;

        myPane.YAxis.Scale.Max = FenreRelCommunications.Parameter.yAxisList1MutiY.Max() * 1.1;

        myPane.Y2Axis.Scale.Max = FenreRelCommunications.Parameter.yAxisList2MutiY.Max() * 1.1;

        GetY2AxisAt( myPane, myCurve3.YAxisIndex ).Scale.Max = FenreRelCommunications.Parameter.yAxisList3MutiY.Max() * 1.1;

        GetY2AxisAt( myPane, myCurve4.YAxisIndex ).Scale.Max = FenreRelCommunications.Parameter.yAxisList4MutiY.Max() * 1.1;

        // Fill the chart background
        myPane.Chart.Fill = new Fill(Color.White,
               Color.LightGoldenrodYellow, 45.0f);

        m_ZedGraphControl.AxisChange();
    }

    /// <summary>
    /// Returns the Y2 axis at the given index, adding axes to the pane until that index exists.
    /// </summary>
    internal static Y2Axis GetY2AxisAt( GraphPane pane, int index )
    {
      // With one Y2 axis and index 2, two axes are added so that Y2AxisList[2] exists.
      while ( pane.Y2AxisList.Count <= index )
      {
        pane.Y2AxisList.Add( new Y2Axis() );
      }

      return pane.Y2AxisList[index];
    }

    public void reFresh()
    {
        m_ZedGraphControl.AxisChange();
        m_ZedGraphControl.Invalidate();
        m_ZedGraphControl.Refresh();
    }

    /// <summary>
    /// Removes curves and drawn objects but keeps axes, styling and handler subscriptions.
    /// </summary>
    public void clearChart()
    {
        GraphPane myPane = m_ZedGraphControl.GraphPane;

        myPane.CurveList.Clear();
        myPane.GraphObjList.Clear();
    }


    //---------- Wait event for refresh the form
    private void WaitCommand_9000(object sender, ElapsedEventArgs e)
    {
        // Resets the shared reload flag, the Y-axis count and lockNum, and removes any drawn
        // objects from the pane.
        Parameter.osciReload = false;
        Parameter.YAxisNum = 0;
        lockNum = 0;
        m_ZedGraphControl.GraphPane.GraphObjList.Clear();
    }

    private void WaitCommand_9001(object sender, ElapsedEventArgs e)
    {
        // Adds the three-way split of chartDataMutiY to the current pane.
        MutiYAxis3();
    }

    private void WaitCommand_9002(object sender, ElapsedEventArgs e)
    {
        // System.Timers.Timer raises Elapsed on a pool thread, so the chart work is sent to the UI
        // thread. The pane is cleared only on the first call after lockNum was reset, then rebuilt
        // with as many curves as pNameNum asks for, from 1 to 4. Any other value adds nothing.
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

            // A new one-shot timer is created on each call. It raises WaitCommand_9003 once, after
            // 3000 ms.
            System.Timers.Timer waitTimer = new System.Timers.Timer();
            waitTimer.Interval = 3000;
            waitTimer.Elapsed += new ElapsedEventHandler(WaitCommand_9003);

            waitTimer.AutoReset = false;

            //设置是否执行System.Timers.Timer.Elapsed事件   
            waitTimer.Enabled = true;
            waitTimer.Start();
        }), null);
    }

    private void WaitCommand_9003(object sender, ElapsedEventArgs e)
    {
        // Clears trigerTest and sets lockNum back to zero, so the next WaitCommand_9002 clears the
        // pane again.
        Parameter.trigerTest = false;
        lockNum = 0;
    }

    private void WaitCommand_10000(object sender, ElapsedEventArgs e)
    {
        // Rebuilds the chart on the UI thread, then starts a one-shot timer that calls
        // WaitCommand_10001 after 5000 ms to clear MutiOsciOrder[1].
        this.Dispatcher.Invoke(new System.Action(() =>
        {
            ChartCreate();

                    System.Timers.Timer waitTimer = new System.Timers.Timer();
                    waitTimer.Interval = 5000;
                    waitTimer.Elapsed += new ElapsedEventHandler(WaitCommand_10001);

                    waitTimer.AutoReset = false;

                    //设置是否执行System.Timers.Timer.Elapsed事件   
                    waitTimer.Enabled = true;
                    waitTimer.Start();
        }), null);
    }

    private void WaitCommand_10002(object sender, ElapsedEventArgs e)
    {

    }

    private void WaitCommand_10001(object sender, ElapsedEventArgs e)
    {
        Parameter.MutiOsciOrder[1] = false;

    }

    /// <summary>
    /// Replaces all curves with one blue curve that pairs xAxisDataOrignal[i] with
    /// m_yAxisDataList3[i] for each index below m_Recording4.Count, then reapplies the styling and
    /// handler wiring. The constructor's polling thread calls this while its order flag is set, so
    /// everything here runs again on every tick.
    /// </summary>
    public void ChartCreate()
    {
        float fontScale = 10;

        GraphPane myPane = m_ZedGraphControl.GraphPane;
        myPane.Legend.Position = LegendPos.BottomFlushLeft;
        myPane.Legend.IsShowLegendSymbols = false;
        myPane.Legend.FontSpec.Size = fontScale;

        // Clearing first keeps each tick from stacking another copy of the curve on top of the
        // last one.
        myPane.CurveList.Clear();
        PointPairList spList1 = new PointPairList();
        try
        {
            for (int i = 0; i < Parameter.m_Recording4.Count; i++)
            {
                double x1 = (double)Parameter.xAxisDataOrignal[i];
                double y1 = Parameter.m_yAxisDataList3[i];
                spList1.Add(x1, y1);
            }
        }
        catch (Exception)
        {

        }

        myPane.AddCurve("", spList1, System.Drawing.Color.Blue, SymbolType.None);

        // Remove-then-add matters most here. Without it, each rebuild would add another copy of
        // every handler, and each mouse event would be handled once per rebuild so far.
        m_ZedGraphControl.MouseMoveEvent -=
                    new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);
        m_ZedGraphControl.MouseMoveEvent +=
                    new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseMoveEvent);

        m_ZedGraphControl.MouseDownEvent -=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);
        m_ZedGraphControl.MouseDownEvent +=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseDownEvent);

        m_ZedGraphControl.MouseUpEvent -=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);
        m_ZedGraphControl.MouseUpEvent +=
           new ZedGraphControl.ZedMouseEventHandler(zedGraphControl1_MouseUpEvent);

        m_ZedGraphControl.ContextMenuBuilder -= new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
        m_ZedGraphControl.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);

        m_ZedGraphControl.MouseWheel -= new MouseEventHandler(zedGraphControl1_MouseWheel);
        m_ZedGraphControl.MouseWheel += new MouseEventHandler(zedGraphControl1_MouseWheel);
        m_ZedGraphControl.ZoomEvent -=
           new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);
        m_ZedGraphControl.ZoomEvent +=
           new ZedGraphControl.ZoomEventHandler(ZoomEventHandler);

        myPane.Title.IsVisible = false;

        myPane.YAxis.Title.IsVisible = false;
        myPane.YAxis.Title.Text = "第一条Y轴标题";

        myPane.YAxis.Scale.FontSpec.Size = fontScale;

        myPane.YAxis.Scale.Format = "F0";
        myPane.YAxis.Scale.Mag = 0;

        myPane.YAxis.MajorGrid.IsZeroLine = true;

        myPane.YAxis.Scale.MaxGrace = 0;
        myPane.YAxis.Scale.MinGrace = 0;

        myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
        myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
        myPane.YAxis.Color = Color.Red;

        myPane.XAxis.Scale.FontSpec.Size = fontScale;

        myPane.XAxis.Title.IsVisible = false;
        myPane.XAxis.Title.FontSpec.Size = fontScale;

        myPane.XAxis.Scale.Format = "#,#.######";
        myPane.XAxis.Scale.Mag = 0;

        myPane.XAxis.MajorGrid.IsZeroLine = true;

        myPane.XAxis.Scale.MaxGrace = 0;
        myPane.XAxis.Scale.MinGrace = 0;

        m_ZedGraphControl.AxisChange();
        m_ZedGraphControl.Invalidate();
        m_ZedGraphControl.Refresh();

        m_ZedGraphControl.IsShowCursorValues = false;

        myPane.IsFontsScaled = false;
        this.Background = System.Windows.Media.Brushes.Transparent;
        // Setting m_IsLoaded before the check below lets the GraphRidersData setter apply any held
        // rider data instead of storing it again.
        m_IsLoaded = true;

        if (m_RiderToSetAfterLoad != null)
        {
            GraphRidersData = m_RiderToSetAfterLoad;
        }

        m_ZedGraphControl.IsShowCursorValues = true;
    }
  }
}
