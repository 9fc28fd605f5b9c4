/*
 * Holds a table's rights flags, form state and sync flags, and converts them to and from
 * TTransportTablePrivileges. Pack sends a subset of the flags plus the outgoing sync flag and then
 * clears that flag; Unpack applies the same subset. Copy builds the new object through the
 * overridable GetNewObject and then fills it through FillCopy, so a derived class can supply its
 * own type and copy its extra fields.
 */
using AltSerialize;
using Common.Constants;
using System;

namespace Common.BaseObject
{
    public class TDataTablePrivileges
    {
        public TBaseDataTable Table;
        public Constants.enFrmState State;
        public Constants.enTableCommand LastTableCommand;
        public Boolean EditRights = false;
        public Boolean NewRights = false;
        public Boolean DeleteRights = false;
        public Boolean Import = false;
        public Boolean Ok = false;
        public Boolean CancelRights = false;
        public Boolean ChooseRights = false;
        public Boolean ApproveRights = false;
        public Boolean ReadRights = false;
        public Boolean MandantFilter = false;
        public Boolean StandortFilter = false;
        public Boolean MandantSave = false;
        public Boolean Auswertungen = false;
        public Boolean ExtendedRights = false;
        public Boolean PersistTable = false;

        public Constants.enSyncFlagg OutgoingSyncFlagg = enSyncFlagg.None;
        public Constants.enSyncFlagg IncommingSyncFlagg = enSyncFlagg.None;
        /// <summary>
        /// Both properties walk from Table to its parent object and then to that object's data set,
        /// and they yield null as soon as any step is null.
        /// </summary>
        public TBaseObject BaseObject { get => Table?.ParentObject; }
        public TBaseDataSet Set => BaseObject?.Set;
        /// <summary>
        /// Not sent: ApproveRights, MandantFilter, StandortFilter, MandantSave, PersistTable,
        /// LastTableCommand, IncommingSyncFlagg and the Table reference.
        /// </summary>
        public TTransportTablePrivileges Pack()

        {

            TTransportTablePrivileges retVal = new TTransportTablePrivileges();
            retVal.Edit = this.EditRights;
            retVal.New = this.NewRights;
            retVal.Delete = this.DeleteRights;
            retVal.Import = this.Import;
            retVal.Ok = this.Ok;
            retVal.Cancel = this.CancelRights;
            retVal.Choose = this.ChooseRights;
            retVal.Read = this.ReadRights;
            retVal.Auswertungen = this.Auswertungen;
            retVal.ExtendedRights = this.ExtendedRights;
            retVal.State = this.State;
            retVal.SyncFlagg = this.OutgoingSyncFlagg;
            // Because Pack consumes the pending flag, a second Pack with no change in between
            // reports None.
            OutgoingSyncFlagg = enSyncFlagg.None;
            return retVal;
        }
        /// <summary>
        /// Sync flags are left untouched here; the SyncFlagg carried in the packed object is not
        /// read.
        /// </summary>
        public void Unpack(TTransportTablePrivileges packed)
        {
            this.EditRights = packed.Edit;
            this.NewRights = packed.New;
            this.DeleteRights = packed.Delete;
            this.Import = packed.Import;
            this.CancelRights = packed.Cancel;
            this.Ok = packed.Ok;
            this.ChooseRights = packed.Choose;
            this.ReadRights = packed.Read;
            this.Auswertungen = packed.Auswertungen;
            this.ExtendedRights = packed.ExtendedRights;
            this.State = packed.State;
        }

        protected virtual TDataTablePrivileges GetNewObject()
        {
            return new TDataTablePrivileges();
        }
        /// <summary>
        /// The copy is shallow, so the Table reference is shared with the original. A null target
        /// is ignored. Overrides should call this base version so these fields are still copied.
        /// </summary>
        protected virtual void FillCopy(TDataTablePrivileges copy)
        {
            if (copy == null)
                return;


            copy.Table = this.Table;
            copy.State = this.State;
            copy.LastTableCommand = this.LastTableCommand;
            copy.EditRights = this.EditRights;
            copy.NewRights = this.NewRights;
            copy.DeleteRights = this.DeleteRights;
            copy.Import = this.Import;
            copy.Ok = this.Ok;
            copy.CancelRights = this.CancelRights;
            copy.ChooseRights = this.ChooseRights;
            copy.ApproveRights = this.ApproveRights;
            copy.ReadRights = this.ReadRights;
            copy.MandantFilter = this.MandantFilter;
            copy.StandortFilter = this.StandortFilter;
            copy.MandantSave = this.MandantSave;
            copy.Auswertungen = this.Auswertungen;
            copy.ExtendedRights = this.ExtendedRights;
            copy.PersistTable = this.PersistTable;
            copy.OutgoingSyncFlagg = this.OutgoingSyncFlagg;
            copy.IncommingSyncFlagg = this.IncommingSyncFlagg;

        }

        public TDataTablePrivileges Copy()
        {
            TDataTablePrivileges copy = GetNewObject();
            FillCopy(copy);
            return copy;
        }
    }

}
