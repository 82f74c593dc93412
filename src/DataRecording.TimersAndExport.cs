/*
 * Presets and sequences the oscilloscope panel of the DataRecording control. Timer handlers write
 * fixed selections into the period, capacity, sort, single and trigger controls. They also chain
 * one-shot System.Timers.Timer instances that run single acquisition, stop and force trigger in
 * order, and they clear flags and data lists. Export methods write the captured data to CSV or
 * text. Coordination runs through static Parameter fields, which are read as conditions (QTest,
 * Special, setMode, m_RecStatString, osciOK) and set as results (osiAutoStatus, startRecord,
 * status arrays). Timers created here fire on thread-pool threads, so handlers that touch controls
 * go through Dispatcher.Invoke.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using FenreRelCommunications;
using FenreRelServoForUserTools;
using System.IO;
using ZedGraph;
using System.Timers;
using System.Windows.Forms;
using System.Threading;
using System.IO.IsolatedStorage;
using Control = System.Windows.Controls.Control;
using ContextMenu = System.Windows.Controls.ContextMenu;
using CheckBox = System.Windows.Controls.CheckBox;

namespace OscilloscopeLibrary
{
    /// <summary>
    /// DataRecording.xaml 的交互逻辑
    /// </summary>
    public partial class DataRecording : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 示波器controller类
        /// </summary>
        /// <param name="milliSecond"></param>
        public void oscilloscopeAutoSinglePling(int milliSecond)
        {
            // step records whether singlePling has already run. It starts at 0, so the first pass
            // acquires once and every later pass only pumps messages.
            int step = 0;
            int StartTime = Environment.TickCount;
            // Loops until at least milliSecond milliseconds of TickCount have passed. Example:
            // milliSecond = 500 keeps the caller busy for about half a second after the single
            // acquisition. With milliSecond of 0 or less the body never runs, so singlePling is
            // not called at all.
            while (Math.Abs(Environment.TickCount - StartTime) < milliSecond)    //设定循环时间
            {
                if (step == 0)
                {
                    this.singlePling();
                    step++;
                }
                // After the first pass step is pinned at 1, so the step == 0 branch cannot run
                // again within this call.
                if (step >= 1)
                {
                    step = 1;
                }
                // DoEvents lets queued messages be processed while this method holds the calling
                // thread, so other handlers can run re-entrantly inside the loop.
                System.Windows.Forms.Application.DoEvents();
            }
        }


        #region 示波器参数设置刷新定时器
        /// <summary>
        /// 启动记录引发，刷新示波器参数设置为2倍频写等
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_10040(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Dispatcher.Invoke runs the control writes on the UI thread, which owns the controls,
            // and the timer thread waits until they finish.
            this.Dispatcher.Invoke(new Action(() =>
            {
                // These indexes are positions in each combo box's item list. Reordering those
                // items changes what every preset in this file selects.
                com_RecordingPeriod.SelectedIndex = 13;           //设置记录周期
                TBOX_RecordingPeriod.Text = "8";                    //录制周期000000

                com_RecordingGapCanWrite.SelectedIndex = 6;       //设置记录容量

                // The sort, single, trigger-type, trigger-position and trigger-value writes that
                // close this handler recur in almost every preset below. Only the period and
                // capacity choices differ between most of them.
                com_sort.SelectedIndex = 3;                       //设置图形排列
                com_Single.SelectedIndex = 1;                     //设置如杲x取1善交替与隔行
                CBOX_TriggerType.SelectedIndex = 3;               //设置启动条件
                com_TriggerPosition.SelectedIndex = 0;            //设置启动条件
                TBOX_TriggerValue.Text = "0";//设置启动条件
            }));
        }
        /// <summary>
        /// 启动记录引发，刷新示波器参数设置为2倍频写等
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_10040_2(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Applies exactly the same values as WaitCommand_10040.
            this.Dispatcher.Invoke(new Action(() =>
            {
                com_RecordingPeriod.SelectedIndex = 13;           //设置记录周期
                TBOX_RecordingPeriod.Text = "8";                    //录制周期000000

                com_RecordingGapCanWrite.SelectedIndex = 6;       //设置记录容量

                com_sort.SelectedIndex = 3;                       //设置图形排列
                com_Single.SelectedIndex = 1;                     //设置如杲x取1善交替与隔行
                CBOX_TriggerType.SelectedIndex = 3;               //设置启动条件
                com_TriggerPosition.SelectedIndex = 0;            //设置启动条件
                TBOX_TriggerValue.Text = "0";//设置启动条件
            }));
        }
        /// <summary>
        /// 启动记录引发，刷新示波器参数设置为40s
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_80000(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // QTest acts as a one-shot flag and is cleared before its preset is applied.
                // Unless something sets QTest again, the next run of this handler takes the else
                // branch. This branch leaves TBOX_RecordingPeriod untouched.
                if (Parameter.QTest)
                {
                    Parameter.QTest = false;

                    com_RecordingPeriod.SelectedIndex = 11;     //设置记录周期40
                    com_RecordingGapCanWrite.SelectedIndex = 7;     //设置记录容量0.1
                    com_sort.SelectedIndex = 3;                   //设置图形排列
                    com_Single.SelectedIndex = 1;                 //设置如杲x取1善交替与隔行
                    CBOX_TriggerType.SelectedIndex = 3;           //设置启动条件
                    com_TriggerPosition.SelectedIndex = 0;        //设置启动条件
                    TBOX_TriggerValue.Text = "0";//设置启动条件
                }
                else
                {
                    // Selecting 12 first makes the switch to 10 a real change. WPF raises
                    // SelectionChanged only when SelectedIndex actually changes, so any handler
                    // tied to the period combo box runs for index 10 even when 10 was already
                    // selected.
                    com_RecordingPeriod.SelectedIndex = 12;
                    com_RecordingPeriod.SelectedIndex = 10;           //设置记录周期20
                    TBOX_RecordingPeriod.Text = "20";
                    // The period is also shown as text in RecordingPeriodcomboboxTextBox,
                    // formatted as the number followed by "[sec]".
                    RecordingPeriodcomboboxTextBox.Text = "20[sec]";
                    com_RecordingGapCanWrite.SelectedIndex = 6;       //设置记录容量
                    com_sort.SelectedIndex = 3;                       //设置图形排列
                    com_Single.SelectedIndex = 1;                     //设置如杲x取1善交替与隔行
                    CBOX_TriggerType.SelectedIndex = 3;               //设置启动条件
                    com_TriggerPosition.SelectedIndex = 0;            //设置启动条件
                    TBOX_TriggerValue.Text = "0";                     //设置启动条件
                }
            }));
        }
        /// <summary>
        /// 主界面启动记录引发，刷新示波器参数设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_10041(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Unlike WaitCommand_10040, this preset writes no period text box, so
                // TBOX_RecordingPeriod keeps whatever value it had.
                com_RecordingPeriod.SelectedIndex = 5;           //设置记录周期
                com_RecordingGapCanWrite.SelectedIndex = 6;       //设置记录容量
                com_sort.SelectedIndex = 3;                       //设置图形排列
                com_Single.SelectedIndex = 1;                     //设置如杲x取1善交替与隔行
                CBOX_TriggerType.SelectedIndex = 3;               //设置启动条件
                com_TriggerPosition.SelectedIndex = 0;            //设置启动条件
                TBOX_TriggerValue.Text = "0";                     //设置启动条件
            }));
        }
        /// <summary>
        /// 翻转周期3线圈刷新示波器参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_10042(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {

                // Versions "Q" is checked first and returns early. On that version Special and
                // setMode are ignored, and Special is not cleared.
                if (Parameter.Versions == "Q")
                {
                    com_RecordingPeriod.SelectedIndex = 8;              //设置记录周期
                    com_RecordingGapCanWrite.SelectedIndex = 9;         //设置通道间距
                    com_sort.SelectedIndex = 3;                         //设置图形排列
                    com_Single.SelectedIndex = 1;                       //设置如杲x取1善交替与隔行
                    CBOX_TriggerType.SelectedIndex = 3;                 //设置启动条件
                    com_TriggerPosition.SelectedIndex = 0;              //设置启动条件
                    TBOX_TriggerValue.Text = "0";                       //设置启动条件
                    return;
                }
                // Special is consumed like QTest: it is cleared here, so only one run uses the
                // index-12 preset.
                if (Parameter.Special)
                {
                    Parameter.Special = false;
                    com_RecordingPeriod.SelectedIndex = 12;            //设置记录周期为40s
                    com_RecordingGapCanWrite.SelectedIndex = 6;       //设置记录容量
                    com_sort.SelectedIndex = 3;                       //设置图形排列
                    com_Single.SelectedIndex = 1;                     //设置如杲x取1善交替与隔行
                    CBOX_TriggerType.SelectedIndex = 3;               //设置启动条件
                    com_TriggerPosition.SelectedIndex = 0;          //设置启动条件
                    TBOX_TriggerValue.Text = "0";//设置启动条件
                }
                else
                {
                    // With setMode false, the capacity follows Parameter.Sampling_time: 40 or less
                    // picks index 6, above 40 up to 80 picks index 7, and anything larger picks
                    // index 8. Example: Sampling_time = 60 fails the first test, passes the
                    // second, selects index 7 and shows "60[sec]".
                    if (!Parameter.setMode)
                    {
                        // Same 12-then-10 sequence as in WaitCommand_80000, forcing a selection
                        // change to index 10.
                        com_RecordingPeriod.SelectedIndex = 12;
                        com_RecordingPeriod.SelectedIndex = 10;           //设置记录周期20
                        if (Parameter.Sampling_time <= 40)
                        {
                            com_RecordingGapCanWrite.SelectedIndex = 6;
                        }
                        else if (Parameter.Sampling_time <= 80)
                        {
                            com_RecordingGapCanWrite.SelectedIndex = 7;
                        }
                        else
                        {
                            com_RecordingGapCanWrite.SelectedIndex = 8;
                        }

                        // The shown period text is built from Sampling_time, while the period
                        // index stays at 10 for every Sampling_time value.
                        RecordingPeriodcomboboxTextBox.Text = Parameter.Sampling_time.ToString() + "[sec]";

                        com_sort.SelectedIndex = 3;                         //设置图形排列
                        com_Single.SelectedIndex = 1;                       //设置如杲x取1善交替与隔行
                        CBOX_TriggerType.SelectedIndex = 3;                 //设置启动条件
                        com_TriggerPosition.SelectedIndex = 0;              //设置启动条件
                        TBOX_TriggerValue.Text = "0";                       //设置启动条件
                        // Returning here keeps the setMode branch below from overwriting these
                        // selections.
                        return;
                    }

                    // Reached only when Versions is not "Q", Special was false and setMode is
                    // true.
                    com_RecordingPeriod.SelectedIndex = 9;              //设置记录周期为3.2s
                    com_RecordingGapCanWrite.SelectedIndex = 8;         //设置通道间距为0.4%
                    com_sort.SelectedIndex = 3;                         //设置图形排列
                    com_Single.SelectedIndex = 1;                       //设置如杲x取1善交替与隔行
                    CBOX_TriggerType.SelectedIndex = 3;                 //设置启动条件
                    com_TriggerPosition.SelectedIndex = 0;              //设置启动条件
                    TBOX_TriggerValue.Text = "0";                       //设置启动条件
                }
            }));
        }
        /// <summary>
        /// 模式设置界面传动周期刷新示波器参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_10043(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Writes both the period index and TBOX_RecordingPeriod, with capacity index 2.
                com_RecordingPeriod.SelectedIndex = 4;            //设置记录周期为1s
                TBOX_RecordingPeriod.Text = "1";                    //设置记录周期为1s
                com_RecordingGapCanWrite.SelectedIndex = 2;       //设置通道间距为0.15%
                com_sort.SelectedIndex = 3;                       //设置图形排列
                com_Single.SelectedIndex = 1;                     //设置如杲x取1善交替与隔行
                CBOX_TriggerType.SelectedIndex = 3;               //设置启动条件
                com_TriggerPosition.SelectedIndex = 0;            //设置启动条件
                TBOX_TriggerValue.Text = "0";                     //设置启动条件
            }));
        }
        /// <summary>
        /// 刷新示波器参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_1004(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // QTest is consumed here as in WaitCommand_80000. Its one-shot preset matches
                // WaitCommand_10 (period 2, capacity 0) rather than the preset used there.
                if (Parameter.QTest)
                {
                    Parameter.QTest = false;
                    com_RecordingPeriod.SelectedIndex = 2;            //设置记录周期为1000000
                    com_RecordingGapCanWrite.SelectedIndex = 0;       //设置记录容量
                    com_sort.SelectedIndex = 3;                       //设置图形排列
                    com_Single.SelectedIndex = 1;                     //设置如杲x取1善交替与隔行
                    CBOX_TriggerType.SelectedIndex = 3;               //设置启动条件
                    com_TriggerPosition.SelectedIndex = 0;            //设置启动条件
                    TBOX_TriggerValue.Text = "0";//设置启动条件
                    return;
                }
                // Without QTest, period 7 and capacity 6 are applied, the same indexes
                // WaitCommand_10010 uses.
                com_RecordingPeriod.SelectedIndex = 7;            //设置记录周期
                com_RecordingGapCanWrite.SelectedIndex = 6;       //设置记录容量
                com_sort.SelectedIndex = 3;                       //设置图形排列
                com_Single.SelectedIndex = 1;                     //设置如杲x取1善交替与隔行
                CBOX_TriggerType.SelectedIndex = 3;               //设置启动条件
                com_TriggerPosition.SelectedIndex = 0;            //设置启动条件
                TBOX_TriggerValue.Text = "0";//设置启动条件
            }));
        }
        /// <summary>
        /// 堵转刷新示波器参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_10000(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Ends on index 10 through the same 12-then-10 change as the else branch of
                // WaitCommand_80000, but writes "40" into both period text boxes instead of "20".
                com_RecordingPeriod.SelectedIndex = 12;           //设置记录周期
                com_RecordingPeriod.SelectedIndex = 10;
                com_RecordingGapCanWrite.SelectedIndex = 6;       //设置记录容量
                RecordingPeriodcomboboxTextBox.Text = "40[sec]";
                TBOX_RecordingPeriod.Text = "40";
                com_sort.SelectedIndex = 3;                       //设置图形排列
                com_Single.SelectedIndex = 1;                     //设置如杲x取1善交替与隔行
                CBOX_TriggerType.SelectedIndex = 3;               //设置启动条件
                com_TriggerPosition.SelectedIndex = 0;            //设置启动条件
                TBOX_TriggerValue.Text = "0";                     //设置启动条件
            }));
        }
        /// <summary>
        /// 刷新示波器参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_1(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Same values as the Versions "Q" branch of WaitCommand_10042; WaitCommand_100100
                // and WaitCommand_1007 repeat them.
                com_RecordingPeriod.SelectedIndex = 8;           //设置记录周期
                com_RecordingGapCanWrite.SelectedIndex = 9;       //设置记录容量
                com_sort.SelectedIndex = 3;                       //设置图形排列
                com_Single.SelectedIndex = 1;                     //设置如杲x取1善交替与隔行
                CBOX_TriggerType.SelectedIndex = 3;               //设置启动条件
                com_TriggerPosition.SelectedIndex = 0;            //设置启动条件
                TBOX_TriggerValue.Text = "0";                     //设置启动条件
            }));
        }
        /// <summary>
        /// 刷新示波器参数，记录周期10s
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_10010(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Writes the period text to TBOX_tt, not to TBOX_RecordingPeriod or
                // RecordingPeriodcomboboxTextBox.
                com_RecordingPeriod.SelectedIndex = 7;            //设置记录周期
                TBOX_tt.Text = "10[sec]";
                com_RecordingGapCanWrite.SelectedIndex = 6;       //设置记录容量
                com_sort.SelectedIndex = 3;                       //设置图形排列
                com_Single.SelectedIndex = 1;                     //设置如杲x取1善交替与隔行
                // Uses trigger type index 0 here, where the other presets in this file use 3.
                CBOX_TriggerType.SelectedIndex = 0;               //设置启动条件
                com_TriggerPosition.SelectedIndex = 0;            //设置启动条件
                TBOX_TriggerValue.Text = "0";                     //设置启动条件
            }));
        }
        /// <summary>
        /// 工装二刷新示波器参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_100100(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Identical values to WaitCommand_1.
                com_RecordingPeriod.SelectedIndex = 8;           //设置记录周期
                com_RecordingGapCanWrite.SelectedIndex = 9;       //设置记录容量
                com_sort.SelectedIndex = 3;                       //设置图形排列
                com_Single.SelectedIndex = 1;                     //设置如杲x取1善交替与隔行
                CBOX_TriggerType.SelectedIndex = 3;               //设置启动条件
                com_TriggerPosition.SelectedIndex = 0;            //设置启动条件
                TBOX_TriggerValue.Text = "0";                     //设置启动条件
            }));
        }
        /// <summary>
        /// 单线圈刷新示波器参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_10(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Same indexes as the QTest branch of WaitCommand_1004, applied without checking
                // or clearing QTest.
                com_RecordingPeriod.SelectedIndex = 2;            //设置记录周期为1000000
                com_RecordingGapCanWrite.SelectedIndex = 0;       //设置记录容量
                com_sort.SelectedIndex = 3;                       //设置图形排列
                com_Single.SelectedIndex = 1;                     //设置如杲x取1善交替与隔行
                CBOX_TriggerType.SelectedIndex = 3;               //设置启动条件
                com_TriggerPosition.SelectedIndex = 0;            //设置启动条件
                TBOX_TriggerValue.Text = "0";                     //设置启动条件
            }));
        }
        /// <summary>
        /// 工装二翻转周期刷新示波器参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_1006(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Same values as the setMode branch of WaitCommand_10042.
                com_RecordingPeriod.SelectedIndex = 9;              //设置记录周期为3.2s
                com_RecordingGapCanWrite.SelectedIndex = 8;         //设置通道间距为0.4%
                com_sort.SelectedIndex = 3;                         //设置图形排列
                com_Single.SelectedIndex = 1;                       //设置如杲x取1善交替与隔行
                CBOX_TriggerType.SelectedIndex = 3;                 //设置启动条件
                com_TriggerPosition.SelectedIndex = 0;              //设置启动条件
                TBOX_TriggerValue.Text = "0";                       //设置启动条件
            }));
        }
        /// <summary>
        /// 工装二夹爪刷新示波器参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_1007(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Repeats the values of WaitCommand_1 and WaitCommand_100100.
                com_RecordingPeriod.SelectedIndex = 8;        //设置记录周期
                com_RecordingGapCanWrite.SelectedIndex = 9;   //设置通道间距
                com_sort.SelectedIndex = 3;                   //设置图形排列
                com_Single.SelectedIndex = 1;                 //设置如杲x取1善交替与隔行
                CBOX_TriggerType.SelectedIndex = 3;           //设置启动条件
                com_TriggerPosition.SelectedIndex = 0;        //设置启动条件
                TBOX_TriggerValue.Text = "0";//设置启动条件
            }));
        }
        /// <summary>
        /// 跳动刷新示波器参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_1001(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // cNum is set to Parameter.Instance.m_OscilloscopeData before the recording state
                // is examined.
                Parameter.cNum = Parameter.Instance.m_OscilloscopeData;
                // When m_RecStatString is "2" or "3", recording is stopped through BTN_Stop_Click.
                // The single acquisition is then handed to WaitCommand_30021 one second later
                // instead of running here.
                if (Parameter.m_RecStatString == "2" || Parameter.m_RecStatString == "3")
                {
                    this.BTN_Stop_Click(null,null);
                    // A one-shot timer (AutoReset false) fires WaitCommand_30021 once after 1000
                    // ms. Waiting this way leaves the UI thread free during the delay.
                    System.Timers.Timer timer = new System.Timers.Timer();
                    timer.Interval = 1000;
                    timer.Elapsed += new ElapsedEventHandler(this.WaitCommand_30021);
                    timer.AutoReset = false;
                    timer.Enabled = true;
                    timer.Start();
                    return;
                }
                singlePling();//单次采集
                // Thread.Sleep runs inside Dispatcher.Invoke, so the UI thread is blocked for one
                // second between the single acquisition and the force trigger. The
                // Dispatcher.Invoke inside forceTrigger then executes directly because it is
                // already on the UI thread.
                Thread.Sleep(1000);
                forceTrigger();//强制触发
                // osiAutoStatus[1] is set only when OscilloscopeStatus[1] or [2] is true;
                // otherwise it is left as it is, not cleared.
                if (Parameter.OscilloscopeStatus[1] || Parameter.OscilloscopeStatus[2])
                {
                    Parameter.osiAutoStatus[1] = true;//示波器强制触发完成
                }
            }));
        }

        /// <summary>
        /// 滞后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_6100(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Called straight from the timer thread, which is fine because forceTrigger does its
            // own Dispatcher.Invoke.
            forceTrigger();//强制触发
        }

        /// <summary>
        /// Starts a single acquisition. Three seconds later WaitCommand_30023 sets startRecord and
        /// osciOK, and picStat later consumes osciOK.
        /// </summary>
        private void WaitCommand_30022(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {

                singlePling();
                System.Timers.Timer timer = new System.Timers.Timer();
                timer.Interval = 3000;
                timer.Elapsed += new ElapsedEventHandler(this.WaitCommand_30023);
                timer.AutoReset = false;
                timer.Enabled = true;
                timer.Start();
            }));
        }
        /// <summary>
        /// 这一步延时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_300222(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Period 12 with capacity 6, the same pair as the Special branch of
                // WaitCommand_10042.
                com_RecordingPeriod.SelectedIndex = 12;     //设置记录周期为40
                com_RecordingGapCanWrite.SelectedIndex = 6;     //设置记录容量1.0
                com_sort.SelectedIndex = 3;                   //设置图形排列
                com_Single.SelectedIndex = 1;                 //设置如杲x取1善交替与隔行
                CBOX_TriggerType.SelectedIndex = 3;           //设置启动条件
                com_TriggerPosition.SelectedIndex = 0;        //设置启动条件
                TBOX_TriggerValue.Text = "0";//设置启动条件
            }));
        }
        /// <summary>
        /// Sets startRecord and osciOK together. picStat clears osciOK when the recording state is
        /// "4", so each run of this handler lets picStat schedule WaitCommand_4000 at most once.
        /// </summary>
        private void WaitCommand_30023(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                Parameter.startRecord = true;
                Parameter.osciOK = true;
            }));
        }
        /// <summary>
        /// Second half of the stopped-recording path of WaitCommand_1001. It runs one second after
        /// BTN_Stop_Click and sets osiAutoStatus[1] under the same condition, without a force
        /// trigger.
        /// </summary>
        private void WaitCommand_30021(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                singlePling();
                if (Parameter.OscilloscopeStatus[1] || Parameter.OscilloscopeStatus[2])
                {
                    Parameter.osiAutoStatus[1] = true;
                }
            }));
        }
        /// <summary>
        /// 休眠记录引发，强制触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_3002(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Same stop-then-acquire pattern as WaitCommand_1001, but the two-second wait is a
                // Thread.Sleep inside Dispatcher.Invoke, which blocks the UI thread. In both
                // branches the force trigger follows the single acquisition directly.
                Parameter.cNum = Parameter.Instance.m_OscilloscopeData;
                if (Parameter.m_RecStatString == "2" || Parameter.m_RecStatString == "3")
                {
                    this.BTN_Stop_Click(null,null);
                    Thread.Sleep(2000);
                    this.singlePling();//单次采集
                    this.forceTrigger();//强制触发
                    return;
                }
                singlePling();//单次采集
                forceTrigger();//强制触发
            }));
        }
        /// <summary>
        /// 翻转周期记录引发，强制触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_3003(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // cNum is refreshed as in WaitCommand_1001 and WaitCommand_3002 before the
                // recording state is tested.
                Parameter.cNum = Parameter.Instance.m_OscilloscopeData;
                if (Parameter.m_RecStatString == "2" || Parameter.m_RecStatString == "3")
                {
                    this.BTN_Stop_Click(null,null);
                    Thread.Sleep(2000);
                    this.singlePling();//单次采集
                    // The switch on a bool behaves as an if: osiAutoStatus[3] is set only when
                    // autoOsciStatus is true. Unlike WaitCommand_3002, neither branch sends a
                    // force trigger.
                    switch (Parameter.autoOsciStatus)
                    {
                        case true:
                            Parameter.osiAutoStatus[3] = true;
                            break;
                        default:
                            break;
                    }
                    return;
                }
                singlePling();

                switch (Parameter.autoOsciStatus)
                {
                    case true:
                        Parameter.osiAutoStatus[3] = true;
                        break;
                    default:
                        break;
                }
            }));
        }
        /// <summary>
        /// 锁止旋转无间隔强制触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_30030(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // The nested Dispatcher.Invoke inside forceTrigger runs directly because this
                // lambda is already on the UI thread.
                this.forceTrigger();
            }));
        }
        /// <summary>
        ///  setup和ADC最后一步强制触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_3004(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Does what forceTrigger does, written out inline.
                this.BTN_ForceTrigger.IsEnabled = false;
                ForceTriggerPressedEventHandler(this, new FenreRelSimpleEventArgs());
            }));
        }
        #endregion
        /// <summary>
        /// 复位定时器
        /// </summary>
        /// <param name="miniSecond"></param>
        public void autoReset(int milliSecond)
        {
            // For the whole interval, every listed flag is cleared on every pass. A flag set by
            // code that runs through DoEvents inside the window is therefore cleared again, and
            // flags can stay set only after the method returns. A milliSecond of 0 or less clears
            // nothing.
            int StartTime = Environment.TickCount;
            while (Math.Abs(Environment.TickCount - StartTime) < milliSecond)    //设定循环时间
            {
                Parameter.OscilloscopeStatus[0] = false;
                Parameter.OscilloscopeStatus[1] = false;
                Parameter.OscilloscopeStatus[2] = false;
                Parameter.MoveStatus[0] = false;
                Parameter.autoOsciStatus = false;
                Parameter.MoveStatus[1] = false;
                Parameter.OscilloscopeStatus[0] = false;
                Parameter.OscilloscopeStatus[1] = false;
                Parameter.OscilloscopeStatus[2] = false;
                Parameter.OscilloscopeStatus[3] = false;
                Parameter.OscilloscopeStatus[4] = false;
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// 参数化信息刷新事件函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TBOX_RecordingDataChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// 手动改变刷新图形曲线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_Maptable_Click(object sender, RoutedEventArgs e)
        {
            // Drawing proceeds only when MapTableStatus is true; BTN_MaptableReset_Click and
            // WaitCommand_1002 clear it.
            if (Parameter.MapTableStatus)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    // A trigger mask of "0" is replaced with "-1" before recording starts. Any
                    // other text, including an empty box, is kept as entered.
                    if (TBOX_TriggerMask.Text == "0")
                    {
                        TBOX_TriggerMask.Text = "-1";
                    }
                    // The start-recording event is raised before the force trigger, so the trigger
                    // always follows the recording request.
                    StartRecordingAndShowGraphPressedEventHandler(this, new FenreRelSimpleEventArgs());
                    forceTrigger();
                }));
            }
            else
            {
                // comboboxStyle picks the message language: false shows the Chinese text and true
                // the English one. BTN_MaptableReset_Click uses the same switch.
                if (!Parameter.comboboxStyle)
                {
                    System.Windows.MessageBox.Show("请先到内部测试界面点击“读取MapTable”按钮，数据上传完成后再点击此按钮进行绘图！", "提示");
                    return;
                }
                System.Windows.MessageBox.Show("Please first go to the internal test interface and click Read MapTable button, and then click this button for drawing after data upload is completed!", "Tips");
            }
        }
        /// <summary>
        /// 测试滞后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_5000(object sender, System.Timers.ElapsedEventArgs e)
        {
            // First step of a chain: recording starts now, WaitCommand_5001 forces a trigger 1 s
            // later, and WaitCommand_5002 resets the map table 10 s after that.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (TBOX_TriggerMask.Text == "0")
                {
                    TBOX_TriggerMask.Text = "-1";
                }
                StartRecordingAndShowGraphPressedEventHandler(this, new FenreRelSimpleEventArgs());

                System.Timers.Timer timer = new System.Timers.Timer();
                timer.Interval = 1000;
                timer.Elapsed += new ElapsedEventHandler(this.WaitCommand_5001);
                timer.AutoReset = false;
                timer.Enabled = true;
                timer.Start();
            }));
        }

        /// <summary>
        /// 测试滞后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_5001(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs on the timer thread without Dispatcher.Invoke because forceTrigger marshals
            // itself.
            forceTrigger();
            System.Timers.Timer timer = new System.Timers.Timer();
            timer.Interval = 10000;
            timer.Elapsed += new ElapsedEventHandler(this.WaitCommand_5002);
            timer.AutoReset = false;
            timer.Enabled = true;
            timer.Start();
        }

        /// <summary>
        /// 测试滞后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_5002(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Both branches make the same call, so MorV does not change the outcome.
            // BTN_MaptableReset_Click sets MorV to false and shows its message box from this timer
            // thread.
            if (Parameter.MorV)
            {
                this.BTN_MaptableReset_Click(null, null);
            }
            else
            {
                this.BTN_MaptableReset_Click(null, null);
            }
        }
        /// <summary>
        /// 示波器复位定时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_1002(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Clears the map-table state like BTN_MaptableReset_Click, but leaves MorV alone and
            // shows no message.
            Parameter.MapTableStatus = false;
            Parameter.xAxisData.Clear();
            Parameter.yAxisData.Clear();
        }

        /// <summary>
        /// 示波器复位定时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_1003(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Clears movement status, oscilloscope status [0] to [5], autoSetFun entries 0 and 3,
            // and several mode flags in a single pass, unlike autoReset, which repeats the
            // clearing over an interval. autoSetFun[1] and [2] are not touched.
            Parameter.MoveStatus[0] = false;
            Parameter.MoveStatus[1] = false;
            Parameter.MoveStatus[2] = false;
            Parameter.autoOsciStatus = false;
            Parameter.OscilloscopeStatus[0] = false;
            Parameter.OscilloscopeStatus[1] = false;
            Parameter.OscilloscopeStatus[2] = false;
            Parameter.OscilloscopeStatus[3] = false;
            Parameter.OscilloscopeStatus[4] = false;
            Parameter.OscilloscopeStatus[5] = false;
            Parameter.autoSetFun[0] = false;
            Parameter.autoSetFun[3] = false;
            Parameter.autoSetOK = false;
            Parameter.asp3Rec = false;
            Parameter.Fixpage_speed = false;
            Parameter.JitTesting = false;
            Parameter.IsServiceTest = false;
        }
        /// <summary>
        /// 越过初始显示，准备浆智能电机统计数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitCommand_100000(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Sets autoSetFun[2], which WaitCommand_1003 does not clear.
            Parameter.autoSetFun[2] = true;
        }

        /// <summary>
        /// 示波器复位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_MaptableReset_Click(object sender, RoutedEventArgs e)
        {
            // Clearing MapTableStatus makes BTN_Maptable_Click show its instruction message until
            // the status is set again. The axis lists are emptied and MorV is reset.
            Parameter.MapTableStatus = false;
            Parameter.xAxisData.Clear();
            Parameter.yAxisData.Clear();
            Parameter.MorV = false;
            if (!Parameter.comboboxStyle)
            {
                System.Windows.MessageBox.Show("示波器已复位", " 提示");
                return;
            }
            System.Windows.MessageBox.Show("Oscilloscope reset", " Tips");
        }

        /// <summary>
        /// 数据处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_GETDATA_Click(object sender, RoutedEventArgs e)
        {
            // Invoked from a click handler, so Dispatcher.Invoke runs the lambda at once on the UI
            // thread.
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Stores the original data counts, the current selections of all six combo boxes
                // and the trigger value in Parameter before pNameNum is called.
                Parameter.m_countNumber[0] = Parameter.xAxisDataOrignal.Count;
                Parameter.m_countNumber[1] = Parameter.yAxisDataOrignal.Count;
                Parameter.choiceIndex[0] = this.com_RecordingPeriod.SelectedIndex;
                Parameter.choiceIndex[1] = this.com_RecordingGapCanWrite.SelectedIndex;
                Parameter.choiceIndex[2] = this.com_sort.SelectedIndex;
                Parameter.choiceIndex[3] = this.com_Single.SelectedIndex;
                Parameter.choiceIndex[4] = this.CBOX_TriggerType.SelectedIndex;
                Parameter.choiceIndex[5] = this.com_TriggerPosition.SelectedIndex;
                Parameter.triggerValue = this.TBOX_TriggerValue.Text;
                ChartListContainer.instance.pNameNum();

                // WaitCommand_2004 runs one second later on a timer thread.
                System.Timers.Timer timer = new System.Timers.Timer();
                timer.Interval = 1000;
                timer.Elapsed += new ElapsedEventHandler(this.WaitCommand_2004);
                timer.AutoReset = false;
                timer.Enabled = true;
                timer.Start();
            }));
        }

        /// <summary>
        /// Takes the same snapshot as BTN_GETDATA_Click and also stores SaveName, which
        /// outputXexcel2 uses as the CSV file name and then clears. The follow-up is
        /// WaitCommand_2009 after two seconds instead of WaitCommand_2004. It can be called from
        /// any thread because the body runs through Dispatcher.Invoke.
        /// </summary>
        public void Save(string name)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                SaveName = name;
                Parameter.m_countNumber[0] = Parameter.xAxisDataOrignal.Count;
                Parameter.m_countNumber[1] = Parameter.yAxisDataOrignal.Count;
                Parameter.choiceIndex[0] = this.com_RecordingPeriod.SelectedIndex;
                Parameter.choiceIndex[1] = this.com_RecordingGapCanWrite.SelectedIndex;
                Parameter.choiceIndex[2] = this.com_sort.SelectedIndex;
                Parameter.choiceIndex[3] = this.com_Single.SelectedIndex;
                Parameter.choiceIndex[4] = this.CBOX_TriggerType.SelectedIndex;
                Parameter.choiceIndex[5] = this.com_TriggerPosition.SelectedIndex;
                Parameter.triggerValue = this.TBOX_TriggerValue.Text;
                ChartListContainer.instance.pNameNum();

                System.Timers.Timer timer = new System.Timers.Timer();
                timer.Interval = 2000;
                timer.Elapsed += new ElapsedEventHandler(this.WaitCommand_2009);
                timer.AutoReset = false;
                timer.Enabled = true;
                timer.Start();
            }));
        }

        /// <summary>
        /// Sets OsciStatusF[4], zeroes both counts saved by BTN_GETDATA_Click and Save, and empties
        /// the original list pair and all five derived list pairs.
        /// </summary>
        private void statusReset()
        {
            Parameter.OsciStatusF[4] = true;
            Parameter.m_countNumber[0] = 0;
            Parameter.m_countNumber[1] = 0;
            Parameter.xAxisDataOrignal.Clear();
            Parameter.yAxisDataOrignal.Clear();
            Parameter.xAxisDataNew.Clear();
            Parameter.yAxisDataNew.Clear();
            Parameter.xAxisDataNew2.Clear();
            Parameter.yAxisDataNew2.Clear();
            Parameter.xAxisDataNew3.Clear();
            Parameter.yAxisDataNew3.Clear();
            Parameter.xAxisDataNew4.Clear();
            Parameter.yAxisDataNew4.Clear();
            Parameter.xAxisDataNew5.Clear();
            Parameter.yAxisDataNew5.Clear();
        }

        private void BTN_RESETDATA_Click(object sender, RoutedEventArgs e)
        {
            // Reloads s1 and s2 from the trigger-source nodes of the XML settings at xmlpath. A
            // node value that is not an integer string makes Convert.ToInt32 throw.
            s1 = Convert.ToInt32(readNodeValue(xmlpath, "示波器界面//触发源主", read));
            s2 = Convert.ToInt32(readNodeValue(xmlpath, "示波器界面//触发源辅", read));
        }
        private void outputXexcel()
        {
            // If the dialog is cancelled, nothing is written and OsciStatusF[3] stays as it was.
            // On OK the flag is set before the write.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Excel文件|*.csv";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Parameter.OsciStatusF[3] = true;
                this.FilePath = dialog.FileName;
                FenreRelExcelHandler.WriteToExcel(this.FilePath);
            }
        }

        private void outputXexcel2()
        {
            // Unlike outputXexcel, this sets flag 3 and writes without a dialog.
            Parameter.OsciStatusF[3] = true;

            // Only an empty string or a single space is replaced by "eRob"; other blank serials
            // pass through into the folder name.
            if (Parameter.eRobSNo == "" || Parameter.eRobSNo == " ")
            {
                Parameter.eRobSNo = "eRob";
            }

            // Dirpath is used once and cleared right after the path is built, so the next export
            // falls back to Self_check_report. It is joined directly to the year text, so it needs
            // its own trailing separator: "Reports\\" gives Reports\year\month\day\serial under
            // the application folder. A rooted Dirpath makes Path.Combine drop the base directory.
            if (Parameter.Dirpath != "")
            {
                this.FilePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Parameter.Dirpath+
                    DateTime.Now.ToString("yyyy") + "\\" + DateTime.Now.ToString("MM") + "\\" + DateTime.Now.ToString("dd") + "\\" + Parameter.eRobSNo);
                    Parameter.Dirpath = "";
            }
            else
            {
                // The default layout is Self_check_report\year\month\day\serial below the
                // application's base directory, not the current working directory.
                this.FilePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Self_check_report\\" +
                    DateTime.Now.ToString("yyyy") + "\\" + DateTime.Now.ToString("MM") + "\\" + DateTime.Now.ToString("dd") + "\\" + Parameter.eRobSNo);
            }

            // CreateDirectory makes every missing level, so the first export of a day creates the
            // year, month and day folders as needed.
            if (!Directory.Exists(this.FilePath))
            {
                Directory.CreateDirectory(this.FilePath);
            }
            // The file is SaveName plus .csv inside the serial folder. SaveName is cleared
            // afterwards, so a second call without Save writes a file named ".csv".
            FenreRelExcelHandler.WriteToExcel(this.FilePath + "\\" + SaveName + ".csv");
            SaveName = "";
        }

        private void outputData()
        {
            // The relative path resolves against the current working directory. StreamWriter
            // replaces an existing file and throws if the testData folder does not exist.
            using (StreamWriter writer = new StreamWriter(@".\ZeroErrServoDriver\testData\静态跳动测试数据.txt"))
            {
                foreach (string line in Parameter.moveList)
                {
                    // Write adds no line breaks, so entries in moveList run together unless they
                    // carry their own.
                    writer.Write(line);
                }
            }
        }

        /// <summary>
        /// 强制触发
        /// </summary>
        public void forceTrigger()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // The button is disabled before the event is raised, and this method does not
                // re-enable it.
                this.BTN_ForceTrigger.IsEnabled = false;
                ForceTriggerPressedEventHandler(this, new FenreRelSimpleEventArgs());
            }));
        }

        private void picStat()
        {
            // Acts at most once per osciOK: the flag is cleared before WaitCommand_4000 is
            // scheduled one second later, and only while m_RecStatString is "4".
            if (Parameter.osciOK && Parameter.m_RecStatString == "4")
            {
                Parameter.osciOK = false;
                System.Timers.Timer timer = new System.Timers.Timer();
                timer.Interval = 1000;
                timer.Elapsed += new ElapsedEventHandler(this.WaitCommand_4000);
                timer.AutoReset = false;
                timer.Enabled = true;
                timer.Start();
            }
        }
    }
}
