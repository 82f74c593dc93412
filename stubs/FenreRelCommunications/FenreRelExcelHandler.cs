// Stand-in for the maker's missing library FenreRelCommunications: FenreRelExcelHandler, which
// exports and imports the oscilloscope's recorded data as CSV and turns a CSV into an .xls. The
// .xls work is handed on to the NPOI package. See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace FenreRelCommunications
{
    /// <summary>
    /// The oscilloscope file (.csv) that WriteToExcel writes and ReadFromExcelFile reads:
    /// line 1 names the settings, line 2 holds them (period index, period [sec], gap index, sort,
    /// single, trigger type, trigger position, trigger value); line 3 has two titles per channel,
    /// "X" and the channel's label; then one line per sample with X and Y of each channel. A
    /// column that runs out of samples is left empty.
    /// </summary>
    public class FenreRelExcelHandler
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        /// <summary>
        /// Writes the capture the chart saved, the first m_countNumber[0] values of
        /// Parameter.xAxisDataOrignal and m_countNumber[1] of yAxisDataOrignal, each holding the
        /// pNameNum channels one after another, with the recording settings and the labels.
        /// </summary>
        public static void WriteToExcel(string filePath)
        {
            int channels = Parameter.pNameNum;
            using (StreamWriter writer = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                writer.WriteLine("RecordingPeriod,Period[sec],RecordingGap,Sort,Single,TriggerType,TriggerPosition,TriggerValue");
                writer.WriteLine(string.Join(",",
                    Parameter.choiceIndex[0].ToString(Invariant),
                    Parameter.osciTimes.ToString("R", Invariant),
                    Parameter.choiceIndex[1].ToString(Invariant),
                    Parameter.choiceIndex[2].ToString(Invariant),
                    Parameter.choiceIndex[3].ToString(Invariant),
                    Parameter.choiceIndex[4].ToString(Invariant),
                    Parameter.choiceIndex[5].ToString(Invariant),
                    Parameter.triggerValue));

                string[] titles = new string[2 * channels];
                for (int c = 0; c < channels; c++)
                {
                    titles[2 * c] = "X";
                    titles[2 * c + 1] = Parameter.pNameDes[c];
                }
                writer.WriteLine(string.Join(",", titles));

                int xPerChannel = channels == 0 ? 0 : Parameter.m_countNumber[0] / channels;
                int yPerChannel = channels == 0 ? 0 : Parameter.m_countNumber[1] / channels;
                string[] cells = new string[2 * channels];
                for (int i = 0; i < Math.Max(xPerChannel, yPerChannel); i++)
                {
                    for (int c = 0; c < channels; c++)
                    {
                        cells[2 * c] = i < xPerChannel ? Parameter.xAxisDataOrignal[c * xPerChannel + i].ToString("R", Invariant) : "";
                        cells[2 * c + 1] = i < yPerChannel ? Parameter.yAxisDataOrignal[c * yPerChannel + i].ToString("R", Invariant) : "";
                    }
                    writer.WriteLine(string.Join(",", cells));
                }
            }
        }

        /// <summary>
        /// Reads a file written by WriteToExcel: the channels go to Parameter.xAxisDataNew2..5 /
        /// yAxisDataNew2..5, their count and labels to pNameNum and pNameDes, the settings to
        /// choiceIndex, osciTimes, triggerValue and osciList1 (period index, period [sec]); then
        /// readOK is raised for the page to apply them.
        /// </summary>
        public static void ReadFromExcelFile(string filePath)
        {
            string[] lines = File.ReadAllLines(filePath);

            string[] settings = lines[1].Split(',');
            Parameter.choiceIndex[0] = int.Parse(settings[0], Invariant);
            Parameter.osciTimes = double.Parse(settings[1], Invariant);
            for (int i = 1; i <= 5; i++)
            {
                Parameter.choiceIndex[i] = int.Parse(settings[i + 1], Invariant);
            }
            Parameter.triggerValue = settings[7];
            Parameter.osciList1.Clear();
            Parameter.osciList1.Add(Parameter.choiceIndex[0]);
            Parameter.osciList1.Add(Parameter.osciTimes);

            string[] titles = lines[2].Split(',');
            int channels = titles.Length / 2;
            Parameter.pNameNum = channels;
            for (int c = 0; c < Parameter.pNameDes.Length; c++)
            {
                Parameter.pNameDes[c] = c < channels ? titles[2 * c + 1] : "";
            }

            List<double>[] xLists = { Parameter.xAxisDataNew2, Parameter.xAxisDataNew3, Parameter.xAxisDataNew4, Parameter.xAxisDataNew5 };
            List<double>[] yLists = { Parameter.yAxisDataNew2, Parameter.yAxisDataNew3, Parameter.yAxisDataNew4, Parameter.yAxisDataNew5 };
            for (int c = 0; c < xLists.Length; c++)
            {
                xLists[c].Clear();
                yLists[c].Clear();
            }
            for (int l = 3; l < lines.Length; l++)
            {
                string[] cells = lines[l].Split(',');
                for (int c = 0; c < channels; c++)
                {
                    if (cells[2 * c] != "")
                    {
                        xLists[c].Add(double.Parse(cells[2 * c], Invariant));
                    }
                    if (cells[2 * c + 1] != "")
                    {
                        yLists[c].Add(double.Parse(cells[2 * c + 1], Invariant));
                    }
                }
            }

            Parameter.readOK = true;
        }

        /// <summary>
        /// Writes the rows of the CSV into the first sheet of an .xls of the same name beside it;
        /// a cell that reads as a number becomes a number, an empty one is left out.
        /// </summary>
        public void ConvertCsvToXls(string csvFilePath)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Sheet1");

            string[] lines = File.ReadAllLines(csvFilePath);
            for (int r = 0; r < lines.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                string[] cells = lines[r].Split(',');
                for (int c = 0; c < cells.Length; c++)
                {
                    string text = cells[c].Trim();
                    double number;
                    if (text == "")
                    {
                        continue;
                    }
                    if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                    {
                        row.CreateCell(c).SetCellValue(number);
                    }
                    else
                    {
                        row.CreateCell(c).SetCellValue(text);
                    }
                }
            }

            using (FileStream stream = new FileStream(Path.ChangeExtension(csvFilePath, ".xls"), FileMode.Create))
            {
                workbook.Write(stream);
            }
        }
    }
}
