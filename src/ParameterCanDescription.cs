/*
 * Converts between a packed integer CAN description and a ParameterData object, in both
 * directions. Unpacking splits the integer into message code, axis and index bit fields, then
 * looks the code up in the shared controller data container. Packing hands the same fields to
 * FenreRelCanDescriptionBuilder. ParameterData then renders those fields as a display name.
 */
using System;

using FenreRelServoForUserTools;

namespace OscilloscopeLibrary
{
    public class ParameterCanDescriptionHandler
    {
        public static ParameterData ParameterDataFromCanDescription(int canDescription)
        {
            // Bits 16 to 27 hold the array index, bits 10 to 12 hold the axis number and bits 0 to
            // 8 hold the message code.
            const int ParameterIndexMask = 0x0FFF0000;
            const int ParameterAxisMask = 0x1C00;
            const int ParameterCanMessageMask = 0x1FF;

            ParameterData parameterData = new ParameterData();

            int canCode = canDescription & ParameterCanMessageMask;
            // An unknown code gives null rather than a partly filled object.
            if (FenreRelControllerDataContainer.Instance.CanCodeToData.ContainsKey(canCode) == false)
            {
                return null;
            }

            parameterData.ParameterFullData = FenreRelControllerDataContainer.Instance.CanCodeToData[canCode];
            // An entry with an empty mnemonic is treated as unusable and also gives null.
            if (parameterData.ParameterFullData.Mnemonic == "")
            {
                return null;
            }

            int axisIndex = (canDescription & ParameterAxisMask) >> 10;
            parameterData.ParameterIndex = (canDescription & ParameterIndexMask) >> 16;
            // Axis numbers 0 to 7 become the letters A to H. For 0x00030805 the code is 5, the
            // axis is 0x0800 >> 10 = 2, giving C, and the index is 3.
            char newAxis = Convert.ToChar(Convert.ToByte('A') + axisIndex);
            parameterData.ParameterAxis = newAxis.ToString();

            return parameterData;
        }

        public static int CanDescriptionFromParameterData(ParameterData parameterData)
        {
            // Returns 0 for null input, missing controller data or an empty mnemonic, the same
            // cases the unpacking side rejects.
            if (parameterData == null || parameterData.ParameterFullData == null || parameterData.ParameterFullData.Mnemonic == "")
            {
                return 0;
            }

            return FenreRelCanDescriptionBuilder.GetCanDescription(parameterData.ParameterAxis, parameterData.ParameterFullData.CANCode, parameterData.ParameterFullData.IsArray, parameterData.ParameterIndex);
        }
    }

    public class ParameterData
    {
        public int ParameterIndex { get; set; }
        public string ParameterAxis { get; set; }
        /// <summary>
        /// Gives the mnemonic alone, or the mnemonic with the index in brackets for array
        /// parameters. It requires ParameterFullData to be set.
        /// </summary>
        public string ParameterName 
        { 
            get 
            {
                string paramName = ParameterFullData.Mnemonic;
                if (ParameterFullData.IsArray == FenreRelControllerData.BoolData.True)
                {
                    paramName += "[" + ParameterIndex.ToString() + "]";
                }
                return paramName;
            } 
        }
        public FenreRelControllerData ParameterFullData { get; set; }

        /// <summary>
        /// Gives the same name as ParameterName followed by a dash and the axis, for example
        /// X[3]-C. It is empty when no controller data is attached.
        /// </summary>
        public override string ToString()
        {
            if (ParameterFullData == null)
            {
                return "";
            }
            string paramName = ParameterFullData.Mnemonic;
            if (ParameterFullData.IsArray == FenreRelControllerData.BoolData.True)
            {
                paramName += "[" + ParameterIndex.ToString() + "]";
            }
            paramName += "-" + ParameterAxis;
            return paramName;
        }
    }
}
