/*
 * A user control that lists the current patient's exam requests in a grid and shows the report
 * text of the focused row below it. On load it reads the visit's admission time from pat_visit,
 * formats it as yyyyMMdd and sends it, joined to the patient ID by '@', with the visit ID to the
 * web service for the exam master rows. Moving the grid focus then fetches that exam's report by
 * its EXAM_NO. A button opens a configured image address for the patient in a browser process, and
 * the editor interface members report nothing to save and no close request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ELBEREX.EmrSysCom;
using ELBEREX.EmrSysWebservices;

namespace ELBEREX.EMREdit
{
    public class UCExamApplyList : System.Windows.Forms.UserControl, ELBEREX.EmrSysCom.EmrEditUCInterface
    {
        public UCExamApplyList()
        {
            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();
        }

        /// <summary>
        /// Patient and visit used by the queries; the load handler overwrites whatever
        /// setPatientInfo or setPatient stored with the global current patient and visit.
        /// </summary>
        private string m_CurPatientID;
        private int m_CurVisitID;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraGrid.GridControl gcExam;
        private DevExpress.XtraGrid.Views.Grid.GridView gvExam;
        /// <summary>
        /// Bound but never made visible, so the exam number stays in each row for the report lookup
        /// without being shown.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn EXAM_NO;
        private DevExpress.XtraGrid.Columns.GridColumn EXAM_ITEM;
        private DevExpress.XtraGrid.Columns.GridColumn EXAM_CLASS;
        private DevExpress.XtraGrid.Columns.GridColumn EXAM_PART;
        private DevExpress.XtraGrid.Columns.GridColumn EXAM_COMP_DATE;
        private DevExpress.XtraGrid.Columns.GridColumn RQS_USER;
        private DevExpress.XtraGrid.Columns.GridColumn RQS_DEPT;
        private System.Windows.Forms.RichTextBox txtReport;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        private System.ComponentModel.IContainer components = null;
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gcExam = new DevExpress.XtraGrid.GridControl();
            this.gvExam = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.EXAM_NO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.EXAM_CLASS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.EXAM_ITEM = new DevExpress.XtraGrid.Columns.GridColumn();
            this.EXAM_PART = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RQS_USER = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RQS_DEPT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.EXAM_COMP_DATE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtReport = new System.Windows.Forms.RichTextBox();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcExam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvExam)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(3, 33);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gcExam);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.txtReport);
            this.splitContainer1.Size = new System.Drawing.Size(833, 415);
            this.splitContainer1.SplitterDistance = 160;
            this.splitContainer1.TabIndex = 0;
            // 
            // gcExam
            // 
            this.gcExam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcExam.EmbeddedNavigator.Name = "";
            this.gcExam.Location = new System.Drawing.Point(0, 0);
            this.gcExam.MainView = this.gvExam;
            this.gcExam.Name = "gcExam";
            this.gcExam.Size = new System.Drawing.Size(833, 160);
            this.gcExam.TabIndex = 0;
            this.gcExam.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvExam});
            // 
            // gvExam
            // 
            this.gvExam.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.EXAM_NO,
            this.EXAM_CLASS,
            this.EXAM_ITEM,
            this.EXAM_PART,
            this.RQS_USER,
            this.RQS_DEPT,
            this.EXAM_COMP_DATE});
            this.gvExam.GridControl = this.gcExam;
            this.gvExam.Name = "gvExam";
            this.gvExam.OptionsView.ColumnAutoWidth = false;
            this.gvExam.OptionsView.ShowGroupPanel = false;
            this.gvExam.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvExam_FocusedRowChanged);
            // 
            // EXAM_NO
            // 
            this.EXAM_NO.Caption = "检查号";
            this.EXAM_NO.FieldName = "EXAM_NO";
            this.EXAM_NO.Name = "EXAM_NO";
            this.EXAM_NO.OptionsColumn.AllowEdit = false;
            this.EXAM_NO.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.EXAM_NO.OptionsColumn.ReadOnly = true;
            this.EXAM_NO.Width = 116;
            // 
            // EXAM_CLASS
            // 
            this.EXAM_CLASS.Caption = "检查类型";
            this.EXAM_CLASS.FieldName = "EXAM_CLASS";
            this.EXAM_CLASS.Name = "EXAM_CLASS";
            this.EXAM_CLASS.OptionsColumn.AllowEdit = false;
            this.EXAM_CLASS.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.EXAM_CLASS.OptionsColumn.ReadOnly = true;
            this.EXAM_CLASS.Visible = true;
            this.EXAM_CLASS.VisibleIndex = 0;
            this.EXAM_CLASS.Width = 80;
            // 
            // EXAM_ITEM
            // 
            this.EXAM_ITEM.Caption = "检查项目";
            this.EXAM_ITEM.FieldName = "EXAM_ITEM";
            this.EXAM_ITEM.Name = "EXAM_ITEM";
            this.EXAM_ITEM.OptionsColumn.AllowEdit = false;
            this.EXAM_ITEM.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.EXAM_ITEM.OptionsColumn.ReadOnly = true;
            this.EXAM_ITEM.Visible = true;
            this.EXAM_ITEM.VisibleIndex = 1;
            this.EXAM_ITEM.Width = 160;
            // 
            // EXAM_PART
            // 
            this.EXAM_PART.Caption = "检查部位";
            this.EXAM_PART.FieldName = "EXAM_PART";
            this.EXAM_PART.Name = "EXAM_PART";
            this.EXAM_PART.OptionsColumn.AllowEdit = false;
            this.EXAM_PART.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.EXAM_PART.OptionsColumn.ReadOnly = true;
            this.EXAM_PART.Visible = true;
            this.EXAM_PART.VisibleIndex = 2;
            this.EXAM_PART.Width = 80;
            // 
            // RQS_USER
            // 
            this.RQS_USER.Caption = "申请人";
            this.RQS_USER.FieldName = "RQS_USER";
            this.RQS_USER.Name = "RQS_USER";
            this.RQS_USER.OptionsColumn.AllowEdit = false;
            this.RQS_USER.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.RQS_USER.OptionsColumn.ReadOnly = true;
            this.RQS_USER.Visible = true;
            this.RQS_USER.VisibleIndex = 3;
            this.RQS_USER.Width = 60;
            // 
            // RQS_DEPT
            // 
            this.RQS_DEPT.Caption = "申请科室";
            this.RQS_DEPT.FieldName = "RQS_DEPT";
            this.RQS_DEPT.Name = "RQS_DEPT";
            this.RQS_DEPT.OptionsColumn.AllowEdit = false;
            this.RQS_DEPT.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.RQS_DEPT.OptionsColumn.ReadOnly = true;
            this.RQS_DEPT.Visible = true;
            this.RQS_DEPT.VisibleIndex = 4;
            this.RQS_DEPT.Width = 120;
            // 
            // EXAM_COMP_DATE
            // 
            this.EXAM_COMP_DATE.Caption = "完成日期";
            this.EXAM_COMP_DATE.FieldName = "EXAM_COMP_DATE";
            this.EXAM_COMP_DATE.Name = "EXAM_COMP_DATE";
            this.EXAM_COMP_DATE.OptionsColumn.AllowEdit = false;
            this.EXAM_COMP_DATE.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.EXAM_COMP_DATE.OptionsColumn.ReadOnly = true;
            this.EXAM_COMP_DATE.Visible = true;
            this.EXAM_COMP_DATE.VisibleIndex = 5;
            this.EXAM_COMP_DATE.Width = 143;
            // 
            // txtReport
            // 
            this.txtReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtReport.Location = new System.Drawing.Point(0, 0);
            this.txtReport.Name = "txtReport";
            this.txtReport.ReadOnly = true;
            this.txtReport.Size = new System.Drawing.Size(833, 251);
            this.txtReport.TabIndex = 0;
            this.txtReport.Text = "";
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(331, 4);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 23);
            this.simpleButton1.TabIndex = 1;
            this.simpleButton1.Text = "影像查看";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // UCExamApplyList
            // 
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.splitContainer1);
            this.Name = "UCExamApplyList";
            this.Size = new System.Drawing.Size(836, 448);
            this.Load += new System.EventHandler(this.UCExamResult_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcExam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvExam)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Always false: the control holds no editable document.
        /// </summary>
        public bool cmdCheckIsUnSave()                  // 检测病历文档是否需要保存
        {
            
            return false;
        }

        public bool getCloseFlag()
        {
            return false;
        }

        public void setPatientInfo(string strPatientID, int nVisitID)   //传递病人的信息
        {
            m_CurPatientID = strPatientID;
            m_CurVisitID = nVisitID;
        }

        public void setPatient(string strPatientID, int intVisitID)
        {
            m_CurPatientID = strPatientID;
            m_CurVisitID = intVisitID;
        }

        private void UCExamResult_Load(object sender, EventArgs e)
        {
            m_CurPatientID = EmrSysPubVar.getCurPatientID();
            m_CurVisitID = EmrSysPubVar.getCurPatientVisitID();

            // Single quotes in the patient ID are doubled to keep the SQL literal intact, and a
            // null ID becomes an empty literal.
            string strSql = "select admission_date_time from pat_visit where patient_id='" + (m_CurPatientID ?? "").Replace("'", "''") + "' and visit_id=" + m_CurVisitID;
            string strDateTime = "";
            object oValue = ELBEREX.EmrSysDAL.DALUse.GetSingle(strSql);
            if( oValue != null )
            {
                // A null or empty admission time leaves strDateTime empty, so patient P1 gives the
                // key "P1@" instead of "P1@" followed by eight digits.
                if (oValue.ToString().Length > 0)
                {
                    strDateTime = System.Convert.ToDateTime(oValue.ToString()).ToString("yyyyMMdd");
                }
            }

            DataSet ds = EmrSysWebservices.EmrSysWebservicesUse.myEmrGetExamMaster(m_CurPatientID + "@" + strDateTime, m_CurVisitID);
            if (ds != null)
            {
                // Only the first table is bound; a null set or one without tables leaves the grid
                // as it was.
                if (ds.Tables.Count > 0) gcExam.DataSource = ds.Tables[0];
            }
        }

        private void gvExam_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            DataRow dr = gvExam.GetDataRow(gvExam.FocusedRowHandle);
            // Cleared first so a row without an exam number or without a report shows nothing
            // rather than the previous report.
            txtReport.Text = "";

            if (dr != null && dr["EXAM_NO"] != System.DBNull.Value)
            {
                DataSet ds = EmrSysWebservices.EmrSysWebservicesUse.myEmrGetExamReport(dr["EXAM_NO"].ToString());
                // When several report rows come back, only the first row's REPORT_TXT is shown.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    txtReport.Text = ds.Tables[0].Rows[0]["REPORT_TXT"].ToString();
                }
            }
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // The escaped patient ID is appended directly to the ImageReportUrl setting, so the
            // setting must end where the ID belongs; a missing setting leaves only the escaped ID.
            string url = System.Configuration.ConfigurationManager.AppSettings["ImageReportUrl"] + Uri.EscapeDataString(this.m_CurPatientID ?? "");

            // Any failure to start the browser, such as a missing executable, is reduced to one
            // message box.
            try
            {
                System.Diagnostics.Process proc = new System.Diagnostics.Process();

                proc.StartInfo.FileName = "IEXPLORE.EXE";
                proc.StartInfo.Arguments = url;

                proc.Start();
            }
            catch (Exception)
            {
                MessageBox.Show("打开影像错误！");
            }
        }
    }
}
