/*
 * Streams one line's stations from a prediction document. Parse reads forward, and at each S
 * element it lets a new TrainTimesForStation read that element and then yields it.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace TfL
{
    /// <summary>
    /// Reads a PredictionSummary document for one line into one TrainTimesForStation per S element.
    /// </summary>
    public class TrainTimes
    {
        private readonly string _line;

        public TrainTimes(string line)
        {
            _line = line;
        }

        public IEnumerable<TrainTimesForStation> Parse(Stream stream)
        {
            // CloseInput closes the stream along with the reader. Results come lazily, so the
            // stream stays open until enumeration ends or is disposed.
            using (var reader = XmlReader.Create(stream, new XmlReaderSettings { CloseInput = true }))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "S")
                    {
                        var station = new TrainTimesForStation(_line);
                        station.Parse(reader);
                        yield return station;
                    }
                }
            }
        }
    }
}
