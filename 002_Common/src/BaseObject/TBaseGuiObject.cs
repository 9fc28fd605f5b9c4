/*
 * Models a tree of named GUI nodes, each with a value, a node type and a child list, and keeps
 * per-node sync flags so changes can move between locations. On a node's first change, its parents
 * are marked as having a sub-change. Pack turns flagged nodes into TTransportGuiObject trees and
 * clears their flags, and Unpack rebuilds nodes from such trees. The diff methods build a sparse
 * tree of differing branches, Merge and MergeObject copy values in from another tree, and the
 * column lookups search depth-first for a node named "cols" whose value is "BaseListContainer".
 */
using Common.Constants;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using DavidHelperUtil;


namespace Common.BaseObject {
    [DebuggerDisplay("Name:{Name}, Value:{Value}, T:{TablePart},F:{FieldPart},Typ:{TypePart}")]
    public class TBaseGuiObject {
        public string Name;
        public object Value;
        public TBaseObject ParentBaseObject;
        public TBaseGuiObjectList ChildList;
        public TBaseGuiObjectList ParentList;
        public TBaseGuiObject ParentGuiObject;
        public String TablePart;
        public String FieldPart;
        public String TypePart;

        public string FilePath { get; set; }
        public enSyncFlagg OutgoingSyncFlagg;
        public enSyncFlagg LastIncommingSyncFlagg;
        public enLocation Location;
        public enGuiNodeType NodeType;
        public TBaseObject RootBaseObject;

        protected static readonly HashSet<string> collPropNamesA = new HashSet<string>() { "Text", "Caption", "BtnOKCaption", "BtnCancelCaption", "BtnDeleteCaption", "BtnNewCaption", "BtnImportCaption", "Width", "Top", "Left", "Visible", "ToolTipText" };
        /// <summary>
        /// Same set as collPropNamesA without the layout entries Width, Top, Left and Visible.
        /// </summary>
        protected static readonly HashSet<string> collPropNamesB = new HashSet<string>() { "Text", "Caption", "BtnOKCaption", "BtnCancelCaption", "BtnDeleteCaption", "BtnNewCaption", "BtnImportCaption", "ToolTipText" };

        /// <summary>
        /// Marks this node and its whole subtree as remote and added, so each node has a non-None
        /// flag and a Remote location and passes the PackObjects filter.
        /// </summary>
        public void PreProcess() {
            Location = enLocation.Remote;
            OutgoingSyncFlagg = enSyncFlagg.Add;

            foreach (TBaseGuiObject childObj in ChildList) {
                childObj.PreProcess();
            }
        }

        /// <summary>
        /// Splits s at underscores, so "Grid_Col_Txt" gives TablePart "Grid", FieldPart "Col" and
        /// TypePart "Txt". A string without underscores leaves TablePart and FieldPart empty, and
        /// segments after the third are dropped.
        /// </summary>
        public void GetParts(string s) {
            TablePart = "";
            FieldPart = "";
            String part = "";
            int partIndex = 0;
            for (int i = 0; i < s.Length; i++) {
                char ch = s[i];
                if (ch == '_') {
                    if (partIndex == 0) {
                        TablePart = part;
                    }
                    if (partIndex == 1) {
                        FieldPart = part;
                    }
                    if (partIndex == 2) {
                        TypePart = part;
                    }
                    part = "";
                    partIndex++;
                } else {
                    part += ch;
                }

            }
            // The last segment has no trailing underscore, so it is assigned here: to the field
            // when there are two segments, to the type when there are three.
            if (partIndex == 1) {
                FieldPart = part;
            }
            if (partIndex == 2) {
                TypePart = part;
            }

        }

        /// <summary>
        /// Copies name, value and node type from Object, then merges each child into the child here
        /// with the same name, creating it when absent. New children go through ChildList.Add, so
        /// unless OverrideSync is set they and this node's ancestors get sync flags. Children that
        /// exist only here are kept. Always returns 0.
        /// </summary>
        public int Merge(TBaseGuiObject Object) {
            Value = Object.Value;
            Name = Object.Name;
            NodeType = Object.NodeType;
            foreach (TBaseGuiObject childObj in Object.ChildList) {
                TBaseGuiObject mergeObj = ChildList.Get(childObj.Name);
                if (mergeObj != null) {
                    mergeObj.Merge(childObj);
                }
                else {
                    mergeObj = new TBaseGuiObject();
                    ChildList.Add(enLocation.Both, mergeObj);
                    mergeObj.Merge(childObj);
                }
            }
            return 0;
        }

