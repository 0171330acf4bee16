/*
 * Holds a line's ID and Name, which XmlSerializer maps to XML attributes of the same names. Both
 * start as empty strings, and ToString gives only the Name.
 */
using System;
using System.Xml.Serialization;

namespace TfL
{
    [Serializable]
    public class Line
    {
        private string _id;
        private string _name;

        public Line()
        {
            ID = string.Empty;
            Name = string.Empty;
        }

        [XmlAttribute]
        public string ID { get => _id; set => _id = value; }

        [XmlAttribute]
        public string Name { get => _name; set => _name = value; }

        public override string ToString()
        {
            return string.Format("{0}", Name);
        }
    }
}
