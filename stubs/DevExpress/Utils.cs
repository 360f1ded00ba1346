// Stands in for DevExpress.Utils and DevExpress.Data (DevExpress WinForms suite): the enums and
// format/appearance settings that the screens' designer code sets.
using System;
using System.Drawing;
using System.Globalization;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public enum FormatType { None, DateTime, Custom }

    public enum HorzAlignment { Default, Center }

    /// <summary>How an editor or a grid column turns a value into text.</summary>
    public class FormatInfo
    {
        private string formatString = "";
        private FormatType formatType = FormatType.None;
        internal event EventHandler Changed;

        public string FormatString
        {
            get { return formatString; }
            set { formatString = value ?? ""; OnChanged(); }
        }

        public FormatType FormatType
        {
            get { return formatType; }
            set { formatType = value; OnChanged(); }
        }

        internal bool IsSet
        {
            get { return formatType != FormatType.None && formatString.Length > 0; }
        }

        /// <summary>The value as text: with FormatString when one is set, else its own text.</summary>
        internal string Format(object value)
        {
            if (value == null || value == DBNull.Value) return "";
            IFormattable f = value as IFormattable;
            if (IsSet && f != null) return f.ToString(formatString, CultureInfo.CurrentCulture);
            return value.ToString();
        }

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    public class AppearanceObject
    {
        private readonly AppearanceOptions options = new AppearanceOptions();
        private readonly TextOptions textOptions = new TextOptions();

        public Color BackColor { get; set; }
        public AppearanceOptions Options { get { return options; } }
        public TextOptions TextOptions { get { return textOptions; } }

        /// <summary>True when the appearance asks for centred text.</summary>
        internal bool Centered
        {
            get { return options.UseTextOptions && textOptions.HAlignment == HorzAlignment.Center; }
        }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}
