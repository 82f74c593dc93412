using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Timers;
using System.Windows.Interop;

using FenreRelUserControl;
using FenreRelServoForUserTools;
using ZedGraph;

namespace OscilloscopeLibrary
{
    public partial class DataRecording : UserControl
    {
        /// <summary>
        /// These timers and the fields below are static, so every DataRecording instance shares the
        /// same state.
        /// </summary>
        private static System.Timers.Timer timer1001 = new System.Timers.Timer();
        private static System.Timers.Timer timer1003 = new System.Timers.Timer();

        //13 word 数组存储field0~field12的数据
        static int[] command = new int[13];
        static bool tdStatus = false;
        static string SaveName = "";

        /// <summary>
        /// error when a template graphic file doesn't exist 
        /// </summary>
        public class DataRecording_TemplateGraphicFileDontExist_Exception : Exception
        {
            /// <summary>
            /// constructor
            /// </summary>
            public DataRecording_TemplateGraphicFileDontExist_Exception()
            {
            }
        }

        /// <summary>
        /// recording summary
        /// </summary>
        public class RecordingSummary
        {
            /// <summary>
            /// description
            /// </summary>
            public string Description { get; set; }

            /// <summary>
            /// constructor
            /// </summary>
            public RecordingSummary()
            {
                // Starts empty so the first Add produces no leading separator text.
                Description = "";
            }

            /// <summary>
            /// add item
            /// </summary>
            /// <param name="description">description</param>
            /// <param name="timeDiff">time difference</param>
            public void Add(string description, string timeDiff)
            {
                // Each item is appended as "name=value; ", so two adds give e.g. "Start=12;
                // Upload=40; " with a trailing "; " left in place.
                Description = Description + description + "=" + timeDiff + "; ";
            }
        }
    }

}
