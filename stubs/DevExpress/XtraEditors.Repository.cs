// Stands in for DevExpress.XtraEditors.Repository (DevExpress WinForms suite): the Properties objects
// of the editors, holding the settings that the screens' designer code makes.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; }

        /// <summary>
        /// Both are empty in this stub, so every setting applies as soon as it is assigned.
        /// DevExpress instead defers change handling between BeginInit and EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private readonly FormatInfo displayFormat = new FormatInfo();
        private readonly FormatInfo editFormat = new FormatInfo();
        private readonly MaskProperties mask = new MaskProperties();

        public FormatInfo DisplayFormat { get { return displayFormat; } }
        public FormatInfo EditFormat { get { return editFormat; } }
        public MaskProperties Mask { get { return mask; } }
    }

    public class MaskProperties
    {
        public string EditMask { get; set; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private readonly EditorButtonCollection buttons = new EditorButtonCollection();

        public EditorButtonCollection Buttons { get { return buttons; } }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit { }

    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit { }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit { }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        private readonly RepositoryItemTimeEdit vistaTimeProperties = new RepositoryItemTimeEdit();

        public RepositoryItemTimeEdit VistaTimeProperties { get { return vistaTimeProperties; } }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private readonly ComboBoxItemCollection items = new ComboBoxItemCollection();
        private TextEditStyles textEditStyle = TextEditStyles.Standard;
        internal Action TextEditStyleChanged;

        public ComboBoxItemCollection Items { get { return items; } }

        public TextEditStyles TextEditStyle
        {
            get { return textEditStyle; }
            set
            {
                textEditStyle = value;
                if (TextEditStyleChanged != null) TextEditStyleChanged();
            }
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = "";
        internal Action CaptionChanged;

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value ?? "";
                if (CaptionChanged != null) CaptionChanged();
            }
        }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        private readonly RadioGroupItemCollection items = new RadioGroupItemCollection();
        private BorderStyles borderStyle = BorderStyles.Default;
        internal Action BorderStyleChanged;

        public AppearanceObject Appearance { get { return appearance; } }
        public RadioGroupItemCollection Items { get { return items; } }

        public BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                if (BorderStyleChanged != null) BorderStyleChanged();
            }
        }
    }
}