        /// <summary>
        /// Depth-first search for the first node named FieldName: its "Text" child gets NewValue
        /// and the node is returned, or null when nothing matches. If the match has no "Text"
        /// child, the exception is swallowed and the search goes on into its children. No sync flag
        /// is set.
        /// </summary>
        public TBaseGuiObject SetText(string FieldName, string NewValue) {
            try {
                if (Name == FieldName) {
                    ChildList.Get("Text").Value = NewValue;
                    return this;
                }
            }
            catch (Exception) { }

            foreach (var subObject in ChildList) {
                TBaseGuiObject found = subObject.SetText(FieldName, NewValue);

                if (found != null) {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a DbName-to-Caption map from the first column container found depth-first, or
        /// null. When TableName is given, only direct children that are Control nodes with that
        /// name are searched, and any container below them counts. Duplicate DbNames keep the first
        /// caption.
        /// </summary>
        public Dictionary<string, string> GetHeaderCaptions(string TableName = null) {
            if ((Name == "cols") && (Value.ToString() == "BaseListContainer")) {
                var res = new Dictionary<string, string>(ChildList.Count);
                foreach (TBaseGuiObject o in ChildList) {
                    string DbName = o.ChildList.Get("DbName").Value.ToString();
                    string Caption = o.ChildList.Get("Caption").Value.ToString();
                    if (!res.ContainsKey(DbName)) {
                        res.Add(DbName, Caption);
                    }
                }
                return res;
            }
            else {
                foreach (TBaseGuiObject o in ChildList) {
                    if (!string.IsNullOrEmpty(TableName)) {
                        if (o.NodeType == enGuiNodeType.Control && TableName == o.Name) {
                            var res2 = o.GetHeaderCaptions(null);
                            if (res2 != null) {
                                return res2;
                            }
                        }
                    }
                    else {
                        var res = o.GetHeaderCaptions(null);
                        if (res != null) {
                            return res;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// For each column whose "Reverse" child converts to true, sets DescendingSortOrder on the
        /// table in bo that owns that column. The table name is the first underscore segment of the
        /// container's parent name, so "Orders_grid" gives "Orders". An error on one column is
        /// swallowed and the next column is tried. No branch yields a non-null array, so the walk
        /// visits every node and returns null.
        /// </summary>
        public bool[] GetReverseColumns(TBaseObject bo) {
            try {
                if ((Name == "cols") && (Value.ToString() == "BaseListContainer")) {
                    foreach (TBaseGuiObject childObj in ChildList) {
                        try {
                            TBaseGuiObject reverse = childObj.ChildList.Get("Reverse");
                            bool reverseValue = false;
                            if (reverse != null) {
                                reverseValue = Convert.ToBoolean(reverse.Value);
                            }
                            if (reverseValue) {
                                // get grid name
                                string gridName = ParentGuiObject.Name.Split('_')[0];
                                string dbName = Convert.ToString(childObj.ChildList.Get("DbName").Value);
                                // load TableGrid
                                var tbl = bo.BaseDataTableList.Get(gridName);
                                if (tbl != null && tbl.BaseColumnList != null) {

                                    // A null column lookup throws here, and the inner catch moves
                                    // on to the next column.
                                    bo.BaseDataTableList.Get(gridName).BaseColumnList.Get(dbName).ParentBaseDataTable.DescendingSortOrder = true;
                                }
                            }
                        }
                        catch {
                        }
                    }
                }
            }
            catch {
            }
            foreach (TBaseGuiObject childObj in ChildList) {
                bool[] res = childObj.GetReverseColumns(bo);
                if (res != null) {
                    return res;
                }
            }
            return null;
        }


        /// <summary>
        /// Returns one flag per column of the first container found depth-first, in child order,
        /// true where the column's "Reverse" child converts to true. Three columns with only the
        /// second reversed give [false, true, false]. Columns without "Reverse" stay false, and
        /// null means no container was found.
        /// </summary>
        public bool[] GetReverseColumns() {
            try {
                if ((Name == "cols") && (Value.ToString() == "BaseListContainer")) {
                    var res = new bool[ChildList.Count];
                    int i = 0;
                    foreach (TBaseGuiObject o in ChildList) {
                        TBaseGuiObject reverse = o.ChildList.Get("Reverse");
                        if (reverse != null) {
                            bool reverseValue = TConvertHelper.ToBoolean(reverse.Value, false);
                            res[i] = reverseValue;
                        }
                        i++;
                    }
                    return res;
                }
            }
            catch {
            }
            foreach (TBaseGuiObject o in ChildList) {
                bool[] res = o.GetReverseColumns();
                if (res != null) {
                    return res;
                }
            }
            return null;
        }


        /// <summary>
        /// Builds a sparse tree of Object's nodes, matched by name against this tree. Outside copy
        /// mode, a node enters the diff when Object's value is non-null (values are not compared)
        /// or when a child produced a diff. When CopyPoint is true, or this node is a CopyPoint
        /// node, Object's whole subtree is copied. Each diff node takes Object's name, path, value
        /// and type, flag Add and location Both.
        /// </summary>
        public TBaseGuiObject GetDiffObject2(TBaseGuiObject Object, bool CopyPoint) {
            TBaseGuiObject diff = null;
            bool copyMode = CopyPoint;
            if (Object == null) {
                return null;
            }
            if (!copyMode && Object.Value != null) {
                diff = new TBaseGuiObject(); diff.Value = Object.Value;
            }

            if (!copyMode) {
                if (NodeType == enGuiNodeType.CopyPoint) {
                    copyMode = true;
                }
            }

            if (copyMode && diff == null) {
                diff = new TBaseGuiObject();
                diff.Name = Object.Name;
                diff.Value = Object.Value;
                diff.NodeType = Object.NodeType;
            }

            if (copyMode) {
                foreach (TBaseGuiObject childObj in Object.ChildList) {
                    // In copy mode only childObj drives the result, so recursing on this instance
                    // gives the same copy.
                    TBaseGuiObject diffChildObj = GetDiffObject2(childObj, true);
                    diff.ChildList.Add(enLocation.Both, diffChildObj);
                }
            }
            else {
                foreach (TBaseGuiObject childObj in ChildList) {
                    TBaseGuiObject equivalentChildObj = Object.ChildList.Get(childObj.Name);
                    if (equivalentChildObj != null) {
                        TBaseGuiObject diffChildObj = childObj.GetDiffObject2(equivalentChildObj, copyMode);
                        if (diffChildObj != null) {
                            if (diff == null) {
                                diff = new TBaseGuiObject();
                            }
                            diff.ChildList.Add(enLocation.Both, diffChildObj);
                        }
                    }
                }
            }
            if (diff != null) {
                diff.Name = Object.Name;
                diff.FilePath = Object.FilePath;
                diff.Value = Object.Value;
                diff.NodeType = Object.NodeType;
                diff.OutgoingSyncFlagg = enSyncFlagg.Add;
                diff.Location = enLocation.Both;
            }
            return diff;
        }

        /// <summary>
        /// Positional diff: child i here is compared with child i of Object, so Object needs at
        /// least as many children or the indexer throws. Values differ when both are non-null and
        /// their strings differ. Ancestors of a differing node are included, so the path to it
        /// stays intact.
        /// </summary>
        public TBaseGuiObject GetDiffObject(TBaseGuiObject Object) {
            TBaseGuiObject diff = null;
            if (Object == null) {
                return null;
            }
            if (Value != null && Object.Value != null) {
                if (Value.ToString() != Object.Value.ToString()) {
                    diff = new TBaseGuiObject(); diff.Value = Object.Value;
                }
            }
            for (int i = 0; i < ChildList.Count; i++) {
                TBaseGuiObject childObj = ChildList[i];
                TBaseGuiObject equivalentChildObj = Object.ChildList[i];


                TBaseGuiObject diffchildObj = childObj.GetDiffObject(equivalentChildObj);
                if (diff == null && diffchildObj != null) {
                    diff = new TBaseGuiObject();
                }

                if (diffchildObj != null) {
                    diff.ChildList.Add(enLocation.Both, diffchildObj);
                }
            }
            if (diff != null) {
                diff.Name = Object.Name;
                diff.FilePath = Object.FilePath;
                diff.Value = Object.Value;
                diff.NodeType = Object.NodeType;
                diff.OutgoingSyncFlagg = enSyncFlagg.Add;
                diff.Location = enLocation.Both;
            }
            return diff;
        }

        /// <summary>
        /// Copies Object's value and recurses only into children that already exist here by name;
        /// children new in Object are ignored, unlike in Merge. No sync flags are set. Always
        /// returns 0.
        /// </summary>
        public int MergeObject(TBaseGuiObject Object) {
            if (Value != Object.Value) {
                Value = Object.Value;
            }
            for (int i = 0; i < Object.ChildList.Count; i++) {
                TBaseGuiObject childObj = Object.ChildList[i];
                TBaseGuiObject mergeObj = ChildList.Get(childObj.Name);
                if (mergeObj != null) {
                    mergeObj.MergeObject(childObj);
                }
            }
            return 0;

        }

        public virtual TBaseGuiObjectList CreateChildList() {
            ChildList = new TBaseGuiObjectList();
            ChildList.ParentGuiObject = this;
            ChildList.RootBaseObject = RootBaseObject;
            return ChildList;
        }

        /// <summary>
        /// CreateChildList is virtual, so an override runs before a derived constructor's body.
        /// RootBaseObject is still null here, so the list starts without a root.
        /// </summary>
        public TBaseGuiObject() {
            CreateChildList();
        }

        /// <summary>
        /// Upward propagation reaches both the parent node and the owning object, but only while
        /// the flag is still None. Pack resets the flag to None, so the next change propagates
        /// again.
        /// </summary>
        public void UpdateSync(enSyncFlagg syncFlagg) {

            if (OutgoingSyncFlagg == enSyncFlagg.None) {
                if (ParentGuiObject != null) {
                    ParentGuiObject.UpdateSync(enSyncFlagg.SubChange);
                }

                if (ParentBaseObject != null) {
                    ParentBaseObject.UpdateSync(enSyncFlagg.SubChange);
                }

            }

            SyncMatrix syncMatrix = new SyncMatrix();
            OutgoingSyncFlagg = syncMatrix.Transfer(OutgoingSyncFlagg, syncFlagg);
        }


        /// <summary>
        /// Serializes the whole subtree with BinaryFormatter, every node marked as added. As a side
        /// effect, Pack clears OutgoingSyncFlagg on each packed node.
        /// </summary>
        public byte[] PackBytes() {

            MemoryStream s = new MemoryStream();
            TTransportGuiObject transport = Pack(true);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(s, transport);
            return s.ToArray();
        }

        /// <summary>
        /// Children go through PackObjects, which packs all of them with SetAllAdded and otherwise
        /// only flagged children in Both or Remote. The flag is cleared after packing, so the same
        /// change is not packed again.
        /// </summary>
        public TTransportGuiObject Pack(bool SetAllAdded) {
            TTransportGuiObject trans = new TTransportGuiObject();
            trans.Name = Name;
            trans.FilePath = FilePath;
            trans.Value = Value;
            trans.SetLocation(Location);
            trans.SetSyncFlagg(OutgoingSyncFlagg);
            if (SetAllAdded) {
                trans.SetSyncFlagg(enSyncFlagg.Add);
            }
            trans.NodeType = NodeType;
            trans.ChildList = ChildList.PackObjects(SetAllAdded);
            OutgoingSyncFlagg = enSyncFlagg.None;
            return trans;
        }

        /// <summary>
        /// Overwrites name, path, value and type from the transport. With SetAllAdded both flags
        /// become Add; otherwise only the incoming flag is recorded. Children are matched or
        /// appended by ChildList.UnpackObject.
        /// </summary>
        public void Unpack(TTransportGuiObject transObj, bool SetAllAdded) {
            Name = transObj.Name;
            FilePath = transObj.FilePath;
            Value = transObj.Value;
            NodeType = transObj.NodeType;
            LastIncommingSyncFlagg = transObj.GetSyncFlagg();
            if (SetAllAdded) {
                OutgoingSyncFlagg = enSyncFlagg.Add;
            }
            if (SetAllAdded) {
                LastIncommingSyncFlagg = enSyncFlagg.Add;
            }
            if (transObj.ChildList != null) {
                for (int i = 0; i < transObj.ChildList.Length; i++) {
                    TTransportGuiObject childObj = transObj.ChildList[i];
                    ChildList.UnpackObject(childObj, SetAllAdded);
                }
            }

        }
        /// <summary>
        /// Copies into this node's own ParentList, so the copy becomes a sibling, and ParentList
        /// must be set.
        /// </summary>
        public TBaseGuiObject Copy(int ChildDepth = 0) {
            return Copy(ParentList, this, ChildDepth);
        }

        /// <summary>
        /// New node takes name, value, location and type from Original, with both flags
        /// CleanUpAndInsert. ChildDepth limits the recursion: 0 copies only the node, 1 also its
        /// direct children, and so on.
        /// </summary>
        public static TBaseGuiObject Copy(TBaseGuiObjectList CopyParentList, TBaseGuiObject Original, int ChildDepth = 0) {
            TBaseGuiObject guiObject = new TBaseGuiObject {
                Name = Original.Name,
                Value = Original.Value,
                ParentList = CopyParentList,
                Location = Original.Location,
                NodeType = Original.NodeType,
                LastIncommingSyncFlagg = enSyncFlagg.CleanUpAndInsert,
                OutgoingSyncFlagg = enSyncFlagg.CleanUpAndInsert,
                ParentGuiObject = CopyParentList.ParentGuiObject,
            };
            // This one-argument Add is the inherited List add, so no base object or root is set
            // and no sync flag is raised.
            CopyParentList.Add(guiObject);
            if (ChildDepth > 0) {
                int childDepth = ChildDepth - 1;
                foreach (TBaseGuiObject child in Original.ChildList) {
                    Copy(guiObject.ChildList, child, childDepth);
                }
            }
            return guiObject;
        }
    }
}
