/*
 * Bundles a MarkerData with a string of Y positions, both set by the constructor and exposed as
 * public fields.
 */
namespace OscilloscopeLibrary
{
    public class CurrentMarkerDataEvent_Args
    {
        #region Public Fields

        public MarkerData CurrentMarkerData;
        public string YPositionsList;

        #endregion Public Fields

        #region Public Constructors

        public CurrentMarkerDataEvent_Args(MarkerData currentMarkerData, string yPositionsList)
        {
            CurrentMarkerData = currentMarkerData;
            YPositionsList = yPositionsList;
        }

        #endregion Public Constructors
    }
}
