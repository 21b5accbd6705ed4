/*
 * Ten multi-select modes numbered 0 to 9; IUAThmbCtrl exposes the active mode through MultiSelect.
 */
namespace Dralalio.Thmb {
    public enum TreeViewMultiSelect {
        Classic = 0,
        NoMulti = 1,
        Multi = 2,
        MultiSameBranchAndLevel = 3,
        MultiSameBranch = 4,
        MultiSameLevel = 5,
        MultiPathToParent = 6,
        MultiPathToParents = 7,
        SinglePathToParent = 8,
        SinglePathToParents = 9
    }
}
