using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Drawing;
using System.Drawing.Drawing2D;
using FenreRelServoForUserTools;
using ZedGraph;
using FenreRelCommunications;

namespace OscilloscopeLibrary
{
    ///<summary>
    /// This is one ChartContainer user control, it holds the ZedGraph and serve for data interface
    ///</summary>
    /// <example>Occur in the oscilloscope , as one ZedGraph object</example>
    public partial class ChartContainer : UserControl
    {
        #region Private Members
        private ChartData m_ChartData;							// The chart data 	
        private bool m_IsInPropertiesMode;						// Indicates if the properties dlg is in use
        #endregion

        #region Events
        public event ChartDataEvent PropertiesEvent;
        public event ZedGraphWrapperMouseEventHandler ZedGraphMouseMoveEvent;
        public event ZedGraphWrapperMouseEventHandler ZedGraphMouseDownEvent;
        public event ZedGraphWrapperMouseEventHandler ZedGraphMouseUpEvent;
        public event ZedGraphWrapperSimpleEventHandler SetConnectedXEvent;
        public event ZedGraphWrapperZoomEventHandler ZoomEventForConnectedX;
        public event MarkersDeltaChangedEvent CurrentMarkerDataEvent;
        #endregion

        #region Public Methods
        /// <summary>
		/// Constructor
		/// </summary>
        public ChartContainer()
            : base()
		{
            // A failure here is logged and shown but not rethrown, so the control is still built
            // and the fields below are still set.
            try
            {
                InitializeComponent();
            }

            catch (Exception exp)
            {
                ErrLog.WriteError(exp.Message);
                // Parameter.comboboxStyle picks the message language: false shows Chinese, true
                // shows English.
                if (!Parameter.comboboxStyle)
                {
                    MessageBox.Show("初始化控件" + exp.Message);
                }
                else
                {
                    MessageBox.Show("Initialize the control" + exp.Message);
                }

            }
			m_IsInPropertiesMode = false;   // Is not in properties mode (default behavipour of a user control 
			IsConnectedXReceive = false;    // ConnectedX is not received on creation (default behavipour of a user control 
            // Each new control replaces the static instance, so it always refers to the last one
            // constructed.
            instance = this;
		}
        /// <summary>
		/// Passes the mouse up event of the zedgraph on to the subscribers of this control
		/// </summary>
		/// <param name="chartName"> the name of the chart</param>
		/// <param name="xAxisTitle"> the title of the axis</param>
		/// <param name="e">the mouse event args</param>
		/// <example>occur in the zedgraph. when user triggers the mouse uo event </example>
		void ZedGraph_MouseUpEvent(string chartName, string xAxisTitle, System.Windows.Forms.MouseEventArgs e)
		{
			if (ZedGraphMouseUpEvent != null)
				ZedGraphMouseUpEvent(chartName, xAxisTitle, e);
		}
       /// <summary>
		/// Passes the mouse down event of the zedgraph on to the subscribers of this control
		/// </summary>
		/// <param name="chartName"> the name of the chart</param>
		/// <param name="xAxisTitle"> the title of the axis</param>
		/// <param name="e">the mouse event args</param>
		/// <example>occur in the zedgraph. when user triggers the mouse down event </example>
		void ZedGraph_MouseDownEvent(string chartName, string xAxisTitle, System.Windows.Forms.MouseEventArgs e)
		{
			if (ZedGraphMouseDownEvent != null)
				ZedGraphMouseDownEvent(chartName, xAxisTitle, e);
		}
       /// <summary>
		/// Passes the mouse move event of the zedgraph on to the subscribers of this control
		/// </summary>
		/// <param name="chartName"> the name of the chart</param>
		/// <param name="xAxisTitle"> the title of the axis</param>
		/// <param name="e">the mouse event args</param>
		/// <example>occur in the zedgraph. when user triggers the mouse move event </example>
		void ZedGraph_MouseMoveEvent(string chartName, string xAxisTitle, System.Windows.Forms.MouseEventArgs e)
		{
			if (ZedGraphMouseMoveEvent != null)
				ZedGraphMouseMoveEvent(chartName, xAxisTitle, e);
		}
       /// <summary>
		/// Saves the connected x state and passes the event on to the subscribers of this control
		/// </summary>
		/// <param name="chartName"> the name of the chart</param>
		/// <param name="xAxisTitle"> the title of the axis</param>
		/// <param name="e">simple event</param>
		/// <example>occur in the zedgraph. when user triggers the set connect X event </example>
		void ZedGraph_SetConnectedXEventHandler(string chartName, string xAxisTitle, FenreRelSimpleEventArgs e)
		{
           
			// A message that is not "true" or "false" (any case) leaves connected X off instead of
			// throwing.
			if (!bool.TryParse(e.Message, out m_ChartData.IsConnectedX))
				m_ChartData.IsConnectedX = false;
			// The state is stored before forwarding, so subscribers that read ContainerChartData
			// see the new value.
			if (SetConnectedXEvent != null)
				SetConnectedXEvent(chartName, xAxisTitle, e);
		}
		/// <summary>
		/// On the connect mode this passes a zoom event of a specific ZedGraph user control
		/// on to the subscribers of this control
		/// </summary>
		void ZedGraph_ZoomEventForConnectedXHandler(string chartName, string xAxisTitle, RectangleF zoomRect)
		{

			if (ZoomEventForConnectedX != null)
				ZoomEventForConnectedX(chartName, xAxisTitle, zoomRect);

		}
       /// <summary>
		/// This method simulates a connectedX mouse up event that occurs internally within a ZedGraph object
		/// </summary>
		/// <param name="e"> mouse event</param>
		/// <returns> return a bool value </returns>
		/// <example>this happens when use release the mouse button</example>
        public bool FromZedGraph_MouseUpEvent(System.Windows.Forms.MouseEventArgs e)
		{
			ZGRAPH_Wrapper.MouseUpEventSimulation(e);
			// Always returns false; callers cannot tell from the result whether the simulated
			// event was handled.
			return false;
		}
        /// <summary>
		/// This method simulates a connectedX mouse down event that occurs internally within a ZedGraph object
		/// </summary>
		/// <param name="e"> mouse event</param>
		/// <returns> return a bool value </returns>
		/// <example>this happens when use clicks the left button of the mouse </example>
		public bool FromZedGraph_MouseDownEvent(System.Windows.Forms.MouseEventArgs e)
		{
			ZGRAPH_Wrapper.MouseDownEventSimulation(e);
			return false;
		}
       /// <summary>
		/// This method simulates a connectedX mouse move event that occurs internally within a ZedGraph object
		/// </summary>
		/// <param name="e"> mouse event</param>
		/// <returns> return a bool value </returns>
		/// <example>this happens when use moves the mouse pointer </example>
		public bool FromZedGraph_MouseMoveEvent(System.Windows.Forms.MouseEventArgs e)
		{
			ZGRAPH_Wrapper.MouseMoveEventSimulation(e);
			return false;
		}
       /// <summary>
		/// This method simulates a zoom event that occurs internally within a ZedGraph object
		/// </summary>
		/// <param name="zoomRect"> the zoom rectangle</param>
		/// <example>this simulates a zoom event </example>
		public void FromZedGraph_ZoomEventForConnectedX(RectangleF zoomRect)
		{
			ZGRAPH_Wrapper.ZoomSimulation(zoomRect);
		}
        /// <summary>
		/// This method simulates a SetConectedX event that occurs internally within a ZedGraph object
		/// </summary>
		/// <param name="e">  simple event</param>
		public void FromZedGraph_SetConnectedXEvent(FenreRelSimpleEventArgs e)
		{
			bool connected;
			// Same parsing rule as the wrapper's own handler: anything unparsable counts as not
			// connected.
			if (!bool.TryParse(e.Message, out connected))
				connected = false;
			m_ChartData.IsConnectedX = connected;
			ZGRAPH_Wrapper.SetConntedXEventHandler(connected);
		}
		/// <summary>
		/// Level 2 - This method is called from level 1 only (from the event handler of the properties event)
		/// It saves the zoom into the ChartContainer and raises the properties event
		/// </summary>
		/// <param name="sender"> the one to send the message</param>
		/// <param name="e">  simple event</param>
		/// <example> In practice it occurs when the Properties event of the chart wrapper has been raised </example>
		private void PropertiesEventHandler(object sender, FenreRelSimpleEventArgs e)
		{
			// The zoom is captured first so the ChartData sent to subscribers holds the zoom shown
			// at that moment.
			SetChartZoom();
			if (PropertiesEvent != null)
				PropertiesEvent(this, new ChartData_EventArgs(ContainerChartData));
		}
		/// <summary>
		/// Level 2 - This method is called from level 1 only (from the event handler of the zoom mode changed event)
		/// This event is caused by the change of zoom mode in the chart
		/// It saves the zoom mode into the ChartContainer
		/// </summary>
		/// <param name="sender">who send the message</param>
		/// <param name="e"> simple event</param>
		/// <example>occur when user changes the zoom mode</example>
		private void ZoomModeChangedEventHandler(object sender, FenreRelSimpleEventArgs e)
		{
			// Messages other than "XY", "X" or "Y" leave the stored zoom type unchanged.
			if (e.Message == "XY")
				m_ChartData.ChartZoom = ChartZoomTypes.XY;
			if (e.Message == "X")
				m_ChartData.ChartZoom = ChartZoomTypes.X;
			if (e.Message == "Y")
				m_ChartData.ChartZoom = ChartZoomTypes.Y;
		}
		/// <summary>
		/// Level 2 - This method is called from level 1 only (from the event handler of the marker set event)
		/// This event is caused by the change of the GraphMarkersData in the chart
		/// It saves the GraphMarkersData into the ChartContainer
		/// </summary>
        private void MarkersSetEventHandler(object sender, MarkersDeltaChanged_EventArgs e)
		{
			// The marker data is read back from the wrapper, not from the event args, so ChartData
			// matches what is drawn.
			m_ChartData.GraphMarkerData = ZGRAPH_Wrapper.GraphMarkerData;
			if (CurrentMarkerDataEvent != null)
			{
				CurrentMarkerDataEvent(sender, e);
			}
		}
       /// <summary>
		/// Level 2 - This method is called from level 1 only (from the event handler of the rider set event)
		/// This event is caused by the change of the GraphRidersData in the chart
		/// It saves the GraphRidersData into the ChartContainer
		/// </summary>
		/// <param name="sender"> who send</param>
		/// <param name="e"> simple event</param>
		private void RidersSetEventHandler(object sender, FenreRelSimpleEventArgs e)
		{
			m_ChartData.GraphRidersData = ZGRAPH_Wrapper.GraphRidersData;
		}
        /// <summary>
		/// Level 2 - This method is called from level 1 only (from the event handler of the working mode event)
		/// It saves the working mode into the ChartContainer
		/// </summary>
		/// <param name="sender"> who sends this event</param>
		/// <param name="e">  simple event</param>
		private void WorkingModeChangedEventHandler(object sender, FenreRelSimpleEventArgs e)
		{
					int workingMode;
			// A non-numeric message is ignored and the previous working mode stays.
			if (!int.TryParse(e.Message, out workingMode))
				return;
			m_ChartData.ChartVisualMode = workingMode;
		}
		/// <summary>
		/// Level 3 - This method is called from level 2 only (from the event handlers - see PropertiesEventHandler above)
		/// It saves the current zoom into the ChartContainer
		/// </summary>
		public void SetChartZoom()
		{
			RectangleF zoom = ZGRAPH_Wrapper.GetZoom();
			// The ZoomRect is created on demand, so ChartData built without a zoom can still store
			// one.
			if (m_ChartData.ChartZoomRect == null)
				m_ChartData.ChartZoomRect = new ZoomRect();
			m_ChartData.ChartZoomRect.Left = zoom.Left;
			m_ChartData.ChartZoomRect.Top = zoom.Top;
			m_ChartData.ChartZoomRect.Right = zoom.Right;
			m_ChartData.ChartZoomRect.Bottom = zoom.Bottom;
		}

