/*
 * Exception with a fixed German message saying the browser process was aborted, optionally
 * wrapping the exception that caused it.
 */
using System;

namespace Common
{
    public class BrowserClosedPrematurelyException : Exception
    {
        public BrowserClosedPrematurelyException()
            : base("Der Browservorgang wurde abgebrochen!")
        {
        }

        public BrowserClosedPrematurelyException(Exception Ex)
            : base("Der Browservorgang wurde abgebrochen!", Ex)
        {
        }
    }
}
