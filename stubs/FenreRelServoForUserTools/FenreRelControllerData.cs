// Stand-in for the maker's missing library FenreRelServoForUserTools: the description of one drive
// command or parameter, and the categories that group them. See README.md.
using System.Collections.Generic;

namespace FenreRelServoForUserTools
{
    public class FenreRelControllerData
    {
        /// <summary>
        /// The callers spell the two values several ways; each spelling is an alias.
        /// </summary>
        public enum BoolData
        {
            False = 0,
            True = 1,
            FALSE = False,
            TRUE = True,
            _bIsFalse = False,
            _bIsTrue = True
        }

        public FenreRelControllerData()
        {
            Mnemonic = "";
        }

        public string Mnemonic { get; set; }
        public int CANCode { get; set; }
        public string Category { get; set; }
        public BoolData IsArray { get; set; }
        public int MaxArrayIndex { get; set; }
        public BoolData IsParameter { get; set; }
        public BoolData IsSaveToFlash { get; set; }
        public BoolData ReadOnly { get; set; }
        public BoolData IsAxisRelated { get; set; }
    }

    public class FenreRelMessageCategory
    {
        public FenreRelMessageCategory(string categoryName)
        {
            CategoryName = categoryName;
            MessagesList = new List<string>();
        }

        public string CategoryName { get; private set; }
        public List<string> MessagesList { get; private set; }

        /// <summary>
        /// The category combo boxes show the category object itself.
        /// </summary>
        public override string ToString()
        {
            return CategoryName;
        }
    }

    public static class FenreRelCanDescriptionBuilder
    {
        /// <summary>
        /// Packs a parameter for the drive's recorder: the code in bits 0-8, the axis letter
        /// (A = 0) in bits 10-12 and, for an array, the index in bits 16-27.
        /// </summary>
        public static int GetCanDescription(string axis, int canCode, FenreRelControllerData.BoolData isArray, int arrayIndex)
        {
            int axisIndex = string.IsNullOrEmpty(axis) ? 0 : axis[0] - 'A';
            int description = (canCode & 0x1FF) | ((axisIndex & 0x7) << 10);
            if (isArray == FenreRelControllerData.BoolData.True)
            {
                description |= (arrayIndex & 0xFFF) << 16;
            }
            return description;
        }
    }
}
