// Stand-in for the maker's additions to ZedGraph (missing; the NuGet ZedGraph 5.2.1 is used as it
// is): a helper of the riders and the legend's marker values. See README.md.
using System;
using System.Drawing;

namespace ZedGraph
{
    /// <summary>
    /// A graph object that a callback draws, in front of the curves and clipped to the chart. It
    /// draws from the current state at each paint, so it follows zoom and drag by itself.
    /// </summary>
    internal class PaintObj : GraphObj
    {
        private readonly Action<Graphics, GraphPane, float> m_Paint;

        public PaintObj(Action<Graphics, GraphPane, float> paint)
        {
            m_Paint = paint;
            ZOrder = ZOrder.A_InFront;
            IsClippedToChartRect = true;
        }

        public override void Draw(Graphics g, PaneBase pane, float scaleFactor)
        {
            m_Paint(g, (GraphPane)pane, scaleFactor);
        }

        // No image-map area.
        public override void GetCoords(PaneBase pane, Graphics g, float scaleFactor, out string shape, out string coords)
        {
            shape = string.Empty;
            coords = string.Empty;
        }
    }
}
