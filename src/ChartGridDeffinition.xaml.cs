/*
 * Presents a chart's grid-line settings as typed properties backed directly by the panel's text
 * boxes and check boxes, so the controls themselves hold the state. GetDataFromChart fills the
 * controls from a ChartData object, and SetDataToChart writes the current control values back into
 * one.
 */
using System.Windows.Controls;

namespace OscilloscopeLibrary
{
    /// <summary>
    /// ChartGridDeffinition.xaml
    /// </summary>
    public partial class ChartGridDeffinition : UserControl
    {
        public ChartGridDeffinition()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Each read re-parses the text box, so text that is not a whole number, such as an empty
        /// box or "3.5", comes back as 0 rather than throwing.
        /// </summary>
        public int GridLines_NumOfHorizontalLines
        {
            get
            {
                int v;

                if (int.TryParse(this.txtNumberOfHorizontalLines.Text, out v) == false)
                {
                    return 0;
                }

                return v;
            }
            set
            {
                this.txtNumberOfHorizontalLines.Text = value.ToString();
            }
        }
        /// <summary>
        /// Follows the same parse rule as the horizontal count, so invalid text reads as 0.
        /// </summary>
        public int GridLines_NumOfVerticalLines
        {
            get
            {
                int v;

                if (int.TryParse(this.txtNumberOfVerticalLines.Text, out v) == false)
                {
                    return 0;
                }

                return v;
            }
            set
            {
                this.txtNumberOfVerticalLines.Text = value.ToString();
            }
        }
        /// <summary>
        /// GetValueOrDefault turns an indeterminate (null) check box state into false.
        /// </summary>
        public bool GridLines_IsVisible
        {
            get
            {
                return this.checkIsGridLinesVisible.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkIsGridLinesVisible.IsChecked = value;
            }
        }
        public bool IsLogarithmic
        {
            get
            {
                return this.checkIsLogarithmic.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkIsLogarithmic.IsChecked = value;
            }
        }

        /// <summary>
        /// Only the chart's X logarithmic flag feeds the single logarithm check box.
        /// </summary>
        public void GetDataFromChart(ChartData chartData)
        {
            GridLines_NumOfHorizontalLines      = chartData.GridLines_NumOfHorizontalLines;
            GridLines_NumOfVerticalLines        = chartData.GridLines_NumOfVerticalLines;
            GridLines_IsVisible                 = chartData.GridLines_IsVisible;
            IsLogarithmic                       = chartData.IsXLogarithmic; // always gets data from X
        }
        /// <summary>
        /// Because the parameter is passed by ref, the assignments reach the caller's variable even
        /// if ChartData is a value type. Unparseable grid counts are written as 0.
        /// </summary>
        public void SetDataToChart(ref ChartData chartData)
        {
            chartData.GridLines_NumOfHorizontalLines    = GridLines_NumOfHorizontalLines;
            chartData.GridLines_NumOfVerticalLines      = GridLines_NumOfVerticalLines;
            chartData.GridLines_IsVisible               = GridLines_IsVisible;
            chartData.IsXLogarithmic                    = IsLogarithmic; // always update X
        }
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }
    }
}
