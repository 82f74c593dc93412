// Stand-in for the maker's missing library FenreRelCommunications: the link to the servo drive. A
// drive is a device and is not rebuilt here; this plain stand-in is one USB connection (index 0)
// to a drive that holds a table of integer variables and answers the commands that the pages send.
// See README.md.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using FenreRelServoForUserTools;

namespace FenreRelCommunications
{
    public enum CommTypes
    {
        USB
    }

    public class FenreRelCommHandler
    {
        public CommTypes CommType { get; internal set; }
    }

    public class FenreRelConnHandlerList
    {
        public static readonly FenreRelConnHandlerList Instance = new FenreRelConnHandlerList();

        private readonly FenreRelCommHandler m_Connection = new FenreRelCommHandler { CommType = CommTypes.USB };

        public int CurrentConnectionIndex { get { return 0; } }

        /// <summary>
        /// The one connection at index 0; null for any other index.
        /// </summary>
        public FenreRelCommHandler GetConnection(int index)
        {
            return index == 0 ? m_Connection : null;
        }
    }

    public class FenreRelCommunication
    {
        public static readonly FenreRelCommunication Instance = new FenreRelCommunication();

        private const string UploadPrefix = "@#Continuous:";
        private const int HeaderLength = 40;

        private static readonly Regex s_Command = new Regex(@"^(?<name>[A-Za-z_][A-Za-z0-9_]*(\[\d+\])?)(=(?<value>.*))?$");

        private readonly ConcurrentDictionary<ulong, CommunicatorEvent> m_Listeners = new ConcurrentDictionary<ulong, CommunicatorEvent>();
        private readonly Dictionary<string, int> m_Variables = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private readonly BlockingCollection<Action> m_Answers = new BlockingCollection<Action>();
        private long m_LastId;

        private FenreRelCommunication()
        {
            // Like a drive switched on, it holds recording settings that the page's lists offer:
            // a gap of 16 samples (1 ms at 16,000 per second) and 1000 points (1 s).
            m_Variables["ARecGap"] = 16;
            m_Variables["ARecLength"] = 1000;
            // Answers go back in the order the messages came, on a thread of their own, which is
            // the only one that reads or writes the table.
            Thread answerThread = new Thread(() =>
            {
                foreach (Action answer in m_Answers.GetConsumingEnumerable())
                {
                    answer();
                }
            });
            answerThread.IsBackground = true;
            answerThread.Start();
        }

        public void Register(CommunicatorEvent handler, out ulong communicatorId)
        {
            communicatorId = (ulong)Interlocked.Increment(ref m_LastId);
            m_Listeners[communicatorId] = handler;
        }

        public void UnRegister(ulong communicatorId)
        {
            m_Listeners.TryRemove(communicatorId, out _);
        }

        /// <summary>
        /// Answers the message through the sender's event: the value, "\r" and the "&gt;" prompt, or
        /// "ERR &lt;code&gt;". Without a connection the timeout event comes after timeoutMs.
        /// </summary>
        public void SendMessageToServo(ulong communicatorId, string message, FenreRelCommHandler connection, double timeoutMs)
        {
            CommunicatorEvent handler;
            if (!m_Listeners.TryGetValue(communicatorId, out handler))
            {
                return;
            }
            if (connection == null)
            {
                Timer timer = null;
                timer = new Timer(state =>
                {
                    timer.Dispose();
                    handler(this, new CommunicatorEventArgs(CommunicatorEventArgs.EventType.Timeout, message, ""));
                }, null, (int)timeoutMs, Timeout.Infinite);
                return;
            }
            m_Answers.Add(() =>
            {
                handler(this, new CommunicatorEventArgs(CommunicatorEventArgs.EventType.MessageReceived, message, Execute(message)));
            });
        }

        private string Execute(string message)
        {
            string command = message.TrimEnd('\r');
            if (command.StartsWith(UploadPrefix))
            {
                command = command.Substring(UploadPrefix.Length);
            }
            Match match = s_Command.Match(command);
            if (!match.Success)
            {
                return Error(FenreRelControllerErrorInterpreter.UnknownCommand);
            }
            string name = match.Groups["name"].Value;
            if (match.Groups["value"].Success)
            {
                int value;
                if (!int.TryParse(match.Groups["value"].Value, out value))
                {
                    return Error(FenreRelControllerErrorInterpreter.BadValue);
                }
                m_Variables[name] = value;
                return ">";
            }
            switch (name.ToUpper())
            {
                case "ARECSTART":
                    // The stand-in records at once: the recording has ended, with all its points.
                    m_Variables["ARecStat"] = 4;
                    m_Variables["ARecData[1]"] = Get("ARecLength");
                    m_Variables["ARecData[25]"] = Get("ARecLength");
                    return ">";
                case "ARECSTOP":
                    if (Get("ARecStat") != 4)
                    {
                        m_Variables["ARecStat"] = 5;
                    }
                    return ">";
                case "ARECTRIGFORCE":
                    return ">";
                case "ARECUPLOAD":
                    return Upload() + "\r>";
                default:
                    return Get(name).ToString() + "\r>";
            }
        }

        private int Get(string name)
        {
            int value;
            return m_Variables.TryGetValue(name, out value) ? value : 0;
        }

        private static string Error(int code)
        {
            return "ERR " + code.ToString() + "\r>";
        }

        /// <summary>
        /// The header fields in the order DataUploading reads them, padded to 40, then one row per
        /// point with the current value of each recorded variable.
        /// </summary>
        private string Upload()
        {
            int length = Get("ARecLength");
            int[] parameters = Enumerable.Range(1, 4).Select(i => Get("ARecParam[" + i + "]")).ToArray();
            int[] header = new int[HeaderLength];
            header[0] = length;
            Array.Copy(parameters, 0, header, 1, parameters.Length);
            header[9] = length;
            header[10] = Get("ARecGap");
            header[11] = Get("ARecTrigSrc");
            header[12] = Get("ARecTrigMask");
            header[13] = Get("ARecTrigTyp");
            header[14] = Get("ARecTrigVal");
            header[15] = (int)FenreRelControllerIdentityContainer.Instance.CurrentLoopSampleRate;
            header[17] = length * Get("ARecTrigPos") / 100;
            header[18] = Math.Max(length - 1, 0);

            List<int> samples = parameters.Where(p => p != 0).Select(p => Get(VariableName(p))).ToList();
            StringBuilder upload = new StringBuilder(string.Join(",", header));
            for (int row = 0; row < length; row++)
            {
                foreach (int sample in samples)
                {
                    upload.Append(',').Append(sample);
                }
            }
            return upload.ToString();
        }

        /// <summary>
        /// The variable that a recorder description names: axis letter, mnemonic and, for an
        /// array, the index ("APX", "AUA[2]").
        /// </summary>
        private static string VariableName(int canDescription)
        {
            FenreRelControllerData data;
            if (!FenreRelControllerDataContainer.Instance.CanCodeToData.TryGetValue(canDescription & 0x1FF, out data))
            {
                return "";
            }
            string name = ((char)('A' + ((canDescription >> 10) & 0x7))).ToString() + data.Mnemonic;
            if (data.IsArray == FenreRelControllerData.BoolData.True)
            {
                name += "[" + ((canDescription >> 16) & 0xFFF).ToString() + "]";
            }
            return name;
        }
    }
}
