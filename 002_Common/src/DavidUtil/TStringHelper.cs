/*
 * Joins and splits on ';'.
 */
using System;

namespace DavidUtil
{
    /// <summary>
    /// Wandelt Textlisten in einen Text und zurück.
    /// </summary>
    public static class TStringHelper
    {
        private const char Separator = ';';

        public static string ArrayToString(string[] Values)
        {
            return Values == null ? string.Empty : string.Join(Separator.ToString(), Values);
        }

        public static string[] StringToArray(string Value)
        {
            // A value that contains ';' splits into more parts. {"a;b"} comes back as {"a","b"},
            // and {""} comes back empty.
            return string.IsNullOrEmpty(Value) ? new string[0] : Value.Split(Separator);
        }
    }
}
