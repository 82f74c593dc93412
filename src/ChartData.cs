/*
 * Carries one chart's settings and data series. The chart container reads it when its chart data
 * is set, to draw lines, colours, grid, zoom, markers and linked X state, and writes back into it
 * as the user zooms, changes zoom mode, sets markers or toggles linked X.
 */
using System.Collections.Generic;
using System.Windows.Media;
using ZedGraph;
using System.Drawing.Drawing2D;

namespace OscilloscopeLibrary
{
        public class ChartData
	{
        #region Constructor
        public ChartData()
        {
            GraphMarkerData = new MarkerData();
            GraphMarkerData.MarkersType = GraphMarkersType.None;

            GraphRidersData = new RidersData();
            IsPropertiesEnabled = true;
            ChartX2Axis = null;

        }
        /// <summary>
        /// Copies field by field, so the line list, axis sources and zoom rectangle stay shared
        /// with the source object.
        /// </summary>
        public ChartData(ChartData chartData)
        {
            GraphMarkerData = chartData.GraphMarkerData;
            GraphRidersData = chartData.GraphRidersData;
            ChartTitle = chartData.ChartTitle;
            ChartIndex = chartData.ChartIndex;
            ChartXAxis = chartData.ChartXAxis;
            ChartLines = chartData.ChartLines;
            ChartVisualMode = chartData.ChartVisualMode;
            ChartZoom = chartData.ChartZoom;
            ChartZoomRect = chartData.ChartZoomRect;
            FrameBackgroundColor = chartData.FrameBackgroundColor;
            GridLinesColor = chartData.GridLinesColor;
            GridLines_NumOfHorizontalLines = chartData.GridLines_NumOfHorizontalLines;
            GridLines_NumOfVerticalLines = chartData.GridLines_NumOfVerticalLines;
            GridLines_IsVisible = chartData.GridLines_IsVisible;
            IsXLogarithmic = chartData.IsXLogarithmic;
            IsConnectedX = chartData.IsConnectedX;
            IsPropertiesEnabled = chartData.IsPropertiesEnabled;
            ChartX2Axis = chartData.ChartX2Axis;
        }
        #endregion

        public string ChartTitle;			// 图的标题
        public int ChartIndex;				// 图的指标，从1开始，表明当前图的位置，主要用于repeater控件
        //定义图的X轴
        public ChartDataSource ChartXAxis;	// X轴数据
        /// <summary>
        /// Its Data is the X list handed to each line, unless that line has its own
        /// XAxisDataSource, which then replaces it.
        /// </summary>
        public ChartDataSource ChartX2Axis;	// 辅助X轴数据(ver. 3.5)
        /// <summary>
        /// When this is null, the container draws no lines and returns early.
        /// </summary>
        public List<ChartDataSource> ChartLines;	// 图的显示曲线，Y轴（X轴）是一系列数据
        public int ChartVisualMode;			// 图工作模式序列号 
        //定义图的展现方式（X轴，Y轴，XY，步态）
        public ChartZoomTypes ChartZoom;		// 图展现方式

        /// <summary>
        /// Null means no saved zoom, so none is applied. It is filled in when the user zooms or
        /// opens properties.
        /// </summary>
        public ZoomRect ChartZoomRect;		// 缩放矩形


        public MarkerData GraphMarkerData;	// 标记数据
        public RidersData GraphRidersData;	// 骑手数据
        //定义一系列的访问属性
        public Color FrameBackgroundColor { get; set; }	// 图内框架颜色
        /// <summary>
        /// Converted channel by channel (A, R, G, B) to a drawing colour before use.
        /// </summary>
        public Color GridLinesColor { get; set; }		// 网格线条颜色
        public int GridLines_NumOfHorizontalLines { get; set; }	// 水平线条数目
        public int GridLines_NumOfVerticalLines { get; set; }	// 垂直线条数目
        /// <summary>
        /// This one flag drives both the horizontal and vertical grid lines.
        /// </summary>
        public bool GridLines_IsVisible { get; set; }		// 网格线条是否显示
        public bool IsXLogarithmic { get; set; }			// X轴是否对数
        public bool IsPropertiesEnabled;					// 改变图的属性（如颜色等）是否可以
        public bool IsConnectedX;							// X轴是否联动

      
        #region Public Methods


        /// <summary>
        /// This method overrides ToString() method
        /// </summary>
        /// <returns>the chart title</returns>
        public override string ToString()
        {
            return ChartTitle;
        }
        #endregion
	}
}
