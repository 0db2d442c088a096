using System;
using Log;

namespace Example
{
    /// <summary>
    /// Logs through the shared logger as an application would; the entries go to the event log
    /// "RTmedes".
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            ILogger logger = LogManager.GetLogger();

            logger.Trace("Trace message");
            logger.Debug("Debug message");
            logger.Info(string.Format(HighLevelLogs.RTMEDES_LAUNCHED, "1.0"));
            logger.Warn("Warn message");
            logger.Error("Error message");
            logger.Fatal("Fatal message");

            logger.Info(HighLevelLogs.LOG_LOADING_FROM_FILES_STOPS, TimeSpan.FromTicks(612345600));
            logger.Info(string.Format(HighLevelLogs.LOG_EXPORT, 3, "s"));

            logger.Error(new AggregateException(new InvalidOperationException("First inner"),
                                                new ArgumentException("Second inner")));
        }
    }
}
