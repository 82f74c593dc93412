/*
 * Requests recorded data from the controller and turns the reply into chart series. Start sends
 * the upload command on the current connection. The reply comes back through
 * FenreRelCommunicatorEvent, and HandleReceivedMessage screens it. ParssRecordedData then splits
 * the comma-separated reply into a header, a time series plus one series per recorded parameter,
 * and the interleaved samples. Results go out through UploadingEndedEvent, and failures and
 * timeouts through ErrorEvent. GetRecordedData also writes the samples into static lists on
 * Parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FenreRelCommunications;
using System.Windows.Forms;
using FenreRelServoForUserTools;

namespace OscilloscopeLibrary
{
	/// <summary>
	/// This class is responsible to recognize the uploading message.
	/// </summary>
	public class DataUploading
	{
		#region Fields

		/// <summary>
		/// Carries the finished series, with the time axis first, together with the parsed header.
		/// </summary>
		public class DataSourceEvent_EventArgs : EventArgs
		{

			public DataSourceEvent_EventArgs(List<ChartDataSource> dataSourceList, FenreRelUploadedDataHeader uploadedDataHeader)
			{
				DataSourceList = dataSourceList;
				UploadedDataHeader = uploadedDataHeader;
			}


			public List<ChartDataSource> DataSourceList { get; set; }
			public FenreRelUploadedDataHeader UploadedDataHeader { get; set; }
		}

		public delegate void DataSourceEvent(object sender, DataSourceEvent_EventArgs e);

		public event SimpleEvent ErrorEvent;

		/// <summary>
		/// Id returned by Register; sends are tagged with it so replies come back to this object.
		/// </summary>
		private ulong m_CommunicatorId;

		/// <summary>
		/// Samples start at field 40. GetUploadedDataHeader reads fields 0 to 22, and the fields
		/// between 22 and 40 are skipped.
		/// </summary>
		private const int INDEX_OF_RECRODED_DATA = 40;
		/// <summary>
		/// Set only by Stop and never cleared, so once stopped this object ignores every later
		/// reply.
		/// </summary>
		private bool m_IsStoped;
		/// <summary>
		/// Divides the sample rate into row times. Start sets it, and field 10 of the reply
		/// overwrites it before any row is timed.
		/// </summary>
		private int m_RecGap;

		#endregion //Fields

		#region Constructors

		public DataUploading()
		{
			m_IsStoped = false;
			// Registers with the shared communicator once for this object's lifetime. Replies for
			// m_CommunicatorId arrive in FenreRelCommunicatorEvent.
			FenreRelCommunication.Instance.Register(FenreRelCommunicatorEvent, out m_CommunicatorId);
		}

		#endregion //Constructors

		#region Events

		public event DataSourceEvent UploadingEndedEvent;

		#endregion //Events

		#region Methods

		/// <summary>
		/// With no current connection nothing is sent and no event is raised. USB links get a
		/// prefix before the command. The calling thread blocks for one second before sending.
		/// </summary>
		public void Start(int recGap)
		{
			m_RecGap = recGap;

			int index = FenreRelConnHandlerList.Instance.CurrentConnectionIndex;
			FenreRelCommHandler connectionHandler = FenreRelConnHandlerList.Instance.GetConnection(index);
			if (connectionHandler == null)
			{
				return;
			}
			string commandString = "";
			if (connectionHandler.CommType == CommTypes.USB)
			{
				commandString = "@#Continuous:";
			}
			commandString += "ARecUpload\r";
			Thread.Sleep(1000);
			FenreRelCommunication.Instance.SendMessageToServo(m_CommunicatorId, commandString, connectionHandler, 20000);
		}

		/// <summary>
		/// Order matters: a stopped upload drops everything first, then "ERR " anywhere in the
		/// reply is treated as an error, and replies without '&gt;' are ignored.
		/// </summary>
		private void HandleReceivedMessage(string message)
		{
			if (m_IsStoped)
			{
				return;
			}
			if (message.Contains("ERR "))
			{
				HandleError(message);
				return;
			}
			if (!message.Contains(">"))
			{
				return;
			}
			ParssRecordedData(message);
		}

		/// <summary>
		/// Looks up an error code in the reply and appends its description to a heading chosen by
		/// Parameter.comboboxStyle. A FormatException drops the description. The text is shown in a
		/// message box and ErrorEvent is raised.
		/// </summary>
		private void HandleError(string message)
		{
			char[] splitTrim = new char[2] { '>', '\r' };
			message = message.Trim(splitTrim);
			string stringToShow = message;
			if (Parameter.comboboxStyle == false)
				stringToShow =
					"上传时发生错误\r\n";
			else
				stringToShow =
"An error occurred while uploading\r\n";
			int errorCode = FenreRelControllerErrorInterpreter.Instance.GetErrorCodeFromErrorString(message);
			try
			{
				stringToShow += FenreRelControllerErrorInterpreter.Instance.GetErrorDescriptionByCode(errorCode);
			}
			catch (FormatException)
			{
				stringToShow = null;
			}
			message = "";
			if (stringToShow == null)
			{
				stringToShow = "\r\n" +
							  message +
							  "\r\n";
			}
			else
			{
				stringToShow = message +
							  "\r\n" +
							  stringToShow;
			}
			System.Windows.Forms.MessageBox.Show(stringToShow, "Tips");
			if (ErrorEvent != null)
			{
				ErrorEvent(this, new FenreRelSimpleEventArgs());
			}
		}

		private void FenreRelCommunicatorEvent(object sender, CommunicatorEventArgs e)
		{
			// Only send results and timeouts are handled; a timeout raises ErrorEvent tagged
			// "Timeout".
			switch (e.TheEventType)
			{
				case CommunicatorEventArgs.EventType.SEND_MESSAGE_RESULT:
					HandleReceivedMessage(e.MessageFromController);
					break;
				case CommunicatorEventArgs.EventType.TIMEOUT:
					if (ErrorEvent != null)
					{
						ErrorEvent(this, new FenreRelSimpleEventArgs("Timeout"));
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// For example, if fields 1 to 4 are "12,0,34,0", the result is the time series plus two
		/// parameter series. An id with no ParameterData makes ToString throw, which
		/// ParssRecordedData turns into ErrorEvent.
		/// </summary>
		private List<ChartDataSource> InitiateDataSources(string[] recordedDataValues)
		{
			List<ChartDataSource> dataSourcesList = new List<ChartDataSource>();
			ChartDataSource timeDataSource = new ChartDataSource();
			timeDataSource.Title = "Recording Time";
			timeDataSource.Data = new List<double>();

			dataSourcesList.Add(timeDataSource);

			// Fields 1 to 4 hold the ids of the recorded parameters. An id of 0 marks an unused
			// slot and gets no series. Series 0 is always the time axis.
			for (int i = 1; i < 5 && i < recordedDataValues.Length; ++i)
			{
				int odjectId = 0;
				int.TryParse(recordedDataValues[i], out odjectId);
				if (odjectId != 0)
				{
					ChartDataSource source = new ChartDataSource();
					source.Data = new List<double>();
					ParameterData objectData = ParameterCanDescriptionHandler.ParameterDataFromCanDescription(odjectId);
					source.Title = objectData.ToString();
					dataSourcesList.Add(source);
				}
			}
			return dataSourcesList;
		}

		/// <summary>
		/// Example: row 3 with a gap of 2 at a rate of 1000 gives 3*2/1000 = 0.006. A rate of 0
		/// gives Infinity, or NaN for row 0.
		/// </summary>
		private double CalculateRowTime(int rowIndex)
		{
			return (double)rowIndex * m_RecGap / FenreRelControllerIdentityContainer.Instance.CurrentLoopSampleRate;
		}

		/// <summary>
		/// Samples are interleaved row by row, one per parameter series, and a time value is added
		/// at the start of each row. With two parameters, fields a,b,c,d from 40 give s1=[a,c],
		/// s2=[b,d], time=[t0,t1]. With no parameters, the first sample indexes past the list and
		/// goes to the catch.
		/// </summary>
		private void GetRecordedData(string[] recordedDataValues, ref List<ChartDataSource> dataSourceList)
		{
			try
			{
				int dataSourceIndex = 0;
				int dataIndex = 0;
				// Cleared first so the static lists hold only this upload.
				Parameter.m_RecordingValue.Clear();
                Parameter.yAxisListSpecial.Clear();
				for (int i = INDEX_OF_RECRODED_DATA; i < recordedDataValues.Length; ++i)
				{
					int value = 0;
					if (dataSourceIndex == 0)
					{
						dataSourceList[dataSourceIndex].Data.Add(CalculateRowTime(dataIndex++));
						++dataSourceIndex;
					}
					int.TryParse(recordedDataValues[i], out value);
					dataSourceList[dataSourceIndex].Data.Add(value);
					Parameter.m_RecordingValue.Add(value);
					++dataSourceIndex;
					if (dataSourceIndex == dataSourceList.Count)
					{
						dataSourceIndex = 0;
					}
				}

                // dataIndex counts started rows, so a partial last row is still counted.
                Parameter.m_RecordingLenth = dataIndex;
                for (int i = 0; i < Parameter.m_RecordingValue.Count; i++)
                {
                    Parameter.yAxisListSpecial.Add(Parameter.m_RecordingValue[i]);
                }
			}
			catch (Exception e)
			{
                // The exception is handled here, so ParssRecordedData still raises
                // UploadingEndedEvent with the series filled so far, after ErrorEvent.
                ErrLog.WriteError(e.Message);
				
                if (Parameter.comboboxStyle == false)
					MessageBox.Show("上传采样数据发生错误\r\n" + e.Message + "\r\n",
					"提示");
				else
					MessageBox.Show("An error occurred when uploading sampling data\r\n" + e.Message + "\r\n",
	"Tips");

                if (ErrorEvent != null)
				{
					ErrorEvent(this, new FenreRelSimpleEventArgs());
				}
            }
		}

		/// <summary>
		/// Fields are read by fixed position, and a non-numeric field gives 0. Fewer than 23 fields
		/// throws IndexOutOfRangeException, which ParssRecordedData catches.
		/// </summary>
		private FenreRelUploadedDataHeader GetUploadedDataHeader(string[] recordedDataValues)
		{
			FenreRelUploadedDataHeader uploadedDataHeader = new FenreRelUploadedDataHeader();
			int integerValue = 0;

			int index = 0;
			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.ActualLengthOfRecordedData = integerValue;
			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.RecordedParameters1 = integerValue;
			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.RecordedParameters2 = integerValue;
			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.RecordedParameters3 = integerValue;
			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.RecordedParameters4 = integerValue;
			//reserved Units_For_Time
			index++;
			//reserved Spare1
			index++;
			//reserved Spare2
			index++;
			//reserved Spare3
			index++;

			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.RequestedLengthOfRecordedData = integerValue;
			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.RecordingGep = integerValue;
			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.TriggerSource = integerValue;
			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.TriggerMask = integerValue;
			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.TriggerType = integerValue;
			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.TriggerValue = integerValue;
			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.ControllerSamplePerSeconde = integerValue;

			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.IndexOfFirstElement = integerValue;
			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.IndexOfTriggerLocation = integerValue;
			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.IndexOfLastElement = integerValue;

			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.UserUnitsForPara1 = integerValue;
			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.UserUnitsForPara2 = integerValue;
			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.UserUnitsForPara3 = integerValue;
			int.TryParse(recordedDataValues[index++], out integerValue);
			uploadedDataHeader.UserUnitsForPara4 = integerValue;
			return uploadedDataHeader;
		}

		/// <summary>
		/// Trims '&gt;' and '\r' from both ends and splits on commas. Any exception is logged and
		/// raises ErrorEvent instead of UploadingEndedEvent.
		/// </summary>
		private void ParssRecordedData(string recordedData)
		{
			try
			{
				char[] splitTrim = new char[2] { '>', '\r' };
				recordedData = recordedData.Trim(splitTrim);
				char[] splitChar = new char[1] { ',' };
				string[] recordedDataValues = recordedData.Split(splitChar);

				// Field 10, the recording gap, replaces the value given to Start, so row times
				// follow the controller's reply.
				int.TryParse(recordedDataValues[10], out m_RecGap);

				FenreRelUploadedDataHeader uploadedDataHeader = GetUploadedDataHeader(recordedDataValues);

				List<ChartDataSource> dataSourceList = InitiateDataSources(recordedDataValues);

				GetRecordedData(recordedDataValues, ref dataSourceList);
				if (UploadingEndedEvent != null)
				{
					UploadingEndedEvent(this, new DataSourceEvent_EventArgs(dataSourceList,uploadedDataHeader));
				}
			}
			catch (Exception e)
			{
                ErrLog.WriteError(e.Message);
				if (ErrorEvent != null)
				{
					ErrorEvent(this, new FenreRelSimpleEventArgs());
				}
			}
		}

		public void Stop()
		{
			m_IsStoped = true;
		}
		#endregion //Methods
	}
}
