// Stands in for DevExpress.XtraGrid (DevExpress WinForms suite): the grid control, its level tree,
// and the base view, card view and event types the screens name. The grid shows its MainView in a
// System.Windows.Forms.DataGridView; GridView (XtraGrid.GridView.cs) does the showing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control, ISupportInitialize
    {
        /// <summary>The row handle when no row is focused.</summary>
        internal const int InvalidRowHandle = int.MinValue;

        private readonly DataGridView grid = new DataGridView();
        private readonly GridControlNavigator embeddedNavigator = new GridControlNavigator();
        private readonly GridLevelTree levelTree = new GridLevelTree();
        private readonly List<BaseView> viewCollection = new List<BaseView>();
        private readonly List<RepositoryItem> repositoryItems = new List<RepositoryItem>();
        private BaseView mainView;
        private object dataSource;

        public GridControl()
        {
            grid.Dock = DockStyle.Fill;
            grid.VirtualMode = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.MultiSelect = false;
            grid.RowHeadersWidth = 24;
            grid.BackgroundColor = System.Drawing.SystemColors.Window;
            grid.CellValueNeeded += delegate(object s, DataGridViewCellValueEventArgs e) { if (View != null) View.CellValueNeeded(e); };
            grid.CellValuePushed += delegate(object s, DataGridViewCellValueEventArgs e) { if (View != null) View.CellValuePushed(e); };
            grid.CurrentCellChanged += delegate { if (View != null) View.GridCurrentCellChanged(); };
            grid.ColumnHeaderMouseClick += delegate(object s, DataGridViewCellMouseEventArgs e) { if (View != null) View.HeaderClicked(e.ColumnIndex); };
            grid.EditingControlShowing += delegate { if (View != null) View.EditorShown(); };
            grid.CellEndEdit += delegate { if (View != null) View.EditorHidden(); };
            // Leaving the grid (for a button, say) closes the editor and posts its value.
            grid.Leave += delegate { if (grid.IsCurrentCellInEditMode) grid.EndEdit(); };
            Controls.Add(grid);
        }

        internal DataGridView Grid { get { return grid; } }

        private GridView View { get { return mainView as GridView; } }

        public GridControlNavigator EmbeddedNavigator { get { return embeddedNavigator; } }
        public GridLevelTree LevelTree { get { return levelTree; } }
        public List<BaseView> ViewCollection { get { return viewCollection; } }
        public List<RepositoryItem> RepositoryItems { get { return repositoryItems; } }

        /// <summary>The view the grid shows.</summary>
        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null)
                {
                    value.GridControl = this;
                    value.OnDataSourceChanged();
                }
            }
        }

        /// <summary>The rows to show: a DataTable.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                if (mainView != null) mainView.OnDataSourceChanged();
            }
        }

        /// <summary>Prints the rows and columns the main view shows, on the default printer.</summary>
        public void Print()
        {
            if (View != null) View.Print();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class GridControlNavigator
    {
        public string Name { get; set; }
    }

    public class GridLevelTree
    {
        private readonly List<GridLevelNode> nodes = new List<GridLevelNode>();

        public List<GridLevelNode> Nodes { get { return nodes; } }
    }

    /// <summary>A detail level of the grid. The screens' levels have no relation in their data, so none is shown.</summary>
    public class GridLevelNode
    {
        public BaseView LevelTemplate { get; set; }
        public string RelationName { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : ISupportInitialize
    {
        private GridControl gridControl;
        private int initCount;

        public string Name { get; set; }

        public GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                if (gridControl == value) return;
                gridControl = value;
                OnDataSourceChanged();
            }
        }

        /// <summary>True while the designer code is still setting the view up.</summary>
        internal bool Initializing { get { return initCount > 0; } }

        internal virtual void OnDataSourceChanged() { }

        internal virtual void OnEndInit() { }

        public void BeginInit()
        {
            initCount++;
        }

        public void EndInit()
        {
            if (initCount > 0) initCount--;
            if (initCount == 0) OnEndInit();
        }
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Card
{
    /// <summary>A card layout; the screens only keep one as a level template, never shown.</summary>
    public class CardView : DevExpress.XtraGrid.Views.Base.BaseView
    {
        public int FocusedCardTopFieldIndex { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    // frmSingleDiseaseReport has a using directive for this namespace and uses nothing from it;
    // a namespace exists only through a type in it.
    internal static class NamespaceHolder { }
}
