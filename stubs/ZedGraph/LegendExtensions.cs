// Stand-in for the maker's additions to ZedGraph (missing; the NuGet ZedGraph 5.2.1 is used as it
// is): the legend's values of the curves where the major marker crosses them. See README.md.
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace ZedGraph
{
    public static class LegendExtensions
    {
        private static readonly ConditionalWeakTable<Legend, List<string>> s_Values = new ConditionalWeakTable<Legend, List<string>>();

        extension(Legend legend)
        {
            /// <summary>
            /// One value per curve, in CurveList order, shown while markers are on the pane; null
            /// removes them. The curves' labels stay as they are.
            /// </summary>
            public List<string> CurvsPositionForMarkers
            {
                set
                {
                    s_Values.Remove(legend);
                    if (value != null)
                    {
                        s_Values.Add(legend, new List<string>(value));
                    }
                }
            }
        }

        /// <summary>
        /// Draws the values beside the curves: one line per curve, in the curve's colour and the
        /// legend's font, at the top left of the chart. The stock legend lists only curves with a
        /// label, and the charts give their curves empty labels, so the values get their own place.
        /// </summary>
        internal static void DrawValues(Graphics g, GraphPane pane, float scaleFactor)
        {
            List<string> values;
            if (!s_Values.TryGetValue(pane.Legend, out values))
            {
                return;
            }

            FontSpec font = new FontSpec(pane.Legend.FontSpec);
            font.Border.IsVisible = false;
            font.Fill.IsVisible = false;
            float lineHeight = font.GetHeight(scaleFactor);
            RectangleF chart = pane.Chart.Rect;
            for (int i = 0; i < values.Count && i < pane.CurveList.Count; i++)
            {
                font.FontColor = pane.CurveList[i].Color;
                font.Draw(g, pane, values[i], chart.Left + lineHeight / 2, chart.Top + lineHeight / 2 + i * lineHeight,
                    AlignH.Left, AlignV.Top, scaleFactor);
            }
        }
    }
}
