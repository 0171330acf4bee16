/*
 * Models a platform with a name, a numeric code and a list of trains. XmlSerializer can read it
 * under the short names P and N, or Parse can fill it by walking an XmlReader forward and handing
 * each T element to Train.Parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;

namespace TfL
{
    [Serializable]
    [XmlType("P")]
    public class Platform
    {
        /// <summary>
        /// Starts with an empty name and list, so a new instance can add trains at once.
        /// </summary>
        public Platform() {
            Name = string.Empty;
            Code = 0;
            Trains = new List<Train>();
        }

        private string m_Name;
        [XmlAttribute("N")]
        public string Name { get { return m_Name; } set { m_Name = value; } }
        private int m_Code;
        [XmlAttribute("Code")]
        public int Code { get { return m_Code; } set { m_Code = value; } }
        private List<Train> m_Trains;
        [XmlArray("")]
        public List<Train> Trains { get { return m_Trains; } set { m_Trains = value; } }

        /// <summary>
        /// The reader must sit on a P start tag; int.Parse throws when Code is absent or not
        /// numeric.
        /// </summary>
        public void Parse(XmlReader reader) {
            Code = int.Parse(reader.GetAttribute("Code"));
            Name = reader.GetAttribute("N");
            while (reader.Read()) {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "P") {
                    return;
                } else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "S") {
                    return;
                } else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "T") {
                    // Closing T tags are skipped because the next test matches any node named T
                    // and would otherwise start a spurious train.
                    continue;
                } else if (reader.Name == "T") {
                    var train = new Train();
                    train.Parse(reader);
                    Trains.Add(train);
                }
            }
        }

        public override string ToString() {
            // Each train's text follows a break and two tabs on its own line.
            return string.Format("{0}: {1} trains \n\r\t\t {2}", Name, Trains.Count, Trains.Aggregate("", (seed, train) => seed + "\n\r\t\t" + train));
        }
    }
}
