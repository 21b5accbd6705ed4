// Stand-in for the Infragistics grid UI elements (the element tree the grid exposes for hit tests:
// DisplayLayout.UIElement.ElementFromPoint(...).GetContext(typeof(UltraGridRow/UltraGridCell)), RowUIElement in
// MouseEnterElement). Built on demand from the DataGridView's hit test.
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    public class GridUIElement : UIElement
    {
        readonly UltraGrid grid;
        internal GridUIElement(UltraGrid grid) : base(null, grid, Rectangle.Empty, null) { this.grid = grid; }

        public override UIElement ElementFromPoint(Point point)
        {
            Rect = grid.ClientRectangle;
            var hit = grid.view.HitTest(point.X, point.Y);
            if (hit.RowIndex >= 0 && hit.RowIndex < grid.Rows.Count)
            {
                var row = grid.Rows[hit.RowIndex];
                var rowEl = new RowUIElement(this, row);
                if (hit.Type == DataGridViewHitTestType.Cell && hit.ColumnIndex >= 0)
                {
                    var col = grid.view.Columns[hit.ColumnIndex].Tag as UltraGridColumn;
                    if (col != null) return new CellUIElement(rowEl, row.Cells[col]);
                }
                return rowEl;
            }
            if (hit.Type == DataGridViewHitTestType.ColumnHeader && hit.ColumnIndex >= 0)
            {
                var col = grid.view.Columns[hit.ColumnIndex].Tag as UltraGridColumn;
                if (col != null) return new HeaderUIElement(this, col.Header, grid.view.GetCellDisplayRectangle(hit.ColumnIndex, -1, false));
            }
            return this;
        }
    }

    public class RowUIElement : UIElement
    {
        internal RowUIElement(UIElement parent, UltraGridRow row)
            : base(parent, parent == null ? null : parent.Control, RowRect(row), row) { Row = row; }
        public UltraGridRow Row { get; private set; }

        static Rectangle RowRect(UltraGridRow row)
        {
            var r = row.dgvRow;
            if (r == null || r.DataGridView == null || r.Index < 0) return Rectangle.Empty;
            return r.DataGridView.GetRowDisplayRectangle(r.Index, false);
        }
    }

    public class CellUIElement : UIElement
    {
        internal CellUIElement(UIElement parent, UltraGridCell cell)
            : base(parent, parent == null ? null : parent.Control, CellRect(cell), cell) { Cell = cell; }
        public UltraGridCell Cell { get; private set; }

        static Rectangle CellRect(UltraGridCell cell)
        {
            var c = cell.DgvCell;
            if (c == null || c.DataGridView == null || c.RowIndex < 0) return Rectangle.Empty;
            return c.DataGridView.GetCellDisplayRectangle(c.ColumnIndex, c.RowIndex, false);
        }
    }

    public class HeaderUIElement : UIElement
    {
        internal HeaderUIElement(UIElement parent, ColumnHeader header, Rectangle rect) : base(parent, parent == null ? null : parent.Control, rect, header) { Header = header; }
        public ColumnHeader Header { get; private set; }
    }
}
