// Stand-in for the maker's LoggerFacade: log writes that never fail their caller, through System.Diagnostics.Trace.
using System;
using System.Diagnostics;

namespace Talrotro.Util
{
    public static class LoggerFacade
    {
        /// <summary>Writes the message and exception at <paramref name="level"/> (nothing at Off); a failing listener is ignored.</summary>
        public static void SafeWrite(TraceLevel level, string message, Exception exception)
        {
            string text = exception == null ? message : message + ": " + exception;
            try
            {
                switch (level)
                {
                    case TraceLevel.Error:
                        Trace.TraceError(text);
                        break;
                    case TraceLevel.Warning:
                        Trace.TraceWarning(text);
                        break;
                    case TraceLevel.Info:
                    case TraceLevel.Verbose:
                        Trace.TraceInformation(text);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
