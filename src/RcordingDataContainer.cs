/*
 * Carries the settings of one recording as public fields with no logic of its own: a list of
 * integers for the recorded parameters, the sampling period with its units and a gap, five trigger
 * values, the chart layout and a template file path.
 */
using System.Collections.Generic;

using System.Runtime.Serialization.Json;

using FenreRelCommunications;

using FenreRelServoForUserTools;
using FenreRelUserControl;


namespace OscilloscopeLibrary
{
    public class RcordingDataContainer
    {
        public List<int> RecordingParameters;
        
        public double Period;
        public string PeriodUnits;
        public double Gap;

        public int TriggerSource;
        public int TriggerType;
        public int TriggerMask;
        public int TriggerValue;
        public int TriggerPosition;

        public List<ChartData> ChartDataList;

        public string TemplateFilePath;
    }

}
