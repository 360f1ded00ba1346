/*
 * Looks up the patient's ward code and bed label for a given patient and visit, then starts an
 * external order-entry program with the user ID, ward and bed as one comma-separated argument.
 * Both status methods return true unconditionally.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using ELBEREX.EmrSysCom;
using ELBEREX.EmrSysDAL;

namespace ELBEREX.EMREdit
{
    public class UCOrderIn : UserControl,EmrEditUCInterface
    {
        private string strSQL;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UCOrderIn";
            this.Size = new System.Drawing.Size(148, 38);
            this.ResumeLayout(false);
        }

        public UCOrderIn()
        {
            InitializeComponent();
        }
     
        //判断控件是否为不保存直接离开
        //参数：无
        //返回：
        //bool:返回是否需要保存编辑文档的标识，方便关闭组件，提高速度
        public bool cmdCheckIsUnSave()
        {
            return true;
        }
        //得到关闭标志，用于判断是否继续加载该组件下文件列表
        public bool getCloseFlag()
        {
            return true;
        }

        //添加宿主实现的接口
        //根据wardcode和bedlabel调取住院医嘱录入程序
        public void setPatientInfo(string strPatientID, int nVisitID)
        {
            // Single quotes in the patient ID are doubled before being embedded in the SQL text.
            strSQL = "select a.ward_code,b.bed_label from Pats_In_Hospital a,bed_rec b where a.ward_code=b.ward_code and a.bed_no=b.bed_no AND a.patient_id='" + (strPatientID ?? "").Replace("'", "''") + "' and a.visit_id=" + nVisitID + " ";
            DataTable rdTable = DALUse.Query(strSQL).Tables[0];
            // With no matching row, the argument stays as two commas, giving three empty fields.
            string orderptstr = ",,";
            if (rdTable.Rows.Count > 0)
            {
                DataRow dr = rdTable.Rows[0];
                // Example: user "D01", ward "W3", bed "12" gives "D01,W3,12".
                orderptstr = EmrSysPubVar.getUserID() + "," + dr["ward_code"].ToString() + "," + dr["bed_label"].ToString();
            }
            try
            {
                // The path depends on the current working directory; any launch failure shows a
                // message instead of propagating.
                Process.Start(Directory.GetCurrentDirectory() + @"\HIS\orderin.exe", orderptstr);
            }
            catch (Exception)
            {
                MessageBox.Show("打开医嘱录入程序错误！");
            }
        }


    }
}
