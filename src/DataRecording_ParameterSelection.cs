/*
 * Hosts the picker for the signal an oscilloscope recording watches. The picker offers two routes
 * to a choice. One route is a category combo box (com_sort) and a signal combo box (com_Single),
 * both filled from the Chinese or English watch-source XML profile. The other route is the message
 * category and message combo boxes filled from the shared controller data container. The
 * constructor's order matters: readParameter fills Parameter.parameterList and sets isOk, and only
 * then can InitialDictionaryParametersCHToEN build the display-name-to-mnemonic map. That map is
 * what lets a com_Single choice drive CBOX_SelectMessages and the array index box.
 */
namespace OscilloscopeLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public partial class DataRecording_ParameterSelection : UserControl
    {
        /// <summary>
        /// Filters the message list: when true, only entries whose IsParameter is _bIsTrue are
        /// offered; when false, _bIsFalse entries are offered too.
        /// </summary>
        private bool m_IsParametersList;
        private FenreRelServoForUserTools.FenreRelControllerDataContainer m_MessagesDataContainer;
        public static DataRecording_ParameterSelection instance;
        /// <summary>
        /// Display names for each com_sort category, filled by InitialParemeterSelect and copied
        /// into com_Single by com_sort_SelectionChanged.
        /// </summary>
        private List<string> m_listPosstion = new List<string>();
        private List<string> m_listSpeed = new List<string>();
        private List<string> m_listCurrent = new List<string>();
        private List<string> m_listVolt = new List<string>();
        private List<string> m_listControlSystem = new List<string>();
        private List<string> m_listDigitalIO = new List<string>();
        /// <summary>
        /// Cleared by InitialParemeterSelect but not filled anywhere in this class, so its category
        /// shows an empty com_Single.
        /// </summary>
        private List<string> m_listScrew = new List<string>();
        private List<string> position = new List<string>();
        private List<string> speed = new List<string>();
        private List<string> current = new List<string>();
        private List<string> voltage = new List<string>();
        private List<string> controlSystem = new List<string>();
        private List<string> digitInput = new List<string>();
        private List<string> other = new List<string>();
        private Dictionary<string, string> m_dicParameterCategory = new Dictionary<string, string>();
        /// <summary>
        /// Maps the text a user picks in com_Single to a controller mnemonic, and maps each plain
        /// parameter name to itself.
        /// </summary>
        public Dictionary<string, string> m_dicCH_ENParameters = new Dictionary<string, string>();

        public DataRecording_ParameterSelection()
        {
            this.InitializeComponent();
            // Assigning the container runs InitCategories at once, so the category box is filled
            // before the profile files are read below.
            this.MessagesDataContainer = FenreRelServoForUserTools.FenreRelControllerDataContainer.Instance;
            //初始化整理include进来的数据：Total_Observed_Source_List.dlg
            this.readParameter();
            this.InitialParemeterSelect();
            this.InitialDictionaryParametersCHToEN();
            // The static reference is set only after every initialiser has run, so other code that
            // reads it sees a fully built control.
            instance = this;
        }
        /// <summary>
        /// Rebuilds the category box from the container, skipping any category whose name contains
        /// '*'; a null container or category list leaves the box empty.
        /// </summary>
        public void InitCategories()
        {
            this.CBOX_SelectMessagesCategory.Items.Clear();
            if (this.m_MessagesDataContainer == null)
            {
            }
            else
            {
                if (this.m_MessagesDataContainer.CategoriesList == null)
                {
                }
                else
                {
                    foreach (FenreRelServoForUserTools.FenreRelMessageCategory list in this.m_MessagesDataContainer.CategoriesList)
                    {
                        if (!list.CategoryName.Contains("*"))
                        {
                            System.Windows.Controls.ComboBoxItem item = new System.Windows.Controls.ComboBoxItem();
                            item.Content = list;
                            CBOX_SelectMessagesCategory.Items.Add(item);
                        }
                    }
                    // Selecting the first category fires
                    // CBOX_SelectMessagesCategory_SelectionChanged, which fills
                    // CBOX_SelectMessages.
                    CBOX_SelectMessagesCategory.SelectedIndex = 0;
                }
            }
        }
        public bool IsParametersList
        {
            get
            {
                return m_IsParametersList;
            }

            set
            {
                m_IsParametersList = value;
            }
        }
        /// <summary>
        /// Reads as "" when no message is selected; the setter looks the mnemonic up in upper case
        /// before it changes the selection.
        /// </summary>
        public string SelectedMessage
        {
            get
            {
                string str = "";
                if (this.CBOX_SelectMessages.SelectedIndex >= 0)
                {
                    str = (string)this.CBOX_SelectMessages.SelectedItem;
                }
                return str;
            }
            set
            {
                FenreRelServoForUserTools.FenreRelControllerData controllerData = this.m_MessagesDataContainer.MnemonicToData[value.ToUpper()];
                // The loop does not stop at a match, so if several categories are named "All" the
                // last one is selected. Changing the selection refills CBOX_SelectMessages before
                // the IndexOf below.
                for (int i = 0; i < this.CBOX_SelectMessagesCategory.Items.Count; i++)
                {
                    System.Windows.Controls.ComboBoxItem item = this.CBOX_SelectMessagesCategory.Items[i] as System.Windows.Controls.ComboBoxItem;
                    if ((item != null) && (item.Content is FenreRelServoForUserTools.FenreRelMessageCategory) && ((FenreRelServoForUserTools.FenreRelMessageCategory)item.Content).CategoryName == "All")
                    {
                        this.CBOX_SelectMessagesCategory.SelectedIndex = i;
                    }
                }
                // IndexOf gives -1 when the mnemonic is not among the listed items, which leaves
                // no message selected.
                this.CBOX_SelectMessages.SelectedIndex = this.CBOX_SelectMessages.Items.IndexOf(controllerData.Mnemonic);
            }
        }
        public FenreRelServoForUserTools.FenreRelControllerDataContainer MessagesDataContainer
        {
            set
            {
                this.m_MessagesDataContainer = value;
                this.InitCategories();
            }
        }
        /// <summary>
        /// Unlike the SelectedMessage setter, this stops at the first category named "All"; if none
        /// exists, the selection is left unchanged.
        /// </summary>
        public void SetCategoryToAll()
        {
            for (int i = 0; i < this.CBOX_SelectMessagesCategory.Items.Count; i++)
            {
                System.Windows.Controls.ComboBoxItem item = this.CBOX_SelectMessagesCategory.Items[i] as System.Windows.Controls.ComboBoxItem;
                if ((item != null) && (item.Content is FenreRelServoForUserTools.FenreRelMessageCategory) && ((FenreRelServoForUserTools.FenreRelMessageCategory)item.Content).CategoryName == "All")
                {
                    this.CBOX_SelectMessagesCategory.SelectedIndex = i;
                    return;
                }
            }
        }
        public void Init()
        {
            this.InitCategories();
            this.CBOX_SelectAxis.Connect();
        }
        /// <summary>
        /// Returns null only when the container has no map yet; otherwise it looks up the selected
        /// mnemonic in upper case, and that key is "" when nothing is selected.
        /// </summary>
        public FenreRelServoForUserTools.FenreRelControllerData ParameterData
        {
            get
            {
                if (FenreRelServoForUserTools.FenreRelControllerDataContainer.Instance.MnemonicToData == null)
                {
                    return null;
                }
                return FenreRelServoForUserTools.FenreRelControllerDataContainer.Instance.MnemonicToData[this.SelectedMessage.ToUpper()];
            }
            set
            {
                this.SelectedMessage = value.Mnemonic;
            }
        }
        public string AxisLetter
        {
            get
            {
                return this.CBOX_SelectAxis.Text;
            }
            set
            {
                // Only the first character counts, taken as an offset from 'A': "A" selects index
                // 0 and "C" selects index 2. A null or empty value changes nothing.
                if (value != null && value != "")
                {
                    char letter = value[0];
                    letter = (char)(letter - 'A');
                    int index = letter;
                    this.CBOX_SelectAxis.SelectedIndex = index;
                }
            }
        }
        /// <summary>
        /// Gives -1 for a non-array message. Otherwise it gives the typed number, and int.TryParse
        /// leaves 0 for text that does not parse, so "12" gives 12 while "" or "abc" gives 0.
        /// </summary>
        public int ArrayIndex
        {
            get
            {
                if (FenreRelServoForUserTools.FenreRelControllerDataContainer.Instance.MnemonicToData[this.SelectedMessage.ToUpper()].IsArray == FenreRelServoForUserTools.FenreRelControllerData.BoolData._bIsFalse)
                {
                    return -1;
                }
                int index = 0;
                int.TryParse(this.TBOX_SelectIndex.Text, out index);
                return index;
            }
            set
            {
                this.TBOX_SelectIndex.Text = value.ToString();
            }
        }
        /// <summary>
        /// Empties the index box and both message combo boxes and disconnects the axis selector;
        /// Init refills the categories and reconnects the axis.
        /// </summary>
        public void Clear()
        {
            this.TBOX_SelectIndex.Text = "";
            this.CBOX_SelectMessages.Items.Clear();
            this.CBOX_SelectMessagesCategory.Items.Clear();
            this.CBOX_SelectAxis.Disconnect(false);
        }
        /// <summary>
        /// Any mouse press on the index box wipes its text and sets the foreground to black before
        /// the user types.
        /// </summary>
        private void TBOX_SelectIndex_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.TBOX_SelectIndex.Text = "";
            this.TBOX_SelectIndex.Foreground = (System.Windows.Media.Brush)System.Windows.Media.Brushes.Black;
        }
        /// <summary>
        /// For the current language's profile, collects each section's values as display names in
        /// the category lists.
        /// </summary>
        private void InitialParemeterSelect()
        {
            m_listPosstion.Clear();
            m_listSpeed.Clear();
            m_listCurrent.Clear();
            m_listVolt.Clear();
            m_listControlSystem.Clear();
            m_listDigitalIO.Clear();
            m_listScrew.Clear();

            // comboboxStyle false selects the Chinese profile and true selects the English one,
            // and the same rule picks the labels in ComboBoxIni and the message box texts.
            if (FenreRelCommunications.Parameter.comboboxStyle==false)
            {
                System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Load(
                    System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"FenreRelServoDriver\configFile\eRobs\Oscilloscope_Watch_Source_Profile\Custom_Watch_Source_List_CN.xml")
                    );

                // One dictionary is reused for every section and cleared in between, so each list
                // receives only its own section's values.
                Dictionary<string, string> dicPosition = new Dictionary<string, string>();
                DataRecording.GetElements(doc.Root.Elements("Position"), dicPosition, "Left");
                foreach (KeyValuePair<string, string> item in dicPosition)
                {
                    m_listPosstion.Add(item.Value);
                }
                dicPosition.Clear();
                DataRecording.GetElements(doc.Root.Elements("Speed"), dicPosition, "Left");
                foreach (KeyValuePair<string, string> item in dicPosition)
                {
                    m_listSpeed.Add(item.Value);
                }
                dicPosition.Clear();
                DataRecording.GetElements(doc.Root.Elements("Current"), dicPosition, "Left");
                foreach (KeyValuePair<string, string> item in dicPosition)
                {
                    m_listCurrent.Add(item.Value);
                }
                dicPosition.Clear();
                DataRecording.GetElements(doc.Root.Elements("Voltage"), dicPosition, "Left");
                foreach (KeyValuePair<string, string> item in dicPosition)
                {
                    m_listVolt.Add(item.Value);
                }
                dicPosition.Clear();
                DataRecording.GetElements(doc.Root.Elements("Control"), dicPosition, "Left");
                foreach (KeyValuePair<string, string> item in dicPosition)
                {
                    m_listControlSystem.Add(item.Value);
                }
                dicPosition.Clear();
                DataRecording.GetElements(doc.Root.Elements("Digi"), dicPosition, "Left");
                foreach (KeyValuePair<string, string> item in dicPosition)
                {
                    m_listDigitalIO.Add(item.Value);
                }
            }
            else
            {
                System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Load(
                    System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"FenreRelServoDriver\configFile\eRobs\Oscilloscope_Watch_Source_Profile\Custom_Watch_Source_List_EN.xml")
                    );

                Dictionary<string, string> dicPosition = new Dictionary<string, string>();
                DataRecording.GetElements(doc.Root.Elements("Position"), dicPosition, "Left");
                foreach (KeyValuePair<string, string> item in dicPosition)
                {
                    m_listPosstion.Add(item.Value);
                }
                dicPosition.Clear();
                DataRecording.GetElements(doc.Root.Elements("Speed"), dicPosition, "Left");
                foreach (KeyValuePair<string, string> item in dicPosition)
                {
                    m_listSpeed.Add(item.Value);
                }
                dicPosition.Clear();
                DataRecording.GetElements(doc.Root.Elements("Current"), dicPosition, "Left");
                foreach (KeyValuePair<string, string> item in dicPosition)
                {
                    m_listCurrent.Add(item.Value);
                }
                dicPosition.Clear();
                DataRecording.GetElements(doc.Root.Elements("Voltage"), dicPosition, "Left");
                foreach (KeyValuePair<string, string> item in dicPosition)
                {
                    m_listVolt.Add(item.Value);
                }
                dicPosition.Clear();
                DataRecording.GetElements(doc.Root.Elements("Control"), dicPosition, "Left");
                foreach (KeyValuePair<string, string> item in dicPosition)
                {
                    m_listControlSystem.Add(item.Value);
                }
                dicPosition.Clear();
                DataRecording.GetElements(doc.Root.Elements("Digi"), dicPosition, "Left");
                foreach (KeyValuePair<string, string> item in dicPosition)
                {
                    m_listDigitalIO.Add(item.Value);
                }
            }
        }

        private void InitialDictionaryCategory()
        {
            
        }
        /// <summary>
        /// Builds the lookup from display text to mnemonic. Plain parameter names map to
        /// themselves, array parameters map to themselves for each index, and then every leaf of
        /// the profile maps its text to its element name. Later writes overwrite earlier ones.
        /// </summary>
        private void InitialDictionaryParametersCHToEN()
        {
            m_dicCH_ENParameters.Clear();

            try
            {
                // isOk is set by readParameter when the list file exists and is cleared here, so
                // the map is built once per successful read; if the file was missing, the map
                // stays empty.
                if (FenreRelCommunications.Parameter.isOk)
                {
                    FenreRelCommunications.Parameter.isOk = false;
                    
                    for (int i = 0; i < FenreRelCommunications.Parameter.parameterList.Count; i++)
                    {
                        // Trim drops spaces and any '\r' left on each line by the '\n' split in
                        // readParameter.
                        m_dicCH_ENParameters[FenreRelCommunications.Parameter.parameterList[i].Trim()] = FenreRelCommunications.Parameter.parameterList[i].Trim();

                    }

                    foreach (KeyValuePair<string, int> item in FenreRelCommunications.Parameter.m_arrayData)
                    {
                        // Indexes start at 1: an entry with count 3 adds Key[1], Key[2] and
                        // Key[3].
                        for (int i = 1; i < item.Value + 1; i++)
                        {
                            m_dicCH_ENParameters[item.Key + "[" + i.ToString() + "]"] = item.Key + "[" + i.ToString() + "]";
                        }
                    }
                    if (FenreRelCommunications.Parameter.comboboxStyle == false)
                    {
                        System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Load(
                            System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"FenreRelServoDriver\configFile\eRobs\Oscilloscope_Watch_Source_Profile\Custom_Watch_Source_List_CN.xml")
                            );

                        Dictionary<string, string> dictionary = new Dictionary<string, string>();
                        // Reads the whole profile here, not one section at a time. GetElements
                        // uses Add, so two leaves with the same element name anywhere in the file
                        // throw, and the catch below reports it.
                        GetElements(doc.Root.Elements(), dictionary, "Left");
                        foreach (KeyValuePair<string, string> item in dictionary)
                        {
                            // Text becomes the key and the element name becomes the value: a leaf
                            // <Vel>X</Vel> makes X look up "Vel".
                            m_dicCH_ENParameters[item.Value] = item.Key;
                        }
                    }
                    else
                    {
                        System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Load(
                            System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"FenreRelServoDriver\configFile\eRobs\Oscilloscope_Watch_Source_Profile\Custom_Watch_Source_List_EN.xml")
                            );

                        Dictionary<string, string> dictionary = new Dictionary<string, string>();
                        GetElements(doc.Root.Elements(), dictionary, "Left");
                        foreach (KeyValuePair<string, string> item in dictionary)
                        {
                            m_dicCH_ENParameters[item.Value] = item.Key;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and shown, and the map keeps whatever entries were added
                // before the exception.
                ErrLog.WriteError(ex.Message);
                MessageBox.Show(ex?.ToString() ?? "", "Tips");
            }
        }

        private void com_sort_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The items come from a List<string> through ItemsSource, so SelectedValue is the
            // plain string. The Replace only matters if ComboBoxItem objects are used instead.
            // SelectedValue is null after the items change, and there is then nothing to show.
            if (com_sort.SelectedValue == null)
            {
                return;
            }
            // Both the Chinese and the English labels are matched, so either set supplied by
            // ComboBoxIni selects the same list.
            string str_Mode = com_sort.SelectedValue.ToString().Replace("System.Windows.Controls.ComboBoxItem: ", "");
            if (str_Mode == "位置")
            {
                com_Single.Items.Clear();
                foreach (var item in m_listPosstion)
                {
                    com_Single.Items.Add(item);
                }
            }
            else if (str_Mode == "速度")
            {
                
                com_Single.Items.Clear();
                foreach (var item in m_listSpeed)
                {
                    com_Single.Items.Add(item);
                }
            }
            else if (str_Mode == "电流")
            {
                com_Single.Items.Clear();
                foreach (var item in m_listCurrent)
                {
                    com_Single.Items.Add(item);
                }
            }
            else if (str_Mode == "电压")
            {
                com_Single.Items.Clear();
                foreach (var item in m_listVolt)
                {
                    com_Single.Items.Add(item);
                }
            }
            else if (str_Mode == "控制系统")
            {
                com_Single.Items.Clear();
                foreach (var item in m_listControlSystem)
                {
                    com_Single.Items.Add(item);
                }
            }
            else if (str_Mode == "数字输入")
            {
                com_Single.Items.Clear();
                foreach (var item in m_listDigitalIO)
                {
                    com_Single.Items.Add(item);
                }
            }
            else if (str_Mode == "螺丝批")
            {
                com_Single.Items.Clear();
                foreach (var item in m_listScrew)
                {
                    com_Single.Items.Add(item);
                }
            }
            else if (str_Mode == "其他" || str_Mode == "Other")
            {
                com_Single.Items.Clear();
                // "Other" offers no signals until the password is accepted in
                // BOX_PassWrod_PreviewKeyDown.
                Box_Password.Visibility = System.Windows.Visibility.Visible;
            }
            else if (str_Mode == "Position")
            {
                com_Single.Items.Clear();
                foreach (var item in m_listPosstion)
                {
                    com_Single.Items.Add(item);
                }
            }
            else if (str_Mode == "Velocity")
            {
                com_Single.Items.Clear();
                foreach (var item in m_listSpeed)
                {
                    com_Single.Items.Add(item);
                }
            }
            else if (str_Mode == "Current")
            {
                com_Single.Items.Clear();
                foreach (var item in m_listCurrent)
                {
                    com_Single.Items.Add(item);
                }
            }
            else if (str_Mode == "Voltage")
            {
                com_Single.Items.Clear();
                foreach (var item in m_listVolt)
                {
                    com_Single.Items.Add(item);
                }
            }
            else if (str_Mode == "Control System")
            {
                com_Single.Items.Clear();
                foreach (var item in m_listControlSystem)
                {
                    com_Single.Items.Add(item);
                }
            }
            else if (str_Mode == "Digital Input")
            {
                com_Single.Items.Clear();
                foreach (var item in m_listDigitalIO)
                {
                    com_Single.Items.Add(item);
                }
            }
            else
            {
                com_Single.Items.Clear();
            }

            if (str_Mode == "其他" || str_Mode == "Other")
            {
                Box_Password.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                Box_Password.Visibility = System.Windows.Visibility.Hidden;
                // Leaving "Other" hides the password box and the area that accepting the password
                // revealed.
                Canvas_Select.Visibility = System.Windows.Visibility.Hidden;
            }
            Box_Password.Clear();//清空密码框

            if (str_Mode == "位置" || str_Mode == "Position")
            {
                // Position starts on its third entry (index 2) and every other category starts on
                // its first. This selection fires com_Single_SelectionChanged, which updates the
                // message boxes.
                com_Single.SelectedIndex = 2;
            }
            else
            {
                com_Single.SelectedIndex = 0;
            }

        }

        /// <summary>
        /// Turns a chosen display name into a mnemonic through m_dicCH_ENParameters. A name with no
        /// mapping stops here after only the category text has been set.
        /// </summary>
        private void com_Single_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            string str_Mode = null;
            if(com_Single.SelectedValue==null)
            {
                return;
            }
            str_Mode = com_Single.SelectedValue.ToString().Replace("System.Windows.Controls.ComboBoxItem: ", "");
            // The category box text is set to "All" first, before the mnemonic is written into the
            // message box.
            CBOX_SelectMessagesCategory.Text = "All";

            if (m_dicCH_ENParameters.Keys.Contains(str_Mode))
            {
                CBOX_SelectMessages.Text = m_dicCH_ENParameters[str_Mode];
            }
            else
            {
                return;
            }

            if (m_dicCH_ENParameters[str_Mode] == "Vel")
            {
                // "Vel" always uses array index 3.
                TBOX_SelectIndex.Text = "3";
            }
            else if (m_dicCH_ENParameters[str_Mode] == "AInPort")
            {
                // For "AInPort", the index is the entry's position in com_Single, so the third
                // entry writes "2".
                TBOX_SelectIndex.Text = this.com_Single.SelectedIndex.ToString();
            }
            else
            {

            }

        }
        /// <summary>
        /// Refills CBOX_SelectMessages for the chosen category and filters it through the same
        /// IsParameter and m_IsParametersList test in both branches.
        /// </summary>
        private void CBOX_SelectMessagesCategory_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (CBOX_SelectMessagesCategory.SelectedIndex < 0)
            {
                return;
            }

            FenreRelServoForUserTools.FenreRelMessageCategory category = (FenreRelServoForUserTools.FenreRelMessageCategory)((System.Windows.Controls.ComboBoxItem)CBOX_SelectMessagesCategory.SelectedItem).Content;
            CBOX_SelectMessages.Items.Clear();
            // A category whose only message is "All" stands for every mnemonic in the container,
            // listed after a leading "None" entry.
            if (category.MessagesList.Count == 1 && category.MessagesList[0] == "All")
            {
                CBOX_SelectMessages.Items.Clear();
                List<string> tempsLS = m_MessagesDataContainer.AllMessagesMnemonic;

                CBOX_SelectMessages.Items.Add("None");
                // The list obtained from AllMessagesMnemonic is sorted in place before the loop
                // reads AllMessagesMnemonic again.
                tempsLS.Sort();

                foreach (string mnemonic in m_MessagesDataContainer.AllMessagesMnemonic)
                {
                    FenreRelServoForUserTools.FenreRelControllerData controllerData = m_MessagesDataContainer.MnemonicToData[mnemonic.ToUpper()];
                    if ((controllerData.IsParameter == FenreRelServoForUserTools.FenreRelControllerData.BoolData._bIsTrue) || ((controllerData.IsParameter == FenreRelServoForUserTools.FenreRelControllerData.BoolData._bIsFalse) && (!m_IsParametersList)))
                    {
                        CBOX_SelectMessages.Items.Add(controllerData.Mnemonic);
                    }
                }
            }
            else
            {
                foreach (string mnemonic in category.MessagesList)
                {
                    FenreRelServoForUserTools.FenreRelControllerData controllerData = m_MessagesDataContainer.MnemonicToData[mnemonic.ToUpper()];
                    if ((controllerData.IsParameter == FenreRelServoForUserTools.FenreRelControllerData.BoolData._bIsTrue) || ((controllerData.IsParameter == FenreRelServoForUserTools.FenreRelControllerData.BoolData._bIsFalse) && (!m_IsParametersList)))
                    {
                        CBOX_SelectMessages.Items.Add(mnemonic);
                    }
                }
            }

            // Index 0 is "None" in the "All" case and the first kept mnemonic otherwise; in both
            // cases it fires CBOX_SelectMessages_SelectionChanged.
            CBOX_SelectMessages.SelectedIndex = 0;
        }
        private void CBOX_SelectMessages_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (CBOX_SelectMessages.SelectedIndex < 0)
            {
                return;
            }
            // The event args carry the chosen item, but the handler reads SelectedMessage itself.
            MessageSelectionChangedEventHandler(this, new FenreRelServoForUserTools.FenreRelSimpleEventArgs((string)CBOX_SelectMessages.SelectedItem));
        }
        /// <summary>
        /// Shows the index editor only for array messages, with a label such as "1 - 8" when
        /// MaxArrayIndex is 8. For other messages it empties, locks and hides the editor.
        /// </summary>
        private void MessageSelectionChangedEventHandler(object sender, FenreRelServoForUserTools.FenreRelSimpleEventArgs e)
        {

            FenreRelServoForUserTools.FenreRelControllerData controllerData = FenreRelServoForUserTools.FenreRelControllerDataContainer.Instance.MnemonicToData[this.SelectedMessage.ToUpper()];

            if (controllerData.IsArray == FenreRelServoForUserTools.FenreRelControllerData.BoolData._bIsTrue)
            {
                TBOX_SelectIndex.IsReadOnly = false;
                LABLE_SelectIndexRange.Content = "1 - " + controllerData.MaxArrayIndex.ToString();
                Canvas_SelectIndex.Visibility = Visibility.Visible;
            }
            else
            {
                TBOX_SelectIndex.IsReadOnly = true;
                TBOX_SelectIndex.Text = "";
                LABLE_SelectIndexRange.Content = "";
                Canvas_SelectIndex.Visibility = Visibility.Hidden;

            }
        }


        /// <summary>
        /// Sets the starting category index from autoOsciStatus (0 when false, 7 when true), and
        /// then ComboBoxIni supplies the seven labels as ItemsSource.
        /// </summary>
        private void UserControl_Loaded_1(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!FenreRelCommunications.Parameter.autoOsciStatus)
            {
                com_sort.SelectedIndex = 0;
            }

            if (FenreRelCommunications.Parameter.autoOsciStatus)
            {
                com_sort.SelectedIndex = 7;
            }
            this.ComboBoxIni();
        }

        /// <summary>
        /// Acts only on Enter. A wrong entry shows an error in the current language and clears the
        /// box. A match hides the box, reveals com_Single and Canvas_Select, and calls
        /// DataRecording.instance.Hidn().
        /// </summary>
        private void BOX_PassWrod_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Return))
            {

                if (!Box_Password.Password.Equals("<PASSWORD>"))
                {
                    if (FenreRelCommunications.Parameter.comboboxStyle == false)
                    {
                        MessageBox.Show("密码错误，请联系FenreRel！！！","错误");
                    }
                    else
                    {
                        MessageBox.Show("The password is incorrect.Please contact FenreRel！！！", "错误");
                    }
                    Box_Password.Clear();//清空密码框
                }
                else
                {
                    Box_Password.Visibility = System.Windows.Visibility.Hidden;
                    com_Single.Visibility = System.Windows.Visibility.Visible;
                    Canvas_Select.Visibility = System.Windows.Visibility.Visible;
                    DataRecording.instance.Hidn();
                }
            }
        }

        public void InitialComboBox()
        {

        }
        /// <summary>
        /// The output path is relative to the current working directory, not to BaseDirectory.
        /// </summary>
        private void outputXexcel(List<string> t)
        {
            // Opening the StreamWriter this way replaces any existing file, and each string is
            // written on its own "\n"-terminated line.
            using (System.IO.StreamWriter ByteSteam = new System.IO.StreamWriter(@".\ZeroErrServoDriver\testData\test.csv"))//导出文档储存路径
            {
                foreach (string ss in t)
                {
                    ByteSteam.Write(ss + "\n");//导出的数据
                }
            }
        }


        private void autoAddParameter()
        {

        }

        /// <summary>
        /// Flattens an XML tree depth first: elements with children contribute only their
        /// descendants, and each leaf adds its element name as key and its text as value. Add
        /// throws on a repeated element name.
        /// </summary>
        public static void GetElements(IEnumerable<System.Xml.Linq.XElement> xElements, Dictionary<string, string> elementDic, string dictionaryValue)
        {
            foreach (System.Xml.Linq.XElement element in xElements)
            {
                if (element.HasElements)
                {
                    GetElements(element.Elements(), elementDic, dictionaryValue);
                    continue;
                }
                elementDic.Add(element.Name.ToString(), element.Value.ToString());
            }
        }
        /// <summary>
        /// Fills Parameter.parameterList with one entry per line of the list file and sets isOk so
        /// that InitialDictionaryParametersCHToEN will use it. A missing file only shows a message
        /// in the current language.
        /// </summary>
        private void readParameter()
        {
            FenreRelCommunications.Parameter.parameterList.Clear();

            string filePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"FenreRelServoDriver\configFile\eRobs\Oscilloscope_Watch_Source_Profile\Total_Observed_Source_List.dlg");
            if (System.IO.File.Exists(filePath))
            {
                int num, i;
                // The count comes from StreamReader.ReadLine, which does not count an empty piece
                // after a final newline. For "a\nb\n" it gives 2 while Split gives "a", "b", "",
                // so the trailing empty entry is not added.
                num = requestMethod(filePath);
                string[] _filedata = System.IO.File.ReadAllText(filePath).Split('\n');
                for (i = 0; i < num; i++)
                {
                    FenreRelCommunications.Parameter.parameterList.Add(_filedata[i]);

                }

                FenreRelCommunications.Parameter.isOk = true;
            }
            else
            {
                if (FenreRelCommunications.Parameter.comboboxStyle == false)
                {
                    MessageBox.Show(filePath + "文件不存在！", "提示");
                }
                else
                {
                    MessageBox.Show(filePath + "File does not exist！", "Tips");

                }
            }
        }
        /// <summary>
        /// Counts lines by reading the whole file with ReadLine.
        /// </summary>
        private int requestMethod(string _fileName)
        {
            string fileName = _fileName;
            int _row = 0;

            using (System.IO.StreamReader sr = new System.IO.StreamReader(fileName))
            {
                while (sr.ReadLine() != null)
                {
                    _row++;
                }

            }
            return _row;
        }
        /// <summary>
        /// Sets com_sort's items to seven labels in the current language. Their order fixes the
        /// indexes used elsewhere, such as 0 for position.
        /// </summary>
        private void ComboBoxIni()
        {

            if (FenreRelCommunications.Parameter.comboboxStyle == false)
            {

                List<string> com_SortItems = new List<string>();
                com_SortItems.Clear();
                com_SortItems.Add("位置");
                com_SortItems.Add("速度");
                com_SortItems.Add("电流");
                com_SortItems.Add("电压");
                com_SortItems.Add("控制系统");
                com_SortItems.Add("数字输入");
                com_SortItems.Add("其他");
                com_sort.ItemsSource = com_SortItems;//显示顺序调整
            }
            else
            {

                List<string> com_SortItems = new List<string>();
                com_SortItems.Clear();
                com_SortItems.Add("Position");
                com_SortItems.Add("Velocity");
                com_SortItems.Add("Current");
                com_SortItems.Add("Voltage");
                com_SortItems.Add("Control System");
                com_SortItems.Add("Digital Input");
                com_SortItems.Add("Other");
                com_sort.ItemsSource = com_SortItems;//显示顺序调整

            }
        }
    }
}
