/*
 * Hosts a DevExpress grid of patient and follow-up fields whose columns come from a fixed table of
 * field name, caption and edit flag, so only the follow-up columns accept input. DataLoad binds a
 * DataTable and keeps a reference to it. GetSelectRows turns the grid's selected rows back into
 * positions in that same table. InsertToExcel exports the grid to an xls file.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace ELBEREX.EMREdit
{
    /// <summary>
    /// 随访列表：frmFollowAppointment的结果表格，随访各项可编辑
    /// </summary>
    public class UCFollowAppointment : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl gcFollow;
        private DevExpress.XtraGrid.Views.Grid.GridView gvFollow;
        /// <summary>
        /// This is the table that GetSelectRows searches, so its indexes always refer to the table
        /// last passed to DataLoad.
        /// </summary>
        private DataTable dtData = new DataTable();

        //列：字段名、标题、是否可编辑
        private static readonly string[,] FollowColumns = new string[,] {
            { "PATIENT_ID", "病人ID", "0" }, { "VISIT_ID", "住院次", "0" }, { "NAME", "姓名", "0" }, { "SEX", "性别", "0" },
            { "DATE_OF_BIRTH", "出生日期", "0" }, { "DISCHARGE_DATE_TIME", "出院日期", "0" },
            { "DEPT_DISCHARGE_FROM", "出院科室", "0" }, { "WARD_DISCHARGE_FROM", "出院病区", "0" },
            { "DIAGNOSIS_DESC", "诊断", "0" }, { "TREAT_RESULT", "治疗结果", "0" }, { "DOCTOR_IN_CHARGE", "主治医师", "0" },
            { "NEXT_OF_KIN_PHONE", "联系电话", "0" }, { "SERVICE_AGENCY", "工作单位", "0" }, { "MAILING_ADDRESS", "通信地址", "0" },
            { "FOLLOW_DATE_TIME", "随访日期", "1" }, { "FOLLOWUP_TYPE", "随访方式", "1" }, { "FOLLOWUP_DOCTOR", "随访医生", "1" },
            { "BODY_STATUS", "身体状况", "1" }, { "GUIDING_OPINIONS", "指导意见", "1" }, { "NEXT_FOLLOW_DATE_TIME", "下次随访日期", "1" } };

        public UCFollowAppointment()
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

        /// <summary>
        /// In the column loop, an edit flag of "1" sets AllowEdit and clears ReadOnly, and any
        /// other value does the reverse. This leaves the first fourteen columns read-only and the
        /// last six editable. VisibleIndex follows the table order, and MultiSelect lets
        /// GetSelectRows return several rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.gcFollow = new DevExpress.XtraGrid.GridControl();
            this.gvFollow = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.gcFollow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvFollow)).BeginInit();
            this.SuspendLayout();
            // 
            // gcFollow
            // 
            this.gcFollow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcFollow.MainView = this.gvFollow;
            this.gcFollow.Name = "gcFollow";
            this.gcFollow.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvFollow});
            // 
            // gvFollow
            // 
            for (int i = 0; i < FollowColumns.GetLength(0); i++)
            {
                GridColumn column = new GridColumn();
                column.FieldName = FollowColumns[i, 0];
                column.Name = FollowColumns[i, 0];
                column.Caption = FollowColumns[i, 1];
                column.OptionsColumn.AllowEdit = FollowColumns[i, 2] == "1";
                column.OptionsColumn.ReadOnly = FollowColumns[i, 2] != "1";
                column.Visible = true;
                column.VisibleIndex = i;
                column.Width = 90;
                this.gvFollow.Columns.Add(column);
            }
            this.gvFollow.GridControl = this.gcFollow;
            this.gvFollow.Name = "gvFollow";
            this.gvFollow.OptionsSelection.MultiSelect = true;
            this.gvFollow.OptionsView.ShowGroupPanel = false;
            // 
            // UCFollowAppointment
            // 
            this.Controls.Add(this.gcFollow);
            this.Name = "UCFollowAppointment";
            this.Size = new System.Drawing.Size(996, 650);
            ((System.ComponentModel.ISupportInitialize)(this.gcFollow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvFollow)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 显示数据表
        /// </summary>
        public void DataLoad(DataTable dt)
        {
            // The same table is kept for GetSelectRows. A later call replaces it, and row numbers
            // taken before that refer to the old table.
            dtData = dt;
            gcFollow.DataSource = dt;
        }

        /// <summary>
        /// 选中行在所加载数据表中的序号
        /// </summary>
        public int[] GetSelectRows()
        {
            // This commits a pending cell edit to its DataRow before the selection is read, so
            // edited values are in the table the caller will index.
            gvFollow.UpdateCurrentRow();
            int[] handles = gvFollow.GetSelectedRows();
            int[] rows = new int[handles.Length];
            for (int i = 0; i < handles.Length; i++)
            {
                // Grid handles follow the view's sorting and filtering, not the table. IndexOf
                // maps each selected row back, so after a sort, handle 0 may give table row 7.
                rows[i] = dtData.Rows.IndexOf(gvFollow.GetDataRow(handles[i]));
            }
            return rows;
        }

        /// <summary>
        /// 表格另存为xls
        /// </summary>
        public void InsertToExcel(string strPath)
        {
            gvFollow.ExportToXls(strPath);
        }
    }
}
