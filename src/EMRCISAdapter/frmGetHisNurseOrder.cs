/*
 * Runs as a hidden modal dialog that launches an external download-and-run sequence for the
 * current patient. Load asks the web service for a string keyed by patient and visit ID; if it is
 * not null, it kills "zyys" processes, prepares a "bqxt" folder, runs ftp.exe there to completion,
 * then starts bqgl.exe with the user ID. Load always ends by closing the form, which lets LoadForm
 * return.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ELBEREX.EmrSysCom;
using ELBEREX.EmrSysWebservices;

namespace ELBEREX.EMRCISAdapter
{
    public partial class frmGetHisNurseOrder : Form, EMRDynamicFormInterface
    {  
        public frmGetHisNurseOrder() {
            InitializeComponent();
        }

        private void frmGetHisNurseOrder_Load(object sender, EventArgs e) {
            this.Hide();
            object[] args = new object[] { "Get_x_exam_no",
                EmrSysPubVar.getCurPatientID(), EmrSysPubVar.getCurPatientVisitID()
            };
            //获取病人检验信息索引号
            string strIndexNo = EmrSysWebservicesUse.myEmrGenralStr(args);
            // When the service returns null, nothing is started and the form closes at once, so
            // ShowDialog returns.
            if (strIndexNo != null) {
                //先删除原有的检验指针进程
                Process[] processes = Process.GetProcesses();
                // ProcessName has no ".exe" suffix, so every running "zyys" instance matches and
                // is killed.
                foreach (Process process in processes) {
                    if (process.ProcessName == "zyys") {
                        process.Kill();
                    }
                }
                //检测下载文件目录bqxt是否存在，存在直接切换
                //如果不存在，创建目录，并复制文件
                if (!Directory.Exists("bqxt")) {
                    // Files are copied only when the folder is first created; an existing "bqxt"
                    // is reused as it stands.
                    Directory.CreateDirectory("bqxt");
                    File.Copy("ftp.exe", @"bqxt\ftp.exe", true);
                    // ftp_bqxt.exe is copied under the name ftp.ini.
                    File.Copy("ftp_bqxt.exe", @"bqxt\ftp.ini", true);
                    File.Copy("pbvm80.dll", @"bqxt\pbvm80.dll", true);
                    File.Copy("pbdwe80.dll", @"bqxt\pbdwe80.dll", true);
                    File.Copy("libjcc.dll", @"bqxt\libjcc.dll", true);
                }
                // The relative paths below, ftp.exe and bqgl.exe, now resolve inside "bqxt".
                Environment.CurrentDirectory = "bqxt";
                Process ftpProcess = Process.Start(@"ftp.exe");
                if (ftpProcess != null) {
                    // Waiting here makes the bqgl.exe check run only after ftp.exe has exited.
                    ftpProcess.WaitForExit();
                }
                //下载完压缩包后，对进程进行切换
                if (File.Exists("bqgl.exe")) {
                    Process.Start(@"bqgl.exe", EmrSysPubVar.getUserID());
                }
                //切回原目录
                Environment.CurrentDirectory = "..";
            }
            Close();
        }

        #region EMRDynamicFormInterface 成员

        bool EMRDynamicFormInterface.LoadForm(bool bModel) {
            // Blocks until Load closes the form.
            this.ShowDialog();
            return true;
        }

        #endregion
    }
}
