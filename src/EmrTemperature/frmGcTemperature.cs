/*
 * Provides a ward-wide grid for entering one time slot of vital signs for every inpatient on the
 * current department's ward, on a chosen day. The entry columns come from vital_signs_dict. The
 * patient list comes from the bed and visit tables and is narrowed by getTreatTable to patients
 * who need a reading at the chosen slot. fillTempData then pre-fills the grid from
 * vital_signs_rec. The date, slot, nurse group and pediatric check box all rerun the same
 * sequence: getBedListByWard, then getTreatTable, then fillTempData, then rebinding the grid.
 * Saving validates every filled cell, then sends deletes of the slot's existing records followed
 * by inserts of the new values as one transaction. The methods share state through fields: the
 * dictionary table, the patient table, the mode flag iModel and the scratch SQL string.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using ELBEREX.EmrSysCom;
using ELBEREX.EmrSysDAL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ELBEREX.EmrTemperature
{
    /// <summary>
    /// Form opened through LoadForm. Its grid columns are rebuilt at run time from the dictionary,
    /// so only the three fixed patient columns exist at design time.
    /// </summary>
    public class frmGcTemperature : Form, EMRDynamicFormInterface
    {


        /// <summary>
        /// Container for designer-created components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer components only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: a top panel holds the date picker, nurse group combo, six-slot radio
        /// group, pediatric check box, save button and print button, with the grid filling the
        /// rest. The symbol tool strip is built but hidden, and the grid starts with only bed, name
        /// and admission columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbtnSymbol1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnSymbol2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnSymbol3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnSymbol4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnSymbol5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnSymbol6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnSymbol7 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnSymbol8 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnSymbol9 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnSymbol10 = new System.Windows.Forms.ToolStripButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.spbtnPrint = new DevExpress.XtraEditors.SimpleButton();
            this.cmbGroupNo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.sbtnSave = new DevExpress.XtraEditors.SimpleButton();
            this.rgTime = new DevExpress.XtraEditors.RadioGroup();
            this.dteTemp = new DevExpress.XtraEditors.DateEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.gcTemp = new DevExpress.XtraGrid.GridControl();
            this.gvTemp = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.BED_LABEL = new DevExpress.XtraGrid.Columns.GridColumn();
            this.NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ADMISSION_DATE_TIME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.checkBox1 = new DevExpress.XtraEditors.CheckEdit();
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGroupNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteTemp.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteTemp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnSymbol1,
            this.toolStripSeparator1,
            this.tsbtnSymbol2,
            this.toolStripSeparator2,
            this.tsbtnSymbol3,
            this.toolStripSeparator3,
            this.tsbtnSymbol4,
            this.toolStripSeparator4,
            this.tsbtnSymbol5,
            this.toolStripSeparator5,
            this.tsbtnSymbol6,
            this.toolStripSeparator6,
            this.tsbtnSymbol7,
            this.toolStripSeparator7,
            this.tsbtnSymbol8,
            this.toolStripSeparator8,
            this.tsbtnSymbol9,
            this.toolStripSeparator9,
            this.tsbtnSymbol10});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(860, 25);
            this.toolStrip1.TabIndex = 85;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Visible = false;
            // 
            // tsbtnSymbol1
            // 
            this.tsbtnSymbol1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnSymbol1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSymbol1.Name = "tsbtnSymbol1";
            this.tsbtnSymbol1.Size = new System.Drawing.Size(33, 22);
            this.tsbtnSymbol1.Text = "米/E";
            this.tsbtnSymbol1.Click += new System.EventHandler(this.tsbtnSymbol1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbtnSymbol2
            // 
            this.tsbtnSymbol2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnSymbol2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSymbol2.Name = "tsbtnSymbol2";
            this.tsbtnSymbol2.Size = new System.Drawing.Size(23, 22);
            this.tsbtnSymbol2.Text = "/E";
            this.tsbtnSymbol2.Click += new System.EventHandler(this.tsbtnSymbol2_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbtnSymbol3
            // 
            this.tsbtnSymbol3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnSymbol3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSymbol3.Name = "tsbtnSymbol3";
            this.tsbtnSymbol3.Size = new System.Drawing.Size(23, 22);
            this.tsbtnSymbol3.Text = "米";
            this.tsbtnSymbol3.Click += new System.EventHandler(this.tsbtnSymbol3_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbtnSymbol4
            // 
            this.tsbtnSymbol4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnSymbol4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSymbol4.Name = "tsbtnSymbol4";
            this.tsbtnSymbol4.Size = new System.Drawing.Size(23, 22);
            this.tsbtnSymbol4.Text = "┃";
            this.tsbtnSymbol4.Click += new System.EventHandler(this.tsbtnSymbol4_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbtnSymbol5
            // 
            this.tsbtnSymbol5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnSymbol5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSymbol5.Name = "tsbtnSymbol5";
            this.tsbtnSymbol5.Size = new System.Drawing.Size(23, 22);
            this.tsbtnSymbol5.Text = "/C";
            this.tsbtnSymbol5.Click += new System.EventHandler(this.tsbtnSymbol5_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbtnSymbol6
            // 
            this.tsbtnSymbol6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnSymbol6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSymbol6.Name = "tsbtnSymbol6";
            this.tsbtnSymbol6.Size = new System.Drawing.Size(23, 22);
            this.tsbtnSymbol6.Text = "Ⅰ";
            this.tsbtnSymbol6.Click += new System.EventHandler(this.tsbtnSymbol6_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbtnSymbol7
            // 
            this.tsbtnSymbol7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnSymbol7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSymbol7.Name = "tsbtnSymbol7";
            this.tsbtnSymbol7.Size = new System.Drawing.Size(23, 22);
            this.tsbtnSymbol7.Text = "Ⅱ";
            this.tsbtnSymbol7.Click += new System.EventHandler(this.tsbtnSymbol7_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbtnSymbol8
            // 
            this.tsbtnSymbol8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnSymbol8.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSymbol8.Name = "tsbtnSymbol8";
            this.tsbtnSymbol8.Size = new System.Drawing.Size(23, 22);
            this.tsbtnSymbol8.Text = "Ⅲ";
            this.tsbtnSymbol8.Click += new System.EventHandler(this.tsbtnSymbol8_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbtnSymbol9
            // 
            this.tsbtnSymbol9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnSymbol9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSymbol9.Name = "tsbtnSymbol9";
            this.tsbtnSymbol9.Size = new System.Drawing.Size(23, 22);
            this.tsbtnSymbol9.Text = "/";
            this.tsbtnSymbol9.Click += new System.EventHandler(this.tsbtnSymbol9_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator9.Visible = false;
            // 
            // tsbtnSymbol10
            // 
            this.tsbtnSymbol10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnSymbol10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSymbol10.Name = "tsbtnSymbol10";
            this.tsbtnSymbol10.Size = new System.Drawing.Size(33, 22);
            this.tsbtnSymbol10.Text = "米/E";
            this.tsbtnSymbol10.Visible = false;
            this.tsbtnSymbol10.Click += new System.EventHandler(this.tsbtnSymbol10_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.spbtnPrint);
            this.panelControl1.Controls.Add(this.cmbGroupNo);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.sbtnSave);
            this.panelControl1.Controls.Add(this.rgTime);
            this.panelControl1.Controls.Add(this.dteTemp);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Controls.Add(this.checkBox1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(860, 44);
            this.panelControl1.TabIndex = 86;
            // 
            // spbtnPrint
            // 
            this.spbtnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.spbtnPrint.Location = new System.Drawing.Point(759, 12);
            this.spbtnPrint.Name = "spbtnPrint";
            this.spbtnPrint.Size = new System.Drawing.Size(67, 27);
            this.spbtnPrint.TabIndex = 89;
            this.spbtnPrint.Text = "打印(&P)";
            this.spbtnPrint.Click += new System.EventHandler(this.spbtnPrint_Click);
            // 
            // cmbGroupNo
            // 
            this.cmbGroupNo.Location = new System.Drawing.Point(226, 12);
            this.cmbGroupNo.Name = "cmbGroupNo";
            this.cmbGroupNo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbGroupNo.Properties.Items.AddRange(new object[] {
            "全部",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            ""});
            this.cmbGroupNo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbGroupNo.Size = new System.Drawing.Size(52, 21);
            this.cmbGroupNo.TabIndex = 88;
            this.cmbGroupNo.SelectedIndexChanged += new System.EventHandler(this.cmbGroupNo_SelectedIndexChanged);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(184, 15);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(36, 14);
            this.labelControl2.TabIndex = 5;
            this.labelControl2.Text = "组号：";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(605, 12);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(72, 16);
            this.checkBox1.TabIndex = 4;
            this.checkBox1.Text = "儿科标识";
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // sbtnSave
            // 
            this.sbtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sbtnSave.Location = new System.Drawing.Point(657, 12);
            this.sbtnSave.Name = "sbtnSave";
            this.sbtnSave.Size = new System.Drawing.Size(67, 27);
            this.sbtnSave.TabIndex = 4;
            this.sbtnSave.Text = "保存(&S)";
            this.sbtnSave.Click += new System.EventHandler(this.sbtnSave_Click);
            // 
            // rgTime
            // 
            this.rgTime.Location = new System.Drawing.Point(301, 11);
            this.rgTime.Name = "rgTime";
            this.rgTime.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgTime.Properties.Appearance.Options.UseBackColor = true;
            this.rgTime.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgTime.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "4"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "8"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "12"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "4"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "8"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "12")});
            this.rgTime.Size = new System.Drawing.Size(268, 22);
            this.rgTime.TabIndex = 3;
            this.rgTime.SelectedIndexChanged += new System.EventHandler(this.rgTime_SelectedIndexChanged);
            // 
            // dteTemp
            // 
            this.dteTemp.EditValue = null;
            this.dteTemp.Location = new System.Drawing.Point(63, 12);
            this.dteTemp.Name = "dteTemp";
            this.dteTemp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dteTemp.Properties.DisplayFormat.FormatString = "yyyy-MM-dd";
            this.dteTemp.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dteTemp.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dteTemp.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dteTemp.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dteTemp.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dteTemp.Size = new System.Drawing.Size(106, 21);
            this.dteTemp.TabIndex = 1;
            this.dteTemp.EditValueChanged += new System.EventHandler(this.dateEdit1_EditValueChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(21, 15);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(36, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "日期：";
            // 
            // gcTemp
            // 
            this.gcTemp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcTemp.EmbeddedNavigator.Name = "";
            this.gcTemp.Location = new System.Drawing.Point(0, 44);
            this.gcTemp.MainView = this.gvTemp;
            this.gcTemp.Name = "gcTemp";
            this.gcTemp.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEdit1,
            this.repositoryItemComboBox1,
            this.repositoryItemSpinEdit1,
            this.repositoryItemTextEdit1});
            this.gcTemp.Size = new System.Drawing.Size(860, 486);
            this.gcTemp.TabIndex = 87;
            this.gcTemp.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTemp});
            // 
            // gvTemp
            // 
            this.gvTemp.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.BED_LABEL,
            this.NAME,
            this.ADMISSION_DATE_TIME});
            this.gvTemp.GridControl = this.gcTemp;
            this.gvTemp.Name = "gvTemp";
            this.gvTemp.OptionsView.ColumnAutoWidth = false;
            this.gvTemp.OptionsView.ShowGroupPanel = false;
            this.gvTemp.ShownEditor += new System.EventHandler(this.gvTemp_ShownEditor);
            this.gvTemp.HiddenEditor += new System.EventHandler(this.gvTemp_HiddenEditor);
            // 
            // BED_LABEL
            // 
            this.BED_LABEL.Caption = "床号";
            this.BED_LABEL.FieldName = "BED_LABEL";
            this.BED_LABEL.Name = "BED_LABEL";
            this.BED_LABEL.OptionsColumn.AllowEdit = false;
            this.BED_LABEL.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.BED_LABEL.OptionsColumn.ReadOnly = true;
            this.BED_LABEL.Visible = true;
            this.BED_LABEL.VisibleIndex = 0;
            // 
            // NAME
            // 
            this.NAME.Caption = "姓名";
            this.NAME.FieldName = "NAME";
            this.NAME.Name = "NAME";
            this.NAME.OptionsColumn.AllowEdit = false;
            this.NAME.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.NAME.OptionsColumn.ReadOnly = true;
            this.NAME.Visible = true;
            this.NAME.VisibleIndex = 1;
            // 
            // ADMISSION_DATE_TIME
            // 
            this.ADMISSION_DATE_TIME.Caption = "入院日期";
            this.ADMISSION_DATE_TIME.FieldName = "ADMISSION_DATE_TIME";
            this.ADMISSION_DATE_TIME.Name = "ADMISSION_DATE_TIME";
            this.ADMISSION_DATE_TIME.OptionsColumn.AllowEdit = false;
            this.ADMISSION_DATE_TIME.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.ADMISSION_DATE_TIME.OptionsColumn.ReadOnly = true;
            this.ADMISSION_DATE_TIME.Width = 96;
            // 
            // repositoryItemLookUpEdit1
            // 
            this.repositoryItemLookUpEdit1.AutoHeight = false;
            this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            // 
            // repositoryItemComboBox1
            // 
            this.repositoryItemComboBox1.AutoHeight = false;
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // repositoryItemSpinEdit1
            // 
            this.repositoryItemSpinEdit1.AutoHeight = false;
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.DisplayFormat.FormatString = "##.##";
            this.repositoryItemTextEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.repositoryItemTextEdit1.EditFormat.FormatString = "##.##";
            this.repositoryItemTextEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // frmGcTemperature
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 530);
            this.Controls.Add(this.gcTemp);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "frmGcTemperature";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "体温单整体录入";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmGcTemperature_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGroupNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteTemp.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteTemp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Hidden tool strip of symbol buttons; only tsbtnSymbol1 has a handler body, and it
        /// appends its caption to the cell being edited.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbtnSymbol1;
        private System.Windows.Forms.ToolStripButton tsbtnSymbol2;
        private System.Windows.Forms.ToolStripButton tsbtnSymbol3;
        private System.Windows.Forms.ToolStripButton tsbtnSymbol4;
        private System.Windows.Forms.ToolStripButton tsbtnSymbol5;
        private System.Windows.Forms.ToolStripButton tsbtnSymbol6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsbtnSymbol10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton tsbtnSymbol9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton tsbtnSymbol8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton tsbtnSymbol7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        /// <summary>
        /// The three designer columns (bed label, name, admission time) are read-only and always
        /// kept by GetVitalDict, which removes every column after the third.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn BED_LABEL;
        private PanelControl panelControl1;
        private SimpleButton sbtnSave;
        private RadioGroup rgTime;
        private DateEdit dteTemp;
        private LabelControl labelControl1;
        private DevExpress.XtraGrid.GridControl gcTemp;
        private DevExpress.XtraGrid.Views.Grid.GridView gvTemp;
        private DevExpress.XtraGrid.Columns.GridColumn NAME;
        private DevExpress.XtraGrid.Columns.GridColumn ADMISSION_DATE_TIME;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        /// <summary>
        /// Rows from vital_signs_dict for the current mode. TIME_CELL 6 rows become slot columns,
        /// TIME_CELL 1 rows become columns only at the 14:00 slot, and DATA_TYPE, MAX_VALUE and
        /// MIN_VALUE drive validation on save.
        /// </summary>
        private DataTable dtVitalSignDict = new DataTable();
        /// <summary>
        /// Patient rows bound to the grid. It is replaced by getBedListByWard, filtered by
        /// getTreatTable and filled by fillTempData, in that order; sbtnSave reads the edited
        /// values back from it.
        /// </summary>
        private DataTable dtPat = new DataTable();

        /// <summary>
        /// Nurse group filter: "全部" means no filter, 1 to 9 filter by group, and the empty item
        /// selects patients with no group.
        /// </summary>
        private ComboBoxEdit cmbGroupNo;

        
        private LabelControl labelControl2;
        private SimpleButton spbtnPrint;
        private CheckEdit checkBox1;

        /// <summary>
        /// Scratch SQL text shared by every method, so each query is fully rebuilt before use and
        /// never carried across calls.
        /// </summary>
        private string strSQL;

        /// <summary>
        /// Grid row handle and column handle of the open cell editor, both -1 while no editor is
        /// shown; set by gvTemp_ShownEditor and cleared by gvTemp_HiddenEditor.
        /// </summary>
        private int nEditRow = -1;
        private int nEditColumn = -1;
        private int nTimeCell = 2;

        /// <summary>
        /// Mode switch: 0 is the default, 1 is set while the pediatric check box is ticked. It
        /// changes which dictionary rows load and which temperature item getTreatTable checks.
        /// </summary>
        private int iModel = 0;

        /// <summary>
        /// InitializeComponent must run first because GetVitalDict edits gvTemp's columns. The
        /// dictionary is loaded here so that the column aliases exist before the first patient
        /// query in the Load handler.
        /// </summary>
        public frmGcTemperature()
        {
            InitializeComponent();
            GetVitalDict();
        }


        #region XX
        /// <summary>
        /// Rebuilds the dictionary table and the slot columns for the current iModel. Callers must
        /// follow it with getBedListByWard, since the patient query's empty columns are named from
        /// this table.
        /// </summary>
        public void GetVitalDict()
        {

            // Counts down and removes the last column each pass until three remain. For example,
            // with 7 columns it removes positions 6, 5, 4 and 3, keeping bed, name and admission
            // time.
            for (int i = gvTemp.Columns.Count; i > 3; i--)
            {
                gvTemp.Columns.Remove(gvTemp.Columns[i - 1]);
            }
            // The two cases differ only in the dictionary filter; mode 1 leaves out the 体温 item.
            switch (iModel)
            {
                case 0:
                    // col_flag=1 limits the dictionary to items shown as columns, and
                    // display_order fixes both the row order and the column order derived from it.
                    strSQL = "select VITAL_SIGNS,VITAL_SIGNS_NO,TIME_CELL,DATA_TYPE,UNITS,MAX_VALUE,MIN_VALUE from vital_signs_dict where col_flag=1 order by display_order ";
                    dtVitalSignDict = DALUse.Query(strSQL).Tables[0];

                    foreach (DataRow dr in dtVitalSignDict.Rows)
                    {
                        // Only TIME_CELL 6 items get a column here; TIME_CELL 1 items are added by
                        // rgTime_SelectedIndexChanged when the 14:00 slot is chosen.
                        if (Convert.ToInt32(dr["TIME_CELL"].ToString()).Equals(6))
                        {
                            GridColumn gc = new GridColumn();
                            gc.Caption = dr["vital_signs"].ToString();
                            gc.FieldName = dr["vital_signs"].ToString();
                            gc.Name = dr["vital_signs"].ToString();
                            gc.Visible = true;

                            // The position comes from the row's place among all dictionary rows,
                            // not just the TIME_CELL 6 ones, so skipped rows leave gaps. For
                            // example, dictionary rows 0, 2 and 3 get 2, 4 and 5; the grid keeps
                            // their relative order after the bed and name columns at 0 and 1.
                            gc.VisibleIndex = dtVitalSignDict.Rows.IndexOf(dr) + 2;

                            gvTemp.Columns.Add(gc);
                        }
                    }
                    break;
                case 1:
                    // Pediatric mode: same columns and filter as mode 0 but without the 体温 item.
                    strSQL = "select VITAL_SIGNS,VITAL_SIGNS_NO,TIME_CELL,DATA_TYPE,UNITS,MAX_VALUE,MIN_VALUE from vital_signs_dict where VITAL_SIGNS not in ('体温') and col_flag=1 order by display_order ";
                    dtVitalSignDict = DALUse.Query(strSQL).Tables[0];

                    foreach (DataRow dr in dtVitalSignDict.Rows)
                    {
                        if (Convert.ToInt32(dr["TIME_CELL"].ToString()).Equals(6))
                        {
                            GridColumn gc = new GridColumn();
                            gc.Caption = dr["vital_signs"].ToString();
                            gc.FieldName = dr["vital_signs"].ToString();
                            gc.Name = dr["vital_signs"].ToString();
                            gc.Visible = true;

                            gc.VisibleIndex = dtVitalSignDict.Rows.IndexOf(dr) + 2;

                            gvTemp.Columns.Add(gc);
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// Maps the radio index to the slot hour used in time_point values. Indexes 0 to 5 give 2,
        /// 6, 10, 14, 18 and 22, and any other index, such as -1 when nothing is selected, falls
        /// back to "2". The hour is not zero-padded, so the time text reads like "2:00:00".
        /// </summary>
        private string getHour(int nTimeIndex)
        {
            if (nTimeIndex.Equals(0))
            {
                return "2";
            }
            else if (nTimeIndex.Equals(1))
            {
                return "6";
            }
            else if (nTimeIndex.Equals(2))
            {
                return "10";
            }
            else if (nTimeIndex.Equals(3))
            {
                return "14";
            }
            else if (nTimeIndex.Equals(4))
            {
                return "18";
            }
            else if (nTimeIndex.Equals(5))
            {
                return "22";
            }
            else
            {
                return "2";
            }
        }
        /// <summary>
        /// Loads all occupied beds of the ward into dtPat. It adds one empty text column per
        /// dictionary item, so the grid has a cell for every vital sign even before any value is
        /// read.
        /// </summary>
        public void getBedListByWard(string strWardcode)
        {
            switch (iModel)
            {
                case 0:
                    strSQL = "SELECT a.BED_NO,a.WARD_CODE,b.PATIENT_ID,b.VISIT_ID,c.NAME,";
                    strSQL += "b.ADMISSION_DATE_TIME, b.OPERATING_DATE,a.DEPT_CODE,b.ADM_WARD_DATE_TIME, a.BED_LABEL,d.NURSE_GROUP_NO ";

                    // Each dictionary name becomes a column alias, which is why fillTempData and
                    // sbtnSave can index dtPat rows by the vital sign name.
                    foreach (DataRow dr in dtVitalSignDict.Rows)
                    {
                        strSQL = strSQL + ",'' as " + dr["vital_signs"].ToString();
                    }

                    // The left joins keep beds with no matching visit, but the later patient_id is
                    // not null test drops them, so only occupied beds remain.
                    strSQL = strSQL + " FROM BED_REC a left join PATS_IN_HOSPITAL b on (a.WARD_CODE = b.WARD_CODE ) and (a.BED_NO = b.BED_NO ) left join PAT_MASTER_INDEX c on (b.PATIENT_ID = c.PATIENT_ID) left join PAT_VISIT d  on (b.PATIENT_ID = d.PATIENT_ID and b.VISIT_ID = d.VISIT_ID) ";

                    // Keeps visits whose mr_nurse_part_status is below 3 or not yet set.
                    strSQL = strSQL + " WHERE ((d.mr_nurse_part_status<3) or (d.mr_nurse_part_status is null)) AND ";
                    // The ward code is quoted with single quotes doubled, and a null code becomes
                    // an empty string.
                    strSQL = strSQL + " (a.WARD_CODE ='" + (strWardcode ?? "").Replace("'", "''") + "')  and  (b.patient_id is not null)";
                    // The group filter is read from the combo's text: "全部" adds no condition,
                    // another non-empty value must match NURSE_GROUP_NO, and the empty item
                    // matches rows whose group is null.
                    if (cmbGroupNo.Text.Length > 0)
                    {
                        if (!cmbGroupNo.Text.Equals("全部"))
                            strSQL = strSQL + " and d.NURSE_GROUP_NO='" + cmbGroupNo.Text.Replace("'", "''") + "'";
                    }
                    else
                    {
                        strSQL = strSQL + " and ( d.NURSE_GROUP_NO is null)";
                    }
                    strSQL = strSQL + " ORDER BY a.BED_LABEL";
                    dtPat = DALUse.Query(strSQL).Tables[0];
                    break;
                case 1:
                    strSQL = "SELECT a.BED_NO,a.WARD_CODE,b.PATIENT_ID,b.VISIT_ID,c.NAME,";
                    strSQL += "b.ADMISSION_DATE_TIME, b.OPERATING_DATE,a.DEPT_CODE,b.ADM_WARD_DATE_TIME, a.BED_LABEL,d.NURSE_GROUP_NO ";

                    foreach (DataRow dr in dtVitalSignDict.Rows)
                    {
                        // Mode 1 replaces '*' with 'A' in each alias; the grid column built in
                        // GetVitalDict keeps the name as it is in the dictionary.
                        strSQL = strSQL + ",'' as " + dr["vital_signs"].ToString().Replace('*','A');
                    }

                    strSQL = strSQL + " FROM BED_REC a left join PATS_IN_HOSPITAL b on (a.WARD_CODE = b.WARD_CODE ) and (a.BED_NO = b.BED_NO ) left join PAT_MASTER_INDEX c on (b.PATIENT_ID = c.PATIENT_ID) left join PAT_VISIT d  on (b.PATIENT_ID = d.PATIENT_ID and b.VISIT_ID = d.VISIT_ID) ";

                    strSQL = strSQL + " WHERE ((d.mr_nurse_part_status<3) or (d.mr_nurse_part_status is null)) AND ";
                    strSQL = strSQL + " (a.WARD_CODE ='" + (strWardcode ?? "").Replace("'", "''") + "')  and  (b.patient_id is not null)";
                    if (cmbGroupNo.Text.Length > 0)
                    {
                        if (!cmbGroupNo.Text.Equals("全部"))
                            strSQL = strSQL + " and d.NURSE_GROUP_NO='" + cmbGroupNo.Text.Replace("'", "''") + "'";
                    }
                    else
                    {
                        strSQL = strSQL + " and ( d.NURSE_GROUP_NO is null)";
                    }
                    strSQL = strSQL + " ORDER BY a.BED_LABEL";
                    dtPat = DALUse.Query(strSQL).Tables[0];
                    break;
            }

        }


        /// <summary>
        /// Copies stored values for the selected day and slot into the matching dtPat cells. It
        /// runs once per remaining patient, so calling it after getTreatTable keeps the number of
        /// queries down to the filtered rows.
        /// </summary>
        private void fillTempData(string strHour)
        {
            foreach (DataRow dr in dtPat.Rows)
            {
                //体温项目
                strSQL = "select VITAL_SIGNS,VITAL_SIGNS_VALUES_C,VITAL_SIGNS_NO from vital_signs_rec ";
                // patient_id is quoted as text while visit_id goes in unquoted as a number.
                strSQL = strSQL + " where patient_id='" + dr["PATIENT_ID"].ToString() + "' and visit_id=" + dr["VISIT_ID"].ToString();
                strSQL = strSQL + " and recording_date=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd"), true, false);
                // The time point is the selected day plus the slot hour from strHour. For example,
                // the 10:00 slot reads records whose time_point is that day at "10:00:00".
                strSQL = strSQL + " and time_point=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " " + strHour + ":00:00", false, false);
                strSQL = strSQL + " ";
                DataTable dtTmp = DALUse.Query(strSQL).Tables[0];
                foreach (DataRow r in dtTmp.Rows)
                {
                    // A stored record only lands in the grid if its name matches a TIME_CELL 6
                    // dictionary item. When several records share a name, the last one read wins.
                    foreach (DataRow rDict in dtVitalSignDict.Select("TIME_CELL=6"))
                    {
                        if (rDict["vital_signs"].ToString().Equals(r["VITAL_SIGNS"].ToString()))
                        {
                            dr[rDict["vital_signs"].ToString()] = r["VITAL_SIGNS_VALUES_C"];
                        }
                    }

                }
                //非体温项目 =  表顶注释
                if (strHour.Equals("14"))
                {
                    // At the 14:00 slot, the once-a-day TIME_CELL 1 items are read from the 2:00
                    // time point of the same day, because sbtnSave writes them there.
                    strSQL = "select VITAL_SIGNS,VITAL_SIGNS_VALUES_C,VITAL_SIGNS_NO from vital_signs_rec ";
                    strSQL = strSQL + " where patient_id='" + dr["PATIENT_ID"].ToString() + "' and visit_id=" + dr["VISIT_ID"].ToString();
                    strSQL = strSQL + " and recording_date=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd"), true, false);
                    strSQL = strSQL + " and time_point=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 2:00:00", false, false);
                    strSQL = strSQL + " ";
                    DataTable dtTmp2 = DALUse.Query(strSQL).Tables[0];
                    foreach (DataRow r in dtTmp2.Rows)
                    {
                        foreach (DataRow rDict in dtVitalSignDict.Select("TIME_CELL=1"))
                        {
                            if (rDict["vital_signs"].ToString().Equals(r["VITAL_SIGNS"].ToString()))
                            {
                                dr[rDict["vital_signs"].ToString()] = r["VITAL_SIGNS_VALUES_C"];
                            }
                        }
                    }
                }
            }
        }


        #endregion

        #region 单据录入

        private void tsbtnSymbolX_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Appends the button caption to the cell whose editor is open, then pushes the change
        /// through the view. It does nothing when no editor is shown, because the handle pair is -1
        /// then.
        /// </summary>
        private void tsbtnSymbol1_Click(object sender, EventArgs e)
        {
            if (nEditRow >= 0 && nEditColumn >= 0)
            {
                DataRow dr = this.gvTemp.GetDataRow(nEditRow);
                // Indexes the DataRow by position with the stored grid column handle, and
                // concatenates the caption onto the current cell text.
                dr[nEditColumn] = dr[nEditColumn] + this.tsbtnSymbol1.Text;
                this.gvTemp.UpdateCurrentRow();
            }
        }

        private void tsbtnSymbol2_Click(object sender, EventArgs e)
        {

        }

        private void tsbtnSymbol3_Click(object sender, EventArgs e)
        {

        }

        private void tsbtnSymbol4_Click(object sender, EventArgs e)
        {

        }

        private void tsbtnSymbol5_Click(object sender, EventArgs e)
        {

        }

        private void tsbtnSymbol6_Click(object sender, EventArgs e)
        {

        }

        private void tsbtnSymbol7_Click(object sender, EventArgs e)
        {

        }

        private void tsbtnSymbol8_Click(object sender, EventArgs e)
        {

        }

        private void tsbtnSymbol9_Click(object sender, EventArgs e)
        {

        }

        private void tsbtnSymbol10_Click(object sender, EventArgs e)
        {

        }

        #endregion

        #region XX
        /// <summary>
        /// Startup: sets the date, relabels the slot buttons, then runs the same load sequence as
        /// the other filter handlers and binds the result.
        /// </summary>
        private void frmGcTemperature_Load(object sender, EventArgs e)
        {
            // The day comes from the server's clock, not the workstation's, cut to midnight.
            dteTemp.Text = EmrSysPubFunction.getServerNow().Date.ToString();
            strSQL = "select dict_name from emr_dict_detail where class_code='TEMPERATURELABEL' order by order_no asc";
            DataTable dt = DALUse.Query(strSQL).Tables[0];
            // The six slot captions are replaced only when the TEMPERATURELABEL dictionary has at
            // least six rows. They are taken in order_no order, and extra rows are ignored; with
            // fewer rows the designer captions stay.
            if (dt.Rows.Count > 5)
            {
                rgTime.Properties.Items[0].Description = dt.Rows[0]["dict_name"].ToString();
                rgTime.Properties.Items[1].Description = dt.Rows[1]["dict_name"].ToString();
                rgTime.Properties.Items[2].Description = dt.Rows[2]["dict_name"].ToString();
                rgTime.Properties.Items[3].Description = dt.Rows[3]["dict_name"].ToString();
                rgTime.Properties.Items[4].Description = dt.Rows[4]["dict_name"].ToString();
                rgTime.Properties.Items[5].Description = dt.Rows[5]["dict_name"].ToString();
            }

            // The ward used here is the current department code from EmrSysPubVar.
            getBedListByWard(EmrSysPubVar.getDeptCode());

            // The filter must run after the patient query, which replaces dtPat, and before the
            // fill, so only kept patients are queried for values.
            dtPat = getTreatTable(dtPat);

            // rgTime.SelectedIndex chooses the hour; if no slot is selected, getHour falls back to
            // the 2:00 slot.
            fillTempData(getHour(rgTime.SelectedIndex));
            gcTemp.DataSource = dtPat;
        }
        #endregion

        /// <summary>
        /// Clears the edit position when the cell editor closes, so the symbol button stops writing
        /// once editing ends.
        /// </summary>
        private void gvTemp_HiddenEditor(object sender, EventArgs e)
        {
            this.nEditRow = -1;
            this.nEditColumn = -1;
        }

        /// <summary>
        /// Records which cell is being edited, for tsbtnSymbol1_Click to use.
        /// </summary>
        private void gvTemp_ShownEditor(object sender, EventArgs e)
        {
            this.nEditRow = gvTemp.FocusedRowHandle;
            this.nEditColumn =  gvTemp.FocusedColumn.ColumnHandle;
        }

        #region XX
        /// <summary>
        /// Saves the current slot for all listed patients in one transaction. It first queues a
        /// delete for every item, then validates and queues an insert for each non-empty cell. Any
        /// validation failure shows a message and returns before anything is sent, so no deletes
        /// run either. For example, 3 patients and 4 slot items give 12 deletes plus up to 12
        /// inserts.
        /// </summary>
        private void sbtnSave_Click(object sender, EventArgs e)
        {
            List<string> lstSql = new List<string>();
            foreach (DataRow dr in dtPat.Rows)
            {
                // Deletes run for every item even when its cell is empty, so clearing a cell and
                // saving removes the stored value for that slot.
                foreach (DataRow r in dtVitalSignDict.Select("TIME_CELL=6"))
                {
                    strSQL = "delete from VITAL_SIGNS_REC where patient_id='" + dr["patient_id"].ToString() + "' and visit_id=" + dr["visit_id"];
                    strSQL = strSQL + " and RECORDING_DATE=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd"), true, false);
                    strSQL = strSQL + " and TIME_POINT=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " " + getHour(rgTime.SelectedIndex) + ":00:00", false, false);
                    strSQL = strSQL + " and VITAL_SIGNS='" + r["VITAL_SIGNS"].ToString() + "'";
                    lstSql.Add(strSQL);
                }
                // Index 3 is the 14:00 slot; its TIME_CELL 1 items are stored at the 2:00 time
                // point of the same day, matching the read in fillTempData.
                if (rgTime.SelectedIndex.Equals(3))
                {
                    foreach (DataRow r in dtVitalSignDict.Select("TIME_CELL=1"))
                    {
                        strSQL = "delete from VITAL_SIGNS_REC where patient_id='" + dr["patient_id"].ToString() + "' and visit_id=" + dr["visit_id"];
                        strSQL = strSQL + " and RECORDING_DATE=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd"), true, false);
                        strSQL = strSQL + " and TIME_POINT=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 2:00:00", false, false);
                        strSQL = strSQL + " and VITAL_SIGNS='" + r["VITAL_SIGNS"].ToString() + "'";
                        lstSql.Add(strSQL);
                    }
                }
            }


            // The second pass builds inserts. It is queued after all deletes, so within the
            // transaction a saved value replaces whatever was stored for that patient, day, slot
            // and item.
            foreach (DataRow dr in dtPat.Rows)
            {
                foreach (DataRow r in dtVitalSignDict.Select("TIME_CELL=6"))
                {
                    // Skips null cells and cells that are only whitespace.
                    if (dr[r["VITAL_SIGNS"].ToString()] != DBNull.Value && dr[r["VITAL_SIGNS"].ToString()].ToString().Trim().Length > 0)
                    {
                        //验证
                        if (r["DATA_TYPE"] != DBNull.Value && r["DATA_TYPE"].ToString().Equals("N"))
                        {
                            // Items whose DATA_TYPE is "N" must parse as decimal; items with any
                            // other type or no type are stored as typed, without checks.
                            decimal dValue = 0;
                            if (!decimal.TryParse(dr[r["VITAL_SIGNS"].ToString()].ToString(), out dValue))
                            {
                                System.Windows.Forms.MessageBox.Show(dr["BED_LABEL"].ToString() + " 的 " + dr["NAME"].ToString() + " '" + r["VITAL_SIGNS"].ToString() + "'非数值型，请重新填写！", "提示：");
                                return;
                            }
                            else
                            {
                                // The range check runs only when both bounds are set, and both
                                // bounds are inclusive. For example, with MIN_VALUE 35 and
                                // MAX_VALUE 42, 42 passes and 42.1 is rejected.
                                if (r["MAX_VALUE"] != DBNull.Value && r["MIN_VALUE"] != DBNull.Value)
                                {
                                    if (Convert.ToDecimal(dr[r["VITAL_SIGNS"].ToString()].ToString()) > Convert.ToDecimal(r["MAX_VALUE"].ToString()) || Convert.ToDecimal(dr[r["VITAL_SIGNS"].ToString()].ToString()) < Convert.ToDecimal(r["MIN_VALUE"].ToString()))
                                    {
                                        System.Windows.Forms.MessageBox.Show(dr["BED_LABEL"].ToString() + " 的 " + dr["NAME"].ToString() + " '" + r["VITAL_SIGNS"].ToString() + "'的值必须大于" + r["MIN_VALUE"].ToString() + "少于" + r["MAX_VALUE"].ToString(), "提示：");
                                        return;
                                    }
                                }
                            }
                        }

                        // The row stores the dictionary's UNITS and VITAL_SIGNS_NO with the value
                        // as text, with single quotes in the value doubled.
                        strSQL = "insert into VITAL_SIGNS_REC(PATIENT_ID,VISIT_ID,RECORDING_DATE,TIME_POINT,VITAL_SIGNS,UNITS,VITAL_SIGNS_VALUES_C,VITAL_SIGNS_NO) VALUES(";
                        strSQL = strSQL + "'" + dr["PATIENT_ID"].ToString() + "'," + dr["VISIT_ID"].ToString() + "," + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd"), true, false);
                        strSQL = strSQL + "," + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " " + getHour(rgTime.SelectedIndex) + ":00:00", false, false);
                        strSQL = strSQL + ",'" + r["VITAL_SIGNS"].ToString() + "','" + r["UNITS"] + "','" + dr[r["VITAL_SIGNS"].ToString()].ToString().Replace("'", "''") + "'," + r["VITAL_SIGNS_NO"].ToString() + ")";
                        lstSql.Add(strSQL);
                    }
                }
                // Same validation and insert for the TIME_CELL 1 items, only when the 14:00 slot
                // is selected.
                if (rgTime.SelectedIndex.Equals(3))
                {
                    foreach (DataRow r in dtVitalSignDict.Select("TIME_CELL=1"))
                    {
                        if (dr[r["VITAL_SIGNS"].ToString()] != DBNull.Value && dr[r["VITAL_SIGNS"].ToString()].ToString().Trim().Length > 0)
                        {
                            //验证
                            if (r["DATA_TYPE"] != DBNull.Value && r["DATA_TYPE"].ToString().Equals("N"))
                            {
                                decimal dValue = 0;
                                if (!decimal.TryParse(dr[r["VITAL_SIGNS"].ToString()].ToString(), out dValue))
                                {
                                    System.Windows.Forms.MessageBox.Show(dr["BED_LABEL"].ToString() + " 的 " + dr["NAME"].ToString() + " '" + r["VITAL_SIGNS"].ToString() + "'非数值型，请重新填写！", "提示：");
                                    return;
                                }
                                else
                                {
                                    if (r["MAX_VALUE"] != DBNull.Value && r["MIN_VALUE"] != DBNull.Value)
                                    {
                                        if (Convert.ToDecimal(dr[r["VITAL_SIGNS"].ToString()].ToString()) > Convert.ToDecimal(r["MAX_VALUE"].ToString()) || Convert.ToDecimal(dr[r["VITAL_SIGNS"].ToString()].ToString()) < Convert.ToDecimal(r["MIN_VALUE"].ToString()))
                                        {
                                            System.Windows.Forms.MessageBox.Show(dr["BED_LABEL"].ToString() + " 的 " + dr["NAME"].ToString() + " '" + r["VITAL_SIGNS"].ToString() + "'的值必须大于" + r["MIN_VALUE"].ToString() + "少于" + r["MAX_VALUE"].ToString(), "提示：");
                                            return;
                                        }
                                    }
                                }
                            }

                            //主体温时间2点

                            strSQL = "insert into VITAL_SIGNS_REC(PATIENT_ID,VISIT_ID,RECORDING_DATE,TIME_POINT,VITAL_SIGNS,UNITS,VITAL_SIGNS_VALUES_C,VITAL_SIGNS_NO) VALUES(";
                            strSQL = strSQL + "'" + dr["PATIENT_ID"].ToString() + "'," + dr["VISIT_ID"].ToString() + "," + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd"), true, false);
                            // The 2:00 time point is used instead of the selected slot hour, so
                            // these items are kept once per day.
                            strSQL = strSQL + "," + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 2:00:00", false, false);
                            strSQL = strSQL + ",'" + r["VITAL_SIGNS"].ToString() + "','" + r["UNITS"] + "','" + dr[r["VITAL_SIGNS"].ToString()].ToString().Replace("'", "''") + "'," + r["VITAL_SIGNS_NO"].ToString() + ")";
                            lstSql.Add(strSQL);
                        }
                    }
                }
            }

            // With no patients, nothing is sent and no message is shown.
            if (lstSql.Count > 0)
            {
                // The queued statements are copied in order into an array for ExecuteSqlTran, so
                // every delete still comes before every insert.
                string[] strSltSql = new string[lstSql.Count];
                for (int i = 0; i < lstSql.Count; i++)
                {
                    strSltSql[i] = lstSql[i];
                }
                try
                {
                    // A false result and an exception both end in a message; neither one reloads
                    // the grid.
                    if (DALUse.ExecuteSqlTran(strSltSql))
                    {
                        System.Windows.Forms.MessageBox.Show("保存成功！", "提示：");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("保存失败！", "提示：");
                    }
                }
                catch (Exception)
                {
                    System.Windows.Forms.MessageBox.Show("数据异常！", "提示：");
                }
            }
        }

        /// <summary>
        /// Changing the day reloads the patient list, filter and stored values for the current
        /// slot.
        /// </summary>
        private void dateEdit1_EditValueChanged(object sender, EventArgs e)
        {
            getBedListByWard(EmrSysPubVar.getDeptCode());
            dtPat = getTreatTable(dtPat);
            fillTempData(getHour(rgTime.SelectedIndex));
            gcTemp.DataSource = dtPat;
        }

        /// <summary>
        /// Adds the TIME_CELL 1 item columns at the 14:00 slot and removes them at any other slot,
        /// then reloads patients and values for the new slot.
        /// </summary>
        private void rgTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rgTime.SelectedIndex.Equals(3))
            {
                foreach (DataRow r in dtVitalSignDict.Select("TIME_CELL=1"))
                {
                    #region XX
                    // Any existing column with the item's name is removed first, so choosing 14:00
                    // twice does not add a duplicate column.
                    foreach (object o in gvTemp.Columns)
                    {
                        GridColumn g = (GridColumn)o;
                        if (g.Name.Equals(r["vital_signs"].ToString()))
                        {
                            gvTemp.Columns.Remove(g);
                            // The loop stops right after the removal, so enumeration does not
                            // continue over the changed column collection.
                            break;
                        }
                    }

                    GridColumn gc = new GridColumn();
                    gc.Caption = r["vital_signs"].ToString();
                    gc.FieldName = r["vital_signs"].ToString();
                    gc.Name = r["vital_signs"].ToString();
                    gc.Visible = true;
                    // Placed from the item's position among all dictionary rows plus two, the same
                    // rule GetVitalDict uses.
                    gc.VisibleIndex = dtVitalSignDict.Rows.IndexOf(r) + 2;
                    gvTemp.Columns.Add(gc);
                    #endregion
                }
            }
            else
            {
                // Leaving the 14:00 slot removes these columns, so their cells are hidden,
                // although dtPat still carries the empty alias columns.
                foreach (DataRow r in dtVitalSignDict.Select("TIME_CELL=1"))
                {
                    #region XX
                    foreach (object o in gvTemp.Columns)
                    {
                        GridColumn g = (GridColumn)o;
                        if (g.Name.Equals(r["vital_signs"].ToString()))
                        {
                            gvTemp.Columns.Remove(g);
                            break;
                        }
                    }
                    #endregion
                }
            }

            // Reloading also clears any unsaved grid edits, because dtPat is rebuilt from the
            // database.
            getBedListByWard(EmrSysPubVar.getDeptCode());
            dtPat = getTreatTable(dtPat);
            fillTempData(getHour(rgTime.SelectedIndex));
            gcTemp.DataSource = dtPat;
        }

        /// <summary>
        /// Changing the nurse group requeries the ward with the new group filter and reruns the
        /// filter and fill.
        /// </summary>
        private void cmbGroupNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            getBedListByWard(EmrSysPubVar.getDeptCode());
            dtPat = getTreatTable(dtPat);
            fillTempData(getHour(rgTime.SelectedIndex));
            gcTemp.DataSource = dtPat;
        }
        #endregion

        /// <summary>
        /// Returns a new table with the same schema holding only the patients who need a reading at
        /// the selected slot, judged from their recent temperatures, recent surgery notes and
        /// admission time.
        /// </summary>
        private DataTable getTreatTable(DataTable dtPat)
        {
            // With no date chosen, the date edit reads as DateTime.MinValue and the list is
            // returned unfiltered.
            if (dteTemp.DateTime.Equals(DateTime.MinValue)) return dtPat;
            DataTable dtTreat = dtPat.Clone();
            // Reset for every patient; the patient is kept when it ends true, or, when it stays
            // false, by the admission rule further down.
            bool has = false;

            switch (iModel)
            {
                case 0:
                    // Mode 0 judges the 体温 item.
                    foreach (DataRow dr in dtPat.Rows)
                    {
                        has = false;
                        // 2:00 slot: kept if any reading from 2:00 the day before through 2:00 on
                        // the selected day, both ends inclusive, is at or above 39 or at or below
                        // 35. Text that does not parse as a number is ignored.
                        if (rgTime.SelectedIndex.Equals(0))
                        {
                            strSQL = @"select t.vital_signs_values_c from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] + "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='体温' and t.TIME_POINT<="
                                + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 02:00:00", false, false) +
                                " and t.TIME_POINT>=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.AddDays(-1).ToString("yyyy-MM-dd") + " 02:00:00", false, false) + " ";
                            DataTable dtTmp = DALUse.Query(strSQL).Tables[0];
                            foreach (DataRow r in dtTmp.Rows)
                            {
                                double dTemperature = 0;

                                if (double.TryParse(r["vital_signs_values_c"].ToString(), out dTemperature))
                                {
                                    if (dTemperature >= 39 || dTemperature <= 35)
                                    {
                                        has = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (rgTime.SelectedIndex.Equals(1))
                        {
                            // 6:00 slot: tested in three steps, each ending the patient's turn
                            // with an import when it matches. First, any reading at or above 37.5
                            // in the three days up to 6:00 on the selected day.
                            strSQL = @"select t.vital_signs_values_c from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] + "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='体温' and t.TIME_POINT<="
                                + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 06:00:00", false, false) +
                                " and t.TIME_POINT>=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.AddDays(-3).ToString("yyyy-MM-dd") + " 06:00:00", false, false) + " ";
                            DataTable dtTmp = DALUse.Query(strSQL).Tables[0];
                            foreach (DataRow r in dtTmp.Rows)
                            {
                                double dTemperature = 0;
                                if (double.TryParse(r["vital_signs_values_c"].ToString(), out dTemperature))
                                {
                                    if (dTemperature >= 37.5)
                                    {
                                        has = true;
                                        break;
                                    }
                                }
                            }
                            if (has)
                            {
                                dtTreat.ImportRow(dr);
                                continue;
                            }


                            // Second step: any reading at or below 35 in the one day before 6:00
                            // on the selected day.
                            strSQL = " select t.vital_signs_values_c from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] + "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='体温' and t.TIME_POINT<="
                                + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 06:00:00", false, false) +
                                " and t.TIME_POINT>=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.AddDays(-1).ToString("yyyy-MM-dd") + " 06:00:00", false, false) + " ";
                            DataTable dtLastDay = DALUse.Query(strSQL).Tables[0];
                            foreach (DataRow r in dtLastDay.Rows)
                            {
                                double dTemperature = 0;
                                if (double.TryParse(r["vital_signs_values_c"].ToString(), out dTemperature))
                                {
                                    if (dTemperature <= 35)
                                    {
                                        has = true;
                                        break;
                                    }
                                }
                            }
                            if (has)
                            {
                                dtTreat.ImportRow(dr);
                                continue;
                            }
                            //表顶注释
                            strSQL = " select count(t.vital_signs_values_c) from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] + "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='表顶注释' and t.vital_signs_values_c like '手术%'  and t.TIME_POINT<="
                               + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 06:00:00", false, false) +
                               " and t.TIME_POINT>=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.AddDays(-3).ToString("yyyy-MM-dd") + " 06:00:00", false, false) + " ";
                            var surgeryCount = DALUse.GetCount(strSQL);
                            if (surgeryCount != null)
                            {
                                // A null count is treated like zero, so the patient falls through
                                // to the admission rule.
                                if (Convert.ToInt32(surgeryCount) > 0)
                                {
                                    has = true;
                                }
                            }
                        }
                        else if (rgTime.SelectedIndex.Equals(2))
                        {
                            // 10:00 slot: one-day window ending 10:00, kept at 38 or above or 35
                            // or below.
                            strSQL = @"select t.vital_signs_values_c from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] + "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='体温' and t.TIME_POINT<="
                                + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 10:00:00", false, false) +
                                " and t.TIME_POINT>=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.AddDays(-1).ToString("yyyy-MM-dd") + " 10:00:00", false, false) + " ";
                            DataTable dtTmp = DALUse.Query(strSQL).Tables[0];
                            foreach (DataRow r in dtTmp.Rows)
                            {
                                double dTemperature = 0;
                                if (double.TryParse(r["vital_signs_values_c"].ToString(), out dTemperature))
                                {
                                    if (dTemperature >= 38 || dTemperature <= 35)
                                    {
                                        has = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (rgTime.SelectedIndex.Equals(3))
                        {
                            // The 14:00 slot keeps every patient.
                            has = true;
                        }
                        else if (rgTime.SelectedIndex.Equals(4))
                        {
                            // 18:00 slot: one-day window ending 18:00, kept at 37.5 or above or 35
                            // or below; otherwise a surgery note in the three days up to 18:00
                            // also keeps the patient.
                            strSQL = @"select t.vital_signs_values_c from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] + "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='体温' and t.TIME_POINT<="
                                + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 18:00:00", false, false) +
                                " and t.TIME_POINT>=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.AddDays(-1).ToString("yyyy-MM-dd") + " 18:00:00", false, false) + " ";
                            DataTable dtTmp = DALUse.Query(strSQL).Tables[0];
                            foreach (DataRow r in dtTmp.Rows)
                            {
                                double dTemperature = 0;
                                if (double.TryParse(r["vital_signs_values_c"].ToString(), out dTemperature))
                                {
                                    if (dTemperature >= 37.5 || dTemperature <= 35)
                                    {
                                        has = true;
                                        break;
                                    }
                                }
                            }
                            if (has)
                            {
                                dtTreat.ImportRow(dr);
                                continue;
                            }

                            strSQL = " select count(t.vital_signs_values_c) from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] + "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='表顶注释' and t.vital_signs_values_c like '手术%'  and t.TIME_POINT<="
                                 + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 18:00:00", false, false) +
                                 " and t.TIME_POINT>=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.AddDays(-3).ToString("yyyy-MM-dd") + " 18:00:00", false, false) + " ";
                            var surgeryCount = DALUse.GetCount(strSQL);
                            if (surgeryCount != null)
                            {
                                if (Convert.ToInt32(surgeryCount) > 0)
                                {
                                    has = true;
                                }
                            }
                        }
                        else if (rgTime.SelectedIndex.Equals(5))
                        {
                            // 22:00 slot: one-day window ending 22:00, with the same 39 and 35
                            // limits as the 2:00 slot.
                            strSQL = @"select t.vital_signs_values_c from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] + "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='体温' and t.TIME_POINT<="
                                + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 22:00:00", false, false) +
                                " and t.TIME_POINT>=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.AddDays(-1).ToString("yyyy-MM-dd") + " 22:00:00", false, false) + " ";
                            DataTable dtTmp = DALUse.Query(strSQL).Tables[0];
                            foreach (DataRow r in dtTmp.Rows)
                            {
                                double dTemperature = 0;
                                if (double.TryParse(r["vital_signs_values_c"].ToString(), out dTemperature))
                                {
                                    if (dTemperature >= 39 || dTemperature <= 35)
                                    {
                                        has = true;
                                        break;
                                    }
                                }
                            }
                        }
                        // Patients flagged by any rule above are copied with ImportRow, which
                        // keeps their values.
                        if (has)
                        {
                            dtTreat.ImportRow(dr);
                        }
                        else
                        {
                            // For the 6:00 slot, a patient with no flag is still kept when
                            // recently admitted and already holding at least one temperature
                            // reading up to 6:00 on the selected day.
                            if (rgTime.SelectedIndex.Equals(1))
                            {
                                // An admission before 14:00 allows a two-day span, and a later
                                // admission allows three days. For selected day D: admitted at
                                // 09:00 on D-1 is kept (D-2 < D-1 ≤ D), admitted at 09:00 on D-2
                                // is dropped, and admitted at 16:00 on D-2 is kept (D-3 < D-2).
                                if (Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Hour < 14)
                                {
                                    if (dteTemp.DateTime.Date.AddDays(-2) < Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Date && dteTemp.DateTime.Date >= Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Date)
                                    {
                                        // The count has no lower time bound, so any earlier
                                        // temperature reading in this visit satisfies it.
                                        strSQL = "select count(t.vital_signs_values_c) from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] +
                                     "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='体温' and t.TIME_POINT<="
                                 + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 06:00:00", false, false) + " ";

                                        var readingCount = DALUse.GetCount(strSQL);
                                        if (readingCount != null)
                                        {
                                            if (Convert.ToInt32(readingCount) > 0)
                                            {
                                                dtTreat.ImportRow(dr);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (dteTemp.DateTime.Date.AddDays(-3) < Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Date && dteTemp.DateTime.Date >= Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Date)
                                    {
                                        strSQL = "select count(t.vital_signs_values_c) from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] +
                                     "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='体温' and t.TIME_POINT<="
                                 + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 06:00:00", false, false) + " ";
                                        var readingCount = DALUse.GetCount(strSQL);
                                        if (readingCount != null)
                                        {
                                            if (Convert.ToInt32(readingCount) > 0)
                                            {
                                                dtTreat.ImportRow(dr);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (rgTime.SelectedIndex.Equals(3))
                            {
                                if (Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Hour < 14)
                                {
                                    if (dteTemp.DateTime.Date.AddDays(-2) < Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Date && dteTemp.DateTime.Date >= Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Date)
                                    {
                                        strSQL = "select count(t.vital_signs_values_c) from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] +
                                     "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='体温' and t.TIME_POINT<="
                                 + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 14:00:00", false, false) + " ";

                                        var readingCount = DALUse.GetCount(strSQL);
                                        if (readingCount != null)
                                        {
                                            if (Convert.ToInt32(readingCount) > 0)
                                            {
                                                dtTreat.ImportRow(dr);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (dteTemp.DateTime.Date.AddDays(-3) < Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Date && dteTemp.DateTime.Date >= Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Date)
                                    {
                                        strSQL = "select count(t.vital_signs_values_c) from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] +
                                     "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='体温' and t.TIME_POINT<="
                                 + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 14:00:00", false, false) + " ";
                                        var readingCount = DALUse.GetCount(strSQL);
                                        if (readingCount != null)
                                        {
                                            if (Convert.ToInt32(readingCount) > 0)
                                            {
                                                dtTreat.ImportRow(dr);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                    break;
                case 1:
                    // Mode 1 repeats the slot rules for the 肛表 item, with its own limits.
                    foreach (DataRow dr in dtPat.Rows)
                    {
                        has = false;
                        if (rgTime.SelectedIndex.Equals(0))
                        {
                            // 2:00 slot: kept at 38.5 or above or 35 or below in the day up to
                            // 2:00.
                            strSQL = @"select t.vital_signs_values_c from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] + "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='肛表' and t.TIME_POINT<="
                                + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 02:00:00", false, false) +
                                " and t.TIME_POINT>=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.AddDays(-1).ToString("yyyy-MM-dd") + " 02:00:00", false, false) + " ";
                            DataTable dtTmp = DALUse.Query(strSQL).Tables[0];
                            foreach (DataRow r in dtTmp.Rows)
                            {
                                double dTemperature = 0;

                                if (double.TryParse(r["vital_signs_values_c"].ToString(), out dTemperature))
                                {
                                    if (dTemperature >= 38.5 || dTemperature <= 35)
                                    {
                                        has = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (rgTime.SelectedIndex.Equals(1))
                        {
                            // 6:00 slot in mode 1: any reading in the three-day window that parses
                            // as a number keeps the patient, with no temperature limit applied.
                            strSQL = @"select t.vital_signs_values_c from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] + "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='肛表' and t.TIME_POINT<="
                                + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 06:00:00", false, false) +
                                " and t.TIME_POINT>=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.AddDays(-3).ToString("yyyy-MM-dd") + " 06:00:00", false, false) + " ";
                            DataTable dtTmp = DALUse.Query(strSQL).Tables[0];
                            foreach (DataRow r in dtTmp.Rows)
                            {
                                double dTemperature = 0;
                                if (double.TryParse(r["vital_signs_values_c"].ToString(), out dTemperature))
                                {
                                    has = true;
                                }
                            }
                            if (has)
                            {
                                dtTreat.ImportRow(dr);
                                continue;
                            }

                            // The one-day check likewise keeps the patient on any parseable
                            // reading; a surgery note in three days is the last check.
                            strSQL = " select t.vital_signs_values_c from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] + "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='肛表' and t.TIME_POINT<="
                                + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 06:00:00", false, false) +
                                " and t.TIME_POINT>=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.AddDays(-1).ToString("yyyy-MM-dd") + " 06:00:00", false, false) + " ";
                            DataTable dtLastDay = DALUse.Query(strSQL).Tables[0];
                            foreach (DataRow r in dtLastDay.Rows)
                            {
                                double dTemperature = 0;
                                if (double.TryParse(r["vital_signs_values_c"].ToString(), out dTemperature))
                                {
                                    has = true;
                                }
                            }
                            if (has)
                            {
                                dtTreat.ImportRow(dr);
                                continue;
                            }
                            //表顶注释
                            strSQL = " select count(t.vital_signs_values_c) from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] + "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='表顶注释' and t.vital_signs_values_c like '手术%'  and t.TIME_POINT<="
                               + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 06:00:00", false, false) +
                               " and t.TIME_POINT>=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.AddDays(-3).ToString("yyyy-MM-dd") + " 06:00:00", false, false) + " ";
                            var surgeryCount = DALUse.GetCount(strSQL);
                            if (surgeryCount != null)
                            {
                                if (Convert.ToInt32(surgeryCount) > 0)
                                {
                                    has = true;
                                }
                            }
                        }
                        else if (rgTime.SelectedIndex.Equals(2))
                        {
                            // 10:00 slot: the same 38.5 and 35 limits over the day up to 10:00.
                            strSQL = @"select t.vital_signs_values_c from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] + "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='肛表' and t.TIME_POINT<="
                                + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 10:00:00", false, false) +
                                " and t.TIME_POINT>=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.AddDays(-1).ToString("yyyy-MM-dd") + " 10:00:00", false, false) + " ";
                            DataTable dtTmp = DALUse.Query(strSQL).Tables[0];
                            foreach (DataRow r in dtTmp.Rows)
                            {
                                double dTemperature = 0;
                                if (double.TryParse(r["vital_signs_values_c"].ToString(), out dTemperature))
                                {
                                    if (dTemperature >= 38.5 || dTemperature <= 35)
                                    {
                                        has = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (rgTime.SelectedIndex.Equals(3))
                        {
                            has = true;
                        }
                        else if (rgTime.SelectedIndex.Equals(4))
                        {
                            // 18:00 slot: the upper test is strictly above 38 while the lower
                            // stays at or below 35, followed by the three-day surgery note check.
                            strSQL = @"select t.vital_signs_values_c from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] + "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='肛表' and t.TIME_POINT<="
                                + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 18:00:00", false, false) +
                                " and t.TIME_POINT>=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.AddDays(-1).ToString("yyyy-MM-dd") + " 18:00:00", false, false) + " ";
                            DataTable dtTmp = DALUse.Query(strSQL).Tables[0];
                            foreach (DataRow r in dtTmp.Rows)
                            {
                                double dTemperature = 0;
                                if (double.TryParse(r["vital_signs_values_c"].ToString(), out dTemperature))
                                {
                                    if (dTemperature > 38 || dTemperature <= 35)
                                    {
                                        has = true;
                                        break;
                                    }
                                }
                            }
                            if (has)
                            {
                                dtTreat.ImportRow(dr);
                                continue;
                            }

                            strSQL = " select count(t.vital_signs_values_c) from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] + "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='表顶注释' and t.vital_signs_values_c like '手术%'  and t.TIME_POINT<="
                                 + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 18:00:00", false, false) +
                                 " and t.TIME_POINT>=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.AddDays(-3).ToString("yyyy-MM-dd") + " 18:00:00", false, false) + " ";
                            var surgeryCount = DALUse.GetCount(strSQL);
                            if (surgeryCount != null)
                            {
                                if (Convert.ToInt32(surgeryCount) > 0)
                                {
                                    has = true;
                                }
                            }
                        }
                        else if (rgTime.SelectedIndex.Equals(5))
                        {
                            // 22:00 slot: 38.5 or above or 35 or below over the day up to 22:00.
                            strSQL = @"select t.vital_signs_values_c from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] + "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='肛表' and t.TIME_POINT<="
                                + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 22:00:00", false, false) +
                                " and t.TIME_POINT>=" + DBCustomFunctionUse.ToDate(dteTemp.DateTime.AddDays(-1).ToString("yyyy-MM-dd") + " 22:00:00", false, false) + " ";
                            DataTable dtTmp = DALUse.Query(strSQL).Tables[0];
                            foreach (DataRow r in dtTmp.Rows)
                            {
                                double dTemperature = 0;
                                if (double.TryParse(r["vital_signs_values_c"].ToString(), out dTemperature))
                                {
                                    if (dTemperature >= 38.5 || dTemperature <= 35)
                                    {
                                        has = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (has)
                        {
                            dtTreat.ImportRow(dr);
                        }
                        else
                        {
                            // Same recent-admission rule as mode 0, counting 肛表 readings instead
                            // of 体温.
                            if (rgTime.SelectedIndex.Equals(1))
                            {
                                if (Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Hour < 14)
                                {
                                    if (dteTemp.DateTime.Date.AddDays(-2) < Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Date && dteTemp.DateTime.Date >= Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Date)
                                    {
                                        strSQL = "select count(t.vital_signs_values_c) from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] +
                                     "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='肛表' and t.TIME_POINT<="
                                 + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 06:00:00", false, false) + " ";

                                        var readingCount = DALUse.GetCount(strSQL);
                                        if (readingCount != null)
                                        {
                                            if (Convert.ToInt32(readingCount) > 0)
                                            {
                                                dtTreat.ImportRow(dr);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (dteTemp.DateTime.Date.AddDays(-3) < Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Date && dteTemp.DateTime.Date >= Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Date)
                                    {
                                        strSQL = "select count(t.vital_signs_values_c) from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] +
                                     "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='肛表' and t.TIME_POINT<="
                                 + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 06:00:00", false, false) + " ";
                                        var readingCount = DALUse.GetCount(strSQL);
                                        if (readingCount != null)
                                        {
                                            if (Convert.ToInt32(readingCount) > 0)
                                            {
                                                dtTreat.ImportRow(dr);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (rgTime.SelectedIndex.Equals(3))
                            {
                                if (Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Hour < 14)
                                {
                                    if (dteTemp.DateTime.Date.AddDays(-2) < Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Date && dteTemp.DateTime.Date >= Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Date)
                                    {
                                        strSQL = "select count(t.vital_signs_values_c) from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] +
                                     "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='肛表' and t.TIME_POINT<="
                                 + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 14:00:00", false, false) + " ";

                                        var readingCount = DALUse.GetCount(strSQL);
                                        if (readingCount != null)
                                        {
                                            if (Convert.ToInt32(readingCount) > 0)
                                            {
                                                dtTreat.ImportRow(dr);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (dteTemp.DateTime.Date.AddDays(-3) < Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Date && dteTemp.DateTime.Date >= Convert.ToDateTime(dr["ADMISSION_DATE_TIME"].ToString()).Date)
                                    {
                                        strSQL = "select count(t.vital_signs_values_c) from vital_signs_rec t where t.patient_id='" + dr["PATIENT_ID"] +
                                     "' and t.visit_id=" + dr["VISIT_ID"] + "  and t.vital_signs='肛表' and t.TIME_POINT<="
                                 + DBCustomFunctionUse.ToDate(dteTemp.DateTime.ToString("yyyy-MM-dd") + " 14:00:00", false, false) + " ";
                                        var readingCount = DALUse.GetCount(strSQL);
                                        if (readingCount != null)
                                        {
                                            if (Convert.ToInt32(readingCount) > 0)
                                            {
                                                dtTreat.ImportRow(dr);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                    break;
            }

            // The caller assigns this new table to dtPat, so rows dropped here are neither filled
            // nor saved.
            return dtTreat;

        }





        /// <summary>
        /// Prints the grid as shown, only when the current patient list has rows.
        /// </summary>
        private void spbtnPrint_Click(object sender, EventArgs e)
        {

            if (dtPat.Rows.Count > 0)
            {
                this.gcTemp.Print();
            }

        }

        /// <summary>
        /// Switches between mode 1 and mode 0, rebuilds the dictionary and its columns, then runs
        /// the usual reload.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
    
            if (checkBox1.Checked)
            {
                iModel = 1;
                GetVitalDict();
            }
            else { iModel = 0; GetVitalDict(); }
            // The reload must follow GetVitalDict, because the patient query takes its columns
            // from the rebuilt dictionary.
            getBedListByWard(EmrSysPubVar.getDeptCode());
            dtPat = getTreatTable(dtPat);
            fillTempData(getHour(rgTime.SelectedIndex));
            gcTemp.DataSource = dtPat;
        }

        /// <summary>
        /// Shows the form modally and always returns true once it closes; the argument is not read.
        /// </summary>
        public bool LoadForm(bool bl)
        {
            ShowDialog();
            return true;
        }
    }
}
