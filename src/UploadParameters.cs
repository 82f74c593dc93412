/*
 * Reads the values of saved, writable parameters from the connected servo one at a time and writes
 * them to a .par file beside a given .agf path. Start registers a communicator callback, builds
 * the list of query commands and sends the first one. Each reply is written to the file and
 * triggers the next send, so only one query is outstanding at a time. The run ends with
 * UploadParametersEndedEvent carrying the file path and count, or with ErrorEvent on an error
 * reply or a timeout. The file writer is closed on each of these three paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FenreRelCommunications;

using System.Windows;
using System.Windows.Controls;

using FenreRelServoForUserTools;
using FenreRelUserControl;

namespace OscilloscopeLibrary
{
    public class UploadParameters
    {
        /// <summary>
        /// Raised with no message when there is no connection, or with path;count once every
        /// command has been answered.
        /// </summary>
        public event SimpleEvent UploadParametersEndedEvent;
        public event SimpleEvent ErrorEvent;

        /// <summary>
        /// Query commands in send order, each an axis letter followed by a mnemonic.
        /// </summary>
        private List<string> m_ParametersToHandleList;
        /// <summary>
        /// Position of the command whose reply is awaited; the reply is stored under this command.
        /// </summary>
        private int m_ParametersToHandleIndex;
        private ParametersFileWriter m_ParametersFileWriter;
        private ulong m_CommunicatorId;
        private string m_FilePath;

        public void Start(string filePath, int numberOfAxes)
        {
            int connectionIndex = FenreRelConnHandlerList.Instance.CurrentConnectionIndex;
            FenreRelCommHandler connHandler = FenreRelConnHandlerList.Instance.GetConnection(connectionIndex);
            // Without a connection the end event fires at once, and nothing is registered or
            // written.
            if (connHandler == null)
            {
                if (UploadParametersEndedEvent != null)
                {
                    UploadParametersEndedEvent(this, new FenreRelSimpleEventArgs());
                }
                return;
            }

            FenreRelCommunication.Instance.Register(ZeroPcSuiteCommunicatorEvent, out m_CommunicatorId);

            // The path must contain .agf, or IndexOf gives -1 and Remove throws. For example
            // run.agf becomes run.par; the first .agf is removed wherever it appears.
            int newFileNameLength = filePath.IndexOf(".agf");
            filePath = filePath.Remove(newFileNameLength, ".agf".Length);
            m_FilePath = filePath + ".par";
            
            // If no parameters qualify, ErrorEvent is raised and execution still continues. The
            // send step then finds index 0 not below count 0, closes the file and raises the end
            // event with a count of 0.
            ReadParametersFile(m_FilePath, numberOfAxes);
            m_ParametersToHandleIndex = 0;
            SendNextParameter();
        }

        private void ReadParametersFile(string filePath, int numberOfAxes)
        {
            double fwVer = FenreRelControllerIdentityContainer.Instance.FirmwareVersion;
            // Divided by 1000 for the writer's version text, so 1234 gives 1.234.
            fwVer /= 1000;
            m_ParametersFileWriter = new ParametersFileWriter(filePath, FenreRelProductsContainer.Instance.ProductIdToName[FenreRelControllerIdentityContainer.Instance.ProductType], fwVer.ToString());

            List<FenreRelControllerData> controllerMessagesList = FenreRelControllerDataContainer.Instance.ControllerMessagesList;
            m_ParametersToHandleList = new List<string>();
            for (byte i = 0; i < numberOfAxes; i++)
            {
                foreach (FenreRelControllerData controllerMessage in controllerMessagesList)
                {
                    // Only parameters that are saved to flash and are not read-only are queried.
                    if (controllerMessage.IsParameter == FenreRelControllerData.BoolData.True &&
                        controllerMessage.IsSaveToFlash == FenreRelControllerData.BoolData.True &&
                        controllerMessage.ReadOnly != FenreRelControllerData.BoolData.True)
                    {
                        // Parameters not tied to an axis are queried once, under axis A;
                        // axis-related ones are queried for every axis.
                        if (!(i > 0 && controllerMessage.IsAxisRelated == FenreRelControllerData.BoolData.False))
                        {
                            char axisLetter = Convert.ToChar(Convert.ToByte('A') + i);
                            if (controllerMessage.IsArray == FenreRelControllerData.BoolData.True)
                            {
                                // Arrays are expanded with 1-based indices: mnemonic XY with
                                // MaxArrayIndex 3 on axis B gives BXY[1], BXY[2] and BXY[3].
                                for (int j = 0; j < controllerMessage.MaxArrayIndex; j++)
                                {
                                    m_ParametersToHandleList.Add(axisLetter.ToString() + controllerMessage.Mnemonic + "[" + (j + 1).ToString() + "]");
                                }
                            }
                            else
                            {
                                m_ParametersToHandleList.Add(axisLetter.ToString() + controllerMessage.Mnemonic);
                            }
                        }
                    }
                }
            }

            if (m_ParametersToHandleList.Count == 0)
            {
                if (ErrorEvent != null)
                {
                    ErrorEvent(this, new FenreRelSimpleEventArgs("No parameters"));
                }

                return;
            }
        }

        private void SendNextParameter()
        {
            // Past the last command the file is closed and the end event reports the path and
            // count, for example run.par;42.
            if (m_ParametersToHandleIndex >= m_ParametersToHandleList.Count)
            {
                m_ParametersFileWriter.Close();

                if (UploadParametersEndedEvent != null)
                {
                    UploadParametersEndedEvent(this, new FenreRelSimpleEventArgs(m_FilePath + ";" + m_ParametersToHandleList.Count.ToString()));
                }

                return;
            }

            int connectionIndex = FenreRelConnHandlerList.Instance.CurrentConnectionIndex;
            FenreRelCommHandler connHandler = FenreRelConnHandlerList.Instance.GetConnection(connectionIndex);
            // If the connection is gone, this returns without closing the file or raising an
            // event, and no further command is sent.
            if (connHandler == null)
            {
                return;
            }
            // Each command ends in a carriage return and is sent with a timeout argument of 2000.
            FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, m_ParametersToHandleList[m_ParametersToHandleIndex] + "\r", connHandler, 2000);
        }

        private void MsgReceivEvent(CommunicatorEventArgs e)
        {
            // Trims prompt and carriage-return characters from both ends before the reply is
            // inspected.
            string rcvMessage = e.MessageFromController.Trim(new char[2] { '>', '\r' });

            // On an error reply the upload stops. The file is closed and no end event is
            // raised.
            if (rcvMessage.ToUpper().Contains("ERR") == true)
            {
                Services pcSuiteServices = new Services();
                pcSuiteServices.HandlerErrorFromController(e, null);
                m_ParametersFileWriter.Close();
                if (ErrorEvent != null)
                {
                    ErrorEvent(this, new FenreRelSimpleEventArgs());
                }
                return;
            }
            int val;
            // A reply that is not a whole number is recorded as 0, since TryParse leaves val at 0.
            int.TryParse(rcvMessage, out val);

            m_ParametersFileWriter.AddParameter(m_ParametersToHandleList[m_ParametersToHandleIndex], val);

            // The index advances only after storing, so the stored value belongs to the command
            // just answered.
            m_ParametersToHandleIndex++;
            SendNextParameter();
        }

        /// <summary>
        /// Routes communicator events to the handlers above; event types other than a received
        /// message and a timeout are ignored.
        /// </summary>
        private void ZeroPcSuiteCommunicatorEvent(object sender, CommunicatorEventArgs e)
        {
            switch (e.TheEventType)
            {
                case CommunicatorEventArgs.EventType.MsgReceived:
                    MsgReceivEvent(e); 
                    break;
                // A timeout stops the upload as an error reply does.
                case CommunicatorEventArgs.EventType.Timeout:
                    m_ParametersFileWriter.Close();
                    if (ErrorEvent != null)
                    {
                        ErrorEvent(this, new FenreRelSimpleEventArgs("Timeout"));
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
