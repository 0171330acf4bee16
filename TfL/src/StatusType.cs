/*
 * Serializable status type that carries an ID and a description as XML attributes, both starting
 * as empty strings rather than null.
 */
using System;
using System.Xml.Serialization;

namespace TfL
{
    [Serializable]
    public class StatusType
    {
        private string _id;
        private string _description;

        public StatusType()
        {
            ID = string.Empty;
            Description = string.Empty;
        }

        [XmlAttribute]
        public string ID { get => _id; set => _id = value; }

        [XmlAttribute]
        public string Description { get => _description; set => _description = value; }
    }
}
