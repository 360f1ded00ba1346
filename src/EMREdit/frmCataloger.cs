/*
 * Marks discharged patient visits as having their paper medical record received and catalogued,
 * for a discharge date range picked on a modal form. On the sign-in click it confirms the range,
 * counts matching PAT_VISIT rows with GetCount, and then handles each visit in turn: any
 * MR_ON_LINE rows are moved into MR_ON_LINE_COMMIT, then a status UPDATE runs. After that pass,
 * GetCallBack finds visits with an approved call-back that are still not received, and the same
 * per-visit steps are offered for them. Every statement is built as text, in SQL Server or Oracle
 * syntax chosen by dbType, and run through DALUse; times come from EmrSysPubFunction.getServerNow.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ELBEREX.EmrSysDAL;
using ELBEREX.EmrSysCom;
using ELBEREX.EMREdit;


namespace ELBEREX.EMREdit
{
    public partial class frmCataloger : System.Windows.Forms.Form,EmrSysCom.EMRDynamicFormInterface
    {
        public frmCataloger()
        {
             InitializeComponent();
        }

        /// <summary>
        /// Pre-fills a default range from four months to two months before server time. Both
        /// pickers also keep the server's time of day.
        /// </summary>
        private void frmCataloger_Load(object sender, EventArgs e)
        {
            this.dateTimePicker1.Value = EmrSysPubFunction.getServerNow().AddMonths(-4);
            this.dateTimePicker2.Value = EmrSysPubFunction.getServerNow().AddMonths(-2);
        }




        /// <summary>
        /// Entry point for the host's dynamic-form interface. ShowDialog blocks until the form
        /// closes, and the method then returns true.
        /// </summary>
        bool EMRDynamicFormInterface.LoadForm(bool bModel)
        {
            this.ShowDialog();

            
            return true;
        }
        //转义SQL字符串中的单引号
        private static string EscapeSql(string value)
        {
            // A null input gives an empty string, so the SQL literal becomes ''. Doubling each
            // quote keeps a value inside its quoted literal, for example a'b becomes a''b.
            if (value == null)
                return string.Empty;
            return value.Replace("'", "''");
        }
        //获取签收数
        private string GetCount(DateTime dtStart, DateTime dtEnd)
        {
            string strSql = string.Empty;
            // dbType is compared in upper case, so the config value is matched without regard to
            // case. "ORACLE" and "OLEDB" share the to_date syntax, and any other value leaves
            // strSql empty.
            if (dbType.ToUpper() == "SQLSERVER")
            {
                // The start bound is the bare start date and the end bound is 23:59:59 on the end
                // date, so the whole end day is counted. Visits that already have
                // PAPER_MR_RECEIVE_DATE are left out.
                strSql = "select count(*) from pat_visit where discharge_date_time >= '" + dtStart.ToShortDateString() +
                    "' and discharge_date_time <= '" + dtEnd.ToShortDateString() + " 23:59:59'  and PAPER_MR_RECEIVE_DATE is null";
            }
            else if (dbType.ToUpper() == "ORACLE" || dbType.ToUpper() == "OLEDB")
            {
                // Both ranges cover the whole end day up to 23:59:59.
                strSql = "select count(*) from pat_visit where discharge_date_time >= to_date('" + dtStart.ToShortDateString() +
                    " 00:00:00','YYYY-MM-DD HH24:MI:SS') and discharge_date_time <= to_date('" + dtEnd.ToShortDateString() +
                    " 23:59:59','YYYY-MM-DD HH24:MI:SS')  and PAPER_MR_RECEIVE_DATE is null";
            }

            // The count goes back as text, and button1_Click turns it back into an int for the
            // progress bar maximum and the confirmation message.
            return DALUse.GetSingle(strSql).ToString();
        }
        //更新签收
        private void button1_Click(object sender, EventArgs e)
        {
            // Uses the end picker's full value, time of day included, measured against server
            // time.
            TimeSpan ts = EmrSysPubFunction.getServerNow() - this.dateTimePicker2.Value;
            // TimeSpan.Days truncates toward zero, so 13 days 23 hours gives 13 and the check
            // below fires. An end date in the future gives a negative value, which also fires it.
            int intDays = ts.Days;
            // When the end date is fewer than 14 days back, the user must answer Yes to three
            // prompts in a row. Any No returns before anything is counted or changed.
            if (intDays < 14)
            {
                DialogResult result = MessageBox.Show("归档截止日期距离当前过近，请确认日期选择是否正确，还需确认两次", "提示确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    return;
                }
            }
            if (intDays < 14)
            {
                DialogResult result = MessageBox.Show("归档截止日期距离当前过近，请确认日期选择是否正确，还需确认一次", "提示确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    return;
                }
            }
            if (intDays < 14)
            {
                DialogResult result = MessageBox.Show("归档截止日期距离当前过近，请确认日期选择是否正确，此为最终确认", "提示确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    return;
                }
            }
            // Compares full DateTime values, time of day included. If this check fails, only the
            // message is shown, but the call-back pass below still runs.
            if (dateTimePicker1.Value <= dateTimePicker2.Value)
            {

                // This count comes from its own query, run before the row query below. It sets the
                // progress maximum and is the number shown to the user.
                int cnt = Convert.ToInt32(GetCount(dateTimePicker1.Value, dateTimePicker2.Value));
                string s = "当前操作共涉及 " + cnt.ToString() + " 人次数据";
                string t = "\r 出院日期自" + this.dateTimePicker1.Value.ToShortDateString() + "至" + this.dateTimePicker2.Value.ToShortDateString();
                DialogResult result = MessageBox.Show(s + t, "提示确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // The bar is 1-based, so after the first successful update j is 1 and the bar
                    // stands at its minimum.
                    this.progressBar1.Minimum = 1;
                    this.progressBar1.Maximum = cnt;
                    label3.Text = s;
                    // Repaints so label3 shows the count before the loop below, which runs on the
                    // UI thread and keeps it busy.
                    this.Refresh();
                    string strSql = string.Empty;
                    if (dbType.ToUpper() == "SQLSERVER")
                    {
                        strSql = "select patient_id,visit_id,DISCHARGE_DATE_TIME,DOCTOR_IN_CHARGE,PAGER_MR_FIRSTRECEIVE_TIME from pat_visit " +
                            " where discharge_date_time >= '" + this.dateTimePicker1.Value.ToShortDateString() + "' and discharge_date_time <= '" + this.dateTimePicker2.Value.ToShortDateString() +
                            " 23:59:59' and PAPER_MR_RECEIVE_DATE is null";

                    }
                    else if (dbType.ToUpper() == "ORACLE" || dbType.ToUpper() == "OLEDB")
                    {
                        strSql = "select patient_id,visit_id,DISCHARGE_DATE_TIME,DOCTOR_IN_CHARGE,PAGER_MR_FIRSTRECEIVE_TIME from pat_visit " +
                           " where discharge_date_time >= to_date('" + this.dateTimePicker1.Value.ToShortDateString() + " 00:00:00','YYYY-MM-DD HH24:MI:SS') and discharge_date_time <= to_date('" + this.dateTimePicker2.Value.ToShortDateString() +
                           " 23:59:59','YYYY-MM-DD HH24:MI:SS') and PAPER_MR_RECEIVE_DATE is null";
                    }

                    // Uses the same filter as GetCount and also fetches the discharge time and
                    // first-receive time, which each row needs for its UPDATE.
                    DataSet Ds = DALUse.Query(strSql);
                    // With no matching rows, no message is shown and label4 is left unchanged.
                    if (Ds.Tables[0].Rows.Count > 0)
                    {
                        int j = 0;
                        foreach (DataRow dr in Ds.Tables[0].Rows)
                        {
                            // VISIT_ID is put in without quotes here, so these MR_ON_LINE
                            // statements rely on it being numeric. PATIENT_ID is quoted and
                            // escaped.
                            string sqlOnlineCount = "SELECT COUNT(*) FROM MR_ON_LINE WHERE PATIENT_ID='" + EscapeSql(dr["PATIENT_ID"].ToString()) + "' AND VISIT_ID= " + dr["VISIT_ID"].ToString();
                            int intOnlineCount = 0;
                            object objOnlineCount = DALUse.GetSingle(sqlOnlineCount);
                            if (objOnlineCount != null)
                                intOnlineCount = Convert.ToInt32(objOnlineCount.ToString());
                            // Online record rows are only moved when some exist. The moves run
                            // outside the try below, so a failure here leaves the handler without
                            // updating that visit.
                            if (intOnlineCount > 0)
                            {
                                string sqlCommitCount = "SELECT COUNT(*) FROM MR_ON_LINE_COMMIT WHERE PATIENT_ID='" + EscapeSql(dr["PATIENT_ID"].ToString()) + "' AND VISIT_ID= " + dr["VISIT_ID"].ToString();
                                int intCommitCount = 0;
                                object objCommitCount = DALUse.GetSingle(sqlCommitCount);
                                if (objCommitCount != null)
                                    intCommitCount = Convert.ToInt32(objCommitCount.ToString());
                                string sqlMove = string.Empty;
                                // The copy into MR_ON_LINE_COMMIT is skipped when that visit
                                // already has commit rows, so existing commit rows are kept as
                                // they are. The MR_ON_LINE rows are deleted in either case.
                                if (intCommitCount == 0)
                                {
                                    sqlMove = "insert into mr_on_line_commit select * from mr_on_line where patient_id='" + EscapeSql(dr["PATIENT_ID"].ToString()) + "' and visit_id= " + dr["VISIT_ID"].ToString();
                                    DALUse.ExecuteSql(sqlMove);
                                }
                                sqlMove = "DELETE FROM MR_ON_LINE where patient_id='" + EscapeSql(dr["PATIENT_ID"].ToString()) + "' and visit_id= " + dr["VISIT_ID"].ToString();
                                DALUse.ExecuteSql(sqlMove);
                            }
                            // Whole days between discharge and server now, truncated: discharge 10
                            // days 20 hours ago gives 10. This value is written to
                            // PAPER_MR_OFFSET_DAYS.
                            TimeSpan tsSinceDischarge = EmrSysPubFunction.getServerNow().Subtract(Convert.ToDateTime(dr["DISCHARGE_DATE_TIME"].ToString()));
                            string updateSql = string.Empty;
                            // On a first receipt (first-receive time null), the UPDATE also stamps
                            // PAGER_MR_FIRSTRECEIVE_TIME with server now and sets
                            // PAPER_MR_FIRSTOFFSET_DAYS. Otherwise those two columns keep their
                            // earlier values.
                            if (dr["PAGER_MR_FIRSTRECEIVE_TIME"] == DBNull.Value)
                            {
                                if (dbType.ToUpper() == "SQLSERVER")
                                {
                                    // Sets both part statuses to 3 and records the operator as
                                    // back man, returner, cataloger and receiver.
                                    // MR_BACK_DATE_TIME takes the client clock's date, while the
                                    // receive and catalog dates take the server's date.
                                    updateSql = "UPDATE  PAT_VISIT SET mr_doctor_part_status=3,mr_nurse_part_status=3,MR_BACK_MAN='" + EscapeSql(EmrSysPubVar.getOperator()) + "', MR_BACK_DATE_TIME = '" + DateTime.Now.ToShortDateString() +
                                "',PAPER_MR_RECEIVE_OPER_DATE= '" + EmrSysPubFunction.getServerNow().ToShortDateString() + "',PAPER_MR_RETURNER = '" + EscapeSql(EmrSysPubVar.getOperator()) + "',PAPER_MR_OFFSET_DAYS = " + tsSinceDischarge.Days.ToString() +
                                ",  PAGER_MR_FIRSTRECEIVE_TIME= '" + EmrSysPubFunction.getServerNow().ToString() + "', PAPER_MR_FIRSTOFFSET_DAYS= " + EmrSysPubFunction.GetBetweenDays(Convert.ToDateTime(dr["DISCHARGE_DATE_TIME"].ToString()), EmrSysPubFunction.getServerNow()).ToString() + ", CATALOGER='" + EscapeSql(EmrSysPubVar.getOperator()) + "',CATALOG_DATE =  '" + EmrSysPubFunction.getServerNow().ToShortDateString() +
                                "',PAPER_MR_RECEIVE_DATE='" + EmrSysPubFunction.getServerNow().ToShortDateString() + "',PAPER_MR_RECEIVER='" + EscapeSql(EmrSysPubVar.getOperator()) +
                                "' where patient_id = '" + EscapeSql(dr["PATIENT_ID"].ToString()) + "' and visit_id = '" + EscapeSql(dr["VISIT_ID"].ToString()) + "' ";
                                }
                                else if (dbType.ToUpper() == "ORACLE" || dbType.ToUpper() == "OLEDB")
                                {
                                    // In the Oracle form the TO_DATE masks expect the short date
                                    // strings in year-month-day order with '-' separators. The
                                    // first-receive time uses the full ToString value under a
                                    // date-and-time mask.
                                    updateSql = "UPDATE  PAT_VISIT SET mr_doctor_part_status=3,mr_nurse_part_status=3,MR_BACK_MAN='" + EscapeSql(EmrSysPubVar.getOperator()) + "', MR_BACK_DATE_TIME = TO_DATE('" + DateTime.Now.ToShortDateString() +
                                "','YYYY-MM-DD'),PAPER_MR_RECEIVE_OPER_DATE= TO_DATE('" + EmrSysPubFunction.getServerNow().ToShortDateString() + "','YYYY-MM-DD'),PAPER_MR_RETURNER = '" + EscapeSql(EmrSysPubVar.getOperator()) + "',PAPER_MR_OFFSET_DAYS = " + tsSinceDischarge.Days.ToString() +
                                ",  PAGER_MR_FIRSTRECEIVE_TIME= to_date('" + EmrSysPubFunction.getServerNow().ToString() + "','YYYY-MM-DD HH24:MI:SS'), PAPER_MR_FIRSTOFFSET_DAYS= " + EmrSysPubFunction.GetBetweenDays(Convert.ToDateTime(dr["DISCHARGE_DATE_TIME"].ToString()), EmrSysPubFunction.getServerNow()).ToString() + ", CATALOGER='" + EscapeSql(EmrSysPubVar.getOperator()) + "',CATALOG_DATE =  TO_DATE('" + EmrSysPubFunction.getServerNow().ToShortDateString() +
                                "','YYYY-MM-DD'),PAPER_MR_RECEIVE_DATE=TO_DATE('" + EmrSysPubFunction.getServerNow().ToShortDateString() + "','YYYY-MM-DD'),PAPER_MR_RECEIVER='" + EscapeSql(EmrSysPubVar.getOperator()) +
                                "' where patient_id = '" + EscapeSql(dr["PATIENT_ID"].ToString()) + "' and visit_id = '" + EscapeSql(dr["VISIT_ID"].ToString()) + "' ";
                                }
                            }
                            else
                            {
                                if (dbType.ToUpper() == "SQLSERVER")
                                {
                                    // For a visit that was received before, PAPER_MR_RETURNER gets
                                    // the database user rather than the operator, and
                                    // PAPER_MR_RECEIVE_OPER_DATE takes the client clock's date.
                                    updateSql = "UPDATE  PAT_VISIT SET mr_doctor_part_status=3,mr_nurse_part_status=3,MR_BACK_MAN='" + EscapeSql(EmrSysPubVar.getOperator()) + "', MR_BACK_DATE_TIME = '" + DateTime.Now.ToShortDateString() +
                               "',PAPER_MR_RECEIVE_OPER_DATE= '" + DateTime.Now.ToShortDateString() + "',PAPER_MR_RETURNER = '" + EscapeSql(EmrSysPubVar.getDbUser()) + "',PAPER_MR_OFFSET_DAYS = " + tsSinceDischarge.Days.ToString() +
                               ", CATALOGER='" + EscapeSql(EmrSysPubVar.getOperator()) + "',CATALOG_DATE =  '" + EmrSysPubFunction.getServerNow().ToShortDateString() +
                               "',PAPER_MR_RECEIVE_DATE='" + EmrSysPubFunction.getServerNow().ToShortDateString() + "',PAPER_MR_RECEIVER='" + EscapeSql(EmrSysPubVar.getOperator()) +
                               "' where patient_id = '" + EscapeSql(dr["PATIENT_ID"].ToString()) + "' and visit_id = '" + EscapeSql(dr["VISIT_ID"].ToString()) + "' ";
                                }
                                else if (dbType.ToUpper() == "ORACLE" || dbType.ToUpper() == "OLEDB")
                                {
                                    updateSql = "UPDATE  PAT_VISIT SET mr_doctor_part_status=3,mr_nurse_part_status=3,MR_BACK_MAN='" + EscapeSql(EmrSysPubVar.getOperator()) + "', MR_BACK_DATE_TIME = TO_DATE('" + DateTime.Now.ToShortDateString() +
                                "','YYYY-MM-DD'),PAPER_MR_RECEIVE_OPER_DATE= TO_DATE('" + DateTime.Now.ToShortDateString() + "','YYYY-MM-DD'),PAPER_MR_RETURNER = '" + EscapeSql(EmrSysPubVar.getDbUser()) + "',PAPER_MR_OFFSET_DAYS = " + tsSinceDischarge.Days.ToString() +
                                ", CATALOGER='" + EscapeSql(EmrSysPubVar.getOperator()) + "',CATALOG_DATE =  TO_DATE('" + EmrSysPubFunction.getServerNow().ToShortDateString() +
                                "','YYYY-MM-DD'),PAPER_MR_RECEIVE_DATE=TO_DATE('" + EmrSysPubFunction.getServerNow().ToShortDateString() + "','YYYY-MM-DD'),PAPER_MR_RECEIVER='" + EscapeSql(EmrSysPubVar.getOperator()) +
                                "' where patient_id = '" + EscapeSql(dr["PATIENT_ID"].ToString()) + "' and visit_id = '" + EscapeSql(dr["VISIT_ID"].ToString()) + "' ";
                                }
                            }
                            // Only the UPDATE and the progress step are guarded. An exception is
                            // swallowed, so that visit is counted as failed and the loop goes on
                            // to the next row.
                            try
                            {
                                DALUse.ExecuteSql(updateSql);
                                // j counts successful updates only. A failed row is skipped, and
                                // the message below tells how many failed.
                                j++;
                                this.progressBar1.Value = j;
                            }
                            catch (Exception)
                            {
                            }

                        }
                        // label4 shows the number of successful updates. The final message
                        // compares this with the fetched row count, not with the earlier cnt.
                        label4.Text = "已完成 " + j.ToString() + " 人次";
                        MessageBox.Show(j == Ds.Tables[0].Rows.Count ? "操作成功" : "操作未全部成功，" + (Ds.Tables[0].Rows.Count - j) + " 人次签收失败");
                    }
                }
            }
            else
            {
                // The call-back pass below still runs after this message.
                MessageBox.Show("请保证起始日期小于等于截止日期");
            }

            // Runs after the main pass whatever happened there, including when the user declined
            // the main confirmation. Only the end date is used to select call-back visits.
            DataSet DsCallBack = GetCallBack(this.dateTimePicker1.Value.ToShortDateString(), this.dateTimePicker2.Value.ToShortDateString());
            if (DsCallBack.Tables[0].Rows.Count > 0)
            {
                // A No here ends the handler, and those call-back visits stay unreceived.
                DialogResult result = MessageBox.Show("当前所选截止日期之前，存在" + DsCallBack.Tables[0].Rows.Count + " 名患者，被科室召回后尚未提交至病案室患者，是否对其进行重新签收归档" , "提示确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {

                    // The bar is reset to the call-back row count, so it no longer shows the main
                    // pass's progress.
                    this.progressBar1.Minimum = 1;
                    this.progressBar1.Maximum = DsCallBack.Tables[0].Rows.Count;
                    if (DsCallBack.Tables[0].Rows.Count > 0)
                    {
                        int j = 0;
                        // Each call-back visit goes through the same steps as the main loop. The
                        // online rows are moved first, then the UPDATE runs, choosing the
                        // first-receipt or repeat-receipt form by PAGER_MR_FIRSTRECEIVE_TIME.
                        foreach (DataRow dr in DsCallBack.Tables[0].Rows)
                        {
                            string sqlOnlineCount = "SELECT COUNT(*) FROM MR_ON_LINE WHERE PATIENT_ID='" + EscapeSql(dr["PATIENT_ID"].ToString()) + "' AND VISIT_ID= " + dr["VISIT_ID"].ToString();
                            int intOnlineCount = 0;
                            object objOnlineCount = DALUse.GetSingle(sqlOnlineCount);
                            if (objOnlineCount != null)
                                intOnlineCount = Convert.ToInt32(objOnlineCount.ToString());
                            if (intOnlineCount > 0)
                            {
                                string sqlCommitCount = "SELECT COUNT(*) FROM MR_ON_LINE_COMMIT WHERE PATIENT_ID='" + EscapeSql(dr["PATIENT_ID"].ToString()) + "' AND VISIT_ID= " + dr["VISIT_ID"].ToString();
                                int intCommitCount = 0;
                                object objCommitCount = DALUse.GetSingle(sqlCommitCount);
                                if (objCommitCount != null)
                                    intCommitCount = Convert.ToInt32(objCommitCount.ToString());
                                string sqlMove = string.Empty;
                                if (intCommitCount == 0)
                                {
                                    sqlMove = "insert into mr_on_line_commit select * from mr_on_line where patient_id='" + EscapeSql(dr["PATIENT_ID"].ToString()) + "' and visit_id= " + dr["VISIT_ID"].ToString();
                                    DALUse.ExecuteSql(sqlMove);
                                }
                                sqlMove = "DELETE FROM MR_ON_LINE where patient_id='" + EscapeSql(dr["PATIENT_ID"].ToString()) + "' and visit_id= " + dr["VISIT_ID"].ToString();
                                DALUse.ExecuteSql(sqlMove);
                            }
                            // Truncated whole days since discharge, as in the main loop.
                            // GetCallBack selects only visits with a non-null DISCHARGE_DATE_TIME,
                            // so this conversion has a value to parse.
                            TimeSpan tsSinceDischarge = EmrSysPubFunction.getServerNow().Subtract(Convert.ToDateTime(dr["DISCHARGE_DATE_TIME"].ToString()));
                            string updateSql = string.Empty;
                            // For a call-back visit that was received before, the first-receive
                            // columns are left as they are, so the original first receipt is kept.
                            if (dr["PAGER_MR_FIRSTRECEIVE_TIME"] == DBNull.Value)
                            {
                                if (dbType.ToUpper() == "SQLSERVER")
                                {
                                    updateSql = "UPDATE  PAT_VISIT SET mr_doctor_part_status=3,mr_nurse_part_status=3,MR_BACK_MAN='" + EscapeSql(EmrSysPubVar.getOperator()) + "', MR_BACK_DATE_TIME = '" + DateTime.Now.ToShortDateString() +
                                "',PAPER_MR_RECEIVE_OPER_DATE= '" + EmrSysPubFunction.getServerNow().ToShortDateString() + "',PAPER_MR_RETURNER = '" + EscapeSql(EmrSysPubVar.getOperator()) + "',PAPER_MR_OFFSET_DAYS = " + tsSinceDischarge.Days.ToString() +
                                ",  PAGER_MR_FIRSTRECEIVE_TIME= '" + EmrSysPubFunction.getServerNow().ToString() + "', PAPER_MR_FIRSTOFFSET_DAYS= " + EmrSysPubFunction.GetBetweenDays(Convert.ToDateTime(dr["DISCHARGE_DATE_TIME"].ToString()), EmrSysPubFunction.getServerNow()).ToString() + ", CATALOGER='" + EscapeSql(EmrSysPubVar.getOperator()) + "',CATALOG_DATE =  '" + EmrSysPubFunction.getServerNow().ToShortDateString() +
                                "',PAPER_MR_RECEIVE_DATE='" + EmrSysPubFunction.getServerNow().ToShortDateString() + "',PAPER_MR_RECEIVER='" + EscapeSql(EmrSysPubVar.getOperator()) +
                                "' where patient_id = '" + EscapeSql(dr["PATIENT_ID"].ToString()) + "' and visit_id = '" + EscapeSql(dr["VISIT_ID"].ToString()) + "' ";
                                }
                                else if (dbType.ToUpper() == "ORACLE" || dbType.ToUpper() == "OLEDB")
                                {
                                    updateSql = "UPDATE  PAT_VISIT SET mr_doctor_part_status=3,mr_nurse_part_status=3,MR_BACK_MAN='" + EscapeSql(EmrSysPubVar.getOperator()) + "', MR_BACK_DATE_TIME = TO_DATE('" + DateTime.Now.ToShortDateString() +
                                "','YYYY-MM-DD'),PAPER_MR_RECEIVE_OPER_DATE= TO_DATE('" + EmrSysPubFunction.getServerNow().ToShortDateString() + "','YYYY-MM-DD'),PAPER_MR_RETURNER = '" + EscapeSql(EmrSysPubVar.getOperator()) + "',PAPER_MR_OFFSET_DAYS = " + tsSinceDischarge.Days.ToString() +
                                ",  PAGER_MR_FIRSTRECEIVE_TIME= to_date('" + EmrSysPubFunction.getServerNow().ToString() + "','YYYY-MM-DD HH24:MI:SS'), PAPER_MR_FIRSTOFFSET_DAYS= " + EmrSysPubFunction.GetBetweenDays(Convert.ToDateTime(dr["DISCHARGE_DATE_TIME"].ToString()), EmrSysPubFunction.getServerNow()).ToString() + ", CATALOGER='" + EscapeSql(EmrSysPubVar.getOperator()) + "',CATALOG_DATE =  TO_DATE('" + EmrSysPubFunction.getServerNow().ToShortDateString() +
                                "','YYYY-MM-DD'),PAPER_MR_RECEIVE_DATE=TO_DATE('" + EmrSysPubFunction.getServerNow().ToShortDateString() + "','YYYY-MM-DD'),PAPER_MR_RECEIVER='" + EscapeSql(EmrSysPubVar.getOperator()) +
                                "' where patient_id = '" + EscapeSql(dr["PATIENT_ID"].ToString()) + "' and visit_id = '" + EscapeSql(dr["VISIT_ID"].ToString()) + "' ";
                                }
                            }
                            else
                            {
                                if (dbType.ToUpper() == "SQLSERVER")
                                {
                                    updateSql = "UPDATE  PAT_VISIT SET mr_doctor_part_status=3,mr_nurse_part_status=3,MR_BACK_MAN='" + EscapeSql(EmrSysPubVar.getOperator()) + "', MR_BACK_DATE_TIME = '" + DateTime.Now.ToShortDateString() +
                               "',PAPER_MR_RECEIVE_OPER_DATE= '" + DateTime.Now.ToShortDateString() + "',PAPER_MR_RETURNER = '" + EscapeSql(EmrSysPubVar.getDbUser()) + "',PAPER_MR_OFFSET_DAYS = " + tsSinceDischarge.Days.ToString() +
                               ", CATALOGER='" + EscapeSql(EmrSysPubVar.getOperator()) + "',CATALOG_DATE =  '" + EmrSysPubFunction.getServerNow().ToShortDateString() +
                               "',PAPER_MR_RECEIVE_DATE='" + EmrSysPubFunction.getServerNow().ToShortDateString() + "',PAPER_MR_RECEIVER='" + EscapeSql(EmrSysPubVar.getOperator()) +
                               "' where patient_id = '" + EscapeSql(dr["PATIENT_ID"].ToString()) + "' and visit_id = '" + EscapeSql(dr["VISIT_ID"].ToString()) + "' ";
                                }
                                else if (dbType.ToUpper() == "ORACLE" || dbType.ToUpper() == "OLEDB")
                                {
                                    updateSql = "UPDATE  PAT_VISIT SET mr_doctor_part_status=3,mr_nurse_part_status=3,MR_BACK_MAN='" + EscapeSql(EmrSysPubVar.getOperator()) + "', MR_BACK_DATE_TIME = TO_DATE('" + DateTime.Now.ToShortDateString() +
                                "','YYYY-MM-DD'),PAPER_MR_RECEIVE_OPER_DATE= TO_DATE('" + DateTime.Now.ToShortDateString() + "','YYYY-MM-DD'),PAPER_MR_RETURNER = '" + EscapeSql(EmrSysPubVar.getDbUser()) + "',PAPER_MR_OFFSET_DAYS = " + tsSinceDischarge.Days.ToString() +
                                ", CATALOGER='" + EscapeSql(EmrSysPubVar.getOperator()) + "',CATALOG_DATE =  TO_DATE('" + EmrSysPubFunction.getServerNow().ToShortDateString() +
                                "','YYYY-MM-DD'),PAPER_MR_RECEIVE_DATE=TO_DATE('" + EmrSysPubFunction.getServerNow().ToShortDateString() + "','YYYY-MM-DD'),PAPER_MR_RECEIVER='" + EscapeSql(EmrSysPubVar.getOperator()) +
                                "' where patient_id = '" + EscapeSql(dr["PATIENT_ID"].ToString()) + "' and visit_id = '" + EscapeSql(dr["VISIT_ID"].ToString()) + "' ";
                                }
                            }
                            // Failures are swallowed here too. The message below reports how many
                            // call-back visits failed, worked out as rows minus j.
                            try
                            {
                                DALUse.ExecuteSql(updateSql);
                                j++;
                                this.progressBar1.Value = j;
                            }
                            catch (Exception)
                            {
                            }
                        }


                        // The labels are set only after the loop here, unlike the main pass, which
                        // shows the total before starting.
                        label3.Text = "当前操作共涉及 " + DsCallBack.Tables[0].Rows.Count.ToString() + " 人次数据";
                        label4.Text = "已完成 " + j.ToString() + " 人次";
                        MessageBox.Show(j == DsCallBack.Tables[0].Rows.Count ? "操作成功" : "操作未全部成功，" + (DsCallBack.Tables[0].Rows.Count - j) + " 人次签收失败");
                    }
                }
            }
        }

        /// <summary>
        /// Disposing the form destroys its window, which ends the modal dialog started in LoadForm.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }
        //获取召回病历归档数据集
        private DataSet GetCallBack(string strTimeStart, string strTimeEnd)
        {
            // Both branches return the same five columns as the main row query, so the shared
            // per-row code can read them by name. A dbType that matches neither branch leaves
            // strSql empty.
            string strSql=string.Empty;
            if (dbType.ToUpper() == "SQLSERVER")
            {
                // The WHERE clause on b.approve_date_time drops rows with no matching call-back,
                // so this left join works like an inner join. DISTINCT returns a visit with several
                // call-backs once.
                strSql = "select distinct a.patient_id,a.visit_id,a.DISCHARGE_DATE_TIME,a.DOCTOR_IN_CHARGE,a.PAGER_MR_FIRSTRECEIVE_TIME from pat_visit a   " +
                    "left join mr_file_index_callback b on a.patient_id = b.patient_id and a.visit_id = b.visit_id " +
                    " where  b.approve_date_time <= '" + EscapeSql(strTimeEnd) + " 23:59:59' and a.PAPER_MR_RECEIVE_DATE is null AND DISCHARGE_DATE_TIME IS NOT NULL" ;
            }
            else if (dbType.ToUpper() == "ORACLE" || dbType.ToUpper() == "OLEDB")
            {
               strSql = "select distinct a.patient_id,a.visit_id,a.DISCHARGE_DATE_TIME,a.DOCTOR_IN_CHARGE,a.PAGER_MR_FIRSTRECEIVE_TIME from pat_visit a   " +
                    "left join mr_file_index_callback b on a.patient_id = b.patient_id and a.visit_id = b.visit_id " +
                    " where  b.approve_date_time <= to_date('" + EscapeSql(strTimeEnd) + " 23:59:59','YYYY-MM-DD HH24:MI:SS') and a.PAPER_MR_RECEIVE_DATE is null AND DISCHARGE_DATE_TIME IS NOT NULL" ;
            }
            // Returns whatever DALUse.Query gives back. The caller reads Tables[0] straight away
            // and does not check it first.
            return DALUse.Query(strSql);
        }
        /// <summary>
        /// ClientConnectType, read when the form is created; every dbType branch depends on it.
        /// </summary>
        private string dbType = System.Configuration.ConfigurationManager.AppSettings["ClientConnectType"] ?? string.Empty;
    }
}
