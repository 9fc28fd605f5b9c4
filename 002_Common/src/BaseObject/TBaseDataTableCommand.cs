/*
 * Queues table commands such as paging, searching, new row or save on a table's command list, and
 * converts them to and from a transport form. Every Do method goes through Add, which creates the
 * command, links it to this list and to the list's parent table, and sets its location. Unless
 * OverrideSync was set for that one call, Add also marks the command as added through UpdateSync.
 * A command's first sync change also flags its parent table with SubChange. PackObjects sends only
 * commands located Remote or Both, while UnpackObject rebuilds received commands as Local, which
 * PackObjects then skips.
 */
using Common.Constants;
using DavidDiagnostics.DavidTrace;
using System;
using System.Collections;

namespace Common.BaseObject
{
    public class TBaseDataTableCommand
    {
        public TBaseDataTableCommandList ParentCommandList;
        public Constants.enTableCommand TableCommand;
        public TBaseDataTable Table;
        public TBaseDataColumn Column;
        public Constants.enSyncFlagg SyncFlagg;
        public Constants.enLocation Location;
        public string Value1;
        public string CustParam;
        public string DataType;
        /// <summary>
        /// Only the first change on a command, while SyncFlagg is still None, is forwarded to the
        /// parent table as SubChange, and it is traced unless the incoming flag is itself
        /// SubChange. Later calls only merge the flag. ParentCommandList and its
        /// ParentBaseDataTable must be set before the first call; Add sets ParentCommandList before
        /// it calls here.
        /// </summary>
        public void UpdateSync(Constants.enSyncFlagg syncFlagg)
        {
            if (SyncFlagg == enSyncFlagg.None)
            {
                if (syncFlagg != enSyncFlagg.SubChange)
                {
                    TTrace.Instance.Write(EnumTraceLevel.Success, "Update Sync TBaseDataTableCommand " + syncFlagg.ToString());
                }

                ParentCommandList.ParentBaseDataTable.UpdateSync(enSyncFlagg.SubChange);
            }
            // The stored flag becomes whatever SyncMatrix.Transfer derives from the current flag
            // and the incoming one.
            SyncMatrix matrix = new SyncMatrix();
            SyncFlagg = matrix.Transfer(SyncFlagg, syncFlagg);
        }
        /// <summary>
        /// The column is sent only by name, and only when both Column and its underlying DataColumn
        /// exist; otherwise TableColumn stays null. Location, SyncFlagg and Table are not carried.
        /// </summary>
        public TBaseDataTableTransportCommand Pack()
        {
            TBaseDataTableTransportCommand packedObject = new TBaseDataTableTransportCommand();
            packedObject.TableCommand = this.TableCommand;
            packedObject.Value1 = this.Value1;
            packedObject.CustParam = this.CustParam;
            if (Column != null)
                if (Column.column != null)
                    packedObject.TableColumn = Column.column.ColumnName;
            packedObject.DataType = DataType;
            return packedObject;
        }
        /// <summary>
        /// Table is always reset to the list's parent table rather than taken from the transport
        /// object. The column name is resolved through that table's BaseColumnList, so the
        /// receiving table needs a column with the same name. ParentCommandList must already be
        /// set, which UnpackObject ensures by calling Add first.
        /// </summary>
        public void Unpack(TBaseDataTableTransportCommand transCmd)
        {
            TableCommand = transCmd.TableCommand;
            Table = this.ParentCommandList.ParentBaseDataTable;
            Value1 = transCmd.Value1;
            CustParam = transCmd.CustParam;
            Column = ParentCommandList.ParentBaseDataTable.BaseColumnList.Get(transCmd.TableColumn);
            DataType = transCmd.DataType;
        }
    }
    /// <summary>
    /// Entries are stored untyped; PackObjects and ContainsTableCommand cast every entry to
    /// TBaseDataTableCommand.
    /// </summary>
    public class TBaseDataTableCommandList : ArrayList
    {
        public TBaseDataTable ParentBaseDataTable;
        /// <summary>
        /// This is a one-shot switch. When it is true, the next Add skips UpdateSync. Add always
        /// resets it to false, so it must be set immediately before the single Add it should
        /// affect.
        /// </summary>
        public bool OverrideSync;
        public void DoChooseSelect(Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd= Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.DoChooseSelect;
        }
        public void DoShowAll( Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = this.Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.ShowAll;
        }
        public void DoImport(Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.DoImport;
        }

