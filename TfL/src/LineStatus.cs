/*
 * Holds one line's status as an XML-serializable record, pairing a Line and a Status with detail
 * text, an ID and any branch disruptions, and renders it as a multi-line text summary.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace TfL
{
    [Serializable]
    public class LineStatus
    {
        private BranchDisruption[] _disruptions;
        private Line _line;
        private Status _status;
        private string _statusDetails;
        private string _id;

        /// <summary>
        /// Every member starts non-null, so a record built with no XML data still formats without
        /// null checks on Line, Status or the text fields.
        /// </summary>
        public LineStatus()
        {
            Line = new Line();
            Status = new Status();
            StatusDetails = string.Empty;
            ID = string.Empty;
            BranchDisruptions = new BranchDisruption[] { };
        }

        [XmlArray]
        public BranchDisruption[] BranchDisruptions { get => _disruptions; set => _disruptions = value; }

        [XmlElement]
        public Line Line { get => _line; set => _line = value; }
        [XmlElement]
        public Status Status { get => _status; set => _status = value; }
        [XmlAttribute]
        public string StatusDetails { get => _statusDetails; set => _statusDetails = value; }
        [XmlAttribute]
        public string ID { get => _id; set => _id = value; }

        public override string ToString()
        {
            string message = string.Empty;
            // With two disruptions A and B, the message becomes one tab-indented line for each:
            // "\tA\n\r\tB\n\r". A null array leaves it empty.
            if (BranchDisruptions != null)
            message = BranchDisruptions
                .Aggregate("", (seed, disruption) => seed + "\t" + disruption + "\n\r");
            return String.Format("{0} - {1} \n\r{2}",
                Line,
                StatusDetails, 
                message);
        }
    }
}
