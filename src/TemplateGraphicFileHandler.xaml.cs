/*
 * Lets the user pick a .agf graph file to use as a template, choose whether to use it, and choose
 * whether to also show the file's data. The two checkbox states are restored from settings in the
 * constructor and are written and saved on each check and uncheck. Browsing stores the chosen
 * folder and file path. The use checkbox enables or disables the other three controls, and the
 * owner reads the choices through the public properties.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using FenreRelServoForUserTools;
using FenreRelCommunications;
using System.IO;



using Forms = System.Windows.Forms;

using System.Runtime.Serialization.Json;

namespace OscilloscopeLibrary
{
    /// <summary>
    /// Interaction logic for TemplateGraphicFileHandler.xaml
    /// </summary>
    public partial class TemplateGraphicFileHandler : UserControl
    {
        /// <summary>
        /// Any failure reading a setting falls back to false, and TryParse also gives false for
        /// text it cannot parse, so a missing or malformed setting leaves the box clear.
        /// </summary>
        public TemplateGraphicFileHandler()
        {
            InitializeComponent();

            string settingsData;
            try
            {
                settingsData = SettingsHandler.Instance.GetSettingsData("DataRecording_IsUseGraphFromFileChecked");
            }
            catch
            {
                settingsData = "false";
            }
            bool isUseGraphFromFile;
            bool.TryParse(settingsData, out isUseGraphFromFile);
            CHECK_UseGraphFromFile.IsChecked = isUseGraphFromFile;

            // Sets the enabled state to match the restored box, the same way the Checked and
            // Unchecked handlers do.
            if (isUseGraphFromFile)
            {
                CHECK_ShowAlsoDataFromFile.IsEnabled = true;
                TBOX_GraphFile.IsEnabled = true;
                BTN_BrowseGraphFile.IsEnabled = true;
            }
            else
            {
                CHECK_ShowAlsoDataFromFile.IsEnabled = false;
                TBOX_GraphFile.IsEnabled = false;
                BTN_BrowseGraphFile.IsEnabled = false;
            }


            try
            {
                settingsData = SettingsHandler.Instance.GetSettingsData("DataRecording_ShowAlsoDataFromFile");
            }
            catch
            {
                settingsData = "false";
            }
            bool isShowAlsoDataFromFile = false;
            bool.TryParse(settingsData, out isShowAlsoDataFromFile);
            CHECK_ShowAlsoDataFromFile.IsChecked = isShowAlsoDataFromFile;
        }

        /// <summary>
        /// Only the tag-not-found exception is swallowed, which leaves the dialog's default start
        /// folder; any other settings error propagates. Cancelling the dialog changes nothing.
        /// </summary>
        private void BTN_BrowseGraphFile_Click(object sender, RoutedEventArgs e)
        {
            Forms.OpenFileDialog openFileDialog = new Forms.OpenFileDialog();
            openFileDialog.Filter = "Graph file|*.agf";
            try
            {
                openFileDialog.InitialDirectory = FenreRelServoForUserTools.SettingsHandler.Instance.GetSettingsData("TemplateGraphicFileHandler_BrowseGraphFile_StartDirectory");
            }
            catch (FenreRelServoForUserTools.FenreRelServoXmlHandler.FenreRelXmlHandler_TagNotFound_Exception)
            {
            }

            if (openFileDialog.ShowDialog() != Forms.DialogResult.OK)
            {
                return;
            }

            // The folder of the chosen file becomes the next start folder, and the full path is
            // also stored under its own setting.
            string directory = Path.GetDirectoryName(openFileDialog.FileName);
            FenreRelServoForUserTools.SettingsHandler.Instance.SetSettingsData("TemplateGraphicFileHandler_BrowseGraphFile_StartDirectory", directory);

            TBOX_GraphFile.Text = openFileDialog.FileName;
            FenreRelServoForUserTools.SettingsHandler.Instance.SetSettingsData("DataRecording_GraphicFile", TBOX_GraphFile.Text);
        }

        /// <summary>
        /// Setting the path changes only the text box, not the stored setting.
        /// </summary>
        public string TemplateFilePath
        {
            get
            {
                return TBOX_GraphFile.Text;
            }
            set
            {
                TBOX_GraphFile.Text = value;
            }
        }

        public bool IsUseGraphFromFile
        {
            get
            {
                // An indeterminate box, with IsChecked null, reads as false.
                return CHECK_UseGraphFromFile.IsChecked.GetValueOrDefault();
            }
            set
            {
                CHECK_UseGraphFromFile.IsChecked = value;
            }
        }

        public bool IsShowAlsoDataFromFile
        {
            // Reports true only when both boxes are checked, whatever the second box shows while
            // it is disabled.
            get
            {
                if (CHECK_UseGraphFromFile.IsChecked.GetValueOrDefault())
                {
                    return CHECK_ShowAlsoDataFromFile.IsChecked.GetValueOrDefault();
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Only true has an effect. The browse button moves to a fixed spot, while the other three
        /// controls shift relative to where they are. Setting true twice therefore moves those
        /// three controls 100 units down and the button not at all.
        /// </summary>
        public bool IsBrowseButtonDown
        {
            set
            {
                if (value == true)
                {
                    Canvas.SetTop(BTN_BrowseGraphFile, 105);
                    Canvas.SetLeft(BTN_BrowseGraphFile, 445);

                    double currTop = Canvas.GetTop(CHECK_UseGraphFromFile);
                    Canvas.SetTop(CHECK_UseGraphFromFile, currTop + 50);
                    Canvas.SetLeft(CHECK_UseGraphFromFile, 10);

                    currTop = Canvas.GetTop(LABLE_GraphFile);
                    Canvas.SetTop(LABLE_GraphFile, currTop + 50);
                    Canvas.SetLeft(LABLE_GraphFile, 5);

                    currTop = Canvas.GetTop(TBOX_GraphFile);
                    Canvas.SetTop(TBOX_GraphFile, currTop + 50);
                    double currLeft = Canvas.GetLeft(TBOX_GraphFile);
                    Canvas.SetLeft(TBOX_GraphFile, currLeft + 5);
                }
            }
        }

        /// <summary>
        /// Saves the settings straight away, so the choice persists without any further call; the
        /// other three checkbox handlers do the same.
        /// </summary>
        private void CHECK_UseGraphFromFile_Checked(object sender, RoutedEventArgs e)
        {
            SettingsHandler.Instance.SetSettingsData("DataRecording_IsUseGraphFromFileChecked", "true");
            SettingsHandler.Instance.Save();

            CHECK_ShowAlsoDataFromFile.IsEnabled = true;
            TBOX_GraphFile.IsEnabled = true;
            BTN_BrowseGraphFile.IsEnabled = true;
        }

        private void CHECK_UseGraphFromFile_Unchecked(object sender, RoutedEventArgs e)
        {
            SettingsHandler.Instance.SetSettingsData("DataRecording_IsUseGraphFromFileChecked", "false");
            SettingsHandler.Instance.Save();

            CHECK_ShowAlsoDataFromFile.IsEnabled = false;
            TBOX_GraphFile.IsEnabled = false;
            BTN_BrowseGraphFile.IsEnabled = false;
        }

        private void CHECK_ShowAlsoDataFromFile_Checked(object sender, RoutedEventArgs e)
        {
            SettingsHandler.Instance.SetSettingsData("DataRecording_ShowAlsoDataFromFile", "true");
            SettingsHandler.Instance.Save();
        }

        private void CHECK_ShowAlsoDataFromFile_Unchecked(object sender, RoutedEventArgs e)
        {
            SettingsHandler.Instance.SetSettingsData("DataRecording_ShowAlsoDataFromFile", "false");
            SettingsHandler.Instance.Save();
        }
    }
}
