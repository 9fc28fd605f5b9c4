using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.BaseSupervisor
{
    /// <summary>
    /// Modulrechte des Benutzers (Modulname -> Rechte). Die Textform hat eine Zeile je Modul im
    /// Format von TBaseModulePermission.ToString.
    /// </summary>
    public class TBasePermissionInfo : Dictionary<string, TBaseModulePermission>
    {
        private const string LineSplit = "\n";

        public override string ToString()
        {
            return string.Join(LineSplit, this.Values.Select(o => o.ToString()));
        }

        /// <summary>
        /// Ein leerer Text gibt null.
        /// </summary>
        public static TBasePermissionInfo FromString(string PermissionInfo)
        {
            if (string.IsNullOrEmpty(PermissionInfo))
                return null;

            var result = new TBasePermissionInfo();
            foreach (string line in PermissionInfo.Split(new[] { LineSplit }, StringSplitOptions.RemoveEmptyEntries))
            {
                TBaseModulePermission permission = TBaseModulePermission.FromString(line);
                result[permission.ModuleName] = permission;
            }
            return result;
        }
    }
}
