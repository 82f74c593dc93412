/*
 * Edits and synchronises a controller's recording length and gap: a period and a millisecond gap
 * in two text boxes, plus a nested parameter list control (DATAREC_ParametersList). Connect
 * queries ARecLength and ARecGap and converts the returned counts for display.
 * DownloadDataToController converts the boxes back to counts and sends them one at a time, each
 * good reply sending the next, then hands over to the parameter list. All replies arrive through
 * one communicator callback, routed by whether the sent command contained '='. Text colour doubles
 * as state: black is in step, royal blue edited, red rejected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using FenreRelServoForUserTools;
using FenreRelCommunications;
using System.IO;

namespace OscilloscopeLibrary
{
    /// <summary>
    /// Interaction logic for DataRecording_GeneralData.xaml
    /// </summary>
    public partial class DataRecording_GeneralData : UserControl
    {
        private ulong m_CommunicatorId;

        /// <summary>
        /// Set by the first ERR reply of a download; while true, HandleReplayForDownload ignores
        /// replies, so the chain stays stopped until StartSendingDataToController clears it.
        /// </summary>
        private bool m_IsErrorOccured;
        /// <summary>
        /// Cleared by Disconnect; upload replies and DownloadDataToController do nothing while
        /// false.
        /// </summary>
        private bool m_IsConnected;

        /// <summary>
        /// Assignment commands built by StartSendingDataToController and sent in list order;
        /// m_CurrentCommandIndex points at the one awaiting a reply.
        /// </summary>
        private List<string> m_CommandsList;

        private int m_CurrentCommandIndex;

        #region Events

        public event SimpleEvent ErrorEvent;

        public event SimpleEvent DataDownloadEndedEvent;

        #endregion


        public DataRecording_GeneralData()
        {
            InitializeComponent();

            // The returned id tags every message sent from this control, and
            // FenreRelCommunicatorEvent receives the replies.
            FenreRelCommunication.Instance.Register(FenreRelCommunicatorEvent, out m_CommunicatorId);

            m_IsErrorOccured = false;

            m_IsConnected = false;

            m_CurrentCommandIndex = 0;

            // The parameter list's end and error events are relayed through this control's own
            // events, so callers subscribe only here.
            DATAREC_ParametersList.DataDownloadEndedEvent += new SimpleEvent(DownloadListEnded);
            DATAREC_ParametersList.ErrorEvent += new SimpleEvent(DownloadListError);
        }


        public void Connect()
        {
            m_IsConnected = true;

            // Invoke is synchronous, so the list is connected before the queries in UploadData go
            // out.
            DATAREC_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => {DATAREC_ParametersList.Connect(); }));

            UploadData();
        }

        /// <summary>
        /// Colours are reset to black, so IsCanExit no longer sees edits or rejections from before
        /// the disconnect.
        /// </summary>
        public void Disconnect(bool isCommunicationError = false)
        {
            
            m_IsConnected = false;

            DATAREC_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { DATAREC_ParametersList.Disconnect(false); }));

            SetAllControlsToBlack();
        }

        private void UploadData()
        {
            FenreRelCommHandler conn = FenreRelConnHandlerList.Instance.GetConnection(FenreRelConnHandlerList.Instance.CurrentConnectionIndex);
            
            // With no current connection nothing is queried and the boxes keep their text.
            if (conn == null)
                return;

            // Neither query contains '=', so both replies go to HandleUploadedMessage. Length is
            // queried first because the gap reply rescales the period using the length count.
            FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, "ARecLength\r", conn, 2000);
            FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, "ARecGap\r", conn, 2000);
        }

        private void HandleUploadedMessage(CommunicatorEventArgs e)
        {
            
            if (!m_IsConnected)
                return;
            
            double number;

            char[] trimChars = { '>', '\r' };

            // An unparsable reply leaves number at 0, which is then displayed.
            double.TryParse(e.MessageFromController.Trim(trimChars), out number);

            if (e.MessageSend.Contains("ARecLength"))
                TBOX_RecordingPeriod.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                    {
                        TBOX_RecordingPeriod.Text = number.ToString("F03");
                        // The raw count is kept in DataContext because the ARecGap reply
                        // overwrites the text with a time and needs the count again.
                        TBOX_RecordingPeriod.DataContext = number;
                        TBOX_RecordingPeriod.Foreground = System.Windows.Media.Brushes.Black;
                    }));
            else if (e.MessageSend.Contains("ARecGap"))
            {
                double timeGap = 0;

                TBOX_RecordingGap.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                    {
                        // Gap counts are controller cycles; dividing by the loop sample rate and
                        // multiplying by 1000 gives milliseconds, e.g. 4 counts at a rate of 16000
                        // is 0.25.
                        timeGap = number / FenreRelControllerIdentityContainer.Instance.CurrentLoopSampleRate * 1000;

                        TBOX_RecordingGap.Text = timeGap.ToString("F03");

                        TBOX_RecordingGap.Foreground = System.Windows.Media.Brushes.Black;
                    }));

                // Invoke blocks until the lambda above has run, so timeGap already holds the
                // converted gap here.
                TBOX_RecordingPeriod.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                    {
                        double sampleCounts = 0;

                        if (TBOX_RecordingPeriod.DataContext != null)
                            sampleCounts = (double)TBOX_RecordingPeriod.DataContext;
                        else
                            double.TryParse(TBOX_RecordingPeriod.Text, out sampleCounts);

                        // Length count times gap in milliseconds, divided by 1000, gives the
                        // period in seconds: 500 counts at 0.25 ms shows 0.125. A gap of 0 shows a
                        // period of 0.
                        sampleCounts = sampleCounts / 1000 * timeGap;

                        TBOX_RecordingPeriod.Text = sampleCounts.ToString("F03");
                    }));
            }
                
        }

        public void DownloadDataToController()
        {
            // Does nothing while disconnected, and no event is raised.
            if (!m_IsConnected)
                return;

            StartSendingDataToController();
        }

        private void StartSendingDataToController()
        {
            // Clearing the flag re-enables HandleReplayForDownload after an earlier ERR.
            m_IsErrorOccured = false;

            m_CurrentCommandIndex = 0;

            m_CommandsList = new List<string>();

            List<ParameterData> parametersDataList = new List<ParameterData>();

            DATAREC_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { parametersDataList = DATAREC_ParametersList.ParametersDataList; }));

            double period = 0;

            // Unparsable text leaves period or gap at 0.
            TBOX_RecordingPeriod.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { double.TryParse(TBOX_RecordingPeriod.Text, out period); }));

            double gap = 0;

            TBOX_RecordingGap.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { double.TryParse(TBOX_RecordingGap.Text, out gap); }));

            // Recording gap
            gap = (int)(gap / 1000 * FenreRelControllerIdentityContainer.Instance.CurrentLoopSampleRate + 0.5);


            // The period is turned back into counts by dividing by one gap's length in seconds.
            // With period 0.125, gap 0.25 ms and rate 16000: gap counts are 4, each 0.00025 s, so
            // 0.125 / 0.00025 + 0.5 truncates to 500. With a gap of 0 the period value itself is
            // sent, truncated.
            int periodCount = (int)period;

            if (gap != 0)
                periodCount = (int)(period / (gap / FenreRelControllerIdentityContainer.Instance.CurrentLoopSampleRate) + 0.5);

            // Both commands contain '=', so their replies go to HandleReplayForDownload; length is
            // sent before gap.
            string commStr = "ARecLength=" + periodCount.ToString() + "\r";

            m_CommandsList.Add(commStr);

            commStr = "ARecGap=" + gap.ToString() + "\r";

            m_CommandsList.Add(commStr);

            // Only the first command is sent here; each later one is sent from the reply handler.
            SendMessageToController();
        }

        /// <summary>
        /// Returns recording length in Counts
        /// </summary>
        public int GetRecordingLength()
        {
            // gapCounts is truncated to whole cycles here, as in StartSendingDataToController, so
            // the two results agree.
            double gapCounts = (int)(RecordingGap / 1000 * FenreRelControllerIdentityContainer.Instance.CurrentLoopSampleRate + 0.5);
            int periodCount = (int)RecordingPriod;

            if (gapCounts != 0)
                periodCount = (int)(RecordingPriod / (gapCounts / FenreRelControllerIdentityContainer.Instance.CurrentLoopSampleRate) + 0.5);

            return periodCount;
        }

        /// <summary>
        /// Returns recording gap in Counts
        /// </summary>
        public int GetRecordingGap()
        {
            // Milliseconds to cycle counts, rounded to nearest: 0.25 ms at a rate of 16000 gives
            // 4.5, truncated to 4.
            return (int)((RecordingGap / 1000) * FenreRelControllerIdentityContainer.Instance.CurrentLoopSampleRate + 0.5);
        }


        private void DownloadingEnded()
        {
            if (!m_IsConnected)
                return;

            // Once both settings are accepted the parameter list runs its own download; its end or
            // error event finishes the sequence through DownloadListEnded or DownloadListError.
            DATAREC_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { DATAREC_ParametersList.DownloadDataToController(); }));
        }




        private void DownloadListError(object sender, FenreRelSimpleEventArgs e)
        {
            // The list's sender and arguments are passed on unchanged.
            if (ErrorEvent != null)
                ErrorEvent(sender, e);
        }

        private void DownloadListEnded(object sender, FenreRelSimpleEventArgs e)
        {
            if (DataDownloadEndedEvent != null)
                DataDownloadEndedEvent(this, new FenreRelSimpleEventArgs("General Data"));

            SetAllControlsToBlack();
        }


        private void SendMessageToController()
        {
            // The index reaching the end means every command got a reply without ERR.
            if (m_CurrentCommandIndex >= m_CommandsList.Count)
            {
                DownloadingEnded();

                return;
            }
            
            FenreRelCommHandler conn = FenreRelConnHandlerList.Instance.GetConnection(FenreRelConnHandlerList.Instance.CurrentConnectionIndex);

            // Without a connection the sequence stops here and no event is raised.
            if (conn == null)
                return;

            FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, m_CommandsList[m_CurrentCommandIndex], conn, 2000);
        }

        private void HandleReplayForDownload(CommunicatorEventArgs e)
        {
            if (m_IsErrorOccured)
                return;
            
            // A reply containing ERR stops the chain: the index does not advance and no further
            // command is sent.
            if (e.MessageFromController.Contains("ERR"))
            {
                m_IsErrorOccured = true;

                HandlerErrorFromController(e);
            }
            else
            {
                if (e.MessageSend.Contains("RecLength"))
                    TBOX_RecordingPeriod.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { TBOX_RecordingPeriod.Foreground = System.Windows.Media.Brushes.Black; }));
                else if (e.MessageSend.Contains("RecGap"))
                    TBOX_RecordingGap.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { TBOX_RecordingGap.Foreground = System.Windows.Media.Brushes.Black; }));

                // Advancing only on a good reply keeps a single command in flight at a time.
                m_CurrentCommandIndex++;

                SendMessageToController();
            }
        }

        

        private void HandlerErrorFromController(CommunicatorEventArgs e)
        {
            // Matching on the sent command turns the rejected box red; a command containing
            // RecParam marks the parameter list instead.
            if (e.MessageSend.Contains("RecLength"))
                TBOX_RecordingPeriod.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { TBOX_RecordingPeriod.Foreground = System.Windows.Media.Brushes.Red; }));
            else if (e.MessageSend.Contains("RecGap"))
                TBOX_RecordingGap.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { TBOX_RecordingGap.Foreground = System.Windows.Media.Brushes.Red; }));
            else if (e.MessageSend.Contains("RecParam"))
                DATAREC_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { DATAREC_ParametersList.SetListRed(); }));

            if (ErrorEvent != null)
                ErrorEvent(this, new FenreRelSimpleEventArgs(e.MessageSend + "///" + e.MessageFromController));
        }


        private void ReceivedMessagHandler(CommunicatorEventArgs e)
        {
            // Queries have no '=' and assignments do, which is how upload replies are told apart
            // from download replies.
            if (!e.MessageSend.Contains("="))
                HandleUploadedMessage(e);
            else
                HandleReplayForDownload(e);
            
        }

        #region Communicator Event

        private void FenreRelCommunicatorEvent(object sender, CommunicatorEventArgs e)
        {
            switch (e.TheEventType)
            {
                case CommunicatorEventArgs.EventType.ReceivedMessage:
                    ReceivedMessagHandler(e);
                    break;
                case CommunicatorEventArgs.EventType.TimeOut:
                    // A timeout raises ErrorEvent but neither advances nor resets the download
                    // index, so a download in progress sends nothing more. Other event types are
                    // ignored.
                    if (ErrorEvent != null)
                        ErrorEvent(this, new FenreRelSimpleEventArgs("Timeout"));

                    break;
            }
        }
        #endregion


        #region Properties

        public double RecordingPriod
        {
            get
            {
                double number = 0;

                bool ret = false;

                // Reading through the box's dispatcher lets the getter run from a non-UI thread;
                // unparsable text returns -1.
                TBOX_RecordingPeriod.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { ret = double.TryParse(TBOX_RecordingPeriod.Text, out number); }));

                if (!ret)
                    return -1;

                return number;
            }
            // The setter touches the box directly, so it must be called on the UI thread.
            set { TBOX_RecordingPeriod.Text = value.ToString(); }
        }

        public double RecordingGap
        {
            get
            {
                double number = 0;

                bool ret = false;

                TBOX_RecordingGap.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { ret = double.TryParse(TBOX_RecordingGap.Text, out number); }));

                if (!ret)
                    return -1;

                return number;
            }
            set { TBOX_RecordingGap.Text = value.ToString(); }
        }

        public int ControllerRecordingGap
        {
            get
            {
                double number = 0;

                bool ret = false;

                TBOX_RecordingGap.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { ret = double.TryParse(TBOX_RecordingGap.Text, out number); }));

                if (!ret)
                    return -1;

                // Same millisecond-to-count conversion as GetRecordingGap, but unparsable text
                // returns -1 directly.
                return (int)(number / 1000 * FenreRelControllerIdentityContainer.Instance.CurrentLoopSampleRate + 0.5);
            }
        }

        public List<ParameterData> ParametersDataList
        {
            get
            {
                List<ParameterData> pList = null;

                // Read on the list's dispatcher so callers off the UI thread can fetch it.
                DATAREC_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { pList = DATAREC_ParametersList.ParametersDataList; }));

                return pList;
            }
        }


        #endregion


        private void SetAllControlsToBlack()
        {
            TBOX_RecordingPeriod.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { TBOX_RecordingPeriod.Foreground = System.Windows.Media.Brushes.Black; }));
            TBOX_RecordingGap.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { TBOX_RecordingGap.Foreground = System.Windows.Media.Brushes.Black; }));

            // The parameter list resets its own colours as well.
            DATAREC_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { DATAREC_ParametersList.SetForgroundToBlack(); }));
        }


        public void WriteDataToFile(ref StreamWriter fileWriter)
        {
            fileWriter.WriteLine("");

            // Each setting is written as a label and value separated by a comma.
            fileWriter.WriteLine("Recording Period:," + RecordingPriod.ToString());
            fileWriter.WriteLine("Recording Gap:," + RecordingGap.ToString());

            // A ref parameter cannot be used inside a lambda, so a local copy is handed to the
            // list and copied back afterwards, in case the list replaced the writer.
            StreamWriter listFileWriter = fileWriter;

            DATAREC_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                {
                    DATAREC_ParametersList.WriteDataToFile(ref listFileWriter);
                }));

            fileWriter = listFileWriter;
        }

        private void TBOX_RecordingPeriod_KeyUp(object sender, KeyEventArgs e)
        {
            // Tab and left Shift are ignored so moving focus with Tab or Shift+Tab does not mark
            // the box as edited.
            if ((e.Key == Key.Tab) || (e.Key == Key.LeftShift))
                return;

            // Royal blue marks an edit not yet downloaded; IsCanExit treats it as pending.
            TBOX_RecordingPeriod.Foreground = System.Windows.Media.Brushes.RoyalBlue;
        }

        private void TBOX_RecordingGap_KeyUp(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Tab) || (e.Key == Key.LeftShift))
                return;

            TBOX_RecordingGap.Foreground = System.Windows.Media.Brushes.RoyalBlue;
        }

        public void Clear()
        {
            DATAREC_ParametersList.Clear();

            // The boxes are set directly here, so Clear must run on the UI thread.
            TBOX_RecordingPeriod.Text = "";

            TBOX_RecordingGap.Text = "";
        }


        public bool IsCanExit
        {
            get
            {
                // Starts true and is ANDed with the list's answer and each box's state; a box in
                // royal blue (edited) or red (rejected) makes the result false.
                bool isCanExits = true;

                DATAREC_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                    {
                        isCanExits &= DATAREC_ParametersList.IsCanExit;
                    }));

                TBOX_RecordingPeriod.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                    {
                        bool ret = (TBOX_RecordingPeriod.Foreground != System.Windows.Media.Brushes.RoyalBlue) && (TBOX_RecordingPeriod.Foreground != System.Windows.Media.Brushes.Red);

                        isCanExits &= ret;
                    }));

                TBOX_RecordingGap.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                    {
                        bool ret = (TBOX_RecordingGap.Foreground != System.Windows.Media.Brushes.RoyalBlue) && (TBOX_RecordingGap.Foreground != System.Windows.Media.Brushes.Red);

                        isCanExits &= ret;
                    }));

                return isCanExits;
            }
        }

        public void SetRecordingData(RcordingDataContainer data)
        {
            // Period and Gap are shown with default number formatting, not the three decimals used
            // for controller replies.
            TBOX_RecordingPeriod.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { TBOX_RecordingPeriod.Text = data.Period.ToString(); }));
            TBOX_RecordingGap.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { TBOX_RecordingGap.Text = data.Gap.ToString(); }));

            DATAREC_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => { DATAREC_ParametersList.SetRecordingData(data); }));
        }
    }
}
