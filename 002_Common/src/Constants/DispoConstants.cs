using System;

namespace Common.Constants
{
    /// <summary>
    /// A tour must last at least two hours.
    /// </summary>
    public static class DispoConstants
    {
        /// <summary>
        /// Eine Tour muss dedizierte diese Zeitlast haben!
        /// </summary>
        public static readonly TimeSpan TourLengthMinimum = new TimeSpan(hours: 2, minutes: 0, seconds: 0);
    }
}
