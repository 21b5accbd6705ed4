// Stand-in for DevExpress XtraGrid (GridControl, GridView, GridColumn, GridHitInfo) as used by the ReWe
// plug-ins 001/002: the grid is a WinForms DataGridView bound to the same data source; a row handle is the
// index of the displayed row.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        private object _dataSource;
        private BaseView _mainView;

        public GridControl()
        {
            Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                BackgroundColor = SystemColors.Window,
            };
            Controls.Add(Grid);
            Grid.Click += (s, e) => OnClick(e);
        }

        internal DataGridView Grid { get; }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public object DataSource
        {
            get => _dataSource;
            set { _dataSource = value; (_mainView as GridView)?.Bind(); }
        }

        public BaseView MainView
        {
            get => _mainView;
            set { _mainView = value; (_mainView as GridView)?.Bind(); }
        }

        public void BeginInit() { }
        public void EndInit() { (_mainView as GridView)?.Bind(); }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowShowHide { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
    }

    public class GridColumn
    {
        public string Caption { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public string FieldName { get; set; } = "";
        public string Name { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
        public string GetCaption() => string.IsNullOrEmpty(Caption) ? FieldName : Caption;
    }

    public class GridColumnCollection : List<GridColumn>
    {
        /// <summary>Column bound to the given field, or null.</summary>
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public void BeginInit() { }
        public virtual void EndInit() { }
    }

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, object value, string displayText) { Column = column; Value = value; DisplayText = displayText; }
        public GridColumn Column { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class OptionsBehavior
    {
        public bool Editable { get; set; } = true;
    }

    /// <summary>Table view of a GridControl: builds the DataGridView columns from its GridColumns.</summary>
    public class GridView : BaseView
    {
        private GridControl _gridControl;
        private readonly Dictionary<DataGridViewColumn, GridColumn> _map = new Dictionary<DataGridViewColumn, GridColumn>();

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public OptionsBehavior OptionsBehavior { get; } = new OptionsBehavior();
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event EventHandler DoubleClick;

        public GridControl GridControl
        {
            get => _gridControl;
            set
            {
                _gridControl = value;
                var grid = value.Grid;
                grid.CellFormatting += OnCellFormatting;
                grid.DoubleClick += (s, e) => DoubleClick?.Invoke(this, e);
                Bind();
            }
        }

        public override void EndInit() => Bind();

        internal void Bind()
        {
            if (_gridControl == null || !ReferenceEquals(_gridControl.MainView, this)) return;
            var grid = _gridControl.Grid;
            grid.ReadOnly = !OptionsBehavior.Editable;
            grid.Columns.Clear();
            _map.Clear();
            var props = _gridControl.DataSource == null ? null : ListBindingHelper.GetListItemProperties(_gridControl.DataSource);
            foreach (var col in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
            {
                var prop = props?.Find(col.FieldName, false);
                DataGridViewColumn dgc = prop != null && prop.PropertyType == typeof(bool)
                    ? (DataGridViewColumn)new DataGridViewCheckBoxColumn()
                    : new DataGridViewTextBoxColumn();
                dgc.DataPropertyName = col.FieldName;
                dgc.HeaderText = col.GetCaption();
                dgc.Name = col.Name ?? col.FieldName;
                dgc.Width = col.Width;
                grid.Columns.Add(dgc);
                _map[dgc] = col;
            }
            grid.DataSource = _gridControl.DataSource;
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0) return;
            if (!_map.TryGetValue(_gridControl.Grid.Columns[e.ColumnIndex], out var col)) return;
            if (e.Value is bool) return;
            var args = new CustomColumnDisplayTextEventArgs(col, e.Value, col.DisplayFormat.Format(e.Value));
            CustomColumnDisplayText?.Invoke(this, args);
            e.Value = args.DisplayText;
            e.FormattingApplied = true;
        }

        public int FocusedRowHandle
        {
            get => _gridControl?.Grid.CurrentRow?.Index ?? GridControl.InvalidRowHandle;
            set
            {
                var grid = _gridControl.Grid;
                if (value < 0 || value >= grid.Rows.Count) { grid.ClearSelection(); grid.CurrentCell = null; return; }
                grid.CurrentCell = grid.Rows[value].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
            }
        }

        public DataRow GetDataRow(int rowHandle)
        {
            var grid = _gridControl.Grid;
            if (rowHandle < 0 || rowHandle >= grid.Rows.Count) return null;
            return (grid.Rows[rowHandle].DataBoundItem as DataRowView)?.Row;
        }

        public int[] GetSelectedRows()
            => _gridControl.Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();

        /// <summary>Handle of the first row at or after startRowHandle whose column value equals value.</summary>
        public int LocateByValue(int startRowHandle, GridColumn column, object value)
        {
            var grid = _gridControl.Grid;
            for (int i = Math.Max(0, startRowHandle); i < grid.Rows.Count; i++)
            {
                var row = GetDataRow(i);
                if (row != null && Equals(Convert.ToString(row[column.FieldName]), Convert.ToString(value))) return i;
            }
            return GridControl.InvalidRowHandle;
        }

        public DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo CalcHitInfo(Point pt)
        {
            var grid = _gridControl.Grid;
            var hit = grid.HitTest(pt.X, pt.Y);
            var info = new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo();
            info.RowHandle = hit.RowIndex >= 0 ? hit.RowIndex : GridControl.InvalidRowHandle;
            info.InRowCell = hit.Type == DataGridViewHitTestType.Cell;
            info.InRow = hit.RowIndex >= 0;
            if (hit.ColumnIndex >= 0 && _map.TryGetValue(grid.Columns[hit.ColumnIndex], out var col)) info.Column = col;
            return info;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public GridColumn Column { get; internal set; }
        public bool InRow { get; internal set; }
        public bool InRowCell { get; internal set; }
        public int RowHandle { get; internal set; }
    }
}
