// Stand-in for the maker's DataXmlHelper library, which these machines lack: builds and reads the
// XML messages that ServiceManagerApp and the Master service exchange. Only the called members.
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace DataXmlHelper
{
    public class XMLHelper
    {
        private readonly XElement root;
        private XElement current;

        /// <summary>Starts a message whose root element is rootName; attributes go on the root until BeginNode.</summary>
        public XMLHelper(string rootName)
        {
            root = new XElement(rootName);
            current = root;
        }

        /// <summary>Parses a received message; text that is no XML leaves the root null.</summary>
        public XMLHelper(byte[] data, int offset)
        {
            try
            {
                root = XElement.Parse(Encoding.UTF8.GetString(data, offset, data.Length - offset));
            }
            catch (XmlException)
            {
                root = null;
            }
            current = root;
        }

        /// <summary>Sets an attribute on the current node; a null value leaves it out.</summary>
        public void SetAttribute(string name, object value)
        {
            current.SetAttributeValue(name, value);
        }

        /// <summary>Adds a child under the root and makes it the current node.</summary>
        public void BeginNode(string name)
        {
            current = new XElement(name);
            root.Add(current);
        }

        public XElement GetRootElement()
        {
            return root;
        }

        /// <summary>The attribute's text, or null when the element lacks it.</summary>
        public static string GetAttribute(XElement element, string name)
        {
            XAttribute attribute = element.Attribute(name);
            return attribute == null ? null : attribute.Value;
        }

        public byte[] XmlToArray()
        {
            return Encoding.UTF8.GetBytes(ToString());
        }

        public override string ToString()
        {
            return root == null ? "" : root.ToString(SaveOptions.DisableFormatting);
        }
    }
}
