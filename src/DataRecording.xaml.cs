/*
 * Records oscilloscope data to a graph file and runs the control's connect sequence. When a
 * recording is written, the chart list comes from a template or a default chart, an output path is
 * chosen, the graph header's descriptive data is filled in, and the written file is loaded into
 * the chart view. Connect restores trigger-source selections from an XML file, initializes
 * parameter selection once, starts data upload and the chart list connection, and then schedules
 * chains of one-shot timers according to static Parameter mode flags. It also starts background
 * loops that poll those flags every second and act on the UI thread. The auto-recording path is
 * shared between calls through m_AutoRecordingFile, and the static instance field points at the
 * control that last ran Connect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using FenreRelCommunications;
using System.Xml.Xsl;
using FenreRelUserControl;
using System.Windows.Threading;

using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Threading;
using System.Media;
using System.Windows.Documents.Serialization;





namespace OscilloscopeLibrary
{
	/// <summary>
	/// DataRecording.xaml 的交互逻辑
	/// </summary>
	public partial class DataRecording : System.Windows.Controls.UserControl
	{
        private bool m_IsApplyChanges = false;

        /// <summary>
        /// Set to true by the first polling loop started in Connect, on every one-second pass after
        /// the record-count text is refreshed.
        /// </summary>
        private bool wait = false;

        int Connect_times = 0;

        public WaitForRecordingToEnd m_WaitForRecordingToEnd = null;

      


        private DataUploading m_DataUploading;
        

       

        /// <summary>
        /// Communication id
        /// </summary>
        private ulong m_CommunicatorId = 0;

        /// <summary>
        /// Loop condition of the one-second polling thread started in Connect; that loop runs until
        /// this flag is cleared.
        /// </summary>
        private bool m_IsStat = false;

        private bool m_IsErrorOcured = false;
        private bool m_IsCanExitPage = true;
        private bool m_IsUploadData = false;
        private bool m_IsUploadDataOnly = false;
        RecordingSummary m_TimeSummary;






        /// <summary>
        /// Both start times are captured when the control is constructed, not when a recording
        /// begins.
        /// </summary>
        private DateTime m_StartTime=DateTime.Now;

        private DateTime m_StartTotalTime = DateTime.Now;

        

        private System.Timers.Timer m_UploadingProgressBarTimer = new System.Timers.Timer();
        private double m_UploadingProgressBarValue = 0;

       

        private double m_UploadingProgressBarSteps = 0;

        #region Graph variables



        string m_GraphParent = "DataRecording";

        bool m_IsExiting = false;



        private List<ChartData> m_ExternalChartDataList = null;
        private ChartListPropertiesHandler.ChartsOrder? m_ExternalChartsOrder = null;

        #endregion

        #region DataRecordingStatus variables

        private bool m_IsRecording = false;

        /// <summary>
        /// Path reused by every auto recording until a non-auto or upload-only path request resets
        /// it to null; null means the next auto recording takes a newly generated path.
        /// </summary>
        private string m_AutoRecordingFile = null;

        private System.Timers.Timer m_AutoRecordingTimer = null;

        private bool m_IsErrorOccured = false;

        /// <summary>
        /// Becomes true on the first Connect, so InitParameterSelection runs only once per control
        /// however many times Connect is called.
        /// </summary>
        private bool m_IsConnected = false;
        

        #endregion

        #region Commands variables
        
        private List<string> m_CommandsList;
        private int m_CurrentCommandIndex = 0;

        private bool m_IsInitialized = false;

        #endregion

        #region RecordingSettings

        private FenreRelUserControl.DataControlsUploader m_DataControlsUploader = null;

        #endregion

        #region Trigger Commands

        private List<string> m_TriggerCommandsList = null;
        Dictionary<string, System.Windows.Controls.Control> m_TriggerCommandStringToControl = null;

        #endregion

        #region Parameters selection

        bool m_IsParametersList = false;

        private List<ParameterData> m_ParametersDataListRecording = new List<ParameterData>();

        /// <summary>
        /// Controller data container
        /// </summary>
        private FenreRelServoForUserTools.FenreRelControllerDataContainer m_MessagesDataContainer = null;

        /// <summary>
        /// Flag that finds out when communications has synched during the timer process
        /// </summary>
        bool m_bFlag = false;

        #endregion

        bool m_bcom_SingleFlage = false;
        bool m_bcom_TriggerPositionFlage = false;

        /// <summary>
        /// Overwritten by each Connect call, so it refers to the control instance that connected
        /// most recently.
        /// </summary>
        public static DataRecording instance;

        /// <summary>
        /// Builds the chart list, output path and header data, writes the graph file, then loads
        /// it. Failures in template reading, chart-list building, path selection or file writing
        /// are logged and rethrown as DataRecordingControl_Exception with a short prefix. The
        /// controller-identity and timestamp steps are outside any try block, so their exceptions
        /// propagate unchanged.
        /// </summary>
        public void WrtieGraphicFile(List<ChartDataSource> recordedDataSourceList,
            FenreRelServoForUserTools.FenreRelUploadedDataHeader uploadedDataHeader, out string recordingFilePath,
            out bool isAutoRecording)
        {
            recordingFilePath = "";

            // Get template data
            bool isUseTemplate;
            bool isShowTemplateLine;
            List<ChartDataSource> templateChartDataSourceList;
            List<ChartData> templateChartDataList;
            ChartListPropertiesHandler.ChartsOrder templateChartsOrder;
            GraphAboutData templateAboutData;
            try
            {
                // Every template value comes out of this one call; the later steps rely on all the
                // out values it sets.
                GetTemplatFileData(out isUseTemplate, out isShowTemplateLine, 
                    out templateChartDataSourceList, out templateChartDataList, out templateChartsOrder, out templateAboutData);                  
            }
            catch (Exception ex)
            {
                ErrLog.WriteError(ex.Message);
                throw new DataRecordingControl_Exception("模板文件出错\r\n" + ex.Message);
            }

            // Set template to ChartList
            var recordedParameters = ParametersDataListRecording1;
            // Starts as the template's list; SetTemplateToChartList may replace it through ref, or
            // leave it unchanged if either input list is null.
            List<ChartData> newChartDataList = templateChartDataList;
            try
            {
                SetTemplateToChartList(isUseTemplate, isShowTemplateLine,
                    recordedDataSourceList, recordedParameters, ref newChartDataList);
            }
            catch (Exception ex)
            {
                ErrLog.WriteError(ex.Message);
                throw new DataRecordingControl_Exception("模板文件出错\r\n" + ex.Message);
            }
            
            // Get recording file path
            var recordingFilesDirectory = GetRecordingFilesDirectory();
            // IsAutoRecording is read once, so the path decision and the out value the caller
            // receives always agree.
            isAutoRecording = IsAutoRecording;
            // A single timestamp feeds both the file name and the RecordingTime text, so the name
            // and the header show the same second.
            DateTime dateTime = DateTime.Now;
            try
            {
                recordingFilePath = GetRecordingFilePath(dateTime, recordingFilesDirectory, isAutoRecording);
            }
            catch (Exception ex)
            {
                ErrLog.WriteError(ex.Message);
                throw new DataRecordingControl_Exception("获取波形文件出错." + "\r\n" + ex.Message);
            }

            // Check if template is not in used. In this case, overrun graph comment and use default parameters
            if (!isUseTemplate)
            {
                templateAboutData.GraphComment = "New file from data recording";                
                templateAboutData.UserName = "";
                templateAboutData.ClientName = "";
                templateAboutData.ProjectName = "";
            }

            // Controller data
            if (FenreRelServoForUserTools.FenreRelControllerIdentityContainer.Instance != null)
            {
                templateAboutData.ControllerType = FenreRelServoForUserTools.FenreRelProductsContainer.Instance.ProductIdToName[
                    FenreRelServoForUserTools.FenreRelControllerIdentityContainer.Instance.ProductType];
                // The firmware version is divided by 1000 and shown with three decimals, for
                // example 1234 becomes "1.234" and 2050 becomes "2.050".
                templateAboutData.ControllerFwVersion = (FenreRelServoForUserTools.FenreRelControllerIdentityContainer.Instance.FirmwareVersion / 1000.0).ToString("F03");
            }
            // Written as the full month name, a two-digit day, the year and 24-hour time with
            // seconds.
            templateAboutData.RecordingTime = dateTime.ToString("MMMM dd, yyyy HH:mm:ss");

            // Write file    
            try
            {
                GraphFileHandler graphFileHandler = new GraphFileHandler();
                graphFileHandler.WriteFile(
                    recordingFilePath, uploadedDataHeader, newChartDataList, recordedDataSourceList,
                    templateChartsOrder, templateAboutData, true);

                // Pointing the chart list at the file just written and loading it makes the view
                // show exactly what was saved, including the chosen chart order and about-data.
                ChartListPropertiesHandler.GraphFile = recordingFilePath;
                ChartListPropertiesHandler.LoadGraph();
            }
            catch (Exception ex)
            {
                ErrLog.WriteError(ex.Message);
                throw new DataRecordingControl_Exception("波形文件写入发生异常\r\n" + ex.Message);
            }
        }


        #region Recording functions

        /// <summary>
        /// Initializes the recorded chart data. 
        /// Check if chart template is used for this recording, 
        /// And if does as so - get parameters as the template (if is exists)
        /// otherwise - get default chart 
        /// </summary>
        /// <param name="isUseTemplate">Is use any template</param>
        /// <param name="isShowTemplateLine">Show templates lines</param>
        /// <param name="recordedDataSourceList">List of recorded chart data source</param>
        /// <param name="recordedParameters">Parameters for recording</param>
        /// <param name="newChartDataList">New chart data list that need to be set for recording</param>
        private void SetTemplateToChartList(bool isUseTemplate, bool isShowTemplateLine,
            List<ChartDataSource> recordedDataSourceList, List<ParameterData> recordedParameters, 
            ref List<ChartData> newChartDataList)
        {
            // If either input is null, the list passed in is left as it is, which in
            // WrtieGraphicFile means the template's own chart list is kept.
            if (recordedDataSourceList == null)
                return;

            if (recordedParameters == null)
                return;

            // Check template - this template is exists and file contains chart data list
            if (!isUseTemplate)
            {
                // Without a template, the list is replaced by one built from scratch that holds a
                // single default chart for the recorded parameters.
                newChartDataList = new List<ChartData>();

                // Get default chart
                var defaultCharter = new DefaultChartCreator();
                newChartDataList.Add(defaultCharter.GetDefaultChart(recordedParameters));
                return;
            }

            // Template is in used and chart data is not void - get chart data from template
            bool result = false;
            TemplateFileHandler templateHandler = new TemplateFileHandler();
            
            // The handler can rewrite both the data-source list and the chart list through ref,
            // and it reports success through result.
            templateHandler.CreateChartListAcordingToTemplate(isShowTemplateLine, 
                ref recordedDataSourceList, ref newChartDataList, out result);

            // if result = false - this is an error occured - get default chart
            if (!result)
            {
                // The warning text follows Parameter.comboboxStyle: false gives the Chinese
                // message and true gives the English one. In both cases the list is then rebuilt
                // as a single default chart.
                if (!FenreRelCommunications.Parameter.comboboxStyle)
                {
                    System.Windows.Forms.MessageBox.Show("图形模板不可使用", "提示");
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("The graphics template is not available", "Tips");
                }
                newChartDataList = new List<ChartData>();

                DefaultChartCreator defaultCharter = new DefaultChartCreator();
                newChartDataList.Add(defaultCharter.GetDefaultChart(recordedParameters));
            }
        }

        /// <summary>
        /// Uses the configured folder when the settings lookup succeeds. The value is not checked
        /// to exist here. Only when the lookup throws does it fall back to the Personal folder,
        /// creating the FenreRelServoDriver and RecordingOutput folders if they are missing.
        /// </summary>
        private string GetRecordingFilesDirectory()
        {
            string recordingFilesDirectory = "";
            try
            {
                recordingFilesDirectory = FenreRelServoForUserTools.SettingsHandler.Instance.GetSettingsData(
                    "RecordingData_FileDirectory");
            }
            catch
            {
                // take default path
                recordingFilesDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                recordingFilesDirectory += "\\FenreRelServoDriver";
                if (!Directory.Exists(recordingFilesDirectory))
                {
                    Directory.CreateDirectory(recordingFilesDirectory);
                }
                recordingFilesDirectory += "\\RecordingOutput";
                if (!Directory.Exists(recordingFilesDirectory))
                {
                    Directory.CreateDirectory(recordingFilesDirectory);
                }
            }

            return recordingFilesDirectory;
        }


        /// <summary>
        /// The name encodes the time to the second, for example
        /// RecordingData_MM_dd_yyyy_HH_mm_ss.agf, so two requests within the same second produce
        /// the same name. For auto recording, the first request stores its path in
        /// m_AutoRecordingFile and later requests return that stored path instead of a new one.
        /// When m_IsUploadDataOnly is set, the else branch runs even if isAutoRecording is true.
        /// </summary>
        private string GetRecordingFilePath(DateTime currTime, string recordingFilesDirectory, bool isAutoRecording)
        {
            //  make file name
            string strFilePath = recordingFilesDirectory + "\\RecordingData_" +
                currTime.ToString("MM_dd_yyyy_HH_mm_ss") + ".agf";

            // Check file path for auto recording 
            if (!m_IsUploadDataOnly && isAutoRecording == true)
            {
                // If file path is not defined for auto recording, define it as current file path
                if (m_AutoRecordingFile == null)
                {
                    // The first auto recording fixes the target path; each later auto recording
                    // reuses it until the field is reset.
                    m_AutoRecordingFile = strFilePath;
                }
                // Else use auto recording file path
                else
                {
                    // The newly built name is discarded, so the caller receives the stored path
                    // even though the current time differs.
                    strFilePath = m_AutoRecordingFile;
                }
            }
            else
            {
                // If isn't auto recording - set null to m_AutoRecordingFile
                m_AutoRecordingFile = null;
            }

            return strFilePath;
        }

        #endregion
        
        #region Communications functions

        /// <summary>
        /// Sets up the control after a connection exists. It restores the combo-box selections,
        /// initializes parameters once, triggers the upload, connects the chart list and uploads
        /// data. It then schedules timed command handlers for each active Parameter mode flag and
        /// starts the polling threads. IsEnabled is false while this runs and is restored near the
        /// end.
        /// </summary>
        public void Connect()
        {
            instance = this;
            IsEnabled = false;
            // The four trigger-source selections are read from XML nodes. The second polling loop
            // writes the first two nodes back every second, so reconnecting restores the last
            // selection. Convert.ToInt32 throws if a node's text is not an integer.
            com_sort.SelectedIndex = Convert.ToInt32(readNodeValue(xmlpath, "示波器界面//触发源主", read));
            com_Single.SelectedIndex = Convert.ToInt32(readNodeValue(xmlpath, "示波器界面//触发源辅", read));
            CBOX_SelectMessages.SelectedIndex = Convert.ToInt32(readNodeValue(xmlpath, "示波器界面//触发源", read));
            CBOX_SelectMessagesCategory.SelectedIndex = Convert.ToInt32(readNodeValue(xmlpath, "示波器界面//触发源2", read));

            // Trigger type and recording period are not restored; each connect resets them to the
            // first entry and to entry 10.
            CBOX_TriggerType.SelectedIndex = 0;
            com_RecordingPeriod.SelectedIndex = 10;

            var currentConnectionIndex = FenreRelConnHandlerList.Instance.CurrentConnectionIndex;
            var connectionHandler = FenreRelConnHandlerList.Instance.GetConnection(currentConnectionIndex);
            // Without a handler for the current connection index, Connect returns before any
            // upload, timer or thread is started.
            if (connectionHandler == null)
                return;
            // The unfreeze flag is consumed here: it is cleared and the force-trigger button is
            // shown, so a second Connect does not repeat this unless the flag is set again.
            if (Parameter.unfreeze)
            {
                Parameter.unfreeze = false;
                BTN_ForceTrigger.Visibility = System.Windows.Visibility.Visible;
            }
        
            // If is first time - create parameters
            if (!m_IsConnected)
            {
                // The flag is set before InitParameterSelection runs, so an exception inside it
                // still prevents a second initialization attempt.
                m_IsConnected = true;
                InitParameterSelection();
            }

            TriggerUploadData();

            
            m_IsConnected = true;

            // Invoke is synchronous, so the chart list has finished connecting on its dispatcher
            // before UploadData starts.
            ChartListContainer.Dispatcher.Invoke(DispatcherPriority.Normal,
            new Action(delegate ()
            {
                ChartListContainer.Connect();
            }));
            UploadData();

            // Only the first transition to connected enables the recording buttons and hides the
            // waiting status; later calls skip this block.
            if (!IsConnected)
            {
                // Enable recording buttons
                SetButtonsIsReady(true);

                // Set status wait message invisible
                SetStatusVisibility(Visibility.Hidden);

                IsConnected = true;
            }


            IsEnabled = true;
            // Each flag block below schedules one-shot System.Timers.Timer instances. AutoReset is
            // false, so each fires once on a thread-pool thread, and handlers that touch controls
            // must marshal to the dispatcher. Here the chain is WaitCommand_10040 (or _10040_2
            // when encoderMode is true) at 3 s, WaitCommand_30022 at 8 s and WaitCommand_1003 at
            // 14 s. Blocks are independent, so two true flags start two overlapping chains.
            if (Parameter.OscilloscopeStatus[0])
            {
                if (Parameter.encoderMode == false)
                {
                    System.Timers.Timer waitTime = new System.Timers.Timer();
                    waitTime.Interval = 3000;
                    waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_10040);
                    waitTime.AutoReset = false;
                    waitTime.Enabled = true;
                    waitTime.Start();
                }
                else
                {
                    System.Timers.Timer waitTime = new System.Timers.Timer();
                    waitTime.Interval = 3000;
                    waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_10040_2);
                    waitTime.AutoReset = false;
                    waitTime.Enabled = true;
                    waitTime.Start();
                }
                System.Timers.Timer waitTime1 = new System.Timers.Timer();
                waitTime1.Interval = 8000;
                waitTime1.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_30022);
                waitTime1.AutoReset = false;
                waitTime1.Enabled = true;
                waitTime1.Start();
                System.Timers.Timer waitTime2 = new System.Timers.Timer();
                waitTime2.Interval = 14000;
                waitTime2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                waitTime2.AutoReset = false;
                waitTime2.Enabled = true;
                waitTime2.Start();
            }

            // Chain: WaitCommand_1004 at 3 s, WaitCommand_1001 at 8 s and WaitCommand_1003 at 14
            // s. It runs once even when both status entries are true.
            if (Parameter.OscilloscopeStatus[1] || Parameter.OscilloscopeStatus[2])
            {
                System.Timers.Timer waitTime = new System.Timers.Timer();
                waitTime.Interval = 3000;
                waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1004);
                waitTime.AutoReset = false;
                waitTime.Enabled = true;
                waitTime.Start();
                System.Timers.Timer waitTime1 = new System.Timers.Timer();
                waitTime1.Interval = 8000;
                waitTime1.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1001);
                waitTime1.AutoReset = false;
                waitTime1.Enabled = true;
                waitTime1.Start();
                System.Timers.Timer waitTime2 = new System.Timers.Timer();
                waitTime2.Interval = 14000;
                waitTime2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                waitTime2.AutoReset = false;
                waitTime2.Enabled = true;
                waitTime2.Start();
            }
            // The next four blocks share the 3 s, 8 s and 14 s pattern and differ only in the
            // first handler: WaitCommand_10010, _100100, _10 and, for noloadTesting, _1.
            if (Parameter.Fixpage_speed)
            {
                System.Timers.Timer waitTime = new System.Timers.Timer();
                waitTime.Interval = 3000;
                waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_10010);
                waitTime.AutoReset = false;
                waitTime.Enabled = true;
                waitTime.Start();
                System.Timers.Timer waitTime1 = new System.Timers.Timer();
                waitTime1.Interval = 8000;
                waitTime1.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1001);
                waitTime1.AutoReset = false;
                waitTime1.Enabled = true;
                waitTime1.Start();
                System.Timers.Timer waitTime2 = new System.Timers.Timer();
                waitTime2.Interval = 14000;
                waitTime2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                waitTime2.AutoReset = false;
                waitTime2.Enabled = true;
                waitTime2.Start();
            }
            if (Parameter.Fixtext_DeformMotor[0])
            {
                System.Timers.Timer waitTime = new System.Timers.Timer();
                waitTime.Interval = 3000;
                waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_100100);
                waitTime.AutoReset = false;
                waitTime.Enabled = true;
                waitTime.Start();
                System.Timers.Timer waitTime1 = new System.Timers.Timer();
                waitTime1.Interval = 8000;
                waitTime1.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1001);
                waitTime1.AutoReset = false;
                waitTime1.Enabled = true;
                waitTime1.Start();
                System.Timers.Timer waitTime2 = new System.Timers.Timer();
                waitTime2.Interval = 14000;
                waitTime2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                waitTime2.AutoReset = false;
                waitTime2.Enabled = true;
                waitTime2.Start();
            }
            if (Parameter.IsServiceTest)
            {
                System.Timers.Timer waitTime = new System.Timers.Timer();
                waitTime.Interval = 3000;
                waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_10);
                waitTime.AutoReset = false;
                waitTime.Enabled = true;
                waitTime.Start();
                System.Timers.Timer waitTime1 = new System.Timers.Timer();
                waitTime1.Interval = 8000;
                waitTime1.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1001);
                waitTime1.AutoReset = false;
                waitTime1.Enabled = true;
                waitTime1.Start();
                System.Timers.Timer waitTime2 = new System.Timers.Timer();
                waitTime2.Interval = 14000;
                waitTime2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                waitTime2.AutoReset = false;
                waitTime2.Enabled = true;
                waitTime2.Start();
            }
            // This chain has no 8 s step: WaitCommand_10000 at 3 s, then WaitCommand_1003 at 14 s.
            if (Parameter.JitTesting)
            {
                System.Timers.Timer waitTime = new System.Timers.Timer();
                waitTime.Interval = 3000;
                waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_10000);
                waitTime.AutoReset = false;
                waitTime.Enabled = true;
                waitTime.Start();
                System.Timers.Timer waitTime2 = new System.Timers.Timer();
                waitTime2.Interval = 14000;
                waitTime2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                waitTime2.AutoReset = false;
                waitTime2.Enabled = true;
                waitTime2.Start();
            }
            if (Parameter.noloadTesting)
            {
                System.Timers.Timer waitTime = new System.Timers.Timer();
                waitTime.Interval = 3000;
                waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1);
                waitTime.AutoReset = false;
                waitTime.Enabled = true;
                waitTime.Start();
                System.Timers.Timer waitTime1 = new System.Timers.Timer();
                waitTime1.Interval = 8000;
                waitTime1.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1001);
                waitTime1.AutoReset = false;
                waitTime1.Enabled = true;
                waitTime1.Start();
                System.Timers.Timer waitTime2 = new System.Timers.Timer();
                waitTime2.Interval = 14000;
                waitTime2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                waitTime2.AutoReset = false;
                waitTime2.Enabled = true;
                waitTime2.Start();
            }

            // The longer chain runs WaitCommand_80000 at 3 s, WaitCommand_3002 at 10 s and
            // WaitCommand_1003 at 30 s.
            if (Parameter.OscilloscopeStatus[3] || Parameter.OscilloscopeStatus[4])
            {
                System.Timers.Timer waitTime = new System.Timers.Timer();
                waitTime.Interval = 3000;
                waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_80000);
                waitTime.AutoReset = false;
                waitTime.Enabled = true;
                waitTime.Start();
                System.Timers.Timer waitTime1 = new System.Timers.Timer();
                waitTime1.Interval = 10000;
                waitTime1.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_3002);
                waitTime1.AutoReset = false;
                waitTime1.Enabled = true;
                waitTime1.Start();
                System.Timers.Timer waitTime2 = new System.Timers.Timer();
                waitTime2.Interval = 30000;
                waitTime2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                waitTime2.AutoReset = false;
                waitTime2.Enabled = true;
                waitTime2.Start();
            }
            // Chain: WaitCommand_1007 at 3 s, WaitCommand_1001 at 9 s and WaitCommand_1003 at 12
            // s.
            if (Parameter.MoveStatus[0])
            {
                System.Timers.Timer waitTime = new System.Timers.Timer();
                waitTime.Interval = 3000;
                waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1007);
                waitTime.AutoReset = false;
                waitTime.Enabled = true;
                waitTime.Start();
                System.Timers.Timer waitTime1 = new System.Timers.Timer();
                waitTime1.Interval = 9000;
                waitTime1.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1001);
                waitTime1.AutoReset = false;
                waitTime1.Enabled = true;
                waitTime1.Start();
                System.Timers.Timer waitTime2 = new System.Timers.Timer();
                waitTime2.Interval = 12000;
                waitTime2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                waitTime2.AutoReset = false;
                waitTime2.Enabled = true;
                waitTime2.Start();
            }
            // Chain: WaitCommand_1006 at 3 s, WaitCommand_3003 at 5 s and WaitCommand_1003 at 14
            // s.
            if (Parameter.autoOsciStatus)
            {
                System.Timers.Timer waitTime1 = new System.Timers.Timer();
                waitTime1.Interval = 3000;
                waitTime1.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1006);
                waitTime1.AutoReset = false;
                waitTime1.Enabled = true;
                waitTime1.Start();
                System.Timers.Timer waitTime2 = new System.Timers.Timer();
                waitTime2.Interval = 5000;
                waitTime2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_3003);
                waitTime2.AutoReset = false;
                waitTime2.Enabled = true;
                waitTime2.Start();
                System.Timers.Timer waitTime3 = new System.Timers.Timer();
                waitTime3.Interval = 14000;
                waitTime3.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                waitTime3.AutoReset = false;
                waitTime3.Enabled = true;
                waitTime3.Start();
            }


            // A short chain: WaitCommand_10041 at 3 s, WaitCommand_5000 at 5 s and
            // WaitCommand_1003 at 7 s.
            if (Parameter.OscilloscopeStatus[5])
            {
                System.Timers.Timer waitTime = new System.Timers.Timer();
                waitTime.Interval = 3000;
                waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_10041);
                waitTime.AutoReset = false;
                waitTime.Enabled = true;
                waitTime.Start();
                System.Timers.Timer waitTime1 = new System.Timers.Timer();
                waitTime1.Interval = 5000;
                waitTime1.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_5000);
                waitTime1.AutoReset = false;
                waitTime1.Enabled = true;
                waitTime1.Start();
                System.Timers.Timer waitTime2 = new System.Timers.Timer();
                waitTime2.Interval = 7000;
                waitTime2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                waitTime2.AutoReset = false;
                waitTime2.Enabled = true;
                waitTime2.Start();
            }

            // Chain: WaitCommand_1004 at 3 s, WaitCommand_1001 at 10 s and WaitCommand_1003 at 12
            // s.
            if (Parameter.MoveStatus[1])
            {
                System.Timers.Timer waitTime1 = new System.Timers.Timer();
                waitTime1.Interval = 3000;
                waitTime1.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1004);
                waitTime1.AutoReset = false;
                waitTime1.Enabled = true;
                waitTime1.Start();
                System.Timers.Timer waitTime = new System.Timers.Timer();
                waitTime.Interval = 10000;
                waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1001);
                waitTime.AutoReset = false;
                waitTime.Enabled = true;
                waitTime.Start();
                System.Timers.Timer waitTime2 = new System.Timers.Timer();
                waitTime2.Interval = 12000;
                waitTime2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                waitTime2.AutoReset = false;
                waitTime2.Enabled = true;
                waitTime2.Start();
            }
            // The quickest chain: WaitCommand_1800 at 2 s, WaitCommand_1001 at 4 s and
            // WaitCommand_1003 at 6 s.
            if (Parameter.MoveStatus[2])
            {
                System.Timers.Timer waitTime = new System.Timers.Timer();
                waitTime.Interval = 2000;
                waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1800);
                waitTime.AutoReset = false;
                waitTime.Enabled = true;
                waitTime.Start();
                System.Timers.Timer waitTime1 = new System.Timers.Timer();
                waitTime1.Interval = 4000;
                waitTime1.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1001);
                waitTime1.AutoReset = false;
                waitTime1.Enabled = true;
                waitTime1.Start();
                System.Timers.Timer waitTime2 = new System.Timers.Timer();
                waitTime2.Interval = 6000;
                waitTime2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                waitTime2.AutoReset = false;
                waitTime2.Enabled = true;
                waitTime2.Start();
            }
            // Chain: WaitCommand_10042 at 3 s, WaitCommand_3003 at 5 s and WaitCommand_1003 at 14
            // s.
            if (Parameter.autoSetFun[0])
            {
                System.Timers.Timer waitTime2 = new System.Timers.Timer();
                waitTime2.Interval = 3000;
                waitTime2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_10042);
                waitTime2.AutoReset = false;
                waitTime2.Enabled = true;
                waitTime2.Start();
                System.Timers.Timer waitTime3 = new System.Timers.Timer();
                waitTime3.Interval = 5000;
                waitTime3.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_3003);
                waitTime3.AutoReset = false;
                waitTime3.Enabled = true;
                waitTime3.Start();
                System.Timers.Timer waitTime = new System.Timers.Timer();
                waitTime.Interval = 14000;
                waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                waitTime.AutoReset = false;
                waitTime.Enabled = true;
                waitTime.Start();
            }
            // Five steps: WaitCommand_10043 at 3 s, _3003 at 5 s, _30030 at 6 s, _1003 at 14 s and
            // _100000 at 20 s.
            if (Parameter.autoSetFun[3])
            {
                System.Timers.Timer waitTime2 = new System.Timers.Timer();
                waitTime2.Interval = 3000;
                waitTime2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_10043);
                waitTime2.AutoReset = false;
                waitTime2.Enabled = true;
                waitTime2.Start();
                System.Timers.Timer waitTime3 = new System.Timers.Timer();
                waitTime3.Interval = 5000;
                waitTime3.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_3003);
                waitTime3.AutoReset = false;
                waitTime3.Enabled = true;
                // Setting Enabled to true already starts a System.Timers.Timer, so the 5 s
                // WaitCommand_3003 timer above fires even without a Start call.
                System.Timers.Timer waitTime4 = new System.Timers.Timer();
                waitTime4.Interval = 6000;
                waitTime4.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_30030);
                waitTime4.AutoReset = false;
                waitTime4.Enabled = true;
                waitTime4.Start();
                System.Timers.Timer waitTime = new System.Timers.Timer();
                waitTime.Interval = 14000;
                waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                waitTime.AutoReset = false;
                waitTime.Enabled = true;
                waitTime.Start();
                System.Timers.Timer waitTime1 = new System.Timers.Timer();
                waitTime1.Interval = 20000;
                waitTime1.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_100000);
                waitTime1.AutoReset = false;
                waitTime1.Enabled = true;
                waitTime1.Start();
            }
            // Uses the same chain as the encoder branch of OscilloscopeStatus[0]:
            // WaitCommand_10040_2 at 3 s, WaitCommand_30022 at 8 s and WaitCommand_1003 at 14 s.
            if (Parameter.PCBAFZero[2])
            {
                System.Timers.Timer waitTime1 = new System.Timers.Timer();
                waitTime1.Interval = 3000;
                waitTime1.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_10040_2);
                waitTime1.AutoReset = false;
                waitTime1.Enabled = true;
                waitTime1.Start();
                System.Timers.Timer waitTime2 = new System.Timers.Timer();
                waitTime2.Interval = 8000;
                waitTime2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_30022);
                waitTime2.AutoReset = false;
                waitTime2.Enabled = true;
                waitTime2.Start();
                System.Timers.Timer waitTime = new System.Timers.Timer();
                waitTime.Interval = 14000;
                waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                waitTime.AutoReset = false;
                waitTime.Enabled = true;
                waitTime.Start();
            }

            // The flag is set before the thread starts, so the loop is guaranteed to run at least
            // one pass. Each call to Connect starts another such loop.
            m_IsStat = true;
            new System.Threading.Thread(delegate ()
            {
                while (m_IsStat)
                {
                    // An empty synchronous Invoke returns only after the UI dispatcher reaches it,
                    // so each pass first waits for the UI thread to drain its queued work.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                    }), null);
                    Thread.Sleep(1000);
                    // Once per second the record-count text is rebuilt from
                    // Parameter.Instance.m_OscilloscopeData, in the language chosen by
                    // Parameter.comboboxStyle.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                            if (!Parameter.comboboxStyle)
                            {
                                TBOX_tt_Copy.Text = @"共" + "   " + Parameter.Instance.m_OscilloscopeData + "   " + @"组";
                            }
                            else
                            {
                                TBOX_tt_Copy.Text = Parameter.Instance.m_OscilloscopeData + "   " + "in total";
                            }
                            wait = true;
                    }));
                    // Each flag is cleared as soon as it is seen, so one request schedules one
                    // WaitCommand_1801 call 1 s later. If both flags were set in the same pass,
                    // two separate timers are scheduled.
                    if (Parameter.readOK)
                    {
                        Parameter.readOK = false;
                        System.Timers.Timer waitTime = new System.Timers.Timer();
                        waitTime.Interval = 1000;
                        waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1801);
                        waitTime.AutoReset = false;
                        waitTime.Enabled = true;
                        waitTime.Start();//用于信号弹框的判断
                    }
                    if (Parameter.sPicStatus)
                    {
                        Parameter.sPicStatus = false;
                        System.Timers.Timer waitTime = new System.Timers.Timer();
                        waitTime.Interval = 1000;
                        waitTime.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1801);
                        waitTime.AutoReset = false;
                        waitTime.Enabled = true;
                        waitTime.Start();//用于信号弹框的判断
                    }

                }
            }
            )
            { IsBackground = true }.Start();
            // This loop is started only while Parameter.open still holds its initial empty value.
            // Setting it to "open" keeps later Connect calls, on this or any other instance, from
            // starting a second copy.
            if (Parameter.open == "")
            {
                Parameter.open = "open";
                tdStatus = true;
                new System.Threading.Thread(delegate ()
                {
                    while (tdStatus)
                    {
                        // All flag handling runs on the UI thread, once per second. Each recStat
                        // request flag is cleared before its action runs, so one request triggers
                        // one action even if the action throws.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                           
                            // The request flag is only consumed while TBOX_TriggerValue has text.
                            // With an empty box, recStat[0] stays set and ApplyRecordingPreset runs on
                            // the first pass after a value is entered.
                            if (TBOX_TriggerValue.Text != "" && Parameter.recStat[0])
                            {
                                Parameter.recStat[0] = false;
                                ApplyRecordingPreset();
                            }
                            if (Parameter.recStat[3])
                            {
                                Parameter.recStat[3] = false;
                                singlePling();
                                // After a single-trigger action, recStat[4] is raised for whoever
                                // polls it.
                                Parameter.recStat[4] = true;
                            }
                            if (Parameter.recStat[5])
                            {
                                Parameter.recStat[5] = false;
                                forceTrigger();

                            }
                            // The two main trigger-source indices are written to the XML file on
                            // every pass, changed or not. This is what lets Connect restore them
                            // on the next connect.
                            picStat();
                            comSeclect = com_sort.SelectedIndex.ToString();
                            writeNodeValue(xmlpath, "示波器界面//触发源主", comSeclect);
                            singleSelect = com_Single.SelectedIndex.ToString();
                            writeNodeValue(xmlpath, "示波器界面//触发源辅", singleSelect);





                        }));
                        // The sleep is outside the Invoke, so the UI thread is free between
                        // passes; tdStatus is checked again only after each full second.
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                )
                { IsBackground = true }.Start();
            }
        }

        #endregion

        /// <summary>
        /// BTN_Stop_Click is called with a null sender and null event args, so that handler must
        /// work without using either.
        /// </summary>
        public void StopRec()
        {
            BTN_Stop_Click(null,null);
        }

        public int testNum = 0;
        public int m_startIndex = 0;
        public int m_stopIndex = 0;
        public bool lockStatus = false;
        public bool clickStatus = false;
        public int arrayIndex = 0;
        int s1, s2;

    }
}
