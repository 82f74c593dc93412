/*
 * Sends one command to the drive over the current connection and blocks until an answer arrives or
 * five seconds pass, then returns the answer text.
 */
using System.Threading;
using FenreRelCommunications;

namespace OscilloscopeLibrary.Tests
{
    /// <summary>
    /// Sends commands to the stand-in drive as the pages do, and waits for each answer.
    /// </summary>
    internal static class Drive
    {
        public static string Send(string command)
        {
            string answer = null;
            using (ManualResetEventSlim answered = new ManualResetEventSlim())
            {
                ulong id;
                // The callback is registered before the command goes out, so a quick answer is not
                // missed; it stores the reply and releases the wait.
                FenreRelCommunication.Instance.Register((sender, e) => { answer = e.MessageFromController; answered.Set(); }, out id);
                FenreRelCommHandler connection = FenreRelConnHandlerList.Instance.GetConnection(FenreRelConnHandlerList.Instance.CurrentConnectionIndex);
                FenreRelCommunication.Instance.SendMessageToServo(id, command + "\r", connection, 2000);
                // The result of Wait is ignored, so when no answer comes within five seconds Send
                // returns null.
                answered.Wait(5000);
                FenreRelCommunication.Instance.UnRegister(id);
            }
            return answer;
        }
    }
}
