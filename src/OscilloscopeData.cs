/*
 * Enumerations for chart interaction modes, whose bit values 1, 2, 4 and 8 can be combined with
 * OR, and for choosing zoom axes.
 */
namespace OscilloscopeLibrary
{
    public enum ChartVisualModeTypes
    {
        Zoom = 1,
        Pan = 2,
        Measurment = 4,
        ConnectedX = 8
    }

    public enum ChartZoomTypes
    {
        XY,
        X,
        Y
    }

    internal enum ZoomMode
    {
        XY,
        X,
        Y
    }
}
