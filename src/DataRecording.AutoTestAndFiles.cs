using System;
using System.Text;
using System.Timers;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Xml.XPath;
using System.Windows;
using System.Xml.Serialization;
using System.Windows.Controls;
using System.Collections.Generic;
using System.IO;
using System.Windows.Threading;
using ZedGraph;
using FenreRelUserControl;
using System.Text.RegularExpressions;
using FenreRelCommunications;


using System.Windows.Forms;
using System.Windows.Markup;
using FenreRelServoForUserTools;
using System.Collections;
using System.Diagnostics;




namespace OscilloscopeLibrary
{
    public partial class DataRecording : System.Windows.Controls.UserControl
    {

       #region TBOX值改变
       /// <summary>
       /// Copies the array value into the index box only while the current parameter is an array
       /// parameter; otherwise edits here change nothing else.
       /// </summary>
       private void TBOX_ArrayValueChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
       {
           if (FenreRelCommunications.Parameter.isArrayParameter)
           {
               TBOX_SelectIndex.Text = TBOX_ArrayValue.Text;
           }
       }
       
       #endregion

        #region 自动测试
        /// <summary>
        /// Runs on a thread-pool thread, as System.Timers.Timer raises Elapsed there. It writes
        /// only Parameter fields and touches no control, so it needs no Dispatcher. Each known step
        /// sets its own status slot (0, 2, 5, 8 or 11) and picture name. A step that matches no
        /// string sets nothing.
        /// </summary>
        private void WaitCommand_4000(object sender, System.Timers.ElapsedEventArgs e)
        {
            string step = FenreRelCommunications.Parameter.autoTestingSetp;
            if (step == "跳零三相电流")
            {
                FenreRelCommunications.Parameter.autoTestingStatus[0] = true;
                FenreRelCommunications.Parameter.picName = "跳零三相电流";
            }
            if (step == "600RPM电机电流")
            {
                FenreRelCommunications.Parameter.autoTestingStatus[2] = true;
                FenreRelCommunications.Parameter.picName = "600RPM电机电流";
            }
            if (step == "额定转速电机电流")
            {
                FenreRelCommunications.Parameter.autoTestingStatus[5] = true;
                FenreRelCommunications.Parameter.picName = "额定转速电机电流";
            }
            if (step == "60RPM刹车电机电流")
            {
                FenreRelCommunications.Parameter.autoTestingStatus[8] = true;
                FenreRelCommunications.Parameter.picName = "60RPM刹车电机电流";
            }
            if (step == "300RPM刹车电机电流")
            {
                FenreRelCommunications.Parameter.autoTestingStatus[11] = true;
                FenreRelCommunications.Parameter.picName = "300RPM刹车电机电流";
            }

            //关节校准/齿隙测试：1为正转，2为反转
            string testFlag = FenreRelCommunications.Parameter.tflag;
            // adjustNum "1" or "2" picks the direction. Any other value leaves direction null, so
            // slot 15, picName and funNumLock stay as they were.
            if (testFlag == "关节校准" || testFlag == "齿隙测试")
            {
                string direction = null;
                if (FenreRelCommunications.Parameter.adjustNum == "1")
                {
                    direction = "正转";
                }
                else if (FenreRelCommunications.Parameter.adjustNum == "2")
                {
                    direction = "反转";
                }

                if (direction != null)
                {
                    FenreRelCommunications.Parameter.autoTestingStatus[15] = true;
                    // The name is built from its parts, for example testFlag + "正转" +
                    // "1圈Deformmotor图像".
                    FenreRelCommunications.Parameter.picName = testFlag + direction + "1圈Deformmotor图像";
                    FenreRelCommunications.Parameter.funNumLock = 0;
                }
            }
        }
        #endregion

        #region 示波器设置
       
        /// <summary>
        /// Arms a one-shot 3 s timer after the single capture and forced trigger. The timer is
        /// created on the UI thread, but its Elapsed handler still runs on a thread-pool thread.
        /// </summary>
        public void autoFun()
        {
            this.Dispatcher.Invoke(new Action(() => 
            {
                singlePling();
                forceTrigger();

                System.Timers.Timer timer = new System.Timers.Timer(3000);
                timer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1003);
                timer.AutoReset = false;
                timer.Enabled = true;
                timer.Start();
            }));
        }

