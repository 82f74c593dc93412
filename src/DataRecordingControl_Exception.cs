/*
 * An exception type that carries only a message, which it passes to the base Exception.
 */
using System;

namespace OscilloscopeLibrary
{
    public class DataRecordingControl_Exception : Exception
    {
        #region Public Constructors

        public DataRecordingControl_Exception(string message)
            : base(message) { }

        #endregion Public Constructors
    }
}
