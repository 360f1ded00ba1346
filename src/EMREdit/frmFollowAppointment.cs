/*
 * Searches discharged patients and their follow-up records, lets staff edit, add, delete and save
 * follow-ups, exports the grid to Excel, and loads a dated XML report from a network share.
 * GetConditions turns the checkboxes, date pickers and workstation type into SQL fragments kept in
 * fields, and FindFollowAppoint joins them into a query whose result replaces ds and is shown in
 * the grid. Saving, deleting, adding and exporting all work on ds.Tables[0], so they act on
 * whatever the last search or report load put there. Whether a follow-up date box is checked
 * decides both the query shape and how saving behaves.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using ELBEREX.EmrSysWebservices;

using ELBEREX.EmrSysCom;
using ELBEREX.EmrSysDAL;

namespace ELBEREX.EMREdit
{
    public partial class frmFollowAppointment : Form, EMRDynamicFormInterface
    {
        public frmFollowAppointment()
        {
            InitializeComponent();
        }

        #region 接口实现
        /// <summary>
        /// The dialog is shown modally whatever bModel is, and true is returned once it closes.
        /// </summary>
        bool EMRDynamicFormInterface.LoadForm(bool bModel)
        {
            ShowDialog();
            return true;
        }
        #endregion

        /// <summary>
        /// The four condition fields are written by GetConditions and read by FindFollowAppoint,
        /// and they keep their values between searches. strDeptCode is set only for the three known
        /// station names; for any other station it keeps its earlier value, which starts empty.
        /// </summary>
        string strCondition1 = string.Empty;
        string strCondition2 = string.Empty;
        string strCondition3 = string.Empty;
        string strDeptCode = string.Empty;
        /// <summary>
        /// ds holds the rows on screen. A search replaces it with the query result and a report
        /// load replaces it with the XML content. dt is set only by the report load.
        /// </summary>
        DataSet ds = new DataSet();
        DataTable dt = new DataTable();
        private void frmFollowAppointment_Load(object sender, EventArgs e)
        {
            // 选择报告日期: the 30 days up to today, newest first, named as the report files are.
            for (int i = 0; i < 30; i++)
                toolStripComboBox1.Items.Add(DateTime.Today.AddDays(-i).ToString("yyyy-MM-dd"));
        }

        /// <summary>
        /// Returns false after a message when no box is checked. Otherwise it fills every fragment
        /// and returns true after showing a summary. With neither follow-up box checked, the
        /// fragments filter pat_Visit columns, matching the joined query in FindFollowAppoint. With
        /// either one checked, they filter FOLLOW_APPOINTMENT columns, matching its
        /// select-only-follow-ups query.
        /// </summary>
        private bool GetConditions()
        {
            string sInfo = "您选择的条件是 \n";
            if (checkBox1.Checked == false && checkBox2.Checked == false && checkBox3.Checked == false)
            {
                MessageBox.Show("您未选择任何检索条件");
                return false;
            }
            else
            {
                // The workstation sets the scope. DOCTWS limits to the user's discharging
                // department, NURSWS to the user's ward, and MRCATALOG applies no limit.
                if (EmrSysPubVar.getStationName() == "DOCTWS")
                {
                    if (checkBox2.Checked == false && checkBox3.Checked == false)
                    {
                        strDeptCode = " pat_Visit.DEPT_DISCHARGE_FROM ='" + SqlText(EmrSysPubVar.getDeptCode()) + "'";
                        sInfo += "病案首页中登记的本科室出院患者 \n";
                    }
                    else
                    {
                        // This compares with the department name, not the code, because the joined
                        // search returns dept_dict names under DEPT_DISCHARGE_FROM and the save
                        // stores those names in FOLLOW_APPOINTMENT.
                        strDeptCode = " FOLLOW_APPOINTMENT.DEPT_DISCHARGE_FROM ='" + SqlText(EmrSysPubVar.getDeptName()) + "'";
                        sInfo += "随访记录中登记的本科室出院患者 \n";
                    }
                }
                else if (EmrSysPubVar.getStationName() == "MRCATALOG")
                {
                    // FindFollowAppoint puts "and" or "where" in front of strDeptCode, so it must
                    // be a whole predicate; 1=1 fills that place without filtering.
                    strDeptCode = " 1=1";
                    sInfo += "全院范围内出院患者 \n";
                }
                else if (EmrSysPubVar.getStationName() == "NURSWS")
                {
                    if (checkBox2.Checked == false && checkBox3.Checked == false)
                    {
                        strDeptCode = " pat_Visit.WARD_DISCHARGE_FROM ='" + SqlText(EmrSysPubVar.getDeptCode()) + "'";
                        sInfo += "病案首页中登记的本病区出院患者 \n";
                    }
                    else
                    {
                        strDeptCode = " FOLLOW_APPOINTMENT.WARD_DISCHARGE_FROM ='" + SqlText(EmrSysPubVar.getDeptName()) + "'";
                        sInfo += "随访记录中登记的本病区出院患者 \n";
                    }
                }
                if (checkBox1.Checked == true)
                {
                    if (checkBox2.Checked == false && checkBox3.Checked == false)
                    {
                        // Both ends are passed as short dates; the range runs up to the day after the
                        // end date, so rows of the end day with a time of day fall inside it.
                        strCondition1 = " and ( PAT_VISIT.DISCHARGE_DATE_TIME >= " + DBCustomFunctionUse.ToDate(dateTimePicker1.Value.ToShortDateString(), false, false) + " AND PAT_VISIT.DISCHARGE_DATE_TIME < " + DBCustomFunctionUse.ToDate(dateTimePicker2.Value.AddDays(1).ToShortDateString(), false, false) + ") ";
                        sInfo += "病案首页中登记的在 "+dateTimePicker1.Value.ToShortDateString()+" 与 "+dateTimePicker2.Value.ToShortDateString()+" 之间出院的患者 \n";
                    }
                    else
                    {
                        strCondition1 = " and ( FOLLOW_APPOINTMENT.DISCHARGE_DATE_TIME >= " + DBCustomFunctionUse.ToDate(dateTimePicker1.Value.ToShortDateString(), false, false) + " AND FOLLOW_APPOINTMENT.DISCHARGE_DATE_TIME < " + DBCustomFunctionUse.ToDate(dateTimePicker2.Value.AddDays(1).ToShortDateString(), false, false) + ") ";
                        sInfo += "随访记录中登记的在 " + dateTimePicker1.Value.ToShortDateString() + " 与 " + dateTimePicker2.Value.ToShortDateString() + " 之间出院的患者 \n";
                    }
                }
                else if (checkBox2.Checked == true || checkBox3.Checked == true)
                {
                    // Only follow-up dates are filtered here. The no-op predicate keeps the
                    // "and"-joined shape the same as when a discharge range is present.
                    strCondition1 = " and  1=1 ";
                    sInfo += "未对出院日期进行判断 \n";
                }
                if (checkBox2.Checked == true)
                {
                    // Same half-open range as the discharge date: from the start day up to, but
                    // not including, the day after the end picker.
                    strCondition2 = " and (FOLLOW_APPOINTMENT.FOLLOW_DATE_TIME >= " + DBCustomFunctionUse.ToDate(dateTimePicker3.Value.ToShortDateString(), false, false) + " AND FOLLOW_APPOINTMENT.FOLLOW_DATE_TIME < " + DBCustomFunctionUse.ToDate(dateTimePicker4.Value.AddDays(1).ToShortDateString(), false, false) + ") ";
                    sInfo += "随访记录中登记的在 " + dateTimePicker3.Value.ToShortDateString() + " 与 " + dateTimePicker4.Value.ToShortDateString() + " 之间随访过的患者 \n";
                }
                else
                {
                    // An empty fragment adds nothing to the WHERE clause.
                    strCondition2 = " ";
                    sInfo += "未对随访日期进行判断 \n";
                }
                if (checkBox3.Checked == true)
                {
                    strCondition3 = " and ( FOLLOW_APPOINTMENT.NEXT_FOLLOW_DATE_TIME >= " + DBCustomFunctionUse.ToDate(dateTimePicker5.Value.ToShortDateString(), false, false) + " AND FOLLOW_APPOINTMENT.NEXT_FOLLOW_DATE_TIME< " + DBCustomFunctionUse.ToDate(dateTimePicker6.Value.AddDays(1).ToShortDateString(), false, false) + ") ";
                    sInfo += "随访记录中登记的在 " + dateTimePicker5.Value.ToShortDateString() + " 与 " + dateTimePicker6.Value.ToShortDateString() + " 之间预约随访的患者 \n";
                }
                else
                {
                    strCondition3 = "";
                    sInfo += "未对预约随访日期进行判断 \n";
                }
                // The summary must be dismissed before the search runs. FindFollowAppoint calls
                // this on each search, including the re-search after a delete.
                MessageBox.Show(sInfo,"提示");
                return true;
            }
        }
        private void Data_Load(string strCommandText)
        {
        }

        private void ucPatientInfoAndMrFile1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The menu entry runs the export button's handler, so both go through the same checks.
        /// </summary>
        private void 导入至EXCELToolStripMenuItem_Click(object sender, EventArgs e)
        {
            button3_Click(sender, e);
        }

        /// <summary>
        /// Only the grid is emptied. ds keeps its old content until the caller replaces it.
        /// </summary>
        private void ClearTable()
        {
            this.ucMrErrorReport1.DataLoad(new DataTable());
        }

        #region 远程接入服务器
        /// <summary>
        /// Characters removed from the password and user name, which sit inside double quotes in
        /// the net use line: a quote or line break there would end the argument or the command. The
        /// host is written without quotes, so its set also drops cmd operators, the percent sign
        /// and whitespace.
        /// </summary>
        private const string QuotedUnsafeChars = "\"\r\n";
        private const string HostUnsafeChars = "\"\r\n&|<>^% \t";

        /// <summary>
        /// Null and empty input come back unchanged. Otherwise every character found in unsafeChars
        /// is dropped and the rest keep their order, e.g. a"b with QuotedUnsafeChars gives ab.
        /// </summary>
        private static string StripChars(string value, string unsafeChars)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (unsafeChars.IndexOf(c) < 0)
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 功能：使用CMD登录远程服务器
        /// </summary>
        /// <returns>
        /// Boolean型：true=成功，而false=失败。
        /// </returns>
        public static Boolean Connect(String remoteHost, String userName, String passWord)
        {
            Boolean result = false;//初始化无返回值
            // cmd.exe runs hidden with all three streams redirected. The command is typed into its
            // standard input and then "exit", so the shell ends after that single command.
            Process p = new Process();
            try
            {
                p.StartInfo.FileName = "cmd.exe";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.CreateNoWindow = true;
                p.Start();


                // Builds net use \\host "password" /user:"name" with standard output sent to NUL,
                // so only error output carries information back.
                string connComm = "net use \\\\" + StripChars(remoteHost, HostUnsafeChars) + " \"" + StripChars(passWord, QuotedUnsafeChars) + "\"  /user:\"" + StripChars(userName, QuotedUnsafeChars) + "\">NUL";
                p.StandardInput.WriteLine(connComm);
                p.StandardInput.WriteLine("exit");
                // Polls in one-second steps until cmd exits, with no upper limit, so the caller's
                // thread waits as long as net use runs.
                while (!p.HasExited)
                {
                    p.WaitForExit(1000);
                }
                // Success depends only on the error stream being empty; the exit code is not read.
                // Any exception is swallowed and leaves result false.
                string errormsg = p.StandardError.ReadToEnd();
                p.StandardError.Close();
                if (string.IsNullOrEmpty(errormsg))
                {
                    result = true;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The process is closed and disposed whether the command succeeded, failed or
                // threw.
                p.Close();
                p.Dispose();
            }
            return result;
        }

        //会话操作完毕后，关闭已建立的IPC远程会话
        public static Boolean DisConnect(String remoteHost)
        {
            // Same cmd pattern as Connect, running net use with /delete for the host. An empty
            // error stream counts as success.
            Boolean result = false;
            Process p = new Process();
            try
            {
                p.StartInfo.FileName = "cmd.exe";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.CreateNoWindow = true;
                p.Start();

                string connComm = "net use \\\\" + StripChars(remoteHost, HostUnsafeChars) + " /delete >NUL";
                p.StandardInput.WriteLine(connComm);
                p.StandardInput.WriteLine("exit");
                while (!p.HasExited)
                    p.WaitForExit(1000);
                string errormsg = p.StandardError.ReadToEnd();
                p.StandardError.Close();
                if (string.IsNullOrEmpty(errormsg))
                {
                    result = true;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                p.Close();
                p.Dispose();
            }
            return result;
        }
        #endregion
        private void toolStripComboBox1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 加载所选日期的报告
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Three settings come from the web service by key: the remote folder prefix, the
            // password and the user name.
            object[] args = { "MRErrorReport" };

            string remotePath = EmrSysWebservicesUse.myEmrGenralStr(args);

            args = new object[] { "RemotePassword" };
            string password = EmrSysWebservicesUse.myEmrGenralStr(args);
            args = new object[] { "RemoteUser" };
            string userName = EmrSysWebservicesUse.myEmrGenralStr(args);
            string remoteIp = string.Empty;
            string strSql = "Select ip_addr From mr_work_path";
            DataSet ds = DALUse.Query(strSql);
            // Only the first ip_addr row is used. If the query returns no table, remoteIp stays
            // empty and Connect is still attempted with it.
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        remoteIp = dr["ip_addr"].ToString();
                        break;
                    }
                }
                else
                {
                    MessageBox.Show("获取远程服务器地址失败，请联系管理员");
                    return;
                }
            }
            // When Connect fails, no file is tried and the user is told. DisConnect still runs
            // below, also when the report cannot be read.
            bool connected = Connect(remoteIp, userName, password);
            try
            {
                if (connected)
                {
                    // The file name is the selected yyyy-MM-dd entry plus .xml, appended straight
                    // onto remotePath with no separator added.
                    string fileOnServer = remotePath + toolStripComboBox1.SelectedItem.ToString() + ".xml";
                    System.IO.FileInfo file = new System.IO.FileInfo(fileOnServer);
                    if (file.Exists)
                    {
                        // The grid is emptied before reading. If reading the XML throws, the grid
                        // stays empty, and the finally block still disconnects.
                        ClearTable();
                        // Replacing ds means later saves, deletes, adds and exports work on the
                        // report's rows rather than the last search.
                        this.ds = new DataSet();
                        XmlReaderSettings settings = new XmlReaderSettings();
                        // Prohibiting DTDs and clearing the resolver stops the reader from
                        // processing document type declarations or fetching anything the file
                        // refers to.
                        settings.DtdProcessing = DtdProcessing.Prohibit;
                        settings.XmlResolver = null;
                        using (XmlReader reader = XmlReader.Create(fileOnServer, settings))
                        {
                            this.ds.ReadXml(reader);
                        }
                        // Only the first table of the report is shown.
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
                DisConnect(remoteIp);
            }
        }

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            SaveFollowAppoint();
        }

        /// <summary>
        /// Only rows with a non-empty FOLLOW_DATE_TIME are written. With only the discharge box
        /// checked, a row is inserted only when no record with the same patient, visit and follow
        /// date exists, so existing records are left alone. With a follow-up box checked, each
        /// row's record, found by the follow date it was loaded or last saved with, is deleted and
        /// inserted again in one transaction, which acts as an edit.
        /// </summary>
        private void SaveFollowAppoint()
        {
            // These messages only inform; the save goes on after they are closed. With no box
            // checked neither is shown, and no row is written, because both write branches need a
            // box.
            if (checkBox2.Checked == false && checkBox3.Checked == false && checkBox1.Checked == true)
            {
                MessageBox.Show("本次操作仅对新填写随访日期的条目进行保存，不会影响已经存在的随访记录 \n  如需修改已有随访记录，请勾选“随访日期”复选框重新检索后进行修改", "提示");
            }
            else if (checkBox2.Checked == true || checkBox3.Checked == true)
            {
                MessageBox.Show("本次操作将修改随访记录内容","提示");
            }
            // When ds has no tables, nothing happens and no message appears.
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string strCmdText = string.Empty;
                    foreach (DataRow Drow in ds.Tables[0].Rows)
                    {
                        // Rows without a follow-up date, such as visits never followed up in the
                        // joined search, are skipped.
                        if (Drow["FOLLOW_DATE_TIME"].ToString().Length > 0)
                        {
                            if (checkBox2.Checked == false && checkBox3.Checked == false && checkBox1.Checked == true)
                            {
                                // Looks for an existing record with the same patient, visit and
                                // follow-up date, so a row already stored is not inserted twice.
                                strCmdText = "select count(*) from FOLLOW_APPOINTMENT where patient_id = '" + SqlText(Drow["PATIENT_ID"].ToString()) + "' and visit_id = '" + SqlText(Drow["VISIT_ID"].ToString()) + "' and FOLLOW_DATE_TIME = " + DBCustomFunctionUse.ToDate(Drow["FOLLOW_DATE_TIME"].ToString(), false, false);
                                object objValue = DALUse.GetSingle(strCmdText);
                                // A null or empty count result skips the row without a message.
                                if (objValue != null && objValue.ToString().Length > 0)
                                {
                                    if (Convert.ToInt16(objValue.ToString()) > 0)
                                    {
                                    }
                                    else
                                    {
                                        // Age is the difference of calendar years, not full years:
                                        // someone born late in year N and discharged early in year
                                        // N+30 gets 30. An empty discharge or birth date makes
                                        // Convert.ToDateTime throw, which ends the save at this
                                        // row after earlier rows are already written.
                                        int nAge = Convert.ToDateTime(Drow["DISCHARGE_DATE_TIME"].ToString()).Year - Convert.ToDateTime(Drow["DATE_OF_BIRTH"].ToString()).Year;
                                        strCmdText = "insert into FOLLOW_APPOINTMENT (PATIENT_ID,VISIT_ID,FOLLOW_DATE_TIME,DISCHARGE_DATE_TIME,NAME,AGE,SERVICE_AGENCY,MAILING_ADDRESS,";
                                        strCmdText += "NEXT_OF_KIN_PHONE,TREAT_RESULT,DIAGNOSIS_DESC,DOCTOR_IN_CHARGE,FOLLOWUP_TYPE,FOLLOWUP_DOCTOR,";
                                        strCmdText += "BODY_STATUS,GUIDING_OPINIONS,NEXT_FOLLOW_DATE_TIME,DATE_OF_BIRTH,DEPT_DISCHARGE_FROM,WARD_DISCHARGE_FROM) ";
                                        strCmdText += "values ('" + SqlText(Drow["PATIENT_ID"].ToString()) + "','" + SqlText(Drow["VISIT_ID"].ToString()) + "',";
                                        strCmdText += DBCustomFunctionUse.ToDate(Drow["FOLLOW_DATE_TIME"].ToString(),false,false)+",";
                                        strCmdText += DBCustomFunctionUse.ToDate(Drow["DISCHARGE_DATE_TIME"].ToString(), false, false) + ",'" + SqlText(Drow["NAME"].ToString()) + "','" + nAge.ToString() + "','" + SqlText(Drow["SERVICE_AGENCY"].ToString()) + "','" + SqlText(Drow["MAILING_ADDRESS"].ToString()) + "',";
                                        strCmdText += "'" + SqlText(Drow["NEXT_OF_KIN_PHONE"].ToString()) + "','" + SqlText(Drow["TREAT_RESULT"].ToString()) + "','" + SqlText(Drow["DIAGNOSIS_DESC"].ToString()) + "','" + SqlText(Drow["DOCTOR_IN_CHARGE"].ToString()) + "','" + SqlText(Drow["FOLLOWUP_TYPE"].ToString()) + "','" + SqlText(Drow["FOLLOWUP_DOCTOR"].ToString()) + "',";
                                        // These two free-text fields have apostrophes replaced
                                        // with a typographic quote instead of doubled, so the
                                        // stored text differs from what was typed.
                                        strCmdText += "'" + GetSafeSting(Drow["BODY_STATUS"].ToString()) + "','" + GetSafeSting(Drow["GUIDING_OPINIONS"].ToString()) + "'," + DBCustomFunctionUse.ToDate(Drow["NEXT_FOLLOW_DATE_TIME"].ToString(), false, false) + ",";
                                        strCmdText += DBCustomFunctionUse.ToDate(Drow["DATE_OF_BIRTH"].ToString(), false, false) + ",'" + SqlText(Drow["DEPT_DISCHARGE_FROM"].ToString()) + "','" + SqlText(Drow["WARD_DISCHARGE_FROM"].ToString()) + "')";
                                        // Each row is its own statement with no transaction across
                                        // rows, and the result is not checked.
                                        DALUse.ExecuteSql(strCmdText);
                                    }                                    
                                }
                            }
                            else if (checkBox2.Checked == true || checkBox3.Checked == true)
                            {
                                // The delete and the insert run in one transaction, so a failed
                                // insert leaves the original record in place.
                                int nAge = Convert.ToDateTime(Drow["DISCHARGE_DATE_TIME"].ToString()).Year - Convert.ToDateTime(Drow["DATE_OF_BIRTH"].ToString()).Year;
                                // The delete looks up the record by the date it was loaded or last
                                // saved with; the insert writes the current, possibly edited,
                                // date.
                                string strDelete = "delete FOLLOW_APPOINTMENT where patient_id = '" + SqlText(Drow["PATIENT_ID"].ToString()) + "' and visit_id = '" + SqlText(Drow["VISIT_ID"].ToString()) + "' and FOLLOW_DATE_TIME = " + DBCustomFunctionUse.ToDate(SavedFollowDate(Drow), false, false);
                                strCmdText = "insert into FOLLOW_APPOINTMENT (PATIENT_ID,VISIT_ID,FOLLOW_DATE_TIME,DISCHARGE_DATE_TIME,NAME,AGE,SERVICE_AGENCY,MAILING_ADDRESS,";
                                strCmdText += "NEXT_OF_KIN_PHONE,TREAT_RESULT,DIAGNOSIS_DESC,DOCTOR_IN_CHARGE,FOLLOWUP_TYPE,FOLLOWUP_DOCTOR,";
                                strCmdText += "BODY_STATUS,GUIDING_OPINIONS,NEXT_FOLLOW_DATE_TIME,DATE_OF_BIRTH,DEPT_DISCHARGE_FROM,WARD_DISCHARGE_FROM) ";
                                strCmdText += "values ('" + SqlText(Drow["PATIENT_ID"].ToString()) + "','" + SqlText(Drow["VISIT_ID"].ToString()) + "',";
                                strCmdText += DBCustomFunctionUse.ToDate(Drow["FOLLOW_DATE_TIME"].ToString(), false, false) + ",";
                                strCmdText += DBCustomFunctionUse.ToDate(Drow["DISCHARGE_DATE_TIME"].ToString(), false, false) + ",'" + SqlText(Drow["NAME"].ToString()) + "','" + nAge.ToString() + "','" + SqlText(Drow["SERVICE_AGENCY"].ToString()) + "','" + SqlText(Drow["MAILING_ADDRESS"].ToString()) + "',";
                                strCmdText += "'" + SqlText(Drow["NEXT_OF_KIN_PHONE"].ToString()) + "','" + SqlText(Drow["TREAT_RESULT"].ToString()) + "','" + SqlText(Drow["DIAGNOSIS_DESC"].ToString()) + "','" + SqlText(Drow["DOCTOR_IN_CHARGE"].ToString()) + "','" + SqlText(Drow["FOLLOWUP_TYPE"].ToString()) + "','" + SqlText(Drow["FOLLOWUP_DOCTOR"].ToString()) + "',";
                                strCmdText += "'" + GetSafeSting(Drow["BODY_STATUS"].ToString()) + "','" + GetSafeSting(Drow["GUIDING_OPINIONS"].ToString()) + "'," + DBCustomFunctionUse.ToDate(Drow["NEXT_FOLLOW_DATE_TIME"].ToString(), false, false) + ",";
                                strCmdText += DBCustomFunctionUse.ToDate(Drow["DATE_OF_BIRTH"].ToString(), false, false) + ",'" + SqlText(Drow["DEPT_DISCHARGE_FROM"].ToString()) + "','" + SqlText(Drow["WARD_DISCHARGE_FROM"].ToString()) + "')";
                                // On failure the save stops at this row; earlier rows stay written
                                // and no success message is shown.
                                if (!DALUse.ExecuteSqlTran(new string[] { strDelete, strCmdText }))
                                {
                                    MessageBox.Show(Drow["NAME"].ToString() + " 的随访记录保存失败", "警告");
                                    return;
                                }
                                // Accepting makes the date just written the row's Original value,
                                // so a second save without a new search deletes the right record
                                // again.
                                Drow.AcceptChanges();
                            }
                        }
                    }
                    // Shown once the loop ends, including when every row was skipped.
                    MessageBox.Show("保存成功", "提示");
                }
                else
                {
                    MessageBox.Show("无可保存的数据", "提示");
                }
            }
        }
        /// <summary>
        /// The follow date the row's record is stored under: the one it was loaded or last saved
        /// with, so an edited date still finds the record.
        /// </summary>
        private static string SavedFollowDate(DataRow row)
        {
            // Rows read from the database or from XML and not yet accepted after an edit have an
            // Original version; rows added by button5 do not, so their current date is used.
            // Example: loaded with date A and edited to B gives A here until the save accepts the
            // row, then B.
            return row["FOLLOW_DATE_TIME", row.HasVersion(DataRowVersion.Original) ? DataRowVersion.Original : DataRowVersion.Current].ToString();
        }
        private string GetSafeSting(string str)
        {
            // Swaps each ASCII apostrophe for a left single quotation mark; callers always pass a
            // ToString result, which is never null.
            return str.Replace('\'', '‘');
        }
        private static string SqlText(string value)
        {
            // Doubles single quotes so the value stays one SQL string literal, e.g. a'b becomes
            // a''b. Null passes through unchanged.
            if (value == null)
                return value;
            return value.Replace("'", "''");
        }
        private void button3_Click(object sender, EventArgs e)
        {
            // A message appears only when ds has no tables; a table with no rows gives no export
            // and no message.
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.Filter = "(*.xls)|*.xls";
                    saveFileDialog.RestoreDirectory = true;
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        string _savePath = saveFileDialog.FileName.Trim();
                        // The grid control writes the file, so what is exported is what it shows,
                        // under the trimmed chosen path.
                        ucMrErrorReport1.InsertToExcel(_savePath);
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
        /// Runs GetConditions first and does nothing if it returns false. The chosen query's first
        /// table then replaces ds and is loaded into the grid.
        /// </summary>
        private void FindFollowAppoint()
        {
            bool bFinish = GetConditions();
            if (!bFinish)
                return;
            string strSql = string.Empty;
            if (checkBox2.Checked == false && checkBox3.Checked == false)
            {
                // With neither follow-up box checked, each visit is joined to department names,
                // the patient master index, one diagnosis row (type 3, number 1) and its follow-up
                // records. A visit with several follow-ups gives one row per follow-up, and a
                // visit with none gives one row with empty follow-up columns.
                strSql = "select pat_Visit.PATIENT_ID,pat_Visit.VISIT_ID,pat_visit.DISCHARGE_DATE_TIME, a.dept_name as DEPT_DISCHARGE_FROM,b.dept_name as WARD_DISCHARGE_FROM,pat_Visit.NEXT_OF_KIN_PHONE,pat_master_index.NAME,pat_master_index.SEX,pat_master_index.DATE_OF_BIRTH,pat_Visit.SERVICE_AGENCY,pat_Visit.MAILING_ADDRESS,DIAGNOSIS.TREAT_RESULT ,";
                strSql += " DIAGNOSIS.DIAGNOSIS_DESC, pat_Visit.DOCTOR_IN_CHARGE, ";
                strSql += " FOLLOW_APPOINTMENT.FOLLOW_DATE_TIME,FOLLOW_APPOINTMENT.NAME,FOLLOW_APPOINTMENT.AGE,FOLLOW_APPOINTMENT.FOLLOWUP_TYPE,FOLLOW_APPOINTMENT.FOLLOWUP_DOCTOR,FOLLOW_APPOINTMENT.BODY_STATUS,FOLLOW_APPOINTMENT.GUIDING_OPINIONS,FOLLOW_APPOINTMENT.NEXT_FOLLOW_DATE_TIME ";
                strSql += " from pat_Visit ";
                strSql += " left join dept_dict a on pat_Visit.DEPT_DISCHARGE_FROM = a.dept_code ";
                strSql += " left join dept_dict b on pat_Visit.WARD_DISCHARGE_FROM = b.dept_code ";
                strSql += " left join  pat_master_index on pat_Visit.patient_id = pat_master_index.patient_id";
                strSql += " left join DIAGNOSIS on pat_Visit.patient_id = DIAGNOSIS.patient_id and pat_visit.visit_id = DIAGNOSIS.visit_id and DIAGNOSIS.DIAGNOSIS_TYPE = 3 and DIAGNOSIS.DIAGNOSIS_NO =1 ";
                strSql += " left join FOLLOW_APPOINTMENT on pat_Visit.patient_id = FOLLOW_APPOINTMENT.patient_id and pat_Visit.visit_id = FOLLOW_APPOINTMENT.visit_id";
                // Repeating the master-index join key in the WHERE clause drops visits that have
                // no master-index row.
                strSql += "  where pat_Visit.patient_id = pat_master_index.patient_id  ";
                strSql += " and " + strDeptCode + strCondition1 + strCondition2 + strCondition3;
                // Clear empties the old DataSet before it is replaced by the query result.
                ds.Clear();
                ds = DALUse.Query(strSql);
                // A query returning no table counts as a failure; an empty table still counts as
                // done.
                if (ds.Tables.Count > 0)
                {
                    ucMrErrorReport1.DataLoad(ds.Tables[0]);
                    MessageBox.Show("检索完成", "提示");
                }
                else
                {
                    MessageBox.Show("检索失败", "警告");
                }
            }
            else
            {
                // With a follow-up box checked, only FOLLOW_APPOINTMENT rows are returned, so
                // every row on screen is a stored record that the save will delete and insert
                // again.
                strSql = "select * from FOLLOW_APPOINTMENT  where " + strDeptCode + strCondition1 + strCondition2 + strCondition3;
                ds.Clear();
                ds = DALUse.Query(strSql);
                if (ds.Tables.Count > 0)
                {
                    ucMrErrorReport1.DataLoad(ds.Tables[0]);
                    MessageBox.Show("检索完成", "提示");
                }
                else
                {
                    MessageBox.Show("检索失败", "警告");
                }
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // Grid selection indexes are used directly as row positions in ds.Tables[0], so the
            // grid must list rows in table order.
            int[] iArr = ucMrErrorReport1.GetSelectRows();
            if (iArr.Length > 0)
            {
                string patient_id = string.Empty;
                string visit_id = string.Empty;
                string FOLLOW_DATE_TIME = string.Empty;
                for (int i = 0; i < iArr.Length; i++)
                {
                    patient_id = ds.Tables[0].Rows[iArr[i]]["PATIENT_ID"].ToString();
                    visit_id = ds.Tables[0].Rows[iArr[i]]["VISIT_ID"].ToString();
                    // The stored date is used so a record whose date was edited but not saved is
                    // still found.
                    FOLLOW_DATE_TIME = SavedFollowDate(ds.Tables[0].Rows[iArr[i]]);
                    string strCmdText = "delete FOLLOW_APPOINTMENT where patient_id = '" + SqlText(patient_id) + "' and visit_id = '" + SqlText(visit_id) + "' and FOLLOW_DATE_TIME = " + DBCustomFunctionUse.ToDate(FOLLOW_DATE_TIME, false, false);
                    // Each selected record is deleted in its own statement with no transaction,
                    // and the result is not checked.
                    DALUse.ExecuteSql(strCmdText);
                }
                // After the message, the search is rerun, which shows the condition summary again
                // before the grid refreshes.
                MessageBox.Show("删除完成，请重新检索以刷新界面", "提示");

                FindFollowAppoint();
            }
        }

        private void button5_Click(object sender, EventArgs e)
        {
            // Adds a blank follow-up row under each selected row that already has a follow-up
            // date. Rows without one only get a message. Nothing is written until the save.
            int[] iArr = ucMrErrorReport1.GetSelectRows();
            if (iArr.Length > 0)
            {
                for (int i = 0; i < iArr.Length; i++)
                {
                    if (ds.Tables[0].Rows[iArr[i]]["FOLLOW_DATE_TIME"].ToString().Length > 0)
                    {
                        DataRow Drow = ds.Tables[0].NewRow();
                        Drow["PATIENT_ID"] = ds.Tables[0].Rows[iArr[i]]["PATIENT_ID"].ToString();
                        Drow["VISIT_ID"] = ds.Tables[0].Rows[iArr[i]]["VISIT_ID"].ToString();
                        // A DataRow field holds DBNull rather than null when empty, so the length
                        // test below is what decides which branch runs.
                        if (ds.Tables[0].Rows[iArr[i]]["NEXT_FOLLOW_DATE_TIME"] != null)
                        {

                            if (ds.Tables[0].Rows[iArr[i]]["NEXT_FOLLOW_DATE_TIME"].ToString().Length > 0)
                            {
                                // The planned next date becomes the new follow-up date only when
                                // it is at least one whole day after the current one. Example:
                                // follow-up on day D and next on D+30 gives 30 days, so D+30 is
                                // used; an equal or earlier next date falls back to the server's
                                // current date.
                                TimeSpan ts1 = Convert.ToDateTime(ds.Tables[0].Rows[iArr[i]]["NEXT_FOLLOW_DATE_TIME"].ToString()).Subtract(Convert.ToDateTime(ds.Tables[0].Rows[iArr[i]]["FOLLOW_DATE_TIME"].ToString()));
                                if (ts1.Days > 0)
                                {
                                    Drow["FOLLOW_DATE_TIME"] = ds.Tables[0].Rows[iArr[i]]["NEXT_FOLLOW_DATE_TIME"].ToString();
                                }
                                else
                                {
                                    Drow["FOLLOW_DATE_TIME"] = EmrSysPubFunction.getServerNow().ToShortDateString();
                                }
                            }
                            else
                            {
                                Drow["FOLLOW_DATE_TIME"] = EmrSysPubFunction.getServerNow().ToShortDateString();
                            }
                        }
                        else
                        {
                            Drow["FOLLOW_DATE_TIME"] = EmrSysPubFunction.getServerNow().ToShortDateString();
                        }
                        Drow["DISCHARGE_DATE_TIME"] = ds.Tables[0].Rows[iArr[i]]["DISCHARGE_DATE_TIME"].ToString();
                        Drow["NAME"] = ds.Tables[0].Rows[iArr[i]]["NAME"].ToString();
                        Drow["MAILING_ADDRESS"] = ds.Tables[0].Rows[iArr[i]]["MAILING_ADDRESS"].ToString();
                        Drow["SERVICE_AGENCY"] = ds.Tables[0].Rows[iArr[i]]["SERVICE_AGENCY"].ToString();
                        Drow["NEXT_OF_KIN_PHONE"] = ds.Tables[0].Rows[iArr[i]]["NEXT_OF_KIN_PHONE"].ToString();
                        Drow["TREAT_RESULT"] = ds.Tables[0].Rows[iArr[i]]["TREAT_RESULT"].ToString();
                        Drow["DISCHARGE_DATE_TIME"] = ds.Tables[0].Rows[iArr[i]]["DISCHARGE_DATE_TIME"].ToString();
                        Drow["DATE_OF_BIRTH"] = ds.Tables[0].Rows[iArr[i]]["DATE_OF_BIRTH"].ToString();
                        Drow["DIAGNOSIS_DESC"] = ds.Tables[0].Rows[iArr[i]]["DIAGNOSIS_DESC"].ToString();
                        Drow["DEPT_DISCHARGE_FROM"] = ds.Tables[0].Rows[iArr[i]]["DEPT_DISCHARGE_FROM"].ToString();
                        Drow["WARD_DISCHARGE_FROM"] = ds.Tables[0].Rows[iArr[i]]["WARD_DISCHARGE_FROM"].ToString();
                        // The added row has no Original version, so the save keys its delete on
                        // this new date.
                        ds.Tables[0].Rows.Add(Drow);
                    }
                    else
                    {
                        MessageBox.Show("所选 "+ds.Tables[0].Rows[iArr[i]]["NAME"].ToString()+" 患者当前随访记录未完成，请先完成当前随访记录后再新增","提示");
                    }
                }
                // The whole table is reloaded so the added rows appear in the grid.
                ucMrErrorReport1.DataLoad(ds.Tables[0]);
            }
        }

        
    }
}
