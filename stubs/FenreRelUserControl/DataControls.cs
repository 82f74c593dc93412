// Stand-in for the maker's missing library FenreRelUserControl: the helpers that read a list of
// drive values into WPF controls and write them back, through the stand-in drive link, and the
// axis combo box. See README.md.
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using FenreRelCommunications;
using FenreRelServoForUserTools;

namespace FenreRelUserControl
{
    /// <summary>
    /// A TextBox takes the value as its text, a ComboBox as its selected index.
    /// </summary>
    public class DataControlsUploader
    {
        public event SimpleEvent UploadingEndedEvent;

        private readonly ulong m_CommunicatorId;
        private Dictionary<string, Control> m_CommandToControl;
        private List<string> m_Commands;
        private string m_AxisLetter;
        private int m_Index;

        public DataControlsUploader()
        {
            FenreRelCommunication.Instance.Register(CommunicatorEventHandler, out m_CommunicatorId);
        }

        public void StartUploadingData(List<string> commands, Dictionary<string, Control> commandToControl, string axisLetter)
        {
            m_Commands = new List<string>(commands);
            m_CommandToControl = commandToControl;
            m_AxisLetter = axisLetter;
            m_Index = 0;
            SendNext();
        }

        /// <summary>
        /// Drops the upload under way; answers still on their way are ignored.
        /// </summary>
        public void Disconnect()
        {
            m_Commands = null;
        }

        private void SendNext()
        {
            List<string> commands = m_Commands;
            if (commands == null)
            {
                return;
            }
            if (m_Index >= commands.Count)
            {
                m_Commands = null;
                if (UploadingEndedEvent != null)
                {
                    UploadingEndedEvent(this, new FenreRelSimpleEventArgs());
                }
                return;
            }
            FenreRelCommHandler connection = FenreRelConnHandlerList.Instance.GetConnection(FenreRelConnHandlerList.Instance.CurrentConnectionIndex);
            FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, m_AxisLetter + commands[m_Index] + "\r", connection, 2000);
        }

        private void CommunicatorEventHandler(object sender, CommunicatorEventArgs e)
        {
            List<string> commands = m_Commands;
            if (commands == null || e.TheEventType != CommunicatorEventArgs.EventType.MessageReceived)
            {
                return;
            }
            string value = e.MessageFromController.Trim('>', '\r');
            Control control;
            if (!value.Contains("ERR") && m_CommandToControl.TryGetValue(commands[m_Index], out control))
            {
                control.Dispatcher.Invoke(new Action(() => DataControlsValues.SetValue(control, value)));
            }
            m_Index++;
            SendNext();
        }
    }

    public class DataControlsDownloader
    {
        public event SimpleEvent DownloadingEndedEvent;
        public event SimpleEvent ErrorEvent;

        private readonly ulong m_CommunicatorId;
        private readonly List<string> m_Messages = new List<string>();
        private int m_Index;

        public DataControlsDownloader()
        {
            FenreRelCommunication.Instance.Register(CommunicatorEventHandler, out m_CommunicatorId);
        }

        public void StartDownloading(List<string> commands, Dictionary<string, Control> commandToControl, string axisLetter)
        {
            m_Messages.Clear();
            foreach (string command in commands)
            {
                Control control = commandToControl[command];
                string value = null;
                control.Dispatcher.Invoke(new Action(() => value = DataControlsValues.GetValue(control)));
                m_Messages.Add(axisLetter + command + "=" + value + "\r");
            }
            m_Index = 0;
            SendNext();
        }

        private void SendNext()
        {
            if (m_Index >= m_Messages.Count)
            {
                FenreRelCommunication.Instance.UnRegister(m_CommunicatorId);
                if (DownloadingEndedEvent != null)
                {
                    DownloadingEndedEvent(this, new FenreRelSimpleEventArgs());
                }
                return;
            }
            FenreRelCommHandler connection = FenreRelConnHandlerList.Instance.GetConnection(FenreRelConnHandlerList.Instance.CurrentConnectionIndex);
            FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, m_Messages[m_Index], connection, 2000);
        }

        private void CommunicatorEventHandler(object sender, CommunicatorEventArgs e)
        {
            if (e.TheEventType != CommunicatorEventArgs.EventType.MessageReceived || e.MessageFromController.Contains("ERR"))
            {
                FenreRelCommunication.Instance.UnRegister(m_CommunicatorId);
                if (ErrorEvent != null)
                {
                    ErrorEvent(this, new FenreRelSimpleEventArgs(e.MessageSend + "///" + e.MessageFromController));
                }
                return;
            }
            m_Index++;
            SendNext();
        }
    }

    internal static class DataControlsValues
    {
        public static void SetValue(Control control, string value)
        {
            if (control is ComboBox)
            {
                int index;
                int.TryParse(value, out index);
                ((ComboBox)control).SelectedIndex = index;
            }
            else if (control is TextBox)
            {
                ((TextBox)control).Text = value;
            }
        }

        public static string GetValue(Control control)
        {
            if (control is ComboBox)
            {
                return ((ComboBox)control).SelectedIndex.ToString();
            }
            return control is TextBox ? ((TextBox)control).Text : "";
        }
    }

    /// <summary>
    /// Lists the axes of the connected drive; the stand-in drive has one, "A".
    /// </summary>
    public class AxisComboBox : ComboBox
    {
        public void Connect()
        {
            Items.Clear();
            Items.Add("A");
            SelectedIndex = 0;
        }

        public void Disconnect(bool isCommunicationError)
        {
            Items.Clear();
        }
    }
}
