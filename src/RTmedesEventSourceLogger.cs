/*
 * Sends log entries to the Windows event log through NLog. The constructor sets NLog's global
 * configuration to a single event log target and takes a logger from it, and every ILogger method
 * then passes its input to that logger at the matching level. The exception overloads share one
 * helper that also logs the inner exceptions of an AggregateException. The timed Info overload
 * appends a duration broken into days, hours, minutes, seconds and milliseconds.
 */
using System;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace Log
{
    public class RTmedesEventSourceLogger : ILogger
    {
        private NLog.Logger mLogger;

        public RTmedesEventSourceLogger()
        {
            // Writes only the message text, to a log and source both named RTmedes, with a fixed
            // category and event id.
            EventLogTarget target = new EventLogTarget();
            target.Name = "RTmedes";
            target.Layout = "${message}";
            target.Source = "RTmedes";
            target.Category = "0";
            target.EventId = "0";

            target.Log = "RTmedes";

            LoggingConfiguration config = new LoggingConfiguration();
            config.AddTarget(target);
            // The rule spans Trace through Fatal, so entries at every level reach the target.
            config.AddRule(LogLevel.Trace, LogLevel.Fatal, target);

            // Assigning the configuration replaces NLog's process-wide settings, so it happens
            // before the logger is fetched. NLog.LogManager is written out in full because
            // Log.LogManager has the same name in this namespace.
            NLog.LogManager.Configuration = config;
            mLogger = NLog.LogManager.GetCurrentClassLogger();
        }

        public void Info(string _message, TimeSpan _time_span)
        {
            mLogger.Info(_message + FormatTimeSpan(_time_span));
        }

        public void Debug(string _message)
        {
            mLogger.Debug(_message);
        }

        public void Error(string _message)
        {
            mLogger.Error(_message);
        }

        public void Fatal(string _message)
        {
            mLogger.Fatal(_message);
        }

        public void Info(string _message)
        {
            mLogger.Info(_message);
        }

        public void Trace(string _message)
        {
            mLogger.Trace(_message);
        }

        public void Warn(string _message)
        {
            mLogger.Warn(_message);
        }

        public void Info(Exception _exception)
        {
            Log(LogLevel.Info, _exception);
        }

        public void Warn(Exception _exception)
        {
            Log(LogLevel.Warn, _exception);
        }

        public void Error(Exception _exception)
        {
            Log(LogLevel.Error, _exception);
        }

        public void Fatal(Exception _exception)
        {
            Log(LogLevel.Fatal, _exception);
        }

        /// <summary>
        /// Logs the exception itself first, then each inner exception of an AggregateException as a
        /// separate entry at the same level.
        /// </summary>
        private void Log(LogLevel _log_level, Exception _exception)
        {
            mLogger.Log(_log_level, _exception);

            // print AggregateException inner exceptions
            if (_exception is AggregateException aggregate_exception)
            {
                foreach (var inner_exception in aggregate_exception.InnerExceptions)
                    mLogger.Log(_log_level, inner_exception);
            }
        }

        /// <summary>
        /// Adds the fractional part of TotalMilliseconds to the Milliseconds component, then
        /// prefixes each larger unit once the total reaches it. For 65.2505 seconds, 0.5 + 250
        /// gives '250.50ms', then '5s 250.50ms', then '1m 5s 250.50ms'. Once a unit is shown, the
        /// smaller units appear even when zero, as in '2m 0s 0.00ms'.
        /// </summary>
        private string FormatTimeSpan(TimeSpan _time_span)
        {
            // milisec
            var milisec_time_span = _time_span.TotalMilliseconds - Math.Truncate(_time_span.TotalMilliseconds) + _time_span.Milliseconds;

            // The 0.00 format keeps two decimals and uses the current culture's decimal separator.
            var formatted_time_span = string.Format("{0:0.00}ms", milisec_time_span);

            if (_time_span.TotalSeconds >= 1.0)
                formatted_time_span = string.Format("{0}s ", _time_span.Seconds) + formatted_time_span;
            if (_time_span.TotalMinutes >= 1.0)
                formatted_time_span = string.Format("{0}m ", _time_span.Minutes) + formatted_time_span;
            if (_time_span.TotalHours >= 1.0)
                formatted_time_span = string.Format("{0}h ", _time_span.Hours) + formatted_time_span;
            if (_time_span.TotalDays >= 1.0)
                formatted_time_span = string.Format("{0}d ", _time_span.Days) + formatted_time_span;

            return formatted_time_span;
        }
    } // class
}
