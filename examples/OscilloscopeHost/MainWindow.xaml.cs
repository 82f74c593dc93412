using System.ComponentModel;
using System.Windows;
using OscilloscopeLibrary;

namespace OscilloscopeHost
{
    /// <summary>
    /// Connects the page to the drive (the stand-in drive of stubs/) once it is shown, opens the
    /// chart properties that the chart list asks for, and lets the page refuse or finish the exit.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_ContentRendered(object sender, System.EventArgs e)
        {
            Page.Connect();
            ChartListContainer.instance.GoToChartContainerPropertyEvent += ShowChartProperties;
        }

        private void ShowChartProperties(object sender, ChartData_EventArgs e)
        {
            ChartPropertiesHandler properties = new ChartPropertiesHandler();
            properties.GraphParent = Page.GraphParent;
            properties.PropetiesChartData = e.TheChartData;
            Window window = new Window { Title = "Chart properties", Content = properties, SizeToContent = SizeToContent.WidthAndHeight, Owner = this };
            properties.BackToChartEvent += (s, edited) =>
            {
                ((ChartContainer)sender).ContainerChartData = edited.TheChartData;
                window.Close();
            };
            window.Show();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (!Page.IsCanExitPage())
            {
                e.Cancel = true;
                return;
            }
            Page.Close();
        }
    }
}
