/*
 * Reads and writes parameters stored as child elements, where the element name is the parameter
 * name and its inner text is the value.
 */
using System.Xml;

namespace Brividor.ModuleTemplateInterface
{
    /// <summary>
    /// Some methods accessible from the modules
    /// </summary>
    static public class TemplateHelpers
    {

        public static string GetXMLParameter(XmlElement parent, string parameterName)
        {
            try
            {
                // The indexer yields null when no such child exists, and the resulting exception
                // is caught, so a missing parameter reads as "".
                return parent[parameterName].InnerText;
            }
            catch
            {
                return "";
            }
        }

        public static void AppendXMLParameter(XmlDocument xmlDoc, XmlElement patientNode, string n, string v)
        {
            XmlElement segnoVitaleNode = xmlDoc.CreateElement(n);
            segnoVitaleNode.InnerText = v;
            patientNode.AppendChild(segnoVitaleNode);
        }
    }
}
