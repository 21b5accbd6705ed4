/*
 * Three tree view states, numbered 0 to 2, WithoutThmb first.
 */
namespace Dralalio.Thmb {
    public enum TreeViewState { WithoutThmb = 0, Deteils = 1, KleineT = 2 }
}
