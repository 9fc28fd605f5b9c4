/*
 * A list of GUI child nodes that links each added node to its parent node, owning object and root,
 * raises the node's Add sync flag, and packs or unpacks its members for transport. OverrideSync
 * suppresses the flag for the next Add only, and UnpackObject uses it so that arriving nodes are
 * not marked as outgoing changes.
 */
using Common.Constants;
using System.Collections.Generic;
using System.Linq;

namespace Common.BaseObject {
    public class TBaseGuiObjectList : List<TBaseGuiObject> {

        public bool OverrideSync = false;

        public TBaseGuiObject ParentGuiObject;
        public TBaseObject ParentBaseObject;
        public TBaseObject RootBaseObject;

        public TBaseGuiObject Get(int index) {
            return this[index];
        }

        /// <summary>
        /// Looks a name up in name order. OrderBy is stable, so with duplicate names this finds the
        /// same node as Get(string), but it sorts a fresh array on each call.
        /// </summary>
        public TBaseGuiObject this[string Name] => SortedChildren.FirstOrDefault(o => o.Name == Name);

        public TBaseGuiObject[] SortedChildren {
            get {
                return this.OrderBy(o => o.Name).ToArray();

            }
        }

        /// <summary>
        /// Removes the node if present and always returns null.
        /// </summary>
        public TBaseGuiObject Delete(TBaseGuiObject objToDelete) {
            Remove(objToDelete);
            return null;
        }

        public TBaseGuiObject Get(string oName) {
            foreach (TBaseGuiObject curObj in this) {
                if (curObj.Name == oName) {
                    return curObj;
                }
            }
            return null;
        }

        public virtual TBaseGuiObject Construct() {
            return new TBaseGuiObject();
        }

        public TBaseGuiObject New() {
            var obj = Construct();
            obj.RootBaseObject = RootBaseObject;
            return obj;
        }

        /// <summary>
        /// The parent links are set before UpdateSync so that its upward propagation can reach
        /// them; Location is assigned only after the flag update.
        /// </summary>
        public TBaseGuiObject Add(enLocation Location, TBaseGuiObject guiObject) {
            guiObject.ParentList = this;
            guiObject.ParentGuiObject = ParentGuiObject;
            guiObject.ParentBaseObject = ParentBaseObject;
            guiObject.RootBaseObject = RootBaseObject;

            if (!OverrideSync) {
                guiObject.UpdateSync(enSyncFlagg.Add);
            }

            // OverrideSync is cleared on every Add, whether or not it was set.
            OverrideSync = false;
            base.Add(guiObject);
            guiObject.Location = Location;

            return guiObject;
        }

        /// <summary>
        /// Creates the node through New, so a derived list can supply its own node type via
        /// Construct.
        /// </summary>
        public TBaseGuiObject Add(enLocation Location) {
            var guiObject = New();
            guiObject.ParentList = this;
            guiObject.ParentGuiObject = ParentGuiObject;
            guiObject.ParentBaseObject = ParentBaseObject;
            guiObject.RootBaseObject = RootBaseObject;

            if (!OverrideSync) {
                guiObject.UpdateSync(enSyncFlagg.Add);
            }

            OverrideSync = false;
            base.Add(guiObject);
            guiObject.Location = Location;

            return guiObject;
        }

        /// <summary>
        /// Works in two passes: count the nodes to send, then fill an array of that size. A node is
        /// sent when SetAllAdded is true, or when it has a non-None flag and is in Both or Remote.
        /// Unsent nodes are not visited, so their flagged children are not sent either. Returns
        /// null rather than an empty array.
        /// </summary>
        public TTransportGuiObject[] PackObjects(bool SetAllAdded) {
            int count = 0;
            foreach (TBaseGuiObject o in this) {
                if (SetAllAdded ||
                    ((o.OutgoingSyncFlagg != enSyncFlagg.None) &&
                    ((o.Location == enLocation.Both) ||
                    (o.Location == enLocation.Remote)))) {
                    count++;
                }
            }
            if (count == 0) {
                return null;
            }
            TTransportGuiObject[] res = new TTransportGuiObject[count];
            count = 0;
            foreach (TBaseGuiObject o in this) {
                if (SetAllAdded ||
                    ((o.OutgoingSyncFlagg != enSyncFlagg.None) &&
                    ((o.Location == enLocation.Both) ||
                    (o.Location == enLocation.Remote)))) {
                    res[count] = o.Pack(SetAllAdded);
                    count++;
                }
            }
            return res;
        }

        /// <summary>
        /// Skips null or unflagged transports unless SetAllAdded is true. Otherwise it updates the
        /// child with the same name, or appends a new child without raising its sync flag; under
        /// SetAllAdded it always appends.
        /// </summary>
        public TBaseGuiObject UnpackObject(TTransportGuiObject transObj, bool SetAllAdded) {
            if (transObj == null) {
                return null;
            }
            if (transObj.GetSyncFlagg() == enSyncFlagg.None && !SetAllAdded) {
                return null;
            }

            if (!SetAllAdded) {
                foreach (TBaseGuiObject childObj in this) {
                    if (transObj.Name == childObj.Name) {
                        childObj.Unpack(transObj, SetAllAdded);
                        return childObj;
                    }
                }
            }

            TLocationProcessor lp = new TLocationProcessor();

            OverrideSync = true;
            TBaseGuiObject tempObj = Add(lp.UnpackLocation(transObj.GetLocation()));
            tempObj.Unpack(transObj, SetAllAdded);
            return tempObj;
        }
    }
}
