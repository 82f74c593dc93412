/*
 * Runs the recording control's lifecycle and turns its option boxes into recording settings. The
 * auto-recording timer, the public start and stop calls, Disconnect and the Apply button all set
 * shared flags such as m_IsRecording, m_IsCanExitPage, m_IsErrorOcured and m_IsApplyChanges, and
 * EndProcess is the common exit that resets them. Download completions arrive at
 * DataDownloadEndedEventHandler, which either sends the recording start command or, after Apply,
 * only re-enables the control. Handlers that can run on timer threads reach the UI through
 * Dispatcher.Invoke. A run search over integer lists finds the largest rise or fall.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using FenreRelCommunications;
using FenreRelServoForUserTools;
using System.Text;
using System.Threading;
using ZedGraph;

namespace OscilloscopeLibrary
{
    public partial class DataRecording : UserControl
    {
        #region --法指令时间判定--

        /// <summary>
        /// 法指令二分法
        /// </summary>
        /// <param name="List"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        private int DeviationCal(List<int> List,int num=0)
        {
            // Splits the list into runs that keep one direction, with equal neighbours continuing
            // either way, and returns the largest absolute difference between a run's first and
            // last element. Start is the index where the current run begins and Cout the number of
            // steps it has taken, so Start + Cout is its last index. The list needs at least two
            // elements because List[1] is read before any check. num 1 to 4 chooses which
            // Parameter.cSection array receives section bounds; 0 writes none.
            int Start = 0;
            // maxAmplitude holds the largest run amplitude found so far. It starts at 0, so a list
            // that never changes direction can still return 0 when its values are flat.
            int maxAmplitude = 0;
            int Cout = 0;
            int runAmplitude = 0;
            // Flag is 1 while the current run rises and -1 while it falls. IsChange marks that a
            // turn was just found, and LFlag marks that the inner loop ran at least once.
            int Flag = 0;
            int IsChange = 0;
            int LFlag = 0;
            //判断第一个元素与第二个元素的大小关系
            if (List[1] >= List[0])
                Flag = 1;
            else
                Flag = -1;
            // Worked example: for [0, 5, 10, 4, 2] the first run rises 0 → 5 → 10. The fall to 4
            // flips Flag to -1 and records |10 - 0| = 10 as maxAmplitude. The falling run
            // 10 → 4 → 2 gives 8, so the method returns 10.
            do
            {
                // i walks forward from Start one element per pass. Every branch of the inner loop
                // ends in break, so each pass compares only List[i] with List[i + 1].
                for (int i = Start; i < List.Count; i++)
                {                    
                    for (int j = i + 1; j < List.Count; j++)
                    {
                        LFlag=1;
                        //若flag为1,指定元素应大于上一个
                        if (Flag == 1)
                        {
                            if (List[j] >= List[i])
                            {
                                //考虑到到最后一个值没有进下一个循环
                                Cout++;
                                // When the run reaches the last element, no turn will close it.
                                // Its amplitude is measured here and Start moves to the end, which
                                // ends the do-while.
                                if (j == List.Count-1)
                                {
                                    // For [1, 2]: Flag is 1 and Cout becomes 1 at j = 1. The
                                    // amplitude is |2 - 1| = 1 and Start becomes 1, so the loop
                                    // ends and 1 is returned.
                                    runAmplitude = Math.Abs(List[Start + Cout] - List[Start]);
                                    if (runAmplitude > maxAmplitude)
                                    {
                                        maxAmplitude = runAmplitude;
                                        // In the rising branch, section bounds are written only
                                        // for a run that reaches the last element and sets a new
                                        // maximum.
                                        if (num == 1)
                                        {
                                            Parameter.cSection[0] = Start;
                                            Parameter.cSection[1] = Start + Cout;
                                        }
                                        if (num == 2)
                                        {
                                            Parameter.cSection2[0] = Start;
                                            Parameter.cSection2[1] = Start + Cout;
                                        }
                                        if (num == 3)
                                        {
                                            Parameter.cSection3[0] = Start;
                                            Parameter.cSection3[1] = Start + Cout;
                                        }
                                        if (num == 4)
                                        {
                                            Parameter.cSection4[0] = Start;
                                            Parameter.cSection4[1] = Start + Cout;
                                        }
                                    }
                                    Start = Start + Cout;
                                    break;
                                }
                                break;
                            }
                            else
                            {
                                // A drop ends the rising run. Its amplitude still counts toward
                                // the maximum, but no section bounds are written in this branch.
                                Flag = -1;
                                runAmplitude = Math.Abs(List[Start + Cout] - List[Start]);
                                if (runAmplitude > maxAmplitude)
                                    maxAmplitude = runAmplitude;
                                IsChange = 1;
                                break;
                            }
                        }
                        //若flag为-1，指定元素应小于上一个
                        else if (Flag == -1)
                        {
                            // Mirrors the rising case for a falling run. A final falling run that
                            // reaches the end updates the maximum without writing section bounds.
                            if (List[j] <= List[i])
                            {
                                Cout++;
                                if (j == List.Count-1)
                                {
                                    runAmplitude = Math.Abs(List[Start + Cout] - List[Start]);
                                    Start = Start + Cout;
                                    if (runAmplitude > maxAmplitude)
                                    {
                                        maxAmplitude = runAmplitude;
                                    }
                                    break;
                                }
                                break;
                            }
                            else
                            {
                                // A rise ends the falling run. In [0, 5, 10, 4, 2, 7], the run 10
                                // → 4 → 2 closes at 7 with |2 - 10| = 8.
                                Flag = 1;
                                runAmplitude = Math.Abs(List[Start + Cout] - List[Start]);
                                if (runAmplitude > maxAmplitude)
                                {
                                    maxAmplitude = runAmplitude;
                                    // Here the section bounds describe the falling run that has
                                    // just closed, from Start to its low point at Start + Cout.
                                    if (num == 1)
                                    {
                                        Parameter.cSection[0] = Start;
                                        Parameter.cSection[1] = Start + Cout;
                                    }
                                    if (num == 2)
                                    {
                                        Parameter.cSection2[0] = Start;
                                        Parameter.cSection2[1] = Start + Cout;
                                    }
                                    if (num == 3)
                                    {
                                        Parameter.cSection3[0] = Start;
                                        Parameter.cSection3[1] = Start + Cout;
                                    }
                                    if (num == 4)
                                    {
                                        Parameter.cSection4[0] = Start;
                                        Parameter.cSection4[1] = Start + Cout;
                                    }

                                }
                                IsChange = 1;
                                break;

                            }
                        }
                    }

                    // After a turn, the next run starts on the turning element. Start moves by
                    // Cout, the counters reset, and the for loop is left so the do-while restarts
                    // from the new Start. In [0, 5, 10, 4], the turn at 4 moves Start from 0 to 2,
                    // so 10 begins the falling run.
                    if (IsChange == 1 && LFlag == 1)
                    {
                        LFlag = 0;
                        //起始位置向后移
                        Start+=Cout;
                        //计数清零
                        Cout = 0;
                        runAmplitude = 0;
                        //更改状态清零
                        IsChange = 0;
                        break;
                    }
                }
            } while (Start < List.Count - 1);
            // This is the maximum over all runs. The section arrays keep whatever earlier calls
            // wrote unless a branch above replaced them.
            return maxAmplitude;
        }

        #endregion

        #region --断电--

        /// <summary>
        /// Elapsed handler of a System.Timers timer, which runs off the UI thread, so the flag is
        /// set through the dispatcher. Only element 2 of Parameter.autoSetFun is changed.
        /// </summary>
        private void WaitCommand_1200(object sender, System.Timers.ElapsedEventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                Parameter.autoSetFun[2] = true;

            }), null);
        }

        #endregion

        /// <summary>
        /// The timer-driven StartAutoRecording does nothing while this is false, and Disconnect
        /// sets it back to false.
        /// </summary>
        public bool IsConnected { get; set; }

        /// <summary>
        /// EndProcess resets the recording state, then Close stops the timer and saves settings. If
        /// m_IsExiting is set, EndProcess has already called Close once before this.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            EndProcess();
            Close();
        }

        /// <summary>
        /// Setting com_sort to 0 fires com_sort_SelectionChanged when the index actually changes.
        /// That fills com_Single from the position list before ComboBoxIni runs.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SetTabAcordingToSettings();
            com_sort.SelectedIndex = 0;
            ComboBoxIni();
        }

        private void SetTabAcordingToSettings()
        {
            try
            {
                try
                {
                    // The key is built from GraphParent; a GraphParent of "Main" gives
                    // "Main_GraphicsTab". Any failure of the lookup, such as a missing key, is
                    // swallowed by the inner catch.
                    string GrphicsTabSetting = GraphParent + "_GraphicsTab";
                    SettingsHandler.Instance.GetSettingsData(GrphicsTabSetting);
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                ErrLog.WriteError(ex.Message);
                // Parameter.comboboxStyle picks the message language: false shows the Chinese
                // text, true the English one.
                if (!Parameter.comboboxStyle)
                {
                    System.Windows.MessageBox.Show("波形加载错误 - " + ex.Message);
                }
                else
                {
                    System.Windows.MessageBox.Show("Waveform loading error - " + ex.Message);


                }
            }

        }

        /// <summary>
        /// Elapsed handler of m_AutoRecordingTimer. It runs on a timer thread, which is why
        /// StartAutoRecording marshals its UI changes through the dispatcher.
        /// </summary>
        private void AutoRecordingTime(object sender, System.Timers.ElapsedEventArgs e)
        {
            StartAutoRecording();
        }

        private void StartAutoRecording()
        {
            // Without a connection nothing happens. Because Stop comes after this check, the timer
            // keeps running in that case and fires again.
            if (IsConnected == false)
                return;

            // The timer is stopped first so it cannot start a second recording while this one
            // runs.
            m_AutoRecordingTimer.Stop();

            // The flags are reset before StartRecording. DataDownloadEnded needs m_IsErrorOcured
            // and m_IsCanExitPage both false before it sends the start command.
            m_IsCanExitPage = false;
            m_IsErrorOcured = false;
            m_IsUploadData = true;
            m_IsUploadDataOnly = false;
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                SetStatusVisibility(Visibility.Visible);
                SetButtonsIsReady(false);
            }));

            StartRecording();
        }

        /// <summary>
        /// Entry point for callers outside this control. Unlike the timer path, it neither checks
        /// IsConnected nor stops m_AutoRecordingTimer. The chart list and order are kept in
        /// m_ExternalChartDataList and m_ExternalChartsOrder, and null data leaves the current
        /// settings as they are.
        /// </summary>
        public void StartAutoRecording(RcordingDataContainer data, List<ChartData> chartDataList, ChartListPropertiesHandler.ChartsOrder chartsOrder)
        {
            m_ExternalChartDataList = chartDataList;
            m_ExternalChartsOrder = chartsOrder;
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                if (data != null)
                    SetRecordingData(data); ;
            }));
            m_IsCanExitPage = false;
            m_IsErrorOcured = false;
            m_IsUploadData = true;
            m_IsUploadDataOnly = false;
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                IsAutoRecording = true;
                SetStatusVisibility(Visibility.Visible);
                SetButtonsIsReady(false);
            }));

            StartRecording();
        }


        /// <summary>
        /// A running recording is stopped through the same handler as the Stop button. Otherwise
        /// only the EndProcess cleanup runs.
        /// </summary>
        public void StopAutoRecording()
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                IsAutoRecording = false;
            }));
            if (m_IsRecording == true)
                StopPressedEventEventHandler(this, new FenreRelServoForUserTools.FenreRelSimpleEventArgs());
            else
                EndProcess();
        }

        private void EndProcess()
        {
            // Ends a recording or an Apply in any state. It stops the timer, clears the Apply flag,
            // marks the page as exitable and, if exit was requested, closes the control.
            m_AutoRecordingTimer.Stop();
            // Setting the error flag makes DataDownloadEnded skip sending ARecStart if a download
            // completes after this point.
            m_IsErrorOcured = true;
            m_IsCanExitPage = true;
            // The control is re-enabled only while a current connection exists, so after
            // Disconnect it stays disabled.
            if (FenreRelCommunications.FenreRelConnHandlerList.Instance.GetConnection(FenreRelCommunications.FenreRelConnHandlerList.Instance.CurrentConnectionIndex) != null)
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    IsEnabled = true;
                }));
            }
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                ProcessEnded();
            }));
            // The wait timer is stopped and dropped, so a later Disconnect or EndProcess finds
            // null and skips this step.
            if (m_WaitForRecordingToEnd != null)
            {
                m_WaitForRecordingToEnd.Stop();
                m_WaitForRecordingToEnd = null;
            }
            // The recording and Apply flags are cleared only after ProcessEnded has run on the UI
            // thread.
            m_IsRecording = false;
            m_IsApplyChanges = false;
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
            }));
            if (m_IsExiting == true)
                Close();
        }

        /// <summary>
        /// Saves the chart list properties each time this event is raised.
        /// </summary>
        private void GetGraphData(object sender, FenreRelServoForUserTools.FenreRelSimpleEventArgs e)
        {
            ChartListPropertiesHandler.Save();
        }

        private void ChartPropertiesLoaded(object sender, FenreRelServoForUserTools.FenreRelSimpleEventArgs e)
        {
            try
            {
                // The order must be set before InitiateCharts builds the charts from it. Any
                // failure is logged and shown in a box, not rethrown.
                ChartListContainer.ChartsOrder = ChartListPropertiesHandler.SelectedChartsOrder;
                ChartListContainer.InitiateCharts();
            }
            catch (Exception ex)
            {
                ErrLog.WriteError(ex.Message);
                MessageBox.Show(ex.Message + "--\r\n", "Tips");
            }

            
        }
        public void ReLoadChart()
        {
            ChartListContainer.InitiateCharts();
        }

        public void LoadChart(string filePath)
        {
            ChartListPropertiesHandler.LoadChart(filePath);
        }

        /// <summary>
        /// The setter forwards the value to the chart container and the properties handler, then
        /// stores it. Only after that does it reload tab settings, so the settings key is built
        /// from the new name.
        /// </summary>
        public string GraphParent
        {
            get
            {
                return m_GraphParent;
            }
            set
            {
                ChartListContainer.GraphParent = value;
                ChartListPropertiesHandler.GraphParent = value;

                m_GraphParent = value;
                SetTabAcordingToSettings();
            }
        }

        public bool IsFreezAxes
        {
            set
            {
                ChartListContainer.IsFreezAxes = value;
            }
        }

        /// <summary>
        /// Resets connection, recording and exit state and clears both the trigger part and this
        /// control. Chart container work goes through that container's own dispatcher. The method
        /// ends with the timer stopped and Parameter.open emptied.
        /// </summary>
        public void Disconnect(bool isCommunicationError = false)
        {
            m_IsStat = false;
            m_IsConnected = false;
            m_IsInitialized = false;
            TriggerSetAllControlsToBlack();
            m_DataControlsUploader.Disconnect();
            TriggerClear();
            ChartListContainer.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                ChartListContainer.Disconnect(false);
            }));
            SetAllControlsToBlack();
            Clear();

            SetStatusVisibility(Visibility.Hidden);

            if (m_WaitForRecordingToEnd != null)
            {
                m_WaitForRecordingToEnd.Stop();
                m_WaitForRecordingToEnd = null;
            }
            m_IsRecording = false;
            IsConnected = false;
            m_IsCanExitPage = true;
            m_AutoRecordingTimer.Stop();

            // The control stays disabled until EndProcess, or the Apply completion, sets IsEnabled
            // back while a connection exists.
            this.IsEnabled = false;
            Parameter.open = "";
            tdStatus = false;
        }

        /// <summary>
        /// An empty or "Timeout" message ends the process silently, without a message box.
        /// </summary>
        private void ErrorEventHandler(object sender, FenreRelServoForUserTools.FenreRelSimpleEventArgs e)
        {
            if (e.Message == "" || e.Message == "Timeout")
            {
                EndProcess();
                return;
            }

            string displayText = e.Message;
            // Messages of the form "text///code" carry a controller error after the separator. The
            // part after it is turned into an error code, and its description is looked up.
            int separatorIndex = e.Message.IndexOf("///");

            if (separatorIndex >= 0)
            {
                string controllerErrorText = e.Message.Substring(separatorIndex + "///".Length);
                int nErrorCode = FenreRelControllerErrorInterpreter.Instance.GetErrorCodeFromErrorString(controllerErrorText);

                try
                {
                    // On success, the shown text is the controller text, a line break, then the
                    // whole message with the description appended. A FormatException from the
                    // lookup falls back to the controller text between line breaks.
                    displayText = displayText + FenreRelControllerErrorInterpreter.Instance.GetErrorDescriptionByCode(nErrorCode);
                }
                catch (FormatException)
                {
                    displayText = null;
                }

                if (displayText == null)
                {
                    displayText = "\r\n" + controllerErrorText + "\r\n";
                }
                else
                    displayText = (controllerErrorText + "\r\n" + displayText);
            }

            int pos = 0;
            // Only the text from the last carriage return onward is kept, so "abc\rdef" becomes
            // "\rdef". Text with no carriage return, or one only at index 0, is shown whole.
            pos = displayText.LastIndexOf("\r");
            if (pos > 0)
            {
                displayText = displayText.Remove(0, pos); //获取最后一个分隔符起到末尾的字符串
            }
            System.Windows.Forms.MessageBox.Show(displayText, "Tips");

            EndProcess();
        }

        /// <summary>
        /// The elapsed time since m_StartTime is logged under a fixed label with three decimals;
        /// for example, 12.3456 ms is stored as "12.346ms".
        /// </summary>
        private void DataDownloadEnded()
        {
            TimeSpan tempTimeUse = DateTime.Now - m_StartTime;
            m_TimeSummary.Add("Downloading recording parameters", tempTimeUse.TotalMilliseconds.ToString("F03") + "ms");

            // Recording starts only if no error or end has been signalled since the flags were
            // reset. m_StartTime is restarted so later timings count from the start command.
            if ((m_IsErrorOcured == false) && (m_IsCanExitPage == false))
            {
                FenreRelCommHandler connection = FenreRelCommunications.FenreRelConnHandlerList.Instance.GetConnection(FenreRelCommunications.FenreRelConnHandlerList.Instance.CurrentConnectionIndex);
                if (connection == null)
                    return;

                m_IsRecording = true;
                m_StartTime = DateTime.Now;
                FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, "ARecStart\r", connection, 2000d);
            }
        }

        /// <summary>
        /// Download completions arrive here by name. "General Data" hands on to the trigger
        /// download on the UI thread. "Trigger" either continues into DataDownloadEnded or, during
        /// Apply, only re-enables the control and clears the Apply flag. Other messages are
        /// ignored.
        /// </summary>
        private void DataDownloadEndedEventHandler(object sender, FenreRelServoForUserTools.FenreRelSimpleEventArgs e)
        {
            if (e.Message == "Trigger")
            {
                if (m_IsApplyChanges == false)
                {
                    DataDownloadEnded();
                }
                else
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    IsEnabled = true;

                }));
                    m_IsApplyChanges = false;
                }
            }
            else if (e.Message == "General Data")
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    TriggerDownloadDataToController();

                }));
            }
        }

        public int RecordingGapValue
        {
            get
            {
                return ControllerRecordingGap;
            }
        }

        public int RecordingLengthValue
        {
            get
            {
                return GetRecordingLength();
            }
        }
        /// <summary>
        /// The control stays disabled and m_IsApplyChanges stays set until the "Trigger" completion
        /// or EndProcess. That way an Apply downloads the settings without starting a recording.
        /// </summary>
        private void BTN_ApplyChanges_Click(object sender, RoutedEventArgs e)
        {
            IsEnabled = false;
            m_IsApplyChanges = true;
            DownloadDataToController();

        }

        /// <summary>
        /// Cancelling runs the full Disconnect, which clears controls and state and disables this
        /// control, before Connect is called.
        /// </summary>
        private void BTN_CancelChanges_Click(object sender, RoutedEventArgs e)
        {
            Disconnect(false);
            Connect();
        }

        /// <summary>
        /// Every out parameter gets a default first, so each early return leaves them all defined:
        /// no template, no template lines, null lists, horizontal order and an empty
        /// GraphAboutData.
        /// </summary>
        public void GetTemplatFileData(out bool isUseTemplate, out bool isShowTemplateLine, out List<ChartDataSource> dataSourceList, out List<ChartData> chartDataList, out ChartListPropertiesHandler.ChartsOrder chartsOrder, out GraphAboutData graphAboutData)
        {
            isUseTemplate = false;
            isShowTemplateLine = false;
            dataSourceList = null;
            chartDataList = null;
            chartsOrder = ChartListPropertiesHandler.ChartsOrder.Horizontal;
            graphAboutData = new GraphAboutData();

            // The choice made in TemplateGraphicFileHandler; a setting that was never made means
            // no template, and no lines of the template's own data.
            string templateFile;
            try
            {
                // A value that does not parse as a bool leaves isUseTemplate false. A missing tag
                // ends the method with no template.
                bool.TryParse(SettingsHandler.Instance.GetSettingsData("DataRecording_IsUseGraphFromFileChecked"), out isUseTemplate);
                templateFile = SettingsHandler.Instance.GetSettingsData("DataRecording_GraphicFile");
            }
            catch (FenreRelServoXmlHandler.FenreRelXmlHandler_TagNotFound_Exception)
            {
                isUseTemplate = false;
                return;
            }
            if (!isUseTemplate)
            {
                return;
            }
            try
            {
                // A missing tag here only leaves isShowTemplateLine false; the template is still
                // read.
                bool.TryParse(SettingsHandler.Instance.GetSettingsData("DataRecording_ShowAlsoDataFromFile"), out isShowTemplateLine);
            }
            catch (FenreRelServoXmlHandler.FenreRelXmlHandler_TagNotFound_Exception)
            {
            }

            FenreRelUploadedDataHeader uploadedDataHeader = new FenreRelUploadedDataHeader();
            GraphFileHandler graphFileHandler = new GraphFileHandler();
            // The file fills the lists, the order and the about data through ref. The uploaded
            // data header it also fills is not passed back to the caller.
            graphFileHandler.ReadFile(templateFile, ref uploadedDataHeader, ref chartDataList, ref dataSourceList, ref chartsOrder, ref graphAboutData);
        }

        /// <summary>
        /// Stops the auto-recording timer and saves settings. Any exception is swallowed so closing
        /// carries on.
        /// </summary>
        public void Close()
        {
            try
            {
                m_AutoRecordingTimer.Stop();
                SettingsHandler.Instance.Save();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each check runs synchronously on the dispatcher that owns the control it reads, and
        /// &amp; is used so every check runs. Exit is refused if the chart container or the trigger
        /// part refuses, or if either text box's foreground is RoyalBlue or Red.
        /// </summary>
        public bool IsCanExit
        {
            get
            {
                bool isCanExit = true;

                ChartListContainer.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    isCanExit = isCanExit & ChartListContainer.IsCanExit;
                }));
                TBOX_RecordingPeriod.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    bool temp = TBOX_RecordingPeriod.Foreground != Brushes.RoyalBlue && TBOX_RecordingPeriod.Foreground != Brushes.Red;//Brushes.RoyalBlue color is blue
                    isCanExit = isCanExit & temp;
                }));
                TBOX_RecordingGap.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    bool temp = TBOX_RecordingGap.Foreground != Brushes.RoyalBlue && TBOX_RecordingGap.Foreground != Brushes.Red;//Brushes.RoyalBlue color is blue
                    isCanExit = isCanExit & temp;
                }));
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    isCanExit = isCanExit & TriggerIsCanExit;
                }));

                return isCanExit;
            }
        }

        /// <summary>
        /// The general part is set on the calling thread and the trigger part on this control's
        /// dispatcher.
        /// </summary>
        public void SetRecordingData(RcordingDataContainer data)
        {
            SetRecordingDataGeneral(data);
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                TriggerSetRecordingData(data);
            }));
        }

        #region >>>>>示波器

        /// <summary>
        /// Hides the operation, recording period and trigger canvases; nothing in this method shows
        /// them again.
        /// </summary>
        public void ShowControl()
        {
            CanvasOperation.Visibility = Visibility.Hidden;
            CanvasRecordingPeriod.Visibility = Visibility.Hidden;
            CanvasTrigger.Visibility = Visibility.Hidden;
        }
        private void com_TriggerPosition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The trigger position text is the index times ten, so index 3 gives "30".
            int temp = com_TriggerPosition.SelectedIndex * 10;
            TBOX_TriggerPosition.Text = temp.ToString();
        }

        private void btn_ContinueRecording_Click(object sender, RoutedEventArgs e)
        {
            // singlePling clears this same box, so the continue path and the single-shot path
            // differ in this setting.
            CHECK_ContinueRecording.IsChecked = true;
            Oscilloscope();
            return;
        }
        /// <summary>
        /// Index 10 has no case, so selecting it leaves the texts unchanged.
        /// </summary>
        private void com_RecordingPeriod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // Each index writes the period in seconds to TBOX_RecordingPeriod and the same value
            // with "[sec]" to TBOX_tt. Indexes 11 to 14 hold 30, 15, 8 and 20, not an ascending
            // continuation, so index 14 gives 20 seconds.
            switch (com_RecordingPeriod.SelectedIndex)
            {
                case 0:
                    TBOX_RecordingPeriod.Text = "0.01";
                    TBOX_tt.Text = "0.01[sec]";
                    break;//0.01
                case 1:
                    TBOX_RecordingPeriod.Text = "0.1";
                    TBOX_tt.Text = "0.1[sec]";
                    break;//0.1
                case 2:
                    TBOX_RecordingPeriod.Text = "0.2";
                    TBOX_tt.Text = "0.2[sec]";
                    break;//0.2
                case 3:
                    TBOX_RecordingPeriod.Text = "0.5";
                    TBOX_tt.Text = "0.5[sec]";
                    break;//0.5
                case 4:
                    TBOX_RecordingPeriod.Text = "1";
                    TBOX_tt.Text = "1[sec]";
                    break;//1
                case 5:
                    TBOX_RecordingPeriod.Text = "2";
                    TBOX_tt.Text = "2[sec]";
                    break;//2
                case 6:
                    TBOX_RecordingPeriod.Text = "5";
                    TBOX_tt.Text = "5[sec]";
                    break;//5
                case 7:
                    TBOX_RecordingPeriod.Text = "10";
                    TBOX_tt.Text = "10[sec]";
                    break;//10
                case 8:
                    TBOX_RecordingPeriod.Text = "120";
                    TBOX_tt.Text = "120[sec]";
                    break;
                case 9:
                    TBOX_RecordingPeriod.Text = "125";
                    TBOX_tt.Text = "125[sec]";//显示单位秒
                    break;
                case 14:
                    TBOX_RecordingPeriod.Text = "20";
                    TBOX_tt.Text = "20[sec]";
                    break;
                case 11:
                    TBOX_RecordingPeriod.Text = "30";
                    TBOX_tt.Text = "30[sec]";
                    break;
                case 12:
                    TBOX_RecordingPeriod.Text = "15";
                    TBOX_tt.Text = "15[sec]";
                    break;
                case 13:
                    TBOX_RecordingPeriod.Text = "8";
                    TBOX_tt.Text = "8[sec]";
                    break;
            }
        }

        public void OsiSize()
        {
        }
        #endregion

        /// <summary>
        /// Accepts only ASCII digits (48 to 57) and the dot (46), so "0.5" passes while "-1", "1e3"
        /// and "" fail. Characters outside ASCII become '?' under ASCIIEncoding and so fail as
        /// well.
        /// </summary>
        public bool isnumeric(string str)
        {
            if (str == null || str.Length == 0)
                return false;

            ASCIIEncoding ascii = new ASCIIEncoding();
            byte[] bytestr = ascii.GetBytes(str);
            foreach (byte c in bytestr)
            {
                if (c == 46)
                { continue; }
                if (c < 48 || c > 57)
                {
                    return false;
                }
            }
            return true;
        }
        #region >>>>>示波器选项
        /// <summary>
        /// Rebuilds com_Single from one of seven lists, in this order: position, speed, current,
        /// voltage, controlSystem, digitInput and arrayParameter. An index outside 0 to 6 leaves
        /// the old items in place.
        /// </summary>
        private void com_sort_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int sortSelectedIndex = com_sort.SelectedIndex;
            switch (sortSelectedIndex)
            {
                case 0:
                    this.com_Single.Items.Clear();
                    foreach (string s in position)
                    {
                        this.com_Single.Items.Add(s);
                    }
                    break;
                case 1:
                    this.com_Single.Items.Clear();
                    foreach (string s in speed)
                    {
                        this.com_Single.Items.Add(s);
                    }
                    break;
                case 2:
                    this.com_Single.Items.Clear();
                    foreach (string s in current)
                    {
                        this.com_Single.Items.Add(s);
                    }
                    break;
                case 3:
                    this.com_Single.Items.Clear();
                    foreach (string s in voltage)
                    {
                        this.com_Single.Items.Add(s);
                    }
                    break;
                case 4:
                    this.com_Single.Items.Clear();
                    foreach (string s in controlSystem)
                    {
                        this.com_Single.Items.Add(s);
                    }
                    break;
                case 5:
                    this.com_Single.Items.Clear();
                    foreach (string s in digitInput)
                    {
                        this.com_Single.Items.Add(s);
                    }
                    break;
                case 6:
                    this.com_Single.Items.Clear();
                    foreach (string s in arrayParameter)
                    {
                        this.com_Single.Items.Add(s);
                    }
                    break;

            }
            // While m_bcom_SingleFlage is true, the cleared list keeps no selection, so
            // com_Single_SelectionChanged returns at its null check. Labelcom_sortDown_MouseDown
            // clears the flag.
            if (m_bcom_SingleFlage == false)
            {
                this.com_Single.SelectedIndex = 0;
            }
            // Only the arrayParameter list shows the array value box, and
            // Parameter.isArrayParameter follows that choice.
            if (com_sort.SelectedIndex == 6)
            {
                lbav.Visibility = Visibility.Visible;
                TBOX_ArrayValue.Visibility = Visibility.Visible;
                Parameter.isArrayParameter = true;
            }
            else
            {
                lbav.Visibility = Visibility.Hidden;
                TBOX_ArrayValue.Visibility = Visibility.Hidden;
                Parameter.isArrayParameter = false;

            }
        }

        public void Hidn()
        {
            TBOX_tt_Copy.Visibility = Visibility.Hidden;
        }

        private void com_Single_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            string selectStr = null;
            if (com_Single.SelectedValue == null)
            {
                return;
            }
            // Items defined in XAML may be ComboBoxItem objects whose ToString adds this type
            // prefix. Stripping it lets both those items and plain strings be looked up by their
            // text.
            selectStr = this.com_Single.SelectedValue.ToString().Replace("System.Windows.Controls.ComboBoxItem: ", "");
            // The category is reset to "All" before the lookup, so it changes even for a name with
            // no entry in m_dicCH_ENParameters.
            CBOX_SelectMessagesCategory.Text = "All";
            if (!m_dicCH_ENParameters.Keys.Contains<string>(selectStr))
            {
                return;
            }
            // The mapped name selects the message, and three names also set the index. "Vel" uses
            // 1, "AInPort" uses the item's position in com_Single (the third item gives "2"), and
            // "DebugData" uses the array value text.
            CBOX_SelectMessages.Text = m_dicCH_ENParameters[selectStr];

            if (m_dicCH_ENParameters[selectStr] == "Vel")
            {
                TBOX_SelectIndex.Text = "1";
            }
            if (m_dicCH_ENParameters[selectStr] == "AInPort")
            {
                TBOX_SelectIndex.Text = this.com_Single.SelectedIndex.ToString();
            }
            if (m_dicCH_ENParameters[selectStr] == "DebugData")
            {
                TBOX_SelectIndex.Text = TBOX_ArrayValue.Text;
            }
        }

        private void com_RecordingGapCanWrite_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each index writes a fixed gap text. Indexes 12 and 13 give 3 and 4, after 1000 at
            // index 11.
            switch (com_RecordingGapCanWrite.SelectedIndex)
            {
                case 0:
                    TBOX_RecordingGap.Text = "0.05";
                    break;//0.05
                case 1:
                    TBOX_RecordingGap.Text = "0.1";
                    break;//0.1
                case 2:
                    TBOX_RecordingGap.Text = "0.2";
                    break;//0.2
                case 3:
                    TBOX_RecordingGap.Text = "0.5";
                    break;//0.5
                case 4:
                    TBOX_RecordingGap.Text = "1";
                    break;//1
                case 5:
                    TBOX_RecordingGap.Text = "2";
                    break;//2
                case 6:
                    TBOX_RecordingGap.Text = "5";
                    break;//5
                case 7:
                    TBOX_RecordingGap.Text = "10";
                    break;//10
                case 8:
                    TBOX_RecordingGap.Text = "20";
                    break;
                case 9:
                    TBOX_RecordingGap.Text = "50";
                    break;
                case 10:
                    TBOX_RecordingGap.Text = "100";
                    break;
                case 11:
                    TBOX_RecordingGap.Text = "1000";
                    break;
                case 12:
                    TBOX_RecordingGap.Text = "3";
                    break;
                case 13:
                    TBOX_RecordingGap.Text = "4";
                    break;
            }

            // Unless Parameter.autoSetOK is true, the period is derived from the gap instead of
            // chosen. pNameNum() is called before Parameter.pNameNum is read. The factor is 8000
            // divided by pNameNum, with 2666 for three, and any other count gives 0.
            if (Parameter.autoSetOK == false)
            {
                ChartListContainer.instance.pNameNum();
                // Index 10 has no case in com_RecordingPeriod_SelectionChanged, so moving there
                // leaves the texts written below in place.
                com_RecordingPeriod.SelectedIndex = 10;
                if (Parameter.pNameNum == 1)
                {
                    // For example, gap "2" with pNameNum 2 gives 2 * 4000 / 1000 = 8, shown as
                    // "8[sec]". When the text changes, RecordingPeriodcomboboxTextBox_TextChanged
                    // stores 8 in Parameter.osciTimes and in TBOX_RecordingPeriod.
                    RecordingPeriodcomboboxTextBox.Text = (Convert.ToDouble(TBOX_RecordingGap.Text) * 8000 / 1000).ToString() +
                                                      "[sec]";
                    TBOX_tt.Text = (Convert.ToDouble(TBOX_RecordingGap.Text) * 8000 / 1000).ToString() + "[sec]";
                }
                else if (Parameter.pNameNum == 2)
                {
                    RecordingPeriodcomboboxTextBox.Text = (Convert.ToDouble(TBOX_RecordingGap.Text) * 4000 / 1000).ToString() +
                                                      "[sec]";
                    TBOX_tt.Text = (Convert.ToDouble(TBOX_RecordingGap.Text) * 4000 / 1000).ToString() + "[sec]";
                }
                else if (Parameter.pNameNum == 3)
                {
                    RecordingPeriodcomboboxTextBox.Text = (Convert.ToDouble(TBOX_RecordingGap.Text) * 2666 / 1000).ToString() +
                                                      "[sec]";
                    TBOX_tt.Text = (Convert.ToDouble(TBOX_RecordingGap.Text) * 2666 / 1000).ToString() + "[sec]";
                }
                else if (Parameter.pNameNum == 4)
                {
                    RecordingPeriodcomboboxTextBox.Text = (Convert.ToDouble(TBOX_RecordingGap.Text) * 2000 / 1000).ToString() +
                                                      "[sec]";
                    TBOX_tt.Text = (Convert.ToDouble(TBOX_RecordingGap.Text) * 2000 / 1000).ToString() + "[sec]";
                }
                else
                {
                    // With pNameNum outside 1 to 4 the period becomes 0. The text handler accepts
                    // that as numeric and stores 0 in Parameter.osciTimes.
                    RecordingPeriodcomboboxTextBox.Text = "0" + "[sec]";
                    TBOX_tt.Text = "0[sec]";
                }
            }
        }
        /// <summary>
        /// The text is checked without its "[sec]" suffix. Anything isnumeric rejects only shows a
        /// message and changes nothing.
        /// </summary>
        private void RecordingPeriodcomboboxTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!isnumeric(RecordingPeriodcomboboxTextBox.Text.Replace("[sec]", "")))
            {
                if (!Parameter.comboboxStyle)
                {
                    MessageBox.Show("请输入正确的采样周期值");
                }
                else
                {
                    MessageBox.Show("Enter the correct sampling period value");
                }
            }
            else
            {
                // Values are taken over only while autoSetOK is false, the same condition under
                // which the gap handler writes this box.
                if (Parameter.autoSetOK == false)
                {
                    Parameter.osciTimes = Convert.ToDouble(RecordingPeriodcomboboxTextBox.Text.Replace("[sec]", ""));
                    TBOX_RecordingPeriod.Text = RecordingPeriodcomboboxTextBox.Text.Replace("[sec]", "");
                }
            }
        }
        /// <summary>
        /// Clears the flag so the next com_sort change selects its first item again, then hides the
        /// label.
        /// </summary>
        private void Labelcom_sortDown_MouseDown(object sender, MouseButtonEventArgs e)
        {
            m_bcom_SingleFlage = false;
            Labelcom_sortDown.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Order matters here. com_sort is set before com_Single because changing com_sort refills
        /// com_Single: index 3 loads the voltage list and index 1 picks its second entry. The gap
        /// is set after the period, and with Parameter.autoSetOK false the gap handler moves the
        /// period to index 10 and derives it from the gap. Handlers fire only for indexes that
        /// actually change.
        /// </summary>
        public void InitialComboBox()
        {
            com_RecordingPeriod.SelectedIndex = 4;
            com_RecordingGapCanWrite.SelectedIndex = 5;
            com_sort.SelectedIndex = 3;
            com_Single.SelectedIndex = 1;
            CBOX_TriggerType.SelectedIndex = 3;
            com_TriggerPosition.SelectedIndex = 0;
            TBOX_TriggerValue.Text = "0";
        }
        /// <summary>
        /// Same steps as InitialComboBox, with period index 7 (10 s) and gap index 6 (5).
        /// </summary>
        public void InitialComboBoxForForceZero()
        {
            com_RecordingPeriod.SelectedIndex = 7;
            com_RecordingGapCanWrite.SelectedIndex = 6;
            com_sort.SelectedIndex = 3;
            com_Single.SelectedIndex = 1;
            CBOX_TriggerType.SelectedIndex = 3;
            com_TriggerPosition.SelectedIndex = 0;
            TBOX_TriggerValue.Text = "0";
        }
        /// <summary>
        /// Period index 6 (5 s) and gap index 6 (5); the rest is as in InitialComboBox.
        /// </summary>
        public void InitialComboBoxForRunMode()
        {
            com_RecordingPeriod.SelectedIndex = 6;
            com_RecordingGapCanWrite.SelectedIndex = 6;
            com_sort.SelectedIndex = 3;
            com_Single.SelectedIndex = 1;
            CBOX_TriggerType.SelectedIndex = 3;
            com_TriggerPosition.SelectedIndex = 0;
            TBOX_TriggerValue.Text = "0";
        }
        /// <summary>
        /// Runs on the UI thread through the dispatcher. With no parameter in the chart list, it
        /// only asks for one and returns. Otherwise a trigger mask of "0" becomes "-1", continuous
        /// recording is unchecked, the run flags are set, the progress bar is reset and the start
        /// handler is raised.
        /// </summary>
        public void singlePling()
        {
            Dispatcher.Invoke(new Action(() =>
                {
                    if (ChartListContainer.CBOX_ParametersList.Items.Count < 1)
                    {
                        if (!Parameter.comboboxStyle)
                        {
                            System.Windows.Forms.MessageBox.Show("选择需要观测的参数", "提示");
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Select the parameters to be observed", "Tips");
                        }
                        return;
                    }
                    if (TBOX_TriggerMask.Text == "0")
                    {
                        TBOX_TriggerMask.Text = "-1";
                    }
                    Parameter.Instance.m_IsStatusRun = false;
                    Parameter.Instance.m_IsStatusRunLock = true;
                    CHECK_ContinueRecording.IsChecked = false;
                    SetStatusVisibility(Visibility.Visible);
                    SetButtonsIsReady(false);
                    // Invoke returns only after the delegate has run, so the bar is already zero
                    // when the start handler is raised.
                    Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        progressBar.Value = 0;
                    }));
                    StartRecordingAndShowGraphPressedEventHandler(this, new FenreRelServoForUserTools.FenreRelSimpleEventArgs());
                }), null);
        }
        #endregion
        #region >>>>>oscilloscopeAutoSettingMode1

        /// <summary>
        /// Reapplies the preset selections for milliSecond milliseconds of Environment.TickCount
        /// time, calling DoEvents between passes to process pending window messages. A value of
        /// zero or less skips the loop. The method must run on the thread that owns the controls
        /// and blocks it apart from that message processing. After the first pass, handlers fire
        /// again only for values something else has changed. Period and gap are index 6 (5 s and
        /// 5), as in InitialComboBoxForRunMode.
        /// </summary>
        public void oscilloscopeAutoSettingMode1(int milliSecond)
        {
            int t = Environment.TickCount;
            while (Math.Abs(Environment.TickCount - t) < milliSecond)
            {
                com_RecordingPeriod.SelectedIndex = 6;
                com_RecordingGapCanWrite.SelectedIndex = 6;
                com_sort.SelectedIndex = 3;
                com_Single.SelectedIndex = 1;
                CBOX_TriggerType.SelectedIndex = 3;
                com_TriggerPosition.SelectedIndex = 0;
                TBOX_TriggerValue.Text = "0";
                System.Windows.Forms.Application.DoEvents();
            }
        }
        #endregion
        #region >>>>>oscilloscopeAutoSettingMode2

        /// <summary>
        /// Same selections and timing as mode 1.
        /// </summary>
        public void oscilloscopeAutoSettingMode2(int milliSecond)
        {
            int t = Environment.TickCount;
            while (Math.Abs(Environment.TickCount - t) < milliSecond)
            {
                com_RecordingPeriod.SelectedIndex = 6;
                com_RecordingGapCanWrite.SelectedIndex = 6;
                com_sort.SelectedIndex = 3;
                com_Single.SelectedIndex = 1;
                CBOX_TriggerType.SelectedIndex = 3;
                com_TriggerPosition.SelectedIndex = 0;
                TBOX_TriggerValue.Text = "0";
                System.Windows.Forms.Application.DoEvents();
            }
        }

        #endregion
        #region >>>>>oscilloscopeAutoSettingMode3

        /// <summary>
        /// Same loop with period index 8 (120 s) and gap index 9 (50). With autoSetOK false, the
        /// gap handler replaces the period with one derived from 50.
        /// </summary>
        public void oscilloscopeAutoSettingMode3(int milliSecond)
        {
            int t = Environment.TickCount;
            while (Math.Abs(Environment.TickCount - t) < milliSecond)
            {
                com_RecordingPeriod.SelectedIndex = 8;//120
                com_RecordingGapCanWrite.SelectedIndex = 9;//50
                com_sort.SelectedIndex = 3;
                com_Single.SelectedIndex = 1;
                CBOX_TriggerType.SelectedIndex = 3;
                com_TriggerPosition.SelectedIndex = 0;
                TBOX_TriggerValue.Text = "0";
                System.Windows.Forms.Application.DoEvents();
            }
        }

        #endregion
        #region >>>>>oscilloscopeAutoSettingMode4

        /// <summary>
        /// Period index 9 (125 s) and gap index 8 (20); otherwise the same as mode 3.
        /// </summary>
        public void oscilloscopeAutoSettingMode4(int milliSecond)
        {
            int t = Environment.TickCount;
            while (Math.Abs(Environment.TickCount - t) < milliSecond)
            {
                com_RecordingPeriod.SelectedIndex = 9;//125
                com_RecordingGapCanWrite.SelectedIndex = 8;//20
                com_sort.SelectedIndex = 3;
                com_Single.SelectedIndex = 1;
                CBOX_TriggerType.SelectedIndex = 3;
                com_TriggerPosition.SelectedIndex = 0;
                TBOX_TriggerValue.Text = "0";
                System.Windows.Forms.Application.DoEvents();
            }
        }

        #endregion
        #region >>>>>oscilloscopeAutoSettingMode5

        /// <summary>
        /// Same selections and timing as modes 1 and 2.
        /// </summary>
        public void oscilloscopeAutoSettingMode5(int milliSecond)
        {
            int t = Environment.TickCount;
            while (Math.Abs(Environment.TickCount - t) < milliSecond)
            {
                com_RecordingPeriod.SelectedIndex = 6;
                com_RecordingGapCanWrite.SelectedIndex = 6;
                com_sort.SelectedIndex = 3;
                com_Single.SelectedIndex = 1;
                CBOX_TriggerType.SelectedIndex = 3;
                com_TriggerPosition.SelectedIndex = 0;
                TBOX_TriggerValue.Text = "0";
                System.Windows.Forms.Application.DoEvents();
            }
        }
        #endregion

    }
}