        /// <summary>
        /// Called on the UI thread, so Invoke runs the body inline. Series 2 to 5 and osciList1 are
        /// cleared before the dialog opens, so they stay empty if the user cancels.
        /// </summary>
        private void BTN_Input_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() => 
            {
                OscilloscopeLibrary.ChartListContainer.instance.BTN_Remove_Click(null, null);

                FenreRelCommunications.Parameter.readOK=false;
                 FenreRelCommunications.Parameter.xAxisDataNew2.Clear();
                FenreRelCommunications.Parameter.yAxisDataNew2.Clear();
                FenreRelCommunications.Parameter.xAxisDataNew3.Clear();
                FenreRelCommunications.Parameter.yAxisDataNew3.Clear();
                FenreRelCommunications.Parameter.xAxisDataNew4.Clear();
                FenreRelCommunications.Parameter.yAxisDataNew4.Clear();
                FenreRelCommunications.Parameter.xAxisDataNew5.Clear();
                FenreRelCommunications.Parameter.yAxisDataNew5.Clear();
                FenreRelCommunications.Parameter.osciList1.Clear();

                System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
                dlg.Filter = "Excel文件|*.csv";

                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    FilePath = dlg.FileName;
                    FenreRelCommunications.Parameter.autoSetOK = true;//用于指定当前写入8个通道数据
                    FenreRelCommunications.Parameter.osciOrder = true;//用于指定当前为示波器输入文件触发
                    FenreRelExcelHandler.ReadFromExcelFile(FilePath);
                }
            }));
        }

        /// <summary>
        /// Restores the recording controls from the values saved in Parameter. The period index
        /// comes from osciList1[0], not from choiceIndex[0]. When that index is 10, osciList1[1]
        /// must also exist, because it holds the seconds shown. Any throw before the last line
        /// leaves trigerTest unset and logs only the message.
        /// </summary>
        private void WaitCommand_1801(object sender, System.Timers.ElapsedEventArgs e)
        {
            
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (FenreRelCommunications.Parameter.osciList1.Count > 0)
                    {
                        com_RecordingPeriod.SelectedIndex = (int)FenreRelCommunications.Parameter.osciList1[0];
                    }


                    com_RecordingGapCanWrite.SelectedIndex = 6;//采样间隔
                    
                    com_RecordingGapCanWrite.SelectedIndex = FenreRelCommunications.Parameter.choiceIndex[1];//采样间隔
                    com_sort.SelectedIndex = FenreRelCommunications.Parameter.choiceIndex[2];//寄存器
                    com_Single.SelectedIndex = FenreRelCommunications.Parameter.choiceIndex[3];//轴
                    CBOX_TriggerType.SelectedIndex = FenreRelCommunications.Parameter.choiceIndex[4];//触发类型
                    com_TriggerPosition.SelectedIndex = FenreRelCommunications.Parameter.choiceIndex[5];//位置
                    TBOX_TriggerValue.Text = FenreRelCommunications.Parameter.triggerValue;
                    

                    if (com_RecordingPeriod.SelectedIndex == 10)
                    {
                        RecordingPeriodcomboboxTextBox.Text = FenreRelCommunications.Parameter.osciList1[1].ToString()+"[sec]";
                    }
                    FenreRelCommunications.Parameter.trigerTest = true;
                }));
            }
            catch (System.Exception ex)
            {
                ErrLog.WriteError(ex.Message);
            }
        }

        /// <summary>
        /// First link of a chain: 1802, then 1803 after 500 ms, then 1809 after 5000 ms. osciInput
        /// stays true for those 5.5 s. Each timer is one-shot and starts the next link.
        /// </summary>
        private void WaitCommand_1802(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                FenreRelCommunications.Parameter.osciInput = true;
                singlePling();

                System.Timers.Timer timer = new System.Timers.Timer(500);
                timer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1803);
                timer.AutoReset = false;
                timer.Enabled = true;
                timer.Start();
            }));
        }

        private void WaitCommand_1803(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {

                forceTrigger();
                System.Timers.Timer timer = new System.Timers.Timer(5000);
                timer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_1809);
                timer.AutoReset = false;
                timer.Enabled = true;
                timer.Start();


            }));
        }

        /// <summary>
        /// Ends the chain started in 1802. It drops osciInput, sets the status flags and empties
        /// the imported series. comboboxStyle false picks the Chinese message, true the English
        /// one, as it does everywhere in this class.
        /// </summary>
        private void WaitCommand_1809(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                FenreRelCommunications.Parameter.osciInput = false;
                FenreRelCommunications.Parameter.OsciStatusF[4] = true;
                FenreRelCommunications.Parameter.OsciStatusF[5] = false;
                FenreRelCommunications.Parameter.xAxisDataNew2.Clear();
                FenreRelCommunications.Parameter.yAxisDataNew2.Clear();
                FenreRelCommunications.Parameter.xAxisDataNew3.Clear();
                FenreRelCommunications.Parameter.yAxisDataNew3.Clear();
                FenreRelCommunications.Parameter.xAxisDataNew4.Clear();
                FenreRelCommunications.Parameter.yAxisDataNew4.Clear();
                FenreRelCommunications.Parameter.xAxisDataNew5.Clear();
                FenreRelCommunications.Parameter.yAxisDataNew5.Clear();
                FenreRelCommunications.Parameter.osciList1.Clear();

                 
                if (!FenreRelCommunications.Parameter.comboboxStyle)
                {
                    System.Windows.MessageBox.Show("示波器状态已复位！", "提示");
                }
                else
                {
                    System.Windows.MessageBox.Show("Oscilloscope state reset！", "Tips");        
                }
            }));
        }

        private void ReadCsvData(string csvPath)
        {
            string[] csvDatas = File.ReadAllLines(csvPath, System.Text.Encoding.Default);
            foreach (string line  in csvDatas)
            {                 
             System.Windows.Forms.MessageBox.Show(line);
            }

        }

        /// <summary>
        /// 存CSV文档
        /// </summary>
        /// <param name="csvPath"></param>
        /// <param name="LineDataList"></param>
        public void OpenCsvData(string csvPath, List<string[]> LineDataList)
        {
            using (FileStream fs = new FileStream(csvPath.Trim(), FileMode.Create, FileAccess.ReadWrite))
            {
                using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Default))
                {
                    StringBuilder sbLine = new StringBuilder();
                    for (int i = 0; i < LineDataList.Count; i++)
                    {
                        sbLine.Clear();
                        for (int j = 0; j < LineDataList[i].Length; j++)
                        {
                            sbLine.Append(string.Format("{0},", LineDataList[i][j].ToString()));
                        }
                        sw.WriteLine(sbLine.ToString().Substring(0, sbLine.ToString().Length - 1));
                    }

                    fs.Flush();//更新缓冲区
                }
            }
        }

        /// <summary>
        /// Item order is part of the contract. SelectedIndex values set elsewhere (choiceIndex, the
        /// presets, recordingProperties) are positions in these lists. So both language lists must
        /// keep the same count and order. For example, trigger index 3 is "不等于" or "!=", and gap
        /// index 6 is 5 ms per point.
        /// </summary>
        private void ComboBoxIni()
        {

            if (!FenreRelCommunications.Parameter.comboboxStyle)
            {
                //排序
                List<string> sortNameListValue = new List<string>();
                sortNameListValue.Clear();
                sortNameListValue.Add("位置");
                sortNameListValue.Add("速度");
                sortNameListValue.Add("电流");
                sortNameListValue.Add("电压");
                sortNameListValue.Add("控制系统");
                sortNameListValue.Add("数字输入");
                sortNameListValue.Add("数组");

                com_sort.ItemsSource = sortNameListValue;

                //触发类型
                List<string> trigerNameListValue = new List<string>();
                trigerNameListValue.Clear();
                trigerNameListValue.Add("无");
                trigerNameListValue.Add("大于");
                trigerNameListValue.Add("等于");
                trigerNameListValue.Add("不等于");
                trigerNameListValue.Add("小于");
                trigerNameListValue.Add("上升沿");
                trigerNameListValue.Add("下降沿");
                trigerNameListValue.Add("手动强制");

                CBOX_TriggerType.ItemsSource = trigerNameListValue;
            }
            else
            {
                //排序
                List<string> sortNameListValue = new List<string>();
                sortNameListValue.Clear();
                sortNameListValue.Add("Position");
                sortNameListValue.Add("Velocity");
                sortNameListValue.Add("Current");
                sortNameListValue.Add("Voltage");
                sortNameListValue.Add("Control System");
                sortNameListValue.Add("Digital Input");
                sortNameListValue.Add("Array");

                com_sort.ItemsSource = sortNameListValue;

                //触发类型
                List<string> trigerNameListValue = new List<string>();
                trigerNameListValue.Clear();
                trigerNameListValue.Add("None");
                trigerNameListValue.Add(">");
                trigerNameListValue.Add("=");
                trigerNameListValue.Add("!=");
                trigerNameListValue.Add("<");
                trigerNameListValue.Add("Rising");
                trigerNameListValue.Add("Falling");
                trigerNameListValue.Add("Manual");

                CBOX_TriggerType.ItemsSource = trigerNameListValue;
            }

            if (!FenreRelCommunications.Parameter.comboboxStyle)
            {
                List<string> gapNameListValue = new List<string>();
                gapNameListValue.Clear();
                gapNameListValue.Add("50[微秒/点]");
                gapNameListValue.Add("100[微秒/点]");
                gapNameListValue.Add("200[微秒/点]");
                gapNameListValue.Add("500[微秒/点]");
                gapNameListValue.Add("1[毫秒/点]");
                gapNameListValue.Add("2[毫秒/点]");
                gapNameListValue.Add("5[毫秒/点]");
                gapNameListValue.Add("10[毫秒/点]");
                gapNameListValue.Add("20[毫秒/点]");
                gapNameListValue.Add("50[毫秒/点]");
                gapNameListValue.Add("100[毫秒/点]");
                gapNameListValue.Add("1000[毫秒/点]");
                com_RecordingGapCanWrite.ItemsSource = gapNameListValue;
            }
            else
            {
                List<string> gapNameListValue = new List<string>();
                gapNameListValue.Clear();
                gapNameListValue.Add("50[usec/point]");
                gapNameListValue.Add("100[usec/point]");
                gapNameListValue.Add("200[usec/point]");
                gapNameListValue.Add("500[usec/point]");
                gapNameListValue.Add("1[msec/point]");
                gapNameListValue.Add("2[msec/point]");
                gapNameListValue.Add("5[msec/point]");
                gapNameListValue.Add("10[msec/point]");
                gapNameListValue.Add("20[msec/point]");
                gapNameListValue.Add("50[msec/point]");
                gapNameListValue.Add("100[msec/point]");
                gapNameListValue.Add("1000[msec/point]");
                com_RecordingGapCanWrite.ItemsSource = gapNameListValue;
            }
        }

        /// <summary>
        /// 递归读取所有叶子节点的名称和值
        /// </summary>
        public static void GetElements(IEnumerable<XElement> xElements, Dictionary<string, string> elementDic, string dictionaryValue)
        {
            foreach (XElement element in xElements)
            {
                if (element.HasElements)
                {
                    GetElements(element.Elements(), elementDic, dictionaryValue);
                }
                else
                {
                    elementDic.Add(element.Name.ToString(), element.Value.ToString());
                }
            }
        }

        private void CBOX_MutiOsci_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) 
        {
            // Channels are 1-based: index 0 becomes channel 1. With no selection the index is -1,
            // which gives 0.
            FenreRelCommunications.Parameter.osciChannel = CBOX_MutiOsci.SelectedIndex + 1;
            OscilloscopeLibrary.ChartListContainer.instance.func();
           
        }

        /// <summary>
        /// num is a 0-based list index. Setting it fires SelectionChanged, which stores num + 1 as
        /// osciChannel, but only when the index actually changes.
        /// </summary>
        public void SetPicNum(int num)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                CBOX_MutiOsci.SelectedIndex = num;
            }));
        }


        /// <summary>
        /// Each index is a position in the list that ComboBoxIni loaded for that box.
        /// </summary>
        private void recordingProperties(int periodIndex, int gapIndex, int sortIndex, int axisIndex, int triggerTypeIndex, int triggerPositionIndex, string triggerValue)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                com_RecordingPeriod.SelectedIndex = periodIndex;//记录点数
                com_RecordingGapCanWrite.SelectedIndex = gapIndex;//间隔
                com_sort.SelectedIndex = sortIndex;//排序
                com_Single.SelectedIndex = axisIndex;//轴
                CBOX_TriggerType.SelectedIndex = triggerTypeIndex;//触发类型
                com_TriggerPosition.SelectedIndex = triggerPositionIndex;//位置
                TBOX_TriggerValue.Text = triggerValue;//触发值
            }));
        }

        /// <summary>
        /// Gap 6 is 5 ms per point, sort 3 is voltage, and trigger 3 is "not equal" to 0. Invoke is
        /// synchronous, so recStat[1] is raised only after the controls already hold these values.
        /// </summary>
        private void ApplyRecordingPreset()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                com_RecordingPeriod.SelectedIndex = 6;//间隔个数
                com_RecordingGapCanWrite.SelectedIndex = 6;//间隔
                com_sort.SelectedIndex = 3;//排序
                com_Single.SelectedIndex = 1;//轴
                CBOX_TriggerType.SelectedIndex = 3;//触发类型
                com_TriggerPosition.SelectedIndex = 0;//位置
                TBOX_TriggerValue.Text = "0";
            }));
            FenreRelCommunications.Parameter.recStat[1] = true;
        }

        private void reset() 
        {
            FenreRelCommunications.Parameter.MoveStatus[0] = false;
            FenreRelCommunications.Parameter.MoveStatus[1] = false;
            FenreRelCommunications.Parameter.MoveStatus[2] = false;

            FenreRelCommunications.Parameter.autoOsciStatus = false;
            FenreRelCommunications.Parameter.OscilloscopeStatus[0] = false;
            FenreRelCommunications.Parameter.OscilloscopeStatus[1] = false;
            FenreRelCommunications.Parameter.OscilloscopeStatus[2] = false;
            FenreRelCommunications.Parameter.OscilloscopeStatus[3] = false;
            FenreRelCommunications.Parameter.OscilloscopeStatus[4] = false;
            FenreRelCommunications.Parameter.OscilloscopeStatus[5] = false;
            FenreRelCommunications.Parameter.autoSetFun[0] = false;

            FenreRelCommunications.Parameter.autoSetOK = false;
            FenreRelCommunications.Parameter.asp3Rec = false;
        }

        /// <summary>
        /// Gap 7 is 10 ms per point, sort 0 is position, and trigger 3 is "not equal" to 0.
        /// </summary>
        private void WaitCommand_1800(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                com_RecordingPeriod.SelectedIndex = 5;//间隔个数
                com_RecordingGapCanWrite.SelectedIndex = 7;//间隔
                com_sort.SelectedIndex = 0;//排序
                com_Single.SelectedIndex = 4;//轴
                CBOX_TriggerType.SelectedIndex = 3;//触发类型
                com_TriggerPosition.SelectedIndex = 0;//位置
                TBOX_TriggerValue.Text = "0";
            }));
        }

        /// <summary>
        /// Waits 1 s on a one-shot timer, then 2005 runs the export on the UI thread.
        /// </summary>
        private void WaitCommand_2004(object sender, System.Timers.ElapsedEventArgs e)
        {
            System.Timers.Timer timer = new System.Timers.Timer(1000);
            timer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_2005);
            timer.AutoReset = false;
            timer.Enabled = true;
            timer.Start();
        }
       

        private void WaitCommand_2005(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                outputXexcel();
            }));
        }
        private void WaitCommand_2009(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                outputXexcel2();
            }));
        }

        #region 写XML
        /// <summary>
        /// "//" + node selects the first matching element anywhere in the file. node is pasted into
        /// the XPath unescaped, so it must be a plain element name. If no element matches,
        /// SelectSingleNode gives null and the assignment throws NullReferenceException. The whole
        /// file is loaded and rewritten on every call.
        /// </summary>
        private static void writeNodeValue(string filePath, string node, string value)
        {
            //创建Xml文档对象
            XmlDocument xmlDocument = new XmlDocument();
            //加载需要解析的Xml文档
            xmlDocument.Load(filePath);

            //通过索引XPath 选择器：“//”
            xmlDocument.SelectSingleNode("//" + node).InnerText = value;
            xmlDocument.Save(filePath);
        }
        #endregion
        #region 读XML
        /// <summary>
        /// Same lookup rules as writeNodeValue. A node that is not found throws
        /// NullReferenceException instead of returning a value.
        /// </summary>
        private static string readNodeValue(string filePath, string node, string value)
        {
            //创建Xml文档对象
            XmlDocument xmlDocument = new XmlDocument();
            //加载需要解析的Xml文档
            xmlDocument.Load(filePath);

            //通过索引XPath 选择器：“//”
            value = xmlDocument.SelectSingleNode("//" + node).InnerText;
            return value;
        }
        #endregion

        private void WaitCommand_2006(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                statusReset();


                if (!FenreRelCommunications.Parameter.comboboxStyle)
                {
                    System.Windows.MessageBox.Show("示波器数据导出成功！", "提示");
                }
                else           
                {
                    System.Windows.MessageBox.Show("Oscilloscope data exported successfully！", "Tips");
                }
            }));
        }

        /// <summary>
        /// Joins the names with a space after each one, for example ["A","B"] gives "A B ". Later
        /// clicks append to the same line with no newline in between.
        /// </summary>
        private void Button_Click_4(object sender, System.Windows.RoutedEventArgs e)
        {
            string array = "";
            for (int i = 0; i < FenreRelCommunications.Parameter.OsciName.Count; i++)
            {
                array = array + FenreRelCommunications.Parameter.OsciName[i].ToString() + " ";
            }

            if (!File.Exists(textpath))
            {
                using (StreamWriter writer = new StreamWriter(textpath))
                {
                    writer.Write(array);
                }
            }
            else
            {
                File.AppendAllText(textpath, array);
            }
        }

        #endregion


        /// <summary>
        /// Versions Q, I, L and C skip the recording-time update entirely. Otherwise, while wait is
        /// false, a 100 ms one-shot poll in WaitCommand_10086 keeps re-arming itself until wait
        /// turns true. Every text change starts its own poll, so several polls can run at once.
        /// </summary>
        private void TBOX_tt_Copy_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {

            //定时器将在经过一定时间并且AutoReset 为 true 之后重新启动自己，否则它将在引发 Elapsed事件后停止
            if (FenreRelCommunications.Parameter.Versions == "Q"||FenreRelCommunications.Parameter.Versions == "I"||FenreRelCommunications.Parameter.Versions == "L" || FenreRelCommunications.Parameter.Versions == "C")
            {
                return;
            }
            if (!wait)
            {
                
                    System.Timers.Timer timer = new System.Timers.Timer(100);
                    timer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_10086);
                    timer.AutoReset = false;
                    timer.Enabled = true;
                    timer.Start();
                }


            else
            {
                CalculateRecordingTime();
            }
        }

        /// <summary>
        /// Forces period index 10 on every tick, so CalculateRecordingTime does not return early
        /// once wait turns true.
        /// </summary>
        private void WaitCommand_10086(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
            com_RecordingPeriod.SelectedIndex = 10;


            if (!wait)
            {

                
                    System.Timers.Timer timer = new System.Timers.Timer(100);
                    timer.Elapsed += new System.Timers.ElapsedEventHandler(WaitCommand_10086);
                    timer.AutoReset = false;
                    timer.Enabled = true;
                    timer.Start();
                }
            
            else
            {
                    CalculateRecordingTime();
                }
            }));
        }

        /// <summary>
        /// 自动转成数组按接收
        /// </summary>
        public void ChangeToReceiveTime()
        {
            // Sets the control directly, without the Dispatcher, so it must be called on the UI
            // thread. WPF controls throw InvalidOperationException when touched from any other
            // thread.
            com_RecordingPeriod.SelectedIndex = 10;
        }

        /// <summary>
        /// 计算记录时长
        /// </summary>
        private void CalculateRecordingTime()
        {
            if (com_RecordingPeriod.SelectedIndex != 10 || FenreRelCommunications.Parameter.QTest)
            {
                return;
            }
            int sum;
            if (FenreRelCommunications.Parameter.comboboxStyle)
            {
                try
                {
                    sum = (Convert.ToInt32(Regex.Replace(TBOX_tt_Copy.Text, "[^\\d]", "")));
                }
                catch
                {
                    sum = 4;
                }
               
            }
            else
            {
                try
                {
                    sum = (Convert.ToInt32(Regex.Replace(TBOX_tt_Copy.Text, "[^\\d]", "")));
                }
                catch
                {
                    sum = 4;
                }
            }


            if (TBOX_RecordingGap.Text == "" || TBOX_RecordingGap.Text == " ")
            {
                return;
            }
            // Seconds = gap (ms per point) × points / 1000, with 8000, 4000, 2666 or 2000 points
            // for sum 1 to 4. For example, gap 5 with sum 2 gives 5 × 4000 / 1000 = "20[sec]". Any
            // other sum shows "0[sec]".
            if (sum == 1)
            {
                RecordingPeriodcomboboxTextBox.Text = (System.Convert.ToDouble(TBOX_RecordingGap.Text) * 8000.0 / 1000.0).ToString() + "[sec]";
                TBOX_tt.Text = (System.Convert.ToDouble(TBOX_RecordingGap.Text) * 8000.0 / 1000.0).ToString() + "[sec]";
            }
            else if (sum == 2)
            {
                RecordingPeriodcomboboxTextBox.Text = (System.Convert.ToDouble(TBOX_RecordingGap.Text) * 4000.0 / 1000.0).ToString() + "[sec]";
                TBOX_tt.Text = (System.Convert.ToDouble(TBOX_RecordingGap.Text) * 4000.0 / 1000.0).ToString() + "[sec]";
            }
            else if (sum == 3)
            {
                RecordingPeriodcomboboxTextBox.Text = (System.Convert.ToDouble(TBOX_RecordingGap.Text) * 2666.0 / 1000.0).ToString() + "[sec]";
                TBOX_tt.Text = (System.Convert.ToDouble(TBOX_RecordingGap.Text) * 2666.0 / 1000.0).ToString() + "[sec]";
            }
            else if (sum == 4)
            {
                RecordingPeriodcomboboxTextBox.Text = (System.Convert.ToDouble(TBOX_RecordingGap.Text) * 2000.0 / 1000.0).ToString() + "[sec]";
                TBOX_tt.Text = (System.Convert.ToDouble(TBOX_RecordingGap.Text) * 2000.0 / 1000.0).ToString() + "[sec]";
            }

            else 
            {
                RecordingPeriodcomboboxTextBox.Text = "0[sec]" ;
                TBOX_tt.Text = "0[sec]";
            }
        }


        #region 文件处理
        /// <summary>
        /// Second-order Butterworth high-pass by bilinear transform. The numerator (1, -2, 1) gives
        /// zero gain at DC. Null input or fewer than 3 points throws ArgumentException.
        /// </summary>
        public static List<double> HighPassFilter(
        List<double> input,
        double sampleIntervalMs,
        double cutoffHz,
        double preheatSec)
        {
            if (input == null || input.Count < 3)
                throw new ArgumentException("输入数据不足3点，无法进行二阶滤波.");

            // 根据采样周期(ms)，计算采样频率fs (单位: Hz)
            double fs = 1000.0 / sampleIntervalMs;
            double a;

            // 避免 cutoffHz 过小导致 tan(...) 计算异常，通常建议 cutoffHz 不要过低或过高
            if ((cutoffHz / fs) < 0.01)
                a = Math.PI * cutoffHz / fs;
            else
                a = Math.Tan(Math.PI * cutoffHz / fs);

            // √2 is the Butterworth damping term. c and d are the feed-forward and feedback
            // coefficients of y[i] = c·x − d·y.
            double a1 = 1.0 / (1.0 + Math.Sqrt(2) * a + a * a);
            double c0 = a1;
            double c1 = -2.0 * a1;
            double c2 = a1;
            double d1 = 2.0 * (a * a - 1.0) * a1;
            double d2 = (1.0 - Math.Sqrt(2) * a + a * a) * a1;

            int n = input.Count;
            double[] output = new double[n];

            // 前两个值置零
            output[0] = 0.0;
            output[1] = 0.0;

            // 对后续数据进行二阶高通滤波
            for (int i = 2; i < n; i++)
            {
                double xi = input[i];
                double xi_1 = input[i - 1];
                double xi_2 = input[i - 2];
                double yi_1 = output[i - 1];
                double yi_2 = output[i - 2];

                output[i] = c0 * xi + c1 * xi_1 + c2 * xi_2
                            - d1 * yi_1 - d2 * yi_2;
            }

            // 根据预热时间确定需要填充的点数
            int skipCount = (int)Math.Round(preheatSec * fs);
            if (skipCount > n)
                skipCount = n - 1; // 避免跳到数据末尾

            // 前 skipCount 个点用第 skipCount 点的滤波输出填充
            if (skipCount > 0 && skipCount < n)
            {
                double firstVal = output[skipCount];
                for (int i = 0; i < skipCount; i++)
                {
                    output[i] = firstVal;
                }
            }

            // 转换为List<double>后返回
            return output.ToList();
        }
        #endregion

    }
}
