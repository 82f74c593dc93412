// Stand-in for the maker's missing library FenreRelCommunications: reading XML files by path and
// writing the .par parameters file. See README.md.
using System.IO;
using System.Xml;

namespace FenreRelCommunications
{
    public class FenreRelServoXmlHandler
    {
        private readonly XmlDocument m_Document = new XmlDocument();

        public FenreRelServoXmlHandler(string filePath)
        {
            m_Document.Load(filePath);
        }

        /// <summary>
        /// The nodes at the path; an empty list, whose [0] is null, when there are none.
        /// </summary>
        public XmlNodeList GetXmlNodeByName(string xpath)
        {
            return m_Document.SelectNodes(xpath);
        }

        /// <summary>
        /// The same error as FenreRelServoForUserTools.FenreRelServoXmlHandler's, so that a catch
        /// of either name takes it.
        /// </summary>
        public class FenreRelXmlHandler_TagNotFound_Exception : FenreRelServoForUserTools.FenreRelServoXmlHandler.FenreRelXmlHandler_TagNotFound_Exception
        {
            public FenreRelXmlHandler_TagNotFound_Exception(string tag)
                : base(tag)
            {
            }
        }
    }

    /// <summary>
    /// The .par file: the product, the firmware version, then one "name=value" line each.
    /// </summary>
    public class ParametersFileWriter
    {
        private readonly StreamWriter m_Writer;

        public ParametersFileWriter(string filePath, string productName, string firmwareVersion)
        {
            m_Writer = new StreamWriter(filePath, false);
            m_Writer.WriteLine(productName);
            m_Writer.WriteLine(firmwareVersion);
        }

        public void AddParameter(string parameterName, int value)
        {
            m_Writer.WriteLine(parameterName + "=" + value.ToString());
        }

        public void Close()
        {
            m_Writer.Close();
        }
    }
}
