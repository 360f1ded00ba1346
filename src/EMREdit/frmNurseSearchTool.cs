/*
 * A modal WinForms dialog that finds nursing-record elements whose names start with ZDY and whose
 * text contains a search string, shows them in an editable grid, and writes edited texts back to
 * EMR_NURSE_EMRFILE_ELEM. The search handler builds one of two SELECTs: one scoped to the current
 * patient and visit, the other to every in-hospital patient in the current ward. It stores the
 * result in the shared DataSet bound to the grid. The save handler walks that DataSet's rows,
 * issues one UPDATE per row, and then re-queries exactly those rows by their keys to refresh the
 * grid. Save stays disabled until a search returns rows.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using ELBEREX.EmrSysDAL;
using ELBEREX.EmrSysCom;
namespace ELBEREX.EMREdit
{
    /// <summary>
    /// Implements EMRDynamicFormInterface so the host can open it through LoadForm. It reads the
    /// current patient, visit and ward from EmrSysPubVar.
    /// </summary>
    public class frmNurseSearchTool : Form, EMRDynamicFormInterface
    {
        #region 全局变量
        /// <summary>
        /// Holds the last query result, shared by search and save. The grid is bound to its first
        /// table, so cell edits land in these rows and save reads them back from here.
        /// </summary>
        private DataSet ds;
        #endregion
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn CAPTION_DATE_TIME;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl PAT_NAME;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl PAT_BED_LABEL;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl PAT_SEX;
        private DevExpress.XtraGrid.Columns.GridColumn CREATOR_NAME;
        private DevExpress.XtraGrid.Columns.GridColumn ELEM_NAME;
        private DevExpress.XtraGrid.Columns.GridColumn ELEM_TEXT;
        /// <summary>
        /// FILE_NO and ELEM_NO have no Visible flag set, so they are hidden in the grid, yet they
        /// travel in each row and form part of the key each UPDATE and the refresh query match on.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn FILE_NO;
        private DevExpress.XtraGrid.Columns.GridColumn ELEM_NO;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn NAME;
        private DevExpress.XtraGrid.Columns.GridColumn BED_LABEL;
        private DevExpress.XtraGrid.Columns.GridColumn PATIENT_ID;
        private DevExpress.XtraGrid.Columns.GridColumn VISIT_ID;
    
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 护理定位修改替换
        /// </summary>
        public frmNurseSearchTool()
        {
            InitializeComponent();
        }
        #region 继承方法
        /// <summary>
        /// Opens the form modally and always returns true once it closes; bModel is not read.
        /// </summary>
        public bool LoadForm(bool bModel)
        {
            this.ShowDialog();
            return true;
        }
        #endregion
        #region Click
        /// <summary>
        /// Runs the search, binds the result to the grid, and enables save only when at least one
        /// row comes back.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            string strSql = string.Empty;
            // Empty search text skips the query entirely (else branch below).
            if (textEdit1.Text.Length > 0)
            {
                // Unchecked means search only the current patient's current visit; checked means
                // all in-hospital patients of the current ward.
                if (!this.checkEdit1.Checked)
                {
                    strSql = "SELECT D.NAME,A.BED_LABEL";
                    strSql += "      ,A.PATIENT_ID";
                    strSql += "      ,A.VISIT_ID";
                    strSql += "      ,A.FILE_NO";
                    strSql += "      ,A.TOPIC";
                    strSql += "      ,A.CREATOR_NAME";
                    strSql += "      ,A.CAPTION_DATE_TIME";
                    strSql += "      ,A.BED_LABEL";
                    strSql += "      ,B.ELEM_NAME";
                    strSql += "      ,B.ELEM_TEXT";
                    strSql += "      ,B.ELEM_NO";
                    strSql += "  FROM EMR_NURSE_EMRFILE_INDEX A";
                    // The RIGHT JOIN keeps every element row of B even when no index row of A
                    // matches; the A columns are then null.
                    strSql += "  RIGHT JOIN EMR_NURSE_EMRFILE_ELEM B";
                    strSql += "  ON A.PATIENT_ID = B.PATIENT_ID AND A.VISIT_ID = B.VISIT_ID AND A.FILE_NO = B.FILE_NO";
                    strSql += "  LEFT JOIN PAT_MASTER_INDEX D";
                    strSql += "  ON A.PATIENT_ID = D.PATIENT_ID ";
                    strSql += "  AND A.FILE_NO = B.FILE_NO ";

                    // Only elements whose name starts with ZDY are candidates, in both branches
                    // and in the refresh query.
                    strSql += "  WHERE B.ELEM_NAME LIKE 'ZDY%'";
                    // Straight apostrophes in the input become ’ so they cannot end the literal.
                    // For example, a'b yields LIKE '%a’b%', which matches text containing a’b but
                    // not a'b.
                    strSql += "  AND B.ELEM_TEXT LIKE '%" + textEdit1.Text.Replace('\'', '’') + "%'";
                    // Filters on B's keys rather than A's, so element rows without an index row
                    // still match the current patient.
                    strSql += "  AND B.PATIENT_ID = '" + EmrSysPubVar.getCurPatientID() + "' AND B.VISIT_ID = '" + EmrSysPubVar.getCurPatientVisitID() + "'";
                }
                else
                {
                    strSql = "SELECT D.NAME,A.BED_LABEL";
                    strSql += "      ,A.PATIENT_ID";
                    strSql += "      ,A.VISIT_ID";
                    strSql += "      ,A.FILE_NO";
                    strSql += "      ,A.TOPIC";
                    strSql += "      ,A.CREATOR_NAME";
                    strSql += "      ,A.CAPTION_DATE_TIME";
                    strSql += "      ,A.BED_LABEL";
                    strSql += "      ,B.ELEM_NAME";
                    strSql += "      ,B.ELEM_TEXT";
                    strSql += "      ,B.ELEM_NO";
                    strSql += "  FROM EMR_NURSE_EMRFILE_INDEX A";
                    strSql += "  RIGHT JOIN EMR_NURSE_EMRFILE_ELEM B";
                    strSql += "  ON A.PATIENT_ID = B.PATIENT_ID AND A.VISIT_ID = B.VISIT_ID AND A.FILE_NO = B.FILE_NO";
                    // PATS_IN_HOSPITAL is joined only to supply WARD_CODE for the ward filter
                    // below. Rows with no in-hospital match have a null WARD_CODE and are dropped
                    // by that filter.
                    strSql += "  LEFT JOIN PATS_IN_HOSPITAL C";
                    strSql += "  ON A.PATIENT_ID = C.PATIENT_ID AND A.VISIT_ID = C.VISIT_ID";
                    strSql += "  LEFT JOIN PAT_MASTER_INDEX D";
                    strSql += "  ON A.PATIENT_ID = D.PATIENT_ID ";
                    strSql += "  WHERE B.ELEM_NAME LIKE 'ZDY%'";
                    strSql += "  AND B.ELEM_TEXT LIKE '%" + textEdit1.Text.Replace('\'', '’') + "%'";
                    strSql += "  AND C.WARD_CODE = '" + EmrSysPubVar.getDeptCode() + "'";
                }
                ds = DALUse.Query(strSql);
                // Both "no table" and "table with zero rows" end the same way: save disabled, a
                // message, focus back to the text box.
                if (ds.Tables.Count > 0)
                {
                    // Binding happens before the row check, so an empty result still replaces the
                    // grid contents.
                    gridControl1.DataSource = ds.Tables[0];
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        simpleButton2.Enabled = true;
                    }
                    else
                    {
                        simpleButton2.Enabled = false;
                        MessageBox.Show("未查询出符合条件的结果");
                        textEdit1.Focus();
                    }
                }
                else
                {
                    simpleButton2.Enabled = false;
                    MessageBox.Show("未查询出符合条件的结果");
                    textEdit1.Focus();
                }
            }
            else
            {
                simpleButton2.Enabled = false;
                MessageBox.Show("请填写检索内容");
                textEdit1.Focus();
            }
        }
        /// <summary>
        /// Fills the patient header from the current patient and starts in single-patient mode with
        /// save disabled until a search succeeds.
        /// </summary>
        private void frmNurseSearchTool_Load(object sender, System.EventArgs e)
        {
            PAT_NAME.Text = EmrSysPubVar.getCurPatientName();
            PAT_BED_LABEL.Text = EmrSysPubVar.getCurPatientBedLabel();
            PAT_SEX.Text = EmrSysPubVar.getCurPatientSex();
            checkEdit1.Checked = false;
            simpleButton2.Enabled = false;
        }
        /// <summary>
        /// In ward-wide mode the header describes no single patient, so its values are blanked and
        /// the captions greyed out. Unchecking restores them from the current patient.
        /// </summary>
        private void checkEdit1_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkEdit1.Checked)
            {
                PAT_NAME.Text = "";
                PAT_BED_LABEL.Text = "";
                PAT_SEX.Text = "";
                this.labelControl2.Enabled = false;
                this.labelControl3.Enabled = false;
                this.labelControl4.Enabled = false;
            }
            else
            {
                PAT_NAME.Text = EmrSysPubVar.getCurPatientName();
                PAT_BED_LABEL.Text = EmrSysPubVar.getCurPatientBedLabel();
                PAT_SEX.Text = EmrSysPubVar.getCurPatientSex();
                this.labelControl2.Enabled = true;
                this.labelControl3.Enabled = true;
                this.labelControl4.Enabled = true;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays one SQL literal: O'Neil becomes O''Neil.
        /// Null is returned unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Writes every row currently in ds back to the database, whether or not it was edited,
        /// then reloads those same rows.
        /// </summary>
        private void simpleButton2_Click(object sender, EventArgs e)
        {
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {                     
                        string strSql = string.Empty;
                        string strConditions = string.Empty;
                        // Counts rows from 1, so the first key group is written without a leading
                        // OR.
                        int i = 1;
                        // Cleared by any failed UPDATE. The loop still continues with the
                        // remaining rows, so some rows may be saved while others are not.
                        bool bSaved = true;
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Only ELEM_TEXT is written, because it is the only grid column left
                            // editable. The row is identified by PATIENT_ID, VISIT_ID, FILE_NO and
                            // ELEM_NO.
                            strSql = "UPDATE EMR_NURSE_EMRFILE_ELEM SET ELEM_TEXT = '" + SqlText(row["ELEM_TEXT"].ToString()) + "'";
                            strSql += " WHERE PATIENT_ID = '" + SqlText(row["PATIENT_ID"].ToString()) + "' AND VISIT_ID = '" + SqlText(row["VISIT_ID"].ToString()) + "' AND FILE_NO = '" + SqlText(row["FILE_NO"].ToString()) + "' AND ELEM_NO = '" + SqlText(row["ELEM_NO"].ToString()) + "'";
                            try
                            {
                                DALUse.ExecuteSql(strSql);
                            }
                            catch (Exception er)
                            {
                                MessageBox.Show("保存失败" + er.ToString());
                                bSaved = false;
                            }
                            // Builds a disjunction of per-row key groups. With two rows the result
                            // is " (A...=row1...) OR (A...=row2...) ", wrapped in parentheses at
                            // the end.
                            if (i == 1)
                            {
                                strConditions = " (A.PATIENT_ID = '" + SqlText(row["PATIENT_ID"].ToString()) + "' AND A.VISIT_ID = '" + SqlText(row["VISIT_ID"].ToString()) + "' AND B.FILE_NO = '" + SqlText(row["FILE_NO"].ToString()) + "' AND B.ELEM_NO = '" + SqlText(row["ELEM_NO"].ToString()) + "') ";
                            }
                            else
                            {
                                strConditions = strConditions + " OR (A.PATIENT_ID = '" + SqlText(row["PATIENT_ID"].ToString()) + "' AND A.VISIT_ID = '" + SqlText(row["VISIT_ID"].ToString()) + "' AND B.FILE_NO = '" + SqlText(row["FILE_NO"].ToString()) + "' AND B.ELEM_NO = '" + SqlText(row["ELEM_NO"].ToString()) + "') ";
                            }

                            i++;
                        }
                        // The success message appears only if every UPDATE succeeded; each failure
                        // already showed its own message.
                        if (bSaved) MessageBox.Show("保存成功");
                        // Clearing the search text means a later search must be typed again.
                        textEdit1.Text = "";
                        // The refresh query reuses the ward-mode joins, but its WHERE clause uses
                        // only the collected keys with no ward filter. It therefore reloads
                        // exactly the saved rows in either mode.
                        string strSql2 = "SELECT D.NAME,A.BED_LABEL";
                        strSql2 += "      ,A.PATIENT_ID";
                        strSql2 += "      ,A.VISIT_ID";
                        strSql2 += "      ,A.FILE_NO";
                        strSql2 += "      ,A.TOPIC";
                        strSql2 += "      ,A.CREATOR_NAME";
                        strSql2 += "      ,A.CAPTION_DATE_TIME";
                        strSql2 += "      ,A.BED_LABEL";
                        strSql2 += "      ,B.ELEM_NAME";
                        strSql2 += "      ,B.ELEM_TEXT";
                        strSql2 += "      ,B.ELEM_NO";
                        strSql2 += "  FROM EMR_NURSE_EMRFILE_INDEX A";
                        strSql2 += "  RIGHT JOIN EMR_NURSE_EMRFILE_ELEM B";
                        strSql2 += "  ON A.PATIENT_ID = B.PATIENT_ID AND A.VISIT_ID = B.VISIT_ID AND A.FILE_NO = B.FILE_NO";
                        strSql2 += "  LEFT JOIN PATS_IN_HOSPITAL C";
                        strSql2 += "  ON A.PATIENT_ID = C.PATIENT_ID AND A.VISIT_ID = C.VISIT_ID";
                        strSql2 += "  LEFT JOIN PAT_MASTER_INDEX D";
                        strSql2 += "  ON A.PATIENT_ID = D.PATIENT_ID ";
                        strSql2 += "  WHERE B.ELEM_NAME LIKE 'ZDY%'";
                        strSql2 += " AND (" + strConditions + ")";
                        // Empties the current tables before the new result replaces ds. If the
                        // query throws, the grid is left showing the emptied table.
                        ds.Clear();
                        try
                        {
                            ds = DALUse.Query(strSql2);
                            if (ds.Tables.Count > 0)
                            {
                                gridControl1.DataSource = ds.Tables[0];
                            }
                        }
                        catch (Exception er)
                        {
                            MessageBox.Show("检索失败" + er.ToString());
                        }
                    }
                }
            }
        }
        #endregion


        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.BED_LABEL = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CAPTION_DATE_TIME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ELEM_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ELEM_TEXT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CREATOR_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.FILE_NO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ELEM_NO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PATIENT_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.VISIT_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.PAT_NAME = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.PAT_BED_LABEL = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.PAT_SEX = new DevExpress.XtraEditors.LabelControl();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // textEdit1
            // 
            this.textEdit1.EnterMoveNextControl = true;
            this.textEdit1.Location = new System.Drawing.Point(76, 48);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(297, 21);
            this.textEdit1.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 51);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "查找内容";
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(422, 46);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 23);
            this.simpleButton1.TabIndex = 3;
            this.simpleButton1.Text = "查找";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // simpleButton2
            // 
            this.simpleButton2.Location = new System.Drawing.Point(537, 46);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(75, 23);
            this.simpleButton2.TabIndex = 4;
            this.simpleButton2.Text = "保存";
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // gridControl1
            // 
            // 
            // gridControl1.EmbeddedNavigator
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(12, 84);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(620, 223);
            this.gridControl1.TabIndex = 5;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView2});
            // 
            // gridView1
            // 
            this.gridView1.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.gridView1.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView1.Appearance.Row.Options.UseTextOptions = true;
            this.gridView1.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.NAME,
            this.BED_LABEL,
            this.CAPTION_DATE_TIME,
            this.ELEM_NAME,
            this.ELEM_TEXT,
            this.CREATOR_NAME,
            this.FILE_NO,
            this.ELEM_NO,
            this.PATIENT_ID,
            this.VISIT_ID});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // NAME
            // 
            this.NAME.Caption = "姓名";
            this.NAME.FieldName = "NAME";
            this.NAME.Name = "NAME";
            this.NAME.OptionsColumn.AllowEdit = false;
            this.NAME.OptionsColumn.AllowFocus = false;
            this.NAME.OptionsColumn.AllowMove = false;
            this.NAME.OptionsColumn.ReadOnly = true;
            this.NAME.Visible = true;
            this.NAME.VisibleIndex = 0;
            this.NAME.Width = 57;
            // 
            // BED_LABEL
            // 
            this.BED_LABEL.Caption = "床号";
            this.BED_LABEL.FieldName = "BED_LABEL";
            this.BED_LABEL.Name = "BED_LABEL";
            this.BED_LABEL.OptionsColumn.AllowEdit = false;
            this.BED_LABEL.OptionsColumn.AllowFocus = false;
            this.BED_LABEL.OptionsColumn.AllowMove = false;
            this.BED_LABEL.OptionsColumn.ReadOnly = true;
            this.BED_LABEL.Visible = true;
            this.BED_LABEL.VisibleIndex = 1;
            this.BED_LABEL.Width = 56;
            // 
            // CAPTION_DATE_TIME
            // 
            this.CAPTION_DATE_TIME.Caption = "标题时间";
            this.CAPTION_DATE_TIME.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm";
            this.CAPTION_DATE_TIME.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.CAPTION_DATE_TIME.FieldName = "CAPTION_DATE_TIME";
            this.CAPTION_DATE_TIME.Name = "CAPTION_DATE_TIME";
            this.CAPTION_DATE_TIME.OptionsColumn.AllowEdit = false;
            this.CAPTION_DATE_TIME.OptionsColumn.AllowFocus = false;
            this.CAPTION_DATE_TIME.OptionsColumn.AllowMove = false;
            this.CAPTION_DATE_TIME.OptionsColumn.ReadOnly = true;
            this.CAPTION_DATE_TIME.Visible = true;
            this.CAPTION_DATE_TIME.VisibleIndex = 2;
            this.CAPTION_DATE_TIME.Width = 176;
            // 
            // ELEM_NAME
            // 
            this.ELEM_NAME.Caption = "元素名称";
            this.ELEM_NAME.FieldName = "ELEM_NAME";
            this.ELEM_NAME.Name = "ELEM_NAME";
            this.ELEM_NAME.OptionsColumn.AllowEdit = false;
            this.ELEM_NAME.OptionsColumn.AllowFocus = false;
            this.ELEM_NAME.OptionsColumn.AllowMove = false;
            this.ELEM_NAME.OptionsColumn.ReadOnly = true;
            this.ELEM_NAME.Visible = true;
            this.ELEM_NAME.VisibleIndex = 5;
            this.ELEM_NAME.Width = 71;
            // 
            // ELEM_TEXT
            // 
            this.ELEM_TEXT.Caption = "显示内容";
            this.ELEM_TEXT.FieldName = "ELEM_TEXT";
            this.ELEM_TEXT.Name = "ELEM_TEXT";
            this.ELEM_TEXT.Visible = true;
            this.ELEM_TEXT.VisibleIndex = 4;
            this.ELEM_TEXT.Width = 164;
            // 
            // CREATOR_NAME
            // 
            this.CREATOR_NAME.Caption = "创建者";
            this.CREATOR_NAME.FieldName = "CREATOR_NAME";
            this.CREATOR_NAME.Name = "CREATOR_NAME";
            this.CREATOR_NAME.OptionsColumn.AllowEdit = false;
            this.CREATOR_NAME.OptionsColumn.AllowFocus = false;
            this.CREATOR_NAME.OptionsColumn.AllowMove = false;
            this.CREATOR_NAME.OptionsColumn.ReadOnly = true;
            this.CREATOR_NAME.Visible = true;
            this.CREATOR_NAME.VisibleIndex = 3;
            // 
            // FILE_NO
            // 
            this.FILE_NO.Caption = "文件号";
            this.FILE_NO.FieldName = "FILE_NO";
            this.FILE_NO.Name = "FILE_NO";
            this.FILE_NO.OptionsColumn.AllowEdit = false;
            this.FILE_NO.OptionsColumn.AllowFocus = false;
            this.FILE_NO.OptionsColumn.AllowMove = false;
            this.FILE_NO.OptionsColumn.ReadOnly = true;
            // 
            // ELEM_NO
            // 
            this.ELEM_NO.Caption = "元素号";
            this.ELEM_NO.FieldName = "ELEM_NO";
            this.ELEM_NO.Name = "ELEM_NO";
            this.ELEM_NO.OptionsColumn.AllowEdit = false;
            this.ELEM_NO.OptionsColumn.AllowFocus = false;
            this.ELEM_NO.OptionsColumn.AllowMove = false;
            this.ELEM_NO.OptionsColumn.ReadOnly = true;
            // 
            // PATIENT_ID
            // 
            this.PATIENT_ID.Caption = "患者ID号";
            this.PATIENT_ID.FieldName = "PATIENT_ID";
            this.PATIENT_ID.Name = "PATIENT_ID";
            // 
            // VISIT_ID
            // 
            this.VISIT_ID.Caption = "住院次";
            this.VISIT_ID.FieldName = "VISIT_ID";
            this.VISIT_ID.Name = "VISIT_ID";
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.gridControl1;
            this.gridView2.Name = "gridView2";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(14, 15);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(60, 14);
            this.labelControl2.TabIndex = 6;
            this.labelControl2.Text = "患者姓名：";
            // 
            // PAT_NAME
            // 
            this.PAT_NAME.Location = new System.Drawing.Point(80, 15);
            this.PAT_NAME.Name = "PAT_NAME";
            this.PAT_NAME.Size = new System.Drawing.Size(12, 14);
            this.PAT_NAME.TabIndex = 7;
            this.PAT_NAME.Text = "   ";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(138, 15);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(36, 14);
            this.labelControl3.TabIndex = 8;
            this.labelControl3.Text = "床号：";
            // 
            // PAT_BED_LABEL
            // 
            this.PAT_BED_LABEL.Location = new System.Drawing.Point(180, 15);
            this.PAT_BED_LABEL.Name = "PAT_BED_LABEL";
            this.PAT_BED_LABEL.Size = new System.Drawing.Size(12, 14);
            this.PAT_BED_LABEL.TabIndex = 9;
            this.PAT_BED_LABEL.Text = "   ";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(238, 15);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(36, 14);
            this.labelControl4.TabIndex = 10;
            this.labelControl4.Text = "性别：";
            // 
            // PAT_SEX
            // 
            this.PAT_SEX.Location = new System.Drawing.Point(280, 15);
            this.PAT_SEX.Name = "PAT_SEX";
            this.PAT_SEX.Size = new System.Drawing.Size(8, 14);
            this.PAT_SEX.TabIndex = 11;
            this.PAT_SEX.Text = "  ";
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point(420, 12);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "检索所有在院病人";
            this.checkEdit1.Size = new System.Drawing.Size(123, 19);
            this.checkEdit1.TabIndex = 12;
            this.checkEdit1.CheckedChanged += new System.EventHandler(this.checkEdit1_CheckedChanged);
            // 
            // frmNurseSearchTool
            // 
            this.AcceptButton = this.simpleButton1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 317);
            this.Controls.Add(this.checkEdit1);
            this.Controls.Add(this.PAT_SEX);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.PAT_BED_LABEL);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.PAT_NAME);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.simpleButton2);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.textEdit1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNurseSearchTool";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "护理记录内容定位并替换";
            this.Load += new System.EventHandler(this.frmNurseSearchTool_Load);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        
    }
}
