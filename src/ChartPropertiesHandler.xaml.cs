/*
 * A WPF user control for editing one chart's settings: its title, X-axis source, the data sources
 * plotted as lines, the marker mode and the rider mode. Assigning PropetiesChartData fills the
 * controls from that chart and from the data source list of the parent named by GraphParent. The
 * add, remove and update handlers move items between the available and plotted lists and change
 * m_ChartData in place. On the back button, UpdateChartData writes the control state into
 * m_ChartData. The PropetiesChartData getter then copies the grid settings in, and
 * BackToChartEvent hands the chart out.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Controls;
using ZedGraph;
using System.Windows;
using FenreRelServoForUserTools;
using FenreRelCommunications;

namespace OscilloscopeLibrary
{
    /// <summary>
    /// Interaction logic for ChartPropertiesHandler.xaml
    /// </summary>
    public partial class ChartPropertiesHandler : UserControl
    {
        #region Public Events

        /// <summary>
        /// Raised only by BTN_BackToChart_Click, after UpdateChartData succeeds, with the edited
        /// chart as the argument.
        /// </summary>
        public event ChartDataEvent BackToChartEvent;

        #endregion Public Events

        #region Private Fields

        // original chart data to be changed in chart properties
        private ChartData m_ChartData;

        #endregion Private Fields

        #region Public Constructors

        public ChartPropertiesHandler()
        {
            this.InitializeComponent();

            // Stays disabled until a plotted line is selected;
            // LBOX_TargetVectorsList_SelectionChanged switches it on and off after that.
            BTN_UpdateVector.IsEnabled = false;

        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Key into LoadedGraphsData.Instance. It must be set before PropetiesChartData is assigned
        /// or RefreshDataSourceList is called, because both look up the parent's data with it.
        /// </summary>
        public string GraphParent { get; set; }

        /// <summary>
        /// The result chart data
        /// </summary>
        public ChartData PropetiesChartData
        {
            get
            {
                // Every read first pulls the grid control's settings into m_ChartData, so the
                // returned chart includes the grid edits.
                CHART_ChartGridDeffinition.SetDataToChart(ref m_ChartData);
                return m_ChartData;
            }
            set
            {
                try
                {
                    // Any exception below is logged and shown in a message box, and the controls
                    // may then be only partly filled.
                    m_ChartData = value;
                    this.TBOX_ChartTitle.Text = m_ChartData.ChartTitle;

                    // Clearing all three lists first keeps a second assignment from duplicating
                    // items.
                    CBOX_XAxisVector.Items.Clear();
                    LBOX_OriginalVectorsList.Items.Clear();
                    LBOX_TargetVectorsList.Items.Clear();

                    // When the parent has no data sources the setter stops here, so markers,
                    // riders, grid, X axis and lines are not loaded into the controls.
                    if (LoadedGraphsData.Instance[GraphParent].DataSourceList == null)
                        return;

                    LBOX_OriginalVectorsList.Items.Clear();
                    // Each source gets its own wrapper in the X-axis combo box and in the
                    // available list, because one WPF item can sit in only one list.
                    foreach (ChartDataSource item in LoadedGraphsData.Instance[GraphParent].DataSourceList)
                    {
                        ComboBoxItem cbi = new ComboBoxItem();
                        cbi.Content = item;
                        CBOX_XAxisVector.Items.Add(cbi);

                        ListBoxItem lbi = new ListBoxItem();
                        lbi.Content = item;
                        LBOX_OriginalVectorsList.Items.Add(lbi);
                    }


                    #region markers

                    // A marker type that matches no case leaves the radio buttons as they were.
                    switch (m_ChartData.GraphMarkerData.MarkersType)
                    {
                        case GraphMarkersType.DontShowMarkers:
                            RBTN_DontShowMarkers.IsChecked = true;
                            break;
                        case GraphMarkersType.ShowVerticalMarkers:
                            RBTN_ShowVerticalMarkers.IsChecked = true;
                            break;
                        case GraphMarkersType.ShowHorizontalMarkers:
                            RBTN_ShowHorizontalMarkers.IsChecked = true;
                            break;
                    }

                    #endregion markers

                    #region riders

                    switch (m_ChartData.GraphRidersData.RiderType)
                    {
                        case GraphRidersType.DontShowRiders:
                            RBTN_DontShowRiders.IsChecked = true;
                            break;
                        case GraphRidersType.ShowIndependentRiders:
                            RBTN_ShowIndependentRiders.IsChecked = true;
                            break;
                        case GraphRidersType.ShowConnectedRiders:
                            RBTN_ShowConnectedRiders.IsChecked = true;
                            break;
                    }

                    #endregion riders

                    // Fills the grid control from the incoming chart; the getter reads it back
                    // later.
                    CHART_ChartGridDeffinition.GetDataFromChart(value);

                    // The X axis is matched by title, not by reference. If no title matches, the
                    // combo box selection is left unchanged.
                    if (value.ChartXAxis != null)
                    for (int i = 0; i < CBOX_XAxisVector.Items.Count; i++)
                    {
                        if (((CBOX_XAxisVector.Items[i] as ComboBoxItem).Content as ChartDataSource).Title == value.ChartXAxis.Title)
                        {
                            CBOX_XAxisVector.SelectedIndex = i;
                            break;
                        }
                    }


                    // Each plotted line is shown in its own color and wrapped in a new
                    // ChartDataSource built from it. Any available source with the same title is
                    // removed, so it cannot be added twice. For example, with sources A, B and C
                    // and line B, the available list shows A and C.
                    this.LBOX_TargetVectorsList.Items.Clear();
                    if (m_ChartData.ChartLines!=null)
                    foreach (var item in m_ChartData.ChartLines)
                    {
                        var lbi = new ListBoxItem();
                        lbi.Content = new ChartDataSource(item);
                        lbi.Foreground = new SolidColorBrush(item.Color);
                        this.LBOX_TargetVectorsList.Items.Add(lbi);
                        //update original vectors
                        for (int i = 0; i < this.LBOX_OriginalVectorsList.Items.Count; i++)
                        {
                            if (((this.LBOX_OriginalVectorsList.Items[i] as ListBoxItem)
                                .Content as ChartDataSource).Title == item.Title)
                            {
                                this.LBOX_OriginalVectorsList.Items.RemoveAt(i);                                
                                break;
                            }
                        }
                    }

                    //update loadedgraphdata
                    for (int i = 0; i < LoadedGraphsData.Instance[GraphParent].ChartDataList.Count; i++)
                    {
                        if (LoadedGraphsData.Instance[GraphParent].ChartDataList[i].ChartTitle == m_ChartData.ChartTitle)
                        {
                            LoadedGraphsData.Instance[GraphParent].ChartDataList.RemoveAt(i);
                            LoadedGraphsData.Instance[GraphParent].ChartDataList.Add(m_ChartData);
                            break;
                        }
                    }
                }
                catch (Exception e1)
                {
                    // The message box title is the Chinese word for notice.
                    ErrLog.WriteError(e1.Message);
                    System.Windows.Forms.MessageBox.Show(e1.Message + "_-\r\n", "提示");
                }
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Rebuilds the available list from the parent's data sources and appends each source to
        /// the X-axis combo box.
        /// </summary>
        public void RefreshDataSourceList()
        {
            LBOX_OriginalVectorsList.Items.Clear();
            foreach (ChartDataSource item in LoadedGraphsData.Instance[GraphParent].DataSourceList)
            {
                ComboBoxItem cbi = new ComboBoxItem();
                cbi.Content = item;
                CBOX_XAxisVector.Items.Add(cbi);

                ListBoxItem lbi = new ListBoxItem();
                lbi.Content = item;
                LBOX_OriginalVectorsList.Items.Add(lbi);
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void BTN_AddVector_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected in the available list, nothing moves.
            if (this.LBOX_OriginalVectorsList.SelectedIndex < 0)
                return;
            var selected = (this.LBOX_OriginalVectorsList.Items[this.LBOX_OriginalVectorsList.SelectedIndex] as ListBoxItem);
            this.LBOX_OriginalVectorsList.Items.RemoveAt(this.LBOX_OriginalVectorsList.SelectedIndex);
            // The moved item gets a new ChartDataSource built from the selected one. Setting its
            // color to black therefore leaves the source object held by the X-axis combo box
            // untouched.
            selected.Content = new ChartDataSource(selected.Content as ChartDataSource);

            selected.Foreground = Brushes.Black;
            (selected.Content as ChartDataSource).Color = System.Windows.Media.Colors.Black;

            this.LBOX_TargetVectorsList.Items.Add(selected);

            if (m_ChartData.ChartLines == null)
                m_ChartData.ChartLines = new List<ChartDataSource>();

            // Kept in step with the target list, so ChartLines index i matches target list index
            // i; BTN_RemoveVector_Click depends on this.
            m_ChartData.ChartLines.Add((ChartDataSource)selected.Content);
        }

        private void BTN_RemoveVector_Click(object sender, RoutedEventArgs e)
        {
            if (this.LBOX_TargetVectorsList.SelectedIndex < 0)
                return;

            // The same index is used to remove from both the list and ChartLines, which relies on
            // the two staying in the same order.
            int indx = this.LBOX_TargetVectorsList.SelectedIndex;

            var selected = (this.LBOX_TargetVectorsList.Items[this.LBOX_TargetVectorsList.SelectedIndex] as ListBoxItem);
            this.LBOX_TargetVectorsList.Items.RemoveAt(indx);
            m_ChartData.ChartLines.RemoveAt(indx);

            // The removed line goes back to the end of the available list, reset to black.
            selected.Foreground = Brushes.Black;
            (selected.Content as ChartDataSource).Color = System.Windows.Media.Colors.Black;
            this.LBOX_OriginalVectorsList.Items.Add(selected);
        }

        private void LBOX_TargetVectorsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The update button is enabled only while a plotted line is selected.
            if (this.LBOX_TargetVectorsList.SelectedIndex < 0)
            {
                this.BTN_UpdateVector.IsEnabled = false;
                return;
            }
            this.BTN_UpdateVector.IsEnabled = true;

        }

        private void BTN_UpdateVector_Click(object sender, RoutedEventArgs e)
        {
            if (this.LBOX_TargetVectorsList.SelectedIndex < 0)
                return;

            // The same ChartDataSource is wrapped in a new ListBoxItem so its foreground is
            // redrawn from cds.Color. The saved index is then put back as the selection after the
            // replacement.
            int selectedIndex = this.LBOX_TargetVectorsList.SelectedIndex;
            var selected = (this.LBOX_TargetVectorsList.Items[this.LBOX_TargetVectorsList.SelectedIndex] as ListBoxItem);
            var cds = (selected.Content as ChartDataSource);
            ListBoxItem li = new ListBoxItem();
            li.Content = cds;
            li.Foreground = new SolidColorBrush(cds.Color);

            this.LBOX_TargetVectorsList.Items[this.LBOX_TargetVectorsList.SelectedIndex] = li;
            this.LBOX_TargetVectorsList.SelectedIndex = selectedIndex;
        }

        private void CBOX_XAxisVector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the combo box also raises this handler, and the count check skips the empty
            // case.
            if (CBOX_XAxisVector.Items.Count == 0)
                return;

            // The chosen source becomes the chart's X axis at once, before UpdateChartData runs.
            var selected = (this.CBOX_XAxisVector.Items[this.CBOX_XAxisVector.SelectedIndex] as ComboBoxItem);
            m_ChartData.ChartXAxis = (selected.Content as ChartDataSource);
        }

        /// <summary>
        /// Returns the combo box index whose source title equals the chart's current X-axis title,
        /// or -1 when none matches.
        /// </summary>
        private int IndexOfXAxisItem(ChartDataSource xAxisDataSource)
        {
            for (int i = 0; i < CBOX_XAxisVector.Items.Count; i++)
            {
                if (((this.CBOX_XAxisVector.Items[i] as ComboBoxItem).Content as ChartDataSource).Title == m_ChartData.ChartXAxis.Title)
                {
                    return i;
                }
            }
            return -1;
        }

        private bool IsChartTitleValid()
        {
            // A title is rejected only if another chart of the parent already has it, so keeping
            // the chart's own title passes. For example, with charts A and B while editing A,
            // typing B fails and A passes.
            foreach (ChartData cd in LoadedGraphsData.Instance[GraphParent].ChartDataList)
            {
                if (cd.ChartTitle == this.TBOX_ChartTitle.Text && cd.ChartTitle != m_ChartData.ChartTitle)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// False when the title is taken and nothing was saved.
        /// </summary>
        private bool UpdateChartData()
        {
            // With no chart loaded there is nothing to save, and this counts as success.
            if (m_ChartData == null)
                return true;

            #region check title

            // On a duplicate title nothing is saved, and BTN_BackToChart_Click keeps the dialog
            // open for another title.
            if (!IsChartTitleValid())
            {
                // Parameter.comboboxStyle selects the message language: false shows the Chinese
                // text, true shows the English one.
                if (!Parameter.comboboxStyle)
                    System.Windows.Forms.MessageBox.Show("该文件名已经存在，请重新输入文件名");
                else
                    System.Windows.Forms.MessageBox.Show("The file name already exists. Please re-enter the file name");
                return false;
            }
            m_ChartData.ChartTitle = this.TBOX_ChartTitle.Text;

            #endregion check title

            #region X AChartData

            // Without a combo box selection, the X axis that was set earlier stays.
            if (CBOX_XAxisVector.SelectedIndex >= 0)
            {
                var selected = (this.CBOX_XAxisVector.Items[this.CBOX_XAxisVector.SelectedIndex] as ComboBoxItem);
                m_ChartData.ChartXAxis = (selected.Content as ChartDataSource);
            }

            #endregion X AChartData

            #region Target list

            // Returning here when no lines are plotted also skips writing the marker and rider
            // choices.
            if (LBOX_TargetVectorsList.Items.Count == 0)
                return true;

            if (m_ChartData.ChartLines == null)
                m_ChartData.ChartLines = new List<ChartDataSource>();

            // ChartLines is rebuilt in target list order from the ChartDataSource objects the list
            // items hold.
            m_ChartData.ChartLines.Clear();

            foreach (var item in LBOX_TargetVectorsList.Items)
            {
                ChartDataSource cds = (ChartDataSource)(item as ListBoxItem).Content;
                m_ChartData.ChartLines.Add(cds);
            }

            #endregion Target list

            #region markers

            // If no marker button is checked, the previous marker type stays; the rider group
            // below works the same way.
            if (RBTN_DontShowMarkers.IsChecked.GetValueOrDefault())
                m_ChartData.GraphMarkerData.MarkersType = GraphMarkersType.DontShowMarkers;
            else if (RBTN_ShowVerticalMarkers.IsChecked.GetValueOrDefault())
                m_ChartData.GraphMarkerData.MarkersType = GraphMarkersType.ShowVerticalMarkers;
            else if (RBTN_ShowHorizontalMarkers.IsChecked.GetValueOrDefault())
                m_ChartData.GraphMarkerData.MarkersType = GraphMarkersType.ShowHorizontalMarkers;

            #endregion markers

            #region Riders

            if (RBTN_DontShowRiders.IsChecked.GetValueOrDefault())
                m_ChartData.GraphRidersData.RiderType = GraphRidersType.DontShowRiders;
            else if (RBTN_ShowIndependentRiders.IsChecked.GetValueOrDefault())
                m_ChartData.GraphRidersData.RiderType = GraphRidersType.ShowIndependentRiders;
            else if (RBTN_ShowConnectedRiders.IsChecked.GetValueOrDefault())
                m_ChartData.GraphRidersData.RiderType = GraphRidersType.ShowConnectedRiders;

            #endregion Riders
            return true;
        }

        /// <summary>
        /// Applies the edits, then hands the chart back. An exception or a duplicate title stops
        /// the return to the chart.
        /// </summary>
        private void BTN_BackToChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!this.UpdateChartData())
                    return;
            }
            catch (Exception e1)
            {
                ErrLog.WriteError(e1.Message);
                System.Windows.Forms.MessageBox.Show(e1.Message, "提示");
                return;
            }

            // The argument is read through PropetiesChartData, so the grid settings are copied
            // into the chart at this point.
            if (this.BackToChartEvent != null)
                this.BackToChartEvent(this, new ChartData_EventArgs(this.PropetiesChartData));
        }
        #endregion Private Methods
    }
}
