using System;
using System.IO;

namespace OscilloscopeLibrary
{
    /// <summary>
    /// Appends errors, each with its time, to ErrLog.txt beside the program.
    /// </summary>
    public static class ErrLog
    {
        private static readonly object s_Lock = new object();

        public static void WriteError(string message)
        {
            lock (s_Lock)
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErrLog.txt"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
            }
        }
    }
}
