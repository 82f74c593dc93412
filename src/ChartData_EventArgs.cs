using System;

namespace OscilloscopeLibrary
{
        /// <summary>
        /// This object holds the data which is being passed in the chart event
        /// </summary>
        public class ChartData_EventArgs : EventArgs
	{
        #region Private Members
        private ChartData m_ChartData;		// The chart data
        #endregion

		/// <summary>
		/// The ChartData is kept by reference, so handlers see and can change the same object the
		/// container holds.
		/// </summary>
		public ChartData_EventArgs(ChartData chartData)
		{
			m_ChartData = chartData;
		}

		public ChartData TheChartData
		{
			get
			{
				return m_ChartData;
			}
		}

	}
}
