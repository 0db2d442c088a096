/*
 * Each test calls the logger through Written and compares only the event log entries that call
 * appended: their message text, source and entry type. The tests cover the shared instance, the
 * level-to-entry-type mapping, elapsed-time formatting, exception text and the splitting of
 * aggregate exceptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Log;
using Xunit;

namespace Log.Tests
{
    /// <summary>
    /// Logs through LogManager.GetLogger() and reads back, from the event log "RTmedes", only the
    /// entries that the call under test added. One class, so the tests never share the log at once.
    /// </summary>
    public class LoggerTests
    {
        private const string LOG_NAME = "RTmedes";

        private static List<EventLogEntry> Written(Action<ILogger> _log)
        {
            // When the log does not exist yet, the count starts at zero, so the call that creates
            // the log still returns every entry it wrote.
            var before = EventLog.Exists(LOG_NAME) ? new EventLog(LOG_NAME).Entries.Count : 0;
            _log(LogManager.GetLogger());
            // Entries are read back in index order, and Skip(before) drops the ones already there.
            return new EventLog(LOG_NAME).Entries.Cast<EventLogEntry>().Skip(before).ToList();
        }

        [Fact]
        public void GetLogger_SharesOneLoggerWritingToRTmedes()
        {
            Assert.Same(LogManager.GetLogger(), LogManager.GetLogger());

            var entry = Assert.Single(Written(_logger => _logger.Info("shared")));
            Assert.Equal("shared", entry.Message);
            Assert.Equal("RTmedes", entry.Source);
        }

        [Fact]
        public void EachLevel_WritesBareMessageWithEntryType()
        {
            var entries = Written(_logger =>
            {
                _logger.Trace("trace");
                _logger.Debug("debug");
                _logger.Info("info");
                _logger.Warn("warn");
                _logger.Error("error");
                _logger.Fatal("fatal");
            });

            Assert.Equal(new[] { "trace", "debug", "info", "warn", "error", "fatal" }, entries.Select(_entry => _entry.Message));
            // Trace and Debug both become Information and Fatal becomes Error, so six levels map
            // onto three entry types.
            Assert.Equal(new[]
            {
                EventLogEntryType.Information, EventLogEntryType.Information, EventLogEntryType.Information,
                EventLogEntryType.Warning, EventLogEntryType.Error, EventLogEntryType.Error
            }, entries.Select(_entry => _entry.EntryType).ToArray());
        }

        [Fact]
        public void TimedStep_AppendsFormattedSpan()
        {
            var entry = Assert.Single(Written(_logger =>
                _logger.Info(HighLevelLogs.LOG_LOADING_FROM_FILES_STOPS, TimeSpan.FromTicks(612345600))));

            // 612345600 ticks is 61.23456 s, which shows as 1m 1s 234.56ms after the template
            // text.
            Assert.Equal("Loading from files stops; Elapsed time: 1m 1s 234.56ms", entry.Message);
        }

        /// <summary>
        /// 1234567 ticks is 123.4567 ms and rounds to two decimals as 123.46ms. 36000000000 ticks
        /// is exactly 1h, so the minute, second and millisecond parts still appear as zeros below
        /// it.
        /// </summary>
        [Theory]
        [InlineData(0L, "0.00ms")]
        [InlineData(1234567L, "123.46ms")]
        [InlineData(10000000L, "1s 0.00ms")]
        [InlineData(36000000000L, "1h 0m 0s 0.00ms")]
        [InlineData(954612345600L, "1d 2h 31m 1s 234.56ms")]
        public void TimedStep_ShowsEachUnitOnceTotalReachesIt(long _ticks, string _expected)
        {
            // The span is appended directly after the given prefix, so the prefix carries its own
            // trailing space.
            var entry = Assert.Single(Written(_logger => _logger.Info("step: ", TimeSpan.FromTicks(_ticks))));

            Assert.Equal("step: " + _expected, entry.Message);
        }

        [Fact]
        public void Exception_WritesItsTextAtThatLevel()
        {
            var exception = new InvalidOperationException("broken");

            var entry = Assert.Single(Written(_logger => _logger.Warn(exception)));

            // The message is the exception's full ToString text, including the type name, and not
            // just its Message property.
            Assert.Equal(exception.ToString(), entry.Message);
            Assert.Equal(EventLogEntryType.Warning, entry.EntryType);
        }

        [Fact]
        public void AggregateException_AddsOneEntryPerDirectInnerException()
        {
            var nested = new AggregateException(new ArgumentException("deep"));
            var first = new InvalidOperationException("first");
            var aggregate = new AggregateException(first, nested);

            var entries = Written(_logger => _logger.Fatal(aggregate));

            // The nested aggregate gets a single entry holding its whole text; its own inner
            // "deep" exception is not split out again. Entries follow the outer exception first,
            // then the inners in their given order.
            Assert.Equal(new[] { aggregate.ToString(), first.ToString(), nested.ToString() }, entries.Select(_entry => _entry.Message));
            Assert.All(entries, _entry => Assert.Equal(EventLogEntryType.Error, _entry.EntryType));
        }

        [Fact]
        public void HighLevelLogs_FormattedTextIsLogged()
        {
            var entries = Written(_logger =>
            {
                // The second argument fills the plural suffix, so 3 and "s" give "3 files".
                _logger.Info(string.Format(HighLevelLogs.LOG_EXPORT, 3, "s"));
                _logger.Info(string.Format(HighLevelLogs.FOLDER_CHANGED, "a", "b", "Rename"));
            });

            Assert.Equal(new[] { "User action: Exported 3 files", "User action: Rename of folder 'a' 'b'  changes" },
                         entries.Select(_entry => _entry.Message));
        }
    }
}
