using System.Linq;

namespace DavidHelperUtil
{
    public static class DavidStringHelper
    {
        /// <summary>
        /// Verknüpft die nicht leeren Filter mit AND, jeden in Klammern.
        /// </summary>
        public static string CombineFilterStrings(params string[] Filters)
        {
            return string.Join(" AND ", Filters.Where(o => !string.IsNullOrWhiteSpace(o)).Select(o => "(" + o + ")"));
        }
    }
}
