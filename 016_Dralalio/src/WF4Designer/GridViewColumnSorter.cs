using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace WF4Designer
{
    /// <summary>
    /// Klasse zum Sortieren einer GridViewColumn (GridViewColumn steht in einem ListView-Objekt)
    /// 
    /// Verwendung
    /// 
    /// XAML der GridView
    /// .........
    /// <GridView>
    ///	    <GridView.Columns>
    ///		    <GridViewColumn Width="120" DisplayMemberBinding="{Binding WFNAME}">
    ///			    <GridViewColumn.Header>
    ///				    <GridViewColumnHeader Tag="WFNAME" Click="GridViewColumnHeader_Click">Name</GridViewColumnHeader>
    ///			    </GridViewColumn.Header>
    ///		    </GridViewColumn>
    ///		    <GridViewColumn Width="230" DisplayMemberBinding="{Binding TEMPLATE_NAME}">
    ///			    <GridViewColumn.Header>
    ///				    <GridViewColumnHeader Tag="TEMPLATE_NAME" Click="GridViewColumnHeader_Click">Template</GridViewColumnHeader>
    ///			    </GridViewColumn.Header>
    ///		    </GridViewColumn>
    ///	    </GridView.Columns>
    /// </GridView>
    /// .........
    /// 
    /// XAML des ListView
    /// .........
    /// IsSynchronizedWithCurrentItem="True"
    /// .........
    /// 
    /// C#
    /// .........
    /// - in den Klassenvariablen der aufrufenden Klasse
    /// private GridViewColumnSorter _sorter;
    /// -ctor
    /// - listView1 is ListView object in XAML
    /// _sorter = new GridViewColumnSorter(listView1);
    /// - Window_Load
    /// ..... beim Starten wird nach der Spalte mit dem Index 0 sortiert
    /// this._sorter.SetDefaultSorting();
    /// .........
    /// - for sorting
    /// private void GridViewColumnHeader_Click(object sender, RoutedEventArgs e)
    /// {
    ///		var headerClicked = sender as GridViewColumnHeader;
    ///		_sorter.SortColumn(headerClicked);
    /// }
    /// 
    /// </summary>
    public class GridViewColumnSorter
    {
        private GridViewColumnHeader listViewSortCol = null;
        private SortAdorner listViewSortAdorner = null;
        private ListView _listView;

        public GridViewColumnSorter(ListView listView)
        {
            _listView = listView;
        }

        public void SetDefaultSorting()
        {
            // Expects the view to be a GridView whose first column header is a
            // GridViewColumnHeader; otherwise the cast throws.
            var columnHeader = (GridViewColumnHeader)((GridView)_listView.View).Columns[0].Header;
            SortColumn(columnHeader);
        }

        /// <summary>
        /// Sorts by the header's Tag, which must name a property of the row items, e.g. Tag
        /// "WFNAME" sorts by WFNAME.
        /// </summary>
        public void SortColumn(GridViewColumnHeader header)
        {
            var column = header;
            string sortBy = column.Tag.ToString();
            // Removes the previous arrow adorner before one is added, so only one header shows an
            // arrow at a time.
            if (listViewSortCol != null)
            {
                AdornerLayer.GetAdornerLayer(listViewSortCol).Remove(listViewSortAdorner);
                _listView.Items.SortDescriptions.Clear();
            }

            ListSortDirection newDir = ListSortDirection.Ascending;
            // A second click on the same ascending column flips it to descending; any other click,
            // or a click on a descending column, sorts ascending.
            if (listViewSortCol == column && listViewSortAdorner.Direction == newDir)
            {
                newDir = ListSortDirection.Descending;
            }

            listViewSortCol = column;
            listViewSortAdorner = new SortAdorner(listViewSortCol, newDir);
            AdornerLayer.GetAdornerLayer(listViewSortCol).Add(listViewSortAdorner);
            // Cleared again because on the first call the block above is skipped, leaving only one
            // SortDescription active.
            _listView.Items.SortDescriptions.Clear();
            _listView.Items.SortDescriptions.Add(new SortDescription(sortBy, newDir));
        }
    }

    /// <summary>
    /// Draws a small triangle at the right of a column header to show the sort direction.
    /// </summary>
    public class SortAdorner : Adorner
    {
        public ListSortDirection Direction { get; private set; }

        public SortAdorner(UIElement element, ListSortDirection dir)
            : base(element)
        {
            this.Direction = dir;
        }

        private static Geometry ascGeometry =
                Geometry.Parse("M 0 4 L 3.5 0 L 7 4 Z");


        private static Geometry descGeometry =
                Geometry.Parse("M 0 0 L 3.5 4 L 7 0 Z");

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // Headers narrower than 20 units get no arrow, so it does not overlap the caption.
            if (AdornedElement.RenderSize.Width < 20)
                return;

            // Places the 7x4 triangle 15 units from the right edge and centred vertically, e.g.
            // height 25 gives an offset of 10.
            TranslateTransform transform = new TranslateTransform(
                    AdornedElement.RenderSize.Width - 15,
                    (AdornedElement.RenderSize.Height - 5) / 2);
            drawingContext.PushTransform(transform);

            Geometry geometry = ascGeometry;
            if (this.Direction == ListSortDirection.Descending)
                geometry = descGeometry;
            drawingContext.DrawGeometry(Brushes.Black, null, geometry);

            drawingContext.Pop();
        }
    }
}
