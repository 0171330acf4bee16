/*
 * Holds one status entry for XML serialization: ID, CssClass, Description and IsActive become XML
 * attributes, while StatusType becomes a child element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
namespace TfL
{
    [Serializable]
    public class Status
    {
        /// <summary>
        /// Starts each string as empty and StatusType as a new instance, so a fresh object has no
        /// null members.
        /// </summary>
        public Status() {
            StatusType = new StatusType();
            ID = string.Empty;
            CssClass = string.Empty;
            Description = string.Empty;
        }
        private StatusType m_StatusType;
        public StatusType StatusType { get { return m_StatusType; } set { m_StatusType = value; } }
        private string m_ID;
        [XmlAttribute()]
        public string ID { get { return m_ID; } set { m_ID = value; } }
        private string m_CssClass;
        [XmlAttribute()]
        public string CssClass { get { return m_CssClass; } set { m_CssClass = value; } }
        private string m_Description;
        [XmlAttribute()]
        public string Description { get { return m_Description; } set { m_Description = value; } }
        private bool m_isActive;
        [XmlAttribute]
        public bool IsActive { get { return m_isActive; } set { m_isActive = value; } }


        /// <summary>
        /// Joins CssClass and Description with a comma; with the constructor defaults the result is
        /// just ",".
        /// </summary>
        public override string ToString() {
            return string.Format("{0},{1}", CssClass, Description);
        }
    }
}
