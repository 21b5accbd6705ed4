// Own code missing from the source: the date editor TextLayer shows over a received stamp
// (Eingangsstempel) while its date is edited. Written from TextLayer: SetDate seeds it, GetDate
// reads the chosen day, DateSelected tells that a day was picked, ResizeControl lays it over the
// layer.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UAAnnotations
{
    /// <summary>Date picker (day only) with a drop-down calendar.</summary>
    public class DateTimeEditCtrl : DateTimePicker
    {
        /// <summary>Raised when a day was picked in the drop-down calendar or confirmed with Enter.</summary>
        public event EventHandler DateSelected;

        public DateTimeEditCtrl()
        {
            Format = DateTimePickerFormat.Short;
        }

        public void SetDate(DateTime date)
        {
            Value = date;
        }

        /// <summary>The chosen day (local time, 00:00).</summary>
        public DateTime GetDate()
        {
            return DateTime.SpecifyKind(Value.Date, DateTimeKind.Local);
        }

        /// <summary>Places the editor at location with the given size (the height follows the font).</summary>
        public void ResizeControl(Point location, Size size)
        {
            Location = location;
            Width = Math.Max(size.Width, 1);
        }

        protected override void OnCloseUp(EventArgs eventargs)
        {
            base.OnCloseUp(eventargs);
            OnDateSelected();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter)
                OnDateSelected();
        }

        private void OnDateSelected()
        {
            EventHandler h = DateSelected;
            if (h != null)
                h(this, EventArgs.Empty);
        }
    }
}
