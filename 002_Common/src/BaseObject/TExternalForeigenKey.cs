/*
 * Links a local column to a remote column for one table.
 */
using Common.Constants;

namespace Common.BaseObject
{
    public class TExternalForeigenKey
    {
        public TBaseDataTable BaseDataTable;
        public TBaseDataColumn LocalDataColumn;
        public TBaseDataColumn RemoteDataColumn;
    }
}
