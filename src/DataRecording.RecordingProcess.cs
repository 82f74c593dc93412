/*
 * Runs a record-then-upload cycle against a servo controller from a WPF page. It also walks a
 * separate chain of controller commands, sending one per reply. The three start handlers set
 * m_IsUploadData and m_IsUploadDataOnly, then start recording or uploading. Replies come back
 * through FenreRelCommunicatorEvent: an ARecStart acknowledgement starts a WaitForRecordingToEnd
 * poller, its end event starts DataUploading, and the uploaded data goes to PostHandling.
 * PostHandling writes a file, loads the chart and may schedule the next automatic recording.
 * m_IsErrorOcured and m_IsCanExitPage make the recording-state handlers return early after an
 * error or a finished cycle. UI work goes through Dispatcher.Invoke, so these methods can run on
 * timer or communication threads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Timers;
using System.Windows.Threading;
using FenreRelServoForUserTools;
using FenreRelCommunications;
using System.Threading;
using System.Windows.Forms;

namespace OscilloscopeLibrary
{
    /// <summary>
    /// Interaction logic for DataRecording.xaml
    /// </summary>
    public partial class DataRecording : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Returns whether the page may be left. A false m_IsCanExitPage means a cycle is still
        /// under way: the user is asked to cancel, and on Yes m_IsExiting is set and the stop
        /// handler runs before true is returned. Otherwise unsaved setting edits (IsCanExit) are
        /// checked. If the user accepts losing them, the process is ended and the control closed.
        /// </summary>
        public bool IsCanExitPage()
        {
            if (!m_IsCanExitPage)
            {
                DialogResult dResult;
                // comboboxStyle false picks the Chinese prompt and true the English one; the
                // status texts further down choose by Parameter.language instead.
                if (Parameter.comboboxStyle == false)
                {
                    dResult = System.Windows.Forms.MessageBox.Show("是否取消数据采集", "提示", System.Windows.Forms.MessageBoxButtons.YesNo);
                }
                else
                {
                    dResult = System.Windows.Forms.MessageBox.Show("Whether to cancel data collection", "Tips", System.Windows.Forms.MessageBoxButtons.YesNo);
                }

                if (dResult == DialogResult.No)
                {
                    return false;
                }
                m_IsExiting = true;
                // The stop handler is called directly, so the timers are stopped and ARecStop is
                // sent before true is returned.
                StopPressedEventEventHandler(this, new FenreRelSimpleEventArgs());
                return true;
            }
            else
            {
                bool isCanExist = true;
                // IsCanExit is read inside Dispatcher.Invoke so this method can be called from a
                // non-UI thread; Invoke blocks until the value has been assigned.
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                    isCanExist = this.IsCanExit));
                if (false == isCanExist)
                {
                    DialogResult dResult;
                    if (Parameter.comboboxStyle == false)
                    {
                        dResult = System.Windows.Forms.MessageBox.Show("修改的数据未保存到设备中,是否继续关闭", "提示", System.Windows.Forms.MessageBoxButtons.YesNo);
                    }
                    else
                    {
                        dResult = System.Windows.Forms.MessageBox.Show("Whether to shut down if the modified data is not saved to the device", "Tips", System.Windows.Forms.MessageBoxButtons.YesNo);
                    }
                    if (dResult == DialogResult.No)
                    {
                        return false;
                    }
                    EndProcess();
                    this.Close();
                    // Setting the flag makes later calls return true at once and makes the gated
                    // asynchronous handlers ignore any late events.
                    m_IsCanExitPage = true;
                }
                return m_IsCanExitPage;
            }
        }
        /// <summary>
        /// True when a cycle is running (m_IsCanExitPage false) or the settings have unsaved edits;
        /// the |= combines the two so either alone is enough.
        /// </summary>
        public bool IsDataChanged()
        {
            bool isDataChanged = !m_IsCanExitPage;
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                isDataChanged |= !IsCanExit));
            return isDataChanged;
        }
        /// <summary>
        /// Sends the command at m_CurrentCommandIndex. HandleReplayForDownload advances the index
        /// on each good reply and calls back here, so the list goes out one command per reply. Once
        /// the index passes the end, the parameter list is handed to DownloadingEnded. With no
        /// current connection the chain simply stops and no error is raised.
        /// </summary>
        private void SendMessageToController()
        {
            if (m_CurrentCommandIndex >= m_CommandsList.Count)
            {
                DownloadingEnded(this.ParametersDataListRecording1);
                return;
            }
            FenreRelCommHandler commHandler = FenreRelConnHandlerList.Instance.GetConnection(FenreRelConnHandlerList.Instance.CurrentConnectionIndex);
            if (commHandler == null)
            {
                return;
            }
            FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId,
                m_CommandsList[m_CurrentCommandIndex], commHandler, 2000);
        }

        private void SendMessageToControllerTest()
        {
        }

        /// <summary>
        /// Does nothing while m_IsConnected is false; otherwise the chart container downloads the
        /// parameter list on the UI thread.
        /// </summary>
        private void DownloadingEnded(List<ParameterData> parametersDataList)
        {
            if (m_IsConnected == false)
            {
                return;
            }

            ChartListContainer.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
            {
                
                ChartListContainer.DownloadDataToController(parametersDataList);
            }));

            
        }

        private void DownloadListError(object sender, FenreRelSimpleEventArgs e)
        {
            ErrorEventHandler(sender, e);
        }

        /// <summary>
        /// Raised when the parameter list download finishes: reports the general data as done and
        /// clears any red error colouring left by HandlerErrorFromController.
        /// </summary>
        private void DownloadListEnded(object sender, FenreRelSimpleEventArgs e)
        {
            DataDownloadEndedEventHandler(this, new FenreRelSimpleEventArgs("General Data"));

            SetAllControlsToBlack();

        }

        /// <summary>
        /// Handles replies to commands containing '='. The first reply containing ERR sets
        /// m_IsErrorOccured, and every later reply is then ignored, so the chain stops at the
        /// failing command. A good reply turns the matching field black, advances the index and
        /// sends the next command.
        /// </summary>
        private void HandleReplayForDownload(CommunicatorEventArgs e)
        {
            if (m_IsErrorOccured == true)
            {
                return;
            }

            if (e.MessageFromController.Contains("ERR")
                              )
            {
                m_IsErrorOccured = true;
                HandlerErrorFromController(e);
                return;
            }

            // Matching is done on the sent command, not the reply, so RecLength and RecGap replies
            // colour their own text boxes; other commands change no colour here.
            if (e.MessageSend.Contains("RecLength"))
            {
                TBOX_RecordingPeriod.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    TBOX_RecordingPeriod.Foreground = Brushes.Black;
                }));
            }
            else if (e.MessageSend.Contains("RecGap"))
            {
                TBOX_RecordingGap.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    TBOX_RecordingGap.Foreground = Brushes.Black;
                }));
            }
            // The index must be advanced before sending, or SendMessageToController would send the
            // same command again.
            m_CurrentCommandIndex++;
            SendMessageToController();
        }

        /// <summary>
        /// Marks the failing field in red, a RecParam command marking the whole chart list, then
        /// raises ErrorEventHandler with the sent command and the reply joined by ///.
        /// </summary>
        void HandlerErrorFromController(CommunicatorEventArgs e)
        {
            if (e.MessageSend.Contains("RecLength"))
            {
                TBOX_RecordingPeriod.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    TBOX_RecordingPeriod.Foreground = Brushes.Red;
                }));
            }
            else if (e.MessageSend.Contains("RecGap"))
            {
                TBOX_RecordingGap.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    TBOX_RecordingGap.Foreground = Brushes.Red;
                }));
            }
            else if (e.MessageSend.Contains("RecParam"))
            {
                ChartListContainer.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    ChartListContainer.SetListRed();
                }));

            }
            ErrorEventHandler(this, new FenreRelSimpleEventArgs(e.MessageSend + "///" + e.MessageFromController));
        }

        /// <summary>
        /// Parses the period text on the UI thread so the getter works from any thread; empty or
        /// non-numeric text gives -1. The setter writes the text box directly and so has to run on
        /// the UI thread.
        /// </summary>
        public double RecordingPriod
        {
            get
            {
                double number = 0;
                bool ret = false;
                TBOX_RecordingPeriod.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                    ret = Double.TryParse(TBOX_RecordingPeriod.Text, out number)));
                if (ret == false)
                {
                    return -1;
                }
                return number;
            }
            set
            {
                TBOX_RecordingPeriod.Text = value.ToString();
            }
        }

        /// <summary>
        /// Same parsing rule as RecordingPriod: -1 when the text does not parse, with the setter
        /// again limited to the UI thread.
        /// </summary>
        public double RecordingGap
        {
            get
            {
                double number = 0;
                bool ret = false;
                TBOX_RecordingGap.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                    ret = Double.TryParse(TBOX_RecordingGap.Text, out number)));
                if (ret == false)
                {
                    return -1;
                }
                return number;
            }
            set
            {
                TBOX_RecordingGap.Text = value.ToString();
            }
        }

        /// <summary>
        /// Converts the gap text to a whole number of controller samples: divide by 1000, multiply
        /// by CurrentLoopSampleRate and round to nearest. Example: text 2 at a rate of 16000 gives
        /// 2 / 1000 * 16000 = 32, plus 0.5, truncated to 32. Text that does not parse returns -1
        /// before any scaling.
        /// </summary>
        public int ControllerRecordingGap
        {
            get
            {
                double number = 0;
                bool ret = false;
                TBOX_RecordingGap.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                    ret = Double.TryParse(TBOX_RecordingGap.Text, out number)));
                if (ret == false)
                {
                    return -1;
                }
                return (int)(number / 1000 * FenreRelControllerIdentityContainer.Instance.CurrentLoopSampleRate + 0.5);
            }
        }

        /// <summary>
        /// Gives the sample count: the period divided by everGap / CurrentLoopSampleRate, rounded
        /// to nearest. Example: period 100, gap 2 at rate 16000 gives everGap 32 and 32 / 16000 =
        /// 0.002, so 100 / 0.002 = 50000, plus 0.5, truncated to 50000.
        /// </summary>
        public int GetRecordingLength()
        {
            // The sample gap is rounded to a whole number of samples, as in GetRecordingGap, so
            // the length below is divided by the gap actually sent.
            double everGap = (int)(RecordingGap / 1000 * FenreRelControllerIdentityContainer.Instance.CurrentLoopSampleRate + 0.5);
            // Fallback used when the gap rounds to zero samples, for example a gap of 0; the
            // period is then only truncated, and no division by zero happens.
            int length = (int)(RecordingPriod);
            if (everGap != 0)
            {
                length = (int)((RecordingPriod / (everGap / FenreRelControllerIdentityContainer.Instance.CurrentLoopSampleRate)) + 0.5);
            }
            return length;
        }

        /// <summary>
        /// Same conversion as ControllerRecordingGap but without the parse check. A gap that does
        /// not parse (-1) becomes (int)(-1 / 1000 * rate + 0.5), for example -15.5 truncated to -15
        /// at rate 16000.
        /// </summary>
        public int GetRecordingGap()
        {
            return (int)(RecordingGap / 1000 * FenreRelControllerIdentityContainer.Instance.CurrentLoopSampleRate + 0.5);
        }

        /// <summary>
        /// Reads the chart container's parameter list on the UI thread and returns it to the
        /// calling thread.
        /// </summary>
        public List<ParameterData> ParametersDataListRecording1
        {
            get
            {
                List<ParameterData> dataList = null;
                ChartListContainer.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                    dataList = ChartListContainer.ParametersDataList));
                return dataList;
            }
        }

        /// <summary>
        /// Resets the error colouring on both text boxes and the chart list, each through its own
        /// dispatcher, so it can be called from a non-UI thread.
        /// </summary>
        private void SetAllControlsToBlack()
        {
            TBOX_RecordingPeriod.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    TBOX_RecordingPeriod.Foreground = Brushes.Black;
                }));

            TBOX_RecordingGap.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    TBOX_RecordingGap.Foreground = Brushes.Black;
                }));

            ChartListContainer.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    ChartListContainer.SetForgroundToBlack();
                }));
        }

        #region Write to File

        /// <summary>
        /// Appends a blank line, then the period and the gap as comma-separated lines, then lets
        /// the chart container add its data. The writer is copied to a local because a ref
        /// parameter cannot be used inside a lambda; the local is copied back in case the container
        /// replaced the writer.
        /// </summary>
        public void WriteDataToFile(ref StreamWriter fileWriter)
        {
            fileWriter.WriteLine("");
            // A field that does not parse is written as -1, since that is what the getters return.
            fileWriter.WriteLine("Recording Period:," + RecordingPriod.ToString());
            fileWriter.WriteLine("Recording Gap:," + RecordingGap.ToString());

            StreamWriter tempFileWriter = fileWriter;
            ChartListContainer.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                ChartListContainer.WriteDataToFile(ref tempFileWriter)));
            fileWriter = tempFileWriter;
        }

        #endregion

        /// <summary>
        /// Unlike the other setters, this writes to the controls without a dispatcher, so it must
        /// be called on the UI thread.
        /// </summary>
        public void Clear()
        {
            ChartListContainer.Clear();
            TBOX_RecordingPeriod.Text = "";
            TBOX_RecordingGap.Text = "";
        }

        /// <summary>
        /// Fills the period, the gap and the chart list from a stored recording, each on the UI
        /// thread, so a background thread can call it.
        /// </summary>
        public void SetRecordingDataGeneral(RcordingDataContainer data)
        {
            TBOX_RecordingPeriod.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    TBOX_RecordingPeriod.Text = data.Period.ToString();
                }));

            TBOX_RecordingGap.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    TBOX_RecordingGap.Text = data.Gap.ToString();
                }));

            ChartListContainer.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    ChartListContainer.SetRecordingData(data);
                }));
        }

        /// <summary>
        /// Adds counts default charts to the graph set GraphParent, titled New Chart 1, New Chart 2
        /// and so on, with ChartIndex starting at 1. Nothing is added when no graphs are loaded.
        /// Each chart takes the first data source of that set as its X axis, so DataSourceList must
        /// hold at least one entry.
        /// </summary>
        private void AddChartContainer(int counts)
        {
            if (LoadedGraphsData.Instance.Count == 0)
            {
                return;
            }
            for (int i = 0; i < counts; i++)
            {
                ChartData chartData = new ChartData();
                chartData.ChartIndex = i + 1;
                chartData.ChartTitle = "New Chart " + (i + 1);
                chartData.FrameBackgroundColor = Colors.White;
                chartData.GridLinesColor = Color.FromRgb(111, 111, 111);
                chartData.GridLines_NumOfHorizontalLines = 5;
                chartData.GridLines_NumOfVerticalLines = 5;
                chartData.GridLines_IsVisible = true;
                chartData.ChartXAxis = LoadedGraphsData.Instance[GraphParent].DataSourceList[0];

                LoadedGraphsData.Instance[GraphParent].ChartDataList.Add(chartData);
            }
        }


        /// <summary>
        /// Common target for error events from the waiter and the uploader, for controller timeouts
        /// and for HandleError; it ends the whole cycle.
        /// </summary>
        private void ErrorEventEndProcessHandler(object sender, FenreRelSimpleEventArgs e)
        {
            EndProcess();
        }

        /// <summary>
        /// Progress from the recording waiter arrives as text; a message that does not parse leaves
        /// percent at 0. It is ignored after an error or once the cycle has finished, so late
        /// events cannot move the bar.
        /// </summary>
        private void NumberOfPointsSavedReceivedEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            if (m_IsErrorOcured == true)
            {
                return;
            }
            if (m_IsCanExitPage == true)
            {
                return;
            }

            Double percent;
            Double.TryParse(e.Message, out percent);

            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() => SetProgressBarValue = percent));
        }

        /// <summary>
        /// Shows the waiter's state text, under the same error and finished checks as the progress
        /// handler.
        /// </summary>
        private void StateReceivedEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            if (m_IsErrorOcured == true)
            {
                return;
            }
            if (m_IsCanExitPage == true)
            {
                return;
            }
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() => Status = e.Message));
        }

        /// <summary>
        /// Record, then upload and show the graph. m_IsUploadData true makes
        /// RecordingEndedEventHandler start uploading, and m_IsUploadDataOnly false lets
        /// PostHandling schedule the next automatic recording.
        /// </summary>
        private void StartRecordingAndShowGraphPressedEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            // Clearing both flags re-enables the gated handlers, which return early while either
            // flag is true.
            m_IsCanExitPage = false;
            m_IsErrorOcured = false;
            m_IsUploadData = true;
            m_IsUploadDataOnly = false;
            m_ExternalChartDataList = null;

            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    SetStatusVisibility(Visibility.Visible);
                    SetButtonsIsReady(false);
                }));
            StartRecording();
        }

        /// <summary>
        /// Record only: with m_IsUploadData false, the cycle ends when recording ends and nothing
        /// is uploaded.
        /// </summary>
        private void StartRecordingPressedEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            m_IsCanExitPage = false;
            m_IsErrorOcured = false;
            m_IsUploadData = false;
            m_IsUploadDataOnly = false;
            m_ExternalChartDataList = null;

            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    SetStatusVisibility(Visibility.Visible);
                    SetButtonsIsReady(false);
                }));
            StartRecording();
        }

        /// <summary>
        /// Uploads what the controller already holds and skips the recording step;
        /// m_IsUploadDataOnly true also stops PostHandling from chaining another recording.
        /// </summary>
        private void UploadRecordingPressedEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            m_IsCanExitPage = false;
            m_IsErrorOcured = false;
            m_IsUploadData = true;
            m_IsUploadDataOnly = true;
            m_ExternalChartDataList = null;

            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    SetStatusVisibility(Visibility.Visible);
                    SetButtonsIsReady(false);
                }));
            StartUploading();
        }

        /// <summary>
        /// Cancels a cycle. It stops the auto-recording timer, then stops the recording waiter if
        /// one is active and otherwise the uploader, waits 100 ms and sends ARecStop. With no
        /// current connection it returns once the timer and file are cleared, leaving the status
        /// and buttons as they were.
        /// </summary>
        private void StopPressedEventEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            m_AutoRecordingTimer.Stop();
            m_AutoRecordingFile = null;
            m_ExternalChartDataList = null;

            FenreRelCommHandler commHandler = FenreRelConnHandlerList.Instance.GetConnection(FenreRelConnHandlerList.Instance.CurrentConnectionIndex);
            if (commHandler == null)
            {
                return;
            }

            if (m_WaitForRecordingToEnd != null)
            {
                m_WaitForRecordingToEnd.Stop();
                m_WaitForRecordingToEnd = null;
            }
            else
            {
                if (m_DataUploading != null)
                {
                    m_DataUploading.Stop();
                    m_DataUploading = null;
                }
            }
            Thread.Sleep(100);
            FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId,
                "ARecStop\r", commHandler, 2000);

            // The status is hidden and the buttons re-enabled right after sending, without waiting
            // for the controller's reply.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    SetStatusVisibility(Visibility.Hidden);
                    SetButtonsIsReady(true);
                }));
        }

        /// <summary>
        /// A message other than true or false (case-insensitive) sets IsFreezAxes to false.
        /// </summary>
        private void FreezAxesChangedEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            bool freezAxes;
            Boolean.TryParse(e.Message, out freezAxes);
            IsFreezAxes = freezAxes;
        }

        /// <summary>
        /// Sends ARecTrigForce to the current connection, and does nothing when there is none.
        /// </summary>
        private void ForceTriggerPressedEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            FenreRelCommHandler commHandler = FenreRelConnHandlerList.Instance.GetConnection(FenreRelConnHandlerList.Instance.CurrentConnectionIndex);
            if (commHandler == null)
            {
                return;
            }

            FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId,
                "ARecTrigForce\r", commHandler, 2000);
        }

        /// <summary>
        /// Starts the upload stage. The progress bar starts full and a 500 ms timer lowers it,
        /// while DataUploading fetches data with the gap from RecordingGapValue and then raises
        /// UploadingEndedEvent or ErrorEvent. m_StartTime is reset just before Start, so the logged
        /// upload time leaves out this setup.
        /// </summary>
        private void StartUploading()
        {
            m_TimeSummary = new RecordingSummary();
            m_StartTime = DateTime.Now;
            m_StartTotalTime = m_StartTime;

            double recordingLength = 0;
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                recordingLength = RecordingLengthValue));
            m_UploadingProgressBarValue = 100;
            // Each tick subtracts 1000 / recordingLength. Example: a length of 50 gives 20 per
            // tick, so the bar reads 80, 60, 40, 20 and 0 over five ticks of 500 ms. A length of 0
            // makes the step infinite, so the first tick drops below 0 and the bar stays at 100.
            m_UploadingProgressBarSteps = (100 / recordingLength) * 10;
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    SetStatusVisibility(Visibility.Visible);
                    SetProgressBarValue = m_UploadingProgressBarValue;
                }));


            m_UploadingProgressBarTimer = new System.Timers.Timer();
            m_UploadingProgressBarTimer.Elapsed += new ElapsedEventHandler(TimerCallback);
            m_UploadingProgressBarTimer.Interval = 500;
            m_UploadingProgressBarTimer.Start();

            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
            {
                SetStatusDescriptionVisibility(Visibility.Visible);
                if (Parameter.language == "en")
                {
                    this.Status = "Data acquisition......";
                }
                else
                {
                    this.Status = "数据采集中......";

                }
                
            }));

            m_DataUploading = new DataUploading();
            m_DataUploading.ErrorEvent += new SimpleEvent(ErrorEventEndProcessHandler);
            m_DataUploading.UploadingEndedEvent += new DataUploading.DataSourceEvent(UploadingEndedEventHandler);

            int timeGap = 0;
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                timeGap = RecordingGapValue));
            m_StartTime = DateTime.Now;
            m_DataUploading.Start(timeGap);
        }

        /// <summary>
        /// Starts polling for the end of recording once the controller accepts ARecStart; it is
        /// skipped after an error or once the cycle has finished. The waiter reports saved-point
        /// progress, state text, the end of recording and errors through the four handlers wired
        /// here.
        /// </summary>
        private void StartCheckingRecording()
        {
            if (m_IsErrorOcured == true)
            {
                return;
            }
            if (m_IsCanExitPage == true)
            {
                return;
            }
            m_WaitForRecordingToEnd = new WaitForRecordingToEnd();
            m_WaitForRecordingToEnd.ErrorEvent += new SimpleEvent(ErrorEventEndProcessHandler);
            m_WaitForRecordingToEnd.NumberOfPointsSavedReceivedEvent += new SimpleEvent(NumberOfPointsSavedReceivedEventHandler);
            m_WaitForRecordingToEnd.StateReceivedEvent += new SimpleEvent(StateReceivedEventHandler);
            m_WaitForRecordingToEnd.RecordingEndedEvent += new SimpleEvent(RecordingEndedEventHandler);
            m_WaitForRecordingToEnd.Start();
        }

        /// <summary>
        /// The progress timer is stopped before the error and finished checks, so it does not keep
        /// ticking after the upload ends. On normal completion the cycle is ended first, and the
        /// uploaded data sources and header then go to PostHandling on the UI thread.
        /// </summary>
        private void UploadingEndedEventHandler(object sender, DataUploading.DataSourceEvent_EventArgs e)
        {
            m_UploadingProgressBarTimer.Stop();
            m_UploadingProgressBarTimer = null;

            m_TimeSummary.Add("Uploading time", (DateTime.Now - m_StartTime).TotalMilliseconds.ToString("F03") + "ms");

            if (m_IsErrorOcured == true)
            {
                return;
            }
            if (m_IsCanExitPage == true)
            {
                return;
            }

            EndProcess();
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                PostHandling(e.DataSourceList, e.UploadedDataHeader)));

            m_DataUploading = null;

        }

        /// <summary>
        /// Lowers the bar by one step per tick. A value outside 0 to 100 skips the UI update but
        /// keeps the timer going, so the bar stops moving once the value passes 0.
        /// </summary>
        private void TimerCallback(Object source, System.Timers.ElapsedEventArgs e)
        {
            // Deceremnt values
            m_UploadingProgressBarValue -= m_UploadingProgressBarSteps;
            if (m_UploadingProgressBarValue < 0 || m_UploadingProgressBarValue > 100)
            {
                // The null check is needed because UploadingEndedEventHandler sets the field to
                // null, and a tick can still run after a System.Timers.Timer is stopped.
                if (m_UploadingProgressBarTimer != null)
                {
                    m_UploadingProgressBarTimer.Start();
                }
                return;
            }

            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    SetProgressBarValue = m_UploadingProgressBarValue;
                }));


            if (m_UploadingProgressBarTimer != null)
            {
                m_UploadingProgressBarTimer.Start();
            }
        }

        /// <summary>
        /// Logs the recording time before the checks, so a cancelled run is timed too. Unless an
        /// error occurred or the cycle finished, it stops the waiter and then either moves on to
        /// uploading or ends the process, according to m_IsUploadData.
        /// </summary>
        private void RecordingEndedEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            m_TimeSummary.Add("Recording time", (DateTime.Now - m_StartTime).TotalMilliseconds.ToString("F03") + "ms");

            if (m_IsErrorOcured == true)
            {
                return;
            }
            if (m_IsCanExitPage == true)
            {
                return;
            }

            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    RecordingEnded();
                    if (Parameter.language == "en")
                    {
                        this.Status = "Data acquisition......";
                    }
                    else
                    {
                        this.Status = "数据采集中......";

                    }
                }));

            if (m_WaitForRecordingToEnd != null)
            {
                m_WaitForRecordingToEnd.Stop();
                m_WaitForRecordingToEnd = null;
            }
            m_IsRecording = false;

            if (m_IsUploadData == true)
            {
                StartUploading();
            }
            else
            {
                EndProcess();
            }
        }

        /// <summary>
        /// Shows a controller error. The reply is trimmed of '&gt;' and carriage returns at both
        /// ends, turned into an error code and looked up for a description, and start or stop
        /// commands get an extra leading line. A FormatException from the lookup sets error to
        /// null, which selects the other formatting branch below. The cycle is then ended.
        /// </summary>
        private void HandleError(string errorMessage, string sentMessage)
        {
            char[] charsToTrim = { '>', '\r' };
            errorMessage = errorMessage.Trim(charsToTrim);
            string error = "";
            if (sentMessage.Contains("ARecStart") == true
                || sentMessage.Contains("ARecStop") == true)
            {
                if (Parameter.comboboxStyle == false)
                {
                    error = "数据采集指令错误" + "\r\n";
                }
                else
                {
                    error = "Data collection command error" + "\r\n";
                }
                    

            }

            int errorCode = FenreRelControllerErrorInterpreter.Instance.GetErrorCodeFromErrorString(errorMessage);
            errorMessage = "";
            try
            {
                error += FenreRelControllerErrorInterpreter.Instance.GetErrorDescriptionByCode(errorCode);
            }
            catch (FormatException)
            {
                error = null;
            }
            if (error == null)
            {
                error = "\r\n" + errorMessage + "\r\n";
            }
            else
            {
                error = errorMessage + "\r\n" + error;
            }
            if (Parameter.comboboxStyle == false)
            {
                System.Windows.Forms.MessageBox.Show(error, "提示");
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(error, "Tips");
            }

            ErrorEventEndProcessHandler(this, new FenreRelSimpleEventArgs());
        }

        /// <summary>
        /// Drives the record and upload flow from controller replies. An ERR reply ends the cycle
        /// with a message box, an ARecStart acknowledgement starts polling for the end of
        /// recording, and an ARecStop acknowledgement ends the process.
        /// </summary>
        private void HandleReceivedMessage(CommunicatorEventArgs e)
        {
            // This test needs ERR followed by a space, while HandleReplayForDownload tests for ERR
            // alone.
            if (e.MessageFromController.Contains("ERR "))
            {
                HandleError(e.MessageFromController, e.MessageSend);
                return;
            }

            if (e.MessageSend.Contains("ARecStart\r"))
            {
                StartCheckingRecording();
                return;
            }

            if (e.MessageSend.Contains("ARecStop\r"))
            {
                m_IsRecording = false;
                EndProcess();
                return;
            }
        }

        /// <summary>
        /// Entry point for communicator events. The first switch always runs, so replies reach the
        /// command and upload handlers and timeouts are reported even after the cycle ends. The
        /// second switch drives the recording state and runs only while a cycle is active and no
        /// error has occurred.
        /// </summary>
        private void FenreRelCommunicatorEvent(object sender, CommunicatorEventArgs e)
        {
            switch (e.TheEventType)
            {
                case CommunicatorEventArgs.EventType.MessageReceived:
                    {
                        ReceivedMessagHandler(e);
                        break;
                    }
                case CommunicatorEventArgs.EventType.TimedOut:
                    {
                        ErrorEventHandler(this, new FenreRelSimpleEventArgs("Timeout"));
                        break;
                    }
            }

            if (m_IsErrorOcured == true)
            {
                return;
            }
            if (m_IsCanExitPage == true)
            {
                return;
            }

            switch (e.TheEventType)
            {
                case CommunicatorEventArgs.EventType.MessageReceived:
                    {
                        HandleReceivedMessage(e);
                        break;
                    }
                case CommunicatorEventArgs.EventType.TimedOut:
                    {
                        ErrorEventEndProcessHandler(this, new FenreRelSimpleEventArgs());
                        break;
                    }
            }
        }

        /// <summary>
        /// Routes by the sent command: commands without '=' go to HandleUploadedMessage, and
        /// commands containing '=' go to HandleReplayForDownload.
        /// </summary>
        private void ReceivedMessagHandler(CommunicatorEventArgs e)
        {
            if (e.MessageSend.Contains("=") == false)
            {
                HandleUploadedMessage(e);
            }
            else
            {
                HandleReplayForDownload(e);
            }
        }

        /// <summary>
        /// Runs on the UI thread after an upload. It writes the graphic file, runs the multi-Y-axis
        /// and move test handling, loads the chart from the written file and logs each stage's time
        /// into m_TimeSummary. A failure while writing shows a message and returns without loading
        /// a chart or scheduling anything.
        /// </summary>
        private void PostHandling(List<ChartDataSource> recordedDataSourceList,
            FenreRelUploadedDataHeader uploadedDataHeader)
        {
            m_StartTime = DateTime.Now;

            DateTime tempDateTime = System.DateTime.Now;
            try
            {
                string filePath = "";
                bool bool_WriteFile;
                TimeSpan tsTemp;

                try
                {
                    WrtieGraphicFile(recordedDataSourceList, uploadedDataHeader, out filePath, out bool_WriteFile);
                    this.Dispatcher.Invoke(new System.Action(() => 
                    {
                        handleDataToMutiYAxis();
                        handleDataToMoveTest();

                    }));//在ui线程里调用图形化
                }
                catch (Exception e)
                {
                    if (Parameter.comboboxStyle == false)
                    {
                        System.Windows.Forms.MessageBox.Show("创建图形文件失败\r\n" + e.Message, "提示");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Failed to create the graphics file\r\n" + e.Message, "提示");
                    }
                    return;
                }


                tsTemp = System.DateTime.Now - tempDateTime;
                m_TimeSummary.Add("Write to file time", tsTemp.TotalMilliseconds.ToString("F03") + "ms");

                tempDateTime = System.DateTime.Now;
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                    LoadChart(filePath)));
                tsTemp = System.DateTime.Now - tempDateTime;
                m_TimeSummary.Add("Chart loading time", tsTemp.TotalMilliseconds.ToString("F03") + "ms");

                tempDateTime = System.DateTime.Now;
                tsTemp = System.DateTime.Now - tempDateTime;
                m_TimeSummary.Add("Time to end of WriteToFile", tsTemp.TotalMilliseconds.ToString("F03") + "ms");

                DateTime handleEndDateTime = System.DateTime.Now;
                tsTemp = handleEndDateTime - m_StartTime; ;
                m_TimeSummary.Add("Handle file time", tsTemp.TotalMilliseconds.ToString("F03") + "ms");
                tsTemp = handleEndDateTime - m_StartTotalTime;
                m_TimeSummary.Add("Total recording time", tsTemp.TotalMilliseconds.ToString("F03") + "ms");
                // Automatic recording continues only for a run that recorded (not upload-only),
                // wrote its file and is still connected. WaitTimeBetweenAutoRecordings is taken in
                // seconds: 5 gives a 5000 ms timer interval, and a missing setting or 0 starts the
                // next recording at once.
                if (m_IsUploadDataOnly == false && bool_WriteFile == true && IsConnected == true)
                {
                    double waitTimeForAutoRec;
                    try
                    {
                        waitTimeForAutoRec = SettingsHandler.Instance.GetDoubleSettingsData("WaitTimeBetweenAutoRecordings");
                    }
                    catch (FenreRelServoXmlHandler.FenreRelXmlHandler_TagNotFound_Exception)
                    {
                        waitTimeForAutoRec = 0;
                    }

                    if (waitTimeForAutoRec != 0)
                    {
                        m_AutoRecordingTimer.Interval = waitTimeForAutoRec * 1000;
                        m_AutoRecordingTimer.Start();
                    }
                    else
                    {
                        StartAutoRecording();
                    }
                }
                else
                {
                    m_ExternalChartDataList = null;
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                    {
                    }));
                }
            }
            catch (Exception e)
            {
                // Any other failure in the later stages is logged and then reported with the same
                // message as a write failure.
                ErrLog.WriteError(e.Message);
                if (Parameter.comboboxStyle == false)
                {
                    System.Windows.Forms.MessageBox.Show("创建图形文件失败\r\n" + e.Message, "提示");
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Failed to create the graphics file\r\n" + e.Message, "提示");
                }
            }
        }

        private void handlBackUp()
        {
            
        }

        /// <summary>
        /// When neither osciInput nor m_Status[0] is set, this rebuilds m_Recording from
        /// yAxisDataOrignal converted to int. It takes one value per entry of m_RecordingValue, so
        /// yAxisDataOrignal needs at least that many entries. It then stores max, min, peak-to-peak
        /// and average in slot 0, appends the average to AVGList and sets autoSetFun[2].
        /// </summary>
        private void handleDataToNormal()
        {
            
            if (!Parameter.osciInput && !Parameter.m_Status[0])
            {
                Parameter.m_Recording.Clear();
                for (int i = 0; i < Parameter.m_RecordingValue.Count; i++)
                {
                    Parameter.m_Recording.Add(Convert.ToInt32(Parameter.yAxisDataOrignal[i]));
                }
                // Max, Min and Average throw on an empty list, so m_RecordingValue must not be
                // empty here. Example: values 120 and -30 give a peak of |120 - (-30)| = 150 and
                // an average of 45.
                Parameter.cMax[0] = Parameter.m_Recording.Max();
                Parameter.cMin[0] = Parameter.m_Recording.Min();
                Parameter.cPeak[0] = Math.Abs(Parameter.cMax[0] - Parameter.cMin[0]);
                Parameter.cAvg[0] = Parameter.m_Recording.Average();
                Parameter.AVGList.Add(Parameter.cAvg[0]);
                Parameter.autoSetFun[2] = true;

            }
        }
    }
}
