/*
 * Runs a parameter through ParameterCanDescriptionHandler and back: UA at index 3 on axis C is
 * encoded to an int and decoded. The decoded name keeps the index, and ToString appends the axis
 * after a dash. An unrecognised code decodes to null, and an empty ParameterData encodes to 0.
 */
using FenreRelServoForUserTools;
using OscilloscopeLibrary;
using Xunit;

namespace OscilloscopeLibrary.Tests
{
    public class ParameterCanDescriptionTests
    {
        [Fact]
        public void DescriptionDecodesBackToMnemonicAxisAndIndex()
        {
            // The full data is looked up by the mnemonic UA in the controller data container, so
            // UA must be present there for the test to run.
            ParameterData arrayParameter = new ParameterData
            {
                ParameterAxis = "C",
                ParameterIndex = 3,
                ParameterFullData = FenreRelControllerDataContainer.Instance.MnemonicToData["UA"],
            };

            int description = ParameterCanDescriptionHandler.CanDescriptionFromParameterData(arrayParameter);
            ParameterData decoded = ParameterCanDescriptionHandler.ParameterDataFromCanDescription(description);

            Assert.Equal("UA[3]-C", decoded.ToString());
            Assert.Equal("UA[3]", decoded.ParameterName);
        }

        [Fact]
        public void UnknownCodeAndMissingDataGiveNothing()
        {
            Assert.Null(ParameterCanDescriptionHandler.ParameterDataFromCanDescription(0x1FF));
            Assert.Equal(0, ParameterCanDescriptionHandler.CanDescriptionFromParameterData(new ParameterData()));
        }
    }
}
