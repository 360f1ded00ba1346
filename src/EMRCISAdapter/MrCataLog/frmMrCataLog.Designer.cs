namespace ELBEREX.EMRCISAdapter.MrCataLog
{
    partial class frmMRCataLog
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.cardView1 = new DevExpress.XtraGrid.Views.Card.CardView();
            this.gcPatInfo = new DevExpress.XtraGrid.GridControl();
            this.gvPatInfo = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.PATIENT_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.VISIT_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.INP_NO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.USER_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DEPT_DAMISSION_TO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DEPT_DISCHARGE_FROM = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DISCHARGE_DATE_TIME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PAGER_MR_FIRSTRECEIVE_TIME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.labInpNo = new DevExpress.XtraEditors.LabelControl();
            this.txtInpNo = new DevExpress.XtraEditors.TextEdit();
            this.butSelect = new DevExpress.XtraEditors.SimpleButton();
            this.labDisDateTime = new DevExpress.XtraEditors.LabelControl();
            this.dateStratTime = new DevExpress.XtraEditors.DateEdit();
            this.labZ = new DevExpress.XtraEditors.LabelControl();
            this.dateEndTime = new DevExpress.XtraEditors.DateEdit();
            this.butEnter = new DevExpress.XtraEditors.SimpleButton();
            this.labCount = new DevExpress.XtraEditors.LabelControl();
            this.labDoctorStatus = new DevExpress.XtraEditors.LabelControl();
            this.comDoctorStatus = new DevExpress.XtraEditors.ComboBoxEdit();
            this.butExit = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.cardView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPatInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPatInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInpNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateStratTime.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateStratTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEndTime.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEndTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comDoctorStatus.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cardView1
            // 
            this.cardView1.FocusedCardTopFieldIndex = 0;
            this.cardView1.GridControl = this.gcPatInfo;
            this.cardView1.Name = "cardView1";
            // 
            // gcPatInfo
            // 
            this.gcPatInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gcPatInfo.EmbeddedNavigator.Name = "";
            gridLevelNode1.LevelTemplate = this.cardView1;
            gridLevelNode1.RelationName = "Level1";
            this.gcPatInfo.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcPatInfo.Location = new System.Drawing.Point(12, 53);
            this.gcPatInfo.MainView = this.gvPatInfo;
            this.gcPatInfo.Name = "gcPatInfo";
            this.gcPatInfo.Size = new System.Drawing.Size(918, 421);
            this.gcPatInfo.TabIndex = 3;
            this.gcPatInfo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvPatInfo,
            this.cardView1});
            // 
            // gvPatInfo
            // 
            this.gvPatInfo.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.PATIENT_ID,
            this.VISIT_ID,
            this.INP_NO,
            this.NAME,
            this.USER_NAME,
            this.DEPT_DAMISSION_TO,
            this.DEPT_DISCHARGE_FROM,
            this.DISCHARGE_DATE_TIME,
            this.PAGER_MR_FIRSTRECEIVE_TIME});
            this.gvPatInfo.GridControl = this.gcPatInfo;
            this.gvPatInfo.Name = "gvPatInfo";
            this.gvPatInfo.OptionsSelection.MultiSelect = true;
            this.gvPatInfo.OptionsView.ShowGroupPanel = false;
            this.gvPatInfo.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.USER_NAME, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // PATIENT_ID
            // 
            this.PATIENT_ID.Caption = "病人编号";
            this.PATIENT_ID.FieldName = "PATIENT_ID";
            this.PATIENT_ID.Name = "PATIENT_ID";
            this.PATIENT_ID.OptionsColumn.ReadOnly = true;
            // 
            // VISIT_ID
            // 
            this.VISIT_ID.Caption = "住院次";
            this.VISIT_ID.FieldName = "VISIT_ID";
            this.VISIT_ID.Name = "VISIT_ID";
            // 
            // INP_NO
            // 
            this.INP_NO.Caption = "住院号";
            this.INP_NO.FieldName = "INP_NO";
            this.INP_NO.Name = "INP_NO";
            this.INP_NO.OptionsColumn.AllowEdit = false;
            this.INP_NO.OptionsColumn.ReadOnly = true;
            this.INP_NO.Visible = true;
            this.INP_NO.VisibleIndex = 0;
            // 
            // NAME
            // 
            this.NAME.Caption = "姓名";
            this.NAME.FieldName = "NAME";
            this.NAME.Name = "NAME";
            this.NAME.OptionsColumn.AllowEdit = false;
            this.NAME.OptionsColumn.ReadOnly = true;
            this.NAME.Visible = true;
            this.NAME.VisibleIndex = 1;
            // 
            // USER_NAME
            // 
            this.USER_NAME.Caption = "住院医师";
            this.USER_NAME.FieldName = "USER_NAME";
            this.USER_NAME.Name = "USER_NAME";
            this.USER_NAME.OptionsColumn.AllowEdit = false;
            this.USER_NAME.OptionsColumn.ReadOnly = true;
            this.USER_NAME.Visible = true;
            this.USER_NAME.VisibleIndex = 2;
            // 
            // DEPT_DAMISSION_TO
            // 
            this.DEPT_DAMISSION_TO.Caption = "入院科室";
            this.DEPT_DAMISSION_TO.FieldName = "DEPT_DAMISSION_TO";
            this.DEPT_DAMISSION_TO.Name = "DEPT_DAMISSION_TO";
            this.DEPT_DAMISSION_TO.OptionsColumn.AllowEdit = false;
            this.DEPT_DAMISSION_TO.OptionsColumn.ReadOnly = true;
            this.DEPT_DAMISSION_TO.Visible = true;
            this.DEPT_DAMISSION_TO.VisibleIndex = 3;
            // 
            // DEPT_DISCHARGE_FROM
            // 
            this.DEPT_DISCHARGE_FROM.Caption = "出院科室";
            this.DEPT_DISCHARGE_FROM.FieldName = "DEPT_DISCHARGE_FROM";
            this.DEPT_DISCHARGE_FROM.Name = "DEPT_DISCHARGE_FROM";
            this.DEPT_DISCHARGE_FROM.OptionsColumn.AllowEdit = false;
            this.DEPT_DISCHARGE_FROM.OptionsColumn.ReadOnly = true;
            this.DEPT_DISCHARGE_FROM.Visible = true;
            this.DEPT_DISCHARGE_FROM.VisibleIndex = 4;
            // 
            // DISCHARGE_DATE_TIME
            // 
            this.DISCHARGE_DATE_TIME.Caption = "出院时间";
            this.DISCHARGE_DATE_TIME.FieldName = "DISCHARGE_DATE_TIME";
            this.DISCHARGE_DATE_TIME.Name = "DISCHARGE_DATE_TIME";
            // 
            // PAGER_MR_FIRSTRECEIVE_TIME
            // 
            this.PAGER_MR_FIRSTRECEIVE_TIME.Caption = "第一次签收时间";
            this.PAGER_MR_FIRSTRECEIVE_TIME.FieldName = "PAGER_MR_FIRSTRECEIVE_TIME";
            this.PAGER_MR_FIRSTRECEIVE_TIME.Name = "PAGER_MR_FIRSTRECEIVE_TIME";
            // 
            // labInpNo
            // 
            this.labInpNo.Location = new System.Drawing.Point(25, 21);
            this.labInpNo.Name = "labInpNo";
            this.labInpNo.Size = new System.Drawing.Size(48, 14);
            this.labInpNo.TabIndex = 0;
            this.labInpNo.Text = "住院号：";
            // 
            // txtInpNo
            // 
            this.txtInpNo.Location = new System.Drawing.Point(79, 18);
            this.txtInpNo.Name = "txtInpNo";
            this.txtInpNo.Size = new System.Drawing.Size(100, 21);
            this.txtInpNo.TabIndex = 1;
            // 
            // butSelect
            // 
            this.butSelect.Location = new System.Drawing.Point(701, 17);
            this.butSelect.Name = "butSelect";
            this.butSelect.Size = new System.Drawing.Size(75, 23);
            this.butSelect.TabIndex = 2;
            this.butSelect.Text = "查询（&Q）";
            this.butSelect.Click += new System.EventHandler(this.butSelect_Click);
            // 
            // labDisDateTime
            // 
            this.labDisDateTime.Location = new System.Drawing.Point(202, 21);
            this.labDisDateTime.Name = "labDisDateTime";
            this.labDisDateTime.Size = new System.Drawing.Size(72, 14);
            this.labDisDateTime.TabIndex = 4;
            this.labDisDateTime.Text = "出院时间段：";
            // 
            // dateStratTime
            // 
            this.dateStratTime.EditValue = null;
            this.dateStratTime.Location = new System.Drawing.Point(280, 18);
            this.dateStratTime.Name = "dateStratTime";
            this.dateStratTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateStratTime.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateStratTime.Size = new System.Drawing.Size(100, 21);
            this.dateStratTime.TabIndex = 5;
            // 
            // labZ
            // 
            this.labZ.Location = new System.Drawing.Point(386, 21);
            this.labZ.Name = "labZ";
            this.labZ.Size = new System.Drawing.Size(12, 14);
            this.labZ.TabIndex = 6;
            this.labZ.Text = "至";
            // 
            // dateEndTime
            // 
            this.dateEndTime.EditValue = null;
            this.dateEndTime.Location = new System.Drawing.Point(404, 18);
            this.dateEndTime.Name = "dateEndTime";
            this.dateEndTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEndTime.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEndTime.Size = new System.Drawing.Size(100, 21);
            this.dateEndTime.TabIndex = 7;
            // 
            // butEnter
            // 
            this.butEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butEnter.Location = new System.Drawing.Point(727, 487);
            this.butEnter.Name = "butEnter";
            this.butEnter.Size = new System.Drawing.Size(75, 23);
            this.butEnter.TabIndex = 8;
            this.butEnter.Text = "转移（&Z）";
            this.butEnter.Click += new System.EventHandler(this.butEnter_Click);
            // 
            // labCount
            // 
            this.labCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labCount.Location = new System.Drawing.Point(869, 21);
            this.labCount.Name = "labCount";
            this.labCount.Size = new System.Drawing.Size(32, 14);
            this.labCount.TabIndex = 9;
            this.labCount.Text = "共  份";
            // 
            // labDoctorStatus
            // 
            this.labDoctorStatus.Location = new System.Drawing.Point(519, 21);
            this.labDoctorStatus.Name = "labDoctorStatus";
            this.labDoctorStatus.Size = new System.Drawing.Size(84, 14);
            this.labDoctorStatus.TabIndex = 10;
            this.labDoctorStatus.Text = "医生书写状态：";
            // 
            // comDoctorStatus
            // 
            this.comDoctorStatus.EditValue = "提交";
            this.comDoctorStatus.Location = new System.Drawing.Point(609, 18);
            this.comDoctorStatus.Name = "comDoctorStatus";
            this.comDoctorStatus.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comDoctorStatus.Properties.Items.AddRange(new object[] {
            "书写",
            "完成",
            "质控",
            "提交",
            ""});
            this.comDoctorStatus.Size = new System.Drawing.Size(57, 21);
            this.comDoctorStatus.TabIndex = 11;
            // 
            // butExit
            // 
            this.butExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butExit.Location = new System.Drawing.Point(826, 487);
            this.butExit.Name = "butExit";
            this.butExit.Size = new System.Drawing.Size(75, 23);
            this.butExit.TabIndex = 12;
            this.butExit.Text = "取消（&X）";
            this.butExit.Click += new System.EventHandler(this.butExit_Click);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.simpleButton1.Location = new System.Drawing.Point(25, 487);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 23);
            this.simpleButton1.TabIndex = 13;
            this.simpleButton1.Text = "同步数据";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // frmMRCataLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(942, 522);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.butExit);
            this.Controls.Add(this.comDoctorStatus);
            this.Controls.Add(this.labDoctorStatus);
            this.Controls.Add(this.labCount);
            this.Controls.Add(this.butEnter);
            this.Controls.Add(this.dateEndTime);
            this.Controls.Add(this.labZ);
            this.Controls.Add(this.dateStratTime);
            this.Controls.Add(this.labDisDateTime);
            this.Controls.Add(this.gcPatInfo);
            this.Controls.Add(this.butSelect);
            this.Controls.Add(this.txtInpNo);
            this.Controls.Add(this.labInpNo);
            this.Name = "frmMRCataLog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "病案系统";
            this.Load += new System.EventHandler(this.frmMRCataLog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cardView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPatInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPatInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInpNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateStratTime.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateStratTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEndTime.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEndTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comDoctorStatus.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labInpNo;
        private DevExpress.XtraEditors.TextEdit txtInpNo;
        private DevExpress.XtraEditors.SimpleButton butSelect;
        private DevExpress.XtraGrid.GridControl gcPatInfo;
        private DevExpress.XtraGrid.Views.Card.CardView cardView1;
        private DevExpress.XtraGrid.Views.Grid.GridView gvPatInfo;
        private DevExpress.XtraEditors.LabelControl labDisDateTime;
        private DevExpress.XtraEditors.DateEdit dateStratTime;
        private DevExpress.XtraEditors.LabelControl labZ;
        private DevExpress.XtraEditors.DateEdit dateEndTime;
        private DevExpress.XtraGrid.Columns.GridColumn INP_NO;
        private DevExpress.XtraGrid.Columns.GridColumn NAME;
        private DevExpress.XtraGrid.Columns.GridColumn USER_NAME;
        private DevExpress.XtraGrid.Columns.GridColumn DEPT_DAMISSION_TO;
        private DevExpress.XtraGrid.Columns.GridColumn DEPT_DISCHARGE_FROM;
        private DevExpress.XtraEditors.SimpleButton butEnter;
        private DevExpress.XtraGrid.Columns.GridColumn PATIENT_ID;
        private DevExpress.XtraGrid.Columns.GridColumn VISIT_ID;
        private DevExpress.XtraGrid.Columns.GridColumn DISCHARGE_DATE_TIME;
        private DevExpress.XtraGrid.Columns.GridColumn PAGER_MR_FIRSTRECEIVE_TIME;
        private DevExpress.XtraEditors.LabelControl labCount;
        private DevExpress.XtraEditors.LabelControl labDoctorStatus;
        private DevExpress.XtraEditors.ComboBoxEdit comDoctorStatus;
        private DevExpress.XtraEditors.SimpleButton butExit;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
    }
}
