// Stands in for DevExpress.XtraEditors.Controls (DevExpress WinForms suite): editor buttons, radio
// group items, combo box items and the style enums that the screens' designer code sets.
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }

    public enum TextEditStyles { Standard, HideTextEditor }

    public enum BorderStyles { Default, NoBorder }

    /// <summary>A button of a button editor. The stand-in editors draw their own drop-down buttons.</summary>
    public class EditorButton
    {
        public EditorButton() { }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton b in buttons) Add(b);
        }
    }

    /// <summary>One choice of a RadioGroup: its value and the text shown beside it.</summary>
    public class RadioGroupItem
    {
        private string description;
        internal RadioGroupItemCollection Owner;

        public RadioGroupItem(object value, string description)
        {
            Value = value;
            this.description = description;
        }

        public object Value { get; set; }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                if (Owner != null) Owner.OnChanged();
            }
        }
    }

    public class RadioGroupItemCollection : Collection<RadioGroupItem>
    {
        internal System.Action Changed;

        public void AddRange(RadioGroupItem[] items)
        {
            foreach (RadioGroupItem i in items) Add(i);
        }

        internal void OnChanged()
        {
            if (Changed != null) Changed();
        }

        protected override void InsertItem(int index, RadioGroupItem item)
        {
            base.InsertItem(index, item);
            item.Owner = this;
            OnChanged();
        }

        protected override void SetItem(int index, RadioGroupItem item)
        {
            base.SetItem(index, item);
            item.Owner = this;
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnChanged();
        }
    }

    /// <summary>The items of a combo box editor; kept in step with the list the editor drops down.</summary>
    public class ComboBoxItemCollection : Collection<object>
    {
        internal ComboBox Owner;
        internal System.Action Added;

        public void AddRange(object[] items)
        {
            foreach (object i in items) Add(i);
        }

        protected override void InsertItem(int index, object item)
        {
            base.InsertItem(index, item);
            if (Owner != null) Owner.Items.Insert(index, item);
            if (Added != null) Added();
        }

        protected override void SetItem(int index, object item)
        {
            base.SetItem(index, item);
            if (Owner != null) Owner.Items[index] = item;
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            if (Owner != null) Owner.Items.RemoveAt(index);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            if (Owner != null) Owner.Items.Clear();
        }
    }
}
