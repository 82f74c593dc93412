/*
 * A WPF control that edits five recording-trigger settings: mask, type, value, position and
 * source. Each setting pairs a command name in m_CommandsList with a control in
 * m_CommandStringToControl. Connect passes both to a DataControlsUploader to fill the controls,
 * and DownloadDataToController passes them to a new DataControlsDownloader to write them back,
 * both on axis "A". Foreground colour records edits: RoyalBlue marks a user change and Black a
 * value in step with the controller, and IsCanExit reads those colours. The source box holds a
 * numeric id while data is transferred and a ParameterData description otherwise, with the
 * ParameterData kept in its DataContext.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using FenreRelServoForUserTools;
using FenreRelUserControl;
using FenreRelCommunications;
using System.Windows.Threading;

namespace OscilloscopeLibrary
{
	/// <summary>
	/// Interaction logic for DataRecording_Trigger.xaml
	/// </summary>
	public partial class DataRecording_Trigger : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Set by the first Connect so the parameter picker is initialised once per connection;
		/// Disconnect clears it.
		/// </summary>
		private bool m_IsConnected;
		/// <summary>
		/// Becomes true when an upload ends; until then, selection changes leave the trigger type
		/// combo box black.
		/// </summary>
		private bool m_IsInitialized;
		private List<string> m_CommandsList;
		/// <summary>
		/// Keys must match m_CommandsList, since both are handed together to the uploader and
		/// downloader.
		/// </summary>
		private Dictionary<string, Control> m_CommandStringToControl;
		/// <summary>
		/// One uploader serves every connection, so its end handler is wired once, in the
		/// constructor.
		/// </summary>
		private DataControlsUploader m_DataControlsUploader;


		public event SimpleEvent ErrorEvent;
		public event SimpleEvent DataDownloadEndedEvent;

		public DataRecording_Trigger()
		{
			// Must run before InitCommandStringToControl, because the named controls stored in the
			// map are only assigned inside InitializeComponent.
			InitializeComponent();

			m_IsConnected = false;
			m_IsInitialized = false;
			InitCommandList();
			InitCommandStringToControl();
			m_DataControlsUploader = new DataControlsUploader();
			m_DataControlsUploader.UploadingEndedEvent += new SimpleEvent(UploadEnded);
		}

		private void InitCommandList()
		{
			m_CommandsList = new List<string>()
				{
				      "RecTrigMask",
				      "RecTrigTyp",
				      "RecTrigVal",
				      "RecTrigPos",
				      "RecTrigSrc"
				};
		}

		private void InitCommandStringToControl()
		{
			// Dictionary.Add throws on a repeated key, so each command may appear only once.
			m_CommandStringToControl = new Dictionary<string, Control>();
			m_CommandStringToControl.Add("RecTrigMask", TBOX_TriggerMask);
			m_CommandStringToControl.Add("RecTrigTyp", CBOX_TriggerType);
			m_CommandStringToControl.Add("RecTrigVal", TBOX_TriggerValue);
			m_CommandStringToControl.Add("RecTrigPos", TBOX_TriggerPosition);
			m_CommandStringToControl.Add("RecTrigSrc", TBOX_TriggerSource);
		}

		/// <summary>
		/// Only the first call after a disconnect initialises the picker, but every call starts a
		/// new upload, so calling Connect again refreshes the values.
		/// </summary>
		public void Connect()
		{
			if (!m_IsConnected)
			{
				m_IsConnected = true;
				this.InitParameterSelection();
			}
			this.UploadData();
		}

		/// <summary>
		/// Clearing both flags makes the next Connect re-initialise the picker, and resetting
		/// colours drops any pending edit marks.
		/// </summary>
		public void Disconnect(bool isCommunicationError = false)
		{
			m_IsConnected = false;
			m_IsInitialized = false;
			SetAllControlsToBlack();
			m_DataControlsUploader.Disconnect();
		}

		/// <summary>
		/// The upload leaves a raw numeric id in the source box; this converts it to a
		/// ParameterData and shows its description instead. Text that is not a number gives id 0,
		/// and an id with no ParameterData blanks the box and clears its DataContext.
		/// </summary>
		private void UploadEnded(object sender, FenreRelSimpleEventArgs e)
		{
			// Written inside the delegate; Dispatcher.Invoke runs it synchronously, so the parsed
			// value is ready on the next line.
			int CanTriggerDescription = 0;
			TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
			(
				delegate
				{
					int.TryParse(TBOX_TriggerSource.Text, out CanTriggerDescription);
				}
			));
			ParameterData triggerData = ParameterCanDescriptionHandler.ParameterDataFromCanDescription(CanTriggerDescription);
			m_IsInitialized = true;
			if (triggerData == null)
			{
				TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
				(
					delegate
					{
						TBOX_TriggerSource.DataContext = null;
						TBOX_TriggerSource.Text = "";
						TBOX_TriggerSource.Foreground = Brushes.Black;
					}
				));
			}
			else
			{
				TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
				(
					delegate
					{
						TBOX_TriggerSource.DataContext = triggerData;
						TBOX_TriggerSource.Text = triggerData.ToString();
						TBOX_TriggerSource.Foreground = Brushes.Black;
					}
				));
			}
		}

		private void UploadData()
		{
			m_DataControlsUploader.StartUploadingData(m_CommandsList, m_CommandStringToControl, "A");
		}

		/// <summary>
		/// Undoes the swap made in DownloadDataToController: the numeric id is turned back into its
		/// description. An id with no ParameterData stays as numeric text. Listeners then receive
		/// DataDownloadEndedEvent tagged "Trigger".
		/// </summary>
		private void DownloadEnded(object sender, FenreRelSimpleEventArgs e)
		{
			TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
			(
				delegate
				{
					int objectId = 0;
					int.TryParse(TBOX_TriggerSource.Text, out objectId);
					ParameterData sourceData = ParameterCanDescriptionHandler.ParameterDataFromCanDescription(objectId);
					if (sourceData != null)
					{
						TBOX_TriggerSource.DataContext = sourceData;
						TBOX_TriggerSource.Text = sourceData.ToString();
						MessageBox.Show(sourceData.ToString());
					}
				}
			));
			if (DataDownloadEndedEvent != null)
			{
				DataDownloadEndedEvent(this, new FenreRelSimpleEventArgs("Trigger"));
			}
		}

		/// <summary>
		/// Writes the numeric id of the selected source into the box so it holds a number during
		/// the transfer; DownloadEnded restores the description. A fresh downloader is created for
		/// each call and wired to this control's handlers.
		/// </summary>
		public void DownloadDataToController()
		{
			TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
			(
				delegate
				{
					// The cast throws if DataContext holds anything other than a ParameterData.
					int objectId = ParameterCanDescriptionHandler.CanDescriptionFromParameterData((ParameterData)TBOX_TriggerSource.DataContext);
					TBOX_TriggerSource.Text = objectId.ToString();
				}
			));
			DataControlsDownloader downloader = new DataControlsDownloader();
			downloader.DownloadingEndedEvent += new SimpleEvent(DownloadEnded);
			downloader.ErrorEvent += new SimpleEvent(ErrorEventHandler);
			downloader.StartDownloading(m_CommandsList, m_CommandStringToControl, "A");
		}

		/// <summary>
		/// Forwards the error with empty arguments, so listeners do not see the downloader's
		/// details.
		/// </summary>
		private void ErrorEventHandler(object sender, FenreRelSimpleEventArgs e)
		{
			if (ErrorEvent != null)
			{
				ErrorEvent(this, new FenreRelSimpleEventArgs());
			}
		}

		private void InitParameterSelection()
		{
			DATAREC_ParameterSelection.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
			(
				delegate
				{
					DATAREC_ParameterSelection.Init();
				}
			));
		}

		/// <summary>
		/// Before the first upload ends, the selection can change without being marked as an edit.
		/// </summary>
		private void CBOX_TriggerType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (m_IsInitialized)
			{
				CBOX_TriggerType.Foreground = Brushes.RoyalBlue;
			}
		}


		/// <summary>
		/// Resets all five controls to black, which clears every edit mark that IsCanExit checks.
		/// </summary>
		private void SetAllControlsToBlack()
		{
			TBOX_TriggerMask.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
			(
				delegate
				{
					TBOX_TriggerMask.Foreground = Brushes.Black;
				}
			));
			CBOX_TriggerType.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
			(
				delegate
				{
					CBOX_TriggerType.Foreground = Brushes.Black;
				}
			));
			TBOX_TriggerValue.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
			(
				delegate
				{
					TBOX_TriggerValue.Foreground = Brushes.Black;
				}
			));
			TBOX_TriggerPosition.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
			(
				delegate
				{
					TBOX_TriggerPosition.Foreground = Brushes.Black;
				}
			));
			TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
			(
				delegate
				{
					TBOX_TriggerSource.Foreground = Brushes.Black;
				}
			));
		}

		private void TBOX_TriggerMask_KeyUp(object sender, KeyEventArgs e)
		{
			// Tab and LeftShift are skipped so that moving focus with Tab or Shift+Tab does not
			// mark the field as edited; any other key does.
			if (e.Key == Key.Tab || e.Key == Key.LeftShift)
			{
				return;
			}
			TBOX_TriggerMask.Foreground = Brushes.RoyalBlue;
		}

		private void TBOX_TriggerValue_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Tab || e.Key == Key.LeftShift)
			{
				return;
			}
			TBOX_TriggerValue.Foreground = Brushes.RoyalBlue;
		}

		private void TBOX_TriggerPosition_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Tab || e.Key == Key.LeftShift)
			{
				return;
			}
			TBOX_TriggerPosition.Foreground = Brushes.RoyalBlue;
		}

		/// <summary>
		/// Builds the trigger source from the picker. A picked parameter with CANCode 0 means no
		/// source: the box gets a ParameterData with code 0 and an empty mnemonic, blank text, and
		/// no colour change.
		/// </summary>
		private void BTN_Select_Click(object sender, RoutedEventArgs e)
		{
			if (DATAREC_ParameterSelection.ParameterData == null)
			{
				return;
			}
			ParameterData objectData = new ParameterData();
			if (DATAREC_ParameterSelection.ParameterData.CANCode == 0)
			{
				objectData.ParameterFullData = new FenreRelControllerData();
				objectData.ParameterFullData.CANCode = 0;
				objectData.ParameterFullData.Mnemonic = "";
				TBOX_TriggerSource.DataContext = objectData;
				TBOX_TriggerSource.Text = "";
				return;
			}
			objectData.ParameterFullData = DATAREC_ParameterSelection.ParameterData;
			objectData.ParameterAxis = DATAREC_ParameterSelection.AxisLetter;
			objectData.ParameterIndex = 0;
			// A negative ArrayIndex keeps index 0; for example, -1 gives 0 and 3 gives 3.
			if (DATAREC_ParameterSelection.ArrayIndex >= 0)
			{
				objectData.ParameterIndex = DATAREC_ParameterSelection.ArrayIndex;
			}
			TBOX_TriggerSource.DataContext = objectData;
			TBOX_TriggerSource.Text = objectData.ToString();
			TBOX_TriggerSource.Foreground = Brushes.RoyalBlue;
		}

		/// <summary>
		/// Leaves foreground colours and the source box's DataContext unchanged.
		/// </summary>
		public void Clear()
		{
			DATAREC_ParameterSelection.Clear();
			TBOX_TriggerSource.Text = "";
			TBOX_TriggerMask.Text = "";
			TBOX_TriggerValue.Text = "";
			TBOX_TriggerPosition.Text = "";
			CBOX_TriggerType.SelectedIndex = -1;
		}

		/// <summary>
		/// True only when no control is RoyalBlue or Red. The check compares references against the
		/// shared Brushes instances, so another brush of the same colour counts as unchanged.
		/// </summary>
		public bool IsCanExit
		{
			get
			{
				bool isCanExit = true;
				bool isUnchanged;
				TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
				(
					delegate
					{
						isUnchanged = TBOX_TriggerSource.Foreground != Brushes.RoyalBlue &&
									TBOX_TriggerSource.Foreground != Brushes.Red;
						// The &= accumulates the checks, so a single flagged control makes the
						// result false.
						isCanExit &= isUnchanged;
					}
				));
				TBOX_TriggerMask.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
				(
					delegate
					{
						isUnchanged = TBOX_TriggerMask.Foreground != Brushes.RoyalBlue &&
									TBOX_TriggerMask.Foreground != Brushes.Red;
						isCanExit &= isUnchanged;
					}
				));
				TBOX_TriggerValue.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
				(
					delegate
					{
						isUnchanged = TBOX_TriggerValue.Foreground != Brushes.RoyalBlue &&
									TBOX_TriggerValue.Foreground != Brushes.Red;
						isCanExit &= isUnchanged;
					}
				));
				TBOX_TriggerPosition.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
				(
					delegate
					{
						isUnchanged = TBOX_TriggerPosition.Foreground != Brushes.RoyalBlue &&
									TBOX_TriggerPosition.Foreground != Brushes.Red;
						isCanExit &= isUnchanged;
					}
				));
				CBOX_TriggerType.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
				(
					delegate
					{
						isUnchanged = CBOX_TriggerType.Foreground != Brushes.RoyalBlue &&
									CBOX_TriggerType.Foreground != Brushes.Red;
						isCanExit &= isUnchanged;
					}
				));
				return isCanExit;
			}
		}

		/// <summary>
		/// Fills the controls from a stored recording without changing colours. TriggerType is used
		/// directly as SelectedIndex, so -1 clears the selection.
		/// </summary>
		public void SetRecordingData(RcordingDataContainer data)
		{
			TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
			(
				delegate
				{
					// An unknown or zero TriggerSource maps to no parameter, so the box is left blank.
					ParameterData sourceData = ParameterCanDescriptionHandler.ParameterDataFromCanDescription(data.TriggerSource);
					TBOX_TriggerSource.DataContext = sourceData;
					TBOX_TriggerSource.Text = sourceData == null ? "" : sourceData.ToString();
				}
			));
			TBOX_TriggerMask.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
			(
				delegate
				{
					TBOX_TriggerMask.Text = data.TriggerMask.ToString();
				}
			));
			TBOX_TriggerValue.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
			(
				delegate
				{
					TBOX_TriggerValue.Text = data.TriggerValue.ToString();
				}
			));
			TBOX_TriggerPosition.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
			(
				delegate
				{
					TBOX_TriggerPosition.Text = data.TriggerPosition.ToString();
				}
			));
			CBOX_TriggerType.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
			(
				delegate
				{
					CBOX_TriggerType.SelectedIndex = data.TriggerType;
				}
			));
		}

		/// <summary>
		/// Parses the box text, so it returns the id only while the box holds a number, for example
		/// during a download. A shown description fails to parse and gives 0.
		/// </summary>
		public int TriggerSource
		{
			get
			{
				int triggerSourceDescription = 0;
				TBOX_TriggerSource.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
				(
					delegate
					{
						int.TryParse(TBOX_TriggerSource.Text, out triggerSourceDescription);
					}
				));
				return triggerSourceDescription;
			}
		}

		public int TriggerMask
		{
			get
			{
				// Empty or non-numeric text gives 0 here and in TriggerValue and TriggerPosition.
				int mask = 0;
				TBOX_TriggerMask.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
				(
					delegate
					{
						int.TryParse(TBOX_TriggerMask.Text, out mask);
					}
				));
				return mask;
			}
		}

		public int TriggerType
		{
			get
			{
				int type = 0;
				CBOX_TriggerType.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
				(
					delegate
					{
						// -1 when nothing is selected.
						type = CBOX_TriggerType.SelectedIndex;
					}
				));
				return type;
			}
		}

		public int TriggerValue
		{
			get
			{
				int value = 0;
				TBOX_TriggerValue.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
				(
					delegate
					{
						int.TryParse(TBOX_TriggerValue.Text, out value);
					}
				));
				return value;
			}
		}

		public int TriggerPosition
		{
			get
			{
				int position = 0;
				TBOX_TriggerPosition.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
				(
					delegate
					{
						int.TryParse(TBOX_TriggerPosition.Text, out position);
					}
				));
				return position;
			}
		}

		private void TBOX_TriggerSource_TextChanged_1(object sender, TextChangedEventArgs e)
		{

		}

	}
}
