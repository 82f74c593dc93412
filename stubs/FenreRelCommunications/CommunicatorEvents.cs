// Stand-in for the maker's missing library FenreRelCommunications: the events by which the link to
// the drive hands back its answers. See README.md.
using System;

namespace FenreRelCommunications
{
    public delegate void CommunicatorEvent(object sender, CommunicatorEventArgs e);

    public delegate void SimpleEventParameters();

    public class CommunicatorEventArgs : EventArgs
    {
        /// <summary>
        /// The callers spell the two kinds several ways; each spelling is an alias.
        /// </summary>
        public enum EventType
        {
            MessageReceived = 0,
            ReceivedMessage = MessageReceived,
            MsgReceived = MessageReceived,
            Replay = MessageReceived,
            SEND_MESSAGE_RESULT = MessageReceived,
            Timeout = 1,
            TimeOut = Timeout,
            TimedOut = Timeout,
            TIMEOUT = Timeout
        }

        public CommunicatorEventArgs(EventType eventType, string messageSend, string messageFromController)
        {
            TheEventType = eventType;
            MessageSend = messageSend;
            MessageFromController = messageFromController;
        }

        public EventType TheEventType { get; private set; }
        public string MessageSend { get; private set; }
        public string MessageFromController { get; private set; }
    }
}
