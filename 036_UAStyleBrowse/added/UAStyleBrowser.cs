// Own control that the first commit lacks (UAView's style dialog UAStyleEx hosts it and listens to
// DocViewerStyleChanged and SaveStyle): lists the application styles (*.isl) of a folder as
// StyleItems and lets the user pick one, and picks the window layout (default or own).
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace UAStyleBrowse
{
    public class UAStyleBrowser : UserControl
    {
        public delegate void BrowserStyleChanged(StyleOption style);
        public delegate void BrowserSaveStyle(string strStyleFile);

        /// <summary>The user picked the default or the own window layout.</summary>
        public event BrowserStyleChanged DocViewerStyleChanged;
        /// <summary>The user confirmed the selected style; the argument is its style file.</summary>
        public event BrowserSaveStyle SaveStyle;

        readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        readonly RadioButton _rbDefault = new RadioButton { Text = "Standard-Layout", AutoSize = true };
        readonly RadioButton _rbCustom = new RadioButton { Text = "Eigenes Layout", AutoSize = true };
        readonly Button _btnSave = new Button { Text = "Stil übernehmen", AutoSize = true };
        readonly List<StyleItem> _items = new List<StyleItem>();

        public UAStyleBrowser()
        {
            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Padding = new Padding(4) };
            bottom.Controls.AddRange(new Control[] { _rbDefault, _rbCustom, _btnSave });
            Controls.Add(_list);
            Controls.Add(bottom);
            _list.DisplayMember = "Description";
            _rbDefault.CheckedChanged += (s, e) => { if (_rbDefault.Checked) DocViewerStyleChanged?.Invoke(StyleOption.DEFAULT); };
            _rbCustom.CheckedChanged += (s, e) => { if (_rbCustom.Checked) DocViewerStyleChanged?.Invoke(StyleOption.CUSTOM); };
            _btnSave.Click += (s, e) => { if (SelectedStyle != null) SaveStyle?.Invoke(SelectedStyle.StyleFile); };
            _list.DoubleClick += (s, e) => _btnSave.PerformClick();
        }

        public IList<StyleItem> Items => _items;

        public StyleItem SelectedStyle => _list.SelectedItem as StyleItem;

        /// <summary>Lists every *.isl file of the folder; the one named like selectFile is selected.</summary>
        public void LoadStyles(string folder, string selectFile)
        {
            _items.Clear();
            _list.Items.Clear();
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*.isl"))
                    _items.Add(new StyleItem(Path.GetFileNameWithoutExtension(file), file, null, null, null));
            }
            foreach (StyleItem item in _items)
            {
                int i = _list.Items.Add(item);
                if (!string.IsNullOrEmpty(selectFile) && string.Equals(Path.GetFileName(item.StyleFile), Path.GetFileName(selectFile), StringComparison.OrdinalIgnoreCase))
                    _list.SelectedIndex = i;
            }
        }
    }
}
