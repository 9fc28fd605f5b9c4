/*
 * Names an external edit module and source and destination text columns.
 */
using System;

namespace Common.BaseObject
{
    public class TTableControl
    {
        public String ExternalEditModul;
        public String TextSrcColumn;
        public String TxtDstColumn;
    }
}
