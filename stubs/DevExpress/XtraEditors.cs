// Stands in for DevExpress.XtraEditors (DevExpress WinForms suite): the text boxes, labels, buttons,
// panels, check boxes, date, combo box and radio group editors that the screens use, built on
// System.Windows.Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class LabelControl : Label
    {
        public LabelControl()
        {
            // The label grows with its text, so a longer text set at run time is shown whole.
            AutoSize = true;
        }
    }

    public class SimpleButton : Button { }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class TextEdit : TextBox
    {
        private readonly RepositoryItemTextEdit properties = new RepositoryItemTextEdit();

        public RepositoryItemTextEdit Properties { get { return properties; } }

        /// <summary>Enter moves the focus on to the next control (unless the form's accept button takes it).</summary>
        public bool EnterMoveNextControl { get; set; }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (EnterMoveNextControl && e.KeyCode == Keys.Enter && Parent != null)
            {
                Parent.SelectNextControl(this, true, true, true, true);
                e.Handled = true;
            }
        }
    }

    public class CheckEdit : CheckBox
    {
        private readonly RepositoryItemCheckEdit properties = new RepositoryItemCheckEdit();

        public CheckEdit()
        {
            properties.CaptionChanged = ShowCaption;
        }

        public RepositoryItemCheckEdit Properties { get { return properties; } }

        /// <summary>The text beside the box is Properties.Caption.</summary>
        public override string Text
        {
            get { return base.Text; }
            set { properties.Caption = value; }
        }

        private void ShowCaption()
        {
            base.Text = properties.Caption;
        }
    }

    /// <summary>
    /// A date box: EditValue is a DateTime or null (empty box). The box shows the date with
    /// Properties.DisplayFormat, or as the culture's short date when none is set. A typed date is
    /// taken when the box is left or Enter is pressed; the button at its right drops down a calendar.
    /// </summary>
    public class DateEdit : TextBox
    {
        private readonly RepositoryItemDateEdit properties = new RepositoryItemDateEdit();
        private object editValue;
        private readonly Button dropButton;

        public event EventHandler EditValueChanged;

        public DateEdit()
        {
            properties.DisplayFormat.Changed += delegate { ShowValue(); };
            dropButton = new Button();
            dropButton.Text = "▼";
            dropButton.Dock = DockStyle.Right;
            dropButton.Width = 18;
            dropButton.TabStop = false;
            dropButton.Cursor = Cursors.Default;
            dropButton.Click += delegate { ShowCalendar(); };
            Controls.Add(dropButton);
        }

        public RepositoryItemDateEdit Properties { get { return properties; } }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                object v = null;
                if (value is DateTime) v = value;
                else if (value != null && value != DBNull.Value)
                {
                    DateTime d;
                    if (TryParse(value.ToString(), out d)) v = d;
                }
                bool changed = !object.Equals(v, editValue);
                editValue = v;
                ShowValue();
                if (changed && EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>The date; DateTime.MinValue while the box is empty.</summary>
        public DateTime DateTime
        {
            get { return editValue is DateTime ? (DateTime)editValue : DateTime.MinValue; }
            set { EditValue = value; }
        }

        /// <summary>Setting the text sets the date it names (empty text empties the box).</summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                // The base constructor may set the text before this editor is set up.
                if (dropButton == null) { base.Text = value; return; }
                TakeText(value);
            }
        }

        private void TakeText(string text)
        {
            DateTime d;
            if (string.IsNullOrEmpty(text) || text.Trim().Length == 0) EditValue = null;
            else if (TryParse(text, out d)) EditValue = d;
            else ShowValue();
        }

        private static bool TryParse(string text, out DateTime d)
        {
            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
        }

        private void ShowValue()
        {
            if (!(editValue is DateTime)) { base.Text = ""; return; }
            DateTime d = (DateTime)editValue;
            base.Text = properties.DisplayFormat.IsSet ? properties.DisplayFormat.Format(d) : d.ToString("d");
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            TakeText(base.Text);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter) { TakeText(base.Text); e.Handled = true; }
            else if (e.KeyCode == Keys.F4 || (e.KeyCode == Keys.Down && e.Alt)) { ShowCalendar(); e.Handled = true; }
        }

        private void ShowCalendar()
        {
            MonthCalendar cal = new MonthCalendar();
            cal.MaxSelectionCount = 1;
            if (editValue is DateTime) cal.SetDate((DateTime)editValue);
            ToolStripControlHost host = new ToolStripControlHost(cal);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            ToolStripDropDown drop = new ToolStripDropDown();
            drop.Padding = Padding.Empty;
            drop.Items.Add(host);
            cal.DateSelected += delegate(object s, DateRangeEventArgs e)
            {
                drop.Close();
                EditValue = e.Start.Date;
            };
            drop.Closed += delegate { drop.Dispose(); };
            drop.Show(this, new Point(0, Height));
        }
    }

    /// <summary>A combo box whose items are Properties.Items; HideTextEditor makes it a pick-only list.</summary>
    public class ComboBoxEdit : ComboBox
    {
        private readonly RepositoryItemComboBox properties = new RepositoryItemComboBox();

        public ComboBoxEdit()
        {
            properties.Items.Owner = this;
            properties.Items.Added = SelectTypedItem;
            properties.TextEditStyleChanged = delegate
            {
                DropDownStyle = properties.TextEditStyle == TextEditStyles.HideTextEditor
                    ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            };
        }

        public RepositoryItemComboBox Properties { get { return properties; } }

        /// <summary>The chosen item, or the typed text when it is no item.</summary>
        public object EditValue
        {
            get { return SelectedIndex >= 0 ? SelectedItem : Text; }
            set
            {
                int i = value == null ? -1 : Items.IndexOf(value);
                if (i >= 0) SelectedIndex = i;
                else
                {
                    SelectedIndex = -1;
                    Text = value == null ? "" : value.ToString();
                }
            }
        }

        // A value set before the items were added picks its item once that item is there.
        private void SelectTypedItem()
        {
            if (SelectedIndex >= 0 || Text.Length == 0) return;
            int i = FindStringExact(Text);
            if (i >= 0) SelectedIndex = i;
        }
    }

    /// <summary>
    /// A row of radio buttons, one per Properties.Items entry, showing each item's Description.
    /// Its value starts out null, so the first item whose value is null starts out chosen.
    /// </summary>
    public class RadioGroup : Panel
    {
        private readonly RepositoryItemRadioGroup properties = new RepositoryItemRadioGroup();
        private int selectedIndex = -1;
        private bool building;

        public event EventHandler SelectedIndexChanged;

        public RadioGroup()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            properties.Items.Changed = BuildButtons;
            properties.BorderStyleChanged = delegate
            {
                BorderStyle = properties.BorderStyle == BorderStyles.NoBorder
                    ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
            };
            BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        }

        public RepositoryItemRadioGroup Properties { get { return properties; } }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value < -1 || value >= properties.Items.Count) value = -1;
                if (value == selectedIndex) return;
                selectedIndex = value;
                building = true;
                for (int i = 0; i < Controls.Count; i++) ((RadioButton)Controls[i]).Checked = i == value;
                building = false;
                if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (properties.Appearance.Options.UseBackColor) BackColor = properties.Appearance.BackColor;
        }

        private void BuildButtons()
        {
            building = true;
            Controls.Clear();
            for (int i = 0; i < properties.Items.Count; i++)
            {
                RadioButton b = new RadioButton();
                b.Text = properties.Items[i].Description;
                b.Tag = i;
                b.Checked = i == selectedIndex;
                b.CheckedChanged += Button_CheckedChanged;
                Controls.Add(b);
            }
            building = false;
            if (selectedIndex >= properties.Items.Count) selectedIndex = -1;
            if (selectedIndex < 0)
            {
                for (int i = 0; i < properties.Items.Count; i++)
                {
                    if (properties.Items[i].Value == null) { SelectedIndex = i; break; }
                }
            }
            PlaceButtons();
        }

        private void Button_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton b = (RadioButton)sender;
            if (!building && b.Checked) SelectedIndex = (int)b.Tag;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            PlaceButtons();
        }

        // The items share the width evenly, in one row.
        private void PlaceButtons()
        {
            int n = Controls.Count;
            if (n == 0) return;
            Rectangle r = ClientRectangle;
            int w = r.Width / n;
            for (int i = 0; i < n; i++) Controls[i].Bounds = new Rectangle(r.Left + i * w, r.Top, w, r.Height);
        }
    }
}
