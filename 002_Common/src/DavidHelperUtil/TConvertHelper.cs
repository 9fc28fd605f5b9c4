/*
 * ToInt64N carries the whole-number conversions: ToInt64D and ToInt32D add a default to it, and
 * ToBoolean falls back to it after trying bool. ToDateTimeDCCN and ToDateTimeD share ToDateTimeN.
 * Every method taking an object checks IsNull first, directly or through ToInt64N.
 */
using System;
using System.Globalization;

namespace DavidHelperUtil
{
    /// <summary>
    /// Tolerante Umwandlungen: null, DBNull und unlesbare Werte geben den Vorgabewert
    /// (D) bzw. null (N). Die Methoden sind auch als Erweiterungen nutzbar.
    /// </summary>
    public static class TConvertHelper
    {
        public static long? ToInt64N(this object Value)
        {
            if (IsNull(Value))
                return null;
            try
            {
                // A double is rounded to the nearest whole number, halves to even, so 2.5 gives 2;
                // the text "2.5" does not parse and gives null, as does an overflow.
                return Convert.ToInt64(Value, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static long ToInt64D(this object Value, long Default = 0)
        {
            return ToInt64N(Value) ?? Default;
        }

        public static int ToInt32D(this object Value, int Default = 0)
        {
            long? value = ToInt64N(Value);
            // A value outside the int range, such as 3000000000, gives Default and is never cut
            // down.
            return value.HasValue && value >= int.MinValue && value <= int.MaxValue ? (int)value.Value : Default;
        }

        public static double ToDoubleD(this object Value, double Default = 0)
        {
            if (IsNull(Value))
                return Default;
            try
            {
                return Convert.ToDouble(Value, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return Default;
            }
        }

        /// <summary>
        /// Versteht bool, "True"/"False" in jeder Schreibung und Zahlen (0 = false).
        /// </summary>
        public static bool ToBoolean(this object Value, bool Default = false)
        {
            if (IsNull(Value))
                return Default;
            if (Value is bool)
                return (bool)Value;
            // The Trim lets " true " parse. "1" fails here and gives true through the number path;
            // "yes" fails both and gives Default.
            if (bool.TryParse(Value.ToString().Trim(), out bool result))
                return result;
            long? number = ToInt64N(Value);
            return number.HasValue ? number.Value != 0 : Default;
        }

        public static string ToString(object Value, string Default)
        {
            return IsNull(Value) ? Default : Value.ToString();
        }

        public static DateTime? ToDateTimeN(string Value, IFormatProvider Provider)
        {
            // A null Provider means the current culture; a null, empty or unreadable Value makes
            // TryParse fail and gives null.
            if (DateTime.TryParse(Value, Provider ?? CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime result))
                return result;
            return null;
        }

        /// <summary>
        /// Liest ein Datum in der aktuellen Kultur; ein leerer oder unlesbarer Text gibt null.
        /// </summary>
        public static DateTime? ToDateTimeDCCN(string Value)
        {
            return ToDateTimeN(Value, CultureInfo.CurrentCulture);
        }

        public static DateTime ToDateTimeD(this object Value, DateTime Default = default(DateTime))
        {
            if (IsNull(Value))
                return Default;
            if (Value is DateTime)
                return (DateTime)Value;
            // Any value that is not a DateTime is parsed from its ToString text.
            return ToDateTimeN(Value.ToString(), CultureInfo.CurrentCulture) ?? Default;
        }

        private static bool IsNull(object Value)
        {
            return Value == null || Value is DBNull;
        }
    }
}
