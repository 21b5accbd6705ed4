// Stand-in for the enumerations of the Infragistics grid (Infragistics.Win.UltraWinGrid): only the values the code names.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
    public enum CellClickAction { Default, Edit, RowSelect, CellSelect, EditAndSelectText }
    public enum ScrollStyle { Default, Deferred, Immediate }
    public enum ViewStyleBand { Default, Vertical, Horizontal, OutlookGroupBy }
    public enum ViewStyle { Default, SingleBand, MultiBand }
    public enum ScrollBounds { Scroll, ScrollToFill, ScrollToLastItem }
    public enum HeaderClickAction { Default, Select, SortSingle, SortMulti }
    public enum AllowAddNew { Default, Yes, No }
    public enum SelectType { Default, None, Single, Extended }
    public enum AllowRowSummaries { Default, False, True }
    public enum FilterUIType { Default, HeaderIcons, FilterRow }
    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
    public enum UltraComboStyle { DropDown, DropDownList }
    public enum SortIndicator { None, Ascending, Descending, Disabled }
    public enum CellDisplayStyle { Default, FullEditorDisplay, FormattedText, PlainText }
    public enum ColumnStyle { Default, Edit, CheckBox, DropDown, DropDownList }
    public enum GridEventIds { BeforeExitEditMode, DoubleClickRow, RowActivationResolved }
    public enum RefreshRow { RefreshDisplay, FireInitializeRow, ReloadData }
    public enum Nullable { Automatic, Null, EmptyString, Nothing, Disallow }
    public enum UpdateMode { OnRowChangeOrLostFocus, OnRowChange, OnCellChange, OnCellChangeOrLostFocus, OnUpdate }
    public enum UltraGridAction { AboveCell, BelowCell, CollapseRow, EnterEditMode, ExitEditMode, ExpandRow, ToggleCellSel }
    [Flags] public enum SummaryDisplayAreas { None = 0, Top = 1, Bottom = 2, RootRowsFootersOnly = 4, Default = 8 }
    public enum ShowExpansionIndicator { Default, Always, Never, CheckOnExpand, CheckOnDisplay }
    public enum RowSelectorHeaderStyle { Default, None, ExtendFirstColumn, SeparateElement, ColumnChooserButton }
    public enum RowUpdateCancelAction { CancelUpdate, RetainDataAndActivation }
    [Flags] public enum PropertyCategories { None = 0, All = -1 }
    public enum FilterOperatorDefaultValue { Default, Equals, Contains, GreaterThan, LessThan, StartsWith }
    public enum FilterComparisionOperator { Equals, NotEquals, LessThan, LessThanOrEqualTo, GreaterThan, GreaterThanOrEqualTo, Like, Contains, StartsWith }
    [Flags] public enum AllowMultiCellOperation { Default = 0, None = 1, Copy = 2, Paste = 4, All = 0xFF }
    public enum AllowColSwapping { Default, NotAllowed, WithinBand, WithinGroup }
    public enum AllowColSizing { Default, None, Free, Synchronized }
    public enum AllowColMoving { Default, NotAllowed, WithinBand, WithinGroup }
}
