/*
 * Shows quality statistics per single disease in a report control, either read from a daily XML
 * report on a remote share or computed on demand from visit, diagnosis and operation tables. Load
 * builds dtColumns, which sets up the control's columns and, in FindFollowAppoint, also becomes
 * the SELECT list over the disease dictionary. Picking a date maps the share with net use, reads
 * that day's XML and removes the mapping. A search fills each dictionary row with outcome counts,
 * rates, average stay, days before surgery and fee. Both paths end by storing their table in the
 * field ds, which the export checks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using ELBEREX.EMRCISAdapter;
using ELBEREX.EmrSysCom;
using ELBEREX.EmrSysDAL;
using ELBEREX.EmrSysWebservices;

namespace ELBEREX.EMREdit
{
    public partial class frmSingleDiseaseReport : Form, EMRDynamicFormInterface
    {
        /// <summary>
        /// Column definitions built once in Load; used for the grid columns and as the SELECT list
        /// for the dictionary query.
        /// </summary>
        private DataTable dtColumns;
        private string strCondition1 = string.Empty, strCondition2 = string.Empty, strCondition3 = string.Empty, strDeptCode = string.Empty;
        /// <summary>
        /// In this class these two are only read, as the sizes given to the progress bar at the end
        /// of FindFollowAppoint.
        /// </summary>
        private int iDiseaseCount = 0;
        private int iPatCount = 0;
        /// <summary>
        /// Result set now on screen. Loading a daily report or running a search replaces it.
        /// </summary>
        private DataSet ds = new DataSet();
        /// <summary>
        /// First table of the daily report that was loaded last.
        /// </summary>
        private DataTable dt = new DataTable();
        /// <summary>
        /// Dictionary query result. FindFollowAppoint writes the computed figures straight into its
        /// rows before it is shown.
        /// </summary>
        private DataSet dsDisease = new DataSet();

        public frmSingleDiseaseReport()
        {
            InitializeComponent();
        }

        #region EMRDynamicFormInterface 成员

        /// <summary>
        /// Opens the form modally and returns true once it is closed; bModel is not read.
        /// </summary>
        bool EMRDynamicFormInterface.LoadForm(bool bModel)
        {
            ShowDialog();
            return true;
        }

        #endregion
        
        private void frmSingleDiseaseReport_Load(object sender, EventArgs e)
        {
            // 选择报告日期: the 30 days up to today, newest first, named as the report files are.
            for (int i = 0; i < 30; i++)
                toolStripComboBox1.Items.Add(DateTime.Today.AddDays(-i).ToString("yyyy-MM-dd"));

            // Each row describes one grid column. The row order is also the column order of the
            // SELECT in FindFollowAppoint.
            dtColumns = new DataTable();
            dtColumns.Columns.Add("Caption", typeof(string));
            dtColumns.Columns.Add("FieldName", typeof(string));
            dtColumns.Columns.Add("Name", typeof(string));
            dtColumns.Columns.Add("Width", typeof(int));
            dtColumns.Columns.Add("AllowEdit", typeof(bool));
            dtColumns.Columns.Add("ReadOnly", typeof(bool));

            // FieldName doubles as the SQL alias, so it must match the column names
            // FindFollowAppoint writes to, such as CURERATE or AVGFEE.
            DataRow drNew = dtColumns.NewRow();
            drNew["Caption"] = "单病种名称";
            drNew["FieldName"] = "DISEASENAME";
            drNew["Name"] = "DISEASENAME";
            drNew["Width"] = 80;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);

            drNew = dtColumns.NewRow();
            drNew["Caption"] = "ICD编码";
            drNew["FieldName"] = "DISEASECODE";
            drNew["Name"] = "DISEASECODE";
            drNew["Width"] = 80;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);

            drNew = dtColumns.NewRow();
            drNew["Caption"] = "治愈率";
            drNew["FieldName"] = "CURERATE";
            drNew["Name"] = "CURERATE";
            drNew["Width"] = 80;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);

            drNew = dtColumns.NewRow();
            drNew["Caption"] = "好转率";
            drNew["FieldName"] = "BETTERRATE";
            drNew["Name"] = "BETTERRATE";
            drNew["Width"] = 80;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);

            drNew = dtColumns.NewRow();
            drNew["Caption"] = "未愈率";
            drNew["FieldName"] = "NONCURERATE";
            drNew["Name"] = "NONCURERATE";
            drNew["Width"] = 80;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);

            drNew = dtColumns.NewRow();
            drNew["Caption"] = "死亡率";
            drNew["FieldName"] = "DEADERATE";
            drNew["Name"] = "DEADERATE";
            drNew["Width"] = 80;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);

            drNew = dtColumns.NewRow();
            drNew["Caption"] = "其他率";
            drNew["FieldName"] = "OTHERERATE";
            drNew["Name"] = "OTHERERATE";
            drNew["Width"] = 80;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);

            drNew = dtColumns.NewRow();
            drNew["Caption"] = "平均住院日";
            drNew["FieldName"] = "AVGINHOSPITALDAYS";
            drNew["Name"] = "AVGINHOSPITALDAYS";
            drNew["Width"] = 80;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);

            drNew = dtColumns.NewRow();
            drNew["Caption"] = "平均费用";
            drNew["FieldName"] = "AVGFEE";
            drNew["Name"] = "AVGFEE";
            drNew["Width"] = 80;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);

            drNew = dtColumns.NewRow();
            drNew["Caption"] = "平均医药比";
            drNew["FieldName"] = "AVGTREATMEDICAL";
            drNew["Name"] = "AVGTREATMEDICAL";
            drNew["Width"] = 80;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);

            drNew = dtColumns.NewRow();
            drNew["Caption"] = "平均抗比";
            drNew["FieldName"] = "AVGANTIMEDICAL";
            drNew["Name"] = "AVGANTIMEDICAL";
            drNew["Width"] = 80;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);

            // The only column wider than 80.
            drNew = dtColumns.NewRow();
            drNew["Caption"] = "平均手术前住院天数";
            drNew["FieldName"] = "AVGDAYSBEFOREOPERATION";
            drNew["Name"] = "AVGDAYSBEFOREOPERATION";
            drNew["Width"] = 130;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);

            drNew = dtColumns.NewRow();
            drNew["Caption"] = "治愈数";
            drNew["FieldName"] = "CURECOUNT";
            drNew["Name"] = "CURECOUNT";
            drNew["Width"] = 80;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);

            drNew = dtColumns.NewRow();
            drNew["Caption"] = "好转数";
            drNew["FieldName"] = "BETTERCOUNT";
            drNew["Name"] = "BETTERCOUNT";
            drNew["Width"] = 80;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);

            drNew = dtColumns.NewRow();
            drNew["Caption"] = "未愈数";
            drNew["FieldName"] = "NONCURECOUNT";
            drNew["Name"] = "NONCURECOUNT";
            drNew["Width"] = 80;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);
            
            drNew = dtColumns.NewRow();
            drNew["Caption"] = "死亡数";
            drNew["FieldName"] = "DEADCOUNT";
            drNew["Name"] = "DEADCOUNT";
            drNew["Width"] = 80;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);

            // This must stay the last row, or at least the last row must not be DISEASENAME or
            // DISEASECODE, because only the placeholder branch in FindFollowAppoint leaves out the
            // trailing comma.
            drNew = dtColumns.NewRow();
            drNew["Caption"] = "其他数";
            drNew["FieldName"] = "OTHERCOUNT";
            drNew["Name"] = "OTHERCOUNT";
            drNew["Width"] = 80;
            drNew["AllowEdit"] = false;
            drNew["ReadOnly"] = true;
            dtColumns.Rows.Add(drNew);

            // Passes the finished definition table to the report control.
            ucMrErrorReport1.GetColumns(dtColumns);
        }

        private bool GetConditions()
        {
            
            return true;
        }

        private void Data_Load(string strCommandText)
        {

            
        }

        private void ucPatientInfoAndMrFile1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs the same handler as the export button, so the menu item has the same checks.
        /// </summary>
        private void 导入至EXCELToolStripMenuItem_Click(object sender, EventArgs e)
        {
            button3_Click(sender, e);
        }

        /// <summary>
        /// Loads an empty table into the control so the grid is blank before a new report is read.
        /// </summary>
        private void ClearTable()
        {
            ucMrErrorReport1.DataLoad(new DataTable());
        }

        /// <summary>
        /// Maps the remote host with the Windows net use command. Returns true only if the command
        /// wrote nothing to standard error.
        /// </summary>
        public static bool Connect(string remoteHost, string userName, string passWord)
        {
            bool result = false;
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            try
            {
                proc.StartInfo.FileName = "net.exe";
                // For host "srv", user "u" and password "p" the arguments are: use \\srv "p"
                // /user:"u".
                proc.StartInfo.Arguments = @"use \\" + remoteHost + " \"" + passWord + "\" /user:\"" + userName + "\"";
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardInput = true;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardError = true;
                proc.StartInfo.CreateNoWindow = true;
                proc.Start();
                // With standard input closed, any prompt from net.exe reads end of input at once.
                proc.StandardInput.Close();
                // Checks once per second until the process ends.
                while (!proc.HasExited)
                {
                    proc.WaitForExit(1000);
                }
                // Standard error is read only after exit. An empty string counts as success.
                string errormsg = proc.StandardError.ReadToEnd();
                proc.StandardError.Close();
                if (string.IsNullOrEmpty(errormsg)) result = true;
            }
            catch (System.Exception)
            {
            }
            finally
            {
                proc.Close();
                proc.Dispose();
            }
            // If starting or waiting throws, result stays false.
            return result;
        }

        /// <summary>
        /// Removes the net use mapping to the host. Success is judged the same way as in Connect:
        /// nothing written to standard error.
        /// </summary>
        public static bool DisConnect(string remoteHost)
        {
            bool result = false;
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            try
            {
                proc.StartInfo.FileName = "net.exe";
                // For host "srv" the arguments are: use \\srv /delete.
                proc.StartInfo.Arguments = @"use \\" + remoteHost + " /delete";
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardInput = true;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardError = true;
                proc.StartInfo.CreateNoWindow = true;
                proc.Start();
                proc.StandardInput.Close();
                while (!proc.HasExited)
                {
                    proc.WaitForExit(1000);
                }
                string errormsg = proc.StandardError.ReadToEnd();
                proc.StandardError.Close();
                // Any exception in the try block leaves result false.
                if (string.IsNullOrEmpty(errormsg)) result = true;
            }
            catch (Exception)
            {
            }
            finally
            {
                proc.Close();
                proc.Dispose();
            }
            return result;
        }
        private void toolStripComboBox1_Click(object sender, EventArgs e)
        {
           
        }
        /// <summary>
        /// Loads the daily report chosen in the combo box. It maps the share first, reads
        /// "&lt;strRemotePath&gt;&lt;selected item&gt;.xml", then removes the mapping.
        /// </summary>
        private void toolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each myEmrGenralStr call looks up one configured string by key: the report folder,
            // then the password, then the user.
            object[] paramNames = new object[] { "MRErrorReport" };
            // strRemotePath is joined directly to the file name, so the configured value must already
            // end with a path separator.
            string strRemotePath = EmrSysWebservices.EmrSysWebservicesUse.myEmrGenralStr(paramNames);

            paramNames = new object[] { "RemotePassword" };
            string strPassWord = EmrSysWebservices.EmrSysWebservicesUse.myEmrGenralStr(paramNames);
            paramNames = new object[] { "RemoteUser" };
            string strUser = EmrSysWebservices.EmrSysWebservicesUse.myEmrGenralStr(paramNames);

            string strRemote = string.Empty;
            // Only the first ip_addr row is used.
            string strSql = "Select ip_addr From mr_work_path";
            DataSet ds = EmrSysDAL.DALUse.Query(strSql);
            // If the query returns no table at all, strRemote stays empty and Connect is still
            // called with it.
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // The break ends the loop after the first row.
                        strRemote = dr["ip_addr"].ToString(); break;
                    }
                }
                else
                {
                    MessageBox.Show("获取远程服务器地址失败，请联系管理员"); return;
                }
            }
            // Connect runs before the try, so the finally below always follows it.
            bool bConnected = Connect(strRemote, strUser, strPassWord);
            try
            {
                if (bConnected)
                {
                    // The combo item text is the file name stem. For example, an item "2020-01-05"
                    // reads "<strRemotePath>2020-01-05.xml".
                    string strPath = strRemotePath + toolStripComboBox1.SelectedItem.ToString() + ".xml";
                    // The file is checked before reading, so a date with no report only shows a
                    // message.
                    FileInfo file = new FileInfo(strPath);
                    if (file.Exists)
                    {
                        ClearTable();
                        // "this." is needed because the local ds above holds the path query
                        // result. Replacing the field also makes this report the one the export
                        // sees.
                        this.ds = new DataSet();
                        this.ds.ReadXml(strPath);
                        // Only the first table of the XML is shown.
                        dt = this.ds.Tables[0];
                        ucMrErrorReport1.DataLoad(dt);
                        MessageBox.Show("当前显示为 " + toolStripComboBox1.SelectedItem.ToString() + "日报告", "提示");
                    }
                    else
                    {
                        MessageBox.Show("该日无报告", "提示");
                    }
                }
                else
                {
                    MessageBox.Show("连接远程服务器失败", "提示");
                }
            }
            finally
            {
                // The disconnect runs whether or not Connect succeeded or the report could be read,
                // so a mapping left over from an earlier run is also removed.
                DisConnect(strRemote);
            }

        }

        /// <summary>
        /// Closes the form. It was opened with ShowDialog, so LoadForm then returns.
        /// </summary>
        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Replaces each straight apostrophe with the ‘ character, so the result contains no single
        /// quote.
        /// </summary>
        private string GetSafeSting(string str)
        {
            return str.Replace('\'', '‘');
        }

        /// <summary>
        /// Export only looks at this.ds. That set is filled by loading a daily report or by a
        /// search, so it decides whether anything can be exported.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            // Export needs at least one table with rows in this.ds.
            if (ds.Tables.Count > 0)
            {
                // A table with zero rows does nothing at all. The message below shows only when ds
                // has no table.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    // The dialog only offers the .xls extension.
                    dlg.Filter = "(*.xls)|*.xls";
                    dlg.RestoreDirectory = true;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        string LocalPath = dlg.FileName.Trim();
                        // The report control writes the file to the chosen path.
                        ucMrErrorReport1.InsertToExcel(LocalPath);
                    }
                }
            }
            else
            {
                MessageBox.Show("当前界面尚无结果，无法导出");
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            FindFollowAppoint();
        }
        /// <summary>
        /// Builds the dictionary query from dtColumns. For each disease code it counts the matching
        /// visits and their outcomes and sums stay length, days before surgery and payments. It
        /// writes the counts, rates and averages into that dictionary row, then shows the table and
        /// stores it in ds.
        /// </summary>
        private void FindFollowAppoint()
        {
            // DISEASENAME and DISEASECODE come from the dictionary columns. Every other field is
            // selected as an empty literal, so the result already has a column for each figure
            // filled in later.
            StringBuilder sbColumns = new StringBuilder();
            if (dtColumns.Rows.Count > 0)
            {
                int iCount = 0;
                foreach (DataRow drColumn in dtColumns.Rows)
                {
                    iCount++;
                    if (drColumn["FieldName"].ToString() == "DISEASENAME")
                    {
                        sbColumns.Append(" DIAGNOSIS_NAME as " + drColumn["FieldName"].ToString() + ", ");
                    }
                    else if (drColumn["FieldName"].ToString() == "DISEASECODE")
                    {
                        sbColumns.Append(" DIAGNOSIS_CODE as " + drColumn["FieldName"].ToString() + ", ");
                    }
                    else
                    {
                        // Only the final row has no trailing comma, so the list ends cleanly when
                        // that row falls in this branch.
                        if (iCount == dtColumns.Rows.Count)
                            sbColumns.Append(" '' as " + drColumn["FieldName"].ToString());
                        else
                            sbColumns.Append(" '' as " + drColumn["FieldName"].ToString() + ", ");
                    }
                    
                }
            }
            // The result looks like: select DIAGNOSIS_NAME as DISEASENAME, DIAGNOSIS_CODE as
            // DISEASECODE, '' as CURERATE, …, '' as OTHERCOUNT from EMR_DISEASE_QUALITY_STD_ICD.
            string strSql = @"select " + sbColumns + " from EMR_DISEASE_QUALITY_STD_ICD";
            dsDisease = DALUse.Query(strSql);
            if (dsDisease.Tables.Count > 0)
            {
                if (dsDisease.Tables[0].Rows.Count > 0)
                {
                    DataSet dsTemp;
                    // One pass per dictionary row. A disease with no matching visits keeps the
                    // empty literals from the query.
                    foreach (DataRow drDisease in dsDisease.Tables[0].Rows)
                    {
                        // The counters start at zero for each disease. They are float, so the
                        // divisions below give fractions, not integer results.
                        int iPatientCount = 0;
                        float fCureCount = 0;//治愈数
                        float fBetterCount = 0;//好转数
                        float fNonCureCount = 0;//未愈数
                        float fDeadCount = 0;//死亡数
                        float fOtherCount = 0;//其他数
                        float fCureRate = 0;//治愈率
                        float fBetterRate = 0;//好转率
                        float fNonCureRate = 0;//未愈率
                        float fDeadRate = 0;//死亡率
                        float fOtherRate = 0;//其他率
                        TimeSpan ts1;
                        TimeSpan ts2;
                        float fAvgDays = 0;//平均住院日
                        float fAvgDaysBefore = 0;//平均术前住院天数
                        float fAvgPatFee = 0;//平均费用
                        object objOperatingDate;

                        strSql = @" SELECT distinct a.PATIENT_ID,a.VISIT_ID,b.TREAT_RESULT,a.TOTAL_PAYMENTS,a.ADMISSION_DATE_TIME,a.DISCHARGE_DATE_TIME " +
                            @" FROM  PAT_VISIT a,FINAL_CHIEF_DIAGNOSIS b,DIAGNOSTIC_CATEGORY c ";
                        // Matches visits whose category row with diagnosis_type '3' and
                        // DIAGNOSIS_NO 1 has this disease code. Quotes in the code are doubled so
                        // they stay inside the SQL literal.
                        strSql += @" WHERE (a.PATIENT_ID = b.PATIENT_ID)  AND (a.VISIT_ID = b.VISIT_ID) "+
                            @"   AND (b.PATIENT_ID = c.PATIENT_ID)  AND (b.VISIT_ID = c.VISIT_ID)  AND (c.diagnosis_type='3')  AND (c.DIAGNOSIS_NO=1)" +
                            @" AND (c.DIAGNOSIS_CODE = '" + drDisease["DISEASECODE"].ToString().Replace("'", "''") + "')";
                        dsTemp = DALUse.Query(strSql);
                        if (dsTemp.Tables.Count > 0)
                        {
                            if (dsTemp.Tables[0].Rows.Count > 0)
                            {
                                // Each distinct visit row counts as one patient in every average
                                // below.
                                iPatientCount = dsTemp.Tables[0].Rows.Count;
                                foreach (DataRow drPat in dsTemp.Tables[0].Rows)
                                {
                                    // Each visit adds to exactly one outcome counter, so the five
                                    // counts always add up to iPatientCount.
                                    switch (drPat["TREAT_RESULT"].ToString())
                                    {
                                        case "治愈":
                                            fCureCount++; break;
                                        case "好转":
                                            fBetterCount++; break;
                                        case "未愈":
                                            fNonCureCount++; break;
                                        case "死亡":
                                            fDeadCount++; break;
                                        case "其他":
                                            fOtherCount++; break;
                                        // Any TREAT_RESULT not listed above, including an empty
                                        // one, counts as other.
                                        default:
                                            fOtherCount++; break;

                                    }
                                    //平均住院日
                                    if (drPat["DISCHARGE_DATE_TIME"] != null && drPat["DISCHARGE_DATE_TIME"].ToString().Length > 0)
                                    {
                                        // Stay length is discharge minus admission.
                                        ts1 = Convert.ToDateTime(drPat["DISCHARGE_DATE_TIME"].ToString()).Subtract(Convert.ToDateTime(drPat["ADMISSION_DATE_TIME"].ToString()));
                                    }
                                    else
                                    {
                                        // A visit with no discharge time is measured up to the
                                        // current moment.
                                        ts1 = DateTime.Now.Subtract(Convert.ToDateTime(drPat["ADMISSION_DATE_TIME"].ToString()));
                                    }
                                    // Days drops the part of a day. For example, admission 1st
                                    // 08:00 and discharge 4th 07:00 is 2 days 23 hours and adds 2.
                                    fAvgDays += ts1.Days;
                                    //平均费用
                                    if (drPat["TOTAL_PAYMENTS"] != null && drPat["TOTAL_PAYMENTS"].ToString().Length > 0)
                                    {
                                        // A visit with an empty TOTAL_PAYMENTS adds nothing, but
                                        // it still counts in the divisor for the average fee.
                                        fAvgPatFee += (float)Convert.ToDouble(drPat["TOTAL_PAYMENTS"].ToString());
                                    }
                                    
                                    //手术前住院日
                                    strSql = @"select min(operating_date) from operation where patient_id = '" + drPat["patient_id"].ToString().Replace("'", "''") + "' and visit_id = '" + drPat["visit_id"].ToString().Replace("'", "''") + "' ";
                                    // Finds the earliest operation date for this visit.
                                    objOperatingDate = DALUse.GetSingle(strSql);
                                    if (objOperatingDate != null)
                                    {
                                        ts2 = Convert.ToDateTime(objOperatingDate.ToString()).Subtract(Convert.ToDateTime(drPat["ADMISSION_DATE_TIME"].ToString()));
                                    }
                                    else
                                    {
                                        // When the lookup gives null, the whole stay counts as
                                        // days before surgery.
                                        ts2 = ts1;
                                    }
                                    fAvgDaysBefore += ts2.Days;
                                }
                                // Rates are fractions of the visit count. For example, 7 cured out
                                // of 10 visits gives 0.7.
                                fCureRate = fCureCount / iPatientCount;
                                fBetterRate = fBetterCount / iPatientCount;
                                fNonCureRate = fNonCureCount / iPatientCount;
                                fDeadRate = fDeadCount / iPatientCount;
                                fOtherRate = fOtherCount / iPatientCount;

                                // Sums turn into averages here. For example, stays of 2, 5 and 8
                                // days give 5.
                                fAvgDays = fAvgDays / iPatientCount;
                                fAvgDaysBefore = fAvgDaysBefore / iPatientCount;
                                fAvgPatFee = fAvgPatFee / iPatientCount;
                                if (iPatientCount == 0)//兼容分母是0 的情况
                                {
                                    drDisease["CURECOUNT"] = 0;
                                    drDisease["BETTERCOUNT"] = 0;
                                    drDisease["NONCURECOUNT"] = 0;
                                    drDisease["DEADCOUNT"] = 0;
                                    drDisease["OTHERCOUNT"] = 0;
                                    drDisease["CURERATE"] = 0;
                                    drDisease["BETTERRATE"] = 0;
                                    drDisease["NONCURERATE"] = 0;
                                    drDisease["DEADERATE"] = 0;
                                    drDisease["OTHERERATE"] = 0;
                                    drDisease["AVGINHOSPITALDAYS"] = 0;
                                    drDisease["AVGDAYSBEFOREOPERATION"] = 0;
                                    drDisease["AVGFEE"] = 0;
                                }
                                else
                                {
                                    // Counts are stored as numbers, and the rates and averages
                                    // below as strings from float.ToString.
                                    drDisease["CURECOUNT"] = fCureCount;
                                    drDisease["BETTERCOUNT"] = fBetterCount;
                                    drDisease["NONCURECOUNT"] = fNonCureCount;
                                    drDisease["DEADCOUNT"] = fDeadCount;
                                    drDisease["OTHERCOUNT"] = fOtherCount;
                                    drDisease["CURERATE"] = fCureRate.ToString();
                                    drDisease["BETTERRATE"] = fBetterRate.ToString();
                                    drDisease["NONCURERATE"] = fNonCureRate.ToString();
                                    drDisease["DEADERATE"] = fDeadRate.ToString();
                                    drDisease["OTHERERATE"] = fOtherRate.ToString();
                                    drDisease["AVGINHOSPITALDAYS"] = fAvgDays.ToString();
                                    drDisease["AVGDAYSBEFOREOPERATION"] = fAvgDaysBefore.ToString();
                                    drDisease["AVGFEE"] = fAvgPatFee.ToString();
                                }
                            }
                        }
                    }
                    
                }
            }
            else
            {
                // The message appears only when the dictionary query returns no table. An empty
                // table goes on to display.
                MessageBox.Show("读取单病种字典出错");
                return;
            }
            // Shows the dictionary table with the filled rows; this.ds keeps it for the export.
            ucMrErrorReport1.DataLoad(dsDisease.Tables[0]);
            ds = dsDisease;
            // The progress bar is shown after the data has already been loaded into the control.
            UCProcessBar FormcssProcessBar = new UCProcessBar(iDiseaseCount, iPatCount);
            FormcssProcessBar.Show();
            // Both loops start at 1 and stop one below the count, so RunTime gets every pair from
            // (1,1) up to one below each size.
            for (int i = 1; i < iDiseaseCount; i++)
            {
                for (int j = 1; j < iPatCount; j++)
                {
                    FormcssProcessBar.RunTime(i, j);
                }
            }
            // The bar is disposed once all RunTime calls have finished.
            FormcssProcessBar.Dispose();
        }
    }
}
