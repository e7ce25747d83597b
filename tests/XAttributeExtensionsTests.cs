/*
 * Tests the typed readers on XAttribute and XElement. Each reader is called both on real nodes and
 * on null references, which extension-method syntax allows. Each reader has its own fallback: an
 * empty string, -1, 0, a caller's default, or null from the element ValueInt. Some readers throw
 * on bad text, while others fall back.
 */
using System;
using System.Xml.Linq;
using BaseExtensions;
using Xunit;

namespace BaseExtensions.Tests
{
    public class XAttributeExtensionsTests
    {
        /// <summary>
        /// Stands in for an absent attribute, since XElement.Attribute returns null for one.
        /// </summary>
        private static readonly XAttribute _Missing = null;

        private static XAttribute Attr(string i_Value)
        {
            return new XAttribute("a", i_Value);
        }

        [Fact]
        public void ValueOrDefault_AndTrimmed_GiveEmptyForMissingOrEmpty()
        {
            Assert.Equal("abc", Attr("abc").ValueOrDefault());
            Assert.Equal("", Attr("").ValueOrDefault());
            Assert.Equal("", _Missing.ValueOrDefault());
            // Every listed character is trimmed from both ends, so "* x*" becomes "x".
            Assert.Equal("x", Attr("* x*").TrimmedValueOrDefault(new[] { ' ', '*' }));
            Assert.Equal("", _Missing.TrimmedValueOrDefault(new[] { ' ' }));
        }

        [Fact]
        public void ValueInt_AndUInt64_GiveNumberOrMinusOneAndZero()
        {
            Assert.Equal(42, Attr("42").ValueInt());
            // Empty text falls back like a missing attribute, but unparsable text such as "abc"
            // throws.
            Assert.Equal(-1, Attr("").ValueInt());
            Assert.Equal(-1, _Missing.ValueInt());
            Assert.Throws<FormatException>(() => Attr("abc").ValueInt());
            Assert.Equal(ulong.MaxValue, Attr("18446744073709551615").ValueUInt64());
            Assert.Equal(0UL, _Missing.ValueUInt64());
            // A negative value throws rather than falling back to 0.
            Assert.Throws<OverflowException>(() => Attr("-1").ValueUInt64());
        }

        [Fact]
        public void ValueDecimalOrDefault_ReadsThreadCulture()
        {
            StringExtensionsTests.InCulture("de-DE", () =>
            {
                // Under de-DE the comma is the decimal separator, so "1,5" is 1.5. Unparsable text
                // returns the given default.
                Assert.Equal(1.5m, Attr("1,5").ValueDecimalOrDefault());
                Assert.Equal(7m, Attr("x").ValueDecimalOrDefault(7m));
                // Without a default, a missing attribute gives 0.
                Assert.Equal(0m, _Missing.ValueDecimalOrDefault());
            });
            StringExtensionsTests.InCulture("en-US", () => Assert.Equal(1.5m, Attr("1.5").ValueDecimalOrDefault()));
        }

        [Fact]
        public void ValueUsDecimalAndDouble_ReadEnglishInAnyCulture()
        {
            StringExtensionsTests.InCulture("de-DE", () =>
            {
                // English rules hold under de-DE, so the comma groups thousands.
                Assert.Equal(1234.5m, Attr("1,234.5").ValueUsDecimalOrDefault());
                Assert.Equal(3m, Attr("x").ValueUsDecimalOrDefault(3m));
                Assert.Equal(1500.25, Attr("1.50025e3").ValueDoublelOrDefault(null));
                Assert.Equal(2.5, _Missing.ValueDoublelOrDefault(2.5));
                // With a null default, unparsable text gives 0.
                Assert.Equal(0.0, Attr("x").ValueDoublelOrDefault(null));
            });
        }

        [Fact]
        public void ValueBoolOrDefault_OnAttribute()
        {
            Assert.True(Attr(" TRUE ").ValueBoolOrDefault(false));
            Assert.False(Attr("false").ValueBoolOrDefault(true));
            Assert.True(Attr("1").ValueBoolOrDefault(true));
            // A null default on a missing attribute gives false.
            Assert.False(_Missing.ValueBoolOrDefault(null));
        }

        [Fact]
        public void ElementReaders_FallBackForMissingOrUnparsable()
        {
            XElement missing = null;
            Assert.True(new XElement("e", "true").ValueBoolOrDefault(false));
            // "yes" is not a bool literal, so the given default of true comes back.
            Assert.True(new XElement("e", "yes").ValueBoolOrDefault(true));
            Assert.True(missing.ValueBoolOrDefault(true));
            Assert.Equal(5, new XElement("e", "5").ValueInt());
            // Unlike the attribute ValueInt, which throws on bad text, the element reader returns
            // null.
            Assert.Null(new XElement("e", "x").ValueInt());
            Assert.Null(missing.ValueInt());
        }
    }
}
