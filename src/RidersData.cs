/*
 * Pairs a rider type with the X positions of the riders of that type on a graph.
 */
using System.Collections.Generic;
using ZedGraph;

namespace OscilloscopeLibrary
{
    public class RidersData
    {
        public GraphRidersType RiderType { get; set; }
        public List<double> RidersXPosition { get; set; }
    }
}
