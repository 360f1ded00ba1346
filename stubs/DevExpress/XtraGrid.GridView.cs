// Stands in for DevExpress.XtraGrid.Views.Grid.GridView (DevExpress WinForms suite): the table view
// of a GridControl. It shows the visible columns, in VisibleIndex order, over the rows of the grid's
// DataTable in a DataGridView, sorted by SortInfo. Row handles are the indexes of the rows as shown.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsSelection
    {
        private readonly GridView view;
        private bool multiSelect;

        internal GridOptionsSelection(GridView view)
        {
            this.view = view;
        }

        /// <summary>Several rows can be selected (Ctrl and Shift with the mouse).</summary>
        public bool MultiSelect
        {
            get { return multiSelect; }
            set { multiSelect = value; view.LayoutGrid(); }
        }
    }

    public class GridOptionsView
    {
        private readonly GridView view;
        private bool columnAutoWidth = true;

        internal GridOptionsView(GridView view)
        {
            this.view = view;
        }

        /// <summary>The columns share the grid's width, in proportion to their Width.</summary>
        public bool ColumnAutoWidth
        {
            get { return columnAutoWidth; }
            set { columnAutoWidth = value; view.LayoutGrid(); }
        }

        public bool ShowGroupPanel { get; set; }
    }

    public class GridViewAppearances
    {
        private readonly AppearanceObject headerPanel = new AppearanceObject();
        private readonly AppearanceObject row = new AppearanceObject();

        public AppearanceObject HeaderPanel { get { return headerPanel; } }
        public AppearanceObject Row { get { return row; } }
    }

    public class GridView : BaseView
    {
        private readonly GridColumnCollection columns;
        private readonly GridColumnSortInfoCollection sortInfo;
        private readonly GridOptionsSelection optionsSelection;
        private readonly GridOptionsView optionsView;
        private readonly GridViewAppearances appearance = new GridViewAppearances();
        private readonly List<GridColumn> shown = new List<GridColumn>();
        private DataView rows;
        private int focusedHandle = GridControl.InvalidRowHandle;
        // Set while the stand-in itself moves the DataGridView, so its events are not taken as the user's.
        private bool busy;

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;

        public GridView()
        {
            columns = new GridColumnCollection(this);
            sortInfo = new GridColumnSortInfoCollection(this);
            optionsSelection = new GridOptionsSelection(this);
            optionsView = new GridOptionsView(this);
        }

        public GridColumnCollection Columns { get { return columns; } }
        public GridColumnSortInfoCollection SortInfo { get { return sortInfo; } }
        public GridOptionsSelection OptionsSelection { get { return optionsSelection; } }
        public GridOptionsView OptionsView { get { return optionsView; } }
        public GridViewAppearances Appearance { get { return appearance; } }

        private DataGridView Grid
        {
            get { return GridControl != null && GridControl.MainView == this ? GridControl.Grid : null; }
        }

        private bool IsValidHandle(int handle)
        {
            return rows != null && handle >= 0 && handle < rows.Count;
        }

        #region rows and cells

        /// <summary>The data row shown at the handle; null for no such row.</summary>
        public DataRow GetDataRow(int rowHandle)
        {
            return IsValidHandle(rowHandle) ? rows[rowHandle].Row : null;
        }

        /// <summary>The value of the field in the row shown at the handle; null for no such row or field.</summary>
        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            DataRow row = GetDataRow(rowHandle);
            DataColumn col = FindDataColumn(fieldName);
            return row == null || col == null ? null : row[col];
        }

        /// <summary>The handles of the selected rows, in the order shown; just the focused row without MultiSelect.</summary>
        public int[] GetSelectedRows()
        {
            List<int> handles = new List<int>();
            DataGridView g = Grid;
            if (optionsSelection.MultiSelect && g != null)
            {
                foreach (DataGridViewRow r in g.SelectedRows)
                {
                    if (IsValidHandle(r.Index)) handles.Add(r.Index);
                }
                handles.Sort();
            }
            if (handles.Count == 0 && IsValidHandle(focusedHandle)) handles.Add(focusedHandle);
            return handles.ToArray();
        }

        public int FocusedRowHandle
        {
            get { return focusedHandle; }
            set
            {
                int h = IsValidHandle(value) ? value : GridControl.InvalidRowHandle;
                ShowFocus(h);
                SetFocused(h);
            }
        }

        /// <summary>The column of the focused cell; null when no cell is focused.</summary>
        public GridColumn FocusedColumn
        {
            get
            {
                DataGridView g = Grid;
                if (g == null || g.CurrentCell == null) return null;
                return (GridColumn)g.Columns[g.CurrentCell.ColumnIndex].Tag;
            }
        }

        /// <summary>Closes an open cell editor, posting its value to the row, and shows the rows' current values.</summary>
        public void UpdateCurrentRow()
        {
            DataGridView g = Grid;
            if (g == null) return;
            if (g.IsCurrentCellInEditMode) g.EndEdit();
            g.Invalidate();
        }

        private DataColumn FindDataColumn(string fieldName)
        {
            if (rows == null || string.IsNullOrEmpty(fieldName)) return null;
            foreach (DataColumn c in rows.Table.Columns)
            {
                if (string.Equals(c.ColumnName, fieldName, StringComparison.OrdinalIgnoreCase)) return c;
            }
            return null;
        }

        private void SetFocused(int handle)
        {
            if (handle == focusedHandle) return;
            int prev = focusedHandle;
            focusedHandle = handle;
            if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, handle));
        }

        // Moves the DataGridView's current cell to the row, keeping the focused column.
        private void ShowFocus(int handle)
        {
            DataGridView g = Grid;
            if (g == null || g.ColumnCount == 0) return;
            busy = true;
            try
            {
                if (handle >= 0 && handle < g.RowCount)
                {
                    int col = g.CurrentCell != null ? g.CurrentCell.ColumnIndex : 0;
                    g.CurrentCell = g[col, handle];
                }
                else g.CurrentCell = null;
            }
            finally { busy = false; }
        }

        #endregion

        #region data source, columns and sorting

        internal override void OnDataSourceChanged()
        {
            if (rows != null) rows.ListChanged -= Rows_ListChanged;
            rows = null;
            DataTable table = GridControl != null && GridControl.MainView == this ? GridControl.DataSource as DataTable : null;
            if (table != null)
            {
                rows = new DataView(table);
                rows.ListChanged += Rows_ListChanged;
            }
            ApplySort();
            int handle = rows != null && rows.Count > 0 ? 0 : GridControl.InvalidRowHandle;
            LayoutGrid();
            ShowFocus(handle);
            SetFocused(handle);
        }

        internal override void OnEndInit()
        {
            LayoutGrid();
        }

        internal int NextVisibleIndex()
        {
            int next = 0;
            foreach (GridColumn c in columns)
            {
                if (c.Visible && c.VisibleIndex >= next) next = c.VisibleIndex + 1;
            }
            return next;
        }

        // The shown columns by VisibleIndex; columns with the same index keep their order in Columns.
        private List<GridColumn> VisibleInOrder(GridColumn except)
        {
            List<GridColumn> list = new List<GridColumn>();
            foreach (GridColumn c in columns)
            {
                if (c.Visible && c != except) list.Add(c);
            }
            List<GridColumn> inColumns = new List<GridColumn>(list);
            list.Sort(delegate(GridColumn a, GridColumn b)
            {
                int r = a.VisibleIndex.CompareTo(b.VisibleIndex);
                return r != 0 ? r : inColumns.IndexOf(a).CompareTo(inColumns.IndexOf(b));
            });
            return list;
        }

        /// <summary>
        /// Puts a shown column at the place its VisibleIndex names, the others keeping their order,
        /// and numbers the shown columns 0, 1, 2... While the designer code sets the view up, the
        /// indexes are kept as set and only sorted.
        /// </summary>
        internal void PlaceColumn(GridColumn column)
        {
            if (Initializing) return;
            List<GridColumn> list = VisibleInOrder(column);
            list.Insert(Math.Min(column.VisibleIndex, list.Count), column);
            for (int i = 0; i < list.Count; i++) list[i].SetPlace(i);
        }

        /// <summary>Builds the DataGridView's columns from the visible columns and shows the rows.</summary>
        internal void LayoutGrid()
        {
            DataGridView g = Grid;
            if (g == null || Initializing) return;
            ApplySort();
            busy = true;
            try
            {
                if (g.IsCurrentCellInEditMode) g.EndEdit();
                g.Columns.Clear();
                shown.Clear();
                shown.AddRange(VisibleInOrder(null));

                g.MultiSelect = optionsSelection.MultiSelect;
                g.AutoSizeColumnsMode = optionsView.ColumnAutoWidth
                    ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                g.ColumnHeadersDefaultCellStyle.Alignment = appearance.HeaderPanel.Centered
                    ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
                g.DefaultCellStyle.Alignment = appearance.Row.Centered
                    ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;

                foreach (GridColumn c in shown)
                {
                    DataGridViewTextBoxColumn dc = new DataGridViewTextBoxColumn();
                    dc.Tag = c;
                    dc.HeaderText = c.Caption.Length > 0 ? c.Caption : c.FieldName;
                    dc.Width = Math.Max(c.Width, 5);
                    dc.FillWeight = Math.Max(c.Width, 1);
                    dc.ReadOnly = !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly;
                    dc.SortMode = c.OptionsColumn.AllowSort == DefaultBoolean.False
                        ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Programmatic;
                    DataColumn col = FindDataColumn(c.FieldName);
                    if (col != null) dc.ValueType = col.DataType;
                    if (c.DisplayFormat.IsSet) dc.DefaultCellStyle.Format = c.DisplayFormat.FormatString;
                    g.Columns.Add(dc);
                }
                ShowSortGlyphs();
                g.RowCount = shown.Count > 0 && rows != null ? rows.Count : 0;
            }
            finally { busy = false; }
            ShowFocus(focusedHandle);
        }

        // Sorts the rows by SortInfo; the focused row stays focused where it moves to.
        internal void SortChanged()
        {
            DataRow focused = GetDataRow(focusedHandle);
            if (!ApplySort()) return;
            ShowSortGlyphs();
            if (focused != null)
            {
                for (int i = 0; i < rows.Count; i++)
                {
                    if (rows[i].Row == focused) { focusedHandle = i; break; }
                }
                ShowFocus(focusedHandle);
            }
            DataGridView g = Grid;
            if (g != null) g.Invalidate();
        }

        // Returns true when the order of the rows changed.
        private bool ApplySort()
        {
            if (rows == null) return false;
            List<string> keys = new List<string>();
            foreach (GridColumnSortInfo s in sortInfo)
            {
                DataColumn col = s.Column == null ? null : FindDataColumn(s.Column.FieldName);
                if (col == null || s.SortOrder == ColumnSortOrder.None) continue;
                keys.Add("[" + col.ColumnName.Replace("]", "\\]") + "]" + (s.SortOrder == ColumnSortOrder.Descending ? " DESC" : " ASC"));
            }
            string sort = string.Join(", ", keys.ToArray());
            if (rows.Sort == sort) return false;
            busy = true;
            try { rows.Sort = sort; }
            finally { busy = false; }
            return true;
        }

        private void ShowSortGlyphs()
        {
            DataGridView g = Grid;
            if (g == null) return;
            foreach (DataGridViewColumn dc in g.Columns)
            {
                if (dc.SortMode == DataGridViewColumnSortMode.NotSortable) continue;
                SortOrder glyph = SortOrder.None;
                foreach (GridColumnSortInfo s in sortInfo)
                {
                    if (s.Column == dc.Tag)
                        glyph = s.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending
                            : s.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending : SortOrder.None;
                }
                dc.HeaderCell.SortGlyphDirection = glyph;
            }
        }

        // Rows added, removed or changed in the table show at once.
        private void Rows_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            DataGridView g = Grid;
            if (g == null || busy) return;
            int count = shown.Count > 0 ? rows.Count : 0;
            if (g.RowCount != count)
            {
                busy = true;
                try { g.RowCount = count; }
                finally { busy = false; }
                GridCurrentCellChanged();
            }
            g.Invalidate();
        }

        #endregion

        #region what the DataGridView asks and tells

        internal void CellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex >= shown.Count || !IsValidHandle(e.RowIndex)) return;
            DataColumn col = FindDataColumn(shown[e.ColumnIndex].FieldName);
            if (col != null) e.Value = rows[e.RowIndex].Row[col];
        }

        /// <summary>An edited cell's value goes straight into the data row.</summary>
        internal void CellValuePushed(DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex >= shown.Count || !IsValidHandle(e.RowIndex)) return;
            DataColumn col = FindDataColumn(shown[e.ColumnIndex].FieldName);
            if (col == null) return;
            object v = e.Value;
            if (v == null || v == DBNull.Value || (v is string && ((string)v).Length == 0 && col.DataType != typeof(string)))
                v = DBNull.Value;
            else if (!col.DataType.IsInstanceOfType(v))
            {
                try { v = Convert.ChangeType(v, col.DataType); }
                catch (FormatException) { return; }
                catch (InvalidCastException) { return; }
                catch (OverflowException) { return; }
            }
            rows[e.RowIndex].Row[col] = v;
        }

        internal void GridCurrentCellChanged()
        {
            DataGridView g = Grid;
            // The DataGridView drops its current cell by itself (as when a shown form's binding
            // context reaches it); a user only moves it to a row, so the focused row stays.
            if (g == null || busy || g.CurrentCell == null) return;
            SetFocused(g.CurrentCell.RowIndex);
        }

        internal void HeaderClicked(int columnIndex)
        {
            DataGridView g = Grid;
            if (g == null || columnIndex < 0 || columnIndex >= g.ColumnCount) return;
            if (g.Columns[columnIndex].SortMode == DataGridViewColumnSortMode.NotSortable) return;
            GridColumn c = (GridColumn)g.Columns[columnIndex].Tag;
            ColumnSortOrder order = ColumnSortOrder.Ascending;
            if (sortInfo.Count == 1 && sortInfo[0].Column == c && sortInfo[0].SortOrder == ColumnSortOrder.Ascending)
                order = ColumnSortOrder.Descending;
            sortInfo.Clear();
            sortInfo.Add(new GridColumnSortInfo(c, order));
        }

        internal void EditorShown()
        {
            if (ShownEditor != null) ShownEditor(this, EventArgs.Empty);
        }

        internal void EditorHidden()
        {
            if (HiddenEditor != null) HiddenEditor(this, EventArgs.Empty);
        }

        #endregion

        #region export and print

        private string CellText(GridColumn c, DataRow row)
        {
            DataColumn col = FindDataColumn(c.FieldName);
            return col == null ? "" : c.DisplayFormat.Format(row[col]);
        }

        /// <summary>Writes the shown columns (captions first) and rows, in the order shown, to an .xls file.</summary>
        public void ExportToXls(string filePath)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            IRow header = sheet.CreateRow(0);
            for (int i = 0; i < shown.Count; i++)
            {
                header.CreateCell(i).SetCellValue(shown[i].Caption.Length > 0 ? shown[i].Caption : shown[i].FieldName);
                sheet.SetColumnWidth(i, Math.Min(255, shown[i].Width / 7 + 2) * 256);
            }
            int count = rows != null ? rows.Count : 0;
            for (int r = 0; r < count; r++)
            {
                DataRow row = rows[r].Row;
                IRow xr = sheet.CreateRow(r + 1);
                for (int i = 0; i < shown.Count; i++)
                {
                    DataColumn col = FindDataColumn(shown[i].FieldName);
                    object v = col == null ? null : row[col];
                    if (v == null || v == DBNull.Value) continue;
                    ICell cell = xr.CreateCell(i);
                    if (v is bool) cell.SetCellValue((bool)v);
                    else if (v is byte || v is short || v is int || v is long || v is float || v is double || v is decimal)
                        cell.SetCellValue(Convert.ToDouble(v));
                    else cell.SetCellValue(shown[i].DisplayFormat.Format(v));
                }
            }
            using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                book.Write(fs);
            }
        }

        /// <summary>Prints the shown columns and rows, in the order shown, on the default printer.</summary>
        internal void Print()
        {
            int next = 0;
            PrintDocument doc = new PrintDocument();
            doc.DocumentName = string.IsNullOrEmpty(Name) ? "Grid" : Name;
            doc.BeginPrint += delegate { next = 0; };
            doc.PrintPage += delegate(object sender, PrintPageEventArgs e)
            {
                next = PrintPage(e, next);
                e.HasMorePages = rows != null && next < rows.Count;
            };
            try { doc.Print(); }
            finally { doc.Dispose(); }
        }

        // Draws the header and as many rows from the first one as fit; returns the next row to print.
        private int PrintPage(PrintPageEventArgs e, int first)
        {
            // Everything is laid out in points: Mono places text in points whatever the page unit,
            // so lines drawn in another unit would not meet it.
            Graphics gr = e.Graphics;
            gr.PageUnit = GraphicsUnit.Point;
            Rectangle m = e.MarginBounds; // hundredths of an inch
            RectangleF area = new RectangleF(m.X * 0.72f, m.Y * 0.72f, m.Width * 0.72f, m.Height * 0.72f);
            Font font = GridControl.Font;
            float total = 0;
            foreach (GridColumn c in shown) total += Math.Max(c.Width, 1);
            // Column widths are screen pixels (0.75 point each), narrowed to the page if need be.
            float scale = total * 0.75f > area.Width ? area.Width / total : 0.75f;
            float lineHeight = font.GetHeight(gr) + 4;

            using (Font bold = new Font(font, FontStyle.Bold))
            {
                float x = area.Left;
                float y = area.Top;
                foreach (GridColumn c in shown)
                {
                    RectangleF cell = new RectangleF(x, y, Math.Max(c.Width, 1) * scale, lineHeight);
                    DrawCell(gr, c.Caption.Length > 0 ? c.Caption : c.FieldName, bold, cell);
                    x += cell.Width;
                }
                y += lineHeight;

                int r = first;
                int count = rows != null ? rows.Count : 0;
                while (r < count && (r == first || y + lineHeight <= area.Bottom))
                {
                    DataRow row = rows[r].Row;
                    x = area.Left;
                    foreach (GridColumn c in shown)
                    {
                        RectangleF cell = new RectangleF(x, y, Math.Max(c.Width, 1) * scale, lineHeight);
                        DrawCell(gr, CellText(c, row), font, cell);
                        x += cell.Width;
                    }
                    y += lineHeight;
                    r++;
                }
                return r;
            }
        }

        // A framed cell with its text from the left, shortened to fit. (Text is drawn at a point and
        // cut by measuring: Mono prints nothing for text laid out in a rectangle or clipped.)
        private static void DrawCell(Graphics gr, string text, Font font, RectangleF cell)
        {
            gr.DrawRectangle(Pens.Black, cell.X, cell.Y, cell.Width, cell.Height);
            string shown = text;
            while (text.Length > 0 && gr.MeasureString(shown, font).Width > cell.Width - 2)
            {
                text = text.Substring(0, text.Length - 1);
                shown = text + "…";
            }
            gr.DrawString(shown, font, Brushes.Black, cell.X + 2, cell.Y + (cell.Height - font.GetHeight(gr)) / 2);
        }

        #endregion
    }
}
