namespace GooglePlayGames.BasicApi.Events
{
    using System.Collections.Generic;
    using GooglePlayGames.BasicApi;

    /// <summary>
    /// Event (large-scale counting) API client.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetches all the events.
        /// </summary>
        /// <param name="source">Where to fetch from.</param>
        /// <param name="callback">Callback to invoke upon completion.</param>
        void FetchAllEvents(DataSource source, System.Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches a specific event.
        /// </summary>
        /// <param name="source">Where to fetch from.</param>
        /// <param name="eventId">Identifier of event.</param>
        /// <param name="callback">Callback to invoke upon completion.</param>
        void FetchEvent(DataSource source, string eventId, System.Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increment the specified event.
        /// </summary>
        /// <param name="eventId">Identifier for event.</param>
        /// <param name="stepsToIncrement">Steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
