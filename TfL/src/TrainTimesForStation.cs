/*
 * Builds one station's train-time record, serialized as element S, from a streaming XmlReader.
 * Parse reads the station's attributes and collects a Platform for each P element until the
 * station closes. The line is fixed at construction and is not read from XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace TfL
{
    [Serializable]
    [XmlType("S")]
    public class TrainTimesForStation
    {
        private readonly string _line;
        private string _code;
        private string _name;
        private List<Platform> _platforms;

        public TrainTimesForStation(string line)
        {
            _line = line;
            Code = string.Empty;
            Name = string.Empty;
            Platforms = new List<Platform>();
        }

        [XmlAttribute("Code")]
        public string Code { get => _code; set => _code = value; }

        [XmlAttribute("N")]
        public string Name { get => _name; set => _name = value; }

        [XmlArray]
        public List<Platform> Platforms { get => _platforms; set => _platforms = value; }

        public string Line
        {
            get
            {
                return _line;
            }
        }

        /// <summary>
        /// Expects the reader to sit on the station's start element, since the attributes are read
        /// before the reader advances. Self-closing elements are skipped, and the first end element
        /// the loop reads ends the parse. Each non-empty P start element is handed to
        /// Platform.Parse with the reader in place.
        /// </summary>
        public void Parse(XmlReader reader)
        {
            Code = reader.GetAttribute("Code");
            Name = reader.GetAttribute("N");
            while (reader.Read())
            {
                if (reader.IsEmptyElement)
                    continue;

                if (reader.NodeType == XmlNodeType.EndElement)
                    return;

                if (reader.Name == "P")
                {
                    var platform = new Platform();
                    platform.Parse(reader);
                    Platforms.Add(platform);
                }
            }
        }

        public override string ToString()
        {
            return string.Format("{0}({1}): {2} platforms \n\r\t\t {3}",
                Name,
                Line,
                Platforms.Count,
                Platforms.Aggregate("", (seed, platform) => seed + "\n\r\t\t" + platform));
        }
    }
}
