/*
 * Keeps the in-memory list of base objects and moves them to and from their transport form.
 * TBaseObjectList creates objects through the overridable Construct hook and gives each an ID,
 * location and sync flag. PackObjects turns objects with an outgoing flag and location Both or
 * Remote into TTransportObject records, then drops objects flagged Delete or terminated;
 * UnpackObject matches incoming records by ObjectID or adds new objects without marking them for
 * sync. Each transport class writes its fields in a fixed order through AltSerializer, so every
 * Serialize must stay in step with its Deserialize. TBaseDocumentList repeats the pack and unpack
 * pattern for documents keyed by DocumentID.
 */
using AltSerialize;
using Common.Constants;
using DavidDiagnostics.DavidTrace;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace Common.BaseObject {
    /// <summary>
    /// Liste der TBaseObject-Objekte
    /// </summary>
    public class TBaseObjectList : System.Collections.ArrayList {
        /// <summary>
        /// Signature shared by EvtObjectArrived and EvtObjectProcessed; the handler receives the
        /// object that was just unpacked or processed.
        /// </summary>
        public delegate void BaseObjectHandler(TBaseObject Object);
        /// <summary>
        /// Synchronisiert die Zeile mit allen Objekten der Liste
        /// </summary>
        public void SyncRow(TBaseDataRow row) {
            // Loops over a ToArray snapshot, so a sync that adds or removes list entries does not
            // break the loop; null entries are skipped.
            foreach (TBaseObject obj in ToArray()) {
                if (obj != null)
                    obj.BaseDataTableList.SyncRow(row);
            }
        }

        /// <summary>
        /// Raised by UnpackObject for matched objects and for newly added ones, in both cases after
        /// the object has run Unpack on the incoming record.
        /// </summary>
        public event BaseObjectHandler EvtObjectArrived;

        /// <summary>
        /// Raised by ProcessObjects after ObjectProcessed, once for each object whose
        /// TerminateFlagg was not set.
        /// </summary>
        public event BaseObjectHandler EvtObjectProcessed;

        /// <summary>
        /// One-shot switch that the next Add(TypeName, ObjectID, Location) call reads and then
        /// clears. When it is true, that call skips UpdateSync(Add), so an object built from
        /// incoming data is not flagged as new. UnpackObject sets it right before its Add call.
        /// </summary>
        public bool OverrideSync;
        public virtual void ObjectArrived(TBaseObject Object) {
        }
        /// <summary>
        /// Called by ProcessObjects just before EvtObjectProcessed is raised; the base version does
        /// nothing, so subclasses override it to react per object.
        /// </summary>
        public virtual void ObjectProcessed(TBaseObject Object) {
        }

        public void ConstructionHandler() {

        }
        public BaseSession.TBaseSession ParentSession;
        /// <summary>
        /// Factory hook used by New. The base version ignores TypeName and disableAspects and
        /// returns a plain TBaseObject, so a subclass must override it to build the concrete type
        /// for a name.
        /// </summary>
        public virtual TBaseObject Construct(string TypeName, bool disableAspects = false) {

            return new TBaseObject();
        }
        public virtual TBaseObject GetEmptyModule(string TypeName) {
            return new TBaseObject();
        }
        /// <summary>
        /// Creates an object without adding it to the list or giving it an ID. Init runs before
        /// AfterConstruct, so AfterConstruct sees the initialized state.
        /// </summary>
        public TBaseObject New(string TypeName, bool disableAspects = false) {
            TTrace.Instance.Write();
            TBaseObject Object = this.Construct(TypeName, disableAspects);
            Object.Init();
            Object.AfterConstruct();
            return Object;
        }
        /// <summary>
        /// Reads the entry while holding the lock on the list. An index outside 0..Count-1 throws
        /// ArgumentOutOfRangeException, and an entry that is not a TBaseObject fails the cast.
        /// </summary>
        public TBaseObject idx(int index) {
            lock (this)
                return (TBaseObject)this[index];
        }
        /// <summary>
        /// Creates, identifies and appends one object. A null ObjectID gets a fresh GUID string;
        /// any other value is used as given, with no check against IDs already in the list, so
        /// FindObject would later return the first of two duplicates. The Add sync flag is set
        /// unless OverrideSync was raised, and the switch is cleared in both cases.
        /// </summary>
        public TBaseObject Add(string TypeName, string ObjectID, Common.Constants.enLocation Location, bool disableAspects = false) {
            TTrace.Instance.Write();
            TBaseObject Object = this.New(TypeName, disableAspects);
            if (ObjectID == null) {
                Object.ObjectID = Guid.NewGuid().ToString();
            }
            else {
                Object.ObjectID = ObjectID;
            }
            Object.Location = Location;
            Object.ObjectTypeName = TypeName;
            if (!this.OverrideSync) {
                Object.UpdateSync(enSyncFlagg.Add);
            }
            // Cleared here so the suppression covers only the object created by this one call.
            this.OverrideSync = false;
            // The back-reference is set before the object is appended and becomes reachable
            // through the list.
            Object.ParentObjectlist = this;
            // With one argument of type TBaseObject this binds to the inherited
            // ArrayList.Add(object), not to this method.
            this.Add(Object);
            return Object;
        }
        /// <summary>
        /// Linear search over a snapshot that returns the first object whose ObjectID equals the
        /// argument, or null when none does. A null argument matches an object whose ObjectID is
        /// also null.
        /// </summary>
        public TBaseObject FindObject(string ObjectID) {
            TTrace.Instance.Write();
            foreach (TBaseObject Object in this.ToArray()) {
                if (Object != null) {
                    if (Object.ObjectID == ObjectID) {
                        return Object;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Resolves ParentObjectID references by ID within this list. It only finds parents that
        /// are already present, so it belongs after a whole batch has been unpacked. If the parent
        /// is missing, SetParentObject receives null.
        /// </summary>
        public void LinkObjects() {
            TTrace.Instance.Write();
            foreach (TBaseObject Object in this.ToArray()) {
                if (Object != null) {
                    if (Object.ParentObjectID != null) {
                        TBaseObject ParentObject = this.FindObject(Object.ParentObjectID);
                        Object.SetParentObject(ParentObject);
                    }
                }
            }
        }
        /// <summary>
        /// Applies one incoming record. A null record, or one whose SyncFlagg is None, is ignored
        /// and null is returned. An object with the same ObjectID is updated with FirstArrive
        /// false. Otherwise a new object is added with the record's type name, ID and location,
        /// with FirstArrive true.
        /// </summary>
        public TBaseObject UnpackObject(TTransportObject transObject) {
            TTrace.Instance.Write();
            if (transObject == null) {
                return null;
            }
            if (transObject.SyncFlagg == enSyncFlagg.None) {
                return null;
            }
            // Returns at the first match, so only one object is updated even if several share the
            // ID.
            foreach (TBaseObject Object in this) {
                if (Object != null) {
                    if (Object.ObjectID == transObject.ObjectID) {
                        Object.FirstArrive = false;
                        Object.Unpack(transObject);
                        if (this.EvtObjectArrived != null) {
                            this.EvtObjectArrived(Object);
                        }
                        return Object;
                    }
                }
            }
            // The transported Location passes through TLocationProcessor.UnpackLocation before it
            // is stored on the new object.
            TLocationProcessor Processor = new TLocationProcessor();
            // Makes the following Add skip UpdateSync(Add), since this object comes from an
            // incoming record rather than a local creation.
            OverrideSync = true;
            TBaseObject newObject = this.Add(transObject.ObjectTypeName, transObject.ObjectID, Processor.UnpackLocation(transObject.Location));

            // FirstArrive and the three custom variables are set before Unpack runs, and
            // EvtObjectArrived fires only after Unpack has finished.
            newObject.FirstArrive = true;
            newObject.CustVar1 = transObject.CustVar1;
            newObject.CustVar2 = transObject.CustVar2;
            newObject.CustVar3 = transObject.CustVar3;
            newObject.Unpack(transObject);
            if (this.EvtObjectArrived != null) {
                this.EvtObjectArrived(newObject);
            }

            return newObject;
        }
        /// <summary>
        /// Builds the outgoing batch in two passes. The first pass counts objects whose
        /// OutgoingSyncFlagg is not None and whose Location is Both or Remote; the second packs
        /// them in list order into an array of exactly that size. Example: two Remote objects with
        /// flags set and one Local object give an array of 2. When nothing qualifies, null is
        /// returned before the removal step, so terminated objects stay in the list until a later
        /// call.
        /// </summary>
        public TTransportObject[] PackObjects() {
            TTrace.Instance.Write();
            // Collects objects to remove after packing. The Contains checks keep an object that is
            // both Delete-flagged and terminated from being listed twice.
            ArrayList terminated = new ArrayList();
            int size = 0;
            foreach (TBaseObject Object in this) {
                if (Object != null) {
                    if (Object.OutgoingSyncFlagg != enSyncFlagg.None) {
                        if (Object.Location == enLocation.Both || Object.Location == enLocation.Remote) {
                            size++;
                        }
                    }
                }
            }
            if (size == 0) {
                return null;
            }
            TTransportObject[] TransArray = new TTransportObject[size];
            size = 0;
            foreach (TBaseObject Object in this) {
                if (Object != null) {
                    if (Object.OutgoingSyncFlagg != enSyncFlagg.None) {
                        if (Object.Location == enLocation.Both || Object.Location == enLocation.Remote) {
                            // A Delete-flagged object is still packed into this batch and is also
                            // queued for removal, so it leaves the list only after its record has
                            // been built.
                            if (Object.OutgoingSyncFlagg == enSyncFlagg.Delete) {
                                if (!terminated.Contains(Object)) {
                                    terminated.Add(Object);
                                }
                            }
                            TransArray[size] = Object.Pack();
                            size++;
                        }
                    }
                    // TerminateFlagg queues an object for removal whether or not it was packed,
                    // including Local objects.
                    if (Object.TerminateFlagg) {
                        if (!terminated.Contains(Object)) {
                            terminated.Add(Object);
                        }
                    }
                }
            }
            // Removal happens after the loop, because removing from an ArrayList during foreach
            // makes the enumerator throw. Each object is first told through ObjectRemoved, then
            // removed. An exception is written to the trace and the loop goes on with the next
            // object.
            foreach (TBaseObject Object in terminated) {
                try {
                    this.ObjectRemoved(Object);
                    this.Remove(Object);
                }
                catch (System.Exception e) {
                    TTrace.Instance.Write(e);
                }
            }
            if (TransArray != null) {
                // Drops null entries left by Pack, so the returned array can be shorter than the
                // counted size.
                TransArray = TransArray.Where(o => o != null).ToArray();
            }
            return TransArray;
        }
        public virtual void ObObjectRemoved(TBaseObject basObj) {
        }
        /// <summary>
        /// Lets the object react to its removal while holding the lock on the list, the same lock
        /// that idx takes.
        /// </summary>
        public void ObjectRemoved(TBaseObject basObj) {
            lock (this) {
                basObj.ObjectRemoved();
            }
        }

        /// <summary>
        /// End-of-cycle pass over a snapshot of the list. Every object runs AfterProcessObject and
        /// DoRefreshStateParameter. Objects whose last incoming flag was Delete are queued for
        /// removal; all others run DoEnumAspects(false). Every object, queued ones included, then
        /// runs Reset before the removal loop.
        /// </summary>
        public void Reset() {
            TTrace.Instance.Write();
            ArrayList terminated = new ArrayList();
            foreach (TBaseObject obj in this.ToArray()) {
                if (obj != null) {
                    obj.AfterProcessObject();
                    obj.DoRefreshStateParameter();

                    if (obj.LastIncommingSyncFlagg == enSyncFlagg.Delete) {
                        terminated.Add(obj);
                    }
                    else {
                        obj.DoEnumAspects(false);
                    }
                    obj.Reset();
                }
            }
            // Same removal sequence as in PackObjects: notify, remove, and trace and skip any
            // failure.
            foreach (TBaseObject Object in terminated) {
                try {
                    ObjectRemoved(Object);
                    this.Remove(Object);
                }
                catch (System.Exception e) {
                    TTrace.Instance.Write(e);
                }
            }
        }
        /// <summary>
        /// Copies the non-null objects first, so objects added during processing are not processed
        /// in this pass, and removals do not disturb the loop. Objects with TerminateFlagg set are
        /// skipped entirely: no ProcessObject, hook or event.
        /// </summary>
        public void ProcessObjects() {
            TTrace.Instance.Write();
            ArrayList tlist = new ArrayList();
            foreach (TBaseObject obj in this.ToArray()) {
                if (obj != null) {
                    tlist.Add(obj);
                }
            }
            foreach (TBaseObject obj in tlist) {
                if (obj != null) {
                    if (!obj.TerminateFlagg) {
                        obj.ProcessObject();
                        ObjectProcessed(obj);
                        if (EvtObjectProcessed != null)
                            EvtObjectProcessed(obj);
                    }
                }
            }
            lock (this) {
                OverrideSync = OverrideSync;
            }
        }
        public virtual void BeforeProcessSet(TBaseObject Object) {
        }
        public virtual void AfterProcessSet(TBaseObject Object) {
        }

    }

}
namespace Common.BaseObject {
    [System.Serializable]
    public class TBaseObjectTransportCommand {
        public enObjectCommand ObjectCommand;
        public string Value;
        public string Value2;
        public string Value3;
        public enLocation Location;
        public bool Global;

        /// <summary>
        /// Writes the command byte, three strings, the location byte and the Global flag.
        /// Deserialize reads them in the same order, so the two must change together. Both enums
        /// are cast to byte, so only the low 8 bits of each value are transmitted.
        /// </summary>
        public void Serialize(AltSerializer writer) {
            writer.Write((byte)ObjectCommand);
            writer.Write(Value);
            writer.Write(Value2);
            writer.Write(Value3);
            writer.Write((byte)Location);
            writer.Write(Global);
        }
        public static TBaseObjectTransportCommand Deserialize(AltSerializer reader) {
            TBaseObjectTransportCommand result = new TBaseObjectTransportCommand();
            result.ObjectCommand = (enObjectCommand)reader.ReadByte();
            result.Value = reader.ReadString();
            result.Value2 = reader.ReadString();
            result.Value3 = reader.ReadString();
            result.Location = (enLocation)reader.ReadByte();
            result.Global = reader.ReadBool();

            return result;
        }
    }
}
namespace Common.BaseObject {
    /// <summary>
    /// Eine Auswahlmöglichkeit zwischen mehreren Kriterien.
    /// </summary>
    [Serializable]
    public class TDocComboBoxItem {
        public string Caption;
        public int EnumID;
    }
    /// <summary>
    /// Klasse die Elemente zur Maskengenerierung verwaltet.
    /// </summary>
    public class TDocGuiElementList : System.Collections.ArrayList {        
        public TDocGuiElementList() {
        }
        void Add(TDocGuiElement guiElement) {
            base.Add(guiElement);
        }
    }
}
namespace Common.BaseObject {
    /// <summary>
    /// TBaseDocumentList Klasse
    /// </summary>
    public class TBaseDocumentList : System.Collections.ArrayList {
        public TBaseObject ParentObject;
        public TBaseDocument Get(int index) {
            return (TBaseDocument)this[index];
        }
        public void Reset() {
            foreach (TBaseDocument dok in this) {
                dok.Reset();
            }
        }
        /// <summary>
        /// Same one-shot switch as in TBaseObjectList. It is read and cleared by Add(enLocation)
        /// and keeps the next new document from being flagged with UpdateSync(Add).
        /// </summary>
        public bool OverrideSync;

        public virtual TBaseDocument Construct() {
            return new TBaseDocument();
        }
        public TBaseDocument New() {
            return Construct();
        }
       /// <summary>
       /// Appends the document only if Contains does not already find it, and returns the argument
       /// in both cases, so repeated calls do not create duplicates.
       /// </summary>
       public TBaseDocument Add(TBaseDocument dok) {
            if (!this.Contains(dok))
                base.Add(dok);
            return dok;
        }
        /// <summary>
        /// Builds the document through Construct, links it back to this list, flags it for sync
        /// unless OverrideSync is set, clears the switch, and then sets the location.
        /// </summary>
        public TBaseDocument Add(enLocation Location) {
            TBaseDocument Document = this.New();
            Document.ParentDocumentList = this;
            if (!OverrideSync) {
                Document.UpdateSync(enSyncFlagg.Add);
            }
            this.OverrideSync = false;
            Document.Location = Location;
            base.Add(Document);
            return Document;
        }
        /// <summary>
        /// True when the document has an outgoing sync flag and its Location is Both or Remote;
        /// PackObjects uses the same test for counting and for filling the array.
        /// </summary>
        public bool DokTransportCheck(TBaseDocument dok) {
            bool transportCheck1 = dok.OutgoingSyncFlagg != enSyncFlagg.None && (dok.Location == enLocation.Both || dok.Location == enLocation.Remote);
            bool transportCheck2 = true;
            return transportCheck1 && transportCheck2;
        }
        /// <summary>
        /// Counts and then packs qualifying documents in list order and returns null when none
        /// qualify. Unlike the object list, it removes nothing from the list afterwards.
        /// </summary>
        public TTransportDocument[] PackObjects() {
            int size = 0;
            foreach (TBaseDocument Dok in this) {
                if (DokTransportCheck(Dok)) {
                    size++;
                }
            }
            if (size == 0) {
                return null;
            }
            TTransportDocument[] TransArray = new TTransportDocument[size];
            size = 0;
            foreach (TBaseDocument Dok in this) {
                if (DokTransportCheck(Dok)) {
                    TransArray[size] = Dok.Pack();
                    size++;
                }
            }
            return TransArray;
        }
        /// <summary>
        /// Null records and records with SyncFlagg None return null. A document with a matching
        /// DocumentID is updated in place; otherwise a new document is added with OverrideSync
        /// raised, so it is not flagged Add, and then unpacked.
        /// </summary>
        public TBaseDocument UnpackObject(TTransportDocument transDok) {
            if (transDok == null) {
                return null;
            }
            if (transDok.SyncFlagg == enSyncFlagg.None) {
                return null;
            }
            foreach (TBaseDocument Dok in this) {
                if (transDok.DocumentID == Dok.DocumentID) {
                    Dok.Unpack(transDok);
                    return Dok;
                }
            }
            TLocationProcessor Processor = new TLocationProcessor();
            OverrideSync = true;
            TBaseDocument newDok = this.Add(Processor.UnpackLocation(transDok.Location));

            newDok.Unpack(transDok);
            return newDok;
        }

    }
}
namespace Common.BaseObject {
    [System.Serializable]
    public class TTransportDocument {
        public byte[] ReportStream;
        public enSyncFlagg SyncFlagg;
        public enLocation Location;
        public long DocumentID;

        public static TTransportDocument Deserialize(AltSerializer reader) {
            TTransportDocument result = new TTransportDocument();
            
            return result;
        }
        public void Serialize(AltSerializer writer) {
            int size= this.ReportStream.Length;
        }
    }
}
namespace Common.BaseObject {
    [System.Serializable]
    public class TTransportGuiObject {
        public enGuiNodeType NodeType;
        public string Name;
        public object Value;
        /// <summary>
        /// The sync flag and location are private fields, reached only through the Get and Set
        /// methods below and the serializer.
        /// </summary>
        enSyncFlagg SyncFlagg;
        public enSyncFlagg GetSyncFlagg() {
            return this.SyncFlagg;
        }
        public void SetSyncFlagg(enSyncFlagg sFlag) {
            this.SyncFlagg = sFlag;
        }

        enLocation Location;
        public enLocation GetLocation() {
            return Location;
        }
        public void SetLocation(enLocation loc) {
            Location = loc;
        }

        public string FilePath { get; set; }

        public TTransportGuiObject[] ChildList;

        /// <summary>
        /// Returns the first child whose Name equals the key, or null when none matches or
        /// ChildList is null. OrderBy is stable, so among duplicate names the earlier array entry
        /// wins.
        /// </summary>
        public TTransportGuiObject this[string Name] {
            get {
                return SortedChildren.FirstOrDefault(o => o.Name == Name);
            }
        }
        /// <summary>
        /// Builds a new array on each read, sorted by Name; a null ChildList gives an empty array.
        /// </summary>
        public TTransportGuiObject[] SortedChildren {
            get {
                return (ChildList ?? new TTransportGuiObject[0]).OrderBy(o => o.Name).ToArray();
            }
        }

        /// <summary>
        /// Marks this node and, recursively, every non-null child as Remote with the Add flag.
        /// </summary>
        public void PreProcess() {
            this.Location = enLocation.Remote;
            this.SyncFlagg = enSyncFlagg.Add;
            if (ChildList != null)
                for (int i = 0; i < ChildList.Length; i++) {
                    if (ChildList[i] != null) {
                        ChildList[i].PreProcess();
                    }
                }
        }

        /// <summary>
        /// Serializes the whole tree into a new MemoryStream and returns its bytes.
        /// </summary>
        public byte[] Serialize() {
            MemoryStream ms = new MemoryStream();
            AltSerializer writer = new AltSerializer(ms);
            this.Serialize(writer);
            return ms.ToArray();
        }
        /// <summary>
        /// Copies the bytes into a new stream and rewinds it to position 0 so the reader starts at
        /// the first byte.
        /// </summary>
        public static TTransportGuiObject Deserialize(byte[] ByteArray) {
            MemoryStream ms = new MemoryStream();
            ms.Write(ByteArray, 0, ByteArray.Length);
            ms.Position = 0;
            return TTransportGuiObject.Deserialize(new AltSerializer(ms));
        }

        /// <summary>
        /// Reads fields in the order Serialize writes them. The Value tag selects the payload: 1
        /// string, 2 Int32, 3 bool; any other tag reads nothing and leaves Value null. A child
        /// count of 0 leaves ChildList null, so an empty array comes back as null.
        /// </summary>
        internal static TTransportGuiObject Deserialize(AltSerializer reader) {
            TTransportGuiObject result = new TTransportGuiObject();
            result.NodeType = (enGuiNodeType)reader.ReadByte();
            result.Name = reader.ReadString();
            result.FilePath = reader.ReadString();
            byte valueType = reader.ReadByte();
            if (valueType == 1) {
                result.Value = reader.ReadString();
            }
            if (valueType == 2) {
                result.Value = reader.ReadInt32();
            }
            if (valueType == 3) {
                result.Value = reader.ReadBool();
            }
            result.SyncFlagg = (enSyncFlagg)reader.ReadByte();
            result.Location = (enLocation)reader.ReadByte();
            ushort childCount = reader.ReadUInt16();
            if (childCount > 0) {
                result.ChildList = new TTransportGuiObject[childCount];
                for (int i = 0; i < childCount; i++) {
                    result.ChildList[i] = TTransportGuiObject.Deserialize(reader);
                }
            }
            return result;
        }
        /// <summary>
        /// Value is tagged by runtime type. Types other than string, int and bool are written as
        /// tag 0 and arrive as null. The child count is written as a ushort, and each child then
        /// writes its own subtree recursively.
        /// </summary>
        public void Serialize(AltSerializer writer) {
            writer.Write((byte)this.NodeType);
            writer.Write(Name);
            writer.Write(FilePath);
            if (Value is string) {
                writer.Write((byte)1);
                writer.Write((string)Value);
            }
            else if (Value is int) {
                writer.Write((byte)2);
                writer.Write((int)Value);
            }
            else if (Value is bool) {
                writer.Write((byte)3);
                writer.Write((bool)Value);
            }
            else {
                writer.Write((byte)0);
            }
            writer.Write((byte)SyncFlagg);
            writer.Write((byte)Location);

            ushort childCount = 0;

            if (this.ChildList != null) {
                // The (ushort) cast keeps only the low 16 bits of Length.
                childCount = (ushort)this.ChildList.Length;
                writer.Write(childCount);
                for (int i = 0; i < this.ChildList.Length; i++) {
                    this.ChildList[i].Serialize(writer);
                }
            }
            else {
                writer.Write(childCount);
            }

        }
    }
}
namespace Common.BaseObject {
    [System.Serializable]
    public class TTransportObject {
        public string ModulCmdString;
        public bool MaskVisible = true;
        public string ObjectTypeName;
        public string MaskTypeName;

        public string CustVar1;
        public string CustVar2;
        public string CustVar3;
        public int StartLocationXY;

        public string ObjectID;
        public string ParentObjectID;
        public string ParentClientObjectID;
        public string FooterText;
        public bool TerminateFlagg;
        public string NoAccessText;
        public string CustomStringVar;
        public long CustomIntVar;
        public enObjectWorkMode WorkMode;
        public enSyncFlagg SyncFlagg;
        public enLocation Location;
        public TTransportDataSet TransportSet;
        public TBaseObjectTransportCommand[] TransportCommands;
        public TTransportGuiObject GuiObject;
        public TTransportGuiObject OutgoingMasterObject;
        public TTransportGuiObject OutgoingDiffObject;
        public TTransportGuiObject IncomingMasterObject;
        public TTransportGuiObject IncomingDiffObject;
        public TTransportPrintObject PrintObject;
        public TTransportModulParameterObject modulParameter;
        public bool DisableAspects;

        /// <summary>
        /// Reads scalar fields in exactly the order Serialize writes them. GuiObject and the two
        /// master objects are not part of this format, so they stay null after a round trip.
        /// </summary>
        public static TTransportObject Deserialize(AltSerializer reader) {
            TTransportObject result = new TTransportObject();
            result.ModulCmdString = reader.ReadString();
            result.MaskVisible = reader.ReadBool();
            result.ObjectTypeName = reader.ReadString();
            result.MaskTypeName = reader.ReadString();
            result.FooterText = reader.ReadString();
            result.NoAccessText = reader.ReadString();
            result.ObjectID = reader.ReadString();
            result.ParentObjectID = reader.ReadString();
            result.ParentClientObjectID = reader.ReadString();
            result.CustomIntVar = reader.ReadInt64();
            result.CustomStringVar = reader.ReadString();
            result.CustVar1 = reader.ReadString();
            result.CustVar2 = reader.ReadString();
            result.CustVar3 = reader.ReadString();
            result.StartLocationXY = reader.ReadInt32();
            result.WorkMode = (enObjectWorkMode)reader.ReadByte();
            result.SyncFlagg = (enSyncFlagg)reader.ReadByte();
            result.Location = (enLocation)reader.ReadByte();
            result.TerminateFlagg = reader.ReadBool();
            result.DisableAspects = reader.ReadBool();
            // Each optional part is preceded by a bool presence flag; false means the part is
            // absent and nothing more is read for it.
            if (reader.ReadBool()) {
                result.OutgoingDiffObject = TTransportGuiObject.Deserialize(reader);
            }
            if (reader.ReadBool()) {
                result.IncomingDiffObject = TTransportGuiObject.Deserialize(reader);
            }
            if (reader.ReadBool()) {
                result.PrintObject = TTransportPrintObject.Deserialize(reader);
            }
            if (reader.ReadBool()) {
                result.TransportSet = TTransportDataSet.Deserialize(reader);
            }
            // Commands are prefixed by an Int32 count; zero or a negative count leaves
            // TransportCommands null.
            int CommandCount = reader.ReadInt32();
            if (CommandCount > 0) {
                List<TBaseObjectTransportCommand> commands = new List<TBaseObjectTransportCommand>();
                for (int i = 0; i < CommandCount; i++) {
                    commands.Add(TBaseObjectTransportCommand.Deserialize(reader));
                }
                result.TransportCommands = commands.ToArray();
            }
            if (reader.ReadBool()) {
                result.modulParameter = TTransportModulParameterObject.Deserialize(reader);
            }
            return result;
        }
        /// <summary>
        /// Must stay byte-for-byte in step with Deserialize: same field order, the same byte casts
        /// for enums, and a presence flag before each optional part.
        /// </summary>
        public void Serialize(AltSerializer writer) {
            writer.Write(this.ModulCmdString);
            writer.Write(this.MaskVisible);
            writer.Write(this.ObjectTypeName);
            writer.Write(this.MaskTypeName);
            writer.Write(this.FooterText);
            writer.Write(this.NoAccessText);
            writer.Write(this.ObjectID);
            writer.Write(this.ParentObjectID);
            writer.Write(this.ParentClientObjectID);
            writer.Write(this.CustomIntVar);
            writer.Write(this.CustomStringVar);
            writer.Write(this.CustVar1);
            writer.Write(this.CustVar2);
            writer.Write(this.CustVar3);
            writer.Write(StartLocationXY);
            writer.Write((byte)WorkMode);
            writer.Write((byte)SyncFlagg);
            writer.Write((byte)Location);
            writer.Write(TerminateFlagg);
            writer.Write(DisableAspects);
            if (OutgoingDiffObject != null) {
                writer.Write(true);
                OutgoingDiffObject.Serialize(writer);
            }
            else {
                writer.Write(false);
            }
            if (IncomingDiffObject != null) {
                writer.Write(true);
                IncomingDiffObject.Serialize(writer);
            }
            else {
                writer.Write(false);
            }
            if (PrintObject != null) {
                writer.Write(true);
                PrintObject.Serialize(writer);
            }
            else {
                writer.Write(false);
            }
            if (TransportSet != null) {
                writer.Write(true);
                TransportSet.Serialize(writer);
            }
            else {
                writer.Write(false);
            }
            int CommandCount = 0;
            if (TransportCommands != null) {
                CommandCount = TransportCommands.Length;
                writer.Write(CommandCount);
                for (int i = 0; i < CommandCount; i++) {
                    TransportCommands[i].Serialize(writer);
                }
            }
            else {
                writer.Write(CommandCount);
            }

            // modulParameter is written only when both it and its inner modulParameter are
            // non-null; otherwise a false flag is written and the reader leaves the field null.
            if (modulParameter != null && modulParameter.modulParameter!=null) {
                writer.Write(true);
                modulParameter.Serialize(writer);
            }
            else {
                writer.Write(false);

            }
        }
    }
}
namespace Common.BaseObject {
    /// <summary> 
    /// Klasse für die Elemente eines Eingabedialoges.
    /// </summary>
    [System.Serializable]
    public class TDocGuiElement {
        public string ControlName;
        public string Caption;
        public bool Enabled;
        public bool Visible;
    }
}
namespace Common.BaseObject {
    [Serializable]
    public class TTransportObjectHeader {
        public string ObjectID;
        public string ObjectTypeName;
        public int HandshakeCounter;
        public TTransportProcessHeader TransProcessHeader;
    }
    /// <summary>
    /// TBaseObjectHeader Klasse
    /// </summary>
    [Serializable]
    public class TBaseObjectHeader {
        public string ObjectID;
        public string ObjectTypeName;
        public int HandshakeCounter;
        public TBaseObjectProcessHeader ProcessHeader;
        /// <summary>
        /// Copies the ID, type name and handshake counter, and packs the process header through
        /// ProcessHeader.Pack.
        /// </summary>
        public TTransportObjectHeader Pack() {
            TTransportObjectHeader transHeader = new TTransportObjectHeader();
            transHeader.ObjectID = ObjectID;
            transHeader.ObjectTypeName = ObjectTypeName;
            transHeader.HandshakeCounter = HandshakeCounter;
            transHeader.TransProcessHeader = new TTransportProcessHeader();
            transHeader.TransProcessHeader = ProcessHeader.Pack();
            return transHeader;

        }
        /// <summary>
        /// Creates ProcessHeader on demand, so Unpack works on a header that was never set.
        /// </summary>
        public void Unpack(TTransportObjectHeader transHeader) {
            ObjectID = transHeader.ObjectID;
            ObjectTypeName = transHeader.ObjectTypeName;
            HandshakeCounter = transHeader.HandshakeCounter;
            if (ProcessHeader == null) {
                ProcessHeader = new TBaseObjectProcessHeader();
            }
            ProcessHeader.Unpack(transHeader.TransProcessHeader);
        }
    }
}
namespace Common.BaseObject {
    [System.Serializable]
    public class TTransportDataRelation {
        public string ChildColumn;
        public string ChildTable;
        public string ParentColumn;
        public string ParentTable;
        public string RelationName;
        public enSyncFlagg SyncFlagg;
        public enLocation Location;
        /// <summary>
        /// Fixed order of five strings followed by the sync and location bytes; Deserialize reads
        /// the same sequence.
        /// </summary>
        public void Serialize(AltSerializer writer) {
            writer.Write(this.ChildColumn);
            writer.Write(this.ChildTable);
            writer.Write(this.ParentColumn);
            writer.Write(this.ParentTable);
            writer.Write(this.RelationName);
            writer.Write((byte)this.SyncFlagg);
            writer.Write((byte)this.Location);
        }
        public static TTransportDataRelation Deserialize(AltSerializer reader) {
            TTransportDataRelation result = new TTransportDataRelation();
            result.ChildColumn = reader.ReadString();
            result.ChildTable = reader.ReadString();
            result.ParentColumn = reader.ReadString();
            result.ParentTable = reader.ReadString();
            result.RelationName = reader.ReadString();
            result.SyncFlagg = (enSyncFlagg)reader.ReadByte();
            result.Location = (enLocation)reader.ReadByte();
            return result;
        }

    }
}
namespace Common.BaseObject {
    /// <summary>
    /// TTransportPrintObject Klasse
    /// </summary>
    [Serializable]
    public class TTransportPrintObject {
        public byte[] ReportStream;
        public string PrinterName;
        public Double XPos;
        public Double YPos;
        public Double Width;
        public Double Height;
        public bool AbsolutePos;
        public bool EnableScale;

        /// <summary>
        /// ReportStream is length-prefixed: an Int32 count and then that many bytes. The printer
        /// name, four doubles and two bools follow.
        /// </summary>
        public static TTransportPrintObject Deserialize(AltSerializer reader) {
            TTransportPrintObject result = new TTransportPrintObject();
            int len = reader.ReadInt32();
            result.ReportStream = reader.ReadBytes(len);
            result.PrinterName = reader.ReadString();
            result.XPos = reader.ReadDouble();
            result.YPos = reader.ReadDouble();
            result.Width = reader.ReadDouble();
            result.Height = reader.ReadDouble();
            result.AbsolutePos = reader.ReadBool();
            result.EnableScale = reader.ReadBool();
            return result;
        }
        /// <summary>
        /// ReportStream must be set, since its Length is read first to write the prefix.
        /// </summary>
        public void Serialize(AltSerializer writer) {
            int len = this.ReportStream.Length;
            writer.Write(len);
            writer.Write(this.ReportStream);
            writer.Write(PrinterName);
            writer.Write(XPos);
            writer.Write(YPos);
            writer.Write(Width);
            writer.Write(Height);
            writer.Write(AbsolutePos);
            writer.Write(EnableScale);
        }
    }
}
