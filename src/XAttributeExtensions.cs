/*
 * Reads typed values from LINQ to XML attributes and elements. A missing node, empty text or, in
 * most methods, unparseable text becomes a fallback instead of an exception. Every attribute
 * helper first checks for a null attribute or an empty value before converting. The numeric
 * parsers use either the machine culture or the fixed English culture held in a static field.
 */
using System;using System.Globalization;using System.Xml.Linq;using BaseExtensions;

namespace BaseExtensions
{
    public static class XAttributeExtensions
    {
        /// <summary>
        /// The neutral English culture makes '.' read as the decimal separator, whatever the
        /// machine culture is.
        /// </summary>
        private static readonly CultureInfo _UsCulture = new CultureInfo("en");

        public static string ValueOrDefault(this XAttribute i_Attribute)
        {
            if (i_Attribute == null || StringExtensions.IsNullOrEmpty(i_Attribute.Value))
            {
                return "";
            }

            return i_Attribute.Value;
        }

        public static string TrimmedValueOrDefault(this XAttribute i_Attribute, char[] i_TrimCharacters)
        {
            return (i_Attribute != null && !StringExtensions.IsNullOrEmpty(i_Attribute.Value) ? i_Attribute.Value : "").Trim(i_TrimCharacters);
        }

        public static int? ValueInt(this XAttribute i_Attribute)
        {
            // A missing or empty value gives -1, never null; text that is not an integer makes
            // Convert.ToInt32 throw.
            return i_Attribute != null && !StringExtensions.IsNullOrEmpty(i_Attribute.Value) ? Convert.ToInt32(i_Attribute.Value) : -1;
        }

        public static ulong? ValueUInt64(this XAttribute i_Attribute)
        {
            // A missing or empty value gives 0; unparseable text throws.
            return i_Attribute != null && !StringExtensions.IsNullOrEmpty(i_Attribute.Value) ? Convert.ToUInt64(i_Attribute.Value) : 0;
        }

        public static decimal ValueDecimalOrDefault(this XAttribute i_Attribute, decimal? i_Default = default(decimal?))
        {
            decimal returnVal;
            // Parses with the current culture; a failed parse, including the empty fallback
            // string, gives i_Default or 0.
            if (!decimal.TryParse(i_Attribute != null && !StringExtensions.IsNullOrEmpty(i_Attribute.Value) ? i_Attribute.Value : "", out returnVal))
            {
                returnVal = i_Default ?? default(decimal);
            }
            return returnVal;
        }

        public static decimal ValueUsDecimalOrDefault(this XAttribute i_Attribute, decimal? i_Default = default(decimal?))
        {
            decimal returnVal;
            // NumberStyles.Any also accepts exponents, currency symbols and thousands separators,
            // so "1.5E2" reads as 150.
            if (!decimal.TryParse(i_Attribute != null && !StringExtensions.IsNullOrEmpty(i_Attribute.Value) ? i_Attribute.Value : "",
                System.Globalization.NumberStyles.Any,
                _UsCulture,
                out returnVal))
            {
                returnVal = i_Default ?? default(decimal);
            }
            return returnVal;
        }

        public static double ValueDoublelOrDefault(this XAttribute i_Attribute, double? i_Default)
        {
            double returnVal;
            if (!double.TryParse(i_Attribute != null && !StringExtensions.IsNullOrEmpty(i_Attribute.Value) ? i_Attribute.Value : "",
                System.Globalization.NumberStyles.Any,
                _UsCulture,
                out returnVal))
            {
                returnVal = i_Default ?? default(double);
            }
            return returnVal;
        }

        public static bool ValueBoolOrDefault(this XAttribute i_Attribute, bool? i_Default)
        {
            bool returnVal;
            // bool.TryParse accepts only "true" or "false", case-insensitively, so "1" or "yes"
            // fall back to the default.
            if (!bool.TryParse(i_Attribute != null && !StringExtensions.IsNullOrEmpty(i_Attribute.Value) ? i_Attribute.Value : "", out returnVal))
            {
                returnVal = i_Default ?? default(bool);
            }
            return returnVal;
        }

        public static bool ValueBoolOrDefault(this XElement i_Element, bool? i_Default)
        {
            bool returnVal = i_Default ?? false;
            if (i_Element == null) return returnVal;
            // On failure TryParse overwrites returnVal with false, so the default is assigned
            // again below. Value joins the text of all descendant nodes.
            if (!bool.TryParse(i_Element.Value, out returnVal))
            {
                returnVal = i_Default ?? false;
            }
            return returnVal;
        }

        public static int? ValueInt(this XElement i_Element)
        {
            // Unlike the attribute overload, a missing or unparseable element gives null rather
            // than -1.
            if (i_Element == null) return null;
            int result;
            if (int.TryParse(i_Element.Value, out result)) return result;
            return null;
        }
    }
}
