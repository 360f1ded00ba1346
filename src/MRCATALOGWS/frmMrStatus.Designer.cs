namespace ELBEREX.MRCATALOGWS
{
    partial class frmMrStatus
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnQuery = new System.Windows.Forms.Button();
            this.txtINP_NO = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMR_DOCTOR_PART_STATUS = new System.Windows.Forms.TextBox();
            this.label = new System.Windows.Forms.Label();
            this.txtReceive = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtCatalog = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtGuiDang = new System.Windows.Forms.TextBox();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtVisitId = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtMRQC = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbtnINP = new System.Windows.Forms.RadioButton();
            this.rbtnNamePhonetic = new System.Windows.Forms.RadioButton();
            this.rbtnName = new System.Windows.Forms.RadioButton();
            this.rbtnId = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtInpNo = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtPatId = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtMR_NURSE_PART_STATUS = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtMR_BACK_DATE_TIME = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtMR_BACK_MAN = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtCATALOG_DATE = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtCATALOGER = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtPAPER_MR_RECEIVE_DATE = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtPAPER_MR_RECEIVER = new System.Windows.Forms.TextBox();
            this.btnCancelReceive = new System.Windows.Forms.Button();
            this.lablSE = new System.Windows.Forms.Label();
            this.txtINP_NO_ALIAS = new System.Windows.Forms.TextBox();
            this.btnSign = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new System.Drawing.Point(288, 46);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(75, 23);
            this.btnQuery.TabIndex = 4;
            this.btnQuery.Text = "查询(&Q)";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // txtINP_NO
            // 
            this.txtINP_NO.Location = new System.Drawing.Point(231, 19);
            this.txtINP_NO.Name = "txtINP_NO";
            this.txtINP_NO.Size = new System.Drawing.Size(132, 21);
            this.txtINP_NO.TabIndex = 0;
            this.txtINP_NO.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtINP_NO_KeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 172);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "医生病历：";
            // 
            // txtMR_DOCTOR_PART_STATUS
            // 
            this.txtMR_DOCTOR_PART_STATUS.Location = new System.Drawing.Point(79, 168);
            this.txtMR_DOCTOR_PART_STATUS.Name = "txtMR_DOCTOR_PART_STATUS";
            this.txtMR_DOCTOR_PART_STATUS.ReadOnly = true;
            this.txtMR_DOCTOR_PART_STATUS.Size = new System.Drawing.Size(120, 21);
            this.txtMR_DOCTOR_PART_STATUS.TabIndex = 2;
            this.txtMR_DOCTOR_PART_STATUS.TabStop = false;
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(15, 203);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(65, 12);
            this.label.TabIndex = 1;
            this.label.Text = "签收状态：";
            // 
            // txtReceive
            // 
            this.txtReceive.Location = new System.Drawing.Point(79, 199);
            this.txtReceive.Name = "txtReceive";
            this.txtReceive.ReadOnly = true;
            this.txtReceive.Size = new System.Drawing.Size(120, 21);
            this.txtReceive.TabIndex = 2;
            this.txtReceive.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(234, 203);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "编目状态：";
            // 
            // txtCatalog
            // 
            this.txtCatalog.Location = new System.Drawing.Point(300, 199);
            this.txtCatalog.Name = "txtCatalog";
            this.txtCatalog.ReadOnly = true;
            this.txtCatalog.Size = new System.Drawing.Size(120, 21);
            this.txtCatalog.TabIndex = 2;
            this.txtCatalog.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 235);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "归档状态：";
            // 
            // txtGuiDang
            // 
            this.txtGuiDang.Location = new System.Drawing.Point(79, 231);
            this.txtGuiDang.Name = "txtGuiDang";
            this.txtGuiDang.ReadOnly = true;
            this.txtGuiDang.Size = new System.Drawing.Size(120, 21);
            this.txtGuiDang.TabIndex = 2;
            this.txtGuiDang.TabStop = false;
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(244, 396);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 5;
            this.btnOpen.Text = "转移(&O)";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(348, 396);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 6;
            this.btnExit.Text = "退出(&X)";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 113);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 1;
            this.label5.Text = "病历姓名：";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(79, 109);
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(120, 21);
            this.txtName.TabIndex = 2;
            this.txtName.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(234, 143);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "住院次数：";
            // 
            // txtVisitId
            // 
            this.txtVisitId.Location = new System.Drawing.Point(300, 139);
            this.txtVisitId.Name = "txtVisitId";
            this.txtVisitId.ReadOnly = true;
            this.txtVisitId.Size = new System.Drawing.Size(120, 21);
            this.txtVisitId.TabIndex = 2;
            this.txtVisitId.TabStop = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(234, 235);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "质控流程：";
            // 
            // txtMRQC
            // 
            this.txtMRQC.Location = new System.Drawing.Point(300, 231);
            this.txtMRQC.Name = "txtMRQC";
            this.txtMRQC.ReadOnly = true;
            this.txtMRQC.Size = new System.Drawing.Size(120, 21);
            this.txtMRQC.TabIndex = 2;
            this.txtMRQC.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbtnINP);
            this.groupBox1.Controls.Add(this.rbtnNamePhonetic);
            this.groupBox1.Controls.Add(this.rbtnName);
            this.groupBox1.Controls.Add(this.rbtnId);
            this.groupBox1.Controls.Add(this.txtINP_NO);
            this.groupBox1.Controls.Add(this.btnQuery);
            this.groupBox1.Location = new System.Drawing.Point(17, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(403, 83);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "条件";
            // 
            // rbtnINP
            // 
            this.rbtnINP.AutoSize = true;
            this.rbtnINP.Checked = true;
            this.rbtnINP.Location = new System.Drawing.Point(105, 20);
            this.rbtnINP.Name = "rbtnINP";
            this.rbtnINP.Size = new System.Drawing.Size(59, 16);
            this.rbtnINP.TabIndex = 3;
            this.rbtnINP.TabStop = true;
            this.rbtnINP.Text = "病案号";
            this.rbtnINP.UseVisualStyleBackColor = true;
            // 
            // rbtnNamePhonetic
            // 
            this.rbtnNamePhonetic.AutoSize = true;
            this.rbtnNamePhonetic.Location = new System.Drawing.Point(105, 42);
            this.rbtnNamePhonetic.Name = "rbtnNamePhonetic";
            this.rbtnNamePhonetic.Size = new System.Drawing.Size(71, 16);
            this.rbtnNamePhonetic.TabIndex = 2;
            this.rbtnNamePhonetic.TabStop = true;
            this.rbtnNamePhonetic.Text = "姓名拼音";
            this.rbtnNamePhonetic.UseVisualStyleBackColor = true;
            this.rbtnNamePhonetic.Visible = false;
            // 
            // rbtnName
            // 
            this.rbtnName.AutoSize = true;
            this.rbtnName.Location = new System.Drawing.Point(16, 42);
            this.rbtnName.Name = "rbtnName";
            this.rbtnName.Size = new System.Drawing.Size(71, 16);
            this.rbtnName.TabIndex = 2;
            this.rbtnName.TabStop = true;
            this.rbtnName.Text = "患者姓名";
            this.rbtnName.UseVisualStyleBackColor = true;
            this.rbtnName.Visible = false;
            // 
            // rbtnId
            // 
            this.rbtnId.AutoSize = true;
            this.rbtnId.Location = new System.Drawing.Point(16, 20);
            this.rbtnId.Name = "rbtnId";
            this.rbtnId.Size = new System.Drawing.Size(59, 16);
            this.rbtnId.TabIndex = 1;
            this.rbtnId.TabStop = true;
            this.rbtnId.Text = "患者ID";
            this.rbtnId.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(246, 113);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "病案号：";
            // 
            // txtInpNo
            // 
            this.txtInpNo.Location = new System.Drawing.Point(300, 109);
            this.txtInpNo.Name = "txtInpNo";
            this.txtInpNo.ReadOnly = true;
            this.txtInpNo.Size = new System.Drawing.Size(120, 21);
            this.txtInpNo.TabIndex = 2;
            this.txtInpNo.TabStop = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(27, 143);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 1;
            this.label8.Text = "患者ID：";
            // 
            // txtPatId
            // 
            this.txtPatId.Location = new System.Drawing.Point(79, 139);
            this.txtPatId.Name = "txtPatId";
            this.txtPatId.ReadOnly = true;
            this.txtPatId.Size = new System.Drawing.Size(120, 21);
            this.txtPatId.TabIndex = 2;
            this.txtPatId.TabStop = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(234, 172);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 1;
            this.label9.Text = "护理病历：";
            // 
            // txtMR_NURSE_PART_STATUS
            // 
            this.txtMR_NURSE_PART_STATUS.Location = new System.Drawing.Point(300, 168);
            this.txtMR_NURSE_PART_STATUS.Name = "txtMR_NURSE_PART_STATUS";
            this.txtMR_NURSE_PART_STATUS.ReadOnly = true;
            this.txtMR_NURSE_PART_STATUS.Size = new System.Drawing.Size(120, 21);
            this.txtMR_NURSE_PART_STATUS.TabIndex = 2;
            this.txtMR_NURSE_PART_STATUS.TabStop = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(234, 267);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 1;
            this.label10.Text = "签收时间：";
            // 
            // txtMR_BACK_DATE_TIME
            // 
            this.txtMR_BACK_DATE_TIME.Location = new System.Drawing.Point(300, 263);
            this.txtMR_BACK_DATE_TIME.Name = "txtMR_BACK_DATE_TIME";
            this.txtMR_BACK_DATE_TIME.ReadOnly = true;
            this.txtMR_BACK_DATE_TIME.Size = new System.Drawing.Size(120, 21);
            this.txtMR_BACK_DATE_TIME.TabIndex = 2;
            this.txtMR_BACK_DATE_TIME.TabStop = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(15, 267);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 12);
            this.label11.TabIndex = 1;
            this.label11.Text = "签收人：";
            // 
            // txtMR_BACK_MAN
            // 
            this.txtMR_BACK_MAN.Location = new System.Drawing.Point(79, 263);
            this.txtMR_BACK_MAN.Name = "txtMR_BACK_MAN";
            this.txtMR_BACK_MAN.ReadOnly = true;
            this.txtMR_BACK_MAN.Size = new System.Drawing.Size(120, 21);
            this.txtMR_BACK_MAN.TabIndex = 2;
            this.txtMR_BACK_MAN.TabStop = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(234, 300);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 1;
            this.label12.Text = "编目时间：";
            // 
            // txtCATALOG_DATE
            // 
            this.txtCATALOG_DATE.Location = new System.Drawing.Point(300, 296);
            this.txtCATALOG_DATE.Name = "txtCATALOG_DATE";
            this.txtCATALOG_DATE.ReadOnly = true;
            this.txtCATALOG_DATE.Size = new System.Drawing.Size(120, 21);
            this.txtCATALOG_DATE.TabIndex = 2;
            this.txtCATALOG_DATE.TabStop = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(15, 300);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 1;
            this.label13.Text = "编目人：";
            // 
            // txtCATALOGER
            // 
            this.txtCATALOGER.Location = new System.Drawing.Point(79, 296);
            this.txtCATALOGER.Name = "txtCATALOGER";
            this.txtCATALOGER.ReadOnly = true;
            this.txtCATALOGER.Size = new System.Drawing.Size(120, 21);
            this.txtCATALOGER.TabIndex = 2;
            this.txtCATALOGER.TabStop = false;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(234, 331);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 1;
            this.label14.Text = "归档时间：";
            // 
            // txtPAPER_MR_RECEIVE_DATE
            // 
            this.txtPAPER_MR_RECEIVE_DATE.Location = new System.Drawing.Point(300, 327);
            this.txtPAPER_MR_RECEIVE_DATE.Name = "txtPAPER_MR_RECEIVE_DATE";
            this.txtPAPER_MR_RECEIVE_DATE.ReadOnly = true;
            this.txtPAPER_MR_RECEIVE_DATE.Size = new System.Drawing.Size(120, 21);
            this.txtPAPER_MR_RECEIVE_DATE.TabIndex = 2;
            this.txtPAPER_MR_RECEIVE_DATE.TabStop = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(15, 331);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(53, 12);
            this.label15.TabIndex = 1;
            this.label15.Text = "归档人：";
            // 
            // txtPAPER_MR_RECEIVER
            // 
            this.txtPAPER_MR_RECEIVER.Location = new System.Drawing.Point(79, 327);
            this.txtPAPER_MR_RECEIVER.Name = "txtPAPER_MR_RECEIVER";
            this.txtPAPER_MR_RECEIVER.ReadOnly = true;
            this.txtPAPER_MR_RECEIVER.Size = new System.Drawing.Size(120, 21);
            this.txtPAPER_MR_RECEIVER.TabIndex = 2;
            this.txtPAPER_MR_RECEIVER.TabStop = false;
            // 
            // btnCancelReceive
            // 
            this.btnCancelReceive.Location = new System.Drawing.Point(128, 396);
            this.btnCancelReceive.Name = "btnCancelReceive";
            this.btnCancelReceive.Size = new System.Drawing.Size(91, 23);
            this.btnCancelReceive.TabIndex = 5;
            this.btnCancelReceive.Text = "取消签收(&C)";
            this.btnCancelReceive.UseVisualStyleBackColor = true;
            this.btnCancelReceive.Visible = false;
            this.btnCancelReceive.Click += new System.EventHandler(this.btnCancelReceive_Click);
            // 
            // lablSE
            // 
            this.lablSE.AutoSize = true;
            this.lablSE.ForeColor = System.Drawing.Color.Red;
            this.lablSE.Location = new System.Drawing.Point(-2, 364);
            this.lablSE.Name = "lablSE";
            this.lablSE.Size = new System.Drawing.Size(77, 12);
            this.lablSE.TabIndex = 1;
            this.lablSE.Text = "标记病案号：";
            this.lablSE.Visible = false;
            // 
            // txtINP_NO_ALIAS
            // 
            this.txtINP_NO_ALIAS.Location = new System.Drawing.Point(79, 361);
            this.txtINP_NO_ALIAS.Name = "txtINP_NO_ALIAS";
            this.txtINP_NO_ALIAS.Size = new System.Drawing.Size(120, 21);
            this.txtINP_NO_ALIAS.TabIndex = 7;
            this.txtINP_NO_ALIAS.Visible = false;
            // 
            // btnSign
            // 
            this.btnSign.Location = new System.Drawing.Point(33, 396);
            this.btnSign.Name = "btnSign";
            this.btnSign.Size = new System.Drawing.Size(75, 23);
            this.btnSign.TabIndex = 5;
            this.btnSign.Text = "标记(&S)";
            this.btnSign.UseVisualStyleBackColor = true;
            this.btnSign.Visible = false;
            this.btnSign.Click += new System.EventHandler(this.btnSign_Click);
            // 
            // frmMrStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(461, 441);
            this.Controls.Add(this.txtINP_NO_ALIAS);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtPAPER_MR_RECEIVER);
            this.Controls.Add(this.txtCATALOGER);
            this.Controls.Add(this.txtMR_BACK_MAN);
            this.Controls.Add(this.txtGuiDang);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.txtPAPER_MR_RECEIVE_DATE);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtCATALOG_DATE);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.txtMR_BACK_DATE_TIME);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.txtMRQC);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtCatalog);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtPatId);
            this.Controls.Add(this.txtInpNo);
            this.Controls.Add(this.txtVisitId);
            this.Controls.Add(this.txtReceive);
            this.Controls.Add(this.lablSE);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtMR_NURSE_PART_STATUS);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtMR_DOCTOR_PART_STATUS);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnCancelReceive);
            this.Controls.Add(this.btnSign);
            this.Controls.Add(this.btnOpen);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMrStatus";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "病历状态查询";
            this.Load += new System.EventHandler(this.frmMrStatus_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnQuery;
        private System.Windows.Forms.TextBox txtINP_NO;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtMR_DOCTOR_PART_STATUS;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.TextBox txtReceive;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtCatalog;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtGuiDang;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtVisitId;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtMRQC;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbtnINP;
        private System.Windows.Forms.RadioButton rbtnName;
        private System.Windows.Forms.RadioButton rbtnId;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtInpNo;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtPatId;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtMR_NURSE_PART_STATUS;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtMR_BACK_DATE_TIME;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtMR_BACK_MAN;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtCATALOG_DATE;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtCATALOGER;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtPAPER_MR_RECEIVE_DATE;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtPAPER_MR_RECEIVER;
        private System.Windows.Forms.RadioButton rbtnNamePhonetic;
        private System.Windows.Forms.Button btnCancelReceive;
        private System.Windows.Forms.Label lablSE;
        private System.Windows.Forms.TextBox txtINP_NO_ALIAS;
        private System.Windows.Forms.Button btnSign;
    }
}
