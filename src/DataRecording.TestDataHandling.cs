/*
 * Turns a finished oscilloscope capture held in the static Parameter store into per-channel
 * statistics, then raises the flags that other parts of the program poll. handleDataToMoveTest
 * grades one channel of a repeated-movement test against a tolerance of 6 around its rounded
 * average and appends a result line to moveList. Once the set number of moves is reached, it
 * flushes the output and resets the test state. handleDataToMutiYAxis splits the interleaved
 * sample stream into one to four channels according to cNum, refills the chart axis lists and
 * computes max, min, peak-to-peak, average and DeviationCal for each channel. It then advances
 * several step counters and hand-off flags. Both methods report results through Parameter fields
 * rather than return values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using FenreRelCommunications;

namespace OscilloscopeLibrary
{
    /// <summary>
    /// DataRecording.xaml 的交互逻辑
    /// </summary>
    public partial class DataRecording : UserControl
    {
        /// <summary>
        /// Runs only while m_Status[0] is set, and each call grades the current m_RecordingValue
        /// capture as one move. This method compares moveNum and resets it but never increments it,
        /// so the finishing branch runs only once moveNum reaches setMoveNum by other means.
        /// </summary>
        private void handleDataToMoveTest()
        {
            if (Parameter.m_Status[0])
            {
                // Max, Min and Average need a non-empty capture; the peak-to-peak value is the
                // spread between the two extremes.
                Parameter.cMax[0] = Parameter.m_RecordingValue.Max();
                Parameter.cMin[0] = Parameter.m_RecordingValue.Min();
                Parameter.cPeak[0] = Math.Abs(Parameter.cMax[0] - Parameter.cMin[0]);
                // The average is rounded to a whole number with Math.Round's default ties-to-even
                // rule (102.5 becomes 102), and that rounded value is the target the deviations
                // are measured from.
                Parameter.cAvg[0] = Math.Round(Parameter.m_RecordingValue.Average());
                // dMax and dMin are how far the highest and lowest samples sit from the rounded
                // target; for example, samples spanning 100 to 110 give a target of 105 and both
                // deviations 5.
                double dMax = Math.Abs(Parameter.cMax[0] - Parameter.cAvg[0]);
                double dMin = Math.Abs(Parameter.cMin[0]- Parameter.cAvg[0]);
                if (Parameter.moveNum < Parameter.setMoveNum)
                {
                    // Both deviations must be strictly below 6 to pass: with a target of 105, a
                    // maximum of 110 passes, but 111 (deviation 6) fails.
                    if(dMax < 6 && dMin < 6)
                    {
                        // m_Status[6] records whether the latest move failed, and the
                        // automatic-mode check below reads it.
                        Parameter.m_Status[6] = false;
                        // The line holds the move number, the positive and negative error and the
                        // target value, and ends in a newline; outputData runs after each append.
                        string str = "第" + Parameter.moveNum.ToString() + "次运动  正误差：" + dMax.ToString() +
                                    "  负误差：" + dMin.ToString() + "  目标值：" + Parameter.cAvg[0].ToString() + '\n';
                        Parameter.moveList.Add(str);
                        outputData();
                    }
                    else
                    {
                        // A failing move gets the same line plus an out-of-range note, and
                        // m_Status[5] is latched true; nothing in this method clears it.
                        Parameter.m_Status[6] = true;
                        string str = "第" + Parameter.moveNum.ToString() + "次运动  正误差：" + dMax.ToString() +
                                    "  负误差：" + dMin.ToString() + "  目标值：" + Parameter.cAvg[0].ToString() + "误差超范围！" + '\n';
                        Parameter.moveList.Add(str);
                        outputData();
                        Parameter.m_Status[5] = true;
                    }
                    // m_Status[3] is set only in automatic mode after a passing move, so a single
                    // out-of-tolerance move stops automatic continuation.
                    if (Parameter.autoMode == true && Parameter.m_Status[6] == false)
                    {
                        Parameter.m_Status[3] = true;
                    }
                    else
                    {
                        Parameter.m_Status[3] = false;
                    }
                }
                else
                {
                    // Finishing the run: output is written once more, moveList and moveNum are
                    // cleared so a new run starts from zero, m_Status[0] drops so later calls do
                    // nothing, and m_Status[4] is raised.
                    outputData();
                    Parameter.zeroLock2 = false;
                    Parameter.markOperation = false;
                    Parameter.m_Status[0] = false;
                    Parameter.m_Status[4] = true;
                    Parameter.moveNum = 0;
                    Parameter.moveList.Clear();
                }
            }
        }
        /// <summary>
        /// Statistics for all four channels are zeroed first, so channels beyond cNum always read
        /// 0. If cNum is outside 1 to 4, no branch runs: the statistics stay zero, the x lists stay
        /// empty and m_Recording keeps its previous samples, which the autoSetFun step below would
        /// then use.
        /// </summary>
        private void handleDataToMutiYAxis()
        {
            for(int i = 0; i < 4; ++i)
            {
                Parameter.cMax[i] = 0;
                Parameter.cMin[i] = 0;
                Parameter.cPeak[i] = 0;
                Parameter.cAvg[i] = 0;
            }
            // Only the x lists are cleared for every cNum; each branch clears just the y lists and
            // buffers it refills, so y lists for unused channels keep whatever they held before.
            Parameter.m_xAxisDataList1.Clear();
            Parameter.m_xAxisDataList2.Clear();
            Parameter.m_xAxisDataList3.Clear();
            Parameter.m_xAxisDataList4.Clear();
            // Single channel: every x value is used, and y values are read from yAxisDataOrignal
            // up to m_RecordingValue.Count, so that list must be at least as long as
            // m_RecordingValue.
            if (Parameter.cNum == 1)
            {
                Parameter.m_Recording.Clear();
                Parameter.m_yAxisDataList1.Clear();
                List<double> LPList = new List<double>();
                for (int i = 0; i < Parameter.xAxisDataOrignal.Count; i++)
                {
                    Parameter.m_xAxisDataList1.Add(Parameter.xAxisDataOrignal[i]);
                }
                for (int i = 0; i < Parameter.m_RecordingValue.Count; i++)
                {
                    // When Versions is "L" and VibrateTest is set, the unrounded double samples
                    // are also collected for filtering.
                    if (Parameter.Versions == "L" && Parameter.VibrateTest == true)
                    {
                        LPList.Add(Parameter.yAxisDataOrignal[i]);
                    }
                    // Convert.ToInt32 rounds each double to the nearest integer with ties to even
                    // (2.5 becomes 2, 3.5 becomes 4) and throws OverflowException outside the int
                    // range.
                    Parameter.m_Recording.Add(Convert.ToInt32(Parameter.yAxisDataOrignal[i]));
                    Parameter.m_yAxisDataList1.Add(Convert.ToInt32(Parameter.yAxisDataOrignal[i]));
                }
                // The filtered signal feeds only filteredDataVPP[0]; cMax, cMin, cPeak and cAvg
                // below still come from the unfiltered, rounded m_Recording.
                if (Parameter.Versions == "L" && Parameter.VibrateTest == true)
                {
                    List<double> HLList = new List<double>();
                    HLList = HighPassFilter(LPList, 5, 1.5, 1.2);//振动测试时进行高通滤波
                    Parameter.filteredDataVPP[0] = Convert.ToInt32(HLList.Max() - HLList.Min());//振动测试时取峰峰值
                }

                Parameter.cMax[0] = Parameter.m_Recording.Max();
                Parameter.cMin[0] = Parameter.m_Recording.Min();
                Parameter.cPeak[0] = Math.Abs(Parameter.cMax[0] - Parameter.cMin[0]) ;
                Parameter.cAvg[0] = Parameter.m_Recording.Average();
                Parameter.m_Devcal[0] = DeviationCal(Parameter.m_Recording, 1);
                // In single-channel mode the average is appended to AVGList here and may be
                // appended again by the JointStat and GearStat steps below, so one capture can add
                // up to three entries.
                Parameter.AVGList.Add(Parameter.cAvg[0]);
                Parameter.MutiOsciOrder[0] = true;
            }
            else if (Parameter.cNum == 2)
            {
                Parameter.m_Recording.Clear();
                Parameter.m_Recording2.Clear();
                Parameter.m_yAxisDataList1.Clear();
                Parameter.m_yAxisDataList2.Clear();
                // Two channels: the samples are interleaved, so each channel is plotted against
                // the first half of the x values.
                for (int i = 0; i < Parameter.xAxisDataOrignal.Count/2; i++)
                {
                    Parameter.m_xAxisDataList1.Add(Parameter.xAxisDataOrignal[i]);
                    Parameter.m_xAxisDataList2.Add(Parameter.xAxisDataOrignal[i]);
                }
                // Even indices go to channel 1 and odd indices to channel 2; for example, [a0, b0,
                // a1, b1] gives m_Recording [a0, a1] and m_Recording2 [b0, b1].
                for (int i = 0; i < Parameter.m_RecordingValue.Count; i++)
                {
                    if (i % 2 == 0)
                    {
                        Parameter.m_Recording.Add(Parameter.m_RecordingValue[i]);
                        Parameter.m_yAxisDataList1.Add(Parameter.m_RecordingValue[i]);
                    }
                    else
                    {
                        Parameter.m_Recording2.Add(Parameter.m_RecordingValue[i]);
                        Parameter.m_yAxisDataList2.Add(Parameter.m_RecordingValue[i]);
                    }
                }
                Parameter.cMax[0] = Parameter.m_Recording.Max();
                Parameter.cMin[0] = Parameter.m_Recording.Min();
                Parameter.cPeak[0] = Math.Abs(Parameter.cMax[0] - Parameter.cMin[0]);
                Parameter.cAvg[0] = Parameter.m_Recording.Average();
                Parameter.m_Devcal[0] = DeviationCal(Parameter.m_Recording, 1);

                Parameter.cMax[1] = Parameter.m_Recording2.Max();
                Parameter.cMin[1] = Parameter.m_Recording2.Min();
                Parameter.cPeak[1] = Math.Abs(Parameter.cMax[1] - Parameter.cMin[1]);
                Parameter.cAvg[1] = Parameter.m_Recording2.Average();
                Parameter.m_Devcal[1] = DeviationCal(Parameter.m_Recording2, 2);
                Parameter.MutiOsciOrder[0] = true;
                Parameter.MutiOsciOrder[1] = true;
            }
            else if (Parameter.cNum == 3)
            {
                // Three channels: m_Recording keeps the whole interleaved stream and the channels
                // are split into m_Recording2 to m_Recording4, so statistic index 0 comes from
                // m_Recording2, not from m_Recording.
                Parameter.m_Recording.Clear();
                Parameter.m_Recording2.Clear();
                Parameter.m_Recording3.Clear();
                Parameter.m_Recording4.Clear();
                Parameter.m_yAxisDataList1.Clear();
                Parameter.m_yAxisDataList2.Clear();
                Parameter.m_yAxisDataList3.Clear();
                for (int i = 0; i < Parameter.xAxisDataOrignal.Count / 3; i++)
                {
                    Parameter.m_xAxisDataList1.Add(Parameter.xAxisDataOrignal[i]);
                    Parameter.m_xAxisDataList2.Add(Parameter.xAxisDataOrignal[i]);
                    Parameter.m_xAxisDataList3.Add(Parameter.xAxisDataOrignal[i]);
                }
                for (int i = 0; i < Parameter.m_RecordingValue.Count; i++)
                {
                    Parameter.m_Recording.Add(Parameter.m_RecordingValue[i]);
                }
                // Frames are taken three samples at a time, and integer division drops a trailing
                // incomplete frame; for example, 10 samples give 3 per channel and the tenth
                // sample is ignored.
                for(int i = 0; i < Parameter.m_Recording.Count / 3; i++)
                {
                    Parameter.m_Recording2.Add(Parameter.m_Recording[3 * i]);
                    Parameter.m_Recording3.Add(Parameter.m_Recording[3 * i + 1]);
                    Parameter.m_Recording4.Add(Parameter.m_Recording[3 * i + 2]);
                    Parameter.m_yAxisDataList1.Add(Parameter.m_Recording[3 * i]);
                    Parameter.m_yAxisDataList2.Add(Parameter.m_Recording[3 * i + 1]);
                    Parameter.m_yAxisDataList3.Add(Parameter.m_Recording[3 * i + 2]);
                }
                Parameter.cMax[0] = Parameter.m_Recording2.Max();
                Parameter.cMin[0] = Parameter.m_Recording2.Min();
                Parameter.cPeak[0] = Math.Abs(Parameter.cMax[0] - Parameter.cMin[0]);
                Parameter.cAvg[0] = Parameter.m_Recording2.Average();
                Parameter.m_Devcal[0] = DeviationCal(Parameter.m_Recording2, 1);

                Parameter.cMax[1] = Parameter.m_Recording3.Max();
                Parameter.cMin[1] = Parameter.m_Recording3.Min();
                Parameter.cPeak[1] = Math.Abs(Parameter.cMax[1] - Parameter.cMin[1]);
                Parameter.cAvg[1] = Parameter.m_Recording3.Average();
                Parameter.m_Devcal[1] = DeviationCal(Parameter.m_Recording3, 2);

                Parameter.cMax[2] = Parameter.m_Recording4.Max();
                Parameter.cMin[2] = Parameter.m_Recording4.Min();
                Parameter.cPeak[2] = Math.Abs(Parameter.cMax[2] - Parameter.cMin[2]);
                Parameter.cAvg[2] = Parameter.m_Recording4.Average();
                Parameter.m_Devcal[2] = DeviationCal(Parameter.m_Recording4, 3); 
                Parameter.MutiOsciOrder[0] = true;
                Parameter.MutiOsciOrder[1] = true;
                Parameter.MutiOsciOrder[2] = true;
            }
            else if (Parameter.cNum == 4)
            {
                // Four channels use the same layout with frames of four samples and m_Recording5
                // as the fourth channel; chartClear is reset only in this branch.
                Parameter.m_Recording.Clear();
                Parameter.m_Recording2.Clear();
                Parameter.m_Recording3.Clear();
                Parameter.m_Recording4.Clear();
                Parameter.m_Recording5.Clear();
                Parameter.m_yAxisDataList1.Clear();
                Parameter.m_yAxisDataList2.Clear();
                Parameter.m_yAxisDataList3.Clear();
                Parameter.m_yAxisDataList4.Clear();
                for (int i = 0; i < Parameter.xAxisDataOrignal.Count / 4; i++)
                {
                    Parameter.m_xAxisDataList1.Add(Parameter.xAxisDataOrignal[i]);
                    Parameter.m_xAxisDataList2.Add(Parameter.xAxisDataOrignal[i]);
                    Parameter.m_xAxisDataList3.Add(Parameter.xAxisDataOrignal[i]);
                    Parameter.m_xAxisDataList4.Add(Parameter.xAxisDataOrignal[i]);
                }
                for (int i = 0; i < Parameter.m_RecordingValue.Count; i++)
                {
                    Parameter.m_Recording.Add(Parameter.m_RecordingValue[i]);
                }
                for (int i = 0; i < Parameter.m_Recording.Count / 4; i++)
                {
                    Parameter.m_Recording2.Add(Parameter.m_Recording[4 * i]);
                    Parameter.m_Recording3.Add(Parameter.m_Recording[4 * i + 1]);
                    Parameter.m_Recording4.Add(Parameter.m_Recording[4 * i + 2]);
                    Parameter.m_Recording5.Add(Parameter.m_Recording[4 * i + 3]);
                    Parameter.m_yAxisDataList1.Add(Parameter.m_Recording[4 * i]);
                    Parameter.m_yAxisDataList2.Add(Parameter.m_Recording[4 * i + 1]);
                    Parameter.m_yAxisDataList3.Add(Parameter.m_Recording[4 * i + 2]);
                    Parameter.m_yAxisDataList4.Add(Parameter.m_Recording[4 * i + 3]);
                }
                Parameter.cMax[0] = Parameter.m_Recording2.Max();
                Parameter.cMin[0] = Parameter.m_Recording2.Min();
                Parameter.cPeak[0] = Math.Abs(Parameter.cMax[0] - Parameter.cMin[0]);
                Parameter.cAvg[0] = Parameter.m_Recording2.Average();
                Parameter.m_Devcal[0] = DeviationCal(Parameter.m_Recording2, 1);

                Parameter.cMax[1] = Parameter.m_Recording3.Max();
                Parameter.cMin[1] = Parameter.m_Recording3.Min();
                Parameter.cPeak[1] = Math.Abs(Parameter.cMax[1] - Parameter.cMin[1]);
                Parameter.cAvg[1] = Parameter.m_Recording3.Average();
                Parameter.m_Devcal[1] = DeviationCal(Parameter.m_Recording3, 2);

                Parameter.cMax[2] = Parameter.m_Recording4.Max();
                Parameter.cMin[2] = Parameter.m_Recording4.Min();
                Parameter.cPeak[2] = Math.Abs(Parameter.cMax[2] - Parameter.cMin[2]);
                Parameter.cAvg[2] = Parameter.m_Recording4.Average();
                Parameter.m_Devcal[2] = DeviationCal(Parameter.m_Recording4, 3);

                Parameter.cMax[3] = Parameter.m_Recording5.Max();
                Parameter.cMin[3] = Parameter.m_Recording5.Min();
                Parameter.cPeak[3] = Math.Abs(Parameter.cMax[3] - Parameter.cMin[3]);
                Parameter.cAvg[3] = Parameter.m_Recording5.Average();
                Parameter.m_Devcal[3] = DeviationCal(Parameter.m_Recording5, 4);
                Parameter.MutiOsciOrder[0] = true;
                Parameter.MutiOsciOrder[1] = true;
                Parameter.MutiOsciOrder[2] = true;
                Parameter.MutiOsciOrder[3] = true;
                Parameter.chartClear = false;
            }
            // Both NewParameter flags are raised after every call, whatever cNum was.
            Parameter.NewParameter = true;
            Parameter.NewParameter2 = true;
            // JointStat advances one step per capture: the first capture (0 to 1) records nothing,
            // the next two each append cAvg[0] to AVGList, and from 3 onward nothing changes here,
            // so one joint sequence collects two averages.
            if(Parameter.JointStat == 0)
            {
                Parameter.JointStat = 1;
            }
            else if(Parameter.JointStat == 1)
            {
                Parameter.AVGList.Add(Parameter.cAvg[0]);
                Parameter.JointStat = 2;
            }
            else if (Parameter.JointStat == 2)
            {
                Parameter.AVGList.Add(Parameter.cAvg[0]);
                Parameter.JointStat = 3;
            }
            // GearStat moves only once something else sets it to 1; it then appends cAvg[0] on two
            // consecutive captures and returns to 0.
            if (Parameter.GearStat == 1)
            {
                Parameter.AVGList.Add(Parameter.cAvg[0]);
                Parameter.GearStat = 2;
            }
            else if (Parameter.GearStat == 2)
            {
                Parameter.AVGList.Add(Parameter.cAvg[0]);
                Parameter.GearStat = 0;
            }
            Parameter.Osci_data[0] = true;
            Parameter.Osci_data[3] = true;
            // In a load test, a capture whose average, maximum and minimum are all 0 raises
            // GetError instead of ShowValue; any one non-zero statistic is enough to show the
            // values.
            if (Parameter.LoadTest)
            {
                if (Parameter.cAvg[0] != 0)
                {
                    Parameter.ShowValue = true;
                }
                else//平均值为 0
                {
                    if (Parameter.cMax[0] != 0 || Parameter.cMin[0] != 0)
                    {
                        Parameter.ShowValue = true;
                    }
                    else
                    {
                        Parameter.GetError = true;//示波器异常中断时读取结果等待标志位 设置True
                    }

                }
            }
            if (Parameter.TorqueTest)
            {
                Parameter.LoadPic = true;
            }
            // The checks from here on are independent, so several test-mode flags can fire for the
            // same capture; Static_flag is raised by any of Static_Test, Fixtest or DefCheck.
            if (Parameter.Static_Test)
            {
                Parameter.Static_flag = true;
            }
            if (Parameter.Fixtest)
            {
                Parameter.Static_flag = true;
                if (Parameter.Versions == "C")
                {
                    Parameter.GetPic = true;
                }
            }
            if (Parameter.fix_test)
            {
                Parameter.fix_data = true;
            }
            // Fixtext_DeformMotor[0] is not cleared here, so [1] is raised again on every later
            // capture until something else clears [0].
            if (Parameter.Fixtext_DeformMotor[0] == true)
            {
                Parameter.Fixtext_DeformMotor[1] = true;
            }
            // Paramt and PCBAFZero use a one-shot hand-off: the request bit is cleared and the
            // next bit is set, so each request is answered by exactly one capture.
            if (Parameter.Paramt[0] == true)
            {
                Parameter.Paramt[0] = false;
                Parameter.Paramt[1] = true;
            }
            if (Parameter.JitTesting ||Parameter.noloadTesting)
            {
                Parameter.Loadpage_Testing = true;
            }
            if (Parameter.DefCheck)
            {
                Parameter.Static_flag = true;
            }
            if (Parameter.PCBAFZero[4])
            {
                Parameter.PCBAFZero[4] = false;
                Parameter.PCBAFZero[5] = true;
            }
            // Auto-setting steps 1 to 6 store the rounded average of m_Recording at asp3Array[step
            // - 1] and asp3Speed at asp3Array[step + 5]; for step 3 that means indices 2 and 8.
            // With three or four channels, m_Recording holds the whole interleaved stream, so this
            // average spans all channels.
            if(Parameter.autoSetFun[1] == true)
            {
                if (Parameter.asp3Setp == 1)
                {
                    Parameter.asp3Array[0] = Convert.ToInt32(Parameter.m_Recording.Average());
                    Parameter.asp3Array[6] = Parameter.asp3Speed;
                }
                else if (Parameter.asp3Setp == 2)
                {
                    Parameter.asp3Array[1] = Convert.ToInt32(Parameter.m_Recording.Average());
                    Parameter.asp3Array[7] = Parameter.asp3Speed;
                }
                else if (Parameter.asp3Setp == 3)
                {
                    Parameter.asp3Array[2] = Convert.ToInt32(Parameter.m_Recording.Average());
                    Parameter.asp3Array[8] = Parameter.asp3Speed;
                }
                else if (Parameter.asp3Setp == 4)
                {
                    Parameter.asp3Array[3] = Convert.ToInt32(Parameter.m_Recording.Average());
                    Parameter.asp3Array[9] = Parameter.asp3Speed;
                }
                else if (Parameter.asp3Setp == 5)
                {
                    Parameter.asp3Array[4] = Convert.ToInt32(Parameter.m_Recording.Average());
                    Parameter.asp3Array[10] = Parameter.asp3Speed;
                }
                else if (Parameter.asp3Setp == 6)
                {
                    Parameter.asp3Array[5] = Convert.ToInt32(Parameter.m_Recording.Average());
                    Parameter.asp3Array[11] = Parameter.asp3Speed;
                }
                else if (Parameter.asp3Setp == 7)
                {
                    // Step 7 stores the speed at index 12 and an extreme at index 13: the minimum
                    // when asp3Mode is true, otherwise the maximum.
                    Parameter.asp3Array[12] = Parameter.asp3Speed;
                    if (Parameter.asp3Mode == true)
                    {
                        Parameter.asp3Array[13] = Convert.ToInt32(Parameter.m_Recording.Min());
                    }
                    else
                    {
                        Parameter.asp3Array[13] = Convert.ToInt32(Parameter.m_Recording.Max());
                    }
                }
                else if (Parameter.asp3Setp == 8)
                {
                    // Step 8 writes to the same indices 12 and 13 as step 7, storing the speed and
                    // the rounded average.
                    Parameter.asp3Array[12] = Parameter.asp3Speed;
                    Parameter.asp3Array[13] = Convert.ToInt32(Parameter.m_Recording.Average());                 
                }
                // showStat is raised for any asp3Setp value, including one outside 1 to 8 that
                // stored nothing.
                Parameter.showStat = true;
            }
            
        }
    }
}
