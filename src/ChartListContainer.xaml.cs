/*
 * Hosts the oscilloscope's parameter list and its charts. The list control CBOX_ParametersList
 * holds up to MaxNumberOfVectorsForRecording ParameterData items, and four labels show their
 * names. The list is read from or written to the servo controller as ARecParam[n] commands through
 * the shared communicator, and replies come back through FenreRelCommunicatorEvent. A reply goes
 * to the upload path or to the one-command-at-a-time download path according to whether the sent
 * text held '='. The list's foreground colour tracks its state (RoyalBlue after a local edit, Red
 * after a controller error, Black once in step), and IsCanExit reads it. Connect also arms
 * one-shot timers that empty the list and then refill it from preset selections chosen by static
 * Parameter flags, starts a polling thread that restores or blanks the labels, and mouse, zoom and
 * link events are relayed between the chart container and four multi-axis panes laid out by func
 * and thc_trans.
 */
namespace OscilloscopeLibrary
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using ZedGraph;
    using FenreRelCommunications;
    using FenreRelServoForUserTools;
    using System.Windows.Media;
    using System.Linq;
    using System.Text.RegularExpressions;
    using MessageBox = System.Windows.Forms.MessageBox;
    using Brushes = System.Windows.Media.Brushes;
    using Label = System.Windows.Controls.Label;
    using System.Timers;
    using System.Threading;

    #endregion

    /// <summary>
    /// Interaction logic for ChartListContainer.xaml
    /// </summary>
    public partial class ChartListContainer : UserControl
    {
        #region Constructor

        /// <summary>
        /// Registers with the shared communicator; the returned id tags every message this control
        /// sends so replies are routed back to FenreRelCommunicatorEvent.
        /// </summary>
        public ChartListContainer()
        {
            // Must run before the lines below: it creates the named labels and charts that are put
            // into lists and subscribed to here, and before it those fields are null.
            this.InitializeComponent();
            m_PreviouseChartZoomRect = null;

            FenreRelCommunications.FenreRelCommunication.Instance.Register(FenreRelCommunicatorEvent, out m_CommunicatorId);
            // Starts disconnected so that the first Connect call runs
            // DATAREC_ParameterSelection.Init.
            m_IsConnected = false;
            // The order here fixes the mapping used by ParametersList: item i of
            // CBOX_ParametersList is shown in m_listLabelParameter[i], so only four items can get
            // a label.
            m_listLabelParameter.Add(lab_ParametersList1);
            m_listLabelParameter.Add(lab_ParametersList2);
            m_listLabelParameter.Add(lab_ParametersList3);
            m_listLabelParameter.Add(lab_ParametersList4);
            // The four panes share the X link: each pane's link events are passed on to the other
            // panes. The panes' chart titles are alike, so the sending pane is named by reference.
            ChartMutiAisel1.ZedGraphMouseMoveEvent += (chartName, xAxisTitle, e) => ToLinkedPanes_MouseMoveEvent(ChartMutiAisel1, xAxisTitle, e);
            ChartMutiAisel1.ZedGraphMouseDownEvent += (chartName, xAxisTitle, e) => ToLinkedPanes_MouseDownEvent(ChartMutiAisel1, xAxisTitle, e);
            ChartMutiAisel1.ZedGraphMouseUpEvent += (chartName, xAxisTitle, e) => ToLinkedPanes_MouseUpEvent(ChartMutiAisel1, xAxisTitle, e);
            ChartMutiAisel1.SetConnectedXEvent += (chartName, xAxisTitle, e) => ToLinkedPanes_SetConnectedXEvent(ChartMutiAisel1, xAxisTitle, e);
            ChartMutiAisel1.ZoomEventForConnectedX += (chartName, xAxisTitle, zoomRect) => ToLinkedPanes_ZoomEventForConnectedX(ChartMutiAisel1, xAxisTitle, zoomRect);
            ChartMutiAisel2.ZedGraphMouseMoveEvent += (chartName, xAxisTitle, e) => ToLinkedPanes_MouseMoveEvent(ChartMutiAisel2, xAxisTitle, e);
            ChartMutiAisel2.ZedGraphMouseDownEvent += (chartName, xAxisTitle, e) => ToLinkedPanes_MouseDownEvent(ChartMutiAisel2, xAxisTitle, e);
            ChartMutiAisel2.ZedGraphMouseUpEvent += (chartName, xAxisTitle, e) => ToLinkedPanes_MouseUpEvent(ChartMutiAisel2, xAxisTitle, e);
            ChartMutiAisel2.SetConnectedXEvent += (chartName, xAxisTitle, e) => ToLinkedPanes_SetConnectedXEvent(ChartMutiAisel2, xAxisTitle, e);
            ChartMutiAisel2.ZoomEventForConnectedX += (chartName, xAxisTitle, zoomRect) => ToLinkedPanes_ZoomEventForConnectedX(ChartMutiAisel2, xAxisTitle, zoomRect);
            ChartMutiAisel3.ZedGraphMouseMoveEvent += (chartName, xAxisTitle, e) => ToLinkedPanes_MouseMoveEvent(ChartMutiAisel3, xAxisTitle, e);
            ChartMutiAisel3.ZedGraphMouseDownEvent += (chartName, xAxisTitle, e) => ToLinkedPanes_MouseDownEvent(ChartMutiAisel3, xAxisTitle, e);
            ChartMutiAisel3.ZedGraphMouseUpEvent += (chartName, xAxisTitle, e) => ToLinkedPanes_MouseUpEvent(ChartMutiAisel3, xAxisTitle, e);
            ChartMutiAisel3.SetConnectedXEvent += (chartName, xAxisTitle, e) => ToLinkedPanes_SetConnectedXEvent(ChartMutiAisel3, xAxisTitle, e);
            ChartMutiAisel3.ZoomEventForConnectedX += (chartName, xAxisTitle, zoomRect) => ToLinkedPanes_ZoomEventForConnectedX(ChartMutiAisel3, xAxisTitle, zoomRect);
            ChartMutiAisel4.ZedGraphMouseMoveEvent += (chartName, xAxisTitle, e) => ToLinkedPanes_MouseMoveEvent(ChartMutiAisel4, xAxisTitle, e);
            ChartMutiAisel4.ZedGraphMouseDownEvent += (chartName, xAxisTitle, e) => ToLinkedPanes_MouseDownEvent(ChartMutiAisel4, xAxisTitle, e);
            ChartMutiAisel4.ZedGraphMouseUpEvent += (chartName, xAxisTitle, e) => ToLinkedPanes_MouseUpEvent(ChartMutiAisel4, xAxisTitle, e);
            ChartMutiAisel4.SetConnectedXEvent += (chartName, xAxisTitle, e) => ToLinkedPanes_SetConnectedXEvent(ChartMutiAisel4, xAxisTitle, e);
            ChartMutiAisel4.ZoomEventForConnectedX += (chartName, xAxisTitle, zoomRect) => ToLinkedPanes_ZoomEventForConnectedX(ChartMutiAisel4, xAxisTitle, zoomRect);
            // Publishes the most recently constructed control through the static field;
            // constructing a second instance replaces the first in it.
            instance = this;
        }

        #endregion
        #region Events

        /// <summary>
        /// The event for Parameter data properties for the graph
        /// </summary>
        public event ChartDataEvent GoToChartContainerPropertyEvent;

        /// <summary>
        /// The event for Current Marker data between 2 markers
        /// </summary>
        public event MarkersDeltaChangedEvent CurrentMarkerDataEvent;

        /// <summary>
        /// Raised with FenreRelSimpleEventArgs carrying a prompt when a download has no parameters,
        /// "Timeout" when the communicator reports a timeout, or the sent command and the
        /// controller reply joined by "///" when the reply contains ERR.
        /// </summary>
        public event SimpleEvent ErrorEvent;
        /// <summary>
        /// Raised with the text "General Data" once every ARecParam command of a download has had a
        /// reply without ERR.
        /// </summary>
        public event SimpleEvent DataDownloadEndedEvent;

        /// <summary>
        /// Raised with no arguments by add() and BTN_Add_Click after their checks pass but before
        /// the new item is put into the list, so handlers still see the old item count.
        /// </summary>
        public event SimpleEventParameters SimpleEventParametersHandle;

        #endregion


        #region public methods

        /// <summary>
        /// Fills the list from the controller and arms the preset timers. The selection control is
        /// initialised only on the first call after construction or Disconnect, while the upload is
        /// started on every call.
        /// </summary>
        public void Connect()
        {
            if (m_IsConnected == false)
            {
                m_IsConnected = true;
                DATAREC_ParameterSelection.Init();
            }
            // The upload replies arrive asynchronously through FenreRelCommunicatorEvent, so the
            // list may still be filling while the timers below are being armed.
            UploadData();
            // Each flag-guarded block from here increments the shared Parameter.gLockNum and arms
            // its timers only when that increment takes it to 1. So within one call at most one
            // guarded block arms timers, and none does if gLockNum was already 1 or more before
            // the call.
            if (Parameter.OscilloscopeStatus[0] == true)
            {
                Parameter.gLockNum++;
                if (Parameter.gLockNum == 1)
                {
                    // A pair of one-shot timers: AutoReset false makes each fire once on a
                    // thread-pool thread. The 5000 ms timer runs WaitCommand_1003, which empties
                    // the list, and the 7000 ms timer runs the fill handler, so the clear is
                    // scheduled two seconds ahead of the refill.
                    System.Timers.Timer CmdTimer = new System.Timers.Timer();
                    CmdTimer.Interval = 5000;
                    CmdTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                    CmdTimer.AutoReset = false;
                    CmdTimer.Enabled = true;
                    CmdTimer.Start();

                    System.Timers.Timer CmdTimer2 = new System.Timers.Timer();
                    CmdTimer2.Interval = 7000;
                    CmdTimer2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1004);
                    CmdTimer2.AutoReset = false;
                    CmdTimer2.Enabled = true;
                    CmdTimer2.Start();
                } 
            }
            // Same pair and intervals as the block above, chosen by a different static flag.
            if (Parameter.PCBAFZero[2] == true)
            {
                Parameter.gLockNum++;
                if (Parameter.gLockNum == 1)
                {
                    System.Timers.Timer CmdTimer = new System.Timers.Timer();
                    CmdTimer.Interval = 5000;
                    CmdTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                    CmdTimer.AutoReset = false;
                    CmdTimer.Enabled = true;
                    CmdTimer.Start();

                    System.Timers.Timer CmdTimer2 = new System.Timers.Timer();
                    CmdTimer2.Interval = 7000;
                    CmdTimer2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1004);
                    CmdTimer2.AutoReset = false;
                    CmdTimer2.Enabled = true;
                    CmdTimer2.Start();
                } 
            }
            // Same pattern with a 3000/5000 ms pair; the refill is WaitCommand_10010.
            if (Parameter.Fixpage_speed == true)
            {
                Parameter.gLockNum++;
                if (Parameter.gLockNum == 1)
                {
                    System.Timers.Timer CmdTimer = new System.Timers.Timer();
                    CmdTimer.Interval = 3000;
                    CmdTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                    CmdTimer.AutoReset = false;
                    CmdTimer.Enabled = true;
                    CmdTimer.Start();

                    System.Timers.Timer CmdTimer2 = new System.Timers.Timer();
                    CmdTimer2.Interval = 5000;
                    CmdTimer2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_10010);
                    CmdTimer2.AutoReset = false;
                    CmdTimer2.Enabled = true;
                    CmdTimer2.Start();
                }
            }
            // 3000/5000 ms pair with WaitCommand_1 as the refill.
            if (Parameter.noloadTesting == true)
            {
                Parameter.gLockNum++;
                if (Parameter.gLockNum == 1)
                {
                    System.Timers.Timer CmdTimer = new System.Timers.Timer();
                    CmdTimer.Interval = 3000;
                    CmdTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                    CmdTimer.AutoReset = false;
                    CmdTimer.Enabled = true;
                    CmdTimer.Start();

                    System.Timers.Timer CmdTimer2 = new System.Timers.Timer();
                    CmdTimer2.Interval = 5000;
                    CmdTimer2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1);
                    CmdTimer2.AutoReset = false;
                    CmdTimer2.Enabled = true;
                    CmdTimer2.Start();
                }
            }
            // 3000/5000 ms pair with WaitCommand_1005 as the refill.
            if (Parameter.IsServiceTest == true)
            {
                Parameter.gLockNum++;
                if (Parameter.gLockNum == 1)
                {
                    System.Timers.Timer CmdTimer = new System.Timers.Timer();
                    CmdTimer.Interval = 3000;
                    CmdTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                    CmdTimer.AutoReset = false;
                    CmdTimer.Enabled = true;
                    CmdTimer.Start();

                    System.Timers.Timer CmdTimer2 = new System.Timers.Timer();
                    CmdTimer2.Interval = 5000;
                    CmdTimer2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1005);
                    CmdTimer2.AutoReset = false;
                    CmdTimer2.Enabled = true;
                    CmdTimer2.Start();
                } 
            }
            // Either of these two status flags selects the WaitCommand_1005 refill.
            if (Parameter.OscilloscopeStatus[1] == true || Parameter.OscilloscopeStatus[2] == true)
            {
                Parameter.gLockNum++;
                if (Parameter.gLockNum == 1)
                {
                    System.Timers.Timer CmdTimer = new System.Timers.Timer();
                    CmdTimer.Interval = 3000;
                    CmdTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                    CmdTimer.AutoReset = false;
                    CmdTimer.Enabled = true;
                    CmdTimer.Start();

                    System.Timers.Timer CmdTimer2 = new System.Timers.Timer();
                    CmdTimer2.Interval = 5000;
                    CmdTimer2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1005);
                    CmdTimer2.AutoReset = false;
                    CmdTimer2.Enabled = true;
                    CmdTimer2.Start();
                }
            }
            // Either flag selects WaitCommand_10050, which adds two parameters rather than one.
            if (Parameter.OscilloscopeStatus[3] == true || Parameter.OscilloscopeStatus[4] == true)
            {
                Parameter.gLockNum++;
                if (Parameter.gLockNum == 1)
                {
                    System.Timers.Timer CmdTimer = new System.Timers.Timer();
                    CmdTimer.Interval = 3000;
                    CmdTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                    CmdTimer.AutoReset = false;
                    CmdTimer.Enabled = true;
                    CmdTimer.Start();

                    System.Timers.Timer CmdTimer2 = new System.Timers.Timer();
                    CmdTimer2.Interval = 5000;
                    CmdTimer2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_10050);
                    CmdTimer2.AutoReset = false;
                    CmdTimer2.Enabled = true;
                    CmdTimer2.Start();
                } 
            }
            // The refill is WaitCommand_1006; the next block uses the same handler for two other
            // flags.
            if (Parameter.autoOsciStatus == true)
            {
                Parameter.gLockNum++;
                if (Parameter.gLockNum == 1)
                {
                    System.Timers.Timer CmdTimer = new System.Timers.Timer();
                    CmdTimer.Interval = 3000;
                    CmdTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                    CmdTimer.AutoReset = false;
                    CmdTimer.Enabled = true;
                    CmdTimer.Start();

                    System.Timers.Timer CmdTimer2 = new System.Timers.Timer();
                    CmdTimer2.Interval = 5000;
                    CmdTimer2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1006);
                    CmdTimer2.AutoReset = false;
                    CmdTimer2.Enabled = true;
                    CmdTimer2.Start();
                } 
            }
            if (Parameter.autoSetFun[0] == true || Parameter.autoSetFun[3] == true)
            {
                Parameter.gLockNum++;
                if (Parameter.gLockNum == 1)
                {
                    System.Timers.Timer CmdTimer = new System.Timers.Timer();
                    CmdTimer.Interval = 3000;
                    CmdTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                    CmdTimer.AutoReset = false;
                    CmdTimer.Enabled = true;
                    CmdTimer.Start();

                    System.Timers.Timer CmdTimer2 = new System.Timers.Timer();
                    CmdTimer2.Interval = 5000;
                    CmdTimer2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1006);
                    CmdTimer2.AutoReset = false;
                    CmdTimer2.Enabled = true;
                    CmdTimer2.Start();
                }
            }
            // 3000/5000 ms pair with WaitCommand_10086 as the refill.
            if (Parameter.check_Cum == true)
            {
                Parameter.gLockNum++;
                if (Parameter.gLockNum == 1)
                {
                    System.Timers.Timer CmdTimer = new System.Timers.Timer();
                    CmdTimer.Interval = 3000;
                    CmdTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                    CmdTimer.AutoReset = false;
                    CmdTimer.Enabled = true;
                    CmdTimer.Start();

                    System.Timers.Timer CmdTimer2 = new System.Timers.Timer();
                    CmdTimer2.Interval = 5000;
                    CmdTimer2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_10086);
                    CmdTimer2.AutoReset = false;
                    CmdTimer2.Enabled = true;
                    CmdTimer2.Start();
                }
            }
            // From here on the blocks do not touch Parameter.gLockNum, so their timers are armed
            // on every Connect call whose flag is set, and several of these blocks can arm timer
            // pairs in the same call.
            if (Parameter.OscilloscopeStatus[5] == true)
            {
                System.Timers.Timer CmdTimer = new System.Timers.Timer();
                CmdTimer.Interval = 3000;
                CmdTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                CmdTimer.AutoReset = false;
                CmdTimer.Enabled = true;
                CmdTimer.Start();

                System.Timers.Timer CmdTimer2 = new System.Timers.Timer();
                CmdTimer2.Interval = 5000;
                CmdTimer2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1005);
                CmdTimer2.AutoReset = false;
                CmdTimer2.Enabled = true;
                CmdTimer2.Start();
            }
            if (Parameter.MoveStatus[0] == true)
            {
                System.Timers.Timer CmdTimer = new System.Timers.Timer();
                CmdTimer.Interval = 3000;
                CmdTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                CmdTimer.AutoReset = false;
                CmdTimer.Enabled = true;
                CmdTimer.Start();

                System.Timers.Timer CmdTimer2 = new System.Timers.Timer();
                CmdTimer2.Interval = 5000;
                CmdTimer2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1007);
                CmdTimer2.AutoReset = false;
                CmdTimer2.Enabled = true;
                CmdTimer2.Start();
            }
            if (Parameter.MoveStatus[1] == true)
            {
                System.Timers.Timer CmdTimer = new System.Timers.Timer();
                CmdTimer.Interval = 3000;
                CmdTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                CmdTimer.AutoReset = false;
                CmdTimer.Enabled = true;
                CmdTimer.Start();

                System.Timers.Timer CmdTimer2 = new System.Timers.Timer();
                CmdTimer2.Interval = 5000;
                CmdTimer2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1005);
                CmdTimer2.AutoReset = false;
                CmdTimer2.Enabled = true;
                CmdTimer2.Start();
            }
            // Shorter 2000/4000 ms pair; the refill WaitCommand_1008 adds two parameters.
            if (Parameter.MoveStatus[2] == true)
            {
                System.Timers.Timer CmdTimer = new System.Timers.Timer();
                CmdTimer.Interval = 2000;
                CmdTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                CmdTimer.AutoReset = false;
                CmdTimer.Enabled = true;
                CmdTimer.Start();

                System.Timers.Timer CmdTimer2 = new System.Timers.Timer();
                CmdTimer2.Interval = 4000;
                CmdTimer2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1008);
                CmdTimer2.AutoReset = false;
                CmdTimer2.Enabled = true;
                CmdTimer2.Start();
            }
            // 2000/4000 ms pair with WaitCommand_10000 as the refill.
            if (Parameter.JitTesting == true)
            {
                System.Timers.Timer CmdTimer = new System.Timers.Timer();
                CmdTimer.Interval = 2000;
                CmdTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                CmdTimer.AutoReset = false;
                CmdTimer.Enabled = true;
                CmdTimer.Start();

                System.Timers.Timer CmdTimer2 = new System.Timers.Timer();
                CmdTimer2.Interval = 4000;
                CmdTimer2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_10000);
                CmdTimer2.AutoReset = false;
                CmdTimer2.Enabled = true;
                CmdTimer2.Start();
            }

            // 2000/4000 ms pair with WaitCommand_100000 as the refill.
            if (Parameter.Fixtext_DeformMotor[0] == true)
            {
                System.Timers.Timer CmdTimer = new System.Timers.Timer();
                CmdTimer.Interval = 2000;
                CmdTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                CmdTimer.AutoReset = false;
                CmdTimer.Enabled = true;
                CmdTimer.Start();

                System.Timers.Timer CmdTimer2 = new System.Timers.Timer();
                CmdTimer2.Interval = 4000;
                CmdTimer2.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_100000);
                CmdTimer2.AutoReset = false;
                CmdTimer2.Enabled = true;
                CmdTimer2.Start();
            }

            // tdStatus is static, so this flag and the Disconnect that clears it are shared by
            // every instance; the loop below ends within about a second of it turning false.
            tdStatus = true;
            // Polling thread: once a second it checks two static flags. It runs off the UI thread,
            // so every change to controls goes through Dispatcher.Invoke, which blocks the loop
            // until the UI thread has run it.
            Thread thread = new Thread(() =>
            {
                while (tdStatus)
                {
                    Thread.Sleep(1000);
                    if (FenreRelCommunications.Parameter.trigerTest == true)
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            // Adds until the list holds Parameter.pNameNum items. Each add() uses
                            // whatever DATAREC_ParameterSelection currently has selected, and a
                            // refused add still uses up one pass, so the count can end below
                            // pNameNum. Example: with 1 item and pNameNum 3, add() runs twice.
                            for (int i = this.CBOX_ParametersList.Items.Count; i < FenreRelCommunications.Parameter.pNameNum; i++)
                            {
                                add();//添加参数
                            }
                            // Restores the label texts saved by pNameNum(); this repeats on every
                            // poll while trigerTest stays true, replacing what ParametersList
                            // wrote into the labels.
                            lab_ParametersList1.Content = FenreRelCommunications.Parameter.pNameDes[0];
                            lab_ParametersList2.Content = FenreRelCommunications.Parameter.pNameDes[1];
                            lab_ParametersList3.Content = FenreRelCommunications.Parameter.pNameDes[2];
                            lab_ParametersList4.Content = FenreRelCommunications.Parameter.pNameDes[3];

                        }));
                    }
                    if (FenreRelCommunications.Parameter.osciOrder == true)
                    {
                        // The flag is cleared before the UI work, so the labels are blanked once
                        // per request rather than every second.
                        FenreRelCommunications.Parameter.osciOrder = false;
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            lab_ParametersList1.Content = "";
                            lab_ParametersList2.Content = "";
                            lab_ParametersList3.Content = "";
                            lab_ParametersList4.Content = "";
                        }));
                    }
                }
            });
            // A background thread does not keep the process alive once the foreground threads have
            // ended.
            thread.IsBackground = true;
            thread.Start();
        }
        /// <summary>
        /// Marks the control disconnected so that the next Connect re-initialises the selection
        /// control, returns the list to the Black in-step colour and stops the polling thread
        /// started by Connect.
        /// </summary>
        public void Disconnect(bool isCommunicationError = false)
        {
            m_IsConnected = false;
            CBOX_ParametersList.Foreground = Brushes.Black;
            tdStatus = false;
        }
        /// <summary>
        /// Places ChartContainerControl on its parent canvas at (left, Top) with size x by y.
        /// </summary>
        public void SizeChange(double Top, double left, double x, double y)
        {
            ChartContainerControl.SetValue(Canvas.TopProperty, Top);
            ChartContainerControl.SetValue(Canvas.LeftProperty, left);
            ChartContainerControl.Width = x;
            ChartContainerControl.Height = y;
        }
        /// <summary>
        /// Empties the whole list from any thread by running the remove button handler on the UI
        /// thread; the handler does not read the null sender and arguments.
        /// </summary>
        public void RemoveList()//清空全部
        {
            Dispatcher.Invoke(new Action(() =>
            {
                BTN_Remove_Click(null, null);
            }));
        }
        /// <summary>
        /// Rebuilds the list from Parameter.ViewNum: each entry's tens digit picks com_sort, its
        /// units digit picks com_Single, then add() takes that selection. Example: ViewNum[0] = 23
        /// selects sort 2 and single 3. Only the first ViewNum entries are used.
        /// </summary>
        public void AddViewItem(int ViewNum)
        {
            Dispatcher.Invoke(new Action(() =>
            {

                this.BTN_Remove_Click(null, null);
                // This pause runs inside the Invoke, so it holds the UI thread for half a second
                // between emptying and refilling the list.
                Thread.Sleep(500);
                for (int i = 0; i < ViewNum; i++)
                {
                    DATAREC_ParameterSelection.com_sort.SelectedIndex = Parameter.ViewNum[i] / 10;
                    DATAREC_ParameterSelection.com_Single.SelectedIndex = Parameter.ViewNum[i] % 10;

                    this.add();
                }
                // Set after every requested entry has been tried, whether or not each add() was
                // accepted.
                Parameter.StartToGather = true;
            }));
        }
        /// <summary>
        /// Adds the parameter now shown in DATAREC_ParameterSelection as a new list item. The
        /// checks run in this order: list full, nothing chosen, array index out of range; any
        /// failure returns without adding.
        /// </summary>
        public void BTN_Add_Click(object sender, RoutedEventArgs e)//添加参数
        {
            // A full list shows a message in Chinese or English according to
            // Parameter.comboboxStyle and, unlike add(), also empties Parameter.osciParameter.
            if (this.CBOX_ParametersList.Items.Count >= FenreRelControllerIdentityContainer.Instance.MaxNumberOfVectorsForRecording)
            {
                if (Parameter.comboboxStyle == false)
                {
                    MessageBox.Show("最多选择4个参数", "提示");
                }
                else
                {
                    MessageBox.Show("A maximum of four parameters can be selected", "Tips");
                }
                Parameter.osciParameter.Clear();
                return;
            }
            if (this.DATAREC_ParameterSelection.ParameterData == null)
            {
                return;
            }
            //This is the instance that we add to the list
            ParameterData parameterDataInstance = new ParameterData();
            parameterDataInstance.ParameterFullData = this.DATAREC_ParameterSelection.ParameterData;
            parameterDataInstance.ParameterAxis = this.DATAREC_ParameterSelection.AxisLetter;
            // Index 0 is the default for a scalar; a negative ArrayIndex from the selection
            // control means no index was chosen, and the default stays.
            parameterDataInstance.ParameterIndex = 0;
            if (this.DATAREC_ParameterSelection.ArrayIndex >= 0) // >=0 array index exist
            {
                // An index is allowed only for array parameters and only up to MaxArrayIndex
                // inclusive; for example with MaxArrayIndex 3, index 3 passes and index 4 is
                // refused.
                if (parameterDataInstance.ParameterFullData.IsArray == FenreRelControllerData.BoolData.False || (this.DATAREC_ParameterSelection.ArrayIndex > parameterDataInstance.ParameterFullData.MaxArrayIndex))
                {
                    if (Parameter.comboboxStyle == false)
                    {
                        MessageBox.Show("索引超出范围", "提示");
                        return;
                    }
                    else
                    {
                        MessageBox.Show("Index out of range", "Tips");
                        return;
                    }
                }
                parameterDataInstance.ParameterIndex = this.DATAREC_ParameterSelection.ArrayIndex;
            }
            //触发事件
            if (SimpleEventParametersHandle != null)
            {
                SimpleEventParametersHandle();
            }
            //add to parameters list
            this.CBOX_ParametersList.Items.Add(parameterDataInstance);
            // RoyalBlue marks the list as edited but not yet downloaded; IsCanExit reports false
            // while it keeps this colour.
            this.CBOX_ParametersList.Foreground = Brushes.RoyalBlue;
            // Relabels the four labels and rebuilds the shared name lists before the new item
            // count is published to Parameter.Instance.
            ParametersList();
            Parameter.Instance.m_OscilloscopeData = CBOX_ParametersList.Items.Count;
        }
        /// <summary>
        /// Empties the list. ParametersList then hides every label, and osciParameter is cleared
        /// once more afterwards. The list colour is not changed here.
        /// </summary>
        public void BTN_Remove_Click(object sender, RoutedEventArgs e)//移除参数
        {
            this.CBOX_ParametersList.Items.Clear();
            ParametersList();
            Parameter.Instance.m_OscilloscopeData = CBOX_ParametersList.Items.Count;
            Parameter.osciParameter.Clear();
        }
        /// <summary>
        /// Copies the chosen item back into DATAREC_ParameterSelection so that it can be edited and
        /// written back with BTN_Update_Click.
        /// </summary>
        private void CBOX_ParametersList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.CBOX_ParametersList.SelectedIndex < 0)
            {
                return;
            }
            ParameterData parameterData = (ParameterData)CBOX_ParametersList.SelectedItem;
            this.DATAREC_ParameterSelection.ParameterData = parameterData.ParameterFullData;
            this.DATAREC_ParameterSelection.AxisLetter = parameterData.ParameterAxis;
            // Only a positive index is copied, so an item stored with index 0 leaves the selection
            // control's previous ArrayIndex as it was.
            if (parameterData.ParameterIndex > 0)
            {
                this.DATAREC_ParameterSelection.ArrayIndex = parameterData.ParameterIndex;
            }
            ParametersList();
            Parameter.Instance.m_OscilloscopeData = CBOX_ParametersList.Items.Count;
        }
        /// <summary>
        /// Rebuilds everything derived from the list: the four label texts and their visibility,
        /// Parameter.Instance.m_listStrParameter, Parameter.osciParameter and, when the list is not
        /// empty, Parameter.m_ParaList. Any exception is logged, and the rebuild stops at the item
        /// where it happened.
        /// </summary>
        public void ParametersList()
        {
            try
            {
                //不管下面的什么情况  此参数中的数据都需要重新组建
                Parameter.Instance.m_listStrParameter.Clear();
                Parameter.osciParameter.Clear();
                // Every label is blanked and hidden first, so labels past the last item stay
                // hidden and empty.
                foreach (Label item in m_listLabelParameter)
                {
                    item.Content = "";
                    item.Visibility = Visibility.Hidden;
                }
                if (CBOX_ParametersList.Items.Count > 0)
                {
                    // m_ParaList is cleared only inside this branch, so after the list is emptied
                    // it keeps the names from the last non-empty rebuild.
                    Parameter.m_ParaList.Clear();
                    for (int i = 0; i < CBOX_ParametersList.Items.Count; i++)
                    {
                        // There are four labels; a fifth item would make this index throw, which
                        // the catch below logs.
                        m_listLabelParameter[i].Visibility = Visibility.Visible;
                        string lintStr;
                        // The base name is the item text before the first '[' when it has one,
                        // otherwise the text with every "-A" removed. Example: "Name[2]" gives
                        // "Name" and "Name-A" gives "Name".
                        if (CBOX_ParametersList.Items[i].ToString().Contains('[')) //判断是否有索引
                        {
                            int index = CBOX_ParametersList.Items[i].ToString().IndexOf('[');
                            lintStr = CBOX_ParametersList.Items[i].ToString().Substring(0, index);
                        }
                        else
                        {
                            lintStr = Regex.Replace(CBOX_ParametersList.Items[i].ToString(), "-A", "");
                        }
                        // osciParameter holds each base name once, even when two items share it
                        // with different indexes.
                        if (!Parameter.osciParameter.Contains(lintStr))
                            Parameter.osciParameter.Add(lintStr);
                        // A base name that is no value in the selection control's name dictionary
                        // gets the undefined text, in Chinese or English by comboboxStyle; such an
                        // item adds nothing to m_ParaList.
                        if (!DATAREC_ParameterSelection.m_dicCH_ENParameters.Values.Contains(lintStr))
                        {
                            if (Parameter.comboboxStyle == false)
                            {
                                m_listLabelParameter[i].Content = "未定义指令";
                                Parameter.Instance.m_listStrParameter.Add("未定义指令");
                            }
                            else
                            {
                                m_listLabelParameter[i].Content = "Undefined directive";
                                Parameter.Instance.m_listStrParameter.Add("Undefined directive");
                            }

                        }
                        else
                        {
                            foreach (KeyValuePair<string, string> item in DATAREC_ParameterSelection.m_dicCH_ENParameters)
                            {
                                // Four item texts get fixed labels instead of a dictionary lookup.
                                // This test does not depend on the loop's current entry, so the
                                // first pass decides it and break leaves the loop.
                                if (CBOX_ParametersList.Items[i].ToString().Contains("Vel[3]") == true)
                                {
                                    if (Parameter.comboboxStyle == false)
                                    {
                                        m_listLabelParameter[i].Content = "实际速度(0x606C)(count/s)";
                                    }
                                    else
                                    {
                                        m_listLabelParameter[i].Content = "Actual Velocity(0x606C)(count/s)";
                                    }
                                    Parameter.Instance.m_listStrParameter.Add(CBOX_ParametersList.Items[i].ToString());
                                    break;
                                }
                                else if (CBOX_ParametersList.Items[i].ToString().Contains("AInPort[1]") == true)
                                {
                                    if (Parameter.comboboxStyle == false)
                                    {
                                        m_listLabelParameter[i].Content = "模拟输入口1(mV)";
                                    }
                                    else
                                    {
                                        m_listLabelParameter[i].Content = "Analog Input Port1(mV)";
                                    }
                                    Parameter.Instance.m_listStrParameter.Add(CBOX_ParametersList.Items[i].ToString());
                                    break;
                                }
                                else if (CBOX_ParametersList.Items[i].ToString().Contains("AInPort[2]") == true)
                                {
                                    if (Parameter.comboboxStyle == false)
                                    {
                                        m_listLabelParameter[i].Content = "模拟输入口2";
                                    }
                                    else
                                    {
                                        m_listLabelParameter[i].Content = "Analog Input Port2";
                                    }
                                    Parameter.Instance.m_listStrParameter.Add(CBOX_ParametersList.Items[i].ToString());
                                    break;
                                }
                                else if (CBOX_ParametersList.Items[i].ToString().Contains("DeformMotor") == true)
                                {
                                    if (Parameter.comboboxStyle == false)
                                    {
                                        m_listLabelParameter[i].Content = "双编码器差值(count)";
                                    }
                                    else
                                    {
                                        m_listLabelParameter[i].Content = "Dual Encoder Error(count)";
                                    }
                                    Parameter.Instance.m_listStrParameter.Add(CBOX_ParametersList.Items[i].ToString());//区分同名的参数
                                    break;
                                }
                                else
                                {
                                    // Otherwise an entry matches when its value plus "-A" equals
                                    // the whole item text, and its key becomes the label; the loop
                                    // does not stop at a match.
                                    if (item.Value + "-A" == CBOX_ParametersList.Items[i].ToString())
                                    {
                                        m_listLabelParameter[i].Content = item.Key;
                                        Parameter.Instance.m_listStrParameter.Add(CBOX_ParametersList.Items[i].ToString());
                                    }
                                }
                            }
                            // Whatever the label now shows is appended, so m_ParaList keeps the
                            // same order as the list.
                            Parameter.m_ParaList.Add(m_listLabelParameter[i].Content.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrLog.WriteError(ex.Message);
            }
        }
        /// <summary>
        /// Replaces the selected item with what DATAREC_ParameterSelection now shows, using the
        /// same array-index check as add(); with nothing selected it does nothing. The labels are
        /// not rebuilt here.
        /// </summary>
        private void BTN_Update_Click(object sender, RoutedEventArgs e)
        {
            if (this.CBOX_ParametersList.SelectedIndex < 0)
            {
                return;
            }
            int selectedItemIndex = this.CBOX_ParametersList.SelectedIndex;
            ParameterData parameterDataInstance = new ParameterData();
            parameterDataInstance.ParameterFullData = this.DATAREC_ParameterSelection.ParameterData;
            parameterDataInstance.ParameterAxis = this.DATAREC_ParameterSelection.AxisLetter;
            if (this.DATAREC_ParameterSelection.ArrayIndex >= 0) // >=0 array index exist
            {
                if (parameterDataInstance.ParameterFullData.IsArray == FenreRelControllerData.BoolData.False || (this.DATAREC_ParameterSelection.ArrayIndex > parameterDataInstance.ParameterFullData.MaxArrayIndex))
                {
                    if (Parameter.comboboxStyle == false)
                    {
                        MessageBox.Show("参数索引超出范围", "提示");
                    }
                    else
                    {
                        MessageBox.Show("Parameter index is out of range", "Tips");
                    }
                    return;
                }
                parameterDataInstance.ParameterIndex = this.DATAREC_ParameterSelection.ArrayIndex;
            }
            //update the list item
            this.CBOX_ParametersList.Items[selectedItemIndex] = parameterDataInstance;
            this.CBOX_ParametersList.Foreground = Brushes.RoyalBlue;
            // Selects the replaced slot again so that the edited item stays the selected one.
            this.CBOX_ParametersList.SelectedIndex = selectedItemIndex;
        }
        /// <summary>
        /// Returns the list to the Black in-step colour that IsCanExit accepts.
        /// </summary>
        public void SetForgroundToBlack()
        {
            this.CBOX_ParametersList.Foreground = Brushes.Black;
        }
        /// <summary>
        /// Writes a header line with the item count and then one line per item in its string form,
        /// for example "Number Of Parameters:, 2" followed by two item lines. The writer is only
        /// written to; it is not flushed or closed here.
        /// </summary>
        public void WriteDataToFile(ref StreamWriter fileWriter)
        {
            // The property getter runs on the list's dispatcher, so this method can be called from
            // a thread other than the UI thread.
            List<ParameterData> parameterDataList = this.ParametersDataList;
            fileWriter.WriteLine("Number Of Parameters:, " + parameterDataList.Count.ToString());
            fileWriter.WriteLine("Parameters List:");
            foreach (ParameterData parameterDataInstance in parameterDataList)
            {
                fileWriter.WriteLine(parameterDataInstance.ToString());
            }
        }
        /// <summary>
        /// Both accessors marshal onto the list's dispatcher, so they can be used from the timer
        /// and communicator threads as well as the UI thread.
        /// </summary>
        public List<ParameterData> ParametersDataList
        {
            get
            {
                List<ParameterData> parametersDataList = new List<ParameterData>();
                // Invoke blocks until the delegate has run, so the list is filled before it is
                // returned.
                CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
delegate ()
{
    foreach (object itemObj in this.CBOX_ParametersList.Items)
    {
        ParameterData parameterDataInstance = (ParameterData)itemObj;
        parametersDataList.Add(parameterDataInstance);
        // ParametersList runs once per item here, so reading the property also refreshes the
        // labels and the shared lists in Parameter.
        ParametersList();
        Parameter.Instance.m_OscilloscopeData = CBOX_ParametersList.Items.Count;
    }
}));

                return parametersDataList;
            }
            // Replaces the list's contents with the given items in order; ParametersList runs
            // after each add, so the labels end up matching the final list. The RoyalBlue edited
            // colour is not set.
            set
            {
                List<ParameterData> parametersDataList = value;
                CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                          delegate ()
                          {
                              this.CBOX_ParametersList.Items.Clear();
                              foreach (ParameterData parameterDataInstance in parametersDataList)
                              {
                                  this.CBOX_ParametersList.Items.Add(parameterDataInstance);
                                  ParametersList();
                                  Parameter.Instance.m_OscilloscopeData = CBOX_ParametersList.Items.Count;
                              }
                          }));
            }
        }
        /// <summary>
        /// Resets both the selection control and the list; the labels and the shared lists in
        /// Parameter are left as they were.
        /// </summary>
        public void Clear()
        {
            this.DATAREC_ParameterSelection.Clear();
            this.CBOX_ParametersList.Items.Clear();
        }
        /// <summary>
        /// Marks the list as in error from any thread; IsCanExit then reports false until something
        /// sets Black again.
        /// </summary>
        public void SetListRed()
        {
            CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                                      delegate ()
                                      {
                                          CBOX_ParametersList.Foreground = Brushes.Red;
                                      }));
        }
        /// <summary>
        /// True only while the list colour is neither RoyalBlue (an unsent edit) nor Red (a
        /// controller error), for example after UploadData, DownloadingEnded, Disconnect or
        /// SetForgroundToBlack have set Black.
        /// </summary>
        public bool IsCanExit
        {
            get
            {
                bool isCanExit = true;
                CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                                      delegate ()
                                      {
                                          // Brushes are compared by reference, which matches the
                                          // Brushes.RoyalBlue and Brushes.Red instances this
                                          // control assigns.
                                          bool isListMode = (this.CBOX_ParametersList.Foreground != Brushes.RoyalBlue && this.CBOX_ParametersList.Foreground != Brushes.Red);
                                          isCanExit = isCanExit && isListMode;
                                      }));
                return isCanExit;
            }
        }
        #endregion public methods


        #region private methods
        /// <summary>
        /// Asks the controller for its current recording list: it empties the list and sends one
        /// query "ARecParam[n]\r" for n = 1 up to MaxNumberOfVectorsForRecording. No reply is
        /// awaited here; each answer reaches HandleUploadedMessage and appends one item.
        /// </summary>
        private void UploadData()
        {
            FenreRelCommHandler communicationHandler = FenreRelConnHandlerList.Instance.GetConnection(FenreRelConnHandlerList.Instance.CurrentConnectionIndex);
            // Without a current connection nothing is cleared and nothing is sent.
            if (communicationHandler == null)
            {
                return;
            }
            CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                                     delegate ()
                                     {
                                         CBOX_ParametersList.Items.Clear();
                                         CBOX_ParametersList.Foreground = Brushes.Black;
                                     }));
            for (int itemIndex = 1; itemIndex <= FenreRelControllerIdentityContainer.Instance.MaxNumberOfVectorsForRecording; itemIndex++)
            {
                // These queries contain no '=', which is how ReceivedMessagHandler sends their
                // replies down the upload path.
                FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, "ARecParam[" + itemIndex.ToString() + "]\r", communicationHandler, 2000);
            }
        }
        /// <summary>
        /// Turns one upload reply into a list item. The reply is trimmed of '&gt;' and '\r' at both
        /// ends and parsed as an integer CAN description; for example "12\r&gt;" gives 12.
        /// Unparsable text and 0 both leave 0 and add nothing, so an empty recording slot adds no
        /// item.
        /// </summary>
        private void HandleUploadedMessage(CommunicatorEventArgs e)
        {
            char[] charsToTrim = { '>', '\r' };
            string strValue = e.MessageFromController.Trim(charsToTrim);
            int canDescription;
            Int32.TryParse(strValue, out canDescription);
            if (canDescription == 0)
            {
                return;
            }
            ParameterData parameterDataInstance = ParameterCanDescriptionHandler.ParameterDataFromCanDescription(canDescription);
            // Read, modify and write through ParametersDataList: the getter copies the items, one
            // is appended, and the setter rebuilds the list, both on the UI thread.
            List<ParameterData> list = ParametersDataList;
            list.Add(parameterDataInstance);
            ParametersDataList = list;
        }
        /// <summary>
        /// Starts writing the given list to the controller; completion and errors are reported
        /// through DataDownloadEndedEvent and ErrorEvent.
        /// </summary>
        public void DownloadDataToController(List<ParameterData> parametersDataList)
        {
            StartSendingDataToController(parametersDataList);
        }
        /// <summary>
        /// Builds one assignment per recording slot and sends the first. Example with
        /// MaxNumberOfVectorsForRecording 4 and two items: ARecParam[1]=d1, ARecParam[2]=d2,
        /// ARecParam[3]=0 and ARecParam[4]=0, where d is each item's CAN description and 0 empties
        /// a slot.
        /// </summary>
        private void StartSendingDataToController(List<ParameterData> parametersDataList)
        {
            // Reset before every download so that an ERR from an earlier run does not make this
            // run's replies be ignored.
            m_IsErrorOccured = false;
            m_CurrentCommandIndex = 0;
            m_CommandsList = new List<string>();
            // An empty list raises ErrorEvent with a prompt to choose parameters and sends
            // nothing.
            if (parametersDataList.Count == 0)
            {
                if (ErrorEvent != null)
                    ErrorEvent(this, new FenreRelSimpleEventArgs("请选择需要观测的参数"));
                return;
            }
            for (int parameterItemIndex = 0; parameterItemIndex < FenreRelControllerIdentityContainer.Instance.MaxNumberOfVectorsForRecording; parameterItemIndex++)
            {
                ParameterData parameterDataInstance = null;
                if (parameterItemIndex < parametersDataList.Count)
                {
                    parameterDataInstance = parametersDataList[parameterItemIndex];
                }
                int canParameterDescription = 0;
                if (parameterDataInstance == null)
                {
                    canParameterDescription = 0;
                }
                else
                {
                    canParameterDescription = ParameterCanDescriptionHandler.CanDescriptionFromParameterData(parameterDataInstance);
                }
                string command = "ARecParam[" + (parameterItemIndex + 1).ToString() + "]=" + canParameterDescription.ToString() + "\r";
                m_CommandsList.Add(command);
            }
            // Only the first command goes out now; each reply sends the next, so the commands are
            // sent one at a time in slot order.
            SendMessageToController();
        }
        /// <summary>
        /// Sends the command at m_CurrentCommandIndex, or ends the download once the index has
        /// passed the last command. Exceptions are logged and shown in a message box.
        /// </summary>
        private void SendMessageToController()
        {
            try
            {
                if (m_CurrentCommandIndex >= m_CommandsList.Count)
                {
                    DownloadingEnded();
                    return;
                }
                FenreRelCommHandler communicationHandler = FenreRelConnHandlerList.Instance.GetConnection(FenreRelConnHandlerList.Instance.CurrentConnectionIndex);
                // With no current connection the download stops here without raising any event.
                if (communicationHandler == null)
                {
                    return;
                }
                FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, m_CommandsList[m_CurrentCommandIndex], communicationHandler, 2000);
            }
            catch (System.Exception ex)
            {
                ErrLog.WriteError(ex.Message);
                System.Windows.MessageBox.Show(ex?.ToString() ?? "");
            }
        }
        /// <summary>
        /// Signals the end of a download and puts the list back to the Black in-step colour.
        /// </summary>
        private void DownloadingEnded()
        {
            if (DataDownloadEndedEvent != null)
                DataDownloadEndedEvent(this, new FenreRelSimpleEventArgs("General Data"));
            CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                                      delegate ()
                                      {
                                          CBOX_ParametersList.Foreground = Brushes.Black;
                                      }));
        }
        /// <summary>
        /// Handles the reply to one ARecParam assignment: an ERR reply stops the download and turns
        /// the list red, and any other reply advances to the next command. After an error every
        /// further reply is ignored until StartSendingDataToController resets the flag.
        /// </summary>
        private void HandleReplayForDownload(CommunicatorEventArgs e)
        {
            if (m_IsErrorOccured == true)
            {
                return;
            }
            if (e.MessageFromController.Contains("ERR"))
            {
                m_IsErrorOccured = true;
                HandlerErrorFromController(e);
                return;
            }
            CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                                     delegate ()
                                     {
                                         CBOX_ParametersList.Foreground = Brushes.Black;
                                     }));
            m_CurrentCommandIndex++;
            SendMessageToController();
        }
        /// <summary>
        /// Turns the list red and reports the failed command and the controller reply joined by
        /// "///".
        /// </summary>
        private void HandlerErrorFromController(CommunicatorEventArgs e)
        {
            CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                                     delegate ()
                                     {
                                         CBOX_ParametersList.Foreground = Brushes.Red;
                                     }));
            if (ErrorEvent != null)
                ErrorEvent(this, new FenreRelSimpleEventArgs(e.MessageSend + "///" + e.MessageFromController));
        }
        /// <summary>
        /// Routes a reply by the text that was sent: without '=' it answered an upload query, with
        /// '=' it answered a download assignment.
        /// </summary>
        private void ReceivedMessagHandler(CommunicatorEventArgs e)
        {
            if (e.MessageSend.Contains("=") == false)
            {
                HandleUploadedMessage(e);
                return;
            }
            HandleReplayForDownload(e);
        }
        /// <summary>
        /// Received messages go to ReceivedMessagHandler; a timeout raises ErrorEvent with
        /// "Timeout" and does not advance a running download; other event types are ignored.
        /// </summary>
        private void FenreRelCommunicatorEvent(object sender, CommunicatorEventArgs e)
        {
            switch (e.TheEventType)
            {
                case CommunicatorEventArgs.EventType.ReceivedMessage:
                    ReceivedMessagHandler(e);
                    break;
                case CommunicatorEventArgs.EventType.Timeout:
                    if (ErrorEvent != null)
                        ErrorEvent(this, new FenreRelSimpleEventArgs("Timeout"));
                    break;
                default:
                    break;
            }
        }

        #region zedGraph
        /// <summary>
        /// Fills the list from a recording's CAN descriptions in order. Each item is added in its
        /// own Invoke, and neither the labels nor the list colour are updated.
        /// </summary>
        public void SetRecordingData(RcordingDataContainer data)
        {
            CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                                        delegate ()
                                        {
                                            CBOX_ParametersList.Items.Clear();
                                        }));
            foreach (int canDescription in data.RecordingParameters)
            {
                CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                                         delegate ()
                                         {
                                             ParameterData parmeterData = ParameterCanDescriptionHandler.ParameterDataFromCanDescription(canDescription);
                                             CBOX_ParametersList.Items.Add(parmeterData);
                                         }));
            }
        }
        private void GoToChartProperties(object sender, ChartData_EventArgs e)
        {
            if (GoToChartContainerPropertyEvent != null)
                GoToChartContainerPropertyEvent(sender, e);
        }
        /// <summary>
        /// Binds chartData to the chart container before its events are wired; exceptions are
        /// logged and shown.
        /// </summary>
        public void InitChartContainer(ChartData chartData)
        {
            try
            {
                ChartContainerControl.ContainerChartData = chartData;
                // Each handler is removed first, so however often this is called an event is
                // delivered once and one request opens one properties dialog.
                ChartContainerControl.PropertiesEvent -= new ChartDataEvent(GoToChartProperties);
                ChartContainerControl.PropertiesEvent += new ChartDataEvent(GoToChartProperties);
                ChartContainerControl.ZedGraphMouseMoveEvent -= new ZedGraphWrapperMouseEventHandler(FromZedGraph_MouseMoveEvent);
                ChartContainerControl.ZedGraphMouseMoveEvent += new ZedGraphWrapperMouseEventHandler(FromZedGraph_MouseMoveEvent);
                ChartContainerControl.ZedGraphMouseUpEvent -= new ZedGraphWrapperMouseEventHandler(FromZedGraph_MouseUpEvent);
                ChartContainerControl.ZedGraphMouseUpEvent += new ZedGraphWrapperMouseEventHandler(FromZedGraph_MouseUpEvent);
                ChartContainerControl.ZedGraphMouseDownEvent -= new ZedGraphWrapperMouseEventHandler(FromZedGraph_MouseDownEvent);
                ChartContainerControl.ZedGraphMouseDownEvent += new ZedGraphWrapperMouseEventHandler(FromZedGraph_MouseDownEvent);
                ChartContainerControl.SetConnectedXEvent -= new ZedGraphWrapperSimpleEventHandler(FromZedGraph_SetConnectedXEvent);
                ChartContainerControl.SetConnectedXEvent += new ZedGraphWrapperSimpleEventHandler(FromZedGraph_SetConnectedXEvent);
                ChartContainerControl.ZoomEventForConnectedX -= new ZedGraphWrapperZoomEventHandler(FromZedGraph_ZoomEventForConnectedX);
                ChartContainerControl.ZoomEventForConnectedX += new ZedGraphWrapperZoomEventHandler(FromZedGraph_ZoomEventForConnectedX);
                ChartContainerControl.CurrentMarkerDataEvent -= new MarkersDeltaChangedEvent(CurrentMarkerDataEventReceiver);
                ChartContainerControl.CurrentMarkerDataEvent += new MarkersDeltaChangedEvent(CurrentMarkerDataEventReceiver);
            }
            catch (System.Exception ex)
            {
                ErrLog.WriteError(ex.Message);
                MessageBox.Show(ex.Message + "-_\r\n", "提示");
            }

        }
        /// <summary>
        /// Replays a mouse-up from another chart into the chart container. It follows only when it
        /// has no X axis or shares the sender's X axis title, and a chart whose title equals
        /// chartName is skipped so that its own event is not fed back into it.
        /// </summary>
        private void FromZedGraph_MouseUpEvent(string chartName, string xAxisTitle, System.Windows.Forms.MouseEventArgs e)
        {
            if (ChartContainerControl.ContainerChartData.ChartXAxis == null ||
                (ChartContainerControl.ContainerChartData.ChartXAxis != null && ChartContainerControl.ContainerChartData.ChartXAxis.Title == xAxisTitle))
            {
                if (ChartContainerControl.ContainerChartData.ChartTitle != chartName)
                {
                    ChartContainerControl.FromZedGraph_MouseUpEvent(e);
                }
            }
        }
        /// <summary>
        /// Same filter as FromZedGraph_MouseUpEvent, for mouse-down.
        /// </summary>
        private void FromZedGraph_MouseDownEvent(string chartName, string xAxisTitle, System.Windows.Forms.MouseEventArgs e)
        {
            if (ChartContainerControl.ContainerChartData.ChartXAxis == null ||
                (ChartContainerControl.ContainerChartData.ChartXAxis != null && ChartContainerControl.ContainerChartData.ChartXAxis.Title == xAxisTitle))
            {
                if (ChartContainerControl.ContainerChartData.ChartTitle != chartName)
                {
                    ChartContainerControl.FromZedGraph_MouseDownEvent(e);
                }
            }
        }
        /// <summary>
        /// Same filter as FromZedGraph_MouseUpEvent, for mouse moves.
        /// </summary>
        private void FromZedGraph_MouseMoveEvent(string chartName, string xAxisTitle, System.Windows.Forms.MouseEventArgs e)
        {
            if (ChartContainerControl.ContainerChartData.ChartXAxis == null ||
                (ChartContainerControl.ContainerChartData.ChartXAxis != null && ChartContainerControl.ContainerChartData.ChartXAxis.Title == xAxisTitle))
            {
                if (ChartContainerControl.ContainerChartData.ChartTitle != chartName)
                {
                    ChartContainerControl.FromZedGraph_MouseMoveEvent(e);
                }
            }
        }
        /// <summary>
        /// Same filter, for a change of the connected-X state.
        /// </summary>
        private void FromZedGraph_SetConnectedXEvent(string chartName, string xAxisTitle, FenreRelSimpleEventArgs e)
        {
            if (ChartContainerControl.ContainerChartData.ChartXAxis == null ||
                (ChartContainerControl.ContainerChartData.ChartXAxis != null && ChartContainerControl.ContainerChartData.ChartXAxis.Title == xAxisTitle))
            {
                if (ChartContainerControl.ContainerChartData.ChartTitle != chartName)
                {
                    ChartContainerControl.FromZedGraph_SetConnectedXEvent(e);
                }
            }
        }
        /// <summary>
        /// Same filter, for a zoom rectangle on the shared X axis.
        /// </summary>
        private void FromZedGraph_ZoomEventForConnectedX(string chartName, string xAxisTitle, RectangleF zoomRect)
        {
            if (ChartContainerControl.ContainerChartData.ChartXAxis == null ||
                (ChartContainerControl.ContainerChartData.ChartXAxis != null && ChartContainerControl.ContainerChartData.ChartXAxis.Title == xAxisTitle))
            {
                if (ChartContainerControl.ContainerChartData.ChartTitle != chartName)
                {
                    ChartContainerControl.FromZedGraph_ZoomEventForConnectedX(zoomRect);
                }
            }
        }
        /// <summary>
        /// A pane follows the sending pane when it is another pane and has no X axis title or shares
        /// the sender's, as the chart container does.
        /// </summary>
        private bool IsLinkedPane(object pane, string paneXAxisTitle, object sender, string xAxisTitle)
        {
            return pane != sender && (string.IsNullOrEmpty(paneXAxisTitle) || paneXAxisTitle == xAxisTitle);
        }
        /// <summary>
        /// Replays a mouse-up from one pane into each other linked pane; IsLinkedPane excludes the
        /// sender itself.
        /// </summary>
        private void ToLinkedPanes_MouseUpEvent(object sender, string xAxisTitle, System.Windows.Forms.MouseEventArgs e)
        {
            if (IsLinkedPane(ChartMutiAisel1, ChartMutiAisel1.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel1.MouseUpEventSimulation(e);
            if (IsLinkedPane(ChartMutiAisel2, ChartMutiAisel2.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel2.MouseUpEventSimulation(e);
            if (IsLinkedPane(ChartMutiAisel3, ChartMutiAisel3.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel3.MouseUpEventSimulation(e);
            if (IsLinkedPane(ChartMutiAisel4, ChartMutiAisel4.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel4.MouseUpEventSimulation(e);
        }
        /// <summary>
        /// Same relay for mouse-down.
        /// </summary>
        private void ToLinkedPanes_MouseDownEvent(object sender, string xAxisTitle, System.Windows.Forms.MouseEventArgs e)
        {
            if (IsLinkedPane(ChartMutiAisel1, ChartMutiAisel1.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel1.MouseDownEventSimulation(e);
            if (IsLinkedPane(ChartMutiAisel2, ChartMutiAisel2.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel2.MouseDownEventSimulation(e);
            if (IsLinkedPane(ChartMutiAisel3, ChartMutiAisel3.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel3.MouseDownEventSimulation(e);
            if (IsLinkedPane(ChartMutiAisel4, ChartMutiAisel4.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel4.MouseDownEventSimulation(e);
        }
        /// <summary>
        /// Same relay for mouse moves.
        /// </summary>
        private void ToLinkedPanes_MouseMoveEvent(object sender, string xAxisTitle, System.Windows.Forms.MouseEventArgs e)
        {
            if (IsLinkedPane(ChartMutiAisel1, ChartMutiAisel1.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel1.MouseMoveEventSimulation(e);
            if (IsLinkedPane(ChartMutiAisel2, ChartMutiAisel2.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel2.MouseMoveEventSimulation(e);
            if (IsLinkedPane(ChartMutiAisel3, ChartMutiAisel3.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel3.MouseMoveEventSimulation(e);
            if (IsLinkedPane(ChartMutiAisel4, ChartMutiAisel4.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel4.MouseMoveEventSimulation(e);
        }
        private void ToLinkedPanes_SetConnectedXEvent(object sender, string xAxisTitle, FenreRelSimpleEventArgs e)
        {
            // The link state travels as text; bool.Parse accepts "True" or "False" in any letter
            // case and throws FormatException on anything else, before any pane is changed.
            bool connected = bool.Parse(e.Message);
            if (IsLinkedPane(ChartMutiAisel1, ChartMutiAisel1.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel1.SetConntedXEventHandler(connected);
            if (IsLinkedPane(ChartMutiAisel2, ChartMutiAisel2.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel2.SetConntedXEventHandler(connected);
            if (IsLinkedPane(ChartMutiAisel3, ChartMutiAisel3.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel3.SetConntedXEventHandler(connected);
            if (IsLinkedPane(ChartMutiAisel4, ChartMutiAisel4.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel4.SetConntedXEventHandler(connected);
        }
        /// <summary>
        /// Same relay for a zoom rectangle.
        /// </summary>
        private void ToLinkedPanes_ZoomEventForConnectedX(object sender, string xAxisTitle, RectangleF zoomRect)
        {
            if (IsLinkedPane(ChartMutiAisel1, ChartMutiAisel1.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel1.ZoomSimulation(zoomRect);
            if (IsLinkedPane(ChartMutiAisel2, ChartMutiAisel2.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel2.ZoomSimulation(zoomRect);
            if (IsLinkedPane(ChartMutiAisel3, ChartMutiAisel3.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel3.ZoomSimulation(zoomRect);
            if (IsLinkedPane(ChartMutiAisel4, ChartMutiAisel4.X_AxisTitle, sender, xAxisTitle)) ChartMutiAisel4.ZoomSimulation(zoomRect);
        }
        /// <summary>
        /// Applies edited chart data only when its ChartIndex matches the chart container's, which
        /// also leaves properties mode; the layout is redone in either case.
        /// </summary>
        public void SetChatData(ChartData chartData)
        {
            if (ChartContainerControl.ContainerChartData.ChartIndex == chartData.ChartIndex)
            {
                ChartContainerControl.ContainerChartData = chartData;
                ChartContainerControl.IsInPropertiesMode = false;
            }
            OrderCharts();
        }
        /// <summary>
        /// Reloads the chart container from LoadedGraphsData for GraphParent, and does nothing when
        /// that graph is not loaded.
        /// </summary>
        public void InitiateCharts()
        {
            if (!LoadedGraphsData.Instance.IsContains(this.GraphParent))
            {
                return;
            }
            // With frozen axes the zoom of the one chart container is saved before reinitialising
            // and restored after each chart is set into it.
            if (this.IsFreezAxes)
            {
                m_PreviouseChartZoomRect = new List<RectangleF>();
                m_PreviouseChartZoomRect.Add(ChartContainerControl.CurrentZoom);
            }
            else
            {
                m_PreviouseChartZoomRect = null;
            }
            ClearMainCanvas();
            // Each chart data in turn is bound to the same container, so the last one in
            // ChartDataList is the one left shown.
            foreach (ChartData chartDataInst in LoadedGraphsData.Instance[this.GraphParent].ChartDataList)
            {
                InitChartContainer(chartDataInst);
                if (m_PreviouseChartZoomRect != null)
                {
                    ChartContainerControl.CurrentZoom = m_PreviouseChartZoomRect[0];
                }
            }
            OrderCharts();
        }
        /// <summary>
        /// Forces a full garbage collection and waits for pending finalizers before the charts are
        /// bound again.
        /// </summary>
        private void ClearMainCanvas()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        public System.Windows.Media.Color GridBackgroundColor
        {
            get;
            set;
        }
        public System.Windows.Media.Color X_AxisTitleColor
        {
            get;
            set;
        }
        public System.Windows.Media.Color GridNumbersColor
        {
            get;
            set;
        }
        public System.Windows.Media.Color GridBorderColor
        {
            get;
            set;
        }
        public System.Windows.Media.Color GridLinesColor
        {
            get;
            set;
        }
        public int GridLines_NumOfHorizontalLines
        {
            get;
            set;
        }
        public int GridLines_NumOfVerticalLines
        {
            get;
            set;
        }
        public bool GridLines_IsVisible
        {
            get;
            set;
        }


        public ChartListPropertiesHandler.ChartsOrder ChartsOrder
        {
            get;
            set;
        }
        /// <summary>
        /// Mirrors the chart container's properties mode; SetChatData clears it when it applies
        /// matching data.
        /// </summary>
        public bool IsPropertiesMode
        {
            get
            {
                if (this.ChartContainerControl.IsInPropertiesMode)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Key into LoadedGraphsData that InitiateCharts uses to find the charts to load.
        /// </summary>
        public string GraphParent { get; set; }

        #endregion zedGraph

        #region Swimlanes

        /// <summary>
        /// Gives the chart container the full height and the width less 2, at the canvas origin.
        /// </summary>
        private void ArangeHorizontally()
        {
            double top = 0;
            double height = (this.ActualHeight) / 1d;
            ChartContainerControl.Height = height;
            ChartContainerControl.Width = this.ActualWidth - 2;
            Canvas.SetLeft(ChartContainerControl, 0);
            Canvas.SetTop(ChartContainerControl, top);
            top = top + ChartContainerControl.Height;
        }

        /// <summary>
        /// Gives the chart container the full width less 2 and the height plus 4, at the canvas
        /// origin.
        /// </summary>
        private void ArangeVertically()
        {
            double left = 0;
            double width = (this.ActualWidth - 2) / 1d;
            ChartContainerControl.Height = this.ActualHeight + 4;
            ChartContainerControl.Width = width;
            Canvas.SetLeft(ChartContainerControl, left);
            Canvas.SetTop(ChartContainerControl, 0);
            left = left + ChartContainerControl.Width;
        }

        /// <summary>
        /// Cell size for an n by n grid. Example: ActualWidth 802, ActualHeight 597 and n 2 give
        /// cells of 400 by 300, and n columns.
        /// </summary>
        private void ArangeMatrix_NumberOfChartsIsSqrt(int numberOfRowsColumns, ref double containerWidth, ref double containerHeight, ref int numberOfColumns)
        {
            containerWidth = (this.ActualWidth - 2) / numberOfRowsColumns;
            containerHeight = (this.ActualHeight + 3) / numberOfRowsColumns;
            numberOfColumns = numberOfRowsColumns;
        }

        /// <summary>
        /// Cell size for a grid of the given columns and rows with the same -2 and +3 pixel
        /// adjustments; for example 802 by 597 with 4 columns and 2 rows gives 200 by 300.
        /// </summary>
        private void ArangeMatrix_NumberOfChartsIsNotSqrt(int numberOfColumns, int numberOfRows, ref double containerWidth, ref double containerHeight)
        {
            containerWidth = (this.ActualWidth - 2) / numberOfColumns;
            containerHeight = (this.ActualHeight + 3) / numberOfRows;
        }

        /// <summary>
        /// Lays the chart container out with ArangeVertically.
        /// </summary>
        private void ArangeMatrix()
        {
            ArangeVertically();
        }

        /// <summary>
        /// Sizes the chart container to the control's width less 2 and height plus 7; its position
        /// is left as it is.
        /// </summary>
        private void OneChartOrder()
        {
            ChartContainer singleChartContainer = ChartContainerControl;
            if (singleChartContainer == null)
            {
                return;
            }
            singleChartContainer.Width = this.ActualWidth - 2;
            singleChartContainer.Height = this.ActualHeight + 7;
        }

        private void OrderCharts()
        {
            try
            {
                // Before the first layout both actual sizes are 0, and the width less 2 would be
                // negative, which WPF rejects; the call waits for Loaded or SizeChanged instead.
                if (this.ActualHeight == 0 && this.ActualWidth == 0)
                {
                    return;
                }


                OneChartOrder();
            }
            catch (System.Exception ex)
            {
                ErrLog.WriteError(ex.Message);
                MessageBox.Show(ex.Message + "---\r\n", "提示");
            }
        }
        #endregion

        #region UserCOntrol Events

        /// <summary>
        /// Fits the chart container again whenever the control is resized.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            OrderCharts();
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            OrderCharts();
        }

        #endregion
        /// <summary>
        /// Passes the connect request straight to the chart container.
        /// </summary>
        public void SetChartConnected()
        {
            ChartContainerControl.SetConnected();
        }

        public void SetVerticalMarkers(int containerIndex)
        {
            ChartContainerControl.SetVerticalMarkers();
        }

        /// <summary>
        /// Passes the chart container's marker delta on to this control's subscribers with the
        /// original sender.
        /// </summary>
        private void CurrentMarkerDataEventReceiver(object sender, MarkersDeltaChanged_EventArgs e)
        {
            if (CurrentMarkerDataEvent != null)
                CurrentMarkerDataEvent(sender, e);
        }
        /// <summary>
        /// Replaces the chart container's data with a new empty ChartData.
        /// </summary>
        public void ClearCharts()
        {
            this.ChartContainerControl.ContainerChartData = new ChartData();
        }
        #endregion


        #region Properties
        /// <summary>
        /// When true, InitiateCharts keeps the current zoom across a reload.
        /// </summary>
        public bool IsFreezAxes
        {
            get;
            set;
        }

        #endregion
        /// <summary>
        /// Same checks and steps as BTN_Add_Click, used by the timer handlers, AddViewItem and the
        /// polling thread; the @ only makes the name a verbatim identifier. A full list shows the
        /// limit message but leaves Parameter.osciParameter as it is. Every caller here runs it
        /// inside Dispatcher.Invoke because it touches the list.
        /// </summary>
        public void @add()
        {
            if (this.CBOX_ParametersList.Items.Count >= FenreRelControllerIdentityContainer.Instance.MaxNumberOfVectorsForRecording)
            {
                if (Parameter.comboboxStyle == false)
                {
                    MessageBox.Show("最多选择4个参数", "提示");
                    return;
                }
                else
                {
                    MessageBox.Show("A maximum of four parameters can be selected", "Tips");
                    return;
                }

            }
            if (this.DATAREC_ParameterSelection.ParameterData == null)
            {
                return;
            }
            //This is the instance that we add to the list
            ParameterData parameterDataInstance = new ParameterData();
            parameterDataInstance.ParameterFullData = this.DATAREC_ParameterSelection.ParameterData;
            parameterDataInstance.ParameterAxis = this.DATAREC_ParameterSelection.AxisLetter;
            parameterDataInstance.ParameterIndex = 0;
            if (this.DATAREC_ParameterSelection.ArrayIndex >= 0) // >=0 array index exist
            {
                if (parameterDataInstance.ParameterFullData.IsArray == FenreRelControllerData.BoolData.False || (this.DATAREC_ParameterSelection.ArrayIndex > parameterDataInstance.ParameterFullData.MaxArrayIndex))
                {
                    if (Parameter.comboboxStyle == false)
                    {
                        MessageBox.Show("索引超出范围", "提示");
                        return;
                    }
                    else
                    {
                        MessageBox.Show("Index out of range", "Tips");
                        return;
                    }
                }
                parameterDataInstance.ParameterIndex = this.DATAREC_ParameterSelection.ArrayIndex;
            }
            //触发事件
            if (SimpleEventParametersHandle != null)
            {
                SimpleEventParametersHandle();
            }
            //add to parameters list
            this.CBOX_ParametersList.Items.Add(parameterDataInstance);
            this.CBOX_ParametersList.Foreground = Brushes.RoyalBlue;
            ParametersList();
            Parameter.Instance.m_OscilloscopeData = CBOX_ParametersList.Items.Count;
        }
        /// <summary>
        /// Empties the list and rebuilds the labels from any thread; the list colour is left
        /// unchanged.
        /// </summary>
        public void remove()
        {
            Dispatcher.Invoke(new Action(() =>
            {
                this.CBOX_ParametersList.Items.Clear();
                ParametersList();
                Parameter.Instance.m_OscilloscopeData = CBOX_ParametersList.Items.Count;
            }));
        }
        /// <summary>
        /// Clicking a label removes the item it shows, and ParametersList then moves the remaining
        /// items up one label. Example: with three items, clicking label 1 removes item 0 and the
        /// old item 1 moves to label 1. Clicking a label with no item behind it throws on the
        /// index, and the empty catch ignores it.
        /// </summary>
        private void lab_ParametersList1_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                lab_ParametersList1.Content = "";
                CBOX_ParametersList.Items.Remove(CBOX_ParametersList.Items[0]);
                ParametersList();
                Parameter.Instance.m_OscilloscopeData = CBOX_ParametersList.Items.Count;
            }
            catch
            {


            }

        }
        /// <summary>
        /// Same as lab_ParametersList1_MouseDown for the item at index 1.
        /// </summary>
        private void lab_ParametersList2_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                lab_ParametersList2.Content = "";
                CBOX_ParametersList.Items.Remove(CBOX_ParametersList.Items[1]);

                ParametersList();
                Parameter.Instance.m_OscilloscopeData = CBOX_ParametersList.Items.Count;
            }
            catch
            {


            }
        }
        /// <summary>
        /// Same as lab_ParametersList1_MouseDown for the item at index 2.
        /// </summary>
        private void lab_ParametersList3_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                lab_ParametersList3.Content = "";
                CBOX_ParametersList.Items.Remove(CBOX_ParametersList.Items[2]);
                ParametersList();
                Parameter.Instance.m_OscilloscopeData = CBOX_ParametersList.Items.Count;
            }
            catch
            {


            }

        }
        /// <summary>
        /// Same as lab_ParametersList1_MouseDown for the item at index 3.
        /// </summary>
        private void lab_ParametersList4_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                lab_ParametersList4.Content = "";
                CBOX_ParametersList.Items.Remove(CBOX_ParametersList.Items[3]);
                ParametersList();
                Parameter.Instance.m_OscilloscopeData = CBOX_ParametersList.Items.Count;
            }
            catch
            {


            }

        }
        /// <summary>
        /// First timer of each Connect pair: empties the list on the UI thread. remove() makes its
        /// own Dispatcher.Invoke, which runs inline because it is already on that thread.
        /// </summary>
        private void WaitCommand_1003(object sender, ElapsedEventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                this.remove();
            }));
        }
        /// <summary>
        /// Selects com_sort 4 and com_Single 3 in the selection control and adds the parameter it
        /// then reports, with no check on the list's current selection.
        /// </summary>
        private void WaitCommand_8000(object sender, ElapsedEventArgs e)
        {
            int i = 1;
            Dispatcher.Invoke(new Action(() =>
            {
                if (i == 1)
                {
                    DATAREC_ParameterSelection.com_sort.SelectedIndex = 4;
                    DATAREC_ParameterSelection.com_Single.SelectedIndex = 3;
                    this.add();
                    i++;
                }
                else
                {
                    i = 2;
                }
            }));
        }
        /// <summary>
        /// Refill handler: when no list item is selected, it selects com_sort 4 and com_Single 3
        /// and then add() reads the ParameterData the selection control now reports.
        /// </summary>
        private void WaitCommand_1006(object sender, ElapsedEventArgs e)
        {
            int i = 1;
            Dispatcher.Invoke(new Action(() =>
            {
                if (i == 1)
                {
                    if (this.CBOX_ParametersList.SelectedIndex < 0)//没有跟随
                    {
                        DATAREC_ParameterSelection.com_sort.SelectedIndex = 4;
                        DATAREC_ParameterSelection.com_Single.SelectedIndex = 3;
                        this.add();
                        i++;
                    }
                }
                else
                {
                    i = 2;
                }
            }));
        }
        /// <summary>
        /// Same as WaitCommand_1006 with com_sort 2 and com_Single 1.
        /// </summary>
        private void WaitCommand_10086(object sender, ElapsedEventArgs e)
        {
            int i = 1;
            Dispatcher.Invoke(new Action(() =>
            {
                if (i == 1)
                {
                    if (this.CBOX_ParametersList.SelectedIndex < 0)//没有跟随
                    {
                        DATAREC_ParameterSelection.com_sort.SelectedIndex = 2;
                        DATAREC_ParameterSelection.com_Single.SelectedIndex = 1;
                        this.add();
                        i++;
                    }
                }
                else
                {
                    i = 2;
                }
            }));
        }
        /// <summary>
        /// Same unconditional add as WaitCommand_8000.
        /// </summary>
        private void WaitCommand_2007(object sender, ElapsedEventArgs e)
        {
            int i = 1;
            Dispatcher.Invoke(new Action(() =>
            {
                if (i == 1)
                {
                    DATAREC_ParameterSelection.com_sort.SelectedIndex = 4;
                    DATAREC_ParameterSelection.com_Single.SelectedIndex = 3;
                    this.add();
                    i++;
                }
                else
                {
                    i = 2;
                }
            }));

        }
        /// <summary>
        /// Same unconditional add as WaitCommand_8000.
        /// </summary>
        private void WaitCommand_600(object sender, ElapsedEventArgs e)
        {
            int i = 1;
            Dispatcher.Invoke(new Action(() =>
            {
                if (i == 1)
                {
                    DATAREC_ParameterSelection.com_sort.SelectedIndex = 4;
                    DATAREC_ParameterSelection.com_Single.SelectedIndex = 3;
                    this.add();
                    i++;
                }
                else
                {
                    i = 2;
                }
            }));

        }
        /// <summary>
        /// When no list item is selected, adds three parameters from com_sort 2 with com_Single 2,
        /// 3 and 4 in that order. Each add() checks the list limit again, so fewer are added when
        /// the list is nearly full.
        /// </summary>
        private void WaitCommand_1004(object sender, ElapsedEventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (this.CBOX_ParametersList.SelectedIndex < 0)//没有跟随
                {
                    for (int i = 2; i < 5; i++)
                    {
                        this.DATAREC_ParameterSelection.com_sort.SelectedIndex = 2;
                        this.DATAREC_ParameterSelection.com_Single.SelectedIndex = i;
                        this.add();
                    }
                }
            }));
        }

        /// <summary>
        /// Same as WaitCommand_1006 with com_sort 2 and com_Single 1.
        /// </summary>
        private void WaitCommand_1005(object sender, ElapsedEventArgs e)
        {
            int i = 1;
            Dispatcher.Invoke(new Action(() =>
            {
                if (i == 1)
                {
                    if (this.CBOX_ParametersList.SelectedIndex < 0)//没有跟随
                    {
                        DATAREC_ParameterSelection.com_sort.SelectedIndex = 2;
                        DATAREC_ParameterSelection.com_Single.SelectedIndex = 1;
                        this.add();
                        i++;
                    }
                }
                else
                {
                    i = 2;
                }
            }));
        }
        /// <summary>
        /// Same as WaitCommand_1006 with com_sort 1 and com_Single 0.
        /// </summary>
        private void WaitCommand_10010(object sender, ElapsedEventArgs e)
        {
            int i = 1;
            Dispatcher.Invoke(new Action(() =>
            {
                if (i == 1)
                {
                    if (this.CBOX_ParametersList.SelectedIndex < 0)//没有跟随
                    {
                        DATAREC_ParameterSelection.com_sort.SelectedIndex = 1;
                        DATAREC_ParameterSelection.com_Single.SelectedIndex = 0;
                        this.add();
                        i++;
                    }
                }
                else
                {
                    i = 2;
                }
            }));
        }
        /// <summary>
        /// Same selection and check as WaitCommand_1006.
        /// </summary>
        private void WaitCommand_1(object sender, ElapsedEventArgs e)
        {
            int i = 1;
            Dispatcher.Invoke(new Action(() =>
            {
                if (i == 1)
                {
                    if (this.CBOX_ParametersList.SelectedIndex < 0)//没有跟随
                    {
                        DATAREC_ParameterSelection.com_sort.SelectedIndex = 4;
                        DATAREC_ParameterSelection.com_Single.SelectedIndex = 3;
                        this.add();
                        i++;
                    }
                }
                else
                {
                    i = 2;
                }
            }));
        }
        /// <summary>
        /// Same selection and check as WaitCommand_1006.
        /// </summary>
        private void WaitCommand_10033(object sender, ElapsedEventArgs e)
        {
            int i = 1;
            Dispatcher.Invoke(new Action(() =>
            {
                if (i == 1)
                {
                    if (this.CBOX_ParametersList.SelectedIndex < 0)//没有跟随
                    {
                        DATAREC_ParameterSelection.com_sort.SelectedIndex = 4;
                        DATAREC_ParameterSelection.com_Single.SelectedIndex = 3;
                        this.add();
                        i++;
                    }
                }
                else
                {
                    i = 2;
                }
            }));
        }
        /// <summary>
        /// When no list item is selected, adds two parameters in this order, com_sort 3 with
        /// com_Single 4 and then com_sort 2 with com_Single 1, so they take the next two list slots
        /// and labels.
        /// </summary>
        private void WaitCommand_10050(object sender, ElapsedEventArgs e)
        {
            int i = 1;
            Dispatcher.Invoke(new Action(() =>
            {
                if (i == 1)
                {
                    if (this.CBOX_ParametersList.SelectedIndex < 0)//没有跟随
                    {

                        DATAREC_ParameterSelection.com_sort.SelectedIndex = 3;
                        DATAREC_ParameterSelection.com_Single.SelectedIndex = 4;
                        this.add();

                        DATAREC_ParameterSelection.com_sort.SelectedIndex = 2;
                        DATAREC_ParameterSelection.com_Single.SelectedIndex = 1;
                        this.add();
                        i++;
                    }
                }
                else
                {
                    i = 2;
                }
            }));
        }
        /// <summary>
        /// Same as WaitCommand_1006 with com_sort 0 and com_Single 4.
        /// </summary>
        private void WaitCommand_1007(object sender, ElapsedEventArgs e)
        {
            int i = 1;
            Dispatcher.Invoke(new Action(() =>
            {
                if (i == 1)
                {

                    if (this.CBOX_ParametersList.SelectedIndex < 0)//没有跟随
                    {
                        DATAREC_ParameterSelection.com_sort.SelectedIndex = 0;
                        DATAREC_ParameterSelection.com_Single.SelectedIndex = 4;
                        this.add();
                        i++;
                    }
                }
                else
                {
                    i = 2;
                }
            }));
        }
        /// <summary>
        /// When no list item is selected, adds com_sort 0 with com_Single 2 and then with
        /// com_Single 3.
        /// </summary>
        private void WaitCommand_1008(object sender, ElapsedEventArgs e)
        {
            int i = 1;
            Dispatcher.Invoke(new Action(() =>
            {
                if (i == 1)
                {
                    if (this.CBOX_ParametersList.SelectedIndex < 0)//没有跟随
                    {
                        for (i = 2; i < 4; i++)
                        {
                            DATAREC_ParameterSelection.com_sort.SelectedIndex = 0;
                            DATAREC_ParameterSelection.com_Single.SelectedIndex = i;
                            this.add();
                        }
                        i++;
                    }
                }
                else
                {
                    i = 2;
                }
            }));
        }
        /// <summary>
        /// When no list item is selected, adds com_sort 2 with com_Single 1.
        /// </summary>
        private void WaitCommand_10000(object sender, ElapsedEventArgs e)
        {
            int i = 1;
            Dispatcher.Invoke(new Action(() =>
            {
                if (i == 1)
                {

                    if (this.CBOX_ParametersList.SelectedIndex < 0)//没有跟随
                    {
                        DATAREC_ParameterSelection.com_sort.SelectedIndex = 2;
                        DATAREC_ParameterSelection.com_Single.SelectedIndex = 1;
                        this.add();
                    }
                }
                else
                {
                    i = 2;
                }
            }));
        }
        /// <summary>
        /// Same selection and check as WaitCommand_1006.
        /// </summary>
        private void WaitCommand_100000(object sender, ElapsedEventArgs e)
        {
            int i = 1;
            Dispatcher.Invoke(new Action(() =>
            {
                if (i == 1)
                {
                    if (this.CBOX_ParametersList.SelectedIndex < 0)//没有跟随
                    {
                        DATAREC_ParameterSelection.com_sort.SelectedIndex = 4;
                        DATAREC_ParameterSelection.com_Single.SelectedIndex = 3;
                        this.add();
                        i++;
                    }
                }
                else
                {
                    i = 2;
                }
            }));
        }
        /// <summary>
        /// Same three adds as WaitCommand_1004, without the check on the list's selection.
        /// </summary>
        private void test2()
        {
            Dispatcher.Invoke(new Action(() =>
            {

                for (int i = 2; i < 5; i++)
                {
                    DATAREC_ParameterSelection.com_sort.SelectedIndex = 2;
                    DATAREC_ParameterSelection.com_Single.SelectedIndex = i;
                    this.add();
                }
            }));
        }
        /// <summary>
        /// Saves the four label texts, trimmed, and the current item count into static Parameter
        /// fields; the polling thread started by Connect reads them back while Parameter.trigerTest
        /// is set.
        /// </summary>
        public void pNameNum()
        {
            Parameter.pNameDes[0] = lab_ParametersList1.Content.ToString().Trim();
            Parameter.pNameDes[1] = lab_ParametersList2.Content.ToString().Trim();
            Parameter.pNameDes[2] = lab_ParametersList3.Content.ToString().Trim();
            Parameter.pNameDes[3] = lab_ParametersList4.Content.ToString().Trim();
            Parameter.pNameNum = Parameter.Instance.m_OscilloscopeData;
        }
        /// <summary>
        /// Adds one parameter per com_Single index from startIndex up to but not including
        /// stopIndex, all under sortIndext; for example (2, 2, 5) performs the same three adds as
        /// WaitCommand_1004.
        /// </summary>
        private void addItem(int sortIndext, int startIndex, int stopIndex)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                for (int i = startIndex; i < stopIndex; i++)
                {
                    DATAREC_ParameterSelection.com_sort.SelectedIndex = sortIndext;
                    DATAREC_ParameterSelection.com_Single.SelectedIndex = i;
                    this.add();
                }
            }));
        }

        /// <summary>
        /// Applies the layout for Parameter.osciChannel: 1 shows only the chart container, 2 to 4
        /// stack that many 950-wide panes and hide the rest. Any other value changes nothing.
        /// </summary>
        public void func()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (Parameter.osciChannel == 1)
                {
                    ChartContainerControl.Visibility = Visibility.Visible;
                    this.ChartMutiAisel1.Visibility = Visibility.Hidden;
                    this.ChartMutiAisel2.Visibility = Visibility.Hidden;
                    this.ChartMutiAisel3.Visibility = Visibility.Hidden;
                    this.ChartMutiAisel4.Visibility = Visibility.Hidden;
                }
                // The panes are stacked with no gap: each top is the previous top plus the height,
                // for example 75 + 275 = 350.
                if (Parameter.osciChannel == 2)
                {
                    this.ChartMutiAisel1.Visibility = Visibility.Visible;
                    this.ChartMutiAisel1.Height = 275;
                    this.ChartMutiAisel1.Width = 950;
                    Canvas.SetTop(this.ChartMutiAisel1, 75);
                    Canvas.SetLeft(this.ChartMutiAisel1, 0);

                    this.ChartMutiAisel2.Visibility = Visibility.Visible;
                    this.ChartMutiAisel2.Height = 275;
                    this.ChartMutiAisel2.Width = 950;
                    Canvas.SetTop(this.ChartMutiAisel2, 350);
                    Canvas.SetLeft(this.ChartMutiAisel2, 0);

                    ChartContainerControl.Visibility = Visibility.Hidden;
                    this.ChartMutiAisel3.Visibility = Visibility.Hidden;
                    this.ChartMutiAisel4.Visibility = Visibility.Hidden;
                }
                // Three 180-high panes at tops 80, 260 and 440.
                if (Parameter.osciChannel == 3)
                {
                    this.ChartMutiAisel1.Visibility = Visibility.Visible;
                    this.ChartMutiAisel1.Height = 180;
                    this.ChartMutiAisel1.Width = 950;
                    Canvas.SetTop(this.ChartMutiAisel1, 80);
                    Canvas.SetLeft(this.ChartMutiAisel1, 0);

                    this.ChartMutiAisel2.Visibility = Visibility.Visible;
                    this.ChartMutiAisel2.Height = 180;
                    this.ChartMutiAisel2.Width = 950;
                    Canvas.SetTop(this.ChartMutiAisel2, 260);
                    Canvas.SetLeft(this.ChartMutiAisel2, 0);

                    this.ChartMutiAisel3.Visibility = Visibility.Visible;
                    this.ChartMutiAisel3.Height = 180;
                    this.ChartMutiAisel3.Width = 950;
                    Canvas.SetTop(this.ChartMutiAisel3, 440);
                    Canvas.SetLeft(this.ChartMutiAisel3, 0);

                    ChartContainerControl.Visibility = Visibility.Hidden;
                    this.ChartMutiAisel4.Visibility = Visibility.Hidden;
                }
                // Four 130-high panes at tops 80, 210, 340 and 470.
                if (Parameter.osciChannel == 4)
                {
                    this.ChartMutiAisel1.Visibility = Visibility.Visible;
                    this.ChartMutiAisel1.Height = 130;
                    this.ChartMutiAisel1.Width = 950;
                    Canvas.SetTop(this.ChartMutiAisel1, 80);
                    Canvas.SetLeft(this.ChartMutiAisel1, 0);

                    this.ChartMutiAisel2.Visibility = Visibility.Visible;
                    this.ChartMutiAisel2.Height = 130;
                    this.ChartMutiAisel2.Width = 950;
                    Canvas.SetTop(this.ChartMutiAisel2, 210);
                    Canvas.SetLeft(this.ChartMutiAisel2, 0);

                    this.ChartMutiAisel3.Visibility = Visibility.Visible;
                    this.ChartMutiAisel3.Height = 130;
                    this.ChartMutiAisel3.Width = 950;
                    Canvas.SetTop(this.ChartMutiAisel3, 340);
                    Canvas.SetLeft(this.ChartMutiAisel3, 0);

                    this.ChartMutiAisel4.Visibility = Visibility.Visible;
                    this.ChartMutiAisel4.Height = 130;
                    this.ChartMutiAisel4.Width = 950;
                    Canvas.SetTop(this.ChartMutiAisel4, 470);
                    Canvas.SetLeft(this.ChartMutiAisel4, 0);

                    this.ChartContainerControl.Visibility = Visibility.Hidden;
                }
            }));
        }
        /// <summary>
        /// Other placement for one or two channels: with 2, two 760-wide, 235-high panes at left
        /// 525 and tops 105 and 320; with 1, only the chart container. Other channel counts leave
        /// the layout as it is.
        /// </summary>
        public void thc_trans()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (Parameter.osciChannel == 2)
                {
                    this.ChartMutiAisel1.Visibility = Visibility.Visible;
                    this.ChartMutiAisel1.Height = 235;
                    this.ChartMutiAisel1.Width = 760;
                    Canvas.SetTop(this.ChartMutiAisel1, 105);
                    Canvas.SetLeft(this.ChartMutiAisel1, 525);

                    this.ChartMutiAisel2.Visibility = Visibility.Visible;
                    this.ChartMutiAisel2.Height = 235;
                    this.ChartMutiAisel2.Width = 760;
                    Canvas.SetTop(this.ChartMutiAisel2, 320);
                    Canvas.SetLeft(this.ChartMutiAisel2, 525);

                    ChartContainerControl.Visibility = Visibility.Hidden;
                    this.ChartMutiAisel3.Visibility = Visibility.Hidden;
                    this.ChartMutiAisel4.Visibility = Visibility.Hidden;
                }
                else if (Parameter.osciChannel == 1)
                {
                    ChartContainerControl.Visibility = Visibility.Visible;
                    this.ChartMutiAisel1.Visibility = Visibility.Hidden;
                    this.ChartMutiAisel2.Visibility = Visibility.Hidden;
                    this.ChartMutiAisel3.Visibility = Visibility.Hidden;
                    this.ChartMutiAisel4.Visibility = Visibility.Hidden;
                }
            }));
        }
        #region private
        /// <summary>
        /// Filled in the constructor with the four labels in order; ParametersList shows item i in
        /// entry i.
        /// </summary>
        private List<Label> m_listLabelParameter = new List<Label>();
        /// <summary>
        /// Zoom saved by InitiateCharts when axes are frozen, and null otherwise.
        /// </summary>
        private List<RectangleF> m_PreviouseChartZoomRect;
        private Dictionary<List<string>, Dictionary<int, int>> m_Data = new Dictionary<List<string>, Dictionary<int, int>>();
        #region upload/download
        /// <summary>
        /// Id returned by FenreRelCommunication.Register and passed with every SendMessageToServo
        /// call.
        /// </summary>
        private ulong m_CommunicatorId;
        /// <summary>
        /// Makes Connect initialise the selection control once per connection.
        /// </summary>
        private bool m_IsConnected;
        /// <summary>
        /// Set by an ERR reply; makes HandleReplayForDownload ignore the rest of that download.
        /// </summary>
        private bool m_IsErrorOccured;
        /// <summary>
        /// The ARecParam assignments of the running download, one per recording slot.
        /// </summary>
        private List<string> m_CommandsList;
        /// <summary>
        /// Position of the command awaiting a reply; reaching m_CommandsList.Count ends the
        /// download.
        /// </summary>
        private int m_CurrentCommandIndex;
        /// <summary>
        /// Static, so one Disconnect stops the polling loop of every instance.
        /// </summary>
        private static bool tdStatus;
        private void DATAREC_ParameterSelection_Loaded(object sender, RoutedEventArgs e)
        {

        }
        #endregion

        #endregion
        /// <summary>
        /// Set in the constructor to the latest instance.
        /// </summary>
        public static ChartListContainer instance;
    }
}
