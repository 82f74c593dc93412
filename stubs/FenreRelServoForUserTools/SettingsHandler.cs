// Stand-in for the maker's missing library FenreRelServoForUserTools: the user's settings, kept as
// key/value pairs in an XML file that Save() writes and the next start reads back. See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace FenreRelServoForUserTools
{
    public class SettingsHandler
    {
        private static SettingsHandler s_Instance;
        private readonly string m_FilePath;
        private readonly Dictionary<string, string> m_Settings = new Dictionary<string, string>();

        public static SettingsHandler Instance
        {
            get { return s_Instance ?? (s_Instance = new SettingsHandler()); }
        }

        private SettingsHandler()
        {
            m_FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "FenreRelServoDriver", "Settings.xml");
            if (File.Exists(m_FilePath))
            {
                foreach (XElement element in XDocument.Load(m_FilePath).Root.Elements("Setting"))
                {
                    m_Settings[(string)element.Attribute("Name")] = element.Value;
                }
            }
        }

        /// <summary>
        /// Throws FenreRelXmlHandler_TagNotFound_Exception when the key was never set.
        /// </summary>
        public string GetSettingsData(string key)
        {
            string value;
            if (!m_Settings.TryGetValue(key, out value))
            {
                throw new FenreRelCommunications.FenreRelServoXmlHandler.FenreRelXmlHandler_TagNotFound_Exception(key);
            }
            return value;
        }

        public double GetDoubleSettingsData(string key)
        {
            return double.Parse(GetSettingsData(key), CultureInfo.InvariantCulture);
        }

        public void SetSettingsData(string key, string value)
        {
            m_Settings[key] = value;
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(m_FilePath));
            new XDocument(new XElement("Settings",
                m_Settings.Select(pair => new XElement("Setting", new XAttribute("Name", pair.Key), pair.Value))))
                .Save(m_FilePath);
        }
    }
}

namespace FenreRelServoForUserTools.FenreRelServoXmlHandler
{
    /// <summary>
    /// A tag or setting that the file does not hold.
    /// </summary>
    public class FenreRelXmlHandler_TagNotFound_Exception : Exception
    {
        public FenreRelXmlHandler_TagNotFound_Exception(string tag)
            : base("Tag not found: " + tag)
        {
        }
    }
}