        /// <summary>
        /// The search text travels in Value1, which Pack copies into the transport command.
        /// </summary>
        public void DoExtendedSearch(  Constants.enLocation Location, string SearchString)
        {
            TBaseDataTableCommand addedCmd = this.Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.ExtendedSearch;
            addedCmd.Value1 = SearchString;
        }
        public void DoNewRow(Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = this.Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.NewRow;
        }
        /// <summary>
        /// Unlike the plain overload, this one records DataType, which Pack carries to the other
        /// side.
        /// </summary>
        public void DoNewRow(Constants.enLocation Location, string DataType)
        {
            TBaseDataTableCommand addedCmd = this.Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.NewRow;
            addedCmd.DataType = DataType;
        }
        public void DoDeleteRow( Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.DeleteRow;
        }
        public void DoUser1(Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.User1;
        }
        public void DoUser2( Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.User2;
        }
        public void DoPageUp( Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.PageUp;
        }
        public void DoPageDown( Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = this.Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.PageDown;
        }
        public void DoSearchGT( Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = this.Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.SearchGT;
        }
        public void DoSearchEQ( Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = this.Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.SearchEQ;
        }
        public void DoSearchLike( Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = this.Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.SearchLike;
        }
        public void DoRefresh( Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = this.Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.Refresh;
        }
        public void DoEdit( Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.DoEdit;
        }
        public void DoCancel( Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.DoCancel;
        }
        public void DoNew( Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.DoNew;
        }

        public  void DoOk( Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.DoOK;
        }
        public void DoSave(Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.DoSave;
        }
        public void DoUserDefined(Constants.enLocation Location)
        {
            TBaseDataTableCommand addedCmd = Add(Location);
            addedCmd.TableCommand = Constants.enTableCommand.DoUserDefined;
        }

        /// <summary>
        /// Returns the command so the caller can still fill Value1, Column, CustParam or DataType
        /// after it has been queued.
        /// </summary>
        public TBaseDataTableCommand DoCommand(Constants.enLocation Location, Constants.enTableCommand command)
        {
            TBaseDataTableCommand addedCmd = Add(Location);
            addedCmd.TableCommand = command;
            return addedCmd;
        }
        public TBaseDataTableCommand Add(Constants.enLocation Location)
        {
            TBaseDataTableCommand command = new TBaseDataTableCommand();
            // The command is appended before its links are set. The links must still be in place
            // before the UpdateSync call below, because UpdateSync reaches the parent table
            // through ParentCommandList.
            Add(command);
            command.Table = ParentBaseDataTable;
            command.ParentCommandList = this;
            command.Location = Location;
            if (!OverrideSync)
            {
                command.UpdateSync(enSyncFlagg.Add);
            }
            OverrideSync = false;
            return command;
        }
        public TBaseDataTableCommand UnpackObject(TBaseDataTableTransportCommand transObj)
        {
            if (transObj == null)
                return null;
            // Add here is a normal Add, so the rebuilt command is marked with the Add flag unless
            // OverrideSync was set beforehand.
            TBaseDataTableCommand tblCmd = Add(Constants.enLocation.Local);
            tblCmd.Unpack(transObj);
            return tblCmd;
        }
        /// <summary>
        /// Runs in two passes: the first counts the qualifying commands so the array can be sized
        /// exactly, and the second fills it in list order. For example, commands located Local,
        /// Remote and Both produce a two-element array. An empty list, or one with only Local
        /// commands, yields an empty array rather than null.
        /// </summary>
        public TBaseDataTableTransportCommand[] PackObjects()
        {
            Int32 I = 0;
            foreach (TBaseDataTableCommand tblCmd in this)
            {
                if (tblCmd.Location == Constants.enLocation.Remote || tblCmd.Location == Constants.enLocation.Both)
                {
                    I = I + 1;
                }
            }

            TBaseDataTableTransportCommand[] packedObjects = new TBaseDataTableTransportCommand[I];
            I = 0;
            foreach (TBaseDataTableCommand tblCmd in this)
            {
                if (tblCmd.Location == Constants.enLocation.Remote || tblCmd.Location == Constants.enLocation.Both)
                {
                    packedObjects[I] = tblCmd.Pack();
                    I = I + 1;
                }
            }
            return packedObjects;
        }

        /// <summary>
        /// A linear scan that stops at the first command with the given type; it returns false on
        /// an empty list.
        /// </summary>
        public bool ContainsTableCommand(enTableCommand command)
        {

            bool retVal = false;
            foreach (var o in this)
            {
                if (((TBaseDataTableCommand)o).TableCommand == command)
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }
    }
}
