/*
 * Names the external modules used to edit, import and create rows, along with the table's import
 * and new-row actions. The constructor points all three module names at the same module, and both
 * actions default to None.
 */
using Common.Constants;
using System;

namespace Common.BaseObject
{
    public class TDataTableControl
    {
        public String ExternalEditModul;
        public String ExternalImportModul;
        public String ExternalNewModul;
        public Constants.enTableImportAction TableImportAction = enTableImportAction.None;
        public Constants.enTableNewAction TableNewAction = Constants.enTableNewAction.None;
        public TDataTableControl(String ExternModulName)
        {

            this.ExternalEditModul = ExternModulName;
            this.ExternalImportModul = ExternModulName;
            this.ExternalNewModul = ExternModulName;
        }


    }
}
