// Stand-in for the maker's additions to ZedGraph (missing; the NuGet ZedGraph 5.2.1 is used as it
// is): the members the charts use on ZedGraphControl for linked X axes, measuring, the markers'
// cursors, the zoom rectangle, copying a pane and restoring the scale. See README.md.
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ZedGraph
{
    public static class ZedGraphControlExtensions
    {
        private class ControlState
        {
            public bool IsConnectedX;
            public bool IsMeasuring;
            public bool IsSizeWECursor;
            public bool IsSizeNSCursor;
            public bool IsCursorHooked;
        }

        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        private static readonly ConditionalWeakTable<ZedGraphControl, ControlState> s_States = new ConditionalWeakTable<ZedGraphControl, ControlState>();

        extension(ZedGraphControl control)
        {
            /// <summary>Whether the chart's X axis is linked to the other charts.</summary>
            public bool IsConnectedX
            {
                get { return s_States.GetOrCreateValue(control).IsConnectedX; }
                set { s_States.GetOrCreateValue(control).IsConnectedX = value; }
            }

            /// <summary>Whether the chart is measuring (its presses and releases are not forwarded).</summary>
            public bool IsMeasuring
            {
                get { return s_States.GetOrCreateValue(control).IsMeasuring; }
                set { s_States.GetOrCreateValue(control).IsMeasuring = value; }
            }

            /// <summary>Shows the west-east sizing cursor (over a vertical marker or a rider).</summary>
            public bool IsSizeWECursor
            {
                set
                {
                    s_States.GetOrCreateValue(control).IsSizeWECursor = value;
                    ShowSizeCursor(control);
                }
            }

            /// <summary>Shows the north-south sizing cursor (over a horizontal marker).</summary>
            public bool IsSizeNSCursor
            {
                set
                {
                    s_States.GetOrCreateValue(control).IsSizeNSCursor = value;
                    ShowSizeCursor(control);
                }
            }

            /// <summary>
            /// The width and height, in scale units, of the zoom rectangle being dragged; false
            /// when no zoom drag is under way.
            /// </summary>
            public bool GetDragRectDelta(out double dx, out double dy)
            {
                dx = 0;
                dy = 0;
                GraphPane pane = (GraphPane)typeof(ZedGraphControl).GetField("_dragPane", Private).GetValue(control);
                if (pane == null || !(bool)typeof(ZedGraphControl).GetField("_isZooming", Private).GetValue(control))
                {
                    return false;
                }
                double startX, startY, endX, endY;
                pane.ReverseTransform((Point)typeof(ZedGraphControl).GetField("_dragStartPt", Private).GetValue(control), out startX, out startY);
                pane.ReverseTransform((Point)typeof(ZedGraphControl).GetField("_dragEndPt", Private).GetValue(control), out endX, out endY);
                dx = Math.Abs(endX - startX);
                dy = Math.Abs(endY - startY);
                return true;
            }

            /// <summary>Puts the image of the pane on the clipboard.</summary>
            public void CopyToClip(GraphPane pane)
            {
                using (Bitmap image = pane.GetImage())
                {
                    Clipboard.SetImage(image);
                }
            }

            /// <summary>Runs the control's own press handling (zoom, pan) for an event of a linked chart.</summary>
            public void MouseDownEventSimulation(ZedGraphControl sender, MouseEventArgs e)
            {
                RunOwnHandler(control, "ZedGraphControl_MouseDown", "MouseDownEvent", sender, e);
            }

            /// <summary>Runs the control's own release handling for an event of a linked chart.</summary>
            public void MouseUpEventSimulation(ZedGraphControl sender, MouseEventArgs e)
            {
                RunOwnHandler(control, "ZedGraphControl_MouseUp", "MouseUpEvent", sender, e);
            }

            /// <summary>Runs the control's own move handling for an event of a linked chart.</summary>
            public void MouseMoveEventSimulation(ZedGraphControl sender, MouseEventArgs e)
            {
                RunOwnHandler(control, "ZedGraphControl_MouseMove", "MouseMoveEvent", sender, e);
            }

            /// <summary>
            /// Fits the pane's axes to its data. With isZoomStep the stock RestoreScale runs: the
            /// old scale goes on the zoom stack, to be undone, and ZoomEvent is raised. Without it
            /// the zoom stack and ZoomEvent are left alone, so a chart that refits itself as curves
            /// arrive can still tell from the stack whether the user has zoomed.
            /// </summary>
            public void RestoreScale(GraphPane pane, bool isZoomStep)
            {
                if (isZoomStep)
                {
                    control.RestoreScale(pane);
                    return;
                }
                using (Graphics g = control.CreateGraphics())
                {
                    pane.XAxis.ResetAutoScale(pane, g);
                    pane.X2Axis.ResetAutoScale(pane, g);
                    foreach (YAxis axis in pane.YAxisList)
                    {
                        axis.ResetAutoScale(pane, g);
                    }
                    foreach (Y2Axis axis in pane.Y2AxisList)
                    {
                        axis.ResetAutoScale(pane, g);
                    }
                }
                control.Invalidate();
            }
        }

        // ZedGraph sets its own cursor on every move, after the chart's MouseMoveEvent where the
        // flags are set, so a handler that runs after ZedGraph's puts the sizing cursor back.
        private static void ShowSizeCursor(ZedGraphControl control)
        {
            ControlState state = s_States.GetOrCreateValue(control);
            if (!state.IsCursorHooked)
            {
                // ZedGraphControl hides Control.MouseMove behind an event it never raises.
                ((Control)control).MouseMove += delegate { ShowSizeCursor(control); };
                state.IsCursorHooked = true;
            }
            if (state.IsSizeWECursor)
            {
                control.Cursor = Cursors.SizeWE;
            }
            else if (state.IsSizeNSCursor)
            {
                control.Cursor = Cursors.SizeNS;
            }
        }

        // The control's mouse handlers are protected. The chart's MouseDownEvent (Up, Move)
        // callback is held back meanwhile: the charts answer it with "handled" while they replay
        // an event, which would stop ZedGraph before its zoom or pan.
        private static void RunOwnHandler(ZedGraphControl control, string handler, string callback, ZedGraphControl sender, MouseEventArgs e)
        {
            FieldInfo callbackField = typeof(ZedGraphControl).GetField(callback, Private);
            object heldBack = callbackField.GetValue(control);
            callbackField.SetValue(control, null);
            try
            {
                typeof(ZedGraphControl).GetMethod(handler, Private).Invoke(control, new object[] { sender, e });
            }
            finally
            {
                callbackField.SetValue(control, heldBack);
            }
        }
    }
}