        /// <summary>
        /// Curve colours in assignment order; colorIndex wraps with modulo, so the fifth curve gets
        /// Red again.
        /// </summary>
        private System.Drawing.Color[] m_color = new System.Drawing.Color[]
        {
            System.Drawing.Color.Red,System.Drawing.Color.Orange,
            System.Drawing.Color.Blue,System.Drawing.Color.Black
        };//线条颜色的表
        public int colorIndex;//用于颜色循环的指标

        //单例
        public static ChartContainer instance;
        public int lockNum;

        /// <summary>
        /// This property is used to get or set the chart data and draws its curves
        /// </summary>
        public ChartData ContainerChartData
        {
            get
            {
                return m_ChartData;
            }
            set
            {
                try
                {
                    // The shared lists are cleared before the null check, so assigning null still
                    // wipes the previous original data.
                    Parameter.xAxisListMutiY.Clear();
                    Parameter.chartDataMutiY.Clear();

                    Parameter.xAxisDataOrignal.Clear();
                    Parameter.yAxisDataOrignal.Clear();

                    //自增变量
                    colorIndex = 0;
                    //防止空取
                    if (value == null)
                        return;

                    // Stored before the checks below, so even data that returns early is what the
                    // getter gives back.
                    m_ChartData = value;

                    //先清除，防止上次数据不能及时刷新
                    ZGRAPH_Wrapper.Clear();

                    //添加令zedgraph插件可用的命令
                    ZGRAPH_Wrapper.IsPropertiesEnabled(m_ChartData.IsPropertiesEnabled);


                    bool hasXAxisinChartLines = false;
                    if (m_ChartData.ChartLines != null)
                    {
                        hasXAxisinChartLines = IsChartLineHaveXAxis(m_ChartData.ChartLines);
                    }

                    // Nothing is drawn unless there is a shared X axis or every non-null line
                    // carries its own, and the line list is not null.
                    if ((m_ChartData.ChartXAxis == null && !hasXAxisinChartLines)
                        || (m_ChartData.ChartLines == null))
                        return;



                    //设置图属性
                    ZGRAPH_Wrapper.SetChartTitle(m_ChartData.ChartTitle);


                    if (m_ChartData.ChartXAxis != null)
                    {
                        ZGRAPH_Wrapper.X_AxisTitle = m_ChartData.ChartXAxis.Title;
                    }


                    // Starts as the chart's second X axis; a line with its own X source overrides
                    // it, and the override carries on to later lines that have none.
                    List<double> x2AxisDataSource = null;
                    if (m_ChartData.ChartX2Axis != null)
                    {
                        x2AxisDataSource = m_ChartData.ChartX2Axis.Data;
                    }

                    // The curve counter is reset to 0 before the line loop, once per assignment.
                    FenreRelCommunications.Parameter.curveNum = 0;
                    foreach (ChartDataSource dataSource in m_ChartData.ChartLines)
                    {


                        bool isX2Axis = dataSource.IsX2Axis;

                        if (dataSource.XAxisDataSource != null)
                        {
                            x2AxisDataSource = dataSource.XAxisDataSource.Data;
                        }

                        List<double> xAxisDataSource = null;
                        // Null when there is no shared X axis; the original X data is then the X
                        // list that AddLine draws the line against.
                        if (m_ChartData.ChartXAxis != null)
                            xAxisDataSource = m_ChartData.ChartXAxis.Data;

                    

                  

                        //添加一条曲线，数据源为xAxxisDataSource,yAxisDataSource.曲线的颜色，标题和线条类型也需指定
                        if (!Parameter.osciInput && !Parameter.MapTableStatus && dataSource.Data != null && !Parameter.sepcialTag)
                        {

                            ZGRAPH_Wrapper.AddLine(xAxisDataSource, dataSource.Data,
                                                   m_color[colorIndex % m_color.Length], dataSource.Title, dataSource.LineStyle, isX2Axis,
                                                   x2AxisDataSource);
                            colorIndex++;

                            //保存原始数据
                            foreach (double x in xAxisDataSource ?? x2AxisDataSource)
                            {
                                Parameter.xAxisDataOrignal.Add(x);
                            }
                            foreach (double y in dataSource.Data)
                            {
                                Parameter.yAxisDataOrignal.Add(y);
                            }
                        }

                        // Special mode: the line has no data of its own and curves come from
                        // Parameter.m_yAxisDataList1..4, Parameter.cNum giving how many (1 to 4).
                        if (  !Parameter.osciInput&&!Parameter.MapTableStatus && dataSource.Data == null && Parameter.sepcialTag)
                        {
                            if (Parameter.cNum == 1)
                            {
                                List<double> dataNew = new List<double>();
                                // One list is reused and cleared between AddLine calls, so each
                                // curve gets only its own values as long as AddLine keeps no
                                // reference to the list.
                                dataNew.Clear();
                                foreach (int i in Parameter.m_yAxisDataList1)
                                {
                                    dataNew.Add(i);
                                }
                                ZGRAPH_Wrapper.AddLine(xAxisDataSource, dataNew,
                                                      m_color[0], dataSource.Title, dataSource.LineStyle, isX2Axis,
                                                      x2AxisDataSource);
                                
                            }
                            else if (Parameter.cNum == 2)
                            {
                                List<double> dataNew = new List<double>();
                                dataNew.Clear();
                                foreach (int i in Parameter.m_yAxisDataList1)
                                {
                                    dataNew.Add(i);
                                }
                                ZGRAPH_Wrapper.AddLine(xAxisDataSource,dataNew, m_color[0],
                                                       dataSource.Title, dataSource.LineStyle, isX2Axis,x2AxisDataSource);
                                dataNew.Clear();
                                foreach (int i in Parameter.m_yAxisDataList2)
                                {
                                    dataNew.Add(i);
                                }
                                ZGRAPH_Wrapper.AddLine(xAxisDataSource, dataNew, m_color[1], dataSource.Title, dataSource.LineStyle, isX2Axis, x2AxisDataSource);
                            }
                            else if (Parameter.cNum == 3)
                            {
                                List<double> dataNew = new List<double>();
                                dataNew.Clear();
                                foreach (int i in Parameter.m_yAxisDataList1)
                                {
                                    dataNew.Add(i);
                                }
                                ZGRAPH_Wrapper.AddLine(xAxisDataSource,dataNew, m_color[0], dataSource.Title,
                                                        dataSource.LineStyle, isX2Axis,x2AxisDataSource);
                                colorIndex++;
                                dataNew.Clear();
                                foreach (int i in Parameter.m_yAxisDataList2)
                                {
                                    dataNew.Add(i);
                                }
                                ZGRAPH_Wrapper.AddLine(xAxisDataSource, dataNew, m_color[1], dataSource.Title, dataSource.LineStyle, isX2Axis, x2AxisDataSource);
                                dataNew.Clear();
                                foreach (int i in Parameter.m_yAxisDataList3)
                                {
                                    dataNew.Add(i);
                                }
                                ZGRAPH_Wrapper.AddLine(xAxisDataSource, dataNew, m_color[2], dataSource.Title, dataSource.LineStyle, isX2Axis, x2AxisDataSource);
                            }
                            
                            else if (Parameter.cNum == 4)
                            {
                                List<double> dataNew = new List<double>();
                                dataNew.Clear();
                                foreach (int i in Parameter.m_yAxisDataList1)
                                {
                                    dataNew.Add(i);
                                }
                                ZGRAPH_Wrapper.AddLine(xAxisDataSource, dataNew, m_color[0], dataSource.Title, dataSource.LineStyle, isX2Axis, x2AxisDataSource);
                                dataNew.Clear();
                                foreach (int i in Parameter.m_yAxisDataList2)
                                {
                                    dataNew.Add(i);
                                }
                                ZGRAPH_Wrapper.AddLine(xAxisDataSource, dataNew, m_color[1], dataSource.Title, dataSource.LineStyle, isX2Axis, x2AxisDataSource);
                                dataNew.Clear();
                                foreach (int i in Parameter.m_yAxisDataList3)
                                {
                                    dataNew.Add(i);
                                }
                                ZGRAPH_Wrapper.AddLine(xAxisDataSource, dataNew, m_color[2], dataSource.Title, dataSource.LineStyle, isX2Axis, x2AxisDataSource);
                                dataNew.Clear();
                                foreach (int i in Parameter.m_yAxisDataList4)
                                {
                                    dataNew.Add(i);
                                }
                                ZGRAPH_Wrapper.AddLine(xAxisDataSource, dataNew,
                                                        m_color[3],
                                                        dataSource.Title, dataSource.LineStyle, isX2Axis, x2AxisDataSource);
                            }
                            //保存曲线原始数据（不做筛选 原始数据：最原始的数据）
                            foreach (double x in xAxisDataSource ?? x2AxisDataSource)
                            {
                                Parameter.xAxisDataOrignal.Add(x);
                            }
                            foreach (double y in Parameter.yAxisListSpecial)
                            {
                                Parameter.yAxisDataOrignal.Add(y);
                            }

                        }

                        // Map table and imported curves come from Parameter, not from dataSource,
                        // and are added once per line in ChartLines.
                        if (Parameter.MapTableStatus && Parameter.yAxisData != null)
                        {
                            ZGRAPH_Wrapper.AddLine(Parameter.xAxisData, Parameter.yAxisData,
                                                  m_color[0], "Maptable", DashStyle.Solid, true, Parameter.xAxisData);
                        }

                        //添加osci的数据的显示
                        if (Parameter.osciInput && Parameter.pNameNum == 1)
                        {
                            ZGRAPH_Wrapper.AddLine(Parameter.xAxisDataNew2, Parameter.yAxisDataNew2,
                                                  m_color[0], "Customize1", DashStyle.Solid, true, Parameter.xAxisDataNew2);
                        }
                        if (Parameter.osciInput && Parameter.pNameNum == 2)
                        {
                            ZGRAPH_Wrapper.AddLine(Parameter.xAxisDataNew2, Parameter.yAxisDataNew2,
                                                  m_color[0], "Customize1", DashStyle.Solid, true, Parameter.xAxisDataNew2);
                            ZGRAPH_Wrapper.AddLine(Parameter.xAxisDataNew3, Parameter.yAxisDataNew3,
                                                   m_color[1], "Customize2", DashStyle.Solid, true, Parameter.xAxisDataNew3);
                        }
                        if (Parameter.osciInput && Parameter.pNameNum == 3)
                        {
                            ZGRAPH_Wrapper.AddLine(Parameter.xAxisDataNew2, Parameter.yAxisDataNew2,
                                                  m_color[0], "Customize1", DashStyle.Solid, true, Parameter.xAxisDataNew2);
                            ZGRAPH_Wrapper.AddLine(Parameter.xAxisDataNew3, Parameter.yAxisDataNew3,
                                                  m_color[1], "Customize2", DashStyle.Solid, true, Parameter.xAxisDataNew3);
                            ZGRAPH_Wrapper.AddLine(Parameter.xAxisDataNew4, Parameter.yAxisDataNew4,
                                                  m_color[2], "Customize3", DashStyle.Solid, true, Parameter.xAxisDataNew4);
                        }
                        if (Parameter.osciInput && Parameter.pNameNum == 4)
                        {
                            ZGRAPH_Wrapper.AddLine(Parameter.xAxisDataNew2, Parameter.yAxisDataNew2,
                                                  m_color[0], "Customize1", DashStyle.Solid, true, Parameter.xAxisDataNew2);
                            ZGRAPH_Wrapper.AddLine(Parameter.xAxisDataNew3, Parameter.yAxisDataNew3,
                                                  m_color[1], "Customize2", DashStyle.Solid, true, Parameter.xAxisDataNew3);
                            ZGRAPH_Wrapper.AddLine(Parameter.xAxisDataNew4, Parameter.yAxisDataNew4,
                                                  m_color[2], "Customize3", DashStyle.Solid, true, Parameter.xAxisDataNew4);
                            ZGRAPH_Wrapper.AddLine(Parameter.xAxisDataNew5, Parameter.yAxisDataNew5,
                                                 m_color[3], "Customize4", DashStyle.Solid, true, Parameter.xAxisDataNew5);
                        }


                    }


                    //设置图属性
                    ZGRAPH_Wrapper.SetChartColor(System.Drawing.Color.FromArgb(
                                                                               m_ChartData.FrameBackgroundColor.A,
                                                                               m_ChartData.FrameBackgroundColor.R,
                                                                               m_ChartData.FrameBackgroundColor.G,
                                                                               m_ChartData.FrameBackgroundColor.B));

                    ZGRAPH_Wrapper.SetGridLinesColor(System.Drawing.Color.FromArgb(
                                                                                   m_ChartData.GridLinesColor.A,
                                                                                   m_ChartData.GridLinesColor.R,
                                                                                   m_ChartData.GridLinesColor.G,
                                                                                   m_ChartData.GridLinesColor.B));
                    ZGRAPH_Wrapper.IsHorizontalLinesVisible(m_ChartData.GridLines_IsVisible);
                    ZGRAPH_Wrapper.IsVerticalLinesVisible(m_ChartData.GridLines_IsVisible);
                    ZGRAPH_Wrapper.IsXAxisLogarithmic(m_ChartData.IsXLogarithmic);
                    ZGRAPH_Wrapper.SetZoomType(m_ChartData.ChartZoom.ToString());
                    ZGRAPH_Wrapper.GraphMarkerData = m_ChartData.GraphMarkerData;
                    ZGRAPH_Wrapper.GraphRidersData = m_ChartData.GraphRidersData;

                    // Subscribe to the internal events of the ZedGraph that occur on mouse actions
                    // Each is removed first, so an event is handled once however often the chart
                    // data is set.
                    ZGRAPH_Wrapper.ZedGraphMouseMoveEvent -= new ZedGraphWrapperMouseEventHandler(ZedGraph_MouseMoveEvent);
                    ZGRAPH_Wrapper.ZedGraphMouseMoveEvent += new ZedGraphWrapperMouseEventHandler(ZedGraph_MouseMoveEvent);
                    ZGRAPH_Wrapper.ZedGraphMouseUpEvent -= new ZedGraphWrapperMouseEventHandler(ZedGraph_MouseUpEvent);
                    ZGRAPH_Wrapper.ZedGraphMouseUpEvent += new ZedGraphWrapperMouseEventHandler(ZedGraph_MouseUpEvent);
                    ZGRAPH_Wrapper.ZedGraphMouseDownEvent -= new ZedGraphWrapperMouseEventHandler(ZedGraph_MouseDownEvent);
                    ZGRAPH_Wrapper.ZedGraphMouseDownEvent += new ZedGraphWrapperMouseEventHandler(ZedGraph_MouseDownEvent);

                    ZGRAPH_Wrapper.PropertiesEvent -= new SimpleEvent(PropertiesEventHandler);
                    ZGRAPH_Wrapper.PropertiesEvent += new SimpleEvent(PropertiesEventHandler);
                    ZGRAPH_Wrapper.ZoomModeChangedEvent -= new SimpleEvent(ZoomModeChangedEventHandler);
                    ZGRAPH_Wrapper.ZoomModeChangedEvent += new SimpleEvent(ZoomModeChangedEventHandler);
                    ZGRAPH_Wrapper.MarkersSetEvent -= new MarkersDeltaChangedEvent(MarkersSetEventHandler);
                    ZGRAPH_Wrapper.MarkersSetEvent += new MarkersDeltaChangedEvent(MarkersSetEventHandler);
                    ZGRAPH_Wrapper.RidersSetEvent -= new SimpleEvent(RidersSetEventHandler);
                    ZGRAPH_Wrapper.RidersSetEvent += new SimpleEvent(RidersSetEventHandler);
                    ZGRAPH_Wrapper.ZoomEvent -= new ZedGraphWrapperZoomEventHandler(ZedGraphZoomEventHandler);
                    ZGRAPH_Wrapper.ZoomEvent += new ZedGraphWrapperZoomEventHandler(ZedGraphZoomEventHandler);

                    ZGRAPH_Wrapper.SetConnectedXEvent -= new ZedGraphWrapperSimpleEventHandler(ZedGraph_SetConnectedXEventHandler);
                    ZGRAPH_Wrapper.SetConnectedXEvent += new ZedGraphWrapperSimpleEventHandler(ZedGraph_SetConnectedXEventHandler);
                    ZGRAPH_Wrapper.ZoomEventForConnectedX -= new ZedGraphWrapperZoomEventHandler(ZedGraph_ZoomEventForConnectedXHandler);
                    ZGRAPH_Wrapper.ZoomEventForConnectedX += new ZedGraphWrapperZoomEventHandler(ZedGraph_ZoomEventForConnectedXHandler);



                    if (m_ChartData.ChartZoomRect != null)
                    {

                        // ZoomRect keeps edges; RectangleF wants a size, e.g. Left 0, Right 10,
                        // Top 5, Bottom 1 gives width 10 and height -4.
                        RectangleF rect = new RectangleF((float)m_ChartData.ChartZoomRect.Left,
                                                          (float)m_ChartData.ChartZoomRect.Top,
                                                          (float)(m_ChartData.ChartZoomRect.Right - m_ChartData.ChartZoomRect.Left),
                                                          (float)(m_ChartData.ChartZoomRect.Bottom - m_ChartData.ChartZoomRect.Top));

                        ZGRAPH_Wrapper.SetZoom(rect);
                    }


                    // Connected X is applied last, after the zoom is restored.
                    ZGRAPH_Wrapper.SetConncetedX(m_ChartData.IsConnectedX);

                }

                catch (Exception exp)
                {
                    // Any failure above is logged and shown to the user but not rethrown, so the
                    // setter never throws.
                    ErrLog.WriteError(exp.Message);
                    if (!Parameter.comboboxStyle)
                    {
                        System.Windows.Forms.MessageBox.Show("数据失败 - " + exp.Message + "\r\n", "提示");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Data failure - " + exp.Message + "\r\n", "Tips");
                    }
                }
                // Set after the try block, so it is true even when drawing failed or value was
                // null.
                FenreRelCommunications.Parameter.osciOK = true;

            }
        }//绘图函数
		/// <summary>
		/// called from ContainerChartData to check if the chart lines have xAxis
		/// </summary>
		/// <param name="chartDataLines">the chart data lines</param>
		/// <returns>true when every chart line has its own xAxis</returns>
		private bool IsChartLineHaveXAxis(List<ChartDataSource> chartDataLines)
		{
			// Starts true, so an empty list, or one that holds only nulls, counts as all lines
			// having an X axis.
			bool isXAxis = true;
			foreach (ChartDataSource data in chartDataLines)
			{
				if (data != null)
				{
					isXAxis &= (data.XAxisDataSource != null);
				}
			}


			return isXAxis;
		}
		/// <summary>
		/// This property is used to get or set the chart in properties mode
		/// </summary>
		/// <returns> the chart properties mode</returns>
		public bool IsInPropertiesMode
		{
			get
			{
				return m_IsInPropertiesMode;
			}
			set
			{
				m_IsInPropertiesMode = value;
			}
		}
		/// <summary>
		/// This property indicates wether the connected x property is used
		/// </summary>
		public bool IsConnectedXReceive
		{
			get;
			set;
		}
		/// <summary>
		/// This property is in fact a shortcut to the current zoom of the ZedGraph user control
		/// </summary>
		public RectangleF CurrentZoom
		{
			get
			{
				return ZGRAPH_Wrapper.GetZoom();
			}
			set
			{
				ZGRAPH_Wrapper.SetZoom(value);
			}
		}
		/// <summary>
		/// Resizes the ZedGraph wrapper to the size of this control
		/// </summary>
		/// <param name="sender"> who send</param>
		/// <param name="e"> e</param>
		private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// The wrapper is moved 20 pixels up and made 20 pixels taller, e.g. ActualHeight 300
			// gives Height 320 at Top -20.
			int addTop = -20;
			ZGRAPH_Wrapper.Width = (this.ActualWidth);
			ZGRAPH_Wrapper.Height = (this.ActualHeight -addTop);
			Canvas.SetTop(ZGRAPH_Wrapper, addTop);
		}
        /// <summary>
		/// Level 2 this event handler occurs internally in the ChartContainer in a level 2 scenario only
		/// This event is caused by the Zoom action in the chart
		/// It saves the zoom value into the ChartContainer
		/// </summary>
		/// <param name="chartName">the chart name</param>
		/// <param name="xAxisTitle">the xAxis title</param>
		/// <param name="zoomRect">the zoom rectangle</param>
		private void ZedGraphZoomEventHandler(string chartName, string xAxisTitle, RectangleF zoomRect)
		{
			// A new ZoomRect replaces the stored one, so earlier ChartData copies sharing the old
			// one keep their values.
			m_ChartData.ChartZoomRect = new ZoomRect();
			m_ChartData.ChartZoomRect.Left = zoomRect.Left;
			m_ChartData.ChartZoomRect.Top = zoomRect.Top;
			m_ChartData.ChartZoomRect.Right = zoomRect.Right;
			m_ChartData.ChartZoomRect.Bottom = zoomRect.Bottom;
		}
        #endregion

