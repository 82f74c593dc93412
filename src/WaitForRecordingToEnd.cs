/*
 * Polls a servo controller through FenreRelCommunication to follow a data recording until it
 * finishes. Start asks for ARecData[1], which is stored as the total point count. Each reply is
 * routed by the request it answers, so the cycle runs ARecData[1], then ARecStat, then
 * ARecData[25], then a 200 ms one-shot timer that sends ARecStat again. Each reply step raises an
 * event with either the state text or the saved-point percentage, and state 4 ends the loop with
 * RecordingEndedEvent. An ERR reply or a timeout raises ErrorEvent, and Stop halts the timer and
 * unregisters.
 */
using System;
using System.Linq;
using System.Timers;
using System.Windows.Forms;

namespace OscilloscopeLibrary
{
    using FenreRelCommunications;
    using FenreRelServoForUserTools;

    public class WaitForRecordingToEnd
    {
        public event SimpleEvent ErrorEvent;
        public event SimpleEvent StateReceivedEvent;
        public event SimpleEvent NumberOfPointsSavedReceivedEvent;
        public event SimpleEvent RecordingEndedEvent;

        private UInt64 m_CommunicatorId;
        /// <summary>
        /// Total point count from the ARecData[1] reply, held as a double so the percentage is
        /// computed in floating point; a reply that does not parse sets it to 0.
        /// </summary>
        private Double m_TotalNumberOfRecordings ;
        /// <summary>
        /// One-shot delay between polls. Stop sets it to null, and HandleMessageReceived checks for
        /// that to drop replies that arrive afterwards.
        /// </summary>
        private System.Timers.Timer m_WaitForNextRequest;
        /// <summary>
        /// Starts at -1 and holds the last state code read from ARecStat; it is public, so callers
        /// read it directly. Parameter.m_RecStatString keeps the same code as text for the page.
        /// </summary>
        public int m_RecordingStatus;
        
