/*
 * Wraps a DevExpress grid that starts with no columns. GetColumns adds columns from a definition
 * table, and DataLoad binds data whose column names should match those FieldName values.
 * InsertToExcel exports the grid as shown. Each GetColumns call appends, so calling it twice adds
 * a second set.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace ELBEREX.EMREdit
{
    /// <summary>
    /// 单病种报告表格：列由frmSingleDiseaseReport的列定义表生成
    /// </summary>
    public class UCSingleDiseaseReport : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl gcReport;
        private DevExpress.XtraGrid.Views.Grid.GridView gvReport;

        public UCSingleDiseaseReport()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gcReport = new DevExpress.XtraGrid.GridControl();
            this.gvReport = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.gcReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReport)).BeginInit();
            this.SuspendLayout();
            // 
            // gcReport
            // 
            this.gcReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcReport.MainView = this.gvReport;
            this.gcReport.Name = "gcReport";
            this.gcReport.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvReport});
            // 
            // gvReport
            // 
            this.gvReport.GridControl = this.gcReport;
            this.gvReport.Name = "gvReport";
            this.gvReport.OptionsView.ShowGroupPanel = false;
            // 
            // UCSingleDiseaseReport
            // 
            this.Controls.Add(this.gcReport);
            this.Name = "UCSingleDiseaseReport";
            this.Size = new System.Drawing.Size(996, 686);
            ((System.ComponentModel.ISupportInitialize)(this.gcReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReport)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 按列定义表(Caption、FieldName、Name、Width、AllowEdit、ReadOnly)生成表格列
        /// </summary>
        public void GetColumns(DataTable dtColumns)
        {
            foreach (DataRow dr in dtColumns.Rows)
            {
                GridColumn column = new GridColumn();
                column.Caption = dr["Caption"].ToString();
                column.FieldName = dr["FieldName"].ToString();
                column.Name = dr["Name"].ToString();
                // These conversions throw on DBNull. Convert.ToBoolean also rejects text such as
                // "1" and accepts only boolean values or "True"/"False" text.
                column.Width = Convert.ToInt32(dr["Width"]);
                column.OptionsColumn.AllowEdit = Convert.ToBoolean(dr["AllowEdit"]);
                column.OptionsColumn.ReadOnly = Convert.ToBoolean(dr["ReadOnly"]);
                column.Visible = true;
                // Using the current count keeps definition order and places new columns after
                // existing ones, so the third definition gets index 2.
                column.VisibleIndex = gvReport.Columns.Count;
                gvReport.Columns.Add(column);
            }
        }

        public void DataLoad(DataTable dt)
        {
            // Binding replaces any earlier table. Only columns created by GetColumns are shown.
            gcReport.DataSource = dt;
        }

        /// <summary>
        /// 表格另存为xls
        /// </summary>
        public void InsertToExcel(string strPath)
        {
            gvReport.ExportToXls(strPath);
        }
    }
}
