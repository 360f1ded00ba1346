// Stands in for DevExpress.XtraGrid.Columns (DevExpress WinForms suite): grid columns, their options
// and sort settings. Any change to a column of a view lays the view's grid out again.
using System.Collections.ObjectModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        private string caption = "";
        private string fieldName = "";
        private bool visible;
        private int visibleIndex = -1;
        private int width = 75;
        private readonly OptionsColumn optionsColumn;
        private readonly FormatInfo displayFormat = new FormatInfo();
        internal GridView View;

        public GridColumn()
        {
            optionsColumn = new OptionsColumn(this);
            displayFormat.Changed += delegate { OnChanged(); };
            Name = "";
        }

        public string Name { get; set; }

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? ""; OnChanged(); }
        }

        /// <summary>The data column shown, matched without regard to case.</summary>
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value ?? ""; OnChanged(); }
        }

        /// <summary>Shown columns stand in VisibleIndex order. Showing a column with no index puts it last.</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (!value) visibleIndex = -1;
                // Outside a view the place is taken as "last" until the column is added to one.
                else if (visibleIndex < 0) visibleIndex = View != null ? View.NextVisibleIndex() : int.MaxValue;
                OnChanged();
            }
        }

        /// <summary>
        /// The place among shown columns; -1 hides the column. Set at run time, the column moves to
        /// that place and the columns from there on move one place right.
        /// </summary>
        public int VisibleIndex
        {
            get { return visibleIndex; }
            set
            {
                visibleIndex = value < 0 ? -1 : value;
                visible = visibleIndex >= 0;
                if (visible && View != null) View.PlaceColumn(this);
                OnChanged();
            }
        }

        internal void SetPlace(int index)
        {
            visibleIndex = index;
        }

        public int Width
        {
            get { return width; }
            set { width = value; OnChanged(); }
        }

        public OptionsColumn OptionsColumn { get { return optionsColumn; } }

        public FormatInfo DisplayFormat { get { return displayFormat; } }

        /// <summary>The column's index in its view's Columns; -1 outside a view.</summary>
        public int ColumnHandle
        {
            get { return View != null ? View.Columns.IndexOf(this) : -1; }
        }

        internal void OnChanged()
        {
            if (View != null) View.LayoutGrid();
        }
    }

    public class OptionsColumn
    {
        private readonly GridColumn column;
        private bool allowEdit = true;
        private bool readOnly;
        private DefaultBoolean allowSort = DefaultBoolean.Default;

        internal OptionsColumn(GridColumn column)
        {
            this.column = column;
            AllowFocus = true;
            AllowMove = true;
        }

        /// <summary>The cells can be edited (unless ReadOnly); edits go to the data row.</summary>
        public bool AllowEdit
        {
            get { return allowEdit; }
            set { allowEdit = value; column.OnChanged(); }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; column.OnChanged(); }
        }

        /// <summary>False: a click on the header does not sort by the column.</summary>
        public DefaultBoolean AllowSort
        {
            get { return allowSort; }
            set { allowSort = value; column.OnChanged(); }
        }

        public bool AllowFocus { get; set; }
        public bool AllowMove { get; set; }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridView view;

        internal GridColumnCollection(GridView view)
        {
            this.view = view;
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn c in columns)
            {
                Items.Add(Attach(c));
                if (c.Visible) view.PlaceColumn(c);
            }
            view.LayoutGrid();
        }

        private GridColumn Attach(GridColumn c)
        {
            c.View = view;
            return c;
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, Attach(item));
            if (item.Visible) view.PlaceColumn(item);
            view.LayoutGrid();
        }

        protected override void SetItem(int index, GridColumn item)
        {
            this[index].View = null;
            base.SetItem(index, Attach(item));
            if (item.Visible) view.PlaceColumn(item);
            view.LayoutGrid();
        }

        protected override void RemoveItem(int index)
        {
            this[index].View = null;
            base.RemoveItem(index);
            view.LayoutGrid();
        }

        protected override void ClearItems()
        {
            foreach (GridColumn c in this) c.View = null;
            base.ClearItems();
            view.LayoutGrid();
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; private set; }
        public ColumnSortOrder SortOrder { get; private set; }
    }

    /// <summary>The columns the view's rows are sorted by, first one first.</summary>
    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        private readonly GridView view;

        internal GridColumnSortInfoCollection(GridView view)
        {
            this.view = view;
        }

        public void AddRange(GridColumnSortInfo[] sortInfos)
        {
            foreach (GridColumnSortInfo s in sortInfos) Items.Add(s);
            view.SortChanged();
        }

        protected override void InsertItem(int index, GridColumnSortInfo item)
        {
            base.InsertItem(index, item);
            view.SortChanged();
        }

        protected override void SetItem(int index, GridColumnSortInfo item)
        {
            base.SetItem(index, item);
            view.SortChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            view.SortChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            view.SortChanged();
        }
    }
}
