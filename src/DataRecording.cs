/*
 * A WPF control for setting up a recording on a servo controller. It has three jobs: choosing a
 * trigger source (a message from a category list, an axis letter and an optional array index),
 * holding the trigger fields and the recording length and gap, and starting, stopping or forcing a
 * recording by raising events or sending text commands. The trigger source box holds parameter
 * text while on screen, but it holds a CAN number while a download is running;
 * ParameterCanDescriptionHandler converts between the two. Foreground colour marks edit state:
 * RoyalBlue means edited but not yet written, Red is checked by TriggerIsCanExit alongside it, and
 * Black means in sync. Most accessors go through Dispatcher.Invoke so other threads can call them;
 * the period and gap are converted to and from sample counts using CurrentLoopSampleRate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using FenreRelServoForUserTools;

using FenreRelCommunications;

using MessageBox = System.Windows.Forms.MessageBox;

namespace OscilloscopeLibrary
{
    /// <summary>
    /// Interaction logic for DataRecording.xaml
    /// </summary>
    public partial class DataRecording : UserControl
    {
        #region properties

        /// <summary>
        /// Returns an empty string when no message is selected, so callers must handle the empty
        /// case.
        /// </summary>
        public string SelectedMessage
        {
            get
            {
                string mnemonic = "";

                if (CBOX_SelectMessages.SelectedIndex >= 0)
                {
                    mnemonic = (string)CBOX_SelectMessages.SelectedItem;
                }
                return mnemonic;
            }
            set
            {
                // The data is looked up by the upper-cased mnemonic, and the stored Mnemonic is
                // then used to search the list, so the caller's casing does not matter for the
                // final IndexOf.
                FenreRelControllerData data = m_MessagesDataContainer.MnemonicToData[value.ToUpper()];

                // Moves the category box to the entry whose category is named All before picking
                // the message. This loop does not break, so if several entries are named All, the
                // last one is selected.
                for (int i = 0; i < CBOX_SelectMessagesCategory.Items.Count; i++)
                {
                    ComboBoxItem item = CBOX_SelectMessagesCategory.Items[i] as ComboBoxItem;

                    if (item != null)
                    {
                        FenreRelMessageCategory category = item.Content as FenreRelMessageCategory;
                        if (category != null)
                        {
                            if (category.CategoryName == "All")
                            {
                                CBOX_SelectMessagesCategory.SelectedIndex = i;
                            }
                        }
                    }
                }
                // IndexOf returns -1 when the mnemonic is not in the message list, and setting
                // SelectedIndex to -1 clears the selection.
                CBOX_SelectMessages.SelectedIndex = CBOX_SelectMessages.Items.IndexOf(data.Mnemonic);
            }
        }

        /// <summary>
        /// Write-only. The container is stored first and InitCategories runs straight after, so the
        /// categories are built from the new container.
        /// </summary>
        public FenreRelControllerDataContainer MessagesDataContainer
        {
            set
            {
                m_MessagesDataContainer = value;
                InitCategories();
            }
        }

        /// <summary>
        /// Unlike the setter of SelectedMessage, this stops at the first category named All.
        /// </summary>
        public void SetCategoryToAll()
        {
            for (int i = 0; i < CBOX_SelectMessagesCategory.Items.Count; i++)
            {
                ComboBoxItem item = CBOX_SelectMessagesCategory.Items[i] as ComboBoxItem;

                if (item != null)
                {
                    FenreRelMessageCategory category = item.Content as FenreRelMessageCategory;
                    if (category != null)
                    {
                        if (category.CategoryName == "All")
                        {
                            CBOX_SelectMessagesCategory.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the message in the shared FenreRelControllerDataContainer.Instance, not in
        /// m_MessagesDataContainer. For an array message with MaxArrayIndex 8, the index box
        /// becomes editable and the label reads "1 - 8"; otherwise the box is locked and both texts
        /// are cleared.
        /// </summary>
        private void MessageSelectionChangedEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            FenreRelControllerData data;

            data = FenreRelControllerDataContainer.Instance.MnemonicToData[SelectedMessage.ToUpper()];

            if (data.IsArray == FenreRelControllerData.BoolData.True)
            {
                TBOX_SelectIndex.IsReadOnly = false;
                LABLE_SelectIndexRange.Content = "1 - " + data.MaxArrayIndex.ToString();
            }
            else
            {
                TBOX_SelectIndex.IsReadOnly = true;
                TBOX_SelectIndex.Text = "";
                LABLE_SelectIndexRange.Content = "";
            }
        }

        /// <summary>
        /// SelectionClear undoes this: it empties the boxes and disconnects the axis combo box.
        /// </summary>
        public void Init()
        {
            InitCategories();
            CBOX_SelectAxis.Connect();
        }

        /// <summary>
        /// Returns null when the shared dictionary has not been built yet; otherwise each read is a
        /// fresh lookup by the selected mnemonic.
        /// </summary>
        public FenreRelControllerData ParameterData
        {
            get
            {
                if (FenreRelControllerDataContainer.Instance.MnemonicToData == null)
                {
                    return null;
                }

                return FenreRelControllerDataContainer.Instance
                    .MnemonicToData[SelectedMessage.ToUpper()];
            }
            set
            {
                // Goes through SelectedMessage, so setting a parameter also switches the category
                // to All.
                SelectedMessage = value.Mnemonic;
            }
        }

        /// <summary>
        /// The getter returns the combo box text; the setter picks an entry by position, not by
        /// text.
        /// </summary>
        public string AxisLetter
        {
            get
            {
                return CBOX_SelectAxis.Text;
            }
            set
            {
                // A null or empty value leaves the current axis unchanged.
                if (value == null || value == "")
                {
                    return;
                }

                // Only the first character counts, and it maps to an index by its distance from
                // 'A': "A" gives 0 and "C" gives 2.
                char ch = value[0];
                ch = (char)(ch - 'A');
                int axis = ch;

                CBOX_SelectAxis.SelectedIndex = axis;
            }
        }

        /// <summary>
        /// Returns -1 for a non-array message. For an array message, text that fails to parse gives
        /// 0, because TryParse sets its output to 0 on failure.
        /// </summary>
        public int ArrayIndex
        {
            get
            {
                if (FenreRelControllerDataContainer.Instance.MnemonicToData[SelectedMessage.ToUpper()].IsArray
                    == FenreRelControllerData.BoolData.False)
                {
                    return -1;
                }

                Int32.TryParse(TBOX_SelectIndex.Text, out int index);

                return index;
            }
            set
            {
                TBOX_SelectIndex.Text = value.ToString();
            }
        }

        #endregion

        #region communication control methods

        /// <summary>
        /// Clears the index text and both message lists, and disconnects the axis combo box; Init
        /// reconnects it.
        /// </summary>
        public void SelectionClear()
        {
            TBOX_SelectIndex.Text = "";
            CBOX_SelectMessages.Items.Clear();
            CBOX_SelectMessagesCategory.Items.Clear();
            CBOX_SelectAxis.Disconnect(false);
        }

        #region Trigger Source

        /// <summary>
        /// Clicking into the index box wipes its text and resets its colour, ready for fresh input.
        /// </summary>
        private void TBOX_SelectIndex_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            TBOX_SelectIndex.Text = "";
            TBOX_SelectIndex.Foreground = Brushes.Black;
        }

        /// <summary>
        /// Runs when the trigger upload ends. At that point the source box holds the uploaded CAN
        /// number, which is turned back into parameter text. Dispatcher.Invoke waits for the
        /// delegate to finish, so canNumber is set before the conversion.
        /// </summary>
        private void UploadEnded(object sender, FenreRelSimpleEventArgs e)
        {
            int canNumber = 0;
            TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                Int32.TryParse(TBOX_TriggerSource.Text, out canNumber);
            }));

            ParameterData parameter = ParameterCanDescriptionHandler.ParameterDataFromCanDescription(canNumber);
            // From here on, changing the trigger type marks it RoyalBlue; selections made before
            // the first upload finishes are not marked.
            m_IsInitialized = true;
            // When no parameter matches the CAN number, the box and its DataContext are cleared,
            // and the trigger position combo box is not synced.
            if (parameter == null)
            {
                TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    TBOX_TriggerSource.DataContext = null;
                    TBOX_TriggerSource.Text = "";
                    TBOX_TriggerSource.Foreground = Brushes.Black;
                }));
                return;
            }

            TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                {
                    TBOX_TriggerSource.DataContext = parameter;
                    TBOX_TriggerSource.Text = parameter.ToString();
                    TBOX_TriggerSource.Foreground = Brushes.Black;

                    // The category and single-parameter combo boxes are synced only when the
                    // parameter text is a known key; otherwise they keep their current selection.
                    if (m_dicEN_CHParameters.Keys.Contains(TBOX_TriggerSource.Text))
                    {
                        // Two lookups are chained: parameter text to category name, then category
                        // name to combo index. The index within the category is keyed by mnemonic.
                        com_sort.SelectedIndex = m_dicParameterCategory[m_dicEN_CHParameters[TBOX_TriggerSource.Text]];
                        com_Single.SelectedIndex = m_dicEN_ToSelectIndexParameters[parameter.ParameterFullData.Mnemonic];
                        m_bcom_SingleFlage = true;
                    }
                }
            }));

            TBOX_TriggerPosition.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                // Trigger position text is matched as a string key. The combo box moves only for
                // text found in m_dicTriggerPosSelectIndex.
                if (m_dicTriggerPosSelectIndex.Keys.Contains(TBOX_TriggerPosition.Text))
                {
                    com_TriggerPosition.SelectedIndex = m_dicTriggerPosSelectIndex[TBOX_TriggerPosition.Text];

                    m_bcom_TriggerPositionFlage = true;
                }

            }));
        }

        /// <summary>
        /// Passes the trigger command list and its control map to the shared uploader, with the
        /// same "A" argument that the downloader receives.
        /// </summary>
        private void TriggerUploadData()
        {
            m_DataControlsUploader.StartUploadingData(m_TriggerCommandsList, m_TriggerCommandStringToControl, "A");
        }

        #endregion

        #region Methods

        /// <summary>
        /// After a download, the source box still holds the CAN number written by
        /// TriggerDownloadDataToController. This method shows the parameter text again and then
        /// raises DataDownloadEndedEventHandler tagged "Trigger". If no parameter matches, the
        /// number stays in the box.
        /// </summary>
        private void DownloadEnded(object sender, FenreRelSimpleEventArgs e)
        {
            TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                Int32.TryParse(TBOX_TriggerSource.Text, out int canNumber);
                ParameterData parameter = ParameterCanDescriptionHandler.ParameterDataFromCanDescription(canNumber);
                if (parameter != null)
                {
                    TBOX_TriggerSource.DataContext = parameter;
                    TBOX_TriggerSource.Text = parameter.ToString();
                }
            }));
            DataDownloadEndedEventHandler(this, new FenreRelSimpleEventArgs("Trigger"));
        }

        /// <summary>
        /// Writes the CAN number for the chosen parameter into the source box first, so the
        /// downloader sends a number rather than display text. Each call creates a new downloader.
        /// Its end and error handlers are attached before StartDownloading.
        /// </summary>
        public void TriggerDownloadDataToController()
        {
            TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                // DataContext is expected to hold the ParameterData set by BTN_Select_Click,
                // UploadEnded, DownloadEnded or TriggerSetRecordingData.
                int canNumber = ParameterCanDescriptionHandler
                    .CanDescriptionFromParameterData((ParameterData)TBOX_TriggerSource.DataContext);
                TBOX_TriggerSource.Text = canNumber.ToString();
            }));

            FenreRelUserControl.DataControlsDownloader dd = new FenreRelUserControl.DataControlsDownloader();

            dd.DownloadingEndedEvent += new SimpleEvent(DownloadEnded);
            dd.ErrorEvent += new SimpleEvent(TriggerErrorEventHandler);

            dd.StartDownloading(m_TriggerCommandsList, m_TriggerCommandStringToControl, "A");
        }

        /// <summary>
        /// Relays a trigger download error to ErrorEventHandler, using this control as the sender
        /// and empty arguments.
        /// </summary>
        private void TriggerErrorEventHandler(object sender, FenreRelSimpleEventArgs e)
        {
            ErrorEventHandler(this, new FenreRelSimpleEventArgs());
        }

        /// <summary>
        /// Runs Init on this control's dispatcher, so it can be called from a worker thread.
        /// </summary>
        private void InitParameterSelection()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                Init();
            }));
        }

        /// <summary>
        /// Marks the trigger type as edited only once m_IsInitialized has been set by UploadEnded.
        /// </summary>
        private void CBOX_TriggerType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_IsInitialized)
            {
                CBOX_TriggerType.Foreground = Brushes.RoyalBlue;
            }
        }

        /// <summary>
        /// Turns all five trigger controls Black, each on its own dispatcher. This marks them as in
        /// sync, after which TriggerIsCanExit returns true.
        /// </summary>
        private void TriggerSetAllControlsToBlack()
        {
            TBOX_TriggerMask.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                TBOX_TriggerMask.Foreground = Brushes.Black;
            }));

            CBOX_TriggerType.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                CBOX_TriggerType.Foreground = Brushes.Black;
            }));

            TBOX_TriggerValue.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                TBOX_TriggerValue.Foreground = Brushes.Black;
            }));

            TBOX_TriggerPosition.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                TBOX_TriggerPosition.Foreground = Brushes.Black;
            }));

            TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                TBOX_TriggerSource.Foreground = Brushes.Black;
            }));
        }

        /// <summary>
        /// Tab and LeftShift are ignored, so moving focus with Tab or Shift+Tab does not mark the
        /// value as edited.
        /// </summary>
        private void TBOX_TriggerValue_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab || e.Key == Key.LeftShift)
            {
                return;
            }

            TBOX_TriggerValue.Foreground = Brushes.RoyalBlue;
        }

        /// <summary>
        /// Builds a fresh ParameterData from the current selection and makes it the trigger source,
        /// after turning the other trigger fields Black.
        /// </summary>
        public void BTN_Select_Click(object sender, RoutedEventArgs e)
        {
            CBOX_TriggerType.Foreground = Brushes.Black;
            TBOX_TriggerPosition.Foreground = Brushes.Black;
            TBOX_TriggerMask.Foreground = Brushes.Black;
            TBOX_TriggerValue.Foreground = Brushes.Black;
            TBOX_SelectIndex.Foreground = Brushes.Black;

            // Returns early when the shared message dictionary is not built yet.
            if (ParameterData == null)
            {
                return;
            }

            ParameterData pd = new ParameterData();

            // A CAN code of 0 gives an empty parameter: the box text stays blank and the box is
            // not marked as edited.
            if (ParameterData.CANCode == 0)
            {
                pd.ParameterFullData = new FenreRelControllerData();
                pd.ParameterFullData.CANCode = 0;
                pd.ParameterFullData.Mnemonic = "";
                TBOX_TriggerSource.DataContext = pd;
                TBOX_TriggerSource.Text = "";
            }
            else
            {
                pd.ParameterFullData = ParameterData;
                pd.ParameterAxis = AxisLetter;
                // Index defaults to 0, because ArrayIndex returns -1 for non-array messages; an
                // array message takes the parsed index.
                pd.ParameterIndex = 0;
                if (ArrayIndex >= 0)
                {
                    pd.ParameterIndex = ArrayIndex;
                }

                TBOX_TriggerSource.DataContext = pd;
                TBOX_TriggerSource.Text = pd.ToString();
                // RoyalBlue marks the new source as not yet written to the controller.
                TBOX_TriggerSource.Foreground = Brushes.RoyalBlue;
            }
        }

        /// <summary>
        /// Clears the selection controls and every trigger field. A trigger type index of -1 means
        /// no selection, so TriggerType later returns -1.
        /// </summary>
        public void TriggerClear()
        {
            SelectionClear();
            TBOX_TriggerSource.Text = "";
            TBOX_TriggerMask.Text = "";
            TBOX_TriggerValue.Text = "";
            TBOX_TriggerPosition.Text = "";
            CBOX_TriggerType.SelectedIndex = -1;
        }

        /// <summary>
        /// True only when none of the five trigger controls is RoyalBlue or Red, that is, when no
        /// edit is left unsaved. The checks compare against the shared Brushes instances by
        /// reference.
        /// </summary>
        public bool TriggerIsCanExit
        {
            get
            {
                bool isCanExit = true;

                TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    bool isRight = (TBOX_TriggerSource.Foreground != Brushes.RoyalBlue)
                        && (TBOX_TriggerSource.Foreground != Brushes.Red);
                    isCanExit &= isRight;
                }));


                TBOX_TriggerMask.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    bool isRight = (TBOX_TriggerMask.Foreground != Brushes.RoyalBlue)
                        && (TBOX_TriggerMask.Foreground != Brushes.Red);
                    isCanExit &= isRight;
                }));

                TBOX_TriggerValue.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    bool isRight = (TBOX_TriggerValue.Foreground != Brushes.RoyalBlue)
                        && (TBOX_TriggerValue.Foreground != Brushes.Red);
                    isCanExit &= isRight;
                }));


                TBOX_TriggerPosition.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    bool isRight = (TBOX_TriggerPosition.Foreground != Brushes.RoyalBlue)
                        && (TBOX_TriggerPosition.Foreground != Brushes.Red);
                    isCanExit &= isRight;
                }));


                CBOX_TriggerType.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    bool isRight = (CBOX_TriggerType.Foreground != Brushes.RoyalBlue)
                        && (CBOX_TriggerType.Foreground != Brushes.Red);
                    isCanExit &= isRight;
                }));

                return isCanExit;
            }
        }

        /// <summary>
        /// Fills the trigger fields from a recording container. The CAN number of the source
        /// becomes parameter text, or a blank when nothing matches.
        /// </summary>
        public void TriggerSetRecordingData(RcordingDataContainer data)
        {
            TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                ParameterData pd = ParameterCanDescriptionHandler
                    .ParameterDataFromCanDescription(data.TriggerSource);
                TBOX_TriggerSource.DataContext = pd;
                TBOX_TriggerSource.Text = pd == null ? "" : pd.ToString();
            }));

            TBOX_TriggerMask.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                TBOX_TriggerMask.Text = data.TriggerMask.ToString();
            }));

            TBOX_TriggerValue.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                TBOX_TriggerValue.Text = data.TriggerValue.ToString();
            }));

            TBOX_TriggerPosition.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {

                TBOX_TriggerPosition.Text = data.TriggerPosition.ToString();
                // Unlike UploadEnded, this does not check the key first, so the position text must
                // already be a key of m_dicTriggerPosSelectIndex.
                com_TriggerPosition.SelectedIndex = m_dicTriggerPosSelectIndex[TBOX_TriggerPosition.Text];

                m_bcom_TriggerPositionFlage = true;
            }));

            CBOX_TriggerType.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                CBOX_TriggerType.SelectedIndex = data.TriggerType;
            }));
        }

        /// <summary>
        /// Parses the source box as an integer. This yields the CAN number only while a download
        /// holds it there; parameter text parses to 0.
        /// </summary>
        public int TriggerSource
        {
            get
            {
                int source = 0;
                TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    Int32.TryParse(TBOX_TriggerSource.Text, out source);
                }));
                return source;
            }
        }

        public int TriggerMask
        {
            get
            {
                int mask = 0;
                TBOX_TriggerMask.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    Int32.TryParse(TBOX_TriggerMask.Text, out mask);
                }));

                return mask;
            }
        }

        /// <summary>
        /// Returns the selected index, which is -1 when no type is selected.
        /// </summary>
        public int TriggerType
        {
            get
            {
                int type = 0;
                CBOX_TriggerType.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    type = CBOX_TriggerType.SelectedIndex;
                }));

                return type;
            }
        }

        /// <summary>
        /// A value of 0, or text that does not parse, is returned as 1: "0" and "abc" both give 1,
        /// while "5" gives 5.
        /// </summary>
        public int TriggerValue
        {
            get
            {
                int value = 0;
                TBOX_TriggerValue.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    Int32.TryParse(TBOX_TriggerValue.Text, out value);
                }));

                if (value == 0)
                {
                    value += 1;
                }

                return value;
            }
        }

        /// <summary>
        /// Text that does not parse gives 0.
        /// </summary>
        public int TriggerPosition
        {
            get
            {
                int position = 0;
                TBOX_TriggerPosition.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    Int32.TryParse(TBOX_TriggerPosition.Text, out position);
                }));
                return position;
            }
        }
        #endregion

        #endregion

        #region user controled Usage Show

        /// <summary>
        /// The start and upload buttons follow the flag, and ForceTrigger gets the opposite, so it
        /// is enabled only while a recording is running.
        /// </summary>
        public void SetButtonsIsReady(bool isEnable)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                BTN_StartRecordingAndShowGraph.IsEnabled = isEnable;
                BTN_StartRecording.IsEnabled = isEnable;
                BTN_Upload.IsEnabled = isEnable;
                BTN_ForceTrigger.IsEnabled = !isEnable;
            }));
        }

        public void SetStatusVisibility(Visibility visibility)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                progressBar.Visibility = visibility;
                TBOX_Status.Visibility = visibility;
            }));
        }

        /// <summary>
        /// Unlike SetStatusVisibility, this method and the setters and RecordingEnded below touch
        /// controls directly, so they must run on the UI thread.
        /// </summary>
        public void SetStatusDescriptionVisibility(Visibility visibility)
        {
            TBOX_Status.Visibility = visibility;
        }

        public string Status
        {
            set
            {
                TBOX_Status.Content = value;
            }
        }

        public double SetProgressBarValue
        {
            set
            {
                progressBar.Value = value;
            }
        }

        /// <summary>
        /// Disables the start and upload buttons but leaves ForceTrigger as it is; ProcessEnded
        /// enables them again.
        /// </summary>
        public void RecordingEnded()
        {
            progressBar.Visibility = Visibility.Hidden;
            BTN_StartRecordingAndShowGraph.IsEnabled = false;
            BTN_StartRecording.IsEnabled = false;
            BTN_Upload.IsEnabled = false;
        }

        public void ProcessEnded()
        {
            SetStatusVisibility(Visibility.Hidden);
            SetButtonsIsReady(true);
        }
        #endregion

        /// <summary>
        /// Prepares the status area and locks the buttons; the recording itself is left to whoever
        /// handles StartRecordingPressedEventHandler.
        /// </summary>
        private void BTN_StartRecording_Click(object sender, RoutedEventArgs e)
        {
            SetStatusVisibility(Visibility.Visible);
            SetButtonsIsReady(false);

            progressBar.Value = 0;

            StartRecordingPressedEventHandler(this, new FenreRelSimpleEventArgs());
        }

        private void BTN_Upload_Click(object sender, RoutedEventArgs e)
        {
            UploadRecordingPressedEventHandler(this, new FenreRelSimpleEventArgs());
        }

        /// <summary>
        /// Disables itself after one press; SetButtonsIsReady(false) enables it again for the next
        /// recording.
        /// </summary>
        public void BTN_ForceTrigger_Click(object sender, RoutedEventArgs e)
        {
            BTN_ForceTrigger.IsEnabled = false;
            ForceTriggerPressedEventHandler(this, new FenreRelSimpleEventArgs());
        }
        
        /// <summary>
        /// Sets the stepsonlhq flag even when there is no current connection. Without a connection,
        /// the method returns before sending ARecStop and leaves the status visible.
        /// </summary>
        public void BTN_Stop_Click(object sender, RoutedEventArgs e)
        {
            FenreRelCommunications.Parameter.stepsonlhq = true;
            FenreRelCommHandler fenreRelCommHandler = FenreRelCommunications.FenreRelConnHandlerList.Instance.GetConnection(FenreRelCommunications.FenreRelConnHandlerList.Instance.CurrentConnectionIndex);
            if (fenreRelCommHandler == null)
            {
                return;
            }
            // The command ends with a carriage return, and 2000 is passed as the last argument to
            // SendMessageToServo, as with every command in this control.
            FenreRelCommunications.FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, "ARecStop" + "\r", fenreRelCommHandler, 2000);
            SetStatusVisibility(Visibility.Hidden);
        }

        public void BTN_StartRecordingAndShowGraph_Click(object sender, RoutedEventArgs e)
        {
            //如果示波器处于录制状态，点击开始录制时，停止之前的录制
            if (FenreRelCommunications.Parameter.m_RecStatString == "2" || FenreRelCommunications.Parameter.m_RecStatString == "3")
            {
                FenreRelCommHandler fenreRelCommHandler = FenreRelCommunications.FenreRelConnHandlerList.Instance.GetConnection(FenreRelCommunications.FenreRelConnHandlerList.Instance.CurrentConnectionIndex);
                if (fenreRelCommHandler == null)
                {
                    return;
                }
                FenreRelCommunications.FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, "ARecStop" + "\r", fenreRelCommHandler, 2000);
            }

            // Refuses to start with no chart parameter selected, and shows the prompt in English
            // or Chinese depending on comboboxStyle.
            if (ChartListContainer.CBOX_ParametersList.Items.Count < 1)
            {
                if (FenreRelCommunications.Parameter.comboboxStyle)
                {
                    MessageBox.Show("Select the parameters to be observed", "Tips");
                }
                else
                {
                    MessageBox.Show("选择需要观测的参数", "提示");
                }
                
                return;
            }
            // Only the exact text "0" is replaced. As an int, -1 has every bit set in two's
            // complement, so TriggerMask then returns all bits.
            if (TBOX_TriggerMask.Text == "0")
            {
                TBOX_TriggerMask.Text = "-1";
            }

            //选择模式
            FenreRelCommunications.Parameter.sepcialTag = false;
            // The flag is cleared just before this loop and set if any parameter name contains
            // InfoMonitor or ActualTorque; later matches do not clear it.
            foreach (string strtext in FenreRelCommunications.Parameter.Instance.m_listStrParameter)
            {
                if (strtext.Contains("InfoMonitor") || strtext.Contains("ActualTorque"))
                {
                    FenreRelCommunications.Parameter.sepcialTag = true;
                }
            }
            FenreRelCommunications.Parameter.cNum = FenreRelCommunications.Parameter.Instance.m_OscilloscopeData;

            FenreRelCommunications.Parameter.Instance.m_IsStatusRun = false;
            FenreRelCommunications.Parameter.Instance.m_IsStatusRunLock = true;

            // Applies the current message selection as the trigger source before recording starts,
            // and turns the other trigger fields Black.
            BTN_Select_Click(sender, e);

            // Continuous recording is switched off each time a recording is started from this
            // button.
            CHECK_ContinueRecording.IsChecked = false;
            SetStatusVisibility(Visibility.Visible);
            SetButtonsIsReady(false);

            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                progressBar.Value = 0;
            }));

            StartRecordingAndShowGraphPressedEventHandler(this, new FenreRelSimpleEventArgs());
        }

        /// <summary>
        /// Does nothing after an error or when the page may be left. Otherwise it records the start
        /// times, shows a status line in the chosen language, and starts the download of the
        /// sampling settings.
        /// </summary>
        private void StartRecording()
        {
            if (m_IsErrorOcured)
            {
                return;
            }
            if (m_IsCanExitPage)
            {
                return;
            }

            m_TimeSummary = new RecordingSummary();

            m_StartTime = DateTime.Now;
            m_StartTotalTime = m_StartTime;

            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                if (!FenreRelCommunications.Parameter.comboboxStyle)
                {
                    this.Status = "采样参数下载至设备中";
                }
                else
                {
                    this.Status = "Download sampling parameters to the device";
                }
                
            }));

            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                DownloadDataToController();
            }));
        }

        /// <summary>
        /// Repeats the tail of the start-and-show click without its checks: no stop of a running
        /// recording, no parameter check, no mask change and no trigger selection.
        /// </summary>
        public void Oscilloscope()
        {
            SetStatusVisibility(Visibility.Visible);
            SetButtonsIsReady(false);

            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                progressBar.Value = 0;
            }));

            StartRecordingAndShowGraphPressedEventHandler(this, new FenreRelSimpleEventArgs());
        }

        /// <summary>
        /// An indeterminate check box reads as false.
        /// </summary>
        public bool IsAutoRecording
        {
            get
            {
                return CHECK_ContinueRecording.IsChecked.GetValueOrDefault();
            }
            set
            {
                CHECK_ContinueRecording.IsChecked = value;
            }
        }

        public bool IsFreezeAxesDataRecordingControl
        {
            get
            {
                return CHECK_FreezeAxes.IsChecked.GetValueOrDefault();
            }
            set
            {
                CHECK_FreezeAxes.IsChecked = value;
            }
        }

        /// <summary>
        /// The new state is passed as the text "True" or "False".
        /// </summary>
        private void CHECK_FreezeAxes_Checked(object sender, RoutedEventArgs e)
        {
            FreezAxesChangedEventHandler(this, new FenreRelSimpleEventArgs("True"));
        }

        private void CHECK_FreezeAxes_Unchecked(object sender, RoutedEventArgs e)
        {
            FreezAxesChangedEventHandler(this, new FenreRelSimpleEventArgs("False"));
        }

        /// <summary>
        /// Sends ARecLength and ARecGap without a value, which asks for the current settings.
        /// HandleUploadedMessage tells the replies apart by the sent command text.
        /// </summary>
        private void UploadData()
        {
            FenreRelCommHandler fenreRelCommHandler = FenreRelCommunications.FenreRelConnHandlerList.Instance.GetConnection(FenreRelCommunications.FenreRelConnHandlerList.Instance.CurrentConnectionIndex);
            if (fenreRelCommHandler == null)
            {
                return;
            }
            FenreRelCommunications.FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, "ARecLength" + "\r", fenreRelCommHandler, 2000);
            FenreRelCommunications.FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, "ARecGap" + "\r", fenreRelCommHandler, 2000);
        }

        /// <summary>
        /// Ignored when not connected. The reply is trimmed of '&gt;' and carriage returns and
        /// parsed as a double; text that fails to parse gives 0.
        /// </summary>
        private void HandleUploadedMessage(CommunicatorEventArgs e)
        {
            double value;

            if (!m_IsConnected)
            {
                return;
            }

            char[] charsToTrim = { '>', '\r' };
            double.TryParse(e.MessageFromController.Trim(charsToTrim), out value);

            if (e.MessageSend.Contains("ARecLength"))
            {
                TBOX_RecordingPeriod.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    // The raw length is kept in DataContext, so the gap reply can rescale it
                    // without parsing the rounded text.
                    TBOX_RecordingPeriod.Text = value.ToString("F03");
                    TBOX_RecordingPeriod.DataContext = value;
                    TBOX_RecordingPeriod.Foreground = Brushes.Black;
                }));
            }
            else if (e.MessageSend.Contains("ARecGap"))
            {
                double timeGap = 0;

                TBOX_RecordingGap.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    // Turns the gap in samples into time: 5 samples at a rate of 10000 gives 5 /
                    // 10000 * 1000 = 0.5, shown as "0.500". Invoke is synchronous, so timeGap is
                    // set before the next block reads it.
                    timeGap = value  / FenreRelControllerIdentityContainer.Instance.CurrentLoopSampleRate * 1000;

                    TBOX_RecordingGap.Text = (timeGap).ToString("F03");

                    TBOX_RecordingGap.Foreground = Brushes.Black;

                    if (m_dicRecordingGap.Keys.Contains(timeGap.ToString("F03")))
                    {
                        com_RecordingGapCanWrite.SelectedIndex = m_dicRecordingGap[timeGap.ToString("F03")];
                    }
                }));

                TBOX_RecordingPeriod.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    double recordingperiod = 0;
                    // Falls back to parsing the box text when no raw length is stored.
                    if (TBOX_RecordingPeriod.DataContext != null)
                    {
                        recordingperiod = (double)TBOX_RecordingPeriod.DataContext;
                    }
                    else
                    {
                        Double.TryParse(TBOX_RecordingPeriod.Text, out recordingperiod);
                    }

                    // Rescales the length by the gap: a length of 2000 with timeGap 0.5 gives 2000
                    // / 1000 * 0.5 = 1, shown as "1.000". This relies on the ARecLength reply
                    // coming before ARecGap, the order in which UploadData sends them.
                    recordingperiod = recordingperiod / 1000 * timeGap;

                    TBOX_RecordingPeriod.Text = (recordingperiod).ToString("F03");

                    // Combo boxes are matched on the text formatted to three decimals, so values
                    // such as "1.000" must appear in that form in the dictionaries.
                    if (m_dicRecordingPeriod.Keys.Contains(TBOX_RecordingPeriod.Text))
                    {
                        com_RecordingPeriod.SelectedIndex = m_dicRecordingPeriod[TBOX_RecordingPeriod.Text];
                    }

                }));
            }
        }
        
        /// <summary>
        /// Does nothing when not connected.
        /// </summary>
        public void DownloadDataToController()
        {
            if (!m_IsConnected)
            {
                return;
            }

            StartSendingDataToController();
        }

        /// <summary>
        /// Resets the error flag and the command position, builds the ARecLength and ARecGap set
        /// commands from the period and gap, and hands them to SendMessageToController.
        /// </summary>
        private void StartSendingDataToController()
        {
            m_IsErrorOccured = false;
            m_CurrentCommandIndex = 0;
            m_CommandsList = new List<string>();
            string toADD;

            double period = 0;
            TBOX_RecordingPeriod.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                if (FenreRelCommunications.Parameter.osciInput)
                {
                    // With osciInput set, fixed values replace the boxes: a period of 1 and a gap
                    // of 5.
                    double.TryParse("1" , out period);
                }
                else
                {
                    double.TryParse(TBOX_RecordingPeriod.Text, out period);
                }
            }));

            double gap = 0;
            TBOX_RecordingGap.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                if (FenreRelCommunications.Parameter.osciInput)
                {
                    double.TryParse("5" , out gap);
                }
                else
                {
                    double.TryParse(TBOX_RecordingGap.Text, out gap);
                }
            }));

            // Converts the gap to samples, rounding half up: 0.5 at a rate of 10000 gives (int)(5
            // + 0.5) = 5. The fixed gap of 5 gives 50.
            gap = (int)(gap / 1000 * (FenreRelControllerIdentityContainer.Instance.CurrentLoopSampleRate) + 0.5);

            int length = (int)(period);

            // When the gap rounds to 0 samples, the period is truncated and sent as the length
            // with no scaling.
            if (gap != 0)
            {
                // The length is the period divided by the sample gap in time: 1 / (5 / 10000) =
                // 2000, and 2000.5 truncates to 2000. Uploading these values back gives a period
                // of "1.000" again.
                length = (int)(period / (gap / FenreRelControllerIdentityContainer.Instance.CurrentLoopSampleRate) + 0.5);
            }

            toADD = "ARecLength=" + length.ToString() + "\r";
            m_CommandsList.Add(toADD);
            // gap is a whole-number double, so it prints without decimals, for example
            // "ARecGap=5".
            toADD = "ARecGap=" + gap.ToString() + "\r";
            m_CommandsList.Add(toADD);
            SendMessageToController();
        }
        
    }
}
