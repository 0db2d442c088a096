/*
 * Gives the program one shared logger through a static accessor, and holds the message texts that
 * callers log. The logger is created once, when LogManager's static field is initialized, and
 * every GetLogger call returns that same instance. The message constants are composite format
 * strings for string.Format. The ones ending in 'Elapsed time: ' leave room for the duration that
 * the ILogger Info overload taking a TimeSpan appends.
 */
using System;

namespace Log
{
    public class LogManager
    {
        /// <summary>
        /// Created during type initialization, so the event log setup in its constructor has run
        /// before the first GetLogger call returns. The field is private and only assigned here.
        /// </summary>
        private static ILogger mLogger = new RTmedesEventSourceLogger();

        /// <summary>
        /// Holds no state; the logger is reached through the static GetLogger, so no instance is
        /// needed to use it.
        /// </summary>
        public LogManager()
        {
        }

        /// <summary>
        /// Returns the same shared instance on every call, so all callers write through one
        /// configured logger.
        /// </summary>
        public static ILogger GetLogger()
        {
            return mLogger;
        }
    }

    /// <summary>
    /// Message texts for log entries. Placeholders such as {0} are meant to be filled with
    /// string.Format before logging, and texts without placeholders are logged as they stand.
    /// </summary>
    public static class HighLevelLogs
    {
        public const string RTMEDES_LAUNCHED = "RTmedes {0} launched";
        public const string RTMEDES_UNISTALL = "RTmedes runs in uninstall mode";
        public const string RTMEDES_PREDEFINED_FOLDERS = "RTmedes runs with predefined folder";
        public const string RTMEDES_STOPPED = "RTmedes stopped";
        public const string RTMEDES_REFRESH = "User action: Refresh";
        public const string RTMEDES_RESET_DB = "User action: Reset database";

        /// <summary>
        /// The series arguments {2} and {3} sit next to each other with no separator, so any
        /// spacing between them has to come from the arguments themselves.
        /// </summary>
        public const string LOG_OPEN_PLAN = "User action: Open Patient: {0}, ID: {1}, Series: {2}{3}, Plan: {4}";
        public const string LOG_OPEN_SERIES = "User action: Open Patient: {0}, ID: {1}, Series: {2}{3}";
        /// <summary>
        /// The {1} argument is appended straight after the word file, with no space between them.
        /// </summary>
        public const string LOG_EXPORT = "User action: Exported {0} file{1}";

        public const string RTMEDES_INVALID_LICENSE_APPLIED = "User action: Invalid license applied";
        public const string RTMEDES_LICENSE_APPLIED = "User action: License applied";

        public const string FOLDERS_SETUP_WINDOW_SHOWN = "User action: Show folders setup window";
        public const string OPEN_FILE_LOCATION = "User action: Open file location {0}";
        public const string ADD_FOLDER_ACTION = "User action: Add folder '{0}' '{1}' ";
        public const string REMOVE_FOLDER_ACTION = "User action: Remove folder '{0}' '{1}' ";
        public const string APPLY_FOLDER_ACTIONS = "User action: Apply folders changes";
        /// <summary>
        /// The argument order differs from the neighbouring texts: the third argument comes first
        /// in the text, followed by the two folder values.
        /// </summary>
        public const string FOLDER_CHANGED = "User action: {2} of folder '{0}' '{1}'  changes";
        public const string FOLDERS_SETUP_WINDOW_CLOSED = "User action: Close folders setup window";

        public const string LOG_LOADING_FROM_FOLDERS_STARTS = "Loading from folders starts";
        /// <summary>
        /// Each STOPS text ends with 'Elapsed time: ' and no value. When passed to Info with a
        /// TimeSpan, the formatted duration, such as '2s 15.00ms', is appended to it.
        /// </summary>
        public const string LOG_LOADING_FROM_FOLDERS_STOPS = "Loading from folders stops; Elapsed time: ";
        public const string LOG_INITIALIZATION_FROM_DB_STARTS = "Initialization from database starts";
        public const string LOG_INITIALIZATION_FROM_DB_STOPS = "Initialization from database stops; Elapsed time: ";
        public const string LOG_LOADING_FROM_FILES_STARTS = "Loading from files starts";
        public const string LOG_LOADING_FROM_FILES_STOPS = "Loading from files stops; Elapsed time: ";
        public const string LOG_RESET_DB_STARTS = "Reset database starts";
        public const string LOG_RESET_DB_STOPS = "Reset database stops; Elapsed time: ";
        public const string LOG_POPULATION_CANCELATION_STARTS = "Cancel population starts";
        public const string LOG_POPULATION_CANCELATION_STOPS = "Cancel population stops; Elapsed time: ";
        public const string LOG_CONNECT_DB_STARTS = "Establishing of database connection starts";
        public const string LOG_CONNECT_DB_STOPS = "Establishing of database connection stops; Elapsed time: ";
        public const string LOG_DB_MAINTENANCE_STARTS = "Database maintenance starts";
        public const string LOG_DB_MAINTENANCE_STOPS = "Database maintenance stops; Elapsed time: ";
        
        public const string EXCEPTION_THROWN_ON = "An exception thrown on {0}";
        public const string FILE_LOCATION_NOT_FOUND = "File location '{0}' not found";

    }

    /// <summary>
    /// Logging contract used across the program. The level methods take a finished message, Info
    /// can also take a duration to append, and the exception overloads log an exception at the
    /// chosen level.
    /// </summary>
    public interface ILogger
    {
        void Trace(string _message);

        void Debug(string _message);

        void Info(string _message);

        void Info(string _message, TimeSpan _time_span);

        void Warn(string _message);

        void Error(string _message);

        void Fatal(string _message);

        void Info(Exception _exception);
        void Warn(Exception _exception);
        void Error(Exception _exception);
        void Fatal(Exception _exception);

    }
}
