/*
 * Serializable station record that holds an ID and a name as XML attributes. Both start as empty
 * strings, and only the name appears in its text form.
 */
using System;
using System.Xml.Serialization;

namespace TfL
{
    [Serializable]
    public class Station
    {
        private string _id;
        private string _name;

        public Station()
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
