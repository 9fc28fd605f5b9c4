/*
 * Describes how a column links to a lookup or to another table: the fill module name, the ID
 * column and table, the search column and an optional cross-filter target. The constructors store
 * their DataColumn arguments only as names. The LinkedDataColumns setter maps each DataColumn to
 * its base column through ParentColumn's table.
 */
using System;
using System.Data;


namespace Common.BaseObject
{
    public class TColumnControl
    {
        public TLookupList lookupList;
        public String ChooseFillModul;
        public string IDColumn;
        public string IDTable;
        public string LinkTable;

        public string LinkColumn;
        public string SearchColumn;
        public string GroupCode;
        public string CrossDestinationColumn;
        public string CrossDestinationTable;

        public TBaseDataTable DirectImportSource;
        public TBaseDataColumn IDColumnObject = null;
        public TBaseDataColumn CrossFilterColumn = null;
        public object CrossFilterConstant = null;
        public TBaseDataColumn ParentColumn = null;

        public DataColumn[] InternLinkedDataColumns = null;
        public TBaseDataColumn[] LinkedBaseColumns = null;
        /// <summary>
        /// The setter keeps the raw array and also builds LinkedBaseColumns with the same indexes,
        /// resolving each DataColumn through ParentColumn's table's ParentObject.GetColumn.
        /// ParentColumn must be set and the value must be non-null; an empty array gives two empty
        /// arrays.
        /// </summary>
        public DataColumn[] LinkedDataColumns
        {
            get
            {
                return InternLinkedDataColumns;
            }
            set
            {
                InternLinkedDataColumns = value;
                LinkedBaseColumns = new TBaseDataColumn[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    DataColumn dataColumn = value[i];
                    TBaseDataColumn baseDataColumn = ParentColumn.ParentBaseDataTable.ParentObject.GetColumn(dataColumn);
                    LinkedBaseColumns[i] = baseDataColumn;
                }
            }
        }

        public Boolean RemoveLinkedColumnsOnDelete = true;
 


        public TColumnControl
        (
                String FillModul,
                DataColumn IDColumn, String SearchIDColumn,
                DataColumn LinkedColumn
        )
        {
        }
        /// <summary>
        /// The cross-destination table and column and the filter constant are stored only when
        /// IDColumn is non-null, while SearchColumn is always stored. IDColumn must belong to a
        /// table, because its table name is read.
        /// </summary>
        public TColumnControl
(
        String FillModul,
        DataColumn IDColumn, String SearchIDColumn
       ,string CrossDestinationTable
       ,string CrossDestinationColumn
       ,object FilterConstant
)
        {
            this.ChooseFillModul = FillModul;
            if (IDColumn != null)
            {
                this.IDColumn = IDColumn.ColumnName;
                this.IDTable = IDColumn.Table.TableName;
                this.CrossDestinationColumn = CrossDestinationColumn;
                this.CrossDestinationTable = CrossDestinationTable;
                this.CrossFilterConstant = FilterConstant;
            }
 
            this.SearchColumn = SearchIDColumn;
        }
        public TColumnControl
(
        String FillModul,
        DataColumn IDColumn, String SearchIDColumn
)
        {
            this.ChooseFillModul = FillModul;
            if (IDColumn != null)
            {
                this.IDColumn = IDColumn.ColumnName;
                this.IDTable = IDColumn.Table.TableName;
            }

            this.SearchColumn = SearchIDColumn;
        }
        /// <summary>
        /// This form leaves SearchColumn null.
        /// </summary>
        public TColumnControl
         (
                 String FillModul,
                 DataColumn IDColumn
         )
        {
            this.ChooseFillModul = FillModul;
            if (IDColumn != null)
            {
                this.IDColumn = IDColumn.ColumnName;
                this.IDTable = IDColumn.Table.TableName;
            }
        }
    }
}
