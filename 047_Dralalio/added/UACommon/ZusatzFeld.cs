// Missing own types: additional index fields ("Zusatzfelder") of the invoice folder as
// Archive.AddNewZusatzfeld / GetZusatzfelder / UpdateZusatzfeld handle them. Archive maps them to
// and from FeldInfo: Name, Bound (corner coordinates XA/YA/XE/YE) and the default value kept as text
// in FeldInfo.INFO.
using System;
using System.Drawing;
using System.Globalization;

namespace Dralalio.UACommon
{
    public abstract class ZusatzFeld
    {
        protected ZusatzFeld(string name, Rectangle bound)
        {
            Name = name;
            Bound = bound;
        }

        public string Name { get; set; }

        /// <summary>Position and size on the capture mask. Empty when the caller leaves the
        /// layout to Archive.AddNewZusatzfeld(..., autoStackLayout: true, ...).</summary>
        public Rectangle Bound { get; set; }

        public abstract string GetDefaultValueAsString();

        public abstract void SetDefaultValueFromString(string value);
    }

    /// <summary>A field of the standard kind; its default value is plain text.</summary>
    public class StdZusatzFeld : ZusatzFeld
    {
        public StdZusatzFeld(string name, Rectangle bound, string defaultValue) : base(name, bound)
        {
            DefaultValue = defaultValue;
        }

        public string DefaultValue { get; set; }

        public override string GetDefaultValueAsString()
        {
            return DefaultValue ?? string.Empty;
        }

        public override void SetDefaultValueFromString(string value)
        {
            DefaultValue = value;
        }
    }

    /// <summary>Single-line text field.</summary>
    public class ZusatzfeldText : StdZusatzFeld
    {
        public ZusatzfeldText(string name, string defaultValue) : this(name, Rectangle.Empty, defaultValue)
        {
        }

        public ZusatzfeldText(string name, Rectangle bound, string defaultValue) : base(name, bound, defaultValue)
        {
        }
    }

    /// <summary>Multi-line text field.</summary>
    public class ZusatzfeldMultiLineText : StdZusatzFeld
    {
        public ZusatzfeldMultiLineText(string name, string defaultValue) : this(name, Rectangle.Empty, defaultValue)
        {
        }

        public ZusatzfeldMultiLineText(string name, Rectangle bound, string defaultValue) : base(name, bound, defaultValue)
        {
        }
    }

    /// <summary>Date field. The default value is a date or none; as text it is written in the
    /// current culture's short date form, and text that is no date clears it.</summary>
    public class ZusatzfeldDate : ZusatzFeld
    {
        public ZusatzfeldDate(string name) : this(name, Rectangle.Empty)
        {
        }

        public ZusatzfeldDate(string name, Rectangle bound) : base(name, bound)
        {
        }

        public DateTime? DefaultValue { get; set; }

        public override string GetDefaultValueAsString()
        {
            return DefaultValue.HasValue ? DefaultValue.Value.ToString("d", CultureInfo.CurrentCulture) : string.Empty;
        }

        public override void SetDefaultValueFromString(string value)
        {
            DateTime dt;
            if (!string.IsNullOrWhiteSpace(value) && DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
                DefaultValue = dt;
            else
                DefaultValue = null;
        }
    }
}
