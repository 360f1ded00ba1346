/*
 * A hidden launcher form: on load it asks the web service for an index number for the current
 * patient and visit, and if one comes back it stops any running process named zyys, prepares a
 * zyys working folder, runs ftp.exe there and waits for it to exit, then starts zyys.exe with the
 * user ID and index number. The form closes itself in every case, so the ShowDialog in LoadForm
 * returns once this work is done.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ELBEREX.EmrSysCom;
using ELBEREX.EmrSysWebservices;
using System.IO;
using System.Diagnostics;

namespace ELBEREX.EMRCISAdapter
{
    public class frmGetHisOrder : Form, ELBEREX.EmrSysCom.EMRDynamicFormInterface
    {
        public frmGetHisOrder()
        {
            InitializeComponent();
        }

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmGetHisOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(115, 0);
            this.Name = "frmGetHisOrder";
            this.Text = "frmGetHisOrder";
            this.Load += new System.EventHandler(this.frmGetHisOrder_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        private void frmGetHisOrder_Load(object sender, EventArgs e)
        {
            // Hidden first so no empty window is shown while the blocking steps below run.
            this.Hide();

            object[] args = new object[] { "Get_x_exam_no", EmrSysPubVar.getCurPatientID(), EmrSysPubVar.getCurPatientVisitID() };
            string strIndexNo = EmrSysWebservicesUse.myEmrGenralStr(args);
            // A null result skips the launch and the form just closes; an empty string still goes
            // on.
            if (strIndexNo != null)
            {

                Process[] myProcesses = Process.GetProcesses();//获取系统中运行的所有进程  
                foreach (Process myProcess in myProcesses)
                {
                    if (myProcess.ProcessName == "zyys")//判断哪个进程的名字是我们要找的  
                    {
                        myProcess.Kill();//关闭进程  
                    }
                }

                // The folder is filled only when it is missing, so files in an existing zyys
                // folder are never replaced here.
                if (!Directory.Exists("zyys"))
                {
                    Directory.CreateDirectory("zyys");
                    File.Copy("ftp.exe", @"zyys\ftp.exe", true);
                    File.Copy("ftp_zyys.exe", @"zyys\ftp.ini", true);
                    File.Copy("pbvm80.dll", @"zyys\pbvm80.dll", true);
                    File.Copy("pbdwe80.dll", @"zyys\pbdwe80.dll", true);
                    File.Copy("libjcc.dll", @"zyys\libjcc.dll", true);
                }
                // From here relative paths resolve inside zyys, so ftp.exe and zyys.exe are looked
                // up there.
                Environment.CurrentDirectory = @"zyys";
                Process ftpProcess = Process.Start(@"ftp.exe");

                if (ftpProcess != null)
                {
                    // Blocks the UI thread until ftp.exe exits, so zyys.exe is looked for only
                    // after it has finished.
                    ftpProcess.WaitForExit();//用阻塞UI框架线程来同步等待  
                }

                if (File.Exists("zyys.exe"))
                {
                    // Arguments are the user ID and index number joined by '^', e.g. user U01 and
                    // index 123 give "U01^123".
                    Process.Start("zyys.exe", EmrSysPubVar.getUserID() + "^" + strIndexNo);
                }
                // Steps back out of zyys so later relative paths resolve against the starting
                // directory.
                Environment.CurrentDirectory = @"..";
            }
            this.Close();
        }

        bool ELBEREX.EmrSysCom.EMRDynamicFormInterface.LoadForm(bool bModel)
        {
            // Modal, so this returns only after the load handler has closed the form; the result
            // is always true.
            this.ShowDialog();
            return true;
        }
    }
}
