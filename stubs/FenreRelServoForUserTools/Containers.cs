// Stand-in for the maker's missing library FenreRelServoForUserTools: the catalogue of the drive's
// variables (read from the stand-in data file ControllerData.xml), the identity of the stand-in
// drive, and the product names. See README.md.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace FenreRelServoForUserTools
{
    public class FenreRelControllerDataContainer
    {
        private static FenreRelControllerDataContainer s_Instance;

        public static FenreRelControllerDataContainer Instance
        {
            get { return s_Instance ?? (s_Instance = new FenreRelControllerDataContainer()); }
        }

        public Dictionary<string, FenreRelControllerData> MnemonicToData { get; private set; }
        public Dictionary<int, FenreRelControllerData> CanCodeToData { get; private set; }
        public List<FenreRelControllerData> ControllerMessagesList { get; private set; }
        public List<string> AllMessagesMnemonic { get; private set; }
        public List<FenreRelMessageCategory> CategoriesList { get; private set; }

        private FenreRelControllerDataContainer()
        {
            MnemonicToData = new Dictionary<string, FenreRelControllerData>();
            CanCodeToData = new Dictionary<int, FenreRelControllerData>();
            ControllerMessagesList = new List<FenreRelControllerData>();
            AllMessagesMnemonic = new List<string>();
            CategoriesList = new List<FenreRelMessageCategory>();

            FenreRelMessageCategory all = new FenreRelMessageCategory("All");
            all.MessagesList.Add("All");
            CategoriesList.Add(all);

            XDocument doc;
            using (var stream = typeof(FenreRelControllerDataContainer).Assembly.GetManifestResourceStream("Stubs.ControllerData.xml"))
            {
                doc = XDocument.Load(stream);
            }
            foreach (XElement element in doc.Root.Elements("Message"))
            {
                FenreRelControllerData data = new FenreRelControllerData();
                data.Mnemonic = (string)element.Attribute("Mnemonic");
                data.CANCode = (int)element.Attribute("CANCode");
                data.Category = (string)element.Attribute("Category");
                data.IsArray = ReadBool(element, "IsArray");
                data.MaxArrayIndex = (int?)element.Attribute("MaxArrayIndex") ?? 0;
                data.IsParameter = ReadBool(element, "IsParameter");
                data.IsSaveToFlash = ReadBool(element, "IsSaveToFlash");
                data.ReadOnly = ReadBool(element, "ReadOnly");
                data.IsAxisRelated = ReadBool(element, "IsAxisRelated");

                MnemonicToData[data.Mnemonic.ToUpper()] = data;
                if (data.CANCode == 0)
                {
                    continue;
                }
                ControllerMessagesList.Add(data);
                CanCodeToData[data.CANCode] = data;
                AllMessagesMnemonic.Add(data.Mnemonic);

                FenreRelMessageCategory category = CategoriesList.Find(c => c.CategoryName == data.Category);
                if (category == null)
                {
                    category = new FenreRelMessageCategory(data.Category);
                    CategoriesList.Add(category);
                }
                category.MessagesList.Add(data.Mnemonic);
            }
        }

        private static FenreRelControllerData.BoolData ReadBool(XElement element, string name)
        {
            return string.Equals((string)element.Attribute(name), "True", StringComparison.OrdinalIgnoreCase)
                ? FenreRelControllerData.BoolData.True : FenreRelControllerData.BoolData.False;
        }
    }

    public class FenreRelControllerIdentityContainer
    {
        public static readonly FenreRelControllerIdentityContainer Instance = new FenreRelControllerIdentityContainer();

        /// <summary>Samples per second of the drive's recorder.</summary>
        public double CurrentLoopSampleRate { get { return 16000; } }

        /// <summary>Version times 1000: 1000 is shown as "1.000".</summary>
        public double FirmwareVersion { get { return 1000; } }

        public int ProductType { get { return 0; } }

        public int MaxNumberOfVectorsForRecording { get { return 4; } }
    }

    public class FenreRelProductsContainer
    {
        public static readonly FenreRelProductsContainer Instance = new FenreRelProductsContainer();

        public Dictionary<int, string> ProductIdToName { get; private set; }

        private FenreRelProductsContainer()
        {
            ProductIdToName = new Dictionary<int, string> { { 0, "Stand-in drive" } };
        }
    }
}
