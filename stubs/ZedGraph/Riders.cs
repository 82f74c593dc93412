// Stand-in for the maker's additions to ZedGraph (missing; the NuGet ZedGraph 5.2.1 is used as it
// is): the riders, points that sit on the curves and are dragged along X, and their kinds. See
// README.md.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZedGraph
{
    /// <summary>
    /// The kind of riders. Each spelling the charts, the menu and the graph files use is an alias
    /// of the one value it means, so Enum.TryParse finds them all, and Connected (Sync) comes
    /// before Independent (Independ).
    /// </summary>
    public enum GraphRidersType
    {
        None = 0,
        none = None,
        NoRiders = None,
        DontShowRiders = None,

        Connected = 1,
        Sync = Connected,
        passive = Connected,
        ShowConnectedRiders = Connected,
        YRiders = Connected,
        Horizontal = Connected,

        Independent = 2,
        Independ = Independent,
        active = Independent,
        ShowIndependentRiders = Independent,
        XRiders = Independent,
        Vertical = Independent,
    }

    public class Riders_XForAllCurvesNotFound_Exception : Exception
    {
        public Riders_XForAllCurvesNotFound_Exception()
            : base("The curves share no X value for the riders.")
        {
        }
    }

    /// <summary>
    /// One rider per curve: a dot on the curve's point nearest to RidersPositions[i]. The left
    /// mouse button drags a rider along its curve; Independent riders move one at a time,
    /// Connected ones all go to the X the dragged one reaches.
    /// </summary>
    public class Riders
    {
        // How near, in pixels, the pointer must be to a rider to take it.
        private const float GrabDistance = 5;

        private readonly GraphPane m_Pane;
        private readonly GraphRidersType m_Type;
        private readonly PaintObj m_Dots;
        private List<double> m_Positions;
        // Index of the curve whose rider is dragged, -1 while none is.
        private int m_DraggedCurve = -1;

        /// <summary>
        /// The riders start together on the X that all curves have nearest to the middle of the
        /// visible range; throws when the curves have no X in common.
        /// </summary>
        public Riders(GraphPane pane, GraphRidersType type)
        {
            m_Pane = pane;
            m_Type = type;
            HashSet<double> sharedX = null;
            foreach (CurveItem curve in pane.CurveList)
            {
                HashSet<double> curveX = new HashSet<double>();
                for (int i = 0; i < curve.Points.Count; i++)
                {
                    curveX.Add(curve.Points[i].X);
                }
                if (sharedX == null)
                {
                    sharedX = curveX;
                }
                else
                {
                    sharedX.IntersectWith(curveX);
                }
            }
            if (sharedX != null && sharedX.Count == 0)
            {
                throw new Riders_XForAllCurvesNotFound_Exception();
            }

            double middle = (pane.XAxis.Scale.Min + pane.XAxis.Scale.Max) / 2;
            double start = sharedX == null ? middle : sharedX.OrderBy(x => Math.Abs(x - middle)).First();
            m_Positions = Enumerable.Repeat(start, pane.CurveList.Count).ToList();
            m_Dots = new PaintObj(DrawDots);
            m_Pane.GraphObjList.Add(m_Dots);
        }

        /// <summary>The riders' X positions, one per curve. Setting null keeps the current ones.</summary>
        public List<double> RidersPositions
        {
            get { return new List<double>(m_Positions); }
            set
            {
                if (value != null)
                {
                    m_Positions = new List<double>(value);
                }
            }
        }

        /// <summary>Removes the riders from the pane.</summary>
        public void Clear()
        {
            m_Pane.GraphObjList.Remove(m_Dots);
            m_DraggedCurve = -1;
        }

        /// <summary>
        /// The riders keep their points: they are drawn from them at each paint, so the new scale
        /// needs nothing more.
        /// </summary>
        public void ZoomEventHandler(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
        }

        /// <summary>Takes a rider when the left button is pressed on it.</summary>
        public bool Marker_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            m_DraggedCurve = e.Button == MouseButtons.Left ? RiderAt(e.Location) : -1;
            return m_DraggedCurve >= 0;
        }

        /// <summary>
        /// Moves the taken rider to its curve's point nearest to the pointer's X (and, for
        /// Connected riders, the others to the same X); returns true when the chart needs
        /// repainting. isCursorChanged tells whether the pointer is on a rider or dragging one.
        /// </summary>
        public bool Marker_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e, ref bool isCursorChanged)
        {
            if (m_DraggedCurve < 0 || m_DraggedCurve >= m_Pane.CurveList.Count)
            {
                isCursorChanged = RiderAt(e.Location) >= 0;
                return false;
            }

            double x;
            m_Pane.ReverseTransform(new PointF(e.X, e.Y), out x, out _);
            PointPair point = NearestPoint(m_Pane.CurveList[m_DraggedCurve], x);
            if (point != null)
            {
                for (int i = 0; i < m_Positions.Count; i++)
                {
                    if (i == m_DraggedCurve || m_Type == GraphRidersType.Connected)
                    {
                        m_Positions[i] = point.X;
                    }
                }
            }
            isCursorChanged = true;
            return true;
        }

        /// <summary>Lets go of the taken rider; false when none was taken.</summary>
        public bool Marker_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            bool wasDragging = m_DraggedCurve >= 0;
            m_DraggedCurve = -1;
            return wasDragging;
        }

        private void DrawDots(Graphics g, GraphPane pane, float scaleFactor)
        {
            float radius = 4 * scaleFactor;
            for (int i = 0; i < m_Positions.Count && i < pane.CurveList.Count; i++)
            {
                PointF dot;
                if (DotOf(i, out dot))
                {
                    using (Brush brush = new SolidBrush(pane.CurveList[i].Color))
                    {
                        g.FillEllipse(brush, dot.X - radius, dot.Y - radius, 2 * radius, 2 * radius);
                    }
                }
            }
        }

        private int RiderAt(Point pointer)
        {
            for (int i = 0; i < m_Positions.Count && i < m_Pane.CurveList.Count; i++)
            {
                PointF dot;
                if (DotOf(i, out dot) && Math.Abs(dot.X - pointer.X) <= GrabDistance && Math.Abs(dot.Y - pointer.Y) <= GrabDistance)
                {
                    return i;
                }
            }
            return -1;
        }

        // The pixel position of the rider of curve i; false when the curve has no points.
        private bool DotOf(int i, out PointF dot)
        {
            CurveItem curve = m_Pane.CurveList[i];
            PointPair point = NearestPoint(curve, m_Positions[i]);
            dot = point == null ? PointF.Empty
                : m_Pane.GeneralTransform(point.X, point.Y, curve.IsY2Axis ? CoordType.AxisXY2Scale : CoordType.AxisXYScale);
            return point != null;
        }

        private static PointPair NearestPoint(CurveItem curve, double x)
        {
            PointPair nearest = null;
            for (int i = 0; i < curve.Points.Count; i++)
            {
                if (nearest == null || Math.Abs(curve.Points[i].X - x) < Math.Abs(nearest.X - x))
                {
                    nearest = curve.Points[i];
                }
            }
            return nearest;
        }
    }
}
