/*
 * Shared option codes for lookup modes, column filters, relation actions and kinds, row selection
 * and runlevels. Each enum gives its first member the value zero, and the runlevel codes number
 * ten steps from 0 to 9 in declaration order.
 */
namespace Common.BaseObject {
    public enum LookupMode {
        None = 0,
        Copy = 1,
        Lookup = 2,
    }
    public enum enColumnFilter {
        None = 0,
        OrFilter = 1,
        AndFilter = 2,
    }
    public enum enRelationAction {
        None = 0,
        Subselecting = 1,
    }
    public enum enRelationKind {
        Noen = 0,
        NToOne = 1,
        OneToN = 2,
    }
    public enum enRowSelectAction {
        None = 0,
        OnChange = 1,
        Always = 2,
    }
    public enum enRunlevel {
        None = 0,
        Packing = 1,
        Unpacking = 2,
        Processing = 3,
        Idle = 4,
        AfterUnpacking = 5,
        AfterPacking = 6,
        Binding = 7,
        AfterBinding = 8,
        ProcessSet = 9,
    }
}
