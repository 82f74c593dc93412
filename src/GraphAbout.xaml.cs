/*
 * Shows and edits the descriptive data of one loaded graph, found in the LoadedGraphsData
 * singleton under the GraphParent key. On load, stored values are copied into the text boxes. The
 * comment, user, client and project boxes write each change straight back to the stored data
 * through their TextChanged handlers. Recording time and controller fields are only shown. The
 * recording application text is built from the running main window's assembly instead of the
 * stored data.
 */
namespace OscilloscopeLibrary
{
    #region Using

    using System;
    using System.Windows;
    using System.Windows.Controls;

    #endregion Using
    
    /// <summary>
    /// Interaction logic for GraphAbout.xaml
    /// </summary>
    public partial class GraphAbout : UserControl
    {
        public GraphAbout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// UserControl_Loaded
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Each line repeats the lookup by GraphParent, so the key must already be set and
            // present in the store when the control loads.
            TBOX_GraphComment.Text = LoadedGraphsData.Instance[GraphParent].GraphAboutData.GraphComment;
            TBOX_RecordingTime.Text = LoadedGraphsData.Instance[GraphParent].GraphAboutData.RecordingTime;
            // Gives the main window assembly's name, a space, then its full version string.
            TBOX_RecordingApplication.Text = Application.Current.MainWindow.GetType().Assembly.GetName().Name + " " + Application.Current.MainWindow.GetType().Assembly.GetName().Version.ToString();
            TBOX_ControllerType.Text = LoadedGraphsData.Instance[GraphParent].GraphAboutData.ControllerType;
            TBOX_ControllerVersion.Text = LoadedGraphsData.Instance[GraphParent].GraphAboutData.ControllerFwVersion;
            TBOX_UserName.Text = LoadedGraphsData.Instance[GraphParent].GraphAboutData.UserName;
            TBOX_ClientName.Text = LoadedGraphsData.Instance[GraphParent].GraphAboutData.ClientName;
            TBOX_ProjectName.Text = LoadedGraphsData.Instance[GraphParent].GraphAboutData.ProjectName;
        }

        /// <summary>
        /// TBOX_GraphComment_TextChanged
        /// </summary>
        private void TBOX_GraphComment_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each edit replaces the stored comment at once, so there is no separate save step for
            // these fields.
            LoadedGraphsData.Instance[GraphParent].GraphAboutData.GraphComment = TBOX_GraphComment.Text;
        }


        /// <summary>
        /// Key into LoadedGraphsData.Instance used by the load and edit handlers; it must be
        /// assigned before the control loads.
        /// </summary>
        public string GraphParent { get; set; }

        private void TBOX_UserName_TextChanged(object sender, TextChangedEventArgs e)
        {
            LoadedGraphsData.Instance[GraphParent].GraphAboutData.UserName = TBOX_UserName.Text;

        }

        private void TBOX_ClientName_TextChanged(object sender, TextChangedEventArgs e)
        {
            LoadedGraphsData.Instance[GraphParent].GraphAboutData.ClientName = TBOX_ClientName.Text;

        }

        private void TBOX_ProjectName_TextChanged(object sender, TextChangedEventArgs e)
        {
            LoadedGraphsData.Instance[GraphParent].GraphAboutData.ProjectName = TBOX_ProjectName.Text;
        }



    }
}
