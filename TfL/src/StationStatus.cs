/*
 * Serializable status record for one station, pairing a Station and a Status with detail text and
 * an ID. The constructor fills each member, so a fresh instance formats without meeting a null.
 */
using System;
using System.Xml.Serialization;

namespace TfL
{
    [Serializable]
    public class StationStatus
    {
        private Station _station;

        private Status _status;

        private string _statusDetails;

        private string _id;

        public StationStatus()
        {
            Station = new Station();
            Status = new Status();
            StatusDetails = string.Empty;
            ID = string.Empty;
        }

        [XmlElement]
        public Station Station { get => _station; set => _station = value; }

        [XmlElement]
        public Status Status { get => _status; set => _status = value; }

        [XmlAttribute]
        public string StatusDetails { get => _statusDetails; set => _statusDetails = value; }

        [XmlAttribute]
        public string ID { get => _id; set => _id = value; }

        /// <summary>
        /// Joins the station name, the status and the details with colons, using each part's own
        /// ToString.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0}:{1}:{2}", Station, Status, StatusDetails);
        }
    }
}
