using System.ComponentModel;
using System.Windows;
using OscilloscopeLibrary;

namespace OscilloscopeHost
{
    /// <summary>
    /// Places the chart list and connects the page to the drive (the stand-in drive of stubs/) once
    /// it is shown, opens the chart properties that the chart list asks for and the About box of a
    /// loaded graph, and lets the page refuse or finish the exit.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_ContentRendered(object sender, System.EventArgs e)
        {
            // The chart list 390 high with its chart area 25 below its top: the chart ends above
            // the signal list and its buttons, and starts below the page's buttons.
            Page.SizeChange(165, 5, 1200, 390, 25, 0, 1198, 397);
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

        private void BTN_About_Click(object sender, RoutedEventArgs e)
        {
            // The About box reads the graph loaded under the page's GraphParent.
            if (!LoadedGraphsData.Instance.IsContains(Page.GraphParent))
            {
                return;
            }
            GraphAbout about = new GraphAbout { GraphParent = Page.GraphParent };
            new Window { Title = "About", Content = about, Width = 420, Height = 360, Owner = this }.Show();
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
