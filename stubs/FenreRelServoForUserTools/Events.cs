// Stand-in for the maker's missing library FenreRelServoForUserTools: the simple event and its
// arguments that every page and chart raises. See README.md.
using System;

namespace FenreRelServoForUserTools
{
    public delegate void SimpleEvent(object sender, FenreRelSimpleEventArgs e);

    public class FenreRelSimpleEventArgs : EventArgs
    {
        public FenreRelSimpleEventArgs()
            : this("")
        {
        }

        public FenreRelSimpleEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
