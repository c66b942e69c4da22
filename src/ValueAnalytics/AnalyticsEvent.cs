/*
 * Chainable builder for analytics parameters: AddParameter returns the builder itself, and a
 * repeated name overwrites the earlier value instead of throwing.
 */
using System.Collections.Generic;

namespace ValueAnalytics
{
    public class AnalyticsEvent
    {
        public class EventParametersBuilder
        {
            private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

            public EventParametersBuilder AddParameter(string name, object value)
            {
                parameters[name] = value;
                return this;
            }

            public Dictionary<string, object> GetParameters()
            {
                // Hands out the live dictionary, so any later AddParameter call also changes what
                // the caller holds.
                return parameters;
            }
        }
    }
}
