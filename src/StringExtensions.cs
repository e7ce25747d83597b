/*
 * String helpers for culture-fixed formatting, length capping, suffix matching, byte-count
 * display, substring search and XML deserialization. The generic IsNullOrEmpty also works on
 * strings, and the XAttribute helpers use it on attribute values.
 */
using System;using System.Collections.Generic;using System.IO;using System.Linq;using System.Text;using System.Xml.Serialization;using NLog;

namespace BaseExtensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// The neutral English culture makes formatting use '.' as the decimal separator, whatever
        /// the machine culture is.
        /// </summary>
        private static System.Globalization.CultureInfo _USCulture = new System.Globalization.CultureInfo("en");

        public static string FormatPcDmisAntiCulture(string i_text, params object[] i_args)
        {
            return String.Format(_USCulture, i_text, i_args);
        }

        public static string SubstringMax(this string i_Str, int i_MaxCharacters)
        {
            if (!string.IsNullOrEmpty(i_Str))
            {
                if (i_Str.Length <= i_MaxCharacters)
                {
                    return i_Str;
                }
                return i_Str.Substring(0, i_MaxCharacters);
            }
            // Null or empty input gives the literal "NA" rather than an empty string.
            return "NA";
        }

        public static string SubstringMax(this string i_Str, int i_MaxCharacters, string i_Elipsis)
        {
            // The ellipsis is appended even when nothing was cut, and it is also added to "NA" for
            // null input.
            return i_Str.SubstringMax(i_MaxCharacters) + i_Elipsis;
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> i_Enumerable)
        {
            return (i_Enumerable == null) || (i_Enumerable.Count() == 0);
        }

        public static bool EndsWithAny(this string i_Str, string i_Ends, char i_Delimeter)
        {
            // Each delimited entry is tested case-insensitively in the current culture; an empty
            // entry, such as one from a trailing delimiter, matches every string.
            return i_Ends.Split(i_Delimeter).Any(i_Ending => i_Str.EndsWith(i_Ending, StringComparison.CurrentCultureIgnoreCase));
        }
        public static string ToMegaBytes(this string i_Str)
        {
            string[] sizes = { "GB", "MB", "KB", "Bytes" };
            // Starts at 1024^3 and divides by 1024 for each unit, and the first unit the count
            // exceeds wins: "1536" gives "1.5 KB", while "1024" is not above 1024 and gives "1024
            // Bytes".
            double len = Math.Pow(1024, sizes.Length - 1);
            long bytes;
            if (Int64.TryParse(i_Str, out bytes))
            {
                foreach (string size in sizes)
                {
                    if (bytes > len || (bytes == 1 && len == 1))
                    {
                        return String.Format("{0:##.##} {1}", decimal.Divide(bytes, (decimal)len), size);
                    }
                    len /= 1024;
                }
            }            
            // Reached for non-numeric text and for counts of 0 or below.
            return ("0 Bytes");
        }

        public static int IndexOfEnd(this string i_Str, string i_Search)
        {
            if (!i_Str.Contains(i_Search))
            {
                return -1;
            }
            // Returns the index just past the first match, so "abcde" with "cd" gives 2 + 2 = 4.
            return i_Str.IndexOf(i_Search) + i_Search.Length;
        }
        public static T ToObject<T>(this string i_Str) where T : class
        {
            if (string.IsNullOrWhiteSpace(i_Str))
            {
                return null;
            }
            try
            {
                XmlSerializer objectDeserializer = new XmlSerializer(typeof(T));
                // The as-cast gives null if the XML produces another type.
                return objectDeserializer.Deserialize(new MemoryStream(UTF8Encoding.UTF8.GetBytes(i_Str))) as T;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex, $"Unable to deserialize '{i_Str}' into object type {typeof(T)}", ex);
                return default(T);
            }
        }
    }
}
