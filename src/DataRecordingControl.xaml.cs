using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FenreRelServoForUserTools;

namespace OscilloscopeLibrary
{
    /// <summary>
    /// Interaction logic for DataRecordingControl.xaml
    /// </summary>
    public partial class DataRecordingControl : UserControl
    {
        /// <summary>
        /// event fired when the Start Recording and Show Graph button is pressed
        /// </summary>
        public event SimpleEvent StartRecordingAndShowGraphPressedEvent;

        /// <summary>
        /// event fired when the Start Recording button is pressed
        /// </summary>
        public event SimpleEvent StartRecordingPressedEvent;

        /// <summary>
        /// event fired when the Upload Recording button is pressed
        /// </summary>
        public event SimpleEvent UploadRecordingPressedEvent;

        /// <summary>
        /// event fired when the Stop button is pressed
        /// </summary>
        public event SimpleEvent StopPressedEvent;

        /// <summary>
        /// event fired when the Force Trigger button is pressed
        /// </summary>
        public event SimpleEvent ForceTriggerPressedEvent;

        /// <summary>
        /// event fired when the Freeze Axes check-box is checked or unchecked
        /// </summary>
        public event SimpleEvent FreezAxesChangedEvent;

        /// <summary>
        /// constructor
        /// </summary>
        public DataRecordingControl()
        {
            InitializeComponent();
            // Starts disabled until Connect is called.
            this.IsEnabled = false;
        }

        /// <summary>
        /// connect to ECU
        /// </summary>
        public void Connect()
        {
            this.IsEnabled = true;
            // Connect re-enables the idle button set; without it the buttons keep whatever state
            // RecordingEnded or a start click left them in.
            SetButtonsIsReady(true);
            SetStatusVisibility(Visibility.Hidden);
        }

        /// <summary>
        /// disconnect from ECU
        /// </summary>
        /// <param name="isCommunicationError">disconnected as a result of communication error</param>
        public void Disconnect(bool isCommunicationError = false)
        {
            // Only the whole control is disabled; button and status states are left as they were
            // and are reset by the next Connect.
            this.IsEnabled = false;
        }

        /// <summary>
        /// set buttons' availability
        /// </summary>
        /// <param name="isEnable">is the button available to be pressed</param>
        public void SetButtonsIsReady(bool isEnable)
        {
            BTN_StartRecordingAndShowGraph.IsEnabled = isEnable;
            BTN_StartRecording.IsEnabled = isEnable;
            BTN_Upload.IsEnabled = isEnable;
            // Force Trigger is always the inverse of the start and upload buttons: usable only
            // while a recording is in progress.
            BTN_ForceTrigger.IsEnabled = !isEnable;
        }

        /// <summary>
        /// set status visibility
        /// </summary>
        /// <param name="visibility"></param>
        public void SetStatusVisibility(Visibility visibility)
        {
            progressBar.Visibility = visibility;
            TBOX_Status.Visibility = visibility;
        }

        /// <summary>
        /// set status description visibility
        /// </summary>
        /// <param name="visibility"></param>
        public void SetStatusDescriptionVisibility(Visibility visibility)
        {
            // Unlike SetStatusVisibility this leaves the progress bar as it is.
            TBOX_Status.Visibility = visibility;
        }

        /// <summary>
        /// set status description
        /// </summary>
        public String Status
        {
            set
            {
                this.TBOX_Status.Content = value;
            }
        }

        /// <summary>
        /// Values are clamped by WPF to the bar's 0 to 100 range set in the XAML, so the host
        /// should pass a percentage.
        /// </summary>
        public double SetProgressBarValue
        {
            set
            {
                this.progressBar.Value=value;
            }
        }

        /// <summary>
        /// called when the recording ended
        /// </summary>
        public void RecordingEnded()
        {
            // Only the progress bar is hidden; the status text stays visible so the host can still
            // report the outcome until ProcessEnded.
            progressBar.Visibility = Visibility.Hidden;
            // Force Trigger is not touched here, so it stays enabled until ProcessEnded resets the
            // buttons.
            BTN_StartRecordingAndShowGraph.IsEnabled = false;
            BTN_StartRecording.IsEnabled = false;
            BTN_Upload.IsEnabled = false;
        }

