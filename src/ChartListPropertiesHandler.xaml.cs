/*
 * Lets the user load a graph file, edit its list of charts, choose how the charts are arranged,
 * and save the result as a graph file or an Excel file, with an optional parameter upload after
 * saving. The loaded data lives in the LoadedGraphsData singleton under the GraphParent key, and
 * the list box shows that entry's ChartDataList in the same order, index for index. Loading,
 * changing the order, adding a chart or removing one raises ChartDataLoaded with the graph file
 * path so that listeners can redraw. The Save button only raises GetGraphData, and the file is
 * written in Save. The upload runs only if Save is called while m_FileToUploadParameters is
 * non-null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FenreRelServoForUserTools;
using FenreRelServoForUserTools.FenreRelServoXmlHandler;
using System.Windows.Input;

namespace OscilloscopeLibrary
{
    /// <summary>
    /// Interaction logic for ChartListPropertiesHandler.xaml
    /// </summary>
    public partial class ChartListPropertiesHandler : UserControl
    {
        #region Data Members

        bool m_IsLoadNotFromButton;
        /// <summary>
        /// Holds null when no upload is pending. It holds an empty string while Save And Upload is
        /// opening the dialog, and then the chosen file path, which Save passes to UploadParameters
        /// and clears.
        /// </summary>
        string m_FileToUploadParameters;

        #endregion Data Members

        #region Events

        /// <summary>
        /// Raised with the graph file path whenever the charts or their arrangement change, so that
        /// subscribers can rebuild the display from the LoadedGraphsData entry.
        /// </summary>
        public event SimpleEvent ChartDataLoaded = null;
        /// <summary>
        /// Raised by the Save button. The control does not write the file itself at that point.
        /// </summary>
        public event SimpleEvent GetGraphData = null;

        #endregion Events

        #region C'tor

        public ChartListPropertiesHandler()
            : base()
        {
            InitializeComponent();

            // The three save buttons stay disabled until a graph is loaded or InitCharts runs,
            // because Save and Save As read the LoadedGraphsData entry, which may not exist yet.
            BTN_Save.IsEnabled = false;
            BTN_SaveAs.IsEnabled = false;
            BTN_SaveAndUploadParam.IsEnabled = false;
            m_IsLoadNotFromButton = false;
            m_FileToUploadParameters = null;
        }

        #endregion C'tor

        #region Methods

        /// <summary>
        /// Reads the file named in the text box, stores its header, charts, data sources and about
        /// data under GraphParent, and refills the list box. On failure it logs the error, shows a
        /// message and returns without raising ChartDataLoaded.
        /// </summary>
        public void LoadGraph()
        {
            m_IsLoadNotFromButton = false;
            try
            {
                // The buttons are enabled before the read, so they stay enabled even when ReadFile
                // throws.
                BTN_Save.IsEnabled = true;
                BTN_SaveAs.IsEnabled = true;
                BTN_SaveAndUploadParam.IsEnabled = true;

                List<ChartDataSource> r_DataSources = null;
                List<ChartData> r_ChartDataList = null;
                FenreRelUploadedDataHeader r_Header = null;
                ChartsOrder r_ChartsOrder = ChartsOrder.Horizontal;
                GraphAboutData r_GraphAboutData = new GraphAboutData();

                GraphFileHandler r_GraphFileHandler = new GraphFileHandler();
                // ReadFile fills the locals through ref. The defaults above (Horizontal and an
                // empty GraphAboutData) remain only if the file does not set them.
                r_GraphFileHandler.ReadFile(TBOX_GraphFile.Text, ref r_Header, ref r_ChartDataList, ref r_DataSources, ref r_ChartsOrder, ref r_GraphAboutData);

                if (!LoadedGraphsData.Instance.IsContains(GraphParent))
                {
                    LoadedGraphsData.Instance.Add(GraphParent, new LoadedGraphsData.GraphData());
                }
                LoadedGraphsData.Instance[GraphParent].UploadedDataHeader = r_Header;
                LoadedGraphsData.Instance[GraphParent].DataSourceList = r_DataSources;
                LoadedGraphsData.Instance[GraphParent].ChartDataList = r_ChartDataList;
                // Setting the index can raise SelectionChanged, and so ChartDataLoaded, at once.
                // GraphAboutData is stored on the next line, so reordering these steps changes
                // what such listeners see.
                CBOX_ChartsOrder.SelectedIndex = (int)r_ChartsOrder;
                LoadedGraphsData.Instance[GraphParent].GraphAboutData = r_GraphAboutData;

                LBOX_Charts.Items.Clear();
                foreach (ChartData r_Chart in r_ChartDataList)
                {
                    LBOX_Charts.Items.Add(r_Chart.ChartTitle);
                }
            }
            catch (Exception r_Ex)
            {
                ErrLog.WriteError(r_Ex.Message);
                System.Windows.Forms.MessageBox.Show(r_Ex.Message + "-_\r\n", "提示");
                return;
            }

            if (ChartDataLoaded != null)
            {
                ChartDataLoaded(this, new FenreRelSimpleEventArgs(TBOX_GraphFile.Text));
            }
        }
        /// <summary>
        /// Runs the same load steps as LoadGraph. After a successful load it also deletes the
        /// recording output folder and everything in it. LoadChart reaches this handler too.
        /// </summary>
        private void BTN_LoadGraph_Click(object sender, RoutedEventArgs e)
        {
            m_IsLoadNotFromButton = false;
            try
            {
                BTN_Save.IsEnabled = true;
                BTN_SaveAs.IsEnabled = true;
                BTN_SaveAndUploadParam.IsEnabled = true;

                List<ChartDataSource> r_DataSources = null;
                List<ChartData> r_ChartDataList = null;
                FenreRelUploadedDataHeader r_Header = null;
                ChartsOrder r_ChartsOrder = ChartsOrder.Horizontal;
                GraphAboutData r_GraphAboutData = new GraphAboutData();

                GraphFileHandler r_GraphFileHandler = new GraphFileHandler();
                r_GraphFileHandler.ReadFile(TBOX_GraphFile.Text, ref r_Header, ref r_ChartDataList, ref r_DataSources, ref r_ChartsOrder, ref r_GraphAboutData);

                if (!LoadedGraphsData.Instance.IsContains(GraphParent))
                {
                    LoadedGraphsData.Instance.Add(GraphParent, new LoadedGraphsData.GraphData());
                }
                LoadedGraphsData.Instance[GraphParent].UploadedDataHeader = r_Header;
                LoadedGraphsData.Instance[GraphParent].DataSourceList = r_DataSources;
                LoadedGraphsData.Instance[GraphParent].ChartDataList = r_ChartDataList;
                CBOX_ChartsOrder.SelectedIndex = (int)r_ChartsOrder;
                LoadedGraphsData.Instance[GraphParent].GraphAboutData = r_GraphAboutData;

                LBOX_Charts.Items.Clear();
                foreach (ChartData r_Chart in r_ChartDataList)
                {
                    LBOX_Charts.Items.Add(r_Chart.ChartTitle);
                }
            }
            catch (Exception r_Ex)
            {
                ErrLog.WriteError(r_Ex.Message);
                System.Windows.Forms.MessageBox.Show(r_Ex.Message + "-_\r\n", "提示");
                return;
            }

            if (ChartDataLoaded != null)
            {
                ChartDataLoaded(this, new FenreRelSimpleEventArgs(TBOX_GraphFile.Text));
            }

            // GetRecordingFilesDirectory creates the folder if it is missing, so the Exists check
            // is true here and the folder is removed straight after it is made or found.
            string Path =GetRecordingFilesDirectory();
            if (System.IO.Directory.Exists(Path))
            {
                System.IO.Directory.Delete(Path, true);
            }
        }

        /// <summary>
        /// This builds Documents\FenreRelServoDriver\RecordingOutput and creates each level that is
        /// missing. It always returns that path.
        /// </summary>
        private string GetRecordingFilesDirectory()
        {
            string r_documentFolder = "";

            r_documentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The subfolder is appended to the Personal (Documents) folder with a literal
            // backslash. Each level is created separately so that a missing parent never blocks
            // the child.
            r_documentFolder += @"\ZeroErrServoDriver";
            if (!System.IO.Directory.Exists(r_documentFolder))
            {
                System.IO.Directory.CreateDirectory(r_documentFolder);
            }

            r_documentFolder += @"\RecordingOutput";
            if (!System.IO.Directory.Exists(r_documentFolder))
            {
                System.IO.Directory.CreateDirectory(r_documentFolder);
            }

            return r_documentFolder;
        }

        /// <summary>
        /// Sorts the stored charts by ChartIndex and rebuilds the list box in that order. The list
        /// box must keep the same order as ChartDataList, because removal uses the list box index
        /// on both.
        /// </summary>
        public void InitChartsList()
        {
            if (GraphParent == null || LoadedGraphsData.Instance[GraphParent]==null)
            {
                return;
            }
            if (LoadedGraphsData.Instance[GraphParent].ChartDataList == null)
            {
                return;
            }
            // Sorting in place reorders the shared ChartDataList itself, so every other user of
            // the entry sees the new order. For example, indexes 2, 0, 1 become 0, 1, 2.
            LoadedGraphsData.Instance[GraphParent].ChartDataList.Sort(delegate(ChartData a, ChartData b) { return a.ChartIndex.CompareTo(b.ChartIndex); });

            LBOX_Charts.Items.Clear();
            foreach (ChartData c in LoadedGraphsData.Instance[GraphParent].ChartDataList)
            {
                LBOX_Charts.Items.Add(c.ChartTitle);
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// The combo box index and the ChartsOrder value are cast directly to each other. The combo
        /// items must therefore appear in the enum's declaration order.
        /// </summary>
        public ChartsOrder SelectedChartsOrder
        {
            get { return (ChartListPropertiesHandler.ChartsOrder)CBOX_ChartsOrder.SelectedIndex; }
            set { CBOX_ChartsOrder.SelectedIndex = (int)value; }
        }

        public string GraphFile
        {
            get { return TBOX_GraphFile.Text; }
            set { TBOX_GraphFile.Text = value; }
        }

        /// <summary>
        /// Only true has an effect: it caps the path box at 380. Setting false leaves the current
        /// MaxWidth unchanged.
        /// </summary>
        public bool IsThinFormat
        {
            set
            {
                if (value == true)
                {
                    TBOX_GraphFile.MaxWidth = 380;
                }
            }
        }

        /// <summary>
        /// Key of this control's entry in the LoadedGraphsData singleton. Several controls can
        /// share the singleton under different keys.
        /// </summary>
        public String GraphParent { get; set; }

        #endregion Properties

        private void CBOX_ChartsOrder_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A negative index means the combo box has no selection, for example while its items
            // are cleared. No redraw is requested then.
            if (CBOX_ChartsOrder.SelectedIndex < 0)
            {
                return;
            }

            if (ChartDataLoaded != null)
            {
                ChartDataLoaded(this, new FenreRelSimpleEventArgs(TBOX_GraphFile.Text));
            }
        }

        private void BTN_Save_Click(object sender, RoutedEventArgs e)
        {
            if (GetGraphData != null)
            {

                GetGraphData(this, new FenreRelSimpleEventArgs(TBOX_GraphFile.Text));
            }

        }

        /// <summary>
        /// Writes the stored data for GraphParent to the path in the text box, using the current
        /// combo box order. It then starts a parameter upload if one is pending. An empty path
        /// shows a Chinese or English prompt, depending on comboboxStyle, and nothing is written.
        /// </summary>
        public void Save()
        {
            if (TBOX_GraphFile.Text == "")
            {
                if (FenreRelCommunications.Parameter.comboboxStyle == false)
                {
                    System.Windows.Forms.MessageBox.Show("请选择要保存的文件", "提示");
                }
                else
                {
                 System.Windows.Forms.MessageBox.Show("Please select the file to save", "Tips");

                }
               
                return;
            }
            GraphFileHandler r_GraphFileHandler = new GraphFileHandler();
            r_GraphFileHandler.WriteFile(TBOX_GraphFile.Text,
                                         LoadedGraphsData.Instance[GraphParent].UploadedDataHeader,
                                         LoadedGraphsData.Instance[GraphParent].ChartDataList,
                                         LoadedGraphsData.Instance[GraphParent].DataSourceList,
                                          (ChartsOrder)CBOX_ChartsOrder.SelectedIndex,
                                         LoadedGraphsData.Instance[GraphParent].GraphAboutData, false);

            // Upload happens only when Save runs during Save As from the Save And Upload button.
            // Once that handler returns, the field is null again.
            if (m_FileToUploadParameters != null)
            {
                // The wait cursor stays until either the ended handler or the error handler clears
                // it.
                Mouse.OverrideCursor  = Cursors.Wait;

                UploadParameters r_UploadParameters = new UploadParameters();
                r_UploadParameters.UploadParametersEndedEvent += new SimpleEvent(UploadParametersEndedEventHandler);
                r_UploadParameters.ErrorEvent += new SimpleEvent(UploadParametersErrorEventHandler);
                r_UploadParameters.Start(m_FileToUploadParameters, 1);
                // The field is cleared right after the start, so a later plain Save does not
                // upload again.
                m_FileToUploadParameters = null;
            }
        }

        /// <summary>
        /// Lets the user pick a target file, remembers the folder for next time, and then takes one
        /// of two routes. An .xls choice exports only the data sources. Any other choice becomes
        /// the current graph file and goes through the Save button.
        /// </summary>
        private void BTN_SaveAs_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog r_SaveFileDialog = new System.Windows.Forms.SaveFileDialog();

            r_SaveFileDialog.Filter = "Graph file|*.agf|Excel file|*.xls";

            try
            {
                // A missing settings tag is ignored, and the dialog opens in its default folder.
                r_SaveFileDialog.InitialDirectory = SettingsHandler.Instance.GetSettingsData("ChartListPropertiesHandler_SaveAs_StartDirectory");
            }
            catch (FenreRelXmlHandler_TagNotFound_Exception)
            { }

            if (r_SaveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            String r_StartDirectory = System.IO.Path.GetDirectoryName(r_SaveFileDialog.FileName);
            SettingsHandler.Instance.SetSettingsData("ChartListPropertiesHandler_SaveAs_StartDirectory", r_StartDirectory);

            String r_FileToSave = r_SaveFileDialog.FileName;

            // The path is recorded only when Save And Upload set the field beforehand. A plain
            // Save As never starts an upload.
            if (m_FileToUploadParameters != null)
            {
                m_FileToUploadParameters = r_FileToSave;
            }

            // The check is a case-insensitive substring test on the whole path, so "Run.XLS" takes
            // the Excel route. The text box keeps its old path in that case.
            if (r_FileToSave.ToLower().Contains(".xls"))
            {
                GraphFileHandler.WriteDataSourcesToExcelFile(r_FileToSave,
                                                             LoadedGraphsData.Instance[GraphParent].DataSourceList);
            }
            else
            {
                TBOX_GraphFile.Text = r_FileToSave;
                BTN_Save_Click(this, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// Loads a file chosen by code rather than by the user: it sets the path and runs the load
        /// button handler, including the folder deletion that handler does.
        /// </summary>
        public void LoadChart(string filePath)
        {
            TBOX_GraphFile.Text = filePath;
            m_IsLoadNotFromButton = true;
            BTN_LoadGraph_Click(this, new RoutedEventArgs());
        }
        /// <summary>
        /// Returns one more than the highest ChartIndex in this entry, or 0 for an empty chart
        /// list. For example, indexes 0, 2 and 5 give 6. When the singleton holds no entries at
        /// all, it returns -1 without incrementing.
        /// </summary>
        private int GetLastChartIndex()
        {
            int r_LastChartIndex = -1;
            // This checks the singleton's total count, not the GraphParent key. Callers check the
            // key first, as BTN_AddChart_Click does.
            if (LoadedGraphsData.Instance.Count == 0)
            {
                return r_LastChartIndex;
            }
            foreach (ChartData p in LoadedGraphsData.Instance[GraphParent].ChartDataList)
            {
                if (p.ChartIndex > r_LastChartIndex)
                {
                    r_LastChartIndex = p.ChartIndex;
                }
            }
            r_LastChartIndex ++;

            return r_LastChartIndex;
        }

        /// <summary>
        /// Finds the largest number that follows "New Chart " in any title and returns it plus one.
        /// For example, "New Chart 3" and "New Chart 7" give 8. Titles whose remaining text is not
        /// an integer, such as "New Chart 2 copy", are skipped. An empty list gives 1.
        /// </summary>
        private int GetLastNewChartNumber()
        {
            int r_LastNewChartNumber = 0;
            if (LoadedGraphsData.Instance.Count == 0)
            {
                return r_LastNewChartNumber;
            }
            foreach (ChartData p in LoadedGraphsData.Instance[GraphParent].ChartDataList)
            {
                if (p.ChartTitle.Contains("New Chart "))
                {
                    int i = p.ChartTitle.IndexOf("New Chart ");
                    int l_NewChartNumber;
                    if (Int32.TryParse(p.ChartTitle.Substring(i + ("New Chart ").Length), out l_NewChartNumber))
                    {
                        if (l_NewChartNumber > r_LastNewChartNumber)
                        {
                            r_LastNewChartNumber = l_NewChartNumber;
                        }
                    }

                }
            }
            r_LastNewChartNumber++;

            return r_LastNewChartNumber;
        }

        /// <summary>
        /// Appends a chart with default styling: a white frame and a 5 by 5 grid in mid gray. The X
        /// axis is the first data source, so the entry needs at least one data source.
        /// </summary>
        private void BTN_AddChart_Click(object sender, RoutedEventArgs e)
        {
            if (!LoadedGraphsData.Instance.IsContains(GraphParent))
            {
                return;
            }
            ChartData r_Data = new ChartData();
            r_Data.ChartIndex = GetLastChartIndex();
            r_Data.ChartTitle = "New Chart " + GetLastNewChartNumber();
            r_Data.FrameBackgroundColor = System.Windows.Media.Colors.White;
            r_Data.GridLinesColor = System.Windows.Media.Color.FromRgb(111, 111, 111);
            r_Data.GridLines_NumOfHorizontalLines = 5;
            r_Data.GridLines_NumOfVerticalLines = 5;
            r_Data.GridLines_IsVisible = true;
            r_Data.ChartXAxis = LoadedGraphsData.Instance[GraphParent].DataSourceList[0];
            LoadedGraphsData.Instance[GraphParent].ChartDataList.Add(r_Data);
            LBOX_Charts.Items.Add(r_Data.ChartTitle);

            if (ChartDataLoaded != null)
            {
                ChartDataLoaded(this, new FenreRelSimpleEventArgs(TBOX_GraphFile.Text));
            }
        }

        /// <summary>
        /// Removes the same position from the data list and from the list box. This relies on both
        /// being kept in the same order.
        /// </summary>
        private void BTN_RemoveChart_Click(object sender, RoutedEventArgs e)
        {
            if (LBOX_Charts.SelectedIndex < 0)
            {
                return;
            }
            // The data is removed first, while SelectedIndex still points at the chosen item.
            // Removing the list box item afterwards changes the selection.
            LoadedGraphsData.Instance[GraphParent].ChartDataList.RemoveAt(LBOX_Charts.SelectedIndex);
            LBOX_Charts.Items.RemoveAt(LBOX_Charts.SelectedIndex);
            if (ChartDataLoaded != null)
            {
                ChartDataLoaded(this, new FenreRelSimpleEventArgs(TBOX_GraphFile.Text));
            }
        }

        /// <summary>
        /// Refills the list box from the stored charts without sorting them, then enables saving.
        /// Use it when data was placed in LoadedGraphsData by other code.
        /// </summary>
        public void InitCharts()
        {
            if (!LoadedGraphsData.Instance.IsContains(GraphParent))
            {
                return;
            }
            LBOX_Charts.Items.Clear();
            foreach (ChartData p in LoadedGraphsData.Instance[GraphParent].ChartDataList)
            {
                LBOX_Charts.Items.Add(p.ChartTitle);
            }

            BTN_Save.IsEnabled = true;
            BTN_SaveAs.IsEnabled = true;
            BTN_SaveAndUploadParam.IsEnabled = true;
        }

        /// <summary>
        /// The order of these members must match both the combo box items and the values that
        /// GraphFileHandler reads and writes, because the code converts them by casting.
        /// </summary>
        public enum ChartsOrder
        {
            Horizontal,
            Vertical,
            Matrix,
        }

        private void BTN_SaveAndUploadParam_Click(object sender, RoutedEventArgs e)
        {
            // A non-null value marks that the Save within Save As should also upload the drive
            // parameters; Save As replaces it with the chosen file path. Once Save As returns, a
            // cancelled dialog or an .xls leaves no upload pending for a later Save.
            m_FileToUploadParameters = "";
            BTN_SaveAs_Click(sender, new RoutedEventArgs());
            m_FileToUploadParameters = null;
        }

        /// <summary>
        /// Handles the end of an upload. The cursor reset goes through the dispatcher so that it
        /// runs on the UI thread, whichever thread raises the event. An empty message means nothing
        /// was uploaded.
        /// </summary>
        void UploadParametersEndedEventHandler(Object sender, FenreRelSimpleEventArgs e)
        {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                                        new Action(() => { System.Windows.Input.Mouse.OverrideCursor = null; }));

            if (e.Message == null || e.Message=="")
            {
                if (FenreRelCommunications.Parameter.comboboxStyle == false)
                {
                    System.Windows.Forms.MessageBox.Show("保存结束，未下载任何参数", "提示");
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Save end, no parameters downloaded", "Tips");
                }

                return;
            }

            char[] r_speretorChar = {';'};
            // The message is split on ';'. Part 0 is shown as the file name and part 1 as the
            // count. For example, "a.agf;12" shows 12 and a.agf, so the message needs at least one
            // ';'.
            string[] r_Str = e.Message.Split(r_speretorChar);

            if (FenreRelCommunications.Parameter.comboboxStyle == false)
            {
                System.Windows.Forms.MessageBox.Show("上传 " + r_Str[1] + "参数保存到文件\r\n" + r_Str[0], "提示");
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("upload " + r_Str[1] + "Save the parameters to a file named\r\n" + r_Str[0], "Tips");
            }
      
        }

        /// <summary>
        /// On an upload error only the wait cursor is cleared. No message is shown from here.
        /// </summary>
        void UploadParametersErrorEventHandler(Object sender, FenreRelSimpleEventArgs e)
        {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                                        new Action(() => { System.Windows.Input.Mouse.OverrideCursor = null; }));
        }
    }
}
