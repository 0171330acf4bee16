/*
 * Holds one predicted train: its destination and the time until it reaches the station.
 * XmlSerializer maps only DE. TimeToStation is ignored by XmlSerializer and is set by Parse.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace TfL
{
    [Serializable]
    [XmlType("T")]
    public class Train
    {
        public Train()
        {
            Destination = string.Empty;
            TimeToStation = TimeSpan.Zero;
        }

        private string m_Destination;
        [XmlAttribute("DE")]
        public string Destination { get { return m_Destination; } set { m_Destination = value; } }
        private TimeSpan m_TimeToStation;
        [XmlIgnore]
        public TimeSpan TimeToStation { get { return m_TimeToStation; } set { m_TimeToStation = value; } }

        /// <summary>
        /// Reads the attributes of the T element the reader sits on; the reader does not move.
        /// </summary>
        public void Parse(XmlReader reader) {
            Destination = reader.GetAttribute("DE");
            // ParseTfl turns C="2:30" into 00:02:30, as TrainTimesTests checks.
            TimeToStation = ExtensionMethods.ParseTfl(reader.GetAttribute("C"));
        }

        public override string ToString() {
            return string.Format("{0} {1}", Destination, TimeToStation);
        }
    }
}