		public void SetConnected()
		{
            ZGRAPH_Wrapper.SetConncetedX(true);
		}

		//调整曲线的网格两纵向虚线
		public void SetVerticalMarkers()
		{
			ZGRAPH_Wrapper.SetMarker(GraphMarkersType.VerticalMarkers);
		}

        #region 全新图的类
		/// <summary>
		/// 此函数实现曲线示波器界面的第一次绘图
		/// </summary>
		public void chartCreate()
		{
			// First drawing resets the same shared lists as the ContainerChartData setter and
			// clears osciOK until data is set.
			Parameter.xAxisListMutiY.Clear();
			Parameter.chartDataMutiY.Clear();
			Parameter.xAxisDataOrignal.Clear();
			Parameter.yAxisDataOrignal.Clear();

			colorIndex = 0;
			Parameter.osciOK = false;


			//添加令zedgraph插件可用的命令
			ZGRAPH_Wrapper.Clear();
			ZGRAPH_Wrapper.IsPropertiesEnabled(true);

			// Draws the Parameter test data as one curve on the second X axis, with fixed colours
			// and log X below.
			ZGRAPH_Wrapper.AddLine(Parameter.xAxisDataTest, Parameter.yAxisDataTest, m_color[0], "Test", DashStyle.Solid, true, Parameter.xAxisDataTest);

			ZGRAPH_Wrapper.SetChartColor(System.Drawing.Color.FromArgb(255, 255, 0, 0));

			ZGRAPH_Wrapper.SetGridLinesColor(System.Drawing.Color.FromArgb(255, 255, 255, 255));
			ZGRAPH_Wrapper.IsHorizontalLinesVisible(true);
			ZGRAPH_Wrapper.IsVerticalLinesVisible(true);
			ZGRAPH_Wrapper.IsXAxisLogarithmic(true);
			// Reads m_ChartData, so ContainerChartData must have been set to non-null data before
			// this is called.
			ZGRAPH_Wrapper.GraphMarkerData = m_ChartData.GraphMarkerData;
			ZGRAPH_Wrapper.GraphRidersData = m_ChartData.GraphRidersData;

			// Subscribe to the internal events of the ZedGraph that occur on mouse actions
			ZGRAPH_Wrapper.ZedGraphMouseMoveEvent -= new ZedGraphWrapperMouseEventHandler(ZedGraph_MouseMoveEvent);
			ZGRAPH_Wrapper.ZedGraphMouseMoveEvent += new ZedGraphWrapperMouseEventHandler(ZedGraph_MouseMoveEvent);
			ZGRAPH_Wrapper.ZedGraphMouseUpEvent -= new ZedGraphWrapperMouseEventHandler(ZedGraph_MouseUpEvent);
			ZGRAPH_Wrapper.ZedGraphMouseUpEvent += new ZedGraphWrapperMouseEventHandler(ZedGraph_MouseUpEvent);
			ZGRAPH_Wrapper.ZedGraphMouseDownEvent -= new ZedGraphWrapperMouseEventHandler(ZedGraph_MouseDownEvent);
			ZGRAPH_Wrapper.ZedGraphMouseDownEvent += new ZedGraphWrapperMouseEventHandler(ZedGraph_MouseDownEvent);

			ZGRAPH_Wrapper.PropertiesEvent -= new SimpleEvent(PropertiesEventHandler);
			ZGRAPH_Wrapper.PropertiesEvent += new SimpleEvent(PropertiesEventHandler);
			ZGRAPH_Wrapper.ZoomModeChangedEvent -= new SimpleEvent(ZoomModeChangedEventHandler);
			ZGRAPH_Wrapper.ZoomModeChangedEvent += new SimpleEvent(ZoomModeChangedEventHandler);
			ZGRAPH_Wrapper.MarkersSetEvent -= new MarkersDeltaChangedEvent(MarkersSetEventHandler);
			ZGRAPH_Wrapper.MarkersSetEvent += new MarkersDeltaChangedEvent(MarkersSetEventHandler);
			ZGRAPH_Wrapper.RidersSetEvent -= new SimpleEvent(RidersSetEventHandler);
			ZGRAPH_Wrapper.RidersSetEvent += new SimpleEvent(RidersSetEventHandler);
			ZGRAPH_Wrapper.ZoomEvent -= new ZedGraphWrapperZoomEventHandler(ZedGraphZoomEventHandler);
			ZGRAPH_Wrapper.ZoomEvent += new ZedGraphWrapperZoomEventHandler(ZedGraphZoomEventHandler);

			ZGRAPH_Wrapper.SetConnectedXEvent -= new ZedGraphWrapperSimpleEventHandler(ZedGraph_SetConnectedXEventHandler);
			ZGRAPH_Wrapper.SetConnectedXEvent += new ZedGraphWrapperSimpleEventHandler(ZedGraph_SetConnectedXEventHandler);
			ZGRAPH_Wrapper.ZoomEventForConnectedX -= new ZedGraphWrapperZoomEventHandler(ZedGraph_ZoomEventForConnectedXHandler);
			ZGRAPH_Wrapper.ZoomEventForConnectedX += new ZedGraphWrapperZoomEventHandler(ZedGraph_ZoomEventForConnectedXHandler);

			ZGRAPH_Wrapper.SetConncetedX(m_ChartData.IsConnectedX);
		}
        #endregion
	}
}
