/*
 * Holds the two end stations of a branch disruption, read from XML, and formats them as a from-to
 * sentence.
 */
using System;
using System.Xml.Serialization;

namespace TfL
{
    [Serializable]
    public class BranchDisruption
    {
        public BranchDisruption()
        {
            // Both ends start as empty stations, so ToString still works when the XML lacks an
            // element.
            StationTo = new Station();
            StationFrom = new Station();
        }

        [XmlElement("StationTo")]
        public Station StationTo { get; set; }

        [XmlElement("StationFrom")]
        public Station StationFrom { get; set; }

        public override string ToString()
        {
            return string.Format("From {0} to {1}", StationFrom.ToString(), StationTo.ToString());
        }
    }
}
