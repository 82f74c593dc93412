using System.Collections.Generic;
using System.Windows.Media;
using DashStyle = System.Drawing.Drawing2D.DashStyle;

namespace OscilloscopeLibrary
{
        /// <summary>
        /// Holds the data object - defines the data source (whether x or y)
        /// </summary>
        public class ChartDataSource
	{
        
        #region Constructor
		/// <summary>
		/// Defaults: a solid line on the main X axis with no X source of its own.
		/// </summary>
		public ChartDataSource()
		{
			IsX2Axis = false;
			LineStyle = DashStyle.Solid;
			XAxisDataSource = null;
		}

		/// <summary>
		/// Shallow copy: Data and XAxisDataSource are shared with the source object.
		/// </summary>
		public ChartDataSource(ChartDataSource dataSource)
		{
			Data = dataSource.Data;
			Color = dataSource.Color;
			Title = dataSource.Title;
			IsX2Axis = dataSource.IsX2Axis;
			LineStyle = dataSource.LineStyle;
			XAxisDataSource = dataSource.XAxisDataSource;
		}
		#endregion
        //定义数据源
        public List<double> Data;	    // 数据源
		public Color Color;				// 显示颜色
		public string Title;			// 曲线名字
		public bool IsX2Axis;			// 显示Y轴还是X轴（默认是Y轴）
		public DashStyle LineStyle;		// 曲线格式，是点，还是实线、虚线等等。
		/// <summary>
		/// When set, this line supplies its own X values and also counts as the chart having an X
		/// axis.
		/// </summary>
		public ChartDataSource XAxisDataSource;		// 当前x轴源
		#region Public Methods
		/// <summary>
		/// This method overrides ToString() method
		/// </summary>
		/// <returns>the Data Source Title</returns>
        public override string ToString()
		{
			return Title;
		}
        #endregion

	}
}