        /// <summary>
        /// called when the process ends with any outcome
        /// </summary>
        public void ProcessEnded()
        {
            // ProcessEnded is the path back to idle: it hides both indicators and swaps the button
            // set back.
            SetStatusVisibility(Visibility.Hidden);
            SetButtonsIsReady(true);
        }

        /// <summary>
        /// Start Recording button was pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_StartRecording_Click(object sender, RoutedEventArgs e)
        {
            //update the control
            SetStatusVisibility(Visibility.Visible);
            // Buttons are locked before the event fires so a second press cannot start another
            // recording while the host handles this one.
            SetButtonsIsReady(false);
            // Reset to zero here so a previous run's progress is not shown before the host reports
            // any.
            progressBar.Value = 0;

            //fire the event
            if (StartRecordingPressedEvent != null)
            {
                StartRecordingPressedEvent(this, new FenreRelSimpleEventArgs());
            }
        }

        /// <summary>
        /// Upload Recording button was pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_Upload_Click(object sender, RoutedEventArgs e)
        {
            //fire the event
            if (UploadRecordingPressedEvent != null)
            {
                // Upload changes no control state; the host is expected to drive status and
                // buttons through the public members.
                UploadRecordingPressedEvent(this, new FenreRelSimpleEventArgs());
            }
        }

        /// <summary>
        /// Stop button was pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_Stop_Click(object sender, RoutedEventArgs e)
        {
            //fire the event
            if (StopPressedEvent != null)
            {
                // Stop is never disabled by SetButtonsIsReady, so it can be pressed in any state,
                // and it changes no control state itself.
                StopPressedEvent(this, new FenreRelSimpleEventArgs());
            }
        }

        /// <summary>
        /// Force Trigger button was pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_ForceTrigger_Click(object sender, RoutedEventArgs e)
        {
            //fire the event
            if (ForceTriggerPressedEvent != null)
            {
                ForceTriggerPressedEvent(this, new FenreRelSimpleEventArgs());
            }
        }

        /// <summary>
        /// Start Recording and Show Graph button was pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_StartRecordingAndShowGraph_Click(object sender, RoutedEventArgs e)
        {
            //update the control
            SetStatusVisibility(Visibility.Visible);
            // Same ordering as the plain start: lock the buttons and clear progress before
            // notifying the host.
            SetButtonsIsReady(false);
            progressBar.Value = 0;

            //fire the event
            if (StartRecordingAndShowGraphPressedEvent != null)
            {
                StartRecordingAndShowGraphPressedEvent(this, new FenreRelSimpleEventArgs());
            }
        }

        /// <summary>
        /// get/set if the recording is periodical
        /// </summary>
        public bool IsAutoRecording
        {
            set
            {
                // This is bound to the Continue Recording box, not the Auto Recording box.
                CHECK_ContinueRecording.IsChecked = value;
            }
            get
            {
                // An indeterminate (null) check state reads as false.
                return CHECK_ContinueRecording.IsChecked.GetValueOrDefault();
            }
        }

        /// <summary>
        /// get/set if the axes are frozen
        /// </summary>
        public bool IsFreezeAxes
        {
            set
            {
                CHECK_FreezeAxes.IsChecked = value;
            }
            get
            {
                return CHECK_FreezeAxes.IsChecked.GetValueOrDefault();
            }
        }

        /// <summary>
        /// checking Freeze Axes
        /// <remarks>this is done to save resources, when not freezing all data is compared every time, to find maximum and minimum values</remarks>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CHECK_FreezeAxes_Checked(object sender, RoutedEventArgs e)
        {
            //fire the event
            if (FreezAxesChangedEvent != null)
            {
                // The new state is passed as the text "True" or "False", so handlers have to parse
                // the string to get it.
                FreezAxesChangedEvent(this, new FenreRelSimpleEventArgs("True"));
            }
        }

        /// <summary>
        /// un-checking Freeze Axes
        /// <remarks>this is done to save resources, when not freezing all data is compared every time, to find maximum and minimum values</remarks>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CHECK_FreezeAxes_Unchecked(object sender, RoutedEventArgs e)
        {
            //fire the event
            if (FreezAxesChangedEvent != null)
            {
                FreezAxesChangedEvent(this, new FenreRelSimpleEventArgs("False"));
            }
        }
    }

}
