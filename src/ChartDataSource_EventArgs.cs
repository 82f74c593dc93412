using System;

namespace OscilloscopeLibrary
{
        /// <summary>
        /// This object holds the data which is being passed in the events
        /// </summary>
        public class ChartDataSource_EventArgs : EventArgs
	{
		#region Private Members
		private ChartDataSource m_ChartDataSource;
		#endregion

        /// <summary>
        /// The source is kept by reference, not copied, so handlers see later changes to it.
        /// </summary>
        public ChartDataSource_EventArgs(ChartDataSource chartDataSource)
		{
			m_ChartDataSource = chartDataSource;
		}

        public ChartDataSource DataSource
		{
			get
			{
				return m_ChartDataSource;
			}
		}

	}
}
