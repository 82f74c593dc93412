/*
 * Checks MarkerData.IsSameData against Markers placed on a 400 by 300 pane. Vertical markers must
 * match on X only and other types on Y only. The marker type must also agree, and a null Markers
 * matches only a MarkerData of type None.
 */
using System.Drawing;
using OscilloscopeLibrary;
using Xunit;
using ZedGraph;

namespace OscilloscopeLibrary.Tests
{
    public class MarkerDataTests
    {
        // Major at (1, 2), minor at (3, 4).
        private static Markers PlaceMarkers(GraphMarkersType type)
        {
            GraphPane pane = new GraphPane(new RectangleF(0, 0, 400, 300), "", "", "");
            return new Markers(pane, type, 1, 2, 3, 4);
        }

        [Fact]
        public void VerticalMarkersAreComparedByXOnly()
        {
            Markers markers = PlaceMarkers(GraphMarkersType.Vertical);

            // MajorY 7 and MinorY 8 differ from the placed 2 and 4 yet still match, because Y is
            // ignored for vertical markers; changing MinorX from 3 to 5 breaks the match.
            Assert.True(new MarkerData { MarkersType = GraphMarkersType.Vertical, MajorX = 1, MinorX = 3, MajorY = 7, MinorY = 8 }.IsSameData(markers));
            Assert.False(new MarkerData { MarkersType = GraphMarkersType.Vertical, MajorX = 1, MinorX = 5, MajorY = 2, MinorY = 4 }.IsSameData(markers));
        }

        [Fact]
        public void OtherMarkersAreComparedByYOnly()
        {
            Markers markers = PlaceMarkers(GraphMarkersType.Horizontal);

            // Here X values 7 and 8 are ignored and Y 2, 4 match, while MajorY 6 against the
            // placed 2 fails.
            Assert.True(new MarkerData { MarkersType = GraphMarkersType.Horizontal, MajorX = 7, MinorX = 8, MajorY = 2, MinorY = 4 }.IsSameData(markers));
            Assert.False(new MarkerData { MarkersType = GraphMarkersType.Horizontal, MajorX = 1, MinorX = 3, MajorY = 6, MinorY = 4 }.IsSameData(markers));
        }

        [Fact]
        public void TypeMustMatchAndNoMarkersMatchOnlyNone()
        {
            // Every coordinate equals the placed ones, so only the Horizontal against Vertical
            // type mismatch makes this false.
            Assert.False(new MarkerData { MarkersType = GraphMarkersType.Horizontal, MajorX = 1, MinorX = 3, MajorY = 2, MinorY = 4 }.IsSameData(PlaceMarkers(GraphMarkersType.Vertical)));
            Assert.True(new MarkerData { MarkersType = GraphMarkersType.None }.IsSameData(null));
            Assert.False(new MarkerData { MarkersType = GraphMarkersType.Vertical }.IsSameData(null));
        }
    }
}
