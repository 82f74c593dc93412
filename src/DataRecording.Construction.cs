/*
 * Sets up the data recording user control. The constructor wires chart, download, upload and
 * communication events, then builds lookup tables that the rest of the control uses to turn
 * watch-source names, categories and time settings into ComboBox indexes. Parameter.comboboxStyle
 * chooses the CN trigger source XML list (false) or the EN list (true) for the lists shown to the
 * user; the category, EN-to-CH and select-index tables are always read from the CN list. Other
 * code drives the page through Dispatcher-marshalled methods such as ChangeTime, AddTestitem and
 * StartRecord. AddTestitem starts a one-second polling chain that runs the start-recording handler
 * once Parameter.StartToGather turns true, and the two message ComboBoxes fill from
 * FenreRelControllerDataContainer categories and save their selected indexes into the XML file at
 * xmlpath.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;

using System.IO;
using System.Windows.Threading;

using System.Xml.Linq;


using ZedGraph;

using FenreRelCommunications;
using FenreRelUserControl;
using FenreRelServoForUserTools;

using System.Windows.Input;


namespace OscilloscopeLibrary
{
    /// <summary>
    /// DataRecordingPage.xaml 的交互逻辑
    /// </summary>
    public partial class DataRecording : UserControl
    {
        private List<string> m_listPosstion = new List<string> { }; //所有位置常量

        private List<string> m_listSpeed = new List<string> { }; //所有速度常量

        private List<string> m_listCurrent = new List<string> { }; //所有电流常量

        private List<string> m_listVolt = new List<string> { }; //所有电压常量

        private List<string> m_listControlSystem = new List<string> { }; //所有控制系统参数

        private List<string> m_listDigitalIO = new List<string> { }; //所有数字IO参数

        /// <summary>
        /// The eight lists from position to arraySize are cleared and refilled by
        /// InitialParemeterSelect. The six group lists take each entry's value, while array entries
        /// split into arrayParameter (keys) and arraySize (values) at matching indexes.
        /// </summary>
        private List<string> position = new List<string> { }; //位置常量

        private List<string> speed = new List<string> { }; //速度常量

        private List<string> current = new List<string> { }; //电流常量

        private List<string> voltage = new List<string> { }; //电压常量

        private List<string> controlSystem = new List<string> { }; //控制系统参数 

        private List<string> digitInput = new List<string> { };  //数字IO参数 

        private List<string> arrayParameter = new List<string> { }; //数组常量 

        private List<string> arraySize = new List<string> { };  //数组常量   

        /// <summary>
        /// Filled in step with mOsciKey by osciDefined, so index i of both lists describes one
        /// entry: non-array entries come first, then array entries.
        /// </summary>
        private List<string> mOsciItem = new List<string> { }; //搜索发起源中文名

        private List<string> mOsciKey = new List<string> { }; //搜索发起源英文名

        /// <summary>
        /// InitialDictionaryParameterCategory fills this with codes 0 to 6: position 0, speed 1,
        /// current 2, voltage 3, control 4, digital IO 5, and 6 for array entries, which are keyed
        /// by their key rather than their value.
        /// </summary>
        private Dictionary<string, int> m_dicParameterCategory = new Dictionary<string, int>(); // 发起源与参数类型对应表   位置常量 = 0，速度常量 = 1，电流常量 = 2，电压常量 = 3

        /// <summary>
        /// Built in osciDefined from value to key for non-array entries, while array entries map
        /// their key to itself. Writes go through the indexer, so a repeated key is overwritten and
        /// the last one read wins.
        /// </summary>
        public Dictionary<string, string> m_dicCH_ENParameters = new Dictionary<string, string>(); // 中文变量与英文变量对应表

        /// <summary>
        /// Keys are the entry key with "-A" appended, so a key Foo is stored as "Foo-A". It is
        /// filled from every root element of the CN list.
        /// </summary>
        public Dictionary<string, string> m_dicEN_CHParameters = new Dictionary<string, string>(); // 英文变量与中文变量对应表

        /// <summary>
        /// The index restarts at 0 within each group, so entries from different groups can share
        /// the same number. It is the entry's position inside its own group, not inside one
        /// combined list.
        /// </summary>
        public Dictionary<string, int> m_dicEN_ToSelectIndexParameters = new Dictionary<string, int>(); // 获取所选变量的ComboBox序列号

        /// <summary>
        /// Keys are durations formatted with "F03" in the current culture, such as "0.500" under a
        /// dot-decimal culture. GetDicRecordingPeriod maps them to indexes 0 to 7.
        /// </summary>
        public Dictionary<string, int> m_dicRecordingPeriod = new Dictionary<string, int>();  // 采样时长与 时长ComboBox的序列号对应表

        /// <summary>
        /// Keys are intervals formatted with "F03" in the current culture. GetDicRecordingGap maps
        /// them to indexes 0 to 10.
        /// </summary>
        public Dictionary<string, int> m_dicRecordingGap = new Dictionary<string, int>(); // 采样间隔与 间隔ComboBox的序列号对应表

        /// <summary>
        /// Maps the trigger position strings "0" to "100", in steps of 10, to indexes 0 to 10.
        /// </summary>
        private Dictionary<string, int> m_dicTriggerPosSelectIndex = new Dictionary<string, int>(); // 获取触发条件的ComboBox序列号

        public string FilePath = ""; //Excel文件保存路径

        public string arrayOrder = ""; //通过数组输入存入CBOX数组

        /// <summary>
        /// 点击保存成为数据采样界面打开时，首页进度条上显示的保存路径
        /// </summary>
        public string xmlpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"FenreRelServoDriver\configFile\eRobs\Historical_Memory_Profile\Action_log_configuration_file.xml");

        private string comSeclect = "";

        private string singleSelect = "";

        private string read = "";

        /// <summary>
        /// Resolves to TEXT.txt on the current user's desktop, once, when the control is created.
        /// </summary>
        private string textpath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "TEXT.txt");






        /// <summary>
        /// Initialization method OscilloscopeLibrary Constructor
        /// </summary>
        public DataRecording()
        {
            // InitializeComponent must run first. InitCommandStringToControl and the later steps
            // read named controls such as TBOX_TriggerMask, and those are only assigned once the
            // XAML has loaded.
            InitializeComponent();
            m_ParametersDataListRecording = new List<ParameterData>();

            //ChartProperties 弹出事件
            ChartListPropertiesHandler.ChartDataLoaded += new SimpleEvent(ChartPropertiesLoaded);
            ChartListPropertiesHandler.GetGraphData += new SimpleEvent(GetGraphData);

            m_ExternalChartDataList = null;
            m_AutoRecordingFile = null;
            m_IsErrorOccured = false;
            m_IsConnected = false;

            m_CurrentCommandIndex = 0;
            // These handlers are attached once per instance. Attaching the same handlers again
            // would make each of them run twice per event.
            ChartListContainer.DataDownloadEndedEvent += new SimpleEvent(DownloadListEnded);
            ChartListContainer.ErrorEvent += new SimpleEvent(DownloadListError);
            m_IsInitialized = false;

            // Builds the trigger command list and its name-to-control table. Both use the same
            // five command names, so a name added to one must also be added to the other.
            InitCommandList();
            InitCommandStringToControl();

            m_DataControlsUploader = new DataControlsUploader();
            m_DataControlsUploader.UploadingEndedEvent += new SimpleEvent(UploadEnded);

            // Only communicator registration and timer setup are inside this try. A failure there
            // is logged and shown in a message box, in Chinese when Parameter.comboboxStyle is
            // false and in English when true, and construction then carries on.
            try
            {
                m_IsCanExitPage = true;
                IsConnected = false;
                m_IsExiting = false;
                m_IsRecording = false;

                FenreRelCommunication.Instance.Register(new CommunicatorEvent(FenreRelCommunicatorEvent), out m_CommunicatorId);
                // Elapsed on a System.Timers.Timer is raised on a thread-pool thread, not the UI
                // thread. Its handler therefore runs off the UI thread.
                m_AutoRecordingTimer = new System.Timers.Timer();
                m_AutoRecordingTimer.Elapsed += new System.Timers.ElapsedEventHandler(AutoRecordingTime);
            }
            catch (Exception ex)
            {
                ErrLog.WriteError(ex.Message);

                if (!Parameter.comboboxStyle)
                {
                    MessageBox.Show("波形生成出现异常 - " + ex.Message);
                }
                else
                {
                    MessageBox.Show("Abnormal waveform generation - " + ex.Message);
                }
            }

            // The control starts disabled, so IsEnabled has to be set to true elsewhere before the
            // user can work with it.
            IsEnabled = false;
            m_IsApplyChanges = false;
            MessagesDataContainer = FenreRelControllerDataContainer.Instance;
            // osciDefined runs before the other table builders and is the only one that
            // arraySelect does not repeat. The XML loads from here on sit outside the try block
            // above, so a missing or malformed list file makes the constructor throw.
            osciDefined();
            InitialParemeterSelect();        
            InitialDictionaryParametersCHToEN();
            InitialDictionaryParameterCategory();
            InitialDictionaryParametersENToCH();
            InitialDictionaryParametersEN_ToSelectIndex();
            InitialTriggerPosSelectIndex();
            GetDicRecordingPeriod();
            GetDicRecordingGap();

            instance = this;
            tdStatus = true;
        }



        /// <summary>
        /// 初始化触发条件的项名命令脚本
        /// </summary>
        private void InitCommandList()
        {
            // The order is mask, type, value, position, source. The list is recreated on each call
            // rather than appended to.
            m_TriggerCommandsList = new List<string>();
            m_TriggerCommandsList.Add("RecTrigMask");
            m_TriggerCommandsList.Add("RecTrigTyp");
            m_TriggerCommandsList.Add("RecTrigVal");
            m_TriggerCommandsList.Add("RecTrigPos");
            m_TriggerCommandsList.Add("RecTrigSrc");
        }

        /// <summary>
        /// 根据行为仿真功能的数据动态设定包含采样周期和采样间隔时间的坐标
        /// </summary>
        /// <param name="interval">数据记录间隔, y轴</param>
        /// <param name="duration">数据记录时长, x轴</param>
        public void ChangeTime(int interval, int duration)
        {
            // Invoke runs the delegate on the UI thread and blocks the caller until it finishes,
            // so callers on other threads can use this method. interval and duration are raw
            // ComboBox indexes, not times.
            this.Dispatcher.Invoke(new Action(delegate
            {
                com_RecordingGapCanWrite.SelectedIndex = interval;
                com_RecordingPeriod.SelectedIndex = duration;
                // Index 10 means a typed-in duration taken from Parameter.SampTime. With SampTime
                // "3" the text box shows "3[sec]", and SampTime is reset to "" so the value is
                // used only once. If SampTime is empty a message is shown and nothing more
                // happens, though both indexes above are already set.
                if (duration == 10)   //手动输入时长处理
                {
                    if (Parameter.SampTime == "")
                    {
                        MessageBox.Show("设置采样时长错误！");
                        return;
                    }
                    RecordingPeriodcomboboxTextBox.Text = Parameter.SampTime + "[sec]";
                    Parameter.SampTime = "";
                }
            }));
        }

        /// <summary>
        /// 根据行为仿真功能的数据动态设定添加监视数量和示波器名称，包含采样周期和采样间隔时间的坐标，触发条件设定
        /// </summary>
        /// <param name="interval">数据记录间隔, y轴</param>
        /// <param name="duration">数据记录时长, x轴</param>
        /// <param name="ViewNum">添加示波器监视数量</param>
        public void AddTestitem(int interval, int duration, int ViewNum, int tigger = 3, int tigger_child = 1, int TrigTyp = 3, int TrigValue = 0, int TrigPos = 0)
        {
            // With the defaults, trigger group is 3, child 1, type 3, value 0 and position index
            // 0. Every argument is a ComboBox index except TrigValue, which is written as text.
            this.Dispatcher.Invoke(new Action(delegate
            {
                // A pending multichannel request switches CBOX_MutiOsci to index 3 and clears the
                // flag, so it is acted on only once.
                if (Parameter.multichannel)
                {
                    CBOX_MutiOsci.SelectedIndex = 3;
                    Parameter.multichannel = false;
                }
                com_RecordingGapCanWrite.SelectedIndex = interval;
                com_RecordingPeriod.SelectedIndex = duration;
                // This is the same typed-duration handling as ChangeTime. Here an empty SampTime
                // returns before the trigger fields, the view items and the polling timer are set,
                // so no recording is armed.
                if (duration == 10)   //手动输入时长处理
                {
                    if (Parameter.SampTime == "")
                    {
                        MessageBox.Show("设置采样时长错误！");
                        return;
                    }
                    RecordingPeriodcomboboxTextBox.Text = Parameter.SampTime + "[sec]";
                    Parameter.SampTime = "";
                }
                // The trigger fields are set in this order before AddViewItem adds ViewNum views
                // to the chart container.
                com_sort.SelectedIndex = tigger;
                com_Single.SelectedIndex = tigger_child;
                CBOX_TriggerType.SelectedIndex = TrigTyp;
                TBOX_TriggerValue.Text = TrigValue.ToString();
                com_TriggerPosition.SelectedIndex = TrigPos;
                ChartListContainer.instance.AddViewItem(ViewNum);
                // A one-shot timer (AutoReset false) starts the polling chain in WaitCommand_12000
                // one second later. It is created inside the Dispatcher delegate but fires on a
                // thread-pool thread.
                System.Timers.Timer aTimer = new System.Timers.Timer();
                aTimer.Interval = 1000;
                aTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_12000);
                aTimer.AutoReset = false;
                aTimer.Enabled = true;
                aTimer.Start();
            }));
        }


        /// <summary>
        /// Forwards to the chart container's RemoveList on the UI thread, blocking the caller until
        /// it is done.
        /// </summary>
        public void RemoveList()
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                ChartListContainer.instance.RemoveList();
            }));
        }



        /// <summary>
        /// 点击添加监视选项的开始记录按钮并进入展示波形界面，操作后停止轮询添加监视选项的信号提醒
        /// </summary>
        private void WaitCommand_12000(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Timer callbacks run off the UI thread, so the flag check and the button handler go
            // through Dispatcher.Invoke. When Parameter.StartToGather is true it is cleared first,
            // so a later poll cannot start a second recording, and the start handler then runs
            // with null sender and args.
            this.Dispatcher.Invoke(new Action(delegate
            {
                if (Parameter.StartToGather)
                {
                    Parameter.StartToGather = false;
                    BTN_StartRecordingAndShowGraph_Click(null, null);
                }
                else
                {
                    // Otherwise a fresh one-shot timer schedules the next check one second later.
                    // The chain only ends when StartToGather becomes true, so it keeps polling as
                    // long as that never happens.
                    System.Timers.Timer aTimer = new System.Timers.Timer();
                    aTimer.Interval = 1000;
                    aTimer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_12000);
                    aTimer.AutoReset = false;
                    aTimer.Enabled = true;
                    aTimer.Start();
                }
            }));

        }

        /// <summary>
        /// 调用开始记录按钮点击函数
        /// </summary>
        public void StartRecord()
        {
            // Runs the start-recording click handler on the UI thread with null sender and event
            // args, the same way WaitCommand_12000 calls it.
            this.Dispatcher.Invoke(new Action(delegate
            {
                BTN_StartRecordingAndShowGraph_Click(null, null);
            }));
        }

        /// <summary>
        /// 初始化函数，触发条件项显示值到命令脚本的映射表
        /// </summary>
        private void InitCommandStringToControl()
        {
            // Each trigger command name maps to the control that holds its value. Dictionary.Add
            // throws on a repeated name, which cannot happen here because the table is recreated
            // on each call.
            m_TriggerCommandStringToControl = new Dictionary<string, System.Windows.Controls.Control>();
            m_TriggerCommandStringToControl.Add("RecTrigMask", TBOX_TriggerMask);
            m_TriggerCommandStringToControl.Add("RecTrigTyp", CBOX_TriggerType);
            m_TriggerCommandStringToControl.Add("RecTrigVal", TBOX_TriggerValue);
            m_TriggerCommandStringToControl.Add("RecTrigPos", TBOX_TriggerPosition);
            m_TriggerCommandStringToControl.Add("RecTrigSrc", TBOX_TriggerSource);
        }

        /// <summary>
        /// 数组常量初始化列表
        /// </summary>
        private void arraySelect()
        {
            // Rebuilds the parameter lists and lookup tables from the XML files in the same order
            // as the constructor. osciDefined and the two time tables are not rebuilt here.
            InitialParemeterSelect();
            InitialDictionaryParametersCHToEN();
            InitialDictionaryParameterCategory();
            InitialDictionaryParametersENToCH();
            InitialDictionaryParametersEN_ToSelectIndex();
            InitialTriggerPosSelectIndex();

        }




        /// <summary>
        /// 改充空间大小
        /// </summary>
        public void SizeChange(double Top, double left, double x, double y, double Top2, double left2, double x2, double y2)
        {
            // Top and left place the chart container on its Canvas, and x and y size it. Top2,
            // left2, x2 and y2 go to the container's own SizeChange, and Top2 and left2 also place
            // the progress bar.
            ChartListContainer.instance.SizeChange(Top2, left2, x2, y2);
            // Canvas.Top and Canvas.Left only take effect when the container's parent panel is a
            // Canvas.
            ChartListContainer.SetValue(Canvas.TopProperty, Top);
            ChartListContainer.SetValue(Canvas.LeftProperty, left);
            progressBar.Visibility = Visibility.Visible;
            // The progress bar offset depends on Parameter.Versions. For "Q" it sits 6 below Top2
            // and 500 right of left2, so Top2 100 and left2 50 give 106 and 550; otherwise it sits
            // 40 above and 400 right, giving 60 and 450.
            if (Parameter.Versions == "Q")
            {
                progressBar.SetValue(Canvas.TopProperty, Top2 + 6);
                progressBar.SetValue(Canvas.LeftProperty, left2 + 500);
            }
            else
            {
                progressBar.SetValue(Canvas.TopProperty, Top2 - 40);
                progressBar.SetValue(Canvas.LeftProperty, left2 + 400);
            }
            ChartListContainer.Width = x;
            ChartListContainer.Height = y;

        }

        private void TBOX_ArrayValue_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {

        }

        /// <summary>
        /// 读取触发器XML文件
        /// </summary>
        private void osciDefined()
        {
            // Both lists are cleared but m_dicCH_ENParameters is not. Its entries are overwritten
            // by key, so keys left from an earlier call stay in the table.
            mOsciItem.Clear();
            mOsciKey.Clear();
            // comboboxStyle false reads the CN list and true reads the EN list; otherwise the two
            // branches take the same steps.
            if (!Parameter.comboboxStyle)
            {
                XDocument XDocMyCOM = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"FenreRelServoDriver\configFile\eRobs\Oscilloscope_Watch_Source_Profile\Custom_trigger_source_List_CN.xml"));
                Dictionary<string, string> tDictionary = new Dictionary<string, string>();
                // The first pass takes every root element except Array. GetElements fills
                // tDictionary, whose keys go to mOsciKey and values to mOsciItem.
                GetElements(XDocMyCOM.Root.Elements().Where(x => x.Name.LocalName != "Array"), tDictionary, "Left");
                foreach (var item in tDictionary)
                {
                    mOsciItem.Add(item.Value);
                    mOsciKey.Add(item.Key);
                }

                // This runs before array entries are appended, so it maps only the non-array
                // pairs, from value to key.
                for (int i = 0; i < mOsciItem.Count; i++)
                {
                    m_dicCH_ENParameters[mOsciItem[i]] = mOsciKey[i];
                }
                tDictionary.Clear();
                // Array entries are appended after the others and map their key to itself instead
                // of to their value.
                GetElements(XDocMyCOM.Root.Elements("Array"), tDictionary, "Left");
                foreach (var item in tDictionary)
                {
                    mOsciItem.Add(item.Value);
                    mOsciKey.Add(item.Key);
                    m_dicCH_ENParameters[item.Key] = item.Key;
                }
            }
            else
            {
                XDocument XDocMyCOM = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"FenreRelServoDriver\configFile\eRobs\Oscilloscope_Watch_Source_Profile\Custom_trigger_source_List_EN.xml"));
                Dictionary<string, string> tDictionary = new Dictionary<string, string>();
                GetElements(XDocMyCOM.Root.Elements().Where(x => x.Name.LocalName != "Array"), tDictionary, "Left");
                foreach (var item in tDictionary)
                {
                    mOsciItem.Add(item.Value);
                    mOsciKey.Add(item.Key);
                }

                for (int i = 0; i < mOsciItem.Count; i++)
                {
                    m_dicCH_ENParameters[mOsciItem[i]] = mOsciKey[i];
                }
                tDictionary.Clear();
                GetElements(XDocMyCOM.Root.Elements("Array"), tDictionary, "Left");
                foreach (var item in tDictionary)
                {
                    mOsciItem.Add(item.Value);
                    mOsciKey.Add(item.Key);
                    m_dicCH_ENParameters[item.Key] = item.Key;
                }
            }

        }

        /// <summary>
        /// 参数选择初始化函数
        /// </summary>
        private void InitialParemeterSelect()
        {
            // All eight lists are cleared first, so repeated calls, such as from arraySelect, do
            // not duplicate entries.
            position.Clear();
            speed.Clear();
            current.Clear();
            voltage.Clear();
            controlSystem.Clear();
            digitInput.Clear();
            arrayParameter.Clear();
            arraySize.Clear();
            if (!Parameter.comboboxStyle)
            {
                XDocument XDocMyCOM = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"FenreRelServoDriver\configFile\eRobs\Oscilloscope_Watch_Source_Profile\Custom_trigger_source_List_CN.xml"));
                Dictionary<string, string> tDictionary = new Dictionary<string, string>();
                // Each group element name fills one list with the values GetElements produces. The
                // shared tDictionary is cleared between groups so entries do not carry over from
                // one group to the next.
                GetElements(XDocMyCOM.Root.Elements("Position"), tDictionary, "Left");
                foreach (var item in tDictionary) { position.Add(item.Value); }
                tDictionary.Clear();
                GetElements(XDocMyCOM.Root.Elements("Speed"), tDictionary, "Left");
                foreach (var item in tDictionary) { speed.Add(item.Value); }
                tDictionary.Clear();
                GetElements(XDocMyCOM.Root.Elements("Current"), tDictionary, "Left");
                foreach (var item in tDictionary) { current.Add(item.Value); }
                tDictionary.Clear();
                GetElements(XDocMyCOM.Root.Elements("Voltage"), tDictionary, "Left");
                foreach (var item in tDictionary) { voltage.Add(item.Value); }
                tDictionary.Clear();
                GetElements(XDocMyCOM.Root.Elements("Control"), tDictionary, "Left");
                foreach (var item in tDictionary) { controlSystem.Add(item.Value); }
                tDictionary.Clear();
                GetElements(XDocMyCOM.Root.Elements("Digi"), tDictionary, "Left");
                foreach (var item in tDictionary) { digitInput.Add(item.Value); }
                tDictionary.Clear();
                // Array entries keep both key and value: the key goes to arrayParameter and the
                // value to arraySize at the same index.
                GetElements(XDocMyCOM.Root.Elements("Array"), tDictionary, "Left");
                foreach (var item in tDictionary)
                {
                    arrayParameter.Add(item.Key);
                    arraySize.Add(item.Value);
                }

            }
            else
            {
                // The same steps as the CN branch, but reading the EN list.
                XDocument XDocMyCOM = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"FenreRelServoDriver\configFile\eRobs\Oscilloscope_Watch_Source_Profile\Custom_trigger_source_List_EN.xml"));
                Dictionary<string, string> tDictionary = new Dictionary<string, string>();
                GetElements(XDocMyCOM.Root.Elements("Position"), tDictionary, "Left");
                foreach (var item in tDictionary) { position.Add(item.Value); }
                tDictionary.Clear();
                GetElements(XDocMyCOM.Root.Elements("Speed"), tDictionary, "Left");
                foreach (var item in tDictionary) { speed.Add(item.Value); }
                tDictionary.Clear();
                GetElements(XDocMyCOM.Root.Elements("Current"), tDictionary, "Left");
                foreach (var item in tDictionary) { current.Add(item.Value); }
                tDictionary.Clear();
                GetElements(XDocMyCOM.Root.Elements("Voltage"), tDictionary, "Left");
                foreach (var item in tDictionary) { voltage.Add(item.Value); }
                tDictionary.Clear();
                GetElements(XDocMyCOM.Root.Elements("Control"), tDictionary, "Left");
                foreach (var item in tDictionary) { controlSystem.Add(item.Value); }
                tDictionary.Clear();
                GetElements(XDocMyCOM.Root.Elements("Digi"), tDictionary, "Left");
                foreach (var item in tDictionary) { digitInput.Add(item.Value); }
                tDictionary.Clear();
                GetElements(XDocMyCOM.Root.Elements("Array"), tDictionary, "Left");
                foreach (var item in tDictionary)
                {
                    arrayParameter.Add(item.Key);
                    arraySize.Add(item.Value);
                }
            }
        }



        /// <summary>
        /// 中英文映射表初始化
        /// </summary>
        private void InitialDictionaryParametersCHToEN()
        {

        }


        /// <summary>
        /// 英文变量类型填充
        /// </summary>
        private void InitialDictionaryParameterCategory()
        {
            // This reads the CN list whatever comboboxStyle is, so the keys are the value names
            // found in the CN file.
            m_dicParameterCategory.Clear();
            XDocument XDocMyCOM = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"FenreRelServoDriver\configFile\eRobs\Oscilloscope_Watch_Source_Profile\Custom_trigger_source_List_CN.xml"));
            Dictionary<string, string> tDictionary = new Dictionary<string, string>();
            GetElements(XDocMyCOM.Root.Elements("Position"), tDictionary, "Left");
            // Assignment goes through the indexer, so a value listed in two groups gets the code
            // of the later group. For example, a name under both Position and Control ends up as
            // 4.
            foreach (var item in tDictionary) { m_dicParameterCategory[item.Value] = 0; }
            tDictionary.Clear();
            GetElements(XDocMyCOM.Root.Elements("Speed"), tDictionary, "Left");
            foreach (var item in tDictionary) { m_dicParameterCategory[item.Value] = 1; }
            tDictionary.Clear();
            GetElements(XDocMyCOM.Root.Elements("Current"), tDictionary, "Left");
            foreach (var item in tDictionary) { m_dicParameterCategory[item.Value] = 2; }
            tDictionary.Clear();
            GetElements(XDocMyCOM.Root.Elements("Voltage"), tDictionary, "Left");
            foreach (var item in tDictionary) { m_dicParameterCategory[item.Value] = 3; }
            tDictionary.Clear();
            GetElements(XDocMyCOM.Root.Elements("Control"), tDictionary, "Left");
            foreach (var item in tDictionary) { m_dicParameterCategory[item.Value] = 4; }
            tDictionary.Clear();
            GetElements(XDocMyCOM.Root.Elements("Digi"), tDictionary, "Left");
            foreach (var item in tDictionary) { m_dicParameterCategory[item.Value] = 5; }
            tDictionary.Clear();
            GetElements(XDocMyCOM.Root.Elements("Array"), tDictionary, "Left");
            // Array entries are keyed by their key, not their value, matching how osciDefined maps
            // array keys to themselves.
            foreach (var item in tDictionary) { m_dicParameterCategory[item.Key] = 6; }
        }



        /// <summary>
        /// 英文变量与中文变量对应表填充
        /// </summary>
        private void InitialDictionaryParametersENToCH()
        {
            // Reads every root element of the CN list in one call, arrays included.
            m_dicEN_CHParameters.Clear();
            XDocument XDocMyCOM = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"FenreRelServoDriver\configFile\eRobs\Oscilloscope_Watch_Source_Profile\Custom_trigger_source_List_CN.xml"));
            Dictionary<string, string> tDictionary = new Dictionary<string, string>();
            GetElements(XDocMyCOM.Root.Elements(), tDictionary, "Left");
            // A key Foo is stored as "Foo-A", so a lookup must add the same suffix.
            foreach (var item in tDictionary) { m_dicEN_CHParameters[item.Key + "-A"] = item.Value; }
        }

        /// <summary>
        /// 获取所选变量的ComboBox序列号
        /// </summary>
        private void InitialDictionaryParametersEN_ToSelectIndex()
        {
            // Numbers each group's entries from 0 in the order tDictionary yields them, resetting
            // i for each group. For example, the third Speed entry gets 2.
            m_dicEN_ToSelectIndexParameters.Clear();
            XDocument XDocMyCOM = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"FenreRelServoDriver\configFile\eRobs\Oscilloscope_Watch_Source_Profile\Custom_trigger_source_List_CN.xml"));
            Dictionary<string, string> tDictionary = new Dictionary<string, string>();
            GetElements(XDocMyCOM.Root.Elements("Position"), tDictionary, "Left");
            int i = 0;
            foreach (var item in tDictionary) { m_dicEN_ToSelectIndexParameters[item.Key] = i; i++; }
            tDictionary.Clear(); i = 0;
            GetElements(XDocMyCOM.Root.Elements("Speed"), tDictionary, "Left");
            foreach (var item in tDictionary) { m_dicEN_ToSelectIndexParameters[item.Key] = i; i++; }
            tDictionary.Clear(); i = 0;
            GetElements(XDocMyCOM.Root.Elements("Current"), tDictionary, "Left");
            foreach (var item in tDictionary) { m_dicEN_ToSelectIndexParameters[item.Key] = i; i++; }
            tDictionary.Clear(); i = 0;
            GetElements(XDocMyCOM.Root.Elements("Voltage"), tDictionary, "Left");
            foreach (var item in tDictionary) { m_dicEN_ToSelectIndexParameters[item.Key] = i; i++; }
            tDictionary.Clear(); i = 0;
            GetElements(XDocMyCOM.Root.Elements("Control"), tDictionary, "Left");
            foreach (var item in tDictionary) { m_dicEN_ToSelectIndexParameters[item.Key] = i; i++; }
            tDictionary.Clear(); i = 0;
            GetElements(XDocMyCOM.Root.Elements("Digi"), tDictionary, "Left");
            foreach (var item in tDictionary) { m_dicEN_ToSelectIndexParameters[item.Key] = i; i++; }
            tDictionary.Clear(); i = 0;
            GetElements(XDocMyCOM.Root.Elements("Array"), tDictionary, "Left");
            // Array entries use the same 0-based numbering, restarted for the Array group.
            foreach (var item in tDictionary) { m_dicEN_ToSelectIndexParameters[item.Key] = i; i++; }
        }

        /// <summary>
        /// 获取触发条件的ComboBox序列号
        /// </summary>
        private void InitialTriggerPosSelectIndex()
        {
            // The table is not cleared first, but keys are overwritten, so repeated calls from
            // arraySelect leave the same eleven entries. Each key is ten times its index, so "70"
            // maps to 7.
            m_dicTriggerPosSelectIndex["0"] = 0;
            m_dicTriggerPosSelectIndex["10"] = 1;
            m_dicTriggerPosSelectIndex["20"] = 2;
            m_dicTriggerPosSelectIndex["30"] = 3;
            m_dicTriggerPosSelectIndex["40"] = 4;
            m_dicTriggerPosSelectIndex["50"] = 5;
            m_dicTriggerPosSelectIndex["60"] = 6;
            m_dicTriggerPosSelectIndex["70"] = 7;
            m_dicTriggerPosSelectIndex["80"] = 8;
            m_dicTriggerPosSelectIndex["90"] = 9;
            m_dicTriggerPosSelectIndex["100"] = 10;
        }

        /// <summary>
        /// 采样时长初始化
        /// </summary>
        private void GetDicRecordingPeriod()
        {
            m_dicRecordingPeriod.Clear();
            // Each duration is formatted with "F03", three decimals in the current culture. Under
            // a dot-decimal culture 0.01 becomes "0.010" and 10.0 becomes "10.000", so a lookup
            // key must be formatted the same way to find its index.
            double tTemp = 0.01;
            string tStr = tTemp.ToString("F03");
            m_dicRecordingPeriod[tStr] = 0;
            tTemp = 0.1;
            tStr = tTemp.ToString("F03");
            m_dicRecordingPeriod[tStr] = 1;
            tTemp = 0.2;
            tStr = tTemp.ToString("F03");
            m_dicRecordingPeriod[tStr] = 2;
            tTemp = 0.5;
            tStr = tTemp.ToString("F03");
            m_dicRecordingPeriod[tStr] = 3;
            tTemp = 1.0;
            tStr = tTemp.ToString("F03");
            m_dicRecordingPeriod[tStr] = 4;
            tTemp = 2.0;
            tStr = tTemp.ToString("F03");
            m_dicRecordingPeriod[tStr] = 5;
            tTemp = 5.0;
            tStr = tTemp.ToString("F03");
            m_dicRecordingPeriod[tStr] = 6;
            tTemp = 10.0;
            tStr = tTemp.ToString("F03");
            m_dicRecordingPeriod[tStr] = 7;
        }

        /// <summary>
        /// 采样间隔时间初始化
        /// </summary>
        private void GetDicRecordingGap()
        {
            m_dicRecordingGap.Clear();
            // Uses the same formatting as the duration table and covers 0.05 to 100 with indexes 0
            // to 10. For example, 20.0 becomes "20.000" and maps to 8.
            double tTemp = 0.05;
            string tStr = tTemp.ToString("F03");
            m_dicRecordingGap[tStr] = 0;
            tTemp = 0.1;
            tStr = tTemp.ToString("F03");
            m_dicRecordingGap[tStr] = 1;
            tTemp = 0.2;
            tStr = tTemp.ToString("F03");
            m_dicRecordingGap[tStr] = 2;
            tTemp = 0.5;
            tStr = tTemp.ToString("F03");
            m_dicRecordingGap[tStr] = 3;
            tTemp = 1.0;
            tStr = tTemp.ToString("F03");
            m_dicRecordingGap[tStr] = 4;
            tTemp = 2.0;
            tStr = tTemp.ToString("F03");
            m_dicRecordingGap[tStr] = 5;
            tTemp = 5.0;
            tStr = tTemp.ToString("F03");
            m_dicRecordingGap[tStr] = 6;
            tTemp = 10.0;
            tStr = tTemp.ToString("F03");
            m_dicRecordingGap[tStr] = 7;
            tTemp = 20.0;
            tStr = tTemp.ToString("F03");
            m_dicRecordingGap[tStr] = 8;
            tTemp = 50.0;
            tStr = tTemp.ToString("F03");
            m_dicRecordingGap[tStr] = 9;
            tTemp = 100.0;
            tStr = tTemp.ToString("F03");
            m_dicRecordingGap[tStr] = 10;
        }

        /// <summary>
        /// Single Parameter ChartPropertiesLoaded
        /// </summary>
        private void ChartPropertiesLoaded2(object sender, FenreRelSimpleEventArgs e)
        {
            //do nothing;
            return;
        }

        /// <summary>
        /// 使用数据在变量侧的数据种类进行监视列表
        /// </summary>
        public void InitCategories()
        {
            // Items are cleared before the null checks, so a missing container or category list
            // leaves the ComboBox empty rather than showing old entries.
            CBOX_SelectMessagesCategory.Items.Clear();

            if (m_MessagesDataContainer == null)
            {
                return;
            }
            if (m_MessagesDataContainer.CategoriesList == null)
            {
                return;
            }

            foreach (FenreRelMessageCategory tCat in m_MessagesDataContainer.CategoriesList)
            {
                // Categories whose name contains "*" are left out. Each ComboBoxItem holds the
                // category object itself, which the selection handler casts back.
                if (!tCat.CategoryName.Contains("*"))
                {
                    ComboBoxItem tItem = new ComboBoxItem();
                    tItem.Content = tCat;
                    CBOX_SelectMessagesCategory.Items.Add(tItem);
                }
            }
        }

        /// <summary>
        /// Select the category changed behavior
        /// </summary>
        /// <param name="sender"> object </param>
        /// <param name="e">Event Argument</param>
        private void CBOX_SelectMessagesCategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing or resetting the items raises this handler with index -1, which is ignored
            // here.
            if (CBOX_SelectMessagesCategory.SelectedIndex < 0)
                return;

            // The cast holds because InitCategories adds only ComboBoxItems whose Content is a
            // FenreRelMessageCategory.
            FenreRelMessageCategory tSelectedMessageCat = (FenreRelMessageCategory)((ComboBoxItem)CBOX_SelectMessagesCategory.SelectedItem).Content;

            CBOX_SelectMessages.Items.Clear();

            // A category whose only message is "All" stands for every mnemonic. "None" is added
            // first, then the known mnemonics are added after the Sort call.
            if (tSelectedMessageCat.MessagesList.Count == 1 && tSelectedMessageCat.MessagesList[0] == "All")
            {
                CBOX_SelectMessages.Items.Clear();
                List<string> tComParameters = m_MessagesDataContainer.AllMessagesMnemonic;
                CBOX_SelectMessages.Items.Add("None");
                tComParameters.Sort();

                foreach (string tMessage in m_MessagesDataContainer.AllMessagesMnemonic)
                {
                    // The lookup uses the upper-cased mnemonic.
                    FenreRelControllerData tMessageData = m_MessagesDataContainer.MnemonicToData[tMessage.ToUpper()];

                    // Entries flagged TRUE are always listed, and entries flagged FALSE are listed
                    // only when IsParametersList is false.
                    if (tMessageData.IsParameter == FenreRelControllerData.BoolData.TRUE ||
                        (tMessageData.IsParameter == FenreRelControllerData.BoolData.FALSE && !m_IsParametersList))
                    {
                        // This adds the data's own Mnemonic, while the else branch adds the name
                        // as written in the category's list.
                        CBOX_SelectMessages.Items.Add(tMessageData.Mnemonic);
                    }
                }
            }
            else
            {
                foreach (string tMessage in tSelectedMessageCat.MessagesList)
                {
                    FenreRelControllerData tMessageData = m_MessagesDataContainer.MnemonicToData[tMessage.ToUpper()];

                    if (tMessageData.IsParameter == FenreRelControllerData.BoolData.TRUE ||
                        (tMessageData.IsParameter == FenreRelControllerData.BoolData.FALSE && !m_IsParametersList))
                    {
                        CBOX_SelectMessages.Items.Add(tMessage);
                    }
                }
            }
            // Saves the selected category index into the file at xmlpath, under the node path
            // passed here.
            writeNodeValue(xmlpath, "示波器界面//触发源2", CBOX_SelectMessagesCategory.SelectedIndex.ToString());
        }


        /// <summary>
        /// 使用过滤切换
        /// </summary>
        /// <param name="sender"> object </param>
        /// <param name="e">Event Argument</param>
        private void CBOX_SelectMessages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection is normally ignored, but when the box text is "Operationmode"
            // the method carries on. The event then carries a null item and -1 is written as the
            // saved index.
            if (CBOX_SelectMessages.SelectedIndex < 0 && CBOX_SelectMessages.Text != "Operationmode")
                return;

            // Raises the selection event with the selected mnemonic string before saving the
            // index.
            MessageSelectionChangedEventHandler(this, new FenreRelSimpleEventArgs((string)CBOX_SelectMessages.SelectedItem));
            writeNodeValue(xmlpath, "示波器界面//触发源", CBOX_SelectMessages.SelectedIndex.ToString());
        }

        /// <summary>
        /// 是否只显示参数
        /// </summary>	
        public bool IsParametersList
        {
            // The setter only stores the flag and does not refill the list. The filter takes
            // effect the next time the category selection handler runs.
            get { return m_IsParametersList; }
            set { m_IsParametersList = value; }
        }   // Show Parameters Or Messages	

    }
}
