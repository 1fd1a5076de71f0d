/*
 * Wraps an XmlNode and gives the library parser its name, text, children and the Name and ID
 * fields of a library element. A field is read from the first child whose name matches the enum
 * member's name. When no such child exists, the node's own element name is returned.
 */
using System.Xml;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    public class RenvonixNode
    {
        private XmlNode node;
        public RenvonixNode(XmlNode node)
        {
            this.node = node;
        }

        public XmlNode XmlRootNode
        {
            get { return node; }
        }

        /// <summary>
        /// Builds a new sequence of wrappers on each read, including text and comment children as
        /// well as elements.
        /// </summary>
        public Sequence ChildNodes
        {
            get
            {
                Sequence result = new Array();
                foreach (XmlNode xmlNode in this.node)
                {
                    RenvonixNode node = new RenvonixNode(xmlNode);
                    result.add(node);
                }
                return result;
            }
        }

        public string Name => node.Name;

        public string InnerText => node.InnerText;

        public string getItemName()
        {
            var name = Name;
            name = getValue(RenvonixNodeFields.Name);
            return name;
        }
        
        public string getId()
        {
            return getValue(RenvonixNodeFields.ID);
        }



        public XmlNodeType RenvonixXMLNodeTextType
        {
            get { return XmlNodeType.Text; }
        }

        /// <summary>
        /// For example, a Material element holding a Name child with text Steel gives "Steel" for
        /// Name and "Material" for ID, because ID falls back to the element name.
        /// </summary>
        private string getValue(RenvonixNodeFields field)
        {
            string value = Name;
            foreach(RenvonixNode node in this.ChildNodes)
            {
                if (node.Name.Equals(field.ToString()))
                {
                    value = node.InnerText; break;
                }
            }
            return value;
        }

        public enum RenvonixNodeFields : int
        {
            Name,
            ID
        }
    }
}
