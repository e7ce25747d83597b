/*
 * A console demo that calls each helper once and prints what it returns. NLog is set up first so
 * that the failed ToObject call further down prints its logged error. The task section builds the
 * ordered list before any source finishes and then completes the sources out of index order. The
 * XML section parses one Feature element and reads each attribute and child through the typed
 * readers. It also reads a null attribute to show each reader's fallback.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Linq;
using BaseExtensions;
using NLog;

namespace BaseExtensions.Example
{
    /// <summary>
    /// The Name and Count child elements of the parsed XML fill these settable properties.
    /// </summary>
    public class Part
    {
        public string Name { get; set; }
        public int Count { get; set; }
    }

    public static class Program
    {
        public static void Main()
        {
            // NLog writes to the console, so the failed parse below shows its logged error.
            LogManager.Setup().LoadConfiguration(i_Builder => i_Builder.ForLogger().WriteToConsole("${level:uppercase=true} ${message}: ${exception:format=message}"));

            // Strings count as equal when their lengths match, so "ab" and "cd" (both length 2)
            // collapse and Distinct keeps "ab" and "abc".
            var byLength = GenericEqualityComparer<string>.Create(i_Str => i_Str.Length);
            Console.WriteLine("Distinct by length: " + string.Join(", ", new[] { "ab", "cd", "abc" }.Distinct(byLength)));
            // The tests treat nearness as a square with inclusive edges, so the corner (5,5)
            // counts as near although its straight-line distance is about 7.07.
            Console.WriteLine("(0,0) near (5,5) within 5: " + new Point(0, 0).IsNear(new Point(5, 5), 5));
            Console.WriteLine("(0,0) near (6,0) within 5: " + new Point(0, 0).IsNear(new Point(6, 0), 5));

            // The tests show English separators even under a German culture, so this prints
            // "1,234.50" on any machine.
            Console.WriteLine(StringExtensions.FormatPcDmisAntiCulture("Formatted in en: {0:N2}", 1234.5));
            Console.WriteLine("SubstringMax: " + "measurement".SubstringMax(7) + " / " + "measurement".SubstringMax(7, "...") + " / " + ((string)null).SubstringMax(7));
            Console.WriteLine("IsNullOrEmpty: " + new int[0].IsNullOrEmpty() + " / " + new[] { 1 }.IsNullOrEmpty());
            // The list is split on ';' and compared without case, so "XML" matches "xml".
            Console.WriteLine("plan.XML ends with xml;txt: " + "plan.XML".EndsWithAny("xml;txt", ';'));
            // 1536 / 1024 gives "1.5 KB". 5368709120 is 5 × 1024³, so by the tests' 3 GB case it
            // reads as 5 GB. Text that isn't a number gives "0 Bytes".
            Console.WriteLine("ToMegaBytes: " + "1536".ToMegaBytes() + " / " + "5368709120".ToMegaBytes() + " / " + "lots".ToMegaBytes());
            // "cd" starts at index 2 and has length 2, so the result is 4.
            Console.WriteLine("IndexOfEnd of \"cd\" in \"abcdef\": " + "abcdef".IndexOfEnd("cd"));

            Part part = "<Part><Name>bolt</Name><Count>3</Count></Part>".ToObject<Part>();
            Console.WriteLine("ToObject: " + part.Name + " x" + part.Count);
            // Blank text gives null without logging, while broken XML is logged as an error and
            // also gives null.
            Console.WriteLine("ToObject of blank text is null: " + ("".ToObject<Part>() == null));
            Console.WriteLine("ToObject of bad XML is null: " + ("<Part><Name>".ToObject<Part>() == null));

            var sources = Enumerable.Range(0, 3).Select(i => new TaskCompletionSource<string>()).ToList();
            // The ordered list is taken while no source has finished, so its tasks are
            // placeholders. The i-th one takes the outcome of the i-th input to finish.
            var inOrder = sources.Select(i_Source => i_Source.Task).InCompletionOrder().ToList();
            sources[2].SetResult("third input");
            sources[0].SetResult("first input");
            // Completing in the order 2, 0, 1 gives "third input", then "first input", then the
            // cancellation. IsCanceled is read because Result would throw on a cancelled task.
            sources[1].SetCanceled();
            Console.WriteLine("InCompletionOrder: " + inOrder[0].Result + ", " + inOrder[1].Result + ", cancelled: " + inOrder[2].IsCanceled);

            XElement feature = XElement.Parse("<Feature Name=' Hole1 ' Id='42' Size='18446744073709551615' Depth='1,234.5' Angle='2.5e1' Visible='TRUE'><Count>7</Count><Done>true</Done></Feature>");
            // XElement.Attribute returns null for an absent name, and the readers below are
            // extension methods, so they can be called on this null.
            XAttribute missing = feature.Attribute("Missing");
            // The untrimmed value keeps the surrounding spaces. The missing attribute gives an
            // empty string.
            Console.WriteLine("Name: '" + feature.Attribute("Name").ValueOrDefault() + "' trimmed '" + feature.Attribute("Name").TrimmedValueOrDefault(new[] { ' ' }) + "', missing: '" + missing.ValueOrDefault() + "'");
            // The missing attribute gives -1.
            Console.WriteLine("Id: " + feature.Attribute("Id").ValueInt() + ", missing: " + missing.ValueInt());
            // Size is ulong.MaxValue, and the missing attribute gives 0.
            Console.WriteLine("Size: " + feature.Attribute("Size").ValueUInt64() + ", missing: " + missing.ValueUInt64());
            // "42" parses the same in any culture. The missing attribute returns the supplied
            // default of 5.
            Console.WriteLine("Id as decimal (thread culture): " + feature.Attribute("Id").ValueDecimalOrDefault() + ", missing: " + missing.ValueDecimalOrDefault(5m));
            // Depth uses an English group separator, and "2.5e1" reads as 25.
            Console.WriteLine("Depth (en): " + feature.Attribute("Depth").ValueUsDecimalOrDefault() + ", Angle (en): " + feature.Attribute("Angle").ValueDoublelOrDefault(null) + ", missing: " + missing.ValueDoublelOrDefault(null));
            // The tests show case and surrounding spaces are ignored. The missing attribute
            // returns the given default, true.
            Console.WriteLine("Visible: " + feature.Attribute("Visible").ValueBoolOrDefault(false) + ", missing: " + missing.ValueBoolOrDefault(true));
            // Unlike the attribute reader, the element ValueInt returns null for a missing
            // element, so the ?? prints "null".
            Console.WriteLine("Done: " + feature.Element("Done").ValueBoolOrDefault(false) + ", Count: " + feature.Element("Count").ValueInt() + ", missing Count: " + (feature.Element("Missing").ValueInt()?.ToString() ?? "null"));
        }
    }
}
