/*
 * Saves and loads graph files as XML: a Graph root holds a Header block, DataSource entries
 * carrying sample lists, Chart entries whose X axis and lines point at data sources by title, a
 * ChartOrder value and a set of descriptive text fields. Writers pass one XmlTextWriter through
 * helper methods in a fixed element order. ReadFile rebuilds the objects and then re-links title
 * references back to objects. For Bode files, InitiatAfrFile writes a skeleton with a Gain and a
 * Phase chart, and must run first. Each AddLine call then reloads that file, appends Line and
 * DataSource nodes and saves it again. A CSV export converted to .xls closes the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using FenreRelServoForUserTools;
using System.Windows;
using System.Windows.Media;
using System.IO;
using System.Drawing.Drawing2D;
using System.Threading;
using ZedGraph;
using FenreRelCommunications;

namespace OscilloscopeLibrary
{
    /// <summary>
    /// The only field is the colour list, and no method changes it, so one instance can serve any
    /// number of files; every method receives the path, writer or document it works on.
    /// </summary>
    public class GraphFileHandler
    {
        /// <summary>
        /// Eight ARGB hex strings indexed by the zero-based line counter in AddLineToChartLines, so
        /// the counter-based AddLine accepts counters 0 to 7 only; e.g. counter 2 picks
        /// "#FF0000FF", and the gain and phase lines of that measurement both get it.
        /// </summary>
        List<string> m_OptionalColors = new List<string> { "#FFFF0000", "#FF008000", "#FF0000FF", "#FF800080", "#FFFFA500", "#FF00FFFF", "#FFFF00FF", "#FF000000" };



        /// <summary>
        /// Create the Bode file structure
        /// </summary>
        /// <param name="filePath">The full path that the user whant's us to save the file in</param>
        public void InitiatAfrFile(string filePath)
        {
            // Any exception raised while building the skeleton is logged and shown in a message
            // box rather than rethrown, so the caller gets no exception when the file could not be
            // written.
            try
            {
                // A header with its default values is written so that the Header block and all of
                // its elements exist from the start.
                FenreRelUploadedDataHeader uploadedDataHeader = new FenreRelUploadedDataHeader();
                // Stored as the enum member name inside ChartOrder; ReadFile turns it back with
                // Enum.Parse.
                ChartListPropertiesHandler.ChartsOrder chartsOrder = ChartListPropertiesHandler.ChartsOrder.Horizontal;
                // Default about data fills the GraphComment, RecordingTime and related elements
                // written at the end of the root.
                GraphAboutData graphAboutData = new GraphAboutData();


                // create an XmlTextWriter object with a new encoding scheme (null) to create our XML file inside
                XmlTextWriter textWriter = new XmlTextWriter(filePath, null);

                textWriter.WriteStartDocument();     // mandatory first line. (start a new XML document)
                textWriter.WriteWhitespace("\r\n");  // add a mandatory Carriage Return+Line Feed for clear presentation of the whole XML file.
                textWriter.WriteStartElement("Graph");   // create the root element.         
                textWriter.WriteWhitespace("\r\n");

                // Write the head of the graph file
                WriteUploadedDataHeader(uploadedDataHeader, ref textWriter);

                // Gain is added before Phase, so Gain becomes the first Chart element and Phase
                // the second; AddLine depends on this order when it uses chartsList[0] for gain
                // and chartsList[1] for phase.
                List<ChartData> chartDataList = new List<ChartData>();
                
                // gain chart
                chartDataList.Add(InitChart("Gain", 1));

                // phase chart
                chartDataList.Add(InitChart("Phase", 2));

                // Only charts are written here, with no DataSource elements; AddLine appends those
                // later at the end of the root element.
                WriteChartData(ref textWriter, chartDataList);

                // ChartOrder follows the charts, the same place WriteFile puts it.
                textWriter.WriteWhitespace("\t");
                textWriter.WriteStartElement("ChartOrder");
                textWriter.WriteString(chartsOrder.ToString());
                textWriter.WriteEndElement(); 
                textWriter.WriteWhitespace("\r\n");

                // ReadFile's about-data lookup queries each element by its path under Graph, so
                // their position after ChartOrder is not required for reading.
                WriteGraphAboutData(textWriter, graphAboutData);

                // Closes the Graph root element opened above.
                textWriter.WriteEndElement();

                textWriter.WriteEndDocument();

                // Closing flushes the XML and releases the file, which AddLine needs before it can
                // read the file and save over it.
                textWriter.Close();
            }
            catch (Exception exc) {

                // The exception text goes to the error log before the user sees anything.
                ErrLog.WriteError(exc.Message);

                // This flag picks the language of the message: false shows the Chinese text and
                // caption, true shows the English ones.
                if (FenreRelCommunications.Parameter.comboboxStyle == false) {
                    System.Windows.Forms.MessageBox.Show("写入文件发生错误" + "\r\n" + exc.Message + "\r\n", "提示");                
                }
                else {
                    System.Windows.Forms.MessageBox.Show("Error writing file" + "\r\n" + exc.Message + "\r\n", "Tips");
                }
            }
        }

        /// <summary>
        /// Builds a chart with properties disabled, visible grey grid lines (RGB 111,111,111) and a
        /// logarithmic X axis. The X axis is a title-only placeholder that ReadSingleChartData
        /// swaps for the data source of the same title once one exists.
        /// </summary>
        ChartData InitChart(string chartName, int index)
        {
            ChartData chartData = new ChartData();
            chartData.ChartTitle = chartName;
            chartData.ChartIndex = index;
            chartData.IsPropertiesEnabled = false;
            chartData.GridLines_IsVisible = true;
            chartData.GridLinesColor = System.Windows.Media.Color.FromRgb(111, 111, 111);
            chartData.IsXLogarithmic = true;

            // allways first X axe set to be the FRF
            chartData.ChartXAxis = new ChartDataSource();
            // "Frequency_1" is exactly the name AddDataSource gives the frequency source when
            // lineCounter is 0 ("Frequency_" + (0 + 1)). Both skeleton charts therefore resolve to
            // the first measurement's frequency list after the first AddLine.
            chartData.ChartXAxis.Title = "Frequency_1";

            return chartData;
        }
        /// <summary>
        /// used to add in real time one line to an existed Bode plot
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="gain"></param>
        /// <param name="phase"></param>
        /// <param name="frequency"></param>
        /// <param name="lineCounter">zero based index of the added line</param>
        public void AddLine(string filePath, List<double> gain, List<double> phase, List<double> frequency, int lineCounter)
        {
            // open the file to write in
            XmlDocument xmlDocument = new XmlDocument();
            // The whole file is read into a string and the reader is closed before parsing, so the
            // file handle is released before Save writes back to the same path.
            StreamReader sr = new StreamReader(filePath);
            string fileData = sr.ReadToEnd();
            sr.Close();
            xmlDocument.LoadXml(fileData);

            // pulling out the gain chart and add the gain line to it
            XmlNodeList chartsList = xmlDocument.SelectNodes("Graph/Chart");
            // The test covers the whole document. On the first call after InitiatAfrFile no chart
            // has ChartLines, so one empty ChartLines is appended to each of the first two charts;
            // later calls find them and skip this. The file must hold at least two Chart elements,
            // otherwise chartsList[1] is null and AppendChild fails.
            if (xmlDocument.SelectNodes("Graph/Chart/ChartLines").Count == 0)
            {
                XmlNode chartLinesXmlNode = xmlDocument.CreateElement("ChartLines");
                chartsList[0].AppendChild(chartLinesXmlNode);

                chartLinesXmlNode = xmlDocument.CreateElement("ChartLines");
                chartsList[1].AppendChild(chartLinesXmlNode);
            }
            // Index 0 is the Gain chart because InitiatAfrFile writes Gain first.
            XmlNode chartXmlNode = chartsList[0];
            // The line is named "Gain_" plus lineCounter + 1; lineCounter 0 gives "Gain_1", the
            // same title AddDataSource gives the gain values below, which lets the reader join
            // them.
            AddLineToChartLines(xmlDocument, chartXmlNode, "Gain", lineCounter);
            
            // pulling out the phase chart and add the phase line to it
            chartXmlNode = chartsList[1];
            // The phase line uses the same counter and therefore the same colour entry as the gain
            // line of this measurement.
            AddLineToChartLines(xmlDocument, chartXmlNode, "Phase", lineCounter);

            // add the Frequency gain and Phase nodes
            AddDataSource(xmlDocument, "Gain", gain, lineCounter);
            AddDataSource(xmlDocument, "Phase", phase, lineCounter);
            // The three lists are written independently; nothing here checks that gain, phase and
            // frequency have the same number of points.
            AddDataSource(xmlDocument, "Frequency", frequency, lineCounter);

            // Save rewrites the whole file from the in-memory document; the new DataSource nodes
            // sit after ChartOrder and the about elements, which the path-based reader accepts.
            xmlDocument.Save(filePath);
        }

        /// <summary>
        /// Builds a DataSource node in the same shape WriteDataSource writes, but without a
        /// LineStyle element, so on reading the source's LineStyle is left as the object was
        /// constructed.
        /// </summary>
        private void AddDataSource(XmlDocument xmlDocument, string name, List<double> dataList, int lineCounter)
        {
            // pulling out the data
            XmlNodeList graphNodes = xmlDocument.SelectNodes("Graph");

            XmlNode dataSourceXmlNode = xmlDocument.CreateElement("DataSource");

            XmlNode nameXmlNode = xmlDocument.CreateElement("Name");
            // Numbering is one-based: lineCounter 0 produces "Gain_1", "Phase_1" or "Frequency_1".
            nameXmlNode.InnerText = name + "_" + (lineCounter + 1);
            dataSourceXmlNode.AppendChild(nameXmlNode);
            
            XmlNode colorXmlNode = xmlDocument.CreateElement("Color");
            // Alpha 00 makes every source written here fully transparent; the colour that the
            // chart actually gets is the LineColor stored on the chart's Line entry.
            colorXmlNode.InnerText = "#00000000";
            dataSourceXmlNode.AppendChild(colorXmlNode);

            XmlNode axisXmlNode = xmlDocument.CreateElement("XAxisDataSource");
            // Uses the same one-based number, so all three sources of one measurement share the
            // frequency source of that measurement.
            axisXmlNode.InnerText = "Frequency_" + (lineCounter + 1);
            dataSourceXmlNode.AppendChild(axisXmlNode);

            XmlNode listNode = xmlDocument.CreateElement("DataList");
            // Elements are named Data1, Data2 and so on; ReadDataSources ignores these names and
            // takes the children in document order.
            for (int i = 0; i < dataList.Count; i++)
            {
                double value = dataList[i];
                XmlNode dataNode = xmlDocument.CreateElement("Data" + (i + 1));
                // ToString uses the current culture, and ReadDataSources parses with
                // double.TryParse in the current culture as well, so both ends must run under
                // matching number formats.
                dataNode.InnerText = value.ToString();
                listNode.AppendChild(dataNode);
            }
            dataSourceXmlNode.AppendChild(listNode);

            // The node becomes the last child of the root element.
            graphNodes[0].AppendChild(dataSourceXmlNode);
        }

        /// <summary>
        /// Appends a Line entry to the first ChartLines child of chartNode, which must already
        /// exist (AddLine creates it on first use). The name is one-based and the colour comes from
        /// the list, e.g. counter 1 gives "Gain_2" with "#FF008000".
        /// </summary>
        private void AddLineToChartLines(XmlDocument xmlDocument, XmlNode chartNode, string lineName, int lineCounter)
        {
            XmlNodeList linesList = chartNode.SelectNodes("ChartLines");
            XmlNode lineXmlNode = xmlDocument.CreateElement("Line");

            XmlNode nameXmlNode = xmlDocument.CreateElement("LineName");
            nameXmlNode.InnerText = lineName + "_" + (lineCounter + 1);
            lineXmlNode.AppendChild(nameXmlNode);

            XmlNode colorXmlNode = xmlDocument.CreateElement("LineColor");
            // lineCounter indexes the eight-entry colour list directly, so it must lie between 0
            // and 7.
            colorXmlNode.InnerText = m_OptionalColors[lineCounter];
            lineXmlNode.AppendChild(colorXmlNode);

            // Only the first ChartLines child of the chart receives the line.
            linesList[0].AppendChild(lineXmlNode);
        }


        /// <summary>
        ///     Read the Data Sources
        ///     The collector object are created but no link to the charts is done
        /// </summary>
        /// <param name="xmlNodeList"></param>
        private void ReadDataSources(XmlNodeList xmlNodeList, ref List<ChartDataSource> chartDataSourceList)
        {
            // The caller's list is replaced by a new one, so it comes back empty when the file has
            // no DataSource nodes.
            chartDataSourceList = new List<ChartDataSource>();

            foreach (XmlNode dataSourceNode in xmlNodeList)
            {
                // A DataSource element with no children adds nothing.
                if (dataSourceNode.HasChildNodes)
                {
                    ChartDataSource dataSource = null;

                    // Children are handled in document order; Name must come first, because it
                    // creates the object that the Color, LineStyle and XAxisDataSource branches
                    // write to.
                    foreach (XmlElement dataSourceElement in dataSourceNode.ChildNodes)
                    {
                        if (dataSourceElement.Name == "Name")
                        {
                            // A second Name inside one DataSource starts a new object; the earlier
                            // object stays in the list only if its DataList had already been read.
                            dataSource = new ChartDataSource();
                            dataSource.Title = dataSourceElement.InnerText;
                        }
                        else if (dataSourceElement.Name == "Color")
                        {
                            // Expects the "#AARRGGBB" text that Color.ToString writes in
                            // WriteDataSource.
                            dataSource.Color = (Color)ColorConverter.ConvertFromString(dataSourceElement.InnerText);
                        }
                        else if (dataSourceElement.Name == "LineStyle")
                        {
                            // The text is parsed as a DashStyle member name; when parsing fails,
                            // TryParse stores the enum's default value.
                            Enum.TryParse<System.Drawing.Drawing2D.DashStyle>(dataSourceElement.InnerText, out dataSource.LineStyle);
                        }
                        else if (dataSourceElement.Name == "XAxisDataSource")
                        {
                            // A title-only placeholder; ReadFile replaces it with the real source
                            // of that title after all sources are read.
                            dataSource.XAxisDataSource = new ChartDataSource();
                            dataSource.XAxisDataSource.Title = dataSourceElement.InnerText;
                        }

                        // The source joins the list only at its DataList, so a DataSource element
                        // without one is never returned.
                        if (dataSourceElement.Name == "DataList")
                        {
                            // An empty DataList ends the walk of this DataSource's children, so
                            // the source is dropped.
                            if (dataSourceElement.HasChildNodes == false)
                            {
                                break;
                            }

                            dataSource.Data = new List<double>();
                            foreach (XmlElement data in dataSourceElement.ChildNodes)
                            {
                                double value;
                                // Text that fails to parse is stored as 0 in its slot, so the
                                // sample positions stay aligned with the other sources.
                                double.TryParse(data.InnerText, out value);
                                dataSource.Data.Add(value);
                            }

                            // The source is listed as soon as its DataList is read; children after
                            // DataList still change the same listed object.
                            chartDataSourceList.Add(dataSource);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the Line children of a ChartLines element into line objects, resolving each
        /// LineName against the data sources by title so the line gets that source's data.
        /// </summary>
        private List<ChartDataSource> ReadChartLinesData(XmlElement linesXmlElement, List<ChartDataSource> chartDataSourceList)
        {
            List<ChartDataSource> linesList = new List<ChartDataSource>();

            // Children that are not Line elements are skipped.
            foreach (XmlElement lineElement in linesXmlElement.ChildNodes)
            {
                if (lineElement.Name == "Line")
                {
                    // Reset for each Line, so a LineColor never attaches to the previous Line's
                    // object.
                    ChartDataSource chartLine = null;
                    foreach (XmlElement chartLineElement in lineElement.ChildNodes)
                    {
                        if (chartLineElement.Name == "LineName")
                        {
                            // The first source with an equal title wins; e.g. LineName "Gain_1"
                            // finds the Gain_1 source that AddLine wrote.
                            foreach (ChartDataSource chartDataSource in chartDataSourceList)
                            {
                                if (chartDataSource.Title == chartLineElement.InnerText)
                                {
                                    // A new object is built from the matched source instead of
                                    // reusing the list entry itself.
                                    chartLine = new ChartDataSource(chartDataSource);
                                    break;
                                }
                            }
                            // With no matching title, the line keeps only its name and has no data
                            // behind it.
                            if (chartLine == null)
                            {
                                chartLine = new ChartDataSource();
                                chartLine.Title = chartLineElement.InnerText;
                            }
                        }
                        else if (chartLineElement.Name == "LineColor")
                        {
                            // A line is added to the result only when its LineColor follows its
                            // LineName; a Line without LineColor is dropped.
                            if (chartLine != null)
                            {
                                chartLine.Color = (Color)ColorConverter.ConvertFromString(chartLineElement.InnerText);
                                linesList.Add(chartLine);
                            }
                        }
                    }
                }
            }

            return linesList;
        }

        /// <summary>
        /// Besides the two colours, this block also carries IsXLogarithmic, matching
        /// WriteChartGeneralData's layout. Elements that are absent leave the chart's current
        /// values unchanged.
        /// </summary>
        private void ReadChartGeneralData_Color(XmlElement xmlElement, ref ChartData chartData)
        {
            foreach (XmlElement colorElement in xmlElement.ChildNodes)
            {
                if (colorElement.Name == "FrameBackgroundColor")
                {
                    chartData.FrameBackgroundColor = (Color)ColorConverter.ConvertFromString(colorElement.InnerText);
                }
                else if (colorElement.Name == "GridLinesColor")
                {
                    chartData.GridLinesColor = (Color)ColorConverter.ConvertFromString(colorElement.InnerText);
                }
                else if (colorElement.Name == "IsXLogarithmic")
                {
                    bool isLog;
                    // Text that is not a boolean gives false, which turns the logarithmic X axis
                    // off.
                    bool.TryParse(colorElement.InnerText, out isLog);

                    chartData.IsXLogarithmic = isLog;
                }
            }
        }

        /// <summary>
        /// Count texts that fail to parse set the count to 0, and visibility text that fails to
        /// parse sets false.
        /// </summary>
        private void ReadChartGeneralData_GridLines(XmlElement xmlElement, ref ChartData chartData)
        {
            foreach (XmlElement gridLinesElement in xmlElement.ChildNodes)
            {
                if (gridLinesElement.Name == "GridLines_NumOfHorizontalLines")
                {
                    int numOfHorizonatlLines;
                    int.TryParse(gridLinesElement.InnerText, out numOfHorizonatlLines);

                    chartData.GridLines_NumOfHorizontalLines = numOfHorizonatlLines;
                }
                else if (gridLinesElement.Name == "GridLines_NumOfVerticalLines")
                {
                    int numOfVerticalLines ;
                    int.TryParse(gridLinesElement.InnerText, out numOfVerticalLines);

                    chartData.GridLines_NumOfVerticalLines = numOfVerticalLines;
                }
                else if (gridLinesElement.Name == "GridLines_IsVisible")
                {
                    bool isVisible;
                    bool.TryParse(gridLinesElement.InnerText, out isVisible);

                    chartData.GridLines_IsVisible = isVisible;
                }
            }
        }

        private void ReadGraphZoomRect(XmlElement xmlElement, ref ChartData chartData)
        {
            // A new ZoomRect replaces any earlier one even if the element is empty; a missing
            // coordinate keeps the ZoomRect's constructed value.
            chartData.ChartZoomRect = new ZoomRect();
            foreach (XmlElement rectElement in xmlElement.ChildNodes)
            {
                double cordinate;
                if (rectElement.Name == "Left")
                {
                    // A coordinate that fails to parse is stored as 0 because TryParse writes 0 to
                    // its output on failure.
                    double.TryParse(rectElement.InnerText, out cordinate);
                    chartData.ChartZoomRect.Left = cordinate;
                }
                else if (rectElement.Name == "Top")
                {
                    double.TryParse(rectElement.InnerText, out cordinate);
                    chartData.ChartZoomRect.Top = cordinate;
                }
                else if (rectElement.Name == "Right")
                {
                    double.TryParse(rectElement.InnerText, out cordinate);
                    chartData.ChartZoomRect.Right = cordinate;
                }
                else if (rectElement.Name == "Bottom")
                {
                    double.TryParse(rectElement.InnerText, out cordinate);
                    chartData.ChartZoomRect.Bottom = cordinate;
                }
            }
        }

        /// <summary>
        /// Sends each GeneralData child to its own reader; element names that are not listed are
        /// ignored.
        /// </summary>
        private void ReadChartGeneralData(XmlElement xmlElement, ref ChartData chartData)
        {
            foreach (XmlElement generalElement in xmlElement.ChildNodes)
            {
                if (generalElement.Name == "Color")
                {
                    ReadChartGeneralData_Color(generalElement, ref chartData);
                }
                else if (generalElement.Name == "GridLines")
                {
                    ReadChartGeneralData_GridLines(generalElement, ref chartData);
                }
                else if (generalElement.Name == "ChartMode")
                {
                    int graphMode;
                    // Unparseable text sets mode 0.
                    int.TryParse(generalElement.InnerText, out graphMode);

                    chartData.ChartVisualMode = graphMode;
                }
                else if (generalElement.Name == "ZoomMode")
                {
                    int zoomMode;
                    // WriteChartGeneralData stores ZoomMode as the enum's integer value, so this
                    // cast restores it; text that fails to parse becomes 0 cast to the enum.
                    int.TryParse(generalElement.InnerText, out zoomMode);

                    chartData.ChartZoom = (ChartZoomTypes)zoomMode;
                }
                else if (generalElement.Name == "ZoomRect")
                {
                    ReadGraphZoomRect(generalElement, ref chartData);
                }
            }
        }

        /// <summary>
        /// Builds one ChartData from a Chart element and links its X axis and lines to the given
        /// sources by title. An element with no children returns null.
        /// </summary>
        private ChartData ReadSingleChartData(XmlNode xmlNode, List<ChartDataSource> chartDataSourceList)
        {
            if (xmlNode.HasChildNodes == false)
            {
                return null;
            }

            ChartData chartData = null;
            // Name must be the first child, because it creates the ChartData that every later
            // branch writes to.
            foreach (XmlElement element in xmlNode.ChildNodes)
            {
                if (element.Name == "Name")
                {
                    chartData = new ChartData();
                    chartData.ChartTitle = element.InnerText;
                }
                else if (element.Name == "XAxis")
                {
                    // link between the chart and the dataSource
                    foreach (ChartDataSource dataSource in chartDataSourceList)
                    {
                        if (dataSource.Title == element.InnerText)
                        {
                            chartData.ChartXAxis = dataSource;
                            break;
                        }
                    }
                    // Reached only when no title matched and the property is still null; the axis
                    // is left as a title-only placeholder without data.
                    if (chartData.ChartXAxis == null)
                    {
                        chartData.ChartXAxis = new ChartDataSource();
                        chartData.ChartXAxis.Title = element.InnerText;
                    }

                }
                else if (element.Name == "IsConnectedX")
                {
                    bool isConnectedX;
                    bool.TryParse(element.InnerText, out isConnectedX);

                    chartData.IsConnectedX = isConnectedX;
                }
                else if (element.Name == "ChartLines")
                {
                    // An empty ChartLines ends the walk of this chart's children, so GeneralData,
                    // MarkerData or RidersData placed after it are not read.
                    if (element.HasChildNodes == false)
                    {
                        break;
                    }

                    chartData.ChartLines = new List<ChartDataSource>();
                    // This second assignment replaces the list created on the previous line with
                    // the lines read from the element.
                    chartData.ChartLines = ReadChartLinesData(element, chartDataSourceList);
                }
                else if (element.Name == "GeneralData")
                {
                    ReadChartGeneralData(element, ref chartData);
                }
                else if (element.Name == "MarkerData")
                {
                    // The marker and rider fields are passed by ref and replaced by fresh objects
                    // built from the file.
                    ReadMarkerData(element, ref chartData.GraphMarkerData);
                }
                else if (element.Name == "RidersData")
                {
                    ReadRidersData(element, ref chartData.GraphRidersData);
                }
            }

            return chartData;
        }

        private void ReadChartsData(XmlNodeList xmlNodeList, List<ChartDataSource> chartDataSourceList, ref List<ChartData> chartDataList)
        {
            // The caller's list is replaced. Charts are numbered from 1 in document order,
            // matching InitiatAfrFile's Gain = 1, Phase = 2.
            chartDataList = new List<ChartData>();
            int index = 1;
            foreach (XmlNode chart in xmlNodeList)
            {
                // ChartIndex is set directly on the result, so every Chart element must have
                // children; an empty one returns null here.
                ChartData chartData = ReadSingleChartData(chart, chartDataSourceList);
                chartData.ChartIndex = index++;
                chartDataList.Add(chartData);
            }
        }

        /// <summary>
        /// read the header nodes into the uploaded data header object
        /// </summary>
        /// <param name="xmlNodeList"></param>
        /// <param name="uploadedDataHeader"></param>
        private void ReadUploadedDataHeader(XmlNodeList xmlNodeList, ref FenreRelUploadedDataHeader uploadedDataHeader)
        {
            // A new header is always handed back, so a file without a Header element yields one
            // with default values.
            uploadedDataHeader = new FenreRelUploadedDataHeader();
            
            if (xmlNodeList.Count == 0)
            {
                return;
            }

            // Only the first Header element is read. Child names outside this list are ignored,
            // text that fails to parse becomes 0, and a repeated element's last value wins.
            foreach (XmlNode collectorNode in xmlNodeList[0].ChildNodes)
            {
                if (collectorNode.Name == "ActualLengthOfRecordedData")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.ActualLengthOfRecordedData = value;
                }
                if (collectorNode.Name == "RecordedParameters1")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);
                    
                    uploadedDataHeader.RecordedParameters1 = value;
                }
                if (collectorNode.Name == "RecordedParameters2")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.RecordedParameters2 = value;
                }
                if (collectorNode.Name == "RecordedParameters3")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.RecordedParameters3 = value;
                }
                if (collectorNode.Name == "RecordedParameters4")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.RecordedParameters4 = value;
                }
                if (collectorNode.Name == "RequestedLengthOfRecordedData")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.RequestedLengthOfRecordedData = value;
                }
                if (collectorNode.Name == "RecordingGep")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.RecordingGep = value;
                }
                if (collectorNode.Name == "TriggerSource")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.TriggerSource = value;
                }
                if (collectorNode.Name == "TriggerMask")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.TriggerMask = value;
                }
                if (collectorNode.Name == "TriggerType")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.TriggerType = value;
                }
                if (collectorNode.Name == "TriggerValue")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.TriggerValue = value;
                }
                if (collectorNode.Name == "TriggerPosition")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.TriggerPosition = value;
                }
                if (collectorNode.Name == "ControllerSamplePerSeconde")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.ControllerSamplePerSeconde = value;
                }
                if (collectorNode.Name == "IndexOfFirstElement")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.IndexOfFirstElement = value;
                }
                if (collectorNode.Name == "IndexOfTriggerLocation")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.IndexOfTriggerLocation = value;
                }
                if (collectorNode.Name == "IndexOfLastElement")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.IndexOfLastElement = value;
                }
                if (collectorNode.Name == "UserUnitsForPara1")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.UserUnitsForPara1 = value;
                }
                if (collectorNode.Name == "UserUnitsForPara2")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.UserUnitsForPara2 = value;
                }
                if (collectorNode.Name == "UserUnitsForPara3")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.UserUnitsForPara3 = value;
                }
                if (collectorNode.Name == "UserUnitsForPara4")
                {
                    int value;
                    int.TryParse(collectorNode.InnerText, out value);

                    uploadedDataHeader.UserUnitsForPara4 = value;
                }
            }
        }

        private void ReadMarkerData(XmlElement markerXmlElement, ref MarkerData markerData)
        {
            // A fresh MarkerData replaces the caller's object. MarkerType is parsed by member name
            // as WriteMarkerData writes it, so an unknown name gives the enum default, and
            // unparseable axis values become 0.
            markerData = new MarkerData();
            foreach (XmlElement markerElement in markerXmlElement.ChildNodes)
            {
                if (markerElement.Name == "MarkerType")
                {
                    GraphMarkersType markerType;
                    Enum.TryParse<GraphMarkersType>(markerElement.InnerText, out markerType);

                    markerData.MarkersType = markerType;
                }
                else if (markerElement.Name == "MajorX")
                {
                    double majorX;
                    double.TryParse(markerElement.InnerText, out majorX);

                    markerData.MajorX = majorX;
                }
                else if (markerElement.Name == "MajorY")
                {
                    double majorY;
                    double.TryParse(markerElement.InnerText, out majorY);

                    markerData.MajorY = majorY;
                }
                else if (markerElement.Name == "MinorX")
                {
                    double minorX;
                    double.TryParse(markerElement.InnerText, out minorX);

                    markerData.MinorX = minorX;
                }
                else if (markerElement.Name == "MinorY")
                {
                    double minorY;
                    double.TryParse(markerElement.InnerText, out minorY);

                    markerData.MinorY = minorY;
                }
            }
        }

        private void ReadRidersData(XmlElement ridersXmlElement, ref RidersData ridersData)
        {
            // A fresh RidersData replaces the caller's object; RidersType is parsed by member
            // name, so an unknown name gives the enum default.
            ridersData = new RidersData();
            foreach (XmlElement ridersElement in ridersXmlElement.ChildNodes)
            {
                if (ridersElement.Name == "RidersType")
                {
                    GraphRidersType ridersType;
                    Enum.TryParse<GraphRidersType>(ridersElement.InnerText, out ridersType);

                    ridersData.RiderType = ridersType;
                }
                else if (ridersElement.Name == "RidersPosition")
                {
                    // An empty RidersPosition returns from the whole method, so any later
                    // children, RidersType included, are not read and RidersXPosition keeps its
                    // constructed value.
                    if (ridersElement.HasChildNodes == false)
                    {
                        return;
                    }

                    ridersData.RidersXPosition = new List<double>();
                    foreach (XmlElement positionElement in ridersElement.ChildNodes)
                    {
                        // Only Position children are collected; each value that fails to parse is
                        // added as 0.
                        if (positionElement.Name == "Position")
                        {
                            double positionX;
                            double.TryParse(positionElement.InnerText, out positionX);

                            ridersData.RidersXPosition.Add(positionX);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the fields of the object passed in rather than creating one, so the caller must
        /// pass a non-null GraphAboutData. Each of the seven fields comes from its own element
        /// directly under Graph.
        /// </summary>
        private void GetGraphAboutData(FenreRelServoXmlHandler xml, ref GraphAboutData graphAboutData)
        {
            // Indexing an empty XmlNodeList returns null instead of throwing, so a missing element
            // lands in the null branch.
            XmlNode node = xml.GetXmlNodeByName("Graph/GraphComment")[0];
            if (node == null)
            {
                // A missing comment becomes "No comment"; the other missing fields below become
                // empty strings.
                graphAboutData.GraphComment = "No comment";
            }
            else if (node.Name == "GraphComment")
            {
                graphAboutData.GraphComment = node.InnerText;
            }

            node = xml.GetXmlNodeByName("Graph/RecordingTime")[0];
            if (node == null)
            {
                graphAboutData.RecordingTime = "";
            }
            else if (node.Name == "RecordingTime")
            {
                graphAboutData.RecordingTime = node.InnerText;
            }

            node = xml.GetXmlNodeByName("Graph/ControllerType")[0];
            if (node == null)
            {
                graphAboutData.ControllerType = "";
            }
            else if (node.Name == "ControllerType")
            {
                graphAboutData.ControllerType = node.InnerText;
            }

            node = xml.GetXmlNodeByName("Graph/ControllerFwVersion")[0];
            if (node == null)
            {
                graphAboutData.ControllerFwVersion = "";
            }
            else if (node.Name == "ControllerFwVersion")
            {
                graphAboutData.ControllerFwVersion = node.InnerText;
            }

            node = xml.GetXmlNodeByName("Graph/UserName")[0];
            if (node == null)
            {
                graphAboutData.UserName = "";
            }
            else if (node.Name == "UserName")
            {
                graphAboutData.UserName = node.InnerText;
            }

            node = xml.GetXmlNodeByName("Graph/ClientName")[0];
            if (node == null)
            {
                graphAboutData.ClientName = "";
            }
            else if (node.Name == "ClientName")
            {
                graphAboutData.ClientName = node.InnerText;
            }

            node = xml.GetXmlNodeByName("Graph/ProjectName")[0];
            if (node == null)
            {
                graphAboutData.ProjectName = "";
            }
            else if (node.Name == "ProjectName")
            {
                graphAboutData.ProjectName = node.InnerText;
            }
            return;
        }

        /// <summary>
        /// Loads a whole graph file. The header, chart list and source list come back as new
        /// objects; chartsOrder keeps the caller's value when the file has no ChartOrder;
        /// graphAboutData is filled in place.
        /// </summary>
        public void ReadFile(string filePath,
                            ref FenreRelUploadedDataHeader uploadedDataHeader,
                            ref List<ChartData> chartDataList,
                            ref List<ChartDataSource> chartDataSourceList,
                            ref ChartListPropertiesHandler.ChartsOrder chartsOrder,
                            ref GraphAboutData graphAboutData)
        {
            // The handler is built from the path, and every query below runs against that one
            // loaded file.
            FenreRelServoXmlHandler fileBuffer = new FenreRelServoXmlHandler(filePath);
            XmlNodeList xmlNodesList = fileBuffer.GetXmlNodeByName("Graph/Header");
           
            // get the haeder
            ReadUploadedDataHeader(xmlNodesList, ref uploadedDataHeader);

            // get the Data Source Bin
            xmlNodesList = fileBuffer.GetXmlNodeByName("Graph/DataSource");
            // Sources are read before charts, because charts and chart lines look up their sources
            // in this list by title.
            ReadDataSources(xmlNodesList, ref chartDataSourceList);

            // for each data source link the XAxisDataSource to the matching data source from the list
            foreach (ChartDataSource dataSource in chartDataSourceList)
            {
                // Swaps each title-only X axis placeholder for the source with that title. There
                // is no break, so with duplicate titles the last match wins, unlike the
                // first-match lookups used for charts and lines. Example: Gain_1's placeholder
                // "Frequency_1" becomes the Frequency_1 source, which also points at itself.
                if (dataSource.XAxisDataSource != null)
                {
                    foreach (ChartDataSource finalDataSource in chartDataSourceList)
                    {
                        if (finalDataSource.Title == dataSource.XAxisDataSource.Title)
                        {
                            dataSource.XAxisDataSource = finalDataSource;
                        }
                    }
                }
            }

            // get the charts data
            xmlNodesList = fileBuffer.GetXmlNodeByName("Graph/Chart");
            // Files whose root is TuningDisplay supply their charts from that root; the
            // Graph-based header, source, order and about queries then find nothing, so those
            // outputs get defaults or keep the caller's values.
            if (xmlNodesList == null || xmlNodesList.Count == 0)
            {
                xmlNodesList = fileBuffer.GetXmlNodeByName("TuningDisplay/Chart");
            }

            // Charts are read after linking, so the list entries that charts and lines are built
            // from already have their X axes resolved.
            ReadChartsData(xmlNodesList, chartDataSourceList, ref chartDataList);
            
            // get the charts order to show (Vertical / Horizontal)
            xmlNodesList = fileBuffer.GetXmlNodeByName("Graph/ChartOrder");
            if (xmlNodesList != null && xmlNodesList.Count > 0)
            {
                XmlNode xmlNode = xmlNodesList[0];
                if (xmlNode.Name == "ChartOrder")
                {
                    // Enum.Parse throws an ArgumentException when the text is neither a member
                    // name nor a number, so an unrecognised ChartOrder aborts the load at this
                    // point.
                    chartsOrder = (ChartListPropertiesHandler.ChartsOrder)Enum.Parse(typeof(ChartListPropertiesHandler.ChartsOrder), xmlNode.InnerText);
                }
            }

            // get the graphAboutData read from the file
            GetGraphAboutData(fileBuffer, ref graphAboutData);
        }

        /// <summary>
        /// Writes one DataSource element per non-null entry; a null or empty list writes none.
        /// </summary>
        private void WriteDataSource(ref XmlTextWriter textWriter, List<ChartDataSource> chartDataSourceList)
        {
            if (chartDataSourceList == null || chartDataSourceList.Count == 0)
            {
                return;
            }

            // for each data source creat a node
            foreach (ChartDataSource chartDataSourceItrator in chartDataSourceList)
            {
                if (chartDataSourceItrator != null)
                {
                    // create the dataSource element
                    textWriter.WriteWhitespace("\t");
                    textWriter.WriteStartElement("DataSource");
                    textWriter.WriteWhitespace("\r\n\t\t");

                    // create the name element
                    textWriter.WriteStartElement("Name");
                    textWriter.WriteString(chartDataSourceItrator.Title);
                    textWriter.WriteEndElement();
                    textWriter.WriteWhitespace("\r\n\t\t");

                    // create the color element
                    textWriter.WriteStartElement("Color");
                    // Color.ToString gives the "#AARRGGBB" text that ReadDataSources converts back
                    // with ColorConverter.
                    textWriter.WriteString(chartDataSourceItrator.Color.ToString());
                    textWriter.WriteEndElement();
                    textWriter.WriteWhitespace("\r\n\t\t");

                    // create the line style element
                    textWriter.WriteStartElement("LineStyle");
                    // Written as the DashStyle member name, which ReadDataSources parses back by
                    // name.
                    textWriter.WriteString(chartDataSourceItrator.LineStyle.ToString());
                    textWriter.WriteEndElement();
                    textWriter.WriteWhitespace("\r\n\t\t");

                    // create the X axe
                    if (chartDataSourceItrator.XAxisDataSource != null)
                    {
                        textWriter.WriteStartElement("XAxisDataSource");
                        textWriter.WriteString(chartDataSourceItrator.XAxisDataSource.Title);
                        textWriter.WriteEndElement();
                        textWriter.WriteWhitespace("\r\n\t\t");
                    }

                    // create the data array element
                    textWriter.WriteStartElement("DataList");
                    // A null Data list still writes the DataList element, with no Data children
                    // inside it.
                    if (chartDataSourceItrator.Data != null)
                    {
                        // Numbering starts at 1, giving Data1, Data2 and so on, the same naming
                        // AddDataSource uses.
                        int j = 1;
                        foreach (double data in chartDataSourceItrator.Data)
                        {
                            textWriter.WriteWhitespace("\r\n\t\t\t");
                            textWriter.WriteStartElement("Data" + j);
                            j++;
                            textWriter.WriteString(data.ToString());
                            textWriter.WriteEndElement();
                        }
                    }
                    textWriter.WriteWhitespace("\r\n\t\t");
                    textWriter.WriteEndElement();       // close data array element
   
                    // finish the dataSource element definition
                    textWriter.WriteWhitespace("\r\n\t");
                    textWriter.WriteEndElement();
                    textWriter.WriteWhitespace("\r\n");
                }
            }
        }

        /// <summary>
        /// A null line list writes no ChartLines element at all; an empty list writes a ChartLines
        /// element with no Line entries.
        /// </summary>
        private void WriteChartLines(ChartData chartData, ref XmlTextWriter textWriter)
        {
            if (chartData.ChartLines == null)
            {
                return;
            }

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("ChartLines");
            foreach (ChartDataSource lineIterator in chartData.ChartLines)
            {
                textWriter.WriteWhitespace("\r\n\t\t\t");
                textWriter.WriteStartElement("Line");

                textWriter.WriteWhitespace("\r\n\t\t\t\t");
                textWriter.WriteStartElement("LineName");
                // The title is what ReadChartLinesData matches against DataSource names, so a line
                // gets its data back only if a source with this exact title is also written.
                textWriter.WriteString(lineIterator.Title);
                textWriter.WriteEndElement();

                textWriter.WriteWhitespace("\r\n\t\t\t\t");
                textWriter.WriteStartElement("LineColor");
                // The line's own colour is stored here; on reading it overrides whatever colour
                // the matched source has.
                textWriter.WriteString(lineIterator.Color.ToString());
                textWriter.WriteEndElement();
                
                textWriter.WriteWhitespace("\r\n\t\t\t");
                textWriter.WriteEndElement();
            }
            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the GeneralData block with the same nesting the read methods expect, including
        /// IsXLogarithmic inside the Color sub-block.
        /// </summary>
        private void WriteChartGeneralData(ref XmlTextWriter textWriter, ChartData chartData)
        {
            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("GeneralData");

            textWriter.WriteWhitespace("\r\n\t\t\t");
            textWriter.WriteStartElement("Color");
            textWriter.WriteWhitespace("\r\n\t\t\t\t");
            textWriter.WriteStartElement("FrameBackgroundColor");
            textWriter.WriteString(chartData.FrameBackgroundColor.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t\t\t");
            textWriter.WriteStartElement("GridLinesColor");
            textWriter.WriteString(chartData.GridLinesColor.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t\t\t");
            textWriter.WriteStartElement("IsXLogarithmic");
            textWriter.WriteString(chartData.IsXLogarithmic.ToString());
            textWriter.WriteEndElement();
            
            textWriter.WriteWhitespace("\r\n\t\t\t");
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t\t");
            textWriter.WriteStartElement("GridLines");

            textWriter.WriteWhitespace("\r\n\t\t\t\t");
            textWriter.WriteStartElement("GridLines_NumOfHorizontalLines");
            textWriter.WriteString(chartData.GridLines_NumOfHorizontalLines.ToString());
            textWriter.WriteEndElement();
            
            textWriter.WriteWhitespace("\r\n\t\t\t\t");
            textWriter.WriteStartElement("GridLines_NumOfVerticalLines");
            textWriter.WriteString(chartData.GridLines_NumOfVerticalLines.ToString());
            textWriter.WriteEndElement();
            
            textWriter.WriteWhitespace("\r\n\t\t\t\t");
            textWriter.WriteStartElement("GridLines_IsVisible");
            textWriter.WriteString(chartData.GridLines_IsVisible.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t\t");
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t\t");
            textWriter.WriteStartElement("ChartMode");
            textWriter.WriteString(chartData.ChartVisualMode.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t\t");
            textWriter.WriteStartElement("ZoomMode");
            // The numeric value is written, not the member name, because ReadChartGeneralData
            // parses an int and casts it back.
            textWriter.WriteString(((int)chartData.ChartZoom).ToString());
            textWriter.WriteEndElement();

            // When ChartZoomRect is null no ZoomRect element is written, and on reading the
            // chart's ZoomRect keeps its constructed value.
            if (chartData.ChartZoomRect != null)
            {
                textWriter.WriteWhitespace("\r\n\t\t\t");
                textWriter.WriteStartElement("ZoomRect");
                
                textWriter.WriteWhitespace("\r\n\t\t\t\t");
                textWriter.WriteStartElement("Left");
                textWriter.WriteString(chartData.ChartZoomRect.Left.ToString());
                textWriter.WriteEndElement();

                textWriter.WriteWhitespace("\r\n\t\t\t\t");
                textWriter.WriteStartElement("Top");
                textWriter.WriteString(chartData.ChartZoomRect.Top.ToString());
                textWriter.WriteEndElement();
                
                textWriter.WriteWhitespace("\r\n\t\t\t\t");
                textWriter.WriteStartElement("Right");
                textWriter.WriteString(chartData.ChartZoomRect.Right.ToString());
                textWriter.WriteEndElement();
                
                textWriter.WriteWhitespace("\r\n\t\t\t\t");
                textWriter.WriteStartElement("Bottom");
                textWriter.WriteString(chartData.ChartZoomRect.Bottom.ToString());
                textWriter.WriteEndElement();

                textWriter.WriteWhitespace("\r\n\t\t\t");
                textWriter.WriteEndElement();
            }

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes one Chart element per entry; an empty list writes nothing. Each chart's
        /// ChartXAxis must be non-null because its title is written, while the line, marker and
        /// rider blocks are skipped when null.
        /// </summary>
        public void WriteChartData(ref XmlTextWriter textWriter, List<ChartData> chartDataList)
        {
            if (chartDataList.Count == 0)
            {
                return;
            }

            foreach (ChartData chartListItrator in chartDataList)
            {
                textWriter.WriteWhitespace("\t");
                textWriter.WriteStartElement("Chart");

                textWriter.WriteWhitespace("\r\n\t\t");
                textWriter.WriteStartElement("Name");
                textWriter.WriteString(chartListItrator.ChartTitle);
                textWriter.WriteEndElement();

                textWriter.WriteWhitespace("\r\n\t\t");
                textWriter.WriteStartElement("XAxis");
                // Only the title is stored; ReadSingleChartData resolves it against the source
                // list by name.
                textWriter.WriteString(chartListItrator.ChartXAxis.Title);
                textWriter.WriteEndElement();

                textWriter.WriteWhitespace("\r\n\t\t");
                textWriter.WriteStartElement("IsConnectedX");
                textWriter.WriteString(chartListItrator.IsConnectedX.ToString());
                textWriter.WriteEndElement();

                // ChartLines is written before GeneralData, and ReadSingleChartData stops reading
                // a chart at a ChartLines element that has no child nodes.
                WriteChartLines(chartListItrator, ref textWriter);

                WriteChartGeneralData(ref textWriter, chartListItrator);

                WriteMarkerData(chartListItrator.GraphMarkerData, ref textWriter);
                
                WriteRidersData(chartListItrator.GraphRidersData, ref textWriter);

                textWriter.WriteWhitespace("\r\n\t");
                textWriter.WriteEndElement();
                textWriter.WriteWhitespace("\r\n");
            }
        }

        /// <summary>
        /// write the uploaded data header to the xml file
        /// </summary>
        /// <param name="uploadedDataHeader"></param>
        public void WriteUploadedDataHeader(FenreRelUploadedDataHeader uploadedDataHeader, ref XmlTextWriter textWriter)
        {
            // A null header writes no Header element, and ReadFile then returns a header with
            // default values.
            if (uploadedDataHeader == null)
            {
                return;
            }

            // Write the option header
            textWriter.WriteWhitespace("\t");
            textWriter.WriteStartElement("Header");
            
            // Each element name here must equal the name ReadUploadedDataHeader compares against,
            // spelling included; otherwise that value reads back as the default.
            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("ActualLengthOfRecordedData");
            textWriter.WriteString(uploadedDataHeader.ActualLengthOfRecordedData.ToString());
            textWriter.WriteEndElement();
            
            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("RecordedParameters1");
            textWriter.WriteString(uploadedDataHeader.RecordedParameters1.ToString());
            textWriter.WriteEndElement();
            
            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("RecordedParameters2");
            textWriter.WriteString(uploadedDataHeader.RecordedParameters2.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("RecordedParameters3");
            textWriter.WriteString(uploadedDataHeader.RecordedParameters3.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("RecordedParameters4");
            textWriter.WriteString(uploadedDataHeader.RecordedParameters4.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("RequestedLengthOfRecordedData");
            textWriter.WriteString(uploadedDataHeader.RequestedLengthOfRecordedData.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("RecordingGep");
            textWriter.WriteString(uploadedDataHeader.RecordingGep.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("TriggerSource");
            textWriter.WriteString(uploadedDataHeader.TriggerSource.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("TriggerMask");
            textWriter.WriteString(uploadedDataHeader.TriggerMask.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("TriggerType");
            textWriter.WriteString(uploadedDataHeader.TriggerType.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("TriggerValue");
            textWriter.WriteString(uploadedDataHeader.TriggerValue.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("TriggerPosition");
            textWriter.WriteString(uploadedDataHeader.TriggerPosition.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("ControllerSamplePerSeconde");
            textWriter.WriteString(uploadedDataHeader.ControllerSamplePerSeconde.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("IndexOfFirstElement");
            textWriter.WriteString(uploadedDataHeader.IndexOfFirstElement.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("IndexOfTriggerLocation");
            textWriter.WriteString(uploadedDataHeader.IndexOfTriggerLocation.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("IndexOfLastElement");
            textWriter.WriteString(uploadedDataHeader.IndexOfLastElement.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("UserUnitsForPara1");
            textWriter.WriteString(uploadedDataHeader.UserUnitsForPara1.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("UserUnitsForPara2");
            textWriter.WriteString(uploadedDataHeader.UserUnitsForPara2.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("UserUnitsForPara3");
            textWriter.WriteString(uploadedDataHeader.UserUnitsForPara3.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("UserUnitsForPara4");
            textWriter.WriteString(uploadedDataHeader.UserUnitsForPara4.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t");
            textWriter.WriteEndElement();
            textWriter.WriteWhitespace("\r\n");
        }

        /// <summary>
        /// A null MarkerData writes nothing; otherwise the marker type is written by member name
        /// and the four axis values as culture-formatted numbers.
        /// </summary>
        private void WriteMarkerData(MarkerData markerData, ref XmlTextWriter textWriter)
        {
            if (markerData == null)
            {
                return;
            }
            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("MarkerData");

            textWriter.WriteWhitespace("\r\n\t\t\t");
            textWriter.WriteStartElement("MarkerType");
            textWriter.WriteString(markerData.MarkersType.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t\t");
            textWriter.WriteStartElement("MajorX");
            textWriter.WriteString(markerData.MajorX.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t\t");
            textWriter.WriteStartElement("MajorY");
            textWriter.WriteString(markerData.MajorY.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t\t");
            textWriter.WriteStartElement("MinorX");
            textWriter.WriteString(markerData.MinorX.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t\t");
            textWriter.WriteStartElement("MinorY");
            textWriter.WriteString(markerData.MinorY.ToString());
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n");

        }

        /// <summary>
        /// A null RidersData writes nothing; the rider type is written by member name for
        /// ReadRidersData's Enum.TryParse.
        /// </summary>
        private void WriteRidersData(RidersData ridersData, ref XmlTextWriter textWriter)
        {
            if (ridersData == null)
            {
                return;
            }
            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteStartElement("RidersData");

            textWriter.WriteWhitespace("\r\n\t\t\t");
            textWriter.WriteStartElement("RidersType");
            textWriter.WriteString(ridersData.RiderType.ToString());
            textWriter.WriteEndElement();

            // Positions are written only for a non-null list; ReadRidersData returns early on a
            // RidersPosition element that has no child nodes.
            if (ridersData.RidersXPosition != null)
            {
                textWriter.WriteWhitespace("\r\n\t\t\t");
                textWriter.WriteStartElement("RidersPosition");

                foreach (double positionX in ridersData.RidersXPosition)
                {
                    textWriter.WriteWhitespace("\r\n\t\t\t\t");
                    textWriter.WriteStartElement("Position");
                    textWriter.WriteString(positionX.ToString());
                    textWriter.WriteEndElement();           
                }
                textWriter.WriteWhitespace("\r\n\t\t\t");
                textWriter.WriteEndElement();
            }

            textWriter.WriteWhitespace("\r\n\t\t");
            textWriter.WriteEndElement();

            textWriter.WriteWhitespace("\r\n");
        }

        /// <summary>
        /// Writes the seven about fields as direct children of the root, the paths
        /// GetGraphAboutData queries; a null object writes none of them, and reading then gives "No
        /// comment" and empty strings.
        /// </summary>
        public void WriteGraphAboutData(XmlTextWriter textWriter, GraphAboutData graphAboutData)
        {
            if (graphAboutData == null)
            {
                return;
            }

            // write the graph about data
            textWriter.WriteWhitespace("\t");
            textWriter.WriteStartElement("GraphComment");
            textWriter.WriteString(graphAboutData.GraphComment);
            textWriter.WriteEndElement();
            textWriter.WriteWhitespace("\r\n");

            textWriter.WriteWhitespace("\t");
            textWriter.WriteStartElement("RecordingTime");
            textWriter.WriteString(graphAboutData.RecordingTime);
            textWriter.WriteEndElement();
            textWriter.WriteWhitespace("\r\n");

            textWriter.WriteWhitespace("\t");
            textWriter.WriteStartElement("ControllerType");
            textWriter.WriteString(graphAboutData.ControllerType);
            textWriter.WriteEndElement();
            textWriter.WriteWhitespace("\r\n");

            textWriter.WriteWhitespace("\t");
            textWriter.WriteStartElement("ControllerFwVersion");
            textWriter.WriteString(graphAboutData.ControllerFwVersion);
            textWriter.WriteEndElement();
            textWriter.WriteWhitespace("\r\n");

            textWriter.WriteWhitespace("\t");
            textWriter.WriteStartElement("UserName");
            textWriter.WriteString(graphAboutData.UserName);
            textWriter.WriteEndElement();
            textWriter.WriteWhitespace("\r\n");

            textWriter.WriteWhitespace("\t");
            textWriter.WriteStartElement("ClientName");
            textWriter.WriteString(graphAboutData.ClientName);
            textWriter.WriteEndElement();
            textWriter.WriteWhitespace("\r\n");

            textWriter.WriteWhitespace("\t");
            textWriter.WriteStartElement("ProjectName");
            textWriter.WriteString(graphAboutData.ProjectName);
            textWriter.WriteEndElement();
            textWriter.WriteWhitespace("\r\n");
        }

        /// <summary>
        /// Writes a complete graph file, replacing any file at the path. With doRetryToOpenFile
        /// true, a failed open is retried; the content order is Header, DataSource entries, Chart
        /// entries, ChartOrder, then the about fields.
        /// </summary>
        public void WriteFile(string filePath,
                              FenreRelUploadedDataHeader uploadedDataHeader,
                              List<ChartData> chartDataList,
                              List<ChartDataSource> chartDataSourceList,
                              ChartListPropertiesHandler.ChartsOrder chartsOrder,
                              GraphAboutData graphAboutData,
                              bool doRetryToOpenFile = false)
        {
            XmlTextWriter textWriter = null;

            // These three values carry the result of the last open attempt into the retry loop and
            // the final check.
            bool exceptionOccurs = false;
            int exceptionCounter = 0;
            string exceptionMessage = "";
            try
            {
                // The first attempt has no delay; only an IOException is caught here, and any
                // other exception leaves the method at once.
                textWriter = new XmlTextWriter(filePath, null);
            }
            catch (IOException exception)
            {
                exceptionOccurs = true;
                exceptionMessage = exception.Message;
            }

            // Retries happen only when the caller asked for them. Each failing retry waits 200 ms,
            // and the counter caps retries at 10, so a file that stays locked costs 11 attempts
            // and about 2 seconds of sleeping.
            while (exceptionOccurs && exceptionCounter < 10 && doRetryToOpenFile != false)
            {
                // try can't be openned the file
                exceptionCounter++; exceptionOccurs = false;
                try
                {
                    textWriter = new XmlTextWriter(filePath, null);
                }
                catch (IOException exception)
                {
                    exceptionOccurs = true;
                    exceptionMessage = exception.Message;

                    Thread.Sleep(200);
                }
            }

            // All ten retries failed: the last IOException message is rethrown as a new
            // IOException and nothing is written.
            if (exceptionOccurs && exceptionCounter >= 10)
            {
                // try to open the file x times, 
                if (doRetryToOpenFile == true)
                {
                    throw new IOException(exceptionMessage);
                }
            }

            textWriter.WriteStartDocument();     // mandatory first line. (start a new XML document)
            textWriter.WriteWhitespace("\r\n");  // add a mandatory Carriage Return+Line Feed for clear presentation of the whole XML file.
            textWriter.WriteStartElement("Graph");   // create the root element.

            textWriter.WriteWhitespace("\r\n");

            // Header goes first, then sources, then charts, matching the order ReadFile queries
            // them in, although the reader finds each part by path.
            WriteUploadedDataHeader(uploadedDataHeader, ref textWriter);

            WriteDataSource(ref textWriter, chartDataSourceList);

            WriteChartData(ref textWriter, chartDataList);

            textWriter.WriteWhitespace("\t");
            textWriter.WriteStartElement("ChartOrder");
            textWriter.WriteString(chartsOrder.ToString());
            textWriter.WriteEndElement();
            textWriter.WriteWhitespace("\r\n");

            WriteGraphAboutData(textWriter, graphAboutData);

            // Closes the Graph root element; WriteEndDocument then closes anything still open.
            textWriter.WriteEndElement();               // create the end elemet for closing the root element Graph

            textWriter.WriteEndDocument();              // close any unterminated elements

            textWriter.Close();
        }

        /// <summary>
        /// Adds one ready-made source to a file as a line on the first chart only, keeping the
        /// source's own title and colour instead of generated names and the colour list.
        /// </summary>
        public void AddLine(string filePath, ChartDataSource dataSource)
        {
            // open the file to write in
            XmlDocument xmlDocument = new XmlDocument();
            // The file is read and closed before parsing, so Save can later overwrite it.
            StreamReader sr = new StreamReader(filePath);
            string fileData = sr.ReadToEnd();
            sr.Close();
            xmlDocument.LoadXml(fileData);

            // pulling out the first chart and add the line to it
            XmlNodeList chartsList = xmlDocument.SelectNodes("Graph/Chart");
            // Same rule as the counter-based AddLine: when no chart has ChartLines, both of the
            // first two charts get one, so the file needs at least two Chart elements even though
            // only the first receives the line.
            if (xmlDocument.SelectNodes("Graph/Chart/ChartLines").Count == 0)
            {
                XmlNode chartLinesXmlNode = xmlDocument.CreateElement("ChartLines");
                chartsList[0].AppendChild(chartLinesXmlNode);

                chartLinesXmlNode = xmlDocument.CreateElement("ChartLines");
                chartsList[1].AppendChild(chartLinesXmlNode);
            }
            // The line name equals the source title, which is how ReadChartLinesData joins them
            // again.
            AddLineToChartLines(xmlDocument, chartsList[0], dataSource);

            // add the data source node
            AddDataSource(xmlDocument, dataSource);

            xmlDocument.Save(filePath);
            
        }

        /// <summary>
        /// Same DataSource layout as the counter-based overload, but taken from the object: its
        /// Color is kept instead of "#00000000", its XAxisDataSource and Data must be non-null, and
        /// no LineStyle is written.
        /// </summary>
        private void AddDataSource(XmlDocument xmlDocument, ChartDataSource dataSource)
        {
            // pulling out the data
            XmlNodeList graphNodes = xmlDocument.SelectNodes("Graph");

            XmlNode dataSourceXmlNode = xmlDocument.CreateElement("DataSource");

            XmlNode nameXmlNode = xmlDocument.CreateElement("Name");
            nameXmlNode.InnerText = dataSource.Title;
            dataSourceXmlNode.AppendChild(nameXmlNode);

            XmlNode colorXmlNode = xmlDocument.CreateElement("Color");
            colorXmlNode.InnerText = dataSource.Color.ToString();
            dataSourceXmlNode.AppendChild(colorXmlNode);

            XmlNode axisXmlNode = xmlDocument.CreateElement("XAxisDataSource");
            // Only the X axis title is stored; ReadFile relinks it to the source of that name.
            axisXmlNode.InnerText = dataSource.XAxisDataSource.Title;
            dataSourceXmlNode.AppendChild(axisXmlNode);

            XmlNode listNode = xmlDocument.CreateElement("DataList");
            // Values are written as Data1, Data2 and so on in list order, using the current
            // culture's number format.
            for (int i = 0; i < dataSource.Data.Count; i++)
            {
                double value = dataSource.Data[i];
                XmlNode dataNode = xmlDocument.CreateElement("Data" + (i + 1));
                dataNode.InnerText = value.ToString();
                listNode.AppendChild(dataNode);
            }
            dataSourceXmlNode.AppendChild(listNode);

            // Appended as the last child of the root element.
            graphNodes[0].AppendChild(dataSourceXmlNode);
        }

        /// <summary>
        /// Same as the counter-based AddLineToChartLines, except the name and colour come from the
        /// source; the chart must already contain a ChartLines element.
        /// </summary>
        private void AddLineToChartLines(XmlDocument xmlDocument, XmlNode chartNode, ChartDataSource dataSource)
        {
            XmlNodeList linesList = chartNode.SelectNodes("ChartLines");
            XmlNode lineXmlNode = xmlDocument.CreateElement("Line");

            XmlNode nameXmlNode = xmlDocument.CreateElement("LineName");
            nameXmlNode.InnerText = dataSource.Title;
            lineXmlNode.AppendChild(nameXmlNode);

            XmlNode colorXmlNode = xmlDocument.CreateElement("LineColor");
            colorXmlNode.InnerText = dataSource.Color.ToString();
            lineXmlNode.AppendChild(colorXmlNode);

            linesList[0].AppendChild(lineXmlNode);
        }

        /// <summary>
        /// Cuts the path at its last dot, e.g. "run.afr" gives "run". With no dot, LastIndexOf
        /// returns -1 and Substring throws, so the path must contain one; a dot only in a folder
        /// name cuts inside that folder.
        /// </summary>
        private static string GetFilePathWithoutExtention(string filePath)
        {
            int index = filePath.LastIndexOf(".");
            return filePath.Substring(0, index);
        }

        /// <summary>
        /// Writes the sources as columns of a CSV file next to filePath with its extension
        /// replaced, has that CSV converted to .xls, then deletes the CSV. Titles form the header
        /// row, and each later row holds one sample index from every source.
        /// </summary>
        public static void WriteDataSourcesToExcelFile(string filePath, List<ChartDataSource> dataSourceList)
        {
            String fullFilePath = GetFilePathWithoutExtention(filePath);

            // Any existing .xls with the target name is removed before the conversion.
            if (File.Exists(fullFilePath + ".xls"))
            {
                File.Delete(fullFilePath + ".xls");
            }

            StreamWriter streamWriter = new StreamWriter(fullFilePath + ".csv");
            string dataLine = "";
            foreach (ChartDataSource dataSource in dataSourceList)
            {
                // Each title is followed by ", ", so two sources Gain_1 and Phase_1 give the
                // header "Gain_1, Phase_1, " with a trailing separator.
                dataLine += dataSource.Title + ", ";
            }
            streamWriter.WriteLine(dataLine);

            // The row count comes from the first source, so the list must not be empty and every
            // other source needs at least as many points as the first.
            for (int i = 0; i < dataSourceList[0].Data.Count; i++)
            {
                dataLine = "";

                foreach (ChartDataSource chartDataSource in dataSourceList)
                {
                    // Values are followed by "," with no space, unlike the header; values 1.5 and
                    // 2 give the row "1.5,2,".
                    dataLine += chartDataSource.Data[i].ToString() + ",";
                }

                streamWriter.WriteLine(dataLine);
            }

            // The writer is closed so the CSV is complete on disk before the converter reads it.
            streamWriter.Close();

            FenreRelExcelHandler excelHandler = new FenreRelExcelHandler();
            excelHandler.ConvertCsvToXls(fullFilePath + ".csv");

            // Only the .xls file remains once the temporary CSV is deleted.
            File.Delete(fullFilePath + ".csv");
        }
    }
}
