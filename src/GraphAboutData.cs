namespace OscilloscopeLibrary
{
    /// <summary>
    /// The about block of a graph file: what was recorded, when, on which controller and for whom.
    /// </summary>
    public class GraphAboutData
    {
        public string GraphComment { get; set; } = "";
        public string RecordingTime { get; set; } = "";
        public string ControllerType { get; set; } = "";
        public string ControllerFwVersion { get; set; } = "";
        public string UserName { get; set; } = "";
        public string ClientName { get; set; } = "";
        public string ProjectName { get; set; } = "";
    }
}
