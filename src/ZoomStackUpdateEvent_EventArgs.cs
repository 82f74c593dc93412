/*
 * Wraps a ZedGraph ZoomStateStack for zoom stack update events; the constructor stores the given
 * reference as it is, including null.
 */
using System.Windows.Forms;
using ZedGraph;

namespace OscilloscopeLibrary
{
    public class ZoomStackUpdateEvent_EventArgs
    {
        public ZoomStateStack ZoomStateStackUpdate { get;  set; }   

        public ZoomStackUpdateEvent_EventArgs(ZoomStateStack zoomStateStackUpdate)
        {
            ZoomStateStackUpdate = zoomStateStackUpdate;
        }
    }

   
}
