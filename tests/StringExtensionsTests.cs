/*
 * Tests the string and sequence helpers. Some of them format or parse by the thread culture, so
 * InCulture pins a culture for the duration of a lambda. The ToObject test swaps NLog's global
 * configuration for an in-memory target so that it can count the logged lines.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using BaseExtensions;
using NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;

namespace BaseExtensions.Tests
{
    public class Item
    {
        public string Name { get; set; }
        public int Count { get; set; }
    }

    public class StringExtensionsTests
    {
        /// <summary>
        /// Runs i_Action with the thread's culture set to i_CultureName, then restores it.
        /// </summary>
        internal static void InCulture(string i_CultureName, Action i_Action)
        {
            // The culture is per thread, so the old one is saved and restored for any later test
            // running on the same thread.
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(i_CultureName);
            try
            {
                i_Action();
            }
            finally
            {
                // This runs in finally so that a failing assert inside the action still restores
                // the culture.
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void FormatPcDmisAntiCulture_IgnoresThreadCulture()
        {
            // German formatting would swap the separators. The expected "1,234.50" proves the
            // English rules are used.
            InCulture("de-DE", () =>
                Assert.Equal("1,234.50 and 0.25", StringExtensions.FormatPcDmisAntiCulture("{0:N2} and {1}", 1234.5, 0.25)));
        }

        [Fact]
        public void SubstringMax_CutsOrKeepsAndGivesNAForNullOrEmpty()
        {
            Assert.Equal("abc", "abcdef".SubstringMax(3));
            Assert.Equal("abc", "abc".SubstringMax(5));
            // Empty input gives "NA", not an empty string.
            Assert.Equal("NA", "".SubstringMax(3));
        }

        [Fact]
        public void SubstringMax_WithElipsis_AlwaysAppendsIt()
        {
            Assert.Equal("abc...", "abcdef".SubstringMax(3, "..."));
            // The ellipsis is added even when nothing was cut.
            Assert.Equal("ab...", "ab".SubstringMax(3, "..."));
        }

        [Fact]
        public void IsNullOrEmpty_TrueForNullOrNoItems()
        {
            Assert.True(((int[])null).IsNullOrEmpty());
            Assert.True(Enumerable.Empty<int>().IsNullOrEmpty());
            Assert.False(new[] { 1 }.IsNullOrEmpty());
        }

        [Fact]
        public void EndsWithAny_MatchesAnyPieceIgnoringCase()
        {
            Assert.True("report.XML".EndsWithAny("txt;xml", ';'));
            Assert.False("report.doc".EndsWithAny("txt;xml", ';'));
            // "txt;" also splits into an empty piece, which every string ends with, so any input
            // matches.
            Assert.True("report.doc".EndsWithAny("txt;", ';'));
        }

        [Fact]
        public void ToMegaBytes_PicksTheUnit()
        {
            // en-US fixes the decimal point in "1.5".
            InCulture("en-US", () =>
            {
                Assert.Equal("1.5 KB", "1536".ToMegaBytes());
                // Exactly 1024 still prints in bytes, so the switch to KB happens only above it.
                Assert.Equal("1024 Bytes", "1024".ToMegaBytes());
                Assert.Equal("3 GB", (1024L * 1024 * 1024 * 3).ToString().ToMegaBytes());
                Assert.Equal("0 Bytes", "many".ToMegaBytes());
                // Negative and unparsable sizes both give "0 Bytes".
                Assert.Equal("0 Bytes", "-5".ToMegaBytes());
            });
        }

        [Fact]
        public void IndexOfEnd_GivesPositionPastFirstMatchOrMinusOne()
        {
            // The first "cd" is at index 2, and 2 plus its length gives 4. The later match at 6 is
            // ignored.
            Assert.Equal(4, "abcdefcd".IndexOfEnd("cd"));
            Assert.Equal(-1, "abcdef".IndexOfEnd("x"));
        }

        [Fact]
        public void ToObject_DeserializesXml()
        {
            Item item = "<Item><Name>bolt</Name><Count>3</Count></Item>".ToObject<Item>();
            Assert.Equal("bolt", item.Name);
            Assert.Equal(3, item.Count);
        }

        [Fact]
        public void ToObject_BlankGivesNullAndBadXmlIsLoggedAndGivesNull()
        {
            var target = new MemoryTarget { Layout = "${level}|${message}" };
            var config = new LoggingConfiguration();
            config.AddRuleForAllLevels(target);
            // This replaces the process-wide configuration, so every logger now writes
            // "level|message" lines into target.Logs.
            LogManager.Configuration = config;

            Assert.Null("  ".ToObject<Item>());
            // Whitespace-only input returns null before any log entry is written.
            Assert.Empty(target.Logs);

            Assert.Null("<Item><Name>".ToObject<Item>());
            string logged = Assert.Single(target.Logs);
            // The error line names the input text and the full type name.
            Assert.StartsWith("Error|Unable to deserialize '<Item><Name>' into object type BaseExtensions.Tests.Item", logged);
        }
    }
}
