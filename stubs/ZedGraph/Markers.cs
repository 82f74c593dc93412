// Stand-in for the maker's additions to ZedGraph (missing; the NuGet ZedGraph 5.2.1 is used as it
// is): the two measuring markers of a chart, their kinds and the event that reports them. See
// README.md.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZedGraph
{
    /// <summary>
    /// The kind of markers. The charts, the menu and the graph files spell the kinds in several
    /// ways; each spelling is an alias of the one value it means, so Enum.TryParse finds them all,
    /// and Vertical comes before Horizontal.
    /// </summary>
    public enum GraphMarkersType
    {
        None = 0,
        none = None,
        NoMarkers = None,
        DontShowMarkers = None,

        Vertical = 1,
        Vetical = Vertical,
        VertialMarkers = Vertical,
        VerticalMarkers = Vertical,
        ShowVerticalMarkers = Vertical,
        XMarkers = Vertical,
        x = Vertical,

        Horizontal = 2,
        HorizontalMarkers = Horizontal,
        ShowHorizontalMarkers = Horizontal,
        YMarkers = Horizontal,
        y = Horizontal,

        Cross = 3,
    }

    public delegate void MarkersDeltaChangedEvent(object sender, MarkersDeltaChanged_EventArgs e);

    public class MarkersDeltaChanged_EventArgs : EventArgs
    {
        public MarkersDeltaChanged_EventArgs(PointPair majorLocation, double deltaBetweenMarkers, List<double> majorMarkerCurvsCrossPoints)
        {
            MajorLocation = majorLocation;
            DeltaBetweenMarkers = deltaBetweenMarkers;
            MajorMarkerCurvsCrossPoints = majorMarkerCurvsCrossPoints;
        }

        /// <summary>The major marker's position, in scale units.</summary>
        public PointPair MajorLocation { get; private set; }

        /// <summary>The distance between the two markers along their axis.</summary>
        public double DeltaBetweenMarkers { get; private set; }

        /// <summary>
        /// Per curve, where the major marker crosses it: the curve's Y for vertical markers, its X
        /// for horizontal ones, NaN for a curve it does not cross. Null when it crosses none.
        /// </summary>
        public List<double> MajorMarkerCurvsCrossPoints { get; private set; }
    }

    /// <summary>
    /// A major (solid) and a minor (dashed) marker line on a pane: vertical lines at MajorX and
    /// MinorX for the Vertical kind, horizontal lines at MajorY and MinorY for the others. The left
    /// mouse button drags either line.
    /// </summary>
    public class Markers
    {
        // How near, in pixels, the pointer must be to a line to take it.
        private const float GrabDistance = 4;

        private readonly GraphPane m_Pane;
        private readonly PaintObj m_LegendValues;
        private LineObj m_MajorLine;
        private LineObj m_MinorLine;
        // null while no line is dragged, true for the major line, false for the minor one.
        private bool? m_IsMajorDragged;

        public event MarkersDeltaChangedEvent MarkersDeltaChanged;

        public Markers(GraphPane pane, GraphMarkersType type)
            : this(pane, type, 0, 0, 0, 0)
        {
        }

        /// <summary>
        /// Four zeros, which the template files store for markers without a place, put the markers
        /// inside the current scale like the two-argument constructor.
        /// </summary>
        public Markers(GraphPane pane, GraphMarkersType type, double majorX, double majorY, double minorX, double minorY)
        {
            m_Pane = pane;
            MarkersType = type;
            MajorX = majorX;
            MajorY = majorY;
            MinorX = minorX;
            MinorY = minorY;
            m_LegendValues = new PaintObj(LegendExtensions.DrawValues);
            m_Pane.GraphObjList.Add(m_LegendValues);
            if (majorX == 0 && majorY == 0 && minorX == 0 && minorY == 0)
            {
                ResetPosition();
            }
            else
            {
                Redraw();
            }
        }

        public GraphMarkersType MarkersType { get; private set; }

        public double MajorX { get; private set; }

        public double MajorY { get; private set; }

        public double MinorX { get; private set; }

        public double MinorY { get; private set; }

        private bool IsVertical
        {
            get { return MarkersType == GraphMarkersType.Vertical; }
        }

        /// <summary>Removes the lines and the legend's marker values from the pane.</summary>
        public void Clear()
        {
            m_Pane.GraphObjList.Remove(m_MajorLine);
            m_Pane.GraphObjList.Remove(m_MinorLine);
            m_Pane.GraphObjList.Remove(m_LegendValues);
            m_IsMajorDragged = null;
        }

        /// <summary>Draws the lines again at the markers' positions, across the current scale.</summary>
        public void Redraw()
        {
            m_Pane.GraphObjList.Remove(m_MajorLine);
            m_Pane.GraphObjList.Remove(m_MinorLine);
            m_MajorLine = AddLine(IsVertical ? MajorX : MajorY, DashStyle.Solid);
            m_MinorLine = AddLine(IsVertical ? MinorX : MinorY, DashStyle.Dash);
        }

        /// <summary>Puts the major marker a third and the minor one two thirds into the visible range.</summary>
        public void ResetPosition()
        {
            Scale x = m_Pane.XAxis.Scale;
            Scale y = m_Pane.YAxis.Scale;
            MajorX = x.Min + (x.Max - x.Min) / 3;
            MinorX = x.Min + (x.Max - x.Min) * 2 / 3;
            MajorY = y.Min + (y.Max - y.Min) / 3;
            MinorY = y.Min + (y.Max - y.Min) * 2 / 3;
            Redraw();
            UpdateDeltaChanged();
        }

        /// <summary>Raises MarkersDeltaChanged with the markers' current values.</summary>
        public void UpdateDeltaChanged()
        {
            if (MarkersDeltaChanged != null)
            {
                double delta = IsVertical ? MinorX - MajorX : MinorY - MajorY;
                MarkersDeltaChanged(this, new MarkersDeltaChanged_EventArgs(new PointPair(MajorX, MajorY), Math.Abs(delta), CrossPoints()));
            }
        }

        /// <summary>The markers keep their positions; the lines are drawn again for the new scale.</summary>
        public void ZoomEventHandler(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            Redraw();
        }

        /// <summary>Takes a line when the left button is pressed on it.</summary>
        public bool Marker_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            m_IsMajorDragged = e.Button == MouseButtons.Left ? LineAt(e.Location) : null;
            return m_IsMajorDragged != null;
        }

        /// <summary>
        /// Moves the taken line to the pointer, kept inside the chart, and reports the new values;
        /// returns true when the chart needs repainting. isCursorChanged tells whether the pointer
        /// is on a line or dragging one.
        /// </summary>
        public bool Marker_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e, ref bool isCursorChanged)
        {
            if (m_IsMajorDragged == null)
            {
                isCursorChanged = LineAt(e.Location) != null;
                return false;
            }

            RectangleF chart = m_Pane.Chart.Rect;
            PointF point = new PointF(Math.Min(Math.Max(e.X, chart.Left), chart.Right), Math.Min(Math.Max(e.Y, chart.Top), chart.Bottom));
            double x, y;
            m_Pane.ReverseTransform(point, out x, out y);
            if (IsVertical && m_IsMajorDragged == true)
            {
                MajorX = x;
            }
            else if (IsVertical)
            {
                MinorX = x;
            }
            else if (m_IsMajorDragged == true)
            {
                MajorY = y;
            }
            else
            {
                MinorY = y;
            }
            Redraw();
            UpdateDeltaChanged();
            isCursorChanged = true;
            return true;
        }

        /// <summary>Lets go of the taken line; false when none was taken.</summary>
        public bool Marker_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            bool wasDragging = m_IsMajorDragged != null;
            m_IsMajorDragged = null;
            return wasDragging;
        }

        private LineObj AddLine(double position, DashStyle style)
        {
            LineObj line;
            if (IsVertical)
            {
                line = new LineObj(Color.Black, position, 0, position, 1);
                line.Location.CoordinateFrame = CoordType.XScaleYChartFraction;
            }
            else
            {
                line = new LineObj(Color.Black, 0, position, 1, position);
                line.Location.CoordinateFrame = CoordType.XChartFractionYScale;
            }
            line.Line.Style = style;
            line.ZOrder = ZOrder.A_InFront;
            line.IsClippedToChartRect = true;
            m_Pane.GraphObjList.Add(line);
            return line;
        }

        // true on the major line, false on the minor one, null on neither.
        private bool? LineAt(Point pointer)
        {
            if (!m_Pane.Chart.Rect.Contains(pointer))
            {
                return null;
            }
            if (PixelsTo(pointer, MajorX, MajorY) <= GrabDistance)
            {
                return true;
            }
            if (PixelsTo(pointer, MinorX, MinorY) <= GrabDistance)
            {
                return false;
            }
            return null;
        }

        private float PixelsTo(Point pointer, double x, double y)
        {
            PointF line = m_Pane.GeneralTransform(x, y, CoordType.AxisXYScale);
            return IsVertical ? Math.Abs(line.X - pointer.X) : Math.Abs(line.Y - pointer.Y);
        }

        // Interpolates each curve between the two points on either side of the major marker.
        private List<double> CrossPoints()
        {
            List<double> crossPoints = new List<double>();
            bool isAnyCrossed = false;
            foreach (CurveItem curve in m_Pane.CurveList)
            {
                double crossPoint = double.NaN;
                for (int i = 1; i < curve.Points.Count && double.IsNaN(crossPoint); i++)
                {
                    PointPair a = curve.Points[i - 1];
                    PointPair b = curve.Points[i];
                    if (IsVertical && a.X != b.X && (a.X - MajorX) * (b.X - MajorX) <= 0)
                    {
                        crossPoint = a.Y + (b.Y - a.Y) * (MajorX - a.X) / (b.X - a.X);
                    }
                    else if (!IsVertical && a.Y != b.Y && (a.Y - MajorY) * (b.Y - MajorY) <= 0)
                    {
                        crossPoint = a.X + (b.X - a.X) * (MajorY - a.Y) / (b.Y - a.Y);
                    }
                }
                isAnyCrossed |= !double.IsNaN(crossPoint);
                crossPoints.Add(crossPoint);
            }
            return isAnyCrossed ? crossPoints : null;
        }
    }
}
