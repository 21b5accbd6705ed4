// Stand-in for small Infragistics.Win sub-namespaces: UltraWinScrollBar.ScrollBarLook, UltraWinTabs enums,
// AppStyling.StyleManager (style libraries are not loaded: there is no style engine, the file is only checked),
// UltraWinDataSource (a design-time column list turned into a DataTable the grid can bind to).
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinScrollBar
{
    public class ScrollBarLook
    {
        public AppearanceBase Appearance { get; set; }
        public AppearanceBase AppearanceHorizontal { get; set; }
        public AppearanceBase AppearanceVertical { get; set; }
        public AppearanceBase TrackAppearance { get; set; }
        public AppearanceBase TrackAppearanceHorizontal { get; set; }
        public AppearanceBase TrackAppearanceVertical { get; set; }
        public AppearanceBase ButtonAppearance { get; set; }
        public AppearanceBase ThumbAppearance { get; set; }
        public ScrollBarViewStyle ViewStyle { get; set; }
    }
    public enum ScrollBarViewStyle { Default, Standard, Office2007, Office2010, Office2013, Windows8 }
}

namespace Infragistics.Win.UltraWinTabs
{
    public enum TabCloseButtonLocation { Default, None, Tab, TabArea, HeaderArea }
    public enum TabCloseButtonVisibility { Default, Always, Never, WhenSelected, WhenSelectedOrHotTracked }
    public enum TabLayoutStyle { Default, SingleRowAutoSize, SingleRowFixed, SingleRowSizeToFit, SingleRowTabsPerRow, MultiRowAutoSize, MultiRowFixed, MultiRowSizeToFit, MultiRowTabsPerRow }
    public enum TabStyle { Default, Flat, PropertyPage, StateButtons, Office2003, VisualStudio, VisualStudio2005, Office2007Ribbon, Excel, Wizard }
}

namespace Infragistics.Win.AppStyling
{
    public class StyleChangedEventArgs : EventArgs { }
    public delegate void StyleChangedEventHandler(object sender, StyleChangedEventArgs e);

    /// <summary>Stand-in: there is no style engine here; Load checks that the library file exists and raises StyleChanged.</summary>
    public static class StyleManager
    {
        public static event StyleChangedEventHandler StyleChanged;
        public static string LoadedFile { get; private set; }
        public static Office2007ColorScheme Office2007ColorScheme { get; set; }
        public static bool Load(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !System.IO.File.Exists(fileName)) return false;
            LoadedFile = fileName; Raise(); return true;
        }
        public static bool Load(System.IO.Stream stream) { Raise(); return stream != null; }
        public static void Reset() { LoadedFile = null; Office2007ColorScheme = Office2007ColorScheme.Default; Raise(); }
        static void Raise() { var h = StyleChanged; if (h != null) h(null, new StyleChangedEventArgs()); }
    }
}

namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataColumn : KeyedSubObjectBase
    {
        public UltraDataColumn() { }
        public UltraDataColumn(string key) { Key = key; }
        public Type DataType { get; set; } = typeof(string);
        public DefaultableBoolean AllowDBNull { get; set; }
        public object DefaultValue { get; set; }
        public bool ReadOnly { get; set; }
    }

    public class UltraDataColumnsCollection : SubObjectsCollection<UltraDataColumn>
    {
        public UltraDataColumn Add(string key) { var c = new UltraDataColumn(key); base.Add(c); return c; }
        public UltraDataColumn Add(string key, Type dataType) { var c = new UltraDataColumn(key) { DataType = dataType }; base.Add(c); return c; }
        public void AddRange(object[] columns) { foreach (var o in columns) base.Add((UltraDataColumn)o); }
    }

    public class UltraDataBand : KeyedSubObjectBase
    {
        public UltraDataColumnsCollection Columns { get; } = new UltraDataColumnsCollection();
    }

    /// <summary>Stand-in data source: the band's columns become a DataTable that bound controls see.</summary>
    public class UltraDataSource : Component, IListSource, ISupportInitialize
    {
        public UltraDataSource() { }
        public UltraDataSource(IContainer container) { if (container != null) container.Add(this); }
        public UltraDataBand Band { get; } = new UltraDataBand();
        DataTable table;
        public DataTable Table
        {
            get
            {
                if (table == null)
                {
                    table = new DataTable(Band.Key ?? "Band 0");
                    foreach (UltraDataColumn c in Band.Columns)
                        table.Columns.Add(new DataColumn(c.Key, c.DataType ?? typeof(string)) { AllowDBNull = c.AllowDBNull != DefaultableBoolean.False, ReadOnly = c.ReadOnly });
                }
                return table;
            }
        }
        public DataRowCollection Rows { get { return Table.Rows; } }
        public bool ContainsListCollection { get { return false; } }
        public IList GetList() { return Table.DefaultView; }
        public void BeginInit() { }
        public void EndInit() { table = null; }
    }
}
