/*
 * A WPF control that keeps an ordered list of recording parameters and keeps it in step with the
 * servo controller through one communicator registration. The user edits the list with a parameter
 * selector. Upload sends one query per recording slot, and every non-empty reply appends an item.
 * Download turns the list into one assignment command per slot and sends them one at a time, each
 * next command going out only after the previous reply. The list's foreground colour records the
 * state: RoyalBlue for unsent edits, Red after a controller error, Black once in step. IsCanExit
 * reads that colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Media;
using System.IO;
using FenreRelCommunications;
using FenreRelServoForUserTools;

namespace OscilloscopeLibrary
{
    /// <summary>
    /// Interaction logic for DataRecording_ParametersList.xaml
    /// </summary>
    public partial class DataRecording_ParametersList : System.Windows.Controls.UserControl
    {
        public event SimpleEvent ErrorEvent;
        public event SimpleEvent DataDownloadEndedEvent;

        /// <summary>
        /// Id returned by Register in the constructor. Every message is sent under it, so the
        /// replies come back to ZeroErrCommunicatorEvent.
        /// </summary>
        private UInt64 m_CommunicatorId;
        private bool m_IsConnected;
        /// <summary>
        /// Set on the first reply that contains ERR during a download, so that later replies are
        /// ignored and the command chain stops.
        /// </summary>
        private bool m_IsErrorOccured;
        /// <summary>
        /// Download queue holding one assignment command per recording slot. m_CurrentCommandIndex
        /// points at the command waiting for its reply.
        /// </summary>
        private List<string> m_CommandsList;
        private int m_CurrentCommandIndex;

        public DataRecording_ParametersList()
        {
            InitializeComponent();

            FenreRelCommunication.Instance.Register(ZeroErrCommunicatorEvent, out m_CommunicatorId);
            m_IsConnected = false;
        }

        public void Connect()
        {
            // The selector is initialised only on the first Connect after construction or after a
            // Disconnect. The upload runs on every call.
            if (!m_IsConnected)
            {
                m_IsConnected = true;
                DATAREC_ParameterSelection.Init();
            }

            UploadData();

        }

        public void Disconnect(bool isCommunicationError = false)
        {
            // Clearing the flag makes the next Connect initialise the selector again. Black drops
            // any pending-edit or error mark.
            m_IsConnected = false;
            CBOX_ParametersList.Foreground = Brushes.Black;
        }

        private void BTN_Add_Click(object sender, RoutedEventArgs e)
        {

            //Select only MaxNumberOfVectorsForRecording items
            if (CBOX_ParametersList.Items.Count >= FenreRelControllerIdentityContainer.Instance.MaxNumberOfVectorsForRecording)
            {
                System.Windows.Forms.MessageBox.Show("请选择" + FenreRelControllerIdentityContainer.Instance.MaxNumberOfVectorsForRecording + "参数", "Tips");
                return;
            }

            if (DATAREC_ParameterSelection.ParameterData == null) return;

            // Empty Items are also defined
            ParameterData newParam = new ParameterData();
            newParam.ParameterFullData = DATAREC_ParameterSelection.ParameterData;
            newParam.ParameterAxis = DATAREC_ParameterSelection.AxisLetter;
            // Stays 0 when the selector's ArrayIndex is negative, which is treated as no index.
            newParam.ParameterIndex = 0;

            if (DATAREC_ParameterSelection.ArrayIndex >= 0)
            {
                // Any index is rejected for a non-array parameter. For an array, an index equal to
                // MaxArrayIndex is still accepted. With MaxArrayIndex 3, index 3 passes and index
                // 4 is rejected.
                if (newParam.ParameterFullData.IsArray == FenreRelControllerData.BoolData.False || DATAREC_ParameterSelection.ArrayIndex > newParam.ParameterFullData.MaxArrayIndex)
                {
                    // Parameter.comboboxStyle only chooses which of the two message texts is
                    // shown; both paths abort the add.
                    if (!Parameter.comboboxStyle)
                    {
                        System.Windows.Forms.MessageBox.Show("索引超出范围", "提示");
                        return;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Index out of range", "Tips");
                        return;
                    }
                }

                newParam.ParameterIndex = DATAREC_ParameterSelection.ArrayIndex;
            }

            // Infact ListBox item is being defined as ParameterData type not ListBoxItem!
            CBOX_ParametersList.Items.Add(newParam);
            // RoyalBlue marks edits not yet downloaded, which also makes IsCanExit false.
            CBOX_ParametersList.Foreground = Brushes.RoyalBlue;
        }

        private void BTN_Remove_Click(object sender, RoutedEventArgs e)
        {
            if (CBOX_ParametersList.SelectedIndex < 0) return;
            CBOX_ParametersList.Items.RemoveAt(CBOX_ParametersList.SelectedIndex);
            CBOX_ParametersList.Foreground = Brushes.RoyalBlue;
        }

        private void CBOX_ParametersList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CBOX_ParametersList.SelectedIndex < 0)
                return;

            ParameterData selectedParam = (ParameterData)CBOX_ParametersList.SelectedItem;
            DATAREC_ParameterSelection.ParameterData = selectedParam.ParameterFullData;
            DATAREC_ParameterSelection.AxisLetter = selectedParam.ParameterAxis;
            // An index of 0 is not pushed, so the selector keeps whatever array index it showed
            // before.
            if (selectedParam.ParameterIndex > 0)
                DATAREC_ParameterSelection.ArrayIndex = selectedParam.ParameterIndex;
        }

        private void BTN_Update_Click(object sender, RoutedEventArgs e)
        {
            if (CBOX_ParametersList.SelectedIndex < 0) return;
            int selectedParamIndex = CBOX_ParametersList.SelectedIndex;
            // Unlike Add, Update has no count check, because it replaces an item in place and
            // never grows the list.
            if (DATAREC_ParameterSelection.ParameterData == null) return;

            ParameterData newParam = new ParameterData();
            newParam.ParameterFullData = DATAREC_ParameterSelection.ParameterData;
            newParam.ParameterAxis = DATAREC_ParameterSelection.AxisLetter;

            if (DATAREC_ParameterSelection.ArrayIndex >= 0)
            {
                if (newParam.ParameterFullData.IsArray == FenreRelControllerData.BoolData.False || DATAREC_ParameterSelection.ArrayIndex > newParam.ParameterFullData.MaxArrayIndex)
                {
                    if (!Parameter.comboboxStyle)
                    {
                        System.Windows.Forms.MessageBox.Show("参数索引超出范围", "提示");
                        return;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Parameter index is out of range", "Tips");
                        return;
                    }
                }

                newParam.ParameterIndex = DATAREC_ParameterSelection.ArrayIndex;
            }

            // Replaces the item in the same position, so the order of slots sent during download
            // is kept.
            CBOX_ParametersList.Items[selectedParamIndex] = newParam;
            CBOX_ParametersList.Foreground = Brushes.RoyalBlue;
            // Reselects the same row so the edited entry stays selected after the replacement.
            CBOX_ParametersList.SelectedIndex = selectedParamIndex;
        }

        public void SetForgroundToBlack()
        {
            CBOX_ParametersList.Foreground = Brushes.Black;
        }

        public void WriteDataToFile(ref StreamWriter fileWriter)
        {
            List<ParameterData> paramDataList = ParametersDataList;

            // Writes a count header, then one line per item using ParameterData.ToString, in list
            // order.
            fileWriter.WriteLine("Number Of Parameters:, " + paramDataList.Count.ToString());
            fileWriter.WriteLine("Parameters List:");
            foreach (ParameterData currentData in paramDataList)
            {
                fileWriter.WriteLine(currentData.ToString());
            }
        }

        public List<ParameterData> ParametersDataList
        {
            get
            {
                List<ParameterData> parametersDataList = new List<ParameterData>();

                // Blocks until the dispatcher has copied the items, so callers off the UI thread
                // get a snapshot list, not the live item collection.
                CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    foreach (ParameterData currentData in CBOX_ParametersList.Items)
                    {
                        parametersDataList.Add(currentData);
                    }
                }));

                return parametersDataList;
            }
            set
            {
                List<ParameterData> parametersDataList = value;

                CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    // The setter replaces every item with the given list in one dispatcher call.
                    CBOX_ParametersList.Items.Clear();

                    foreach (ParameterData currentData in parametersDataList)
                    {
                        CBOX_ParametersList.Items.Add(currentData);
                    }
                }));
            }
        }
        public void Clear()
        {
            DATAREC_ParameterSelection.Clear();
            CBOX_ParametersList.Items.Clear();
        }

        public void SetListRed()
        {
            CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                CBOX_ParametersList.Foreground = Brushes.Red;
            }));
        }

        public bool IsCanExit
        {
            get
            {
                bool isCanExit = true;
                CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    // Compares against the shared Brushes instances by reference. Exit is allowed
                    // only when the list is neither pending (RoyalBlue) nor in error (Red).
                    bool stateFlag = (CBOX_ParametersList.Foreground != Brushes.RoyalBlue) && (CBOX_ParametersList.Foreground != Brushes.Red);
                    isCanExit &= stateFlag;
                }));

                return isCanExit;
            }
        }

        private void UploadData()
        {
            FenreRelCommHandler currentCommunication = FenreRelConnHandlerList.Instance.GetConnection(FenreRelConnHandlerList.Instance.CurrentConnectionIndex);
            // With no current connection, the method returns before clearing the list, so nothing
            // changes.
            if (currentCommunication == null)
            {
                return;
            }

            CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                CBOX_ParametersList.Items.Clear();
                CBOX_ParametersList.Foreground = Brushes.Black;
            }));

            // Queries the slots 1 to the maximum, one message each. Replies arrive asynchronously
            // through ZeroErrCommunicatorEvent. Each reply is appended in arrival order, so empty
            // slots leave no gap.
            for (int paramIndex = 1; paramIndex <= FenreRelControllerIdentityContainer.Instance.MaxNumberOfVectorsForRecording; paramIndex++)
            {
                FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, "ARecParam[" + paramIndex.ToString() + "]\r", currentCommunication, 2000);
            }
        }

        private void HandleUploadedMessage(CommunicatorEventArgs e)
        {
            char[] trimmer = { '>', '\r' };
            // Strips the listed characters from both ends. For example, "123\r>" becomes "123".
            string parameterDefinitionStr = e.MessageFromController.Trim(trimmer);
            int paramCanDef;
            // A failed parse leaves 0, so an unreadable reply is treated the same as an empty
            // slot.
            int.TryParse(parameterDefinitionStr, out paramCanDef);

            // If no parameter was assigned
            if (paramCanDef == 0)
                return;

            ParameterData paramData = ParameterCanDescriptionHandler.ParameterDataFromCanDescription(paramCanDef);

            // Read, add, then write back through the property, which takes two dispatcher calls
            // and rebuilds all the items.
            List<ParameterData> list = ParametersDataList;
            list.Add(paramData);
            ParametersDataList = list;
        }

        public void DownloadDataToController()
        {
            StartSendingDataToController();
        }

        private void StartSendingDataToController()
        {
            m_IsErrorOccured = false;
            m_CurrentCommandIndex = 0;

            m_CommandsList = new List<string>();

            List<ParameterData> currentParameterDataList = ParametersDataList;

            // An empty list raises ErrorEvent and sends nothing, and DataDownloadEndedEvent is not
            // raised.
            if (currentParameterDataList.Count == 0)
            {
                if (ErrorEvent != null)
                {
                    ErrorEvent(this, new FenreRelSimpleEventArgs("No parameters were selected"));
                }
                return;
            }

            // Always builds exactly the maximum number of commands and pads missing slots with 0.
            // With a maximum of 4 and two items a and b, it produces ARecParam[1]=a, [2]=b, [3]=0
            // and [4]=0.
            for (int paramIndex = 0; paramIndex < FenreRelControllerIdentityContainer.Instance.MaxNumberOfVectorsForRecording; paramIndex++)
            {
                ParameterData paramData = null;
                if (paramIndex < currentParameterDataList.Count)
                {
                    paramData = currentParameterDataList[paramIndex];
                }

                int paramCanDefinition = 0;
                if (paramData == null)
                {
                    paramCanDefinition = 0;
                }
                else
                {
                    paramCanDefinition = ParameterCanDescriptionHandler.CanDescriptionFromParameterData(paramData);
                }

                string paramCommand = "ARecParam[" + (paramIndex + 1).ToString() + "]=" + paramCanDefinition + "\r";
                m_CommandsList.Add(paramCommand);
            }

            // Sends only the first command; each later one is sent from HandleReplayForDownload.
            SendMessageToController();
        }

        private void DownloadingEnded()
        {
            if (DataDownloadEndedEvent != null)
            {
                DataDownloadEndedEvent(this, new FenreRelSimpleEventArgs("General Data"));
            }

            CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                CBOX_ParametersList.Foreground = Brushes.Black;
            }));
        }

        private void SendMessageToController()
        {
            // Once the cursor passes the last command, the download is complete.
            if (m_CurrentCommandIndex >= m_CommandsList.Count)
            {
                DownloadingEnded();
                return;
            }

            FenreRelCommHandler currentCommunication = FenreRelConnHandlerList.Instance.GetConnection(FenreRelConnHandlerList.Instance.CurrentConnectionIndex);
            // With no connection, the chain stops silently without raising DataDownloadEndedEvent,
            // and the list keeps its colour.
            if (currentCommunication == null)
            {
                return;
            }
            FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, m_CommandsList[m_CurrentCommandIndex], currentCommunication, 2000);
        }

        private void HandleReplayForDownload(CommunicatorEventArgs e)
        {
            // After the first error, replies for later commands are dropped and no further command
            // is sent.
            if (m_IsErrorOccured)
            {
                return;
            }

            if (e.MessageFromController.Contains("ERR"))
            {
                m_IsErrorOccured = true;
                HandlerErrorFromController(e);
                return;
            }

            CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                CBOX_ParametersList.Foreground = Brushes.Black;
            }));

            // Advancing the cursor here, after a reply without ERR, keeps exactly one command
            // waiting on the controller at a time.
            m_CurrentCommandIndex += 1;
            SendMessageToController();
        }

        private void HandlerErrorFromController(CommunicatorEventArgs e)
        {
            CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                CBOX_ParametersList.Foreground = Brushes.Red;
            }));

            if (ErrorEvent != null)
            {
                // The error text joins the command that was sent and the controller's reply with
                // "///".
                ErrorEvent(this, new FenreRelSimpleEventArgs(e.MessageSend + "///" + e.MessageFromController));
            }
        }

        private void ReceivedMessagHandler(CommunicatorEventArgs e)
        {
            // Upload queries contain no "=" and download assignments always do, so the sent text
            // alone tells which flow the reply belongs to.
            if (!e.MessageSend.Contains("="))
            {
                // Message is related to uploading operation
                HandleUploadedMessage(e);
            }
            else
            {
                // Message is related to downloading something
                HandleReplayForDownload(e);
            }
        }

        private void ZeroErrCommunicatorEvent(object sender, CommunicatorEventArgs e)
        {
            switch (e.TheEventType)
            {
                case CommunicatorEventArgs.EventType.Replay:
                    {
                        ReceivedMessagHandler(e);
                        break;
                    }
                // A timeout only raises ErrorEvent. During a download the cursor does not advance,
                // so no further command is sent. Other event types are ignored.
                case CommunicatorEventArgs.EventType.Timeout:
                    {
                        if (ErrorEvent != null)
                        {
                            ErrorEvent(this, new FenreRelSimpleEventArgs("Timeout"));
                        }
                        break;
                    }
            }
        }

        public void SetRecordingData(RcordingDataContainer data)
        {
            CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                CBOX_ParametersList.Items.Clear();
            }));

            // Each CAN description is turned into a ParameterData on the dispatcher and appended
            // in the container's order. The colour is not changed.
            foreach (int canDescription in data.RecordingParameters)
            {
                CBOX_ParametersList.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    ParameterData paramData = ParameterCanDescriptionHandler.ParameterDataFromCanDescription(canDescription);

                    CBOX_ParametersList.Items.Add(paramData);
                }));
            }
        }
    }
}
