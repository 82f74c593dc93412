/*
 * A rectangle given by its four edges. Width and Height are computed from the edges and come out
 * negative when Right is less than Left or Bottom is less than Top.
 */
namespace OscilloscopeLibrary
{
    public class ZoomRect
    {
        #region Public Fields

        public double Left;
        public double Top;
        public double Right;
        public double Bottom;

        #endregion Public Fields

        #region Public Properties

        public double Width { get { return Right - Left; } }

        public double Height { get { return Bottom - Top; } }

        #endregion Public Properties
    }
}
