using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Threading;


namespace TfL
{
    /// <summary>
    /// Define a feed for polling line status summaries
    /// </summary>
    public interface ILineStatusFeed : ITrackerNetFeed<List<LineStatus>>
    {
        /// <summary>
        /// Return a feed returns details of incidents on the underground.
        /// </summary>
        LineStatusFeed IncidentsOnly { get; }
    }

    /// <summary>
    /// Define a feed for polling for station status summaries
    /// </summary>
    public interface IStationStatusFeed : ITrackerNetFeed<List<StationStatus>>
    {
        /// <summary>
        /// Return a feed returns station status information for active incidents on the underground.
        /// </summary>
        StationStatusFeed IncidentsOnly { get; }
    }

    /// <summary>
    /// Define a feed for polling for train times summaries
    /// </summary>
    public interface IStationTrainTimesFeed : ITrackerNetFeedPoller<TrainTimesForStation>, ISubject<TrainTimesForStation>
    {
        /// <summary>
        /// Returns a train times feed for the given station name.
        /// </summary>
        IStationTrainTimesFeed Station(string station);

        /// <summary>
        /// get the name of the feed
        /// </summary>
        string Name { get; }


    }

    /// <summary>
    /// Define a feed for polling the train times of one line
    /// </summary>
    public interface ITrainTimesFeed : ITrackerNetFeed<TrainTimesForStation>
    {
    }

    /// <summary>
    /// Define a feed for polling the station names of all lines
    /// </summary>
    public interface IStationNameFeed : ITrackerNetFeedPoller<StationName>, ISubject<StationName>
    {
    }

    /// <summary>
    /// Generic interface for polling ITrackerNet based resources
    /// </summary>
    /// <typeparam name="T">The type of object to poll data for</typeparam>
    public interface ITrackerNetFeedPoller<T>
    {
        /// <summary>
        /// Polls the feed once and returns a subject the observers may subscribe to
        /// </summary>
        /// <returns>Observer for data retrieved</returns>
        ISubject<T> Poll();

        /// <summary>
        /// Polls the feed continuously with a period
        /// </summary>
        /// <param name="period">Polling period, from 30 seconds upwards</param>
        /// <returns>Observer for data retrieved</returns>
        ISubject<T> Poll(CancellationToken token, int period);
    }

    /// <summary>
    /// Generic interface for ITrackerNet based resources
    /// </summary>
    /// <typeparam name="T">The type of object to retrieve data for</typeparam>
    public interface ITrackerNetFeed<T> : ISubject<T>, ITrackerNetFeedPoller<T>
    {
        /// <summary>
        /// Url of the resource
        /// </summary>
        string Url { get; set; }

        /// <summary>
        /// XML namespace of the document
        /// </summary>
        string Ns { get; }
    }
}