        //#####
        public WaitForRecordingToEnd()
        {
            // Registration must come first, because every request carries m_CommunicatorId and the
            // replies return through FenreRelCommunicatorEvent.
            FenreRelCommunication.Instance.Register(FenreRelCommunicatorEvent, out m_CommunicatorId);
            // -1 is outside the codes GetStateDescription names, so it stands for no state read
            // yet.
            m_RecordingStatus = -1;
            m_WaitForNextRequest = new System.Timers.Timer();
            m_WaitForNextRequest.Interval = 200;
            // With AutoReset off the timer fires once per Start, so the next ARecStat goes out
            // only after the previous cycle's ARecData[25] reply re-arms it.
            m_WaitForNextRequest.AutoReset = false;
            // With no SynchronizingObject set, System.Timers.Timer raises Elapsed on a thread-pool
            // thread, so the send in TimerHandle is not made on the UI thread.
            m_WaitForNextRequest.Elapsed += TimerHandle;
        }
        //#####
        private void FenreRelCommunicatorEvent(object sender, CommunicatorEventArgs e)
        {
            // Message replies go on to parsing. A timeout raises ErrorEvent with the text Timeout
            // and sends nothing more, so polling ends there; other event types are ignored.
            switch(e.TheEventType)
            {
                case CommunicatorEventArgs.EventType.MessageReceived:
                    HandleMessageReceived(e);
                    break;
                case CommunicatorEventArgs.EventType.Timeout:
                    if(ErrorEvent != null)
                    {
                        ErrorEvent(this,new FenreRelSimpleEventArgs("Timeout"));
                    }
                    break;
            }
        }
        //#####
        public void Start()
        {
            // Only the first request is sent here; every later request comes from a reply handler
            // or the timer.
            SendMessage("ARecData[1]\r");
        }
        //#####
        private void SendMessage(string message)
        {
            int connectionIndex = FenreRelConnHandlerList.Instance.CurrentConnectionIndex;
            FenreRelCommHandler connHandler = FenreRelConnHandlerList.Instance.GetConnection(connectionIndex);
            // With no current connection the message is dropped and no event is raised, and since
            // each step waits for a reply, the polling cycle halts silently.
            if (connHandler == null)
            {
                return;
            }
            FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, message, connHandler,2000);
        }
        //#####
        private void HandleMessageReceived(CommunicatorEventArgs e)
        {
            if (m_WaitForNextRequest == null)
            {
                return;
            }
            // The code returns after HandleError, so an error reply does not go through the
            // parsing below and polling stops.
            if (e.MessageFromController.Contains("ERR"))
            {
                HandleError(e);
                return;
            }
            char[] cutChars = new char[] { '\r', '>' };
            // Any mix of carriage returns and prompt characters is removed from both ends, so a
            // reply of 1000\r> becomes 1000.
            string valueString = e.MessageFromController.Trim(cutChars);
            // TryParse writes 0 when parsing fails, so an unreadable value is treated as 0 below.
            int valueInt = 0;
            //--
            if(e.MessageSend.Contains("ARecData[1]\r"))
            {
                Double.TryParse(valueString, out m_TotalNumberOfRecordings);
                SendMessage("ARecStat\r");
            }
            else if (e.MessageSend.Contains("ARecStat\r"))
            {
                int.TryParse(valueString, out valueInt);
                m_RecordingStatus = valueInt;
                Parameter.m_RecStatString = valueInt.ToString();
                string stateDescription = GetStateDescription(valueInt);
                if (StateReceivedEvent != null)
                {
                    StateReceivedEvent(this, new FenreRelSimpleEventArgs(stateDescription));
                }
                //---
                if (valueInt == 4)
                {
                    if (RecordingEndedEvent != null)
                    {
                        RecordingEndedEvent(this, new FenreRelSimpleEventArgs(stateDescription));
                    }
                    return;
                }
                //---
                SendMessage("ARecData[25]\r");
            }
            else if(e.MessageSend.Contains("ARecData[25]\r"))
            {
                int.TryParse(valueString, out valueInt);
                //---
                double tempValue = 0;
                // Percentage saved, for example 250 points out of a total of 1000 gives 250 / 1000
                // * 100 = 25, sent as the text 25. A count of 0 skips the division and reports 0.
                if(valueInt != 0)
                {
                    tempValue = valueInt / m_TotalNumberOfRecordings;
                    tempValue *= 100;
                }
                if (NumberOfPointsSavedReceivedEvent != null)
                {
                    NumberOfPointsSavedReceivedEvent(this, new FenreRelSimpleEventArgs(tempValue.ToString()));
                }
                //---
                m_WaitForNextRequest.Enabled = true;
                // Re-arming the one-shot timer makes TimerHandle send the next ARecStat 200 ms
                // later.
                m_WaitForNextRequest.Start();
            }
        }
        //#####
        private void TimerHandle(object sender, EventArgs e)
        {
            SendMessage("ARecStat\r");
        }
        //#####
        private string GetStateDescription(int stateCode)
        {
            string description = "";
            // Parameter.language picks the text set: zh gives the Chinese texts and any other
            // value the English ones. Codes outside 0 to 6 give an unknown-state text with the
            // number appended.
            if (Parameter.language == "zh")
            {
                switch (stateCode)
                {
                    case 0: description = "采样数据无效"; break;
                    case 1: description = " "; break;                    

                    // In the Chinese branch only, state 2 also updates the shared
                    // Parameter.PCBAFZero flags: a set flag 0 moves to flag 1, and flag 6 is set
                    // every time. The English branch leaves these flags alone.
                    case 2: description = "等待触发";
                        if (Parameter.PCBAFZero[0] == true)
                        {
                            Parameter.PCBAFZero[0] = false;
                            Parameter.PCBAFZero[1] = true;
                        }
                        Parameter.PCBAFZero[6] = true;
                        break;
                    case 3: description = "检测到触发器，采集数据"; break;
                    case 4: description = "采集数据完成"; break;
                    case 5: description = "数据采集停止"; break;
                    case 6: description = "在检测到触发器前数据采集停止"; break;
                    default: description = "该状态未知: " + stateCode.ToString(); break;
                }	
			}
			else
			{
                switch (stateCode)
                {
                    case 0: description = "Invalid sample data"; break;
                    case 1: description = " "; break;

                    case 2: description = "Waiting for the trigger"; break;
                    case 3: description = "Trigger detected, data collected"; break;
                    case 4: description = "Data collection completed"; break;
                    case 5: description = "Stop data collection"; break;
                    case 6: description = "Data collection stops until the trigger is detected"; break;
                    default: description = "The state is unknown: " + stateCode.ToString(); break;
                }	
			}
            return description;
        }
        //#####
        private void HandleError(CommunicatorEventArgs e)
        {
            // The header language here follows Parameter.comboboxStyle rather than
            // Parameter.language as in GetStateDescription; false gives the Chinese header.
            char[] cutChars = new char[] { '>', '\r' };
            string Err_inf = e.MessageFromController.Trim(cutChars);

            string Err = Err_inf;
            if (Parameter.comboboxStyle == false)
            {
                Err = "数据采样发生错误" + "\r\n" + e.MessageSend + "\r\n";
            }
            else
            {
                Err = "Error in data sampling" + "\r\n" + e.MessageSend + "\r\n";
            }
            
            // The error code is read from the trimmed reply, and its description is appended after
            // the header and the sent command.
            int errorCode = FenreRelControllerErrorInterpreter.Instance.GetErrorCodeFromErrorString(Err_inf);
            try
            {
                Err += FenreRelControllerErrorInterpreter.Instance.GetErrorDescriptionByCode(errorCode);
            }
            catch (FormatException)
            {
                Err = null;
            }
            Err_inf = "";
            if (Err == null)
            {
                Err = "\r\n" + Err_inf + "\r\n";
            }
            else
            {
                Err = Err_inf + "\r\n" + Err;
            }
            // MessageBox.Show blocks until the user closes it, so ErrorEvent, which carries no
            // text, is raised only afterwards.
            MessageBox.Show(Err, "Tips");
            if (ErrorEvent != null)
            {
                ErrorEvent(this, new FenreRelSimpleEventArgs());
            }
        }
        //#####
        public void Stop()
        {
            // The null check lets Stop run more than once without touching a discarded timer;
            // after it, HandleMessageReceived ignores any late reply.
            if (m_WaitForNextRequest != null)
            {
                m_WaitForNextRequest.Stop();
                m_WaitForNextRequest = null;
            }
            FenreRelCommunication.Instance.UnRegister(m_CommunicatorId);
        }

    }
}
