// Stand-in for the maker's missing library FenreRelCommunications: the drive's error answers
// ("ERR <code>") and their descriptions, and the service that reports them. See README.md.
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace FenreRelCommunications
{
    public class FenreRelControllerErrorInterpreter
    {
        public const int UnknownCommand = 1;
        public const int BadValue = 2;
        public const int IndexOutOfRange = 3;
        public const int ReadOnly = 4;

        public static readonly FenreRelControllerErrorInterpreter Instance = new FenreRelControllerErrorInterpreter();

        private readonly Dictionary<int, string> m_Descriptions = new Dictionary<int, string>
        {
            { UnknownCommand, "Unknown command" },
            { BadValue, "Bad value" },
            { IndexOutOfRange, "Index out of range" },
            { ReadOnly, "Read-only variable" },
        };

        /// <summary>
        /// The code of an "ERR &lt;code&gt;" answer; -1 when the text holds none.
        /// </summary>
        public int GetErrorCodeFromErrorString(string errorMessage)
        {
            Match match = Regex.Match(errorMessage ?? "", @"ERR\s*(\d+)");
            return match.Success ? int.Parse(match.Groups[1].Value) : -1;
        }

        public string GetErrorDescriptionByCode(int errorCode)
        {
            string description;
            return m_Descriptions.TryGetValue(errorCode, out description) ? description : "Unknown error " + errorCode;
        }
    }

    public class Services
    {
        /// <summary>
        /// Reports the drive's error answer to the trace listeners.
        /// </summary>
        public void HandlerErrorFromController(CommunicatorEventArgs e, object owner)
        {
            int errorCode = FenreRelControllerErrorInterpreter.Instance.GetErrorCodeFromErrorString(e.MessageFromController);
            Trace.TraceError(e.MessageSend.Trim('\r') + ": " + FenreRelControllerErrorInterpreter.Instance.GetErrorDescriptionByCode(errorCode));
        }
    }
}
