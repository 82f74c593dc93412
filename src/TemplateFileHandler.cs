/*
 * Fits charts laid out by a template graph file onto newly recorded data sources. Both public
 * entry points run the same steps in order. First they drop chart lines whose titles match no
 * source. They stop with isTemplateFileMatchData false if no line is left or an X axis source is
 * missing. Otherwise they bind each line and X axis to source data by title, then clear zoom
 * rectangles and markers that fall outside the new data. GetTemplateFileData reads the chart list
 * from a file, while CreateChartListAcordingToTemplate takes it from the caller and can also make
 * dashed reference copies coloured from a shared palette.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

using FenreRelServoForUserTools;
using System.IO;

namespace OscilloscopeLibrary
{
    /// <summary>
    /// Thrown by GetTemplateFileData before anything is read, when the template path names no
    /// existing file.
    /// </summary>
    public class DataRecording_TemplateGraphicFileDontExist_Exception : Exception
    {
    }

    public class TemplateFileHandler
    {
        /// <summary>
        /// The strings go through the WPF ColorConverter, which accepts both #AARRGGBB and #RRGGBB,
        /// so the last five entries, written without alpha, convert as opaque colours. GetNextColor
        /// reuses the last entry once the counter passes the end.
        /// </summary>
        public static List<string> m_OptionalColors = new List<string>()  {	"#FFFF0000",	//        ::                    red
                                                                                "#FF00FF00",	//        ::                    green
                                                                                "#FF0000FF",	//        ::                    blue
                                                                                "#FFFFA500",	//        :: Orange             orange
                                                                                "#FF800080",	//        :: Purple
                                                                                "#FFFF1493",	//        :: Deep Pink          pink strong
                                                                                "#FF4169E1",	//        :: Royal Blue         
                                                                                "#FF00CED1",	//        :: Dark Turquoise
                                                                                "#FF006400",	//        :: Dark Green
                                                                                "#FFDAA520",	//        :: Gold               gold
                                                                                "#FFDB7093",	//        :: Pale Violet Red    violet red
                                                                                "#FFDA70D6",	//        :: Orchid             
                                                                                "#DC143C",	    //        :: Crimson            
                                                                                "#DB7093",	//        :: Pale Violet Red    
                                                                                "#6A5ACD",	//        :: Slate Blue         
                                                                                "#1E90FF",	//        :: Dodger Blue        
                                                                                "#00C957"};   //        :: Emerald Green

        /// <summary>
        /// Palette index of the next colour. It is reset at each CreateChartListAcordingToTemplate
        /// call, and two entries are used per matched line when template lines are shown.
        /// </summary>
        private int m_ChartLineCounter = 0;

        /// <summary>
        /// When the match flag comes back false the method has returned early. By then, lines with
        /// no matching source have already been removed from newChartDataList, but
        /// recordedDataSourceList is left as given.
        /// </summary>
        public void CreateChartListAcordingToTemplate(bool isShowTemplateLine, ref List<ChartDataSource> recordedDataSourceList, ref List<ChartData> newChartDataList, out bool isTemplateFileMatchData)
        {
            isTemplateFileMatchData = true;

            m_ChartLineCounter = 0;
            // Unmatched lines are removed first, so the emptiness and binding steps below only see
            // lines that have a candidate source.
            HandleMisingDataSources(recordedDataSourceList, ref newChartDataList);

            // && binds tighter than ||, so this stops when there are no charts, or when there is a
            // single chart with no lines. Several charts that are all empty go on to the next
            // check.
            if (newChartDataList.Count == 0 || newChartDataList.Count == 1 && newChartDataList[0].ChartLines.Count == 0)
            {
                isTemplateFileMatchData = false;
                return;
            }

            if (IsAllXAxisDataSourceExist(recordedDataSourceList, ref newChartDataList) == false)
            {
                isTemplateFileMatchData = false;
                return;
            }

            // Each chart matches its lines against its own copy of the recorded list, and the
            // caller's list then holds what the charts' lists hold.
            List<ChartDataSource> chartsDataSourceList = new List<ChartDataSource>();
            foreach (ChartData chartData in newChartDataList)
            {
                // SetChartDataSources clears and refills the list it gets whenever it makes
                // template copies. Each chart is therefore given a fresh copy of the full recorded
                // list, so later charts still see every source.
                List<ChartDataSource> chartDataSourceList = new List<ChartDataSource>(recordedDataSourceList);
                SetChartDataSources(isShowTemplateLine, chartDataSourceList, chartData);
                // Except adds only sources not already gathered, so a source shared by several
                // charts, such as a common X axis, appears once.
                chartsDataSourceList.AddRange(chartDataSourceList.Except(chartsDataSourceList).ToList());
            }
            recordedDataSourceList.Clear();
            recordedDataSourceList.AddRange(chartsDataSourceList);

            // Both checks read ChartXAxis.Data, so they must follow the binding loop that fills
            // it.
            CheckIfZoomMatchDataSources(ref newChartDataList);
            CheckIfMarkersMatchDataSources(ref newChartDataList);
        }

        /// <summary>
        /// Differs from CreateChartListAcordingToTemplate in three ways. The chart list, chart
        /// order and about data are read from the file. Only a single empty chart counts as a
        /// mismatch. Lines are bound in place with no reference copies, which leaves dataSourceList
        /// unchanged.
        /// </summary>
        public void GetTemplateFileData(string filePath, FenreRelUploadedDataHeader uploadedDataHeader, List<ChartDataSource> dataSourceList, ref List<ChartData> chartDataList, ref ChartListPropertiesHandler.ChartsOrder chartsOrder, ref GraphAboutData graphAboutData, out bool isTemplateFileMatchData)
        {
            isTemplateFileMatchData = true;

            List<ChartDataSource> headerDataSource = new List<ChartDataSource>();  
            // The missing-file exception is raised before the graph file handler is created.
            if (File.Exists(filePath) == false)
            {
                throw new DataRecording_TemplateGraphicFileDontExist_Exception();
            }

            GraphFileHandler graphFile = new GraphFileHandler();
            graphFile.ReadFile(filePath, ref uploadedDataHeader, ref chartDataList, ref headerDataSource, ref chartsOrder, ref graphAboutData);

            HandleMisingDataSources(dataSourceList, ref chartDataList);

            if (chartDataList.Count == 1 && chartDataList[0].ChartLines.Count == 0)
            {
                isTemplateFileMatchData = false;
                return;
            }

            if (IsAllXAxisDataSourceExist(dataSourceList, ref chartDataList) == false)
            {
                isTemplateFileMatchData = false;
                return;
            }

            foreach (ChartData chartData in chartDataList)
            {
                SetChartDataSources(false, dataSourceList, chartData);
            }

            CheckIfZoomMatchDataSources(ref chartDataList);
            CheckIfMarkersMatchDataSources(ref chartDataList);
        }

        /// <summary>
        /// A line title containing a dash must equal the source title exactly. One without a dash
        /// is compared with the source title up to its first dash. So X matches X-A and X-B, X-A
        /// matches only X-A, and a source title with no dash must match exactly.
        /// </summary>
        private bool IsSameTitle(string chartLineTitle, string dataSourceTitle)
        {
            bool isSameTitle;
            int tagIndex;

            if (chartLineTitle.IndexOf("-") >= 0)
            {
                isSameTitle = (chartLineTitle == dataSourceTitle);
            }
            else
            {
                tagIndex = dataSourceTitle.IndexOf("-");
                if (tagIndex >= 0)
                {
                    isSameTitle = (dataSourceTitle.Substring(0, tagIndex) == chartLineTitle);
                }
                else
                {
                    isSameTitle = (chartLineTitle == dataSourceTitle);
                }
            }
            return isSameTitle;
        }

        /// <summary>
        /// Every template line is compared with every source. The X axis data is taken from the
        /// source whose title equals the axis title exactly.
        /// </summary>
        private void SetChartDataSources(bool isShowTemplateLine, List<ChartDataSource> dataSourceList, ChartData chartData)
        {
            if (chartData.ChartLines == null || chartData.ChartLines.Count == 0)
            {
                return;
            }
            List<ChartDataSource> copyChartsdataSourcesList = new List<ChartDataSource>();
            foreach (ChartDataSource chartLine in chartData.ChartLines)
            {
                foreach (ChartDataSource recordedDataSource in dataSourceList)
                {
                    if (IsSameTitle(chartLine.Title, recordedDataSource.Title))
                    {
                        // Without template lines, the line takes the source's data and full title.
                        // For a line X with sources X-A then X-B, the title becomes X-A at the
                        // first match, so X-B no longer matches and the first match wins.
                        if (isShowTemplateLine == false)
                        {
                            chartLine.Data = recordedDataSource.Data;
                            chartLine.Title = recordedDataSource.Title;
                        }
                        else
                        {
                            // With template lines, each match yields two new lines. One carries
                            // the recorded data in a new colour; the other is dashed, titled Ref_
                            // plus the template title, and its data is not replaced. A dashless
                            // line matching both X-A and X-B therefore yields four lines.
                            ChartDataSource chartDataSource = new ChartDataSource(chartLine);
                            chartDataSource.Data = recordedDataSource.Data;
                            chartDataSource.Color = GetNextColor();
                            copyChartsdataSourcesList.Add(chartDataSource);

                            ChartDataSource refChartDataSource = new ChartDataSource(chartLine);
                            refChartDataSource.Title = "Ref_" + refChartDataSource.Title;
                            refChartDataSource.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                            refChartDataSource.Color = GetNextColor();
                            copyChartsdataSourcesList.Add(refChartDataSource);
                        }
                    }
                    // This check sits inside the line loop, so the axis is bound again for every
                    // line; each time it gets the same source.
                    if (recordedDataSource.Title == chartData.ChartXAxis.Title)
                    {
                        chartData.ChartXAxis.Data = recordedDataSource.Data;
                    }
                }
            }

            // When copies were made, the chart lines and the given source list are both
            // replaced by the X axis plus the new lines.
            if (copyChartsdataSourcesList.Count > 0)
            {
                // The X axis object goes first in the replaced list. In
                // CreateChartListAcordingToTemplate this list is the per-chart copy, not the
                // caller's list.
                chartData.ChartLines.Clear();
                dataSourceList.Clear();
                dataSourceList.Add(chartData.ChartXAxis);
                foreach (ChartDataSource newLine in copyChartsdataSourcesList)
                {
                    chartData.ChartLines.Add(newLine);
                    dataSourceList.Add(newLine);
                }
            }
        }

        /// <summary>
        /// An index beyond the palette is clamped to the last entry: with 17 colours, a counter of
        /// 20 gives index 16. The counter advances on every call, clamped or not.
        /// </summary>
        private System.Windows.Media.Color GetNextColor()
        {
            int indexToAssign = m_ChartLineCounter;
            if (indexToAssign < 0 || indexToAssign >= m_OptionalColors.Count)
            {
                indexToAssign = m_OptionalColors.Count - 1;
            }

            System.Windows.Media.Color assignedColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(m_OptionalColors[indexToAssign]);
            m_ChartLineCounter++;

            return assignedColor;
        }

        /// <summary>
        /// All four values at zero mean no marker, and such charts are left alone. Otherwise, if
        /// either X value lies outside the first to last X axis value, all four are reset to zero.
        /// The first and last points serve as bounds, so this expects ascending, non-empty X data.
        /// </summary>
        private void CheckIfMarkersMatchDataSources(ref List<ChartData> chartDataList)
        {
            foreach (ChartData chartData in chartDataList)
            {
                if (chartData.GraphMarkerData == null)
                {
                    continue;
                }

                if (chartData.GraphMarkerData.MajorX != 0 || chartData.GraphMarkerData.MajorY != 0 || chartData.GraphMarkerData.MinorX != 0 || chartData.GraphMarkerData.MinorY != 0)
                {
                    if (chartData.GraphMarkerData.MajorX < chartData.ChartXAxis.Data[0] || chartData.GraphMarkerData.MajorX > chartData.ChartXAxis.Data[chartData.ChartXAxis.Data.Count - 1] ||
                        chartData.GraphMarkerData.MinorX < chartData.ChartXAxis.Data[0] || chartData.GraphMarkerData.MinorX > chartData.ChartXAxis.Data[chartData.ChartXAxis.Data.Count - 1])
                    {
                        chartData.GraphMarkerData.MajorX = 0;
                        chartData.GraphMarkerData.MajorY = 0;
                        chartData.GraphMarkerData.MinorX = 0;
                        chartData.GraphMarkerData.MinorY = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Both limits start at zero, so the range always includes zero: data between 2 and 5 gives
        /// minY 0 and maxY 5. Null lines and lines without data are skipped.
        /// </summary>
        private void GetChartYMinMax(ChartData chartData, out double minY, out double maxY)
        {
            minY = 0;
            maxY = 0;

            foreach (ChartDataSource chartLine in chartData.ChartLines)
            {
                if (chartLine == null || chartLine.Data == null)
                {
                    continue;
                }
                foreach (double dataPoint in chartLine.Data)
                {
                    if (dataPoint > maxY)
                    {
                        maxY = dataPoint;
                    }
                    if (dataPoint < minY)
                    {
                        minY = dataPoint;
                    }
                }
            }
        }

        /// <summary>
        /// A zoom rectangle is dropped when it reaches beyond the X axis's first or last value, or
        /// when its Bottom is below or its Top is above the Y range. Charts without lines keep
        /// their zoom.
        /// </summary>
        private void CheckIfZoomMatchDataSources(ref List<ChartData> chartDataList)
        {
            foreach (ChartData chartData in chartDataList)
            {
                if (chartData.ChartLines == null || chartData.ChartLines.Count == 0)
                {
                    continue;
                }
                double minY;
                double maxY;
                GetChartYMinMax(chartData, out minY, out maxY);

                if (chartData.ChartZoomRect != null)
                {
                    if (chartData.ChartZoomRect.Left < chartData.ChartXAxis.Data[0] || chartData.ChartZoomRect.Right > chartData.ChartXAxis.Data[chartData.ChartXAxis.Data.Count - 1] ||
                        chartData.ChartZoomRect.Bottom < minY || chartData.ChartZoomRect.Top > maxY)
                    {
                        chartData.ChartZoomRect = null;
                    }
                }
            }
        }

        /// <summary>
        /// Each chart needs a source whose title equals its X axis title exactly, and one miss
        /// returns false. An empty chart list returns true.
        /// </summary>
        private bool IsAllXAxisDataSourceExist(List<ChartDataSource> dataSourceList, ref List<ChartData> chartDataList)
        {
            foreach (ChartData chartData in chartDataList)
            {
                bool isDataSourceFound = false;
                foreach (ChartDataSource dataSource in dataSourceList)
                {
                    if (dataSource.Title == chartData.ChartXAxis.Title)
                    {
                        isDataSourceFound = true;
                        break;
                    }
                }
                if (isDataSourceFound == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// This is a substring test, looser than IsSameTitle: line X is kept if any source title
        /// contains X, such as MaxX-A. Such a line can survive here yet match no source later, and
        /// then gets no recorded data.
        /// </summary>
        private bool IsDataSourceInList(ChartDataSource searchedDataSource, List<ChartDataSource> dataSourceList)
        {
            foreach (ChartDataSource dataSource in dataSourceList)
            {
                if (dataSource.Title.Contains(searchedDataSource.Title))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unmatched lines are collected into a separate list so the caller can remove them without
        /// changing the list it is iterating over.
        /// </summary>
        private List<ChartDataSource> GetListOfNotFoundChartLines(List<ChartDataSource> dataSourceList, List<ChartDataSource> chartLinesList)
        {
            List<ChartDataSource> notExistChartLinesList = new List<ChartDataSource>();

            for (int i=0; i<chartLinesList.Count ; i++)
            {
                ChartDataSource chartLine = chartLinesList[i];

                if (IsDataSourceInList(chartLine, dataSourceList) == false)
                {
                    notExistChartLinesList.Add(chartLine);
                }
            }
            return notExistChartLinesList;
        }

        /// <summary>
        /// Works in place on each chart's line list. Charts with a null or empty line list are
        /// skipped.
        /// </summary>
        private void HandleMisingDataSources(List<ChartDataSource> dataSourceList, ref List<ChartData> chartDataList)
        {
            foreach (ChartData chartData in chartDataList)
            {
                if (chartData.ChartLines == null || chartData.ChartLines.Count == 0)
                {
                    continue;
                }

                foreach (ChartDataSource notExistDataSource in GetListOfNotFoundChartLines(dataSourceList, chartData.ChartLines))
                {
                    chartData.ChartLines.Remove(notExistDataSource); 
                }
            }
        }
    }
}
