/*
 * Searches discharged inpatient visits, lets the user catalog selected ones, and copies each
 * cataloged visit's front-page, diagnosis and operation data from the EMR database into BAJK
 * tables on the "HISConnect" connection. butSelect_Click fills dsInfo and the grid; butEnter_Click
 * walks the selected rows, moves online records, stamps PAT_VISIT and then calls EmrToHis for each
 * visit. simpleButton1_Click refreshes EMR_DICT_DETAIL classes from GY_GYDM, and EmrToHis's
 * subqueries use those classes to translate names into codes. Each statement opens its own
 * connection, so no transaction covers a visit's writes.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Drawing.Text;
using System.Windows.Forms;

using System.Diagnostics;

using ELBEREX.EmrSysDAL;
using ELBEREX.EmrSysCom;
using ELBEREX.EMREdit;
using ELBEREX.EmrSysWebservices;

namespace ELBEREX.EMRCISAdapter.MrCataLog
{
    public partial class frmMRCataLog : Form,EMRDynamicFormInterface
    {
        /// <summary>
        /// Name of the EMR connection string in configuration; GetDBDataSet and ExcuteDBSql also
        /// compare the requested name against it to pick which credential key to request from the
        /// web service.
        /// </summary>
        private const string EMRConnectionString = "SQLServer";
        /********************变量区***********************************/
        #region 变量区
        public string strExceptionSql = "";
        public string strDBType = "EMR";
        /// <summary>
        /// Holds the result of the last search; the grid is bound to its first table, so it is
        /// replaced, not merged, on every search.
        /// </summary>
        private DataSet dsInfo = new DataSet();
        /// <summary>
        /// Filled from the ClientConnectType setting at the start of EmrToHis and EmrSyschroBADict
        /// and upper-cased. Table names are chosen by comparing it with "SQLSERVER" or "ORACLE";
        /// any other value appends no table name at all.
        /// </summary>
        private string dbType = string.Empty;
        #endregion

        #region 初始化
        /// <summary>
        /// Only builds the controls; the date range is filled later by the Load handler.
        /// </summary>
        public frmMRCataLog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="bModel"></param>
        /// <returns></returns>
        public bool LoadForm(bool bModel)
        {
            // Shows the form modelessly whatever bModel is, and always reports success to the
            // caller.
            this.Show();
            return true;
        }
        #endregion

        #region 数据查询
        /// <summary>
        /// 数据查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butSelect_Click(object sender, EventArgs e)
        {
            // Base query joins patient index and visit rows. The attending doctor comes from the
            // MR_ON_LINE row whose department matches the admission department, and both
            // department codes are turned into names through DEPT_DICT.
            string sql = @"SELECT B.PATIENT_ID,B.VISIT_ID,A.INP_NO,B.DISCHARGE_DATE_TIME,
                        A.NAME,
                        (SELECT USER_NAME
                           FROM USERS
                          WHERE USER_ID =
                                (SELECT REQUEST_DOCTOR_ID
                                   FROM MR_ON_LINE C
                                  WHERE B.PATIENT_ID = C.PATIENT_ID
                                    AND B.VISIT_ID = C.VISIT_ID
                                    AND B.DEPT_ADMISSION_TO = C.DEPT_CODE)) USER_NAME,
                        (SELECT DEPT_NAME
                           FROM DEPT_DICT
                          WHERE DEPT_CODE = B.DEPT_ADMISSION_TO) DEPT_DAMISSION_TO,
                        B.DISCHARGE_DATE_TIME,
                        (SELECT DEPT_NAME
                           FROM DEPT_DICT
                          WHERE DEPT_CODE = B.DEPT_DISCHARGE_FROM) DEPT_DISCHARGE_FROM
                   FROM PAT_MASTER_INDEX A, PAT_VISIT B
                  WHERE A.PATIENT_ID = B.PATIENT_ID";
            // An entered inpatient number takes precedence: it replaces the date range and also
            // drops the MR_BACK_DATE_TIME IS NULL filter, so an already cataloged visit can still
            // be found by number.
            if (txtInpNo.Text.Length > 0)
            {
                // Single quotes in the typed number are doubled so the value stays inside its SQL
                // literal; "O'1" becomes 'O''1'.
                sql = sql + " AND A.INP_NO = '" + txtInpNo.Text.Replace("'", "''") + "'"
                        + " AND B.DISCHARGE_DATE_TIME IS NOT NULL";
            }
            else
            {
                // Without a number, only visits not yet returned are listed, which is why
                // butEnter_Click setting MR_BACK_DATE_TIME makes a visit drop out of the next
                // default search. Appending 23:59:59 to the end date makes the range include the
                // whole last day.
                sql = sql
                        + "  AND B.MR_BACK_DATE_TIME IS NULL"
                        + " AND B.DISCHARGE_DATE_TIME IS NOT NULL"
                        + " AND B.DISCHARGE_DATE_TIME >= " + DBCustomFunctionUse.ToDate(dateStratTime.Text, true, false)
                        + "   AND B.DISCHARGE_DATE_TIME <= "+ DBCustomFunctionUse.ToDate(dateEndTime.Text + " 23:59:59", false, false)
                        + "";
            }

            // The combo text maps to status codes 书写→0, 完成→1, 质控→2, 提交→3; the combo's empty item
            // matches none of these tests, so no status filter is added.
            if (comDoctorStatus.Text == "书写")
            {
                sql = sql + " AND B.MR_DOCTOR_PART_STATUS = 0";
            }
            if (comDoctorStatus.Text == "完成")
            {
                sql = sql + " AND B.MR_DOCTOR_PART_STATUS = 1";
            }
            if (comDoctorStatus.Text == "质控")
            {
                sql = sql + " AND B.MR_DOCTOR_PART_STATUS = 2";
            }
            if (comDoctorStatus.Text == "提交")
            {
                sql = sql + " AND B.MR_DOCTOR_PART_STATUS = 3";
            }
            // The finished SQL runs through DALUse.Query and replaces dsInfo.
            dsInfo = DALUse.Query(sql);
            // If no table comes back, the grid and count label keep showing the previous search.
            if (dsInfo.Tables.Count > 0)
            {
                gcPatInfo.DataSource = dsInfo.Tables[0];
                // Shows the row count of the new result, e.g. 12 rows gives "共12份".
                labCount.Text = "共" + dsInfo.Tables[0].Rows.Count + "份";
            }
        }
        #endregion

        /// <summary>
        /// Seeds the search range from the first of the current month to today.
        /// </summary>
        private void frmMRCataLog_Load(object sender, EventArgs e)
        {
            // Month and day are not zero-padded, so month 3 gives Year-3-1; the DateEdit parses
            // this text.
            dateStratTime.Text = DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + "1";
            dateEndTime.Text = DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day;
        }

        #region 确认信息

        /// <summary>
        /// Catalogs every selected grid row in turn; each visit's steps run to completion before
        /// the next row starts, and an exception stops the loop with earlier rows already written.
        /// </summary>
        private void butEnter_Click(object sender, EventArgs e)
        {
            // Reused for each selected row; they carry the current row's keys into the SQL below
            // and into EmrToHis.
            string strPatientId = "";
            string strVisitId = "";
            //保存选择的病人
            int[] selectedrow = gvPatInfo.GetSelectedRows();
            // With nothing selected the handler returns before any database work and no message is
            // shown.
            if (selectedrow.Length < 1) return;
            for (int i = 0; i < selectedrow.Length; i++)
            {
                // Keys are read from the hidden PATIENT_ID and VISIT_ID columns, which are bound
                // to the query result even though they are not visible.
                strPatientId = gvPatInfo.GetRowCellValue(selectedrow[i], "PATIENT_ID").ToString();
                strVisitId = gvPatInfo.GetRowCellValue(selectedrow[i], "VISIT_ID").ToString();

                // Kept as text and converted later to compute how many days passed between
                // discharge and cataloging.
                string strOutDate = gvPatInfo.GetRowCellValue(selectedrow[i], "DISCHARGE_DATE_TIME").ToString();

                //将online病人移到网上病案中
                string strRecordCount = "SELECT COUNT(*) FROM MR_ON_LINE WHERE PATIENT_ID='" + strPatientId + "' AND VISIT_ID= " + strVisitId;
                // Defaults to zero so a null scalar result is treated as no online rows.
                int recordCount = 0;
                object objRecordCount = DALUse.GetSingle(strRecordCount);
                if (objRecordCount != null) recordCount = Convert.ToInt32(objRecordCount.ToString());
                // Only visits that still have MR_ON_LINE rows need moving.
                if (recordCount > 0)
                {
                    // Counts existing commit rows so that a visit cataloged a second time is not
                    // copied into MR_ON_LINE_COMMIT twice.
                    string strCount = "SELECT COUNT(*) FROM MR_ON_LINE_COMMIT WHERE PATIENT_ID='" + strPatientId + "' AND VISIT_ID= " + strVisitId;
                    int count = 0;
                    object objCount = DALUse.GetSingle(strCount);
                    if (objCount != null) count = Convert.ToInt32(objCount.ToString());
                    string sqlMove;
                    if (count == 0)
                    {
                        // Copies with SELECT *, which relies on MR_ON_LINE and MR_ON_LINE_COMMIT
                        // having the same column order.
                        sqlMove = "insert into mr_on_line_commit select * from mr_on_line where patient_id='" + strPatientId + "' and visit_id= " + strVisitId;
                        DALUse.ExecuteSql(sqlMove);
                    }
                    // Runs whether or not the copy ran, so after this step the visit never has
                    // MR_ON_LINE rows left.
                    sqlMove = "DELETE FROM MR_ON_LINE where patient_id='" + strPatientId + "' and visit_id= " + strVisitId;
                    DALUse.ExecuteSql(sqlMove);
                }

                // Server time minus the discharge time; Days keeps only whole days, so 10 days and
                // 20 hours gives 10, stored as PAPER_MR_OFFSET_DAYS.
                TimeSpan tsSinceDischarge = EmrSysPubFunction.getServerNow().Subtract(Convert.ToDateTime(strOutDate));

                //点击办编目，更新对应的状态
                string strUpdateSql = @"UPDATE  PAT_VISIT
                         SET mr_doctor_part_status=3,mr_nurse_part_status=3,MR_BACK_MAN='" +
               EmrSysPubVar.getOperator() + "', MR_BACK_DATE_TIME = TO_DATE('" + DateTime.Now.ToShortDateString()
               + "','YYYY-MM-DD'),PAPER_MR_RECEIVE_OPER_DATE= TO_DATE('" + DateTime.Now.ToShortDateString()
               + "','YYYY-MM-DD'),PAPER_MR_RETURNER = '" + EmrSysPubVar.getDbUser() + "',PAPER_MR_OFFSET_DAYS = " + tsSinceDischarge.Days.ToString()
               + ", CATALOGER='" + EmrSysPubVar.getOperator() + "',CATALOG_DATE =  TO_DATE('" + EmrSysPubFunction.getServerNow().ToShortDateString()
               + "','YYYY-MM-DD'),PAPER_MR_RECEIVE_DATE=TO_DATE('" + EmrSysPubFunction.getServerNow().ToShortDateString()
               + "','YYYY-MM-DD'),PAPER_MR_RECEIVER='" + EmrSysPubVar.getOperator()
               + "' where patient_id = '" + strPatientId + "' and visit_id = '" + strVisitId + "' ";

                // Sets both doctor and nurse part status to 3, stamps return, receipt and catalog
                // data, and writes CATALOGER. This must come before EmrToHis, because that method
                // reads CATALOGER back from PAT_VISIT as COL0842.
                DALUse.ExecuteSql(strUpdateSql);

                // Pushes the freshly updated visit into the BAJK tables; strFlag is passed as an
                // empty string.
                EmrToHis(strPatientId, strVisitId, "");
            }

            // Shown once after all selected rows have been processed.
            MessageBox.Show("导入成功！", "提示");
        }
        #endregion

        #region 病案数据写入

        /// <summary>
        /// Exports one visit: reads its front page, diagnoses and operations from EMR, resolves the
        /// BAJK key, then rewrites BAJK08, BAJK09 and BAJK11 for that key. BAJK08 is written before
        /// the diagnosis loop because the main diagnosis is written by an UPDATE of that row.
        /// </summary>
        public void EmrToHis(string strPatientID, string strVisitID, string strFlag)
        {
            // The setting is read on every call, so a changed setting takes effect on the next
            // export; when it is absent dbType keeps its previous value.
            if (ConfigurationManager.AppSettings["ClientConnectType"] != null) dbType = ConfigurationManager.AppSettings["ClientConnectType"].ToString().ToUpper();

            #region 查把病案首页数据  病人基本信息

            // Front-page query for one visit. CASE expressions turn text values such as sex, blood
            // type, admission condition and payment type into numeric codes, and the subqueries
            // translate names through the HY, OCCUPATION, NATION, GX, DEPT and DIAG classes that
            // EmrSyschroBADict fills. COL0854 picks the diagnosis with type 3 and number 1.
            string strSql = @"select a.inp_no COL0801,
       b.name COL0802,
       case
         when b.sex = '男' then
          '1'
         when b.sex = '女' then
          '2'
         when b.sex = '未知' then
          '3'
         when b.sex = '未说明' then
          '9'
         else
          '0'
       end COL0803,
       a.visit_id COL0804,
       b.date_of_birth COL0805,
       (SELECT DICT_CODE
        FROM EMR_DICT_DETAIL 
         WHERE CLASS_CODE = 'HY'
           AND DICT_NAME = A.Marital_Status) COL0806,
      (SELECT DICT_CODE
        FROM EMR_DICT_DETAIL 
         WHERE CLASS_CODE = 'OCCUPATION'
           AND DICT_NAME = a.OCCUPATION) COL0807,
      (SELECT DICT_CODE
        FROM EMR_DICT_DETAIL 
         WHERE CLASS_CODE = 'NATION'
           AND DICT_NAME = b.NATION) COL0809,
       b.id_no COL0810,
       a.SERVICE_AGENCY COL0811,
       b.PHONE_NUMBER_BUSINESS COL0812,
       a.ZIP_CODE COL0813,
       a.MAILING_ADDRESS COL0814,
       a.ZIP_CODE COL0815,
       a.NEXT_OF_KIN COL0816,
       (SELECT DICT_CODE
        FROM EMR_DICT_DETAIL 
         WHERE CLASS_CODE = 'GX'
           AND DICT_NAME = b.RELATIONSHIP) COL0817,
       a.NEXT_OF_KIN_ADDR COL0818,
       a.NEXT_OF_KIN_PHONE COL0819,
       case
         when a.BLOOD_TYPE = 'A' then
          '1'       
         when a.BLOOD_TYPE = 'B' then
          '2'       
         when a.BLOOD_TYPE = 'O' then
          '3'       
         when a.BLOOD_TYPE = 'AB' then
          '4'
         else
          null
       end COL0820,
       a.BLOOD_TYPE_RH COL0821,
       a.EMER_TREAT_TIMES COL0822,
       a.ESC_EMER_TIMES COL0823,
       a.FOLLOW_INDICATOR COL0824,
       a.FOLLOW_INTERVAL COL0825,
       case
         when a.MR_VALUE = '－' then
          '0'
         else
          a.MR_VALUE
       end COL0826,
       case MR_QUALITY
         when '甲' then
          '1'
         when '乙' then
          '2'
         when '丙' then
          '3'
       end as COL0827,
       a.DOCTOR_OF_CONTROL_QUALITY COL0828,
       a.NURSE_OF_CONTROL_QUALITY COL0829,
       a.DIRECTOR_ID COL0834,
       A.CHIEF_DOCTOR_ID COL0835,
       A.ATTENDING_DOCTOR_ID COL0836,
       A.DOCTOR_IN_CHARGE_ID COL0837,
       A.ADVANCED_STUDIES_DOCTOR_ID COL0838,
       A.PRACTICE_DOCTOR_OF_GRADUATE_ID COL0839,
       A.DATE_OF_CONTROL_QUALITY COL0841,
       A.CATALOGER COL0842,
       (SELECT MEMO
        FROM EMR_DICT_DETAIL 
         WHERE CLASS_CODE = 'DEPT'
           AND DICT_CODE = A.DEPT_ADMISSION_TO) COL0844,
       A.ADMISSION_DATE_TIME COL0845,
       case
         when A.PAT_ADM_CONDITION = '一般' then
          '3'
         when A.PAT_ADM_CONDITION = '急' then
          '2'
         when A.PAT_ADM_CONDITION = '危' then
          '1'
         else
          '4'
       end COL0846,
       (SELECT MEMO
        FROM EMR_DICT_DETAIL 
         WHERE CLASS_CODE = 'DEPT'
           AND DICT_CODE = A.DEPT_DISCHARGE_FROM) COL0847,
       A.DISCHARGE_DATE_TIME COL0848,
       a.DIAGNOSIS_DATE COL0850,
       case
         when a.Medical_pay_way = '社会基本医疗保险' then
          '1'
         when a.Medical_pay_way = '商业保险' then
          '2'
         when a.Medical_pay_way = '自费医疗' then
          '3'
         when a.Medical_pay_way = '公费医疗' then
          '4'
         when a.Medical_pay_way = '大病统筹' then
          '5'
         else
          '6'
       end COL0852,
       (SELECT MEMO
        FROM EMR_DICT_DETAIL 
         WHERE CLASS_CODE = 'DIAG'
           and DICT_CODE = (select dc.diagnosis_code
                              from diagnosis ds, diagnostic_category dc
                             where ds.patient_id = dc.patient_id
                               and ds.visit_id = dc.visit_id
                               and ds.diagnosis_type = dc.diagnosis_type
                               and ds.diagnosis_no = dc.diagnosis_no
                               and ds.patient_id = '" + strPatientID + @"'
                               and ds.visit_id = " + strVisitID + @"
                               and ds.diagnosis_type = 3
                               and ds.diagnosis_no = 1)) COL0854,
       (select dic.diag_correspondence
          from diag_comparing dic, diag_comp_group_dict dcg
         where dic.patient_id = '" + strPatientID + @"'
           and dic.visit_id = " + strVisitID + @"
           and dcg.diag_comp_group_code = 1
           and dic.diag_compare_group = dcg.diag_comp_group_code) COL0856,
       (select dic.diag_correspondence
          from diag_comparing dic, diag_comp_group_dict dcg
         where dic.patient_id = '" + strPatientID + @"'
           and dic.visit_id = " + strVisitID + @"
           and dcg.diag_comp_group_code = 1
           and dic.diag_compare_group = dcg.diag_comp_group_code) COL0857,
       a.HBSAG_INDICATOR COL0860,
       a.HCV_AB_INDICATOR COL0861,
       a.HIV_AB_INDICATOR COL0862,
       a.FIRST_CASE_INDICATOR COL0863,
       a.AUTOPSY_INDICATOR COL0866
  from pat_visit a, pat_master_index b
 where a.patient_id = b.patient_id
   and a.patient_id = '" + strPatientID + @"'
   and a.visit_id = " + strVisitID + @"";

            // Runs on the EMR connection; its first row supplies the BAJK08 insert below.
            DataSet VisitDs = GetDBDataSet(EMRConnectionString, strSql);

            #endregion

            #region 查病案首页数据
            // Diagnosis rows for the visit, with types renumbered in SQL: 3→4, 4→5, 5→7, 6→8,
            // others unchanged. Treatment results map to 1–4 and anything else to 9.
            strSql = @"SELECT distinct (b.patient_id),
                 case
                   when a.diagnosis_type = '3' then
                    '4'
                   when a.diagnosis_type = '4' then
                    '5'
                   when a.diagnosis_type = '5' then
                    '7'
                   when a.diagnosis_type = '6' then
                    '8'
                   else
                    a.diagnosis_type
                 end diagnosis_type,
                 a. diagnosis_no,
                 (select memo
                    from emr_dict_detail
                   where class_code = 'DIAG'
                     and b.diagnosis_code = DICT_CODE) diagnosis_code,
                 case
                   when a.Treat_Result = '治愈' then
                    '1'
                   when a.Treat_Result = '好转' then
                    '2'
                   when a.Treat_Result = '未愈' then
                    '3'
                   when a.Treat_Result = '死亡' then
                    '4'
                   else
                    '9'
                 end Treat_Result
   from diagnosis a, diagnostic_category b
  where a.patient_id = b.patient_id
  and a.patient_id = '" + strPatientID + @"'
  and a.visit_id = " + strVisitID + @"
   and a.visit_id = b.visit_id
   and a.diagnosis_type = b.diagnosis_type
   and a.diagnosis_no = b.diagnosis_no";

            // Each row becomes either the BAJK08 main diagnosis update or a BAJK09 insert in the
            // loop further down.
            DataSet diagDs = GetDBDataSet(EMRConnectionString, strSql);

            #endregion

            #region 手术情况
            //手术数据
            strSql = @"select t.operation_no,
        t.operating_date,
        t.operation_no,
        (select memo from emr_dict_detail where class_code = 'OPER' and dict_code = t.operation_code) operation_code,
        case
          when t.wound_grade = 'I' then
           '1'          
          when t.wound_grade = 'Ⅱ' then
           '2'          
          when t.wound_grade = 'III' then
           '3'          
          when t.wound_grade = 'IV' then
           '4'          
          else
           '0'
        end wound_grade,
        (select memo from emr_dict_detail where class_code = 'USER' and dict_code = (select db_user from users where user_name = t.operator)) operator,
        (select memo from emr_dict_detail where class_code = 'USER' and dict_code = (select db_user from users where user_name = t.first_assistant)) first_assistant,
        (select memo from emr_dict_detail where class_code = 'USER' and dict_code = (select db_user from users where user_name = t.second_assistant)) second_assistant,
        (select memo from emr_dict_detail where class_code = 'USER' and dict_code = (select db_user from users where user_name = t.anesthesia_doctor)) anesthesia_doctor
   from operation t where t.patient_id = '" + strPatientID + @"' and t.visit_id = " + strVisitID + @"";
            // Operation rows with codes translated through OPER and staff names translated via
            // USERS.db_user into USER class memos; wound grades outside the listed values become
            // '0'.
            DataSet operDs = GetDBDataSet(EMRConnectionString, strSql);
            #endregion

            // Re-reads the inpatient number by key so that both the export key lookup and the
            // expenses request use the stored value.
            strSql = "select inp_no from pat_visit where patient_id='" + strPatientID +
                     "' and visit_id='" + strVisitID + "'";
            DataSet orgDs = GetDBDataSet(EMRConnectionString, strSql);
            string iZyhM = "";
            string inpNo = "";
            if (orgDs.Tables.Count > 0)
            {
                if (orgDs.Tables[0].Rows.Count > 0)
                {
                    // inpNo may be trimmed below and is what BAJK08 stores as COL0801; iZyhM keeps
                    // the untrimmed value for the expenses request.
                    inpNo = orgDs.Tables[0].Rows[0][0].ToString();
                    iZyhM = orgDs.Tables[0].Rows[0][0].ToString();
                    object[] myEmrGenralObject = new object[] { "hospital" };
                    // Asks the web service for its "hospital" value; only when it equals the
                    // literal compared next is the first two characters' prefix dropped, so
                    // "ZY1234" would become "1234".
                    string gNowCity = EmrSysWebservicesUse.myEmrGenralStr(myEmrGenralObject);
                    if (gNowCity == "nbdyyy")
                    {
                        // Numbers of two characters or fewer are left as they are, which keeps
                        // Substring within range.
                        if (inpNo.Length > 2)
                        {
                            inpNo = inpNo.Substring(2, inpNo.Length - 2);
                        }
                    }
                }
            }

            // Expenses are requested by the untrimmed inpatient number; the returned table is read
            // as column 0 = category code, column 1 = amount.
            object[] myEmrGenralStrExpenses = new object[] { "Expenses", iZyhM };
            DataSet dsExpenses = EmrSysWebservicesUse.myEmrGenralDataSet(myEmrGenralStrExpenses);

            // One running value per category code 01–17, all starting at "0" so missing categories
            // add nothing to the sum.
            string zyfy01 = "0";
            string zyfy02 = "0";
            string zyfy03 = "0";
            string zyfy04 = "0";
            string zyfy05 = "0";
            string zyfy06 = "0";
            string zyfy07 = "0";
            string zyfy08 = "0";
            string zyfy09 = "0";
            string zyfy10 = "0";
            string zyfy11 = "0";
            string zyfy12 = "0";
            string zyfy13 = "0";
            string zyfy14 = "0";
            string zyfy15 = "0";
            string zyfy16 = "0";
            string zyfy17 = "0";
            string strdrgcost = "";
            string strZyfy = "0";

            if (dsExpenses.Tables.Count > 0)
            {
                if (dsExpenses.Tables[0].Rows.Count > 0)
                {
                    for (int k = 0; k < dsExpenses.Tables[0].Rows.Count; k++)
                    {
                        // A later row with the same category code overwrites the earlier value
                        // rather than adding to it.
                        strdrgcost = (dsExpenses.Tables[0].Rows[k][0]) + "";
                        // An empty amount is stored as "0" so that float.Parse below does not
                        // receive an empty string.
                        if (strdrgcost == "01") zyfy01 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                        if (strdrgcost == "02") zyfy02 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                        if (strdrgcost == "03") zyfy03 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                        if (strdrgcost == "04") zyfy04 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                        if (strdrgcost == "05") zyfy05 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                        if (strdrgcost == "06") zyfy06 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                        if (strdrgcost == "07") zyfy07 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                        if (strdrgcost == "08") zyfy08 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                        if (strdrgcost == "09") zyfy09 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                        if (strdrgcost == "10") zyfy10 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                        if (strdrgcost == "11") zyfy11 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                        if (strdrgcost == "12") zyfy12 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                        if (strdrgcost == "13") zyfy13 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                        if (strdrgcost == "14") zyfy14 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                        if (strdrgcost == "15") zyfy15 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                        if (strdrgcost == "16") zyfy16 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                        if (strdrgcost == "17") zyfy17 = (dsExpenses.Tables[0].Rows[k][1].ToString() == "" ? "0" : dsExpenses.Tables[0].Rows[k][1]) + "";
                    }
                }
            }
            // Sums the seventeen amounts as floats; rows ("01","12.5") and ("03","") give 12.5 + 0
            // = 12.5. A non-numeric amount makes float.Parse throw and ends the export.
            strZyfy = (float.Parse(zyfy01) + float.Parse(zyfy02) + float.Parse(zyfy03)
                + float.Parse(zyfy04) + float.Parse(zyfy05) + float.Parse(zyfy06)
                + float.Parse(zyfy07) + float.Parse(zyfy08) + float.Parse(zyfy09)
                + float.Parse(zyfy10) + float.Parse(zyfy11) + float.Parse(zyfy12)
                + float.Parse(zyfy13) + float.Parse(zyfy14) + float.Parse(zyfy15)
                + float.Parse(zyfy16) + float.Parse(zyfy17)) + "";

            //获取病案法病人流水号
            string IL_BRXH = "0";
            // Proposes a new key as the current maximum KEY0801 plus one; an empty table gives MAX
            // as null, read as "" and turned into "1", and a maximum of 41 gives 42.
            strSql = "SELECT MAX(KEY0801) IL_BRXH FROM ";
            if (dbType == "SQLSERVER") strSql += " bajk.dbo.BAJK08";
            if (dbType == "ORACLE") strSql += "BAJK08";
            DataSet IlMaxDs = GetDBDataSet("HISConnect", strSql);
            if (IlMaxDs.Tables.Count > 0)
            {
                if (IlMaxDs.Tables[0].Rows.Count > 0)
                {
                    IL_BRXH = IlMaxDs.Tables[0].Rows[0][0].ToString();
                }
            }
            // int.Parse requires KEY0801 values to be plain integers; anything else throws here.
            if (IL_BRXH == "0" || IL_BRXH == "") IL_BRXH = "1";
            else
                IL_BRXH = (int.Parse(IL_BRXH) + 1) + "";

            // If BAJK08 already holds this inpatient number, its existing key replaces the
            // proposed one, so re-exporting a visit rewrites the same rows instead of adding new
            // ones.
            strSql = "select KEY0801,COL0801,COL0804 from ";
            if (dbType == "SQLSERVER") strSql += "bajk.dbo.BAJK08";
            if (dbType == "ORACLE") strSql += "BAJK08";
            // Matches on the possibly trimmed inpNo, the same value written into COL0801 below, so
            // the lookup finds rows written by earlier exports.
            strSql += " where COL0801 = '" + SqlText(inpNo) + "'";
            DataSet ilDs = GetDBDataSet("HISConnect", strSql);
            if (ilDs.Tables.Count > 0)
            {
                if (ilDs.Tables[0].Rows.Count > 0)
                {
                    IL_BRXH = ilDs.Tables[0].Rows[0]["KEY0801"].ToString().Trim();
                }
            }

            #region 写病案数据
            // Without a front-page row no BAJK08 row is written, yet the diagnosis and operation
            // steps below still run for the key.
            if (VisitDs.Tables.Count > 0)
            {
                if (VisitDs.Tables[0].Rows.Count > 0)
                {
                    DataRow visitRow = VisitDs.Tables[0].Rows[0];
                        //清除以前的病案首页
                        strSql = "delete ";
                        if (dbType == "SQLSERVER") strSql += "bajk.dbo.BAJK08";
                        if (dbType == "ORACLE") strSql += "BAJK08";
                        strSql += " where KEY0801 = '" + IL_BRXH + "'";
                        ExcuteDBSql("HISConnect", strSql);
                        strSql = "INSERT INTO ";
                        if (dbType == "SQLSERVER") strSql += "bajk.dbo.BAJK08";
                        if (dbType == "ORACLE") strSql += "BAJK08";
                        // Column order here must match the value order built in the following
                        // statements, ending with FLAG, which is always written as 0.
                        strSql += @"(KEY0801       ,COL0801       ,COL0802       ,COL0803       ,COL0804       ,COL0805       ,COL0806
       ,COL0807       ,COL0809       ,COL0810       ,COL0811       ,COL0812       ,COL0813       ,COL0814       ,COL0815       ,COL0816       ,COL0817       ,COL0818       ,COL0819       ,COL0820
       ,COL0821       ,COL0822       ,COL0823       ,COL0824       ,COL0825       ,COL0826       ,COL0827       ,COL0828       ,COL0829       ,COL0834       ,COL0835       ,COL0836       ,COL0837
       ,COL0838       ,COL0839       ,COL0841       ,COL0842       ,COL0844       ,COL0845       ,COL0846       ,COL0847       ,COL0848       ,COL0850       ,COL0852       ,COL0854       ,COL0856
       ,COL0857       ,COL0860       ,COL0861       ,COL0862       ,COL0863       ,COL0866,FLAG) VALUES ('";
                        // Unquoted numeric values replace DBNull with 0, while quoted text goes
                        // through SqlText, which turns DBNull into an empty string.
                        strSql = strSql + IL_BRXH + "','" + SqlText(inpNo) + "','" + SqlText(visitRow["COL0802"]) + "',"
                               + (visitRow["COL0803"] == DBNull.Value ? "0" : (visitRow["COL0803"])) + "," + (visitRow["COL0804"] == DBNull.Value ? "0" : (visitRow["COL0804"])) + ",";
                        // Dates are written as quoted text for SQL Server and wrapped in to_date
                        // with a fixed format for Oracle; a DBNull date becomes an empty string in
                        // both cases.
                        if (dbType == "SQLSERVER") strSql = strSql + "'" + (visitRow["COL0805"] == DBNull.Value ? "" : (visitRow["COL0805"])) + "'";
                        if (dbType == "ORACLE") strSql = strSql + "to_date('" + (visitRow["COL0805"] == DBNull.Value ? "" : (visitRow["COL0805"])) + "','YYYY-MM-DD HH24:MI:SS')";
                        // Dictionary codes that found no match come back as DBNull and are written
                        // as '0'.
                        strSql = strSql + ",'" + SqlText(visitRow["COL0806"] == DBNull.Value ? "0" : (visitRow["COL0806"])) + "','"
                               + SqlText(visitRow["COL0807"] == DBNull.Value ? "0" : (visitRow["COL0807"])) + "','" + SqlText(visitRow["COL0809"] == DBNull.Value ? "0" : (visitRow["COL0809"])) + "','"
                               + SqlText(visitRow["COL0810"] == DBNull.Value ? "0" : (visitRow["COL0810"])) + "','" + SqlText(visitRow["COL0811"]) + "','" + SqlText(visitRow["COL0812"] == DBNull.Value ? "" : (visitRow["COL0812"])) + "','"
                               + SqlText(visitRow["COL0813"]) + "','" + SqlText(visitRow["COL0814"]) + "','" + SqlText(visitRow["COL0815"]) + "','" + SqlText(visitRow["COL0816"]) + "','" + SqlText(visitRow["COL0817"] == DBNull.Value ? "0" : (visitRow["COL0817"])) + "','"
                               + SqlText(visitRow["COL0818"]) + "','" + SqlText(visitRow["COL0819"]) + "'," + (visitRow["COL0820"] == DBNull.Value ? "null" : (visitRow["COL0820"])) + ", " + (visitRow["COL0821"] == DBNull.Value ? "null" : (visitRow["COL0821"])) + ","
                               + (visitRow["COL0822"] == DBNull.Value ? "0" : (visitRow["COL0822"])) + "," + (visitRow["COL0823"] == DBNull.Value ? "0" : (visitRow["COL0823"])) + "," + (visitRow["COL0824"] == DBNull.Value ? "0" : (visitRow["COL0824"])) + ",'" + SqlText(visitRow["COL0825"])
                               + "'," + (((visitRow["COL0826"]).ToString() == "－") || visitRow["COL0826"] == DBNull.Value ? "0" : (visitRow["COL0826"])) + "," + (visitRow["COL0827"] == DBNull.Value ? "0" : (visitRow["COL0827"])) + ",'" + SqlText(visitRow["COL0828"]) + "','"
                               + SqlText(visitRow["COL0829"]) + "','" + SqlText(visitRow["COL0834"]) + "','" + SqlText(visitRow["COL0835"]) + "','" + SqlText(visitRow["COL0836"]) + "','" + SqlText(visitRow["COL0837"]) + "','" + SqlText(visitRow["COL0838"]) + "','" + SqlText(visitRow["COL0839"]) + "', ";
                        if (dbType == "SQLSERVER") strSql = strSql + "'" + (visitRow["COL0841"] == DBNull.Value ? "" : visitRow["COL0841"]) + "'";
                        if (dbType == "ORACLE") strSql = strSql + "to_date('" + (visitRow["COL0841"] == DBNull.Value ? "" : visitRow["COL0841"]) + "','YYYY-MM-DD HH24:MI:SS')";
                        strSql = strSql + ",'" + SqlText(visitRow["COL0842"]) + "','" + SqlText(visitRow["COL0844"] == DBNull.Value ? "" : (visitRow["COL0844"])) + "',";
                        if (dbType == "SQLSERVER") strSql = strSql + "'" + (visitRow["COL0845"] == DBNull.Value ? "" : (visitRow["COL0845"])) + "'";
                        if (dbType == "ORACLE") strSql = strSql + "to_date('" + (visitRow["COL0845"] == DBNull.Value ? "" : (visitRow["COL0845"])) + "','YYYY-MM-DD HH24:MI:SS')";
                        strSql = strSql + "," + (visitRow["COL0846"] == DBNull.Value ? "0" : (visitRow["COL0846"])) + ",'" + SqlText(visitRow["COL0847"]) + "',";
                        if (dbType == "SQLSERVER") strSql = strSql + "'" + (visitRow["COL0848"] == DBNull.Value ? "" : (visitRow["COL0848"])) + "'";
                        if (dbType == "ORACLE") strSql = strSql + "to_date('" + (visitRow["COL0848"] == DBNull.Value ? "" : (visitRow["COL0848"])) + "','YYYY-MM-DD HH24:MI:SS')";
                        strSql = strSql + ",";
                        if (dbType == "SQLSERVER") strSql = strSql + "'" + (visitRow["COL0850"] == DBNull.Value ? "" : (visitRow["COL0850"])) + "'";
                        if (dbType == "ORACLE") strSql = strSql + "to_date('" + (visitRow["COL0850"] == DBNull.Value ? "" : (visitRow["COL0850"])) + "','YYYY-MM-DD HH24:MI:SS')";
                        // COL0852 writes SQL null when missing, while the other codes in this
                        // stretch default to 0.
                        strSql = strSql + "," + (visitRow["COL0852"] == DBNull.Value ? "null" : (visitRow["COL0852"])) + "," + (visitRow["COL0854"] == DBNull.Value ? "0" : (visitRow["COL0854"])) + ",'" + SqlText(visitRow["COL0856"] == DBNull.Value ? "0" : (visitRow["COL0856"])) + "','"
                               + SqlText(visitRow["COL0857"] == DBNull.Value ? "0" : (visitRow["COL0857"])) + "'," + (visitRow["COL0860"] == DBNull.Value ? "0" : (visitRow["COL0860"])) + "," + (visitRow["COL0861"] == DBNull.Value ? "0" : (visitRow["COL0861"])) + "," + (visitRow["COL0862"] == DBNull.Value ? "0" : (visitRow["COL0862"])) + "," + (visitRow["COL0863"] == DBNull.Value ? "0" : (visitRow["COL0863"])) + ","
                               + (visitRow["COL0866"] == DBNull.Value ? "0" : (visitRow["COL0866"])) + ",0)";
                        // Written to HISConnect; if it fails, ExcuteDBSql logs the statement and
                        // rethrows, ending the export for this visit.
                        ExcuteDBSql("HISConnect", strSql);
                    

                }
            }

            #endregion

            #region 清除病案数据

            //清除以前的诊断信息
            strSql = "delete ";
            // Clears all diagnosis rows for this key before re-inserting, so diagnoses removed in
            // EMR disappear from BAJK09 too.
            if (dbType == "SQLSERVER") strSql += "bajk.dbo.BAJK09";
            if (dbType == "ORACLE") strSql += "BAJK09";
            strSql += " where KEY0901 = '" + IL_BRXH + "'";
            ExcuteDBSql("HISConnect", strSql);

            #endregion

            #region 写诊断数据

            //写诊断
            if (diagDs.Tables.Count > 0)
            {
                if (diagDs.Tables[0].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow diagRow in diagDs.Tables[0].Rows)
                    { 
                        // After renumbering, type 4 with number 1 is the source type 3 first
                        // diagnosis; it updates COL0854 and COL0855 on the BAJK08 row instead of
                        // going into BAJK09.
                        if (diagRow["diagnosis_type"].ToString() == "4" && diagRow["diagnosis_no"].ToString() == "1")
                        {
                            strSql = "UPDATE ";
                            if (dbType == "SQLSERVER") strSql += "bajk.dbo.BAJK08";
                            if (dbType == "ORACLE") strSql += "BAJK08";
                            strSql = strSql
                                   + " SET COL0854 = '"
                                   + SqlText(diagRow["diagnosis_code"] == DBNull.Value
                                          ? "0"
                                          : (diagRow["diagnosis_code"])) + "',COL0855 = '" + SqlText(diagRow["Treat_Result"]) + "'" 
                                   + " WHERE KEY0801 = '" + IL_BRXH + "'";
                             
                            // Affects nothing if no BAJK08 row was written for this key above.
                            ExcuteDBSql("HISConnect", strSql);

                        }
                        else
                        {
                            strSql = "INSERT INTO ";
                            if (dbType == "SQLSERVER") strSql += "bajk.dbo.BAJK09";
                            if (dbType == "ORACLE") strSql += "BAJK09";
                            // Every other diagnosis is stored with the key, renumbered type,
                            // number, translated code and treatment result.
                            strSql = strSql + " (KEY0901, KEY0902, KEY0903, COL0901, COL0902) VALUES ('"
                                   + IL_BRXH + "','" + SqlText(diagRow["diagnosis_type"]) + "','" + SqlText(diagRow["diagnosis_no"]) + "','" + SqlText(diagRow["diagnosis_code"] == DBNull.Value ? "0" : (diagRow["diagnosis_code"])) + "','" + SqlText(diagRow["Treat_Result"]) + "')";
                            ExcuteDBSql("HISConnect", strSql);

                        }
                    }
                }
            }

            #endregion

            #region 写手术数据

            //清除以前的手术信息
            strSql = "delete ";
            // As with diagnoses, the key's operation rows are cleared first so the export fully
            // replaces them.
            if (dbType == "SQLSERVER") strSql += "bajk.dbo.BAJK11";
            if (dbType == "ORACLE") strSql += "BAJK11";
            strSql += " where KEY1101 = '" + IL_BRXH + "'";
            ExcuteDBSql("HISConnect", strSql);

            //写手术
            if (operDs.Tables.Count > 0)
            {
                if (operDs.Tables[0].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow operRow in operDs.Tables[0].Rows)
                    {
                       strSql = "INSERT INTO ";
                        if (dbType == "SQLSERVER") strSql += "bajk.dbo.BAJK11";
                        if (dbType == "ORACLE") strSql += "BAJK11";
                        // KEY1102 is taken from operation_no, so each operation of the visit gets
                        // its own row under the shared key.
                        strSql = strSql + "(KEY1101,KEY1102,COL1101,COL1103,COL1105,COL1107,COL1108,COL1109,COL1110)"
                                + "VALUES ('"+ IL_BRXH + "','" 
                                + SqlText(operRow["operation_no"]) + "',";
                        // For SQL Server the date is quoted as is, with no DBNull substitution;
                        // for Oracle a DBNull date becomes an empty to_date argument.
                        if (dbType == "SQLSERVER") strSql = strSql + "'" + (operRow["operating_date"]) + "'";
                        if (dbType == "ORACLE") strSql = strSql + "to_date('" + (operRow["operating_date"] == DBNull.Value ? "" : operRow["operating_date"]) + "','YYYY-MM-DD HH24:MI:SS')";
                        strSql = strSql + ",'" + SqlText(operRow["operation_code"] == DBNull.Value ? "0" : (operRow["operation_code"])) + "','" 
                                + SqlText(operRow["wound_grade"]) + "','" + SqlText(operRow["operator"]) + "','" + SqlText(operRow["first_assistant"]) + "','" 
                                + SqlText(operRow["second_assistant"]) + "','" + SqlText(operRow["anesthesia_doctor"]) + "')";
                        ExcuteDBSql("HISConnect", strSql);
                    }
                }
            }
            #endregion
        }
        #endregion

        #region 字典数据同步

        #region 功能描述：数据字典同步
        /// <summary>
        /// Refreshes five EMR_DICT_DETAIL classes from GY_GYDM on the HIS side, one DMLB category
        /// per class: 3→OCCUPATION, 6→JG, 8→NATION, 2→GX, 7→HY. EmrToHis depends on these classes
        /// when it turns names into codes.
        /// </summary>
        public void EmrSyschroBADict()
        {
            // Same configuration read as in EmrToHis; it picks the batj.dbo prefix for SQL Server
            // or the bare table name for Oracle.
            if (ConfigurationManager.AppSettings["ClientConnectType"] != null) dbType = ConfigurationManager.AppSettings["ClientConnectType"].ToString().ToUpper();
            //字典数据同步
            string strSql = "";

            #region 同步职业字典
            strSql = "SELECT * FROM ";
            if (dbType == "SQLSERVER") strSql += "batj.dbo.GY_GYDM";
            if (dbType == "ORACLE") strSql += "GY_GYDM";
            strSql += " WHERE DMLB = '3'";
            // Each category is read on HISConnect and written on the EMR connection.
            DataSet dsOccupation = GetDBDataSet("HISConnect", strSql);
            if (dsOccupation.Tables.Count > 0)
            {
                // The class is cleared whenever a table comes back, even an empty one, so an empty
                // source category leaves the class empty.
                strSql = @"DELETE EMR_DICT_DETAIL WHERE CLASS_CODE = 'OCCUPATION'";
                ExcuteDBSql(EMRConnectionString, strSql);
                foreach (DataRow row in dsOccupation.Tables[0].Rows)
                {
                    // DM, MC and SRM1 become code, name and input code; each row is a separate
                    // insert, so a failure midway leaves the class partly filled.
                    strSql = "INSERT INTO EMR_DICT_DETAIL(CLASS_CODE,DICT_CODE,DICT_NAME,INPUT_CODE) VALUES ('OCCUPATION','" + SqlText(row["DM"]) + "','" + SqlText(row["MC"]) + "','" + SqlText(row["SRM1"]) + "')";
                    ExcuteDBSql(EMRConnectionString, strSql);
                }
            }
            #endregion

            #region 同步机构字典
            strSql = "SELECT * FROM ";
            if (dbType == "SQLSERVER") strSql += "batj.dbo.GY_GYDM";
            if (dbType == "ORACLE") strSql += "GY_GYDM";
            strSql += " WHERE DMLB = '6'";
            DataSet dsAgency = GetDBDataSet("HISConnect", strSql);
            if (dsAgency.Tables.Count > 0)
            {
                strSql = @"DELETE EMR_DICT_DETAIL WHERE CLASS_CODE = 'JG'";
                ExcuteDBSql(EMRConnectionString, strSql);
                foreach (DataRow row in dsAgency.Tables[0].Rows)
                {
                    strSql = "INSERT INTO EMR_DICT_DETAIL(CLASS_CODE,DICT_CODE,DICT_NAME,INPUT_CODE) VALUES ('JG','" + SqlText(row["DM"]) + "','" + SqlText(row["MC"]) + "','" + SqlText(row["SRM1"]) + "')";
                    ExcuteDBSql(EMRConnectionString, strSql);
                }
            }
            #endregion

            #region 同步民族字典
            strSql = "SELECT * FROM ";
            if (dbType == "SQLSERVER") strSql += "batj.dbo.GY_GYDM";
            if (dbType == "ORACLE") strSql += "GY_GYDM";
            strSql += " WHERE DMLB = '8'";
            DataSet dsNation = GetDBDataSet("HISConnect", strSql);
            if (dsNation.Tables.Count > 0)
            {
                strSql = @"DELETE EMR_DICT_DETAIL WHERE CLASS_CODE = 'NATION'";
                ExcuteDBSql(EMRConnectionString, strSql);
                foreach (DataRow row in dsNation.Tables[0].Rows)
                {
                    strSql = "INSERT INTO EMR_DICT_DETAIL(CLASS_CODE,DICT_CODE,DICT_NAME,INPUT_CODE) VALUES ('NATION','" + SqlText(row["DM"]) + "','" + SqlText(row["MC"]) + "','" + SqlText(row["SRM1"]) + "')";
                    ExcuteDBSql(EMRConnectionString, strSql);
                }
            }
            #endregion

            #region 同步关系字典
            strSql = "SELECT * FROM ";
            if (dbType == "SQLSERVER") strSql += "batj.dbo.GY_GYDM";
            if (dbType == "ORACLE") strSql += "GY_GYDM";
            strSql += " WHERE DMLB = '2'";
            DataSet dsRelation = GetDBDataSet("HISConnect", strSql);
            if (dsRelation.Tables.Count > 0)
            {
                strSql = @"DELETE EMR_DICT_DETAIL WHERE CLASS_CODE = 'GX'";
                ExcuteDBSql(EMRConnectionString, strSql);
                foreach (DataRow row in dsRelation.Tables[0].Rows)
                {
                    strSql = "INSERT INTO EMR_DICT_DETAIL(CLASS_CODE,DICT_CODE,DICT_NAME,INPUT_CODE) VALUES ('GX','" + SqlText(row["DM"]) + "','" + SqlText(row["MC"]) + "','" + SqlText(row["SRM1"]) + "')";
                    ExcuteDBSql(EMRConnectionString, strSql);
                }
            }
            #endregion

            #region 同步婚姻字典
            strSql = "SELECT * FROM ";
            if (dbType == "SQLSERVER") strSql += "batj.dbo.GY_GYDM";
            if (dbType == "ORACLE") strSql += "GY_GYDM";
            strSql += " WHERE DMLB = '7'";
            DataSet dsMarriage = GetDBDataSet("HISConnect", strSql);
            if (dsMarriage.Tables.Count > 0)
            {
                strSql = @"DELETE EMR_DICT_DETAIL WHERE CLASS_CODE = 'HY'";
                ExcuteDBSql(EMRConnectionString, strSql);
                foreach (DataRow row in dsMarriage.Tables[0].Rows)
                {
                    strSql = "INSERT INTO EMR_DICT_DETAIL(CLASS_CODE,DICT_CODE,DICT_NAME,INPUT_CODE) VALUES ('HY','" + SqlText(row["DM"]) + "','" + SqlText(row["MC"]) + "','" + SqlText(row["SRM1"]) + "')";
                    ExcuteDBSql(EMRConnectionString, strSql);
                }
            }
            #endregion
        }
        #endregion

        #endregion

        #region 通用Sql方法
        /// <summary>
        /// 将值转为SQL字符串字面量内容（单引号转义）
        /// </summary>
        private static string SqlText(object value)
        {
            // Doubles single quotes so the value fits inside a SQL string literal, e.g. O'Brien
            // becomes O''Brien; null and DBNull both become an empty string.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// 为病案系统而重写的数据查询方法
        /// </summary>
        /// <param name="DBType"></param>
        /// <param name="cmdtxt"></param>
        /// <returns></returns>
        private DataSet GetDBDataSet(string DBType, string cmdtxt)
        {
            // Runs one query on a fresh connection and returns everything filled into a new
            // DataSet.
            DataSet dataset = new DataSet();
            // DBType must name a configured connection string; otherwise setting is null and the
            // next line throws.
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[DBType];
            DbProviderFactory factory = DbProviderFactories.GetFactory(setting.ProviderName);
            using (DbConnection conn = factory.CreateConnection())
            {
                object[] myEmrGenralObject = new object[1];
                // The EMR name asks the web service for "EMR" credentials and any other name for
                // "HIS"; the returned text is inserted wherever the connection string contains
                // UserInfo_Replace.
                if (DBType == EMRConnectionString) myEmrGenralObject[0] = "EMR"; else myEmrGenralObject[0] = "HIS";
                string strUserInfo = EmrSysWebservicesUse.myEmrGenralStr(myEmrGenralObject);
                string strConn = setting.ConnectionString.Replace("UserInfo_Replace", strUserInfo);
                conn.ConnectionString = strConn;
                try
                {
                    conn.Open();
                    DbCommand cmd = conn.CreateCommand();
                    cmd.CommandText = cmdtxt;
                    DbDataAdapter DbAdap = factory.CreateDataAdapter();
                    DbAdap.SelectCommand = cmd;
                    // Fill creates one table per result set, which is why callers check
                    // Tables.Count and read Tables[0].
                    DbAdap.Fill(dataset);

                    cmd.Connection.Close();
                }
                catch (Exception e)
                {
                    // Closes an open connection before the exception reaches the caller; the using
                    // block also disposes the connection.
                    if (conn.State == ConnectionState.Open)
                        conn.Close();
                    throw e;
                }
            }
            return dataset;
        }
        #endregion

        #region 语句处理区
        /// <summary>
        /// 异常sql处理方法
        /// </summary>
        /// <param name="DBType"></param>
        /// <param name="cmdtxt"></param>
        /// <returns></returns>
        private int ExcuteDBSql(string DBType, string cmdtxt)
        {
            // Runs one non-query on a fresh connection and returns its affected row count.
            int returnnum = 0;
            string strLogSql = "";
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[DBType];
            DbProviderFactory factory = DbProviderFactories.GetFactory(setting.ProviderName);
            using (DbConnection conn = factory.CreateConnection())
            {
                object[] myEmrGenralObject = new object[1];
                // Unlike GetDBDataSet, non-EMR names request "BAJK" credentials here, so reads and
                // writes on HISConnect can connect with different users.
                if (DBType == EMRConnectionString) myEmrGenralObject[0] = "EMR"; else myEmrGenralObject[0] = "BAJK";
                string strUserInfo = EmrSysWebservicesUse.myEmrGenralStr(myEmrGenralObject);
                string strConn = setting.ConnectionString.Replace("UserInfo_Replace", strUserInfo);

                conn.ConnectionString = strConn;
                // Opened outside the try, so a failed open is not logged to XTOEMRLOG.
                conn.Open();

                DbCommand cmd = conn.CreateCommand();
                try
                {
                    cmd.CommandText = cmdtxt;	//保存原始的命令语句
                    // Only the first 3000 characters are kept for the log; a 5000-character
                    // statement is logged as its first 3000.
                    strLogSql = cmdtxt.Length > 3000 ? cmdtxt.Substring(0, 3000) : cmdtxt;//只记录SQL前3000个字符
                    returnnum = cmd.ExecuteNonQuery();

                    conn.Close();
                }
                catch (Exception e)
                {
                    if (conn.State == ConnectionState.Open)
                        conn.Close();
                    // Logs the failed statement before rethrowing so the caller still sees the
                    // failure.
                    ExceptionLoger(DBType, strLogSql, e, "");	//记录异常执行的sql语句
                    throw e;
                }
            }
            return returnnum;
        }
        #endregion

        #region 写日志方法

        /// <summary>
        /// 功能描述：异常SQL日志记录到数据库
        /// </summary>
        private bool ExceptionLoger(string strExceptionDBType, string strSql, Exception ex, string strNote)
        {
            // Returns true only when the log insert ran without throwing; any failure while
            // building or writing the log is swallowed and gives false.
            bool resultBool = false;
            try
            {
                if (!string.IsNullOrEmpty(strSql))
                {
                    // The SQL text is quoted here because it is placed directly into the log
                    // insert's literal.
                    strSql = strSql.Replace("'", "''");
                }
                string strExceptionLogSql = string.Empty;
                if (ex != null && ex.StackTrace != null)
                {
                    // Splits the stack trace on carriage returns and logs only the last piece, the
                    // outermost frame shown in the trace.
                    string[] arrStackTrace = ex.StackTrace.Split(new char[] { '\r' });

                    strExceptionLogSql = @"insert into XTOEMRLOG (LOG_SN,EVENT_ID,LOG_DATETIME,EXCEPTION_DBTYPE,EXCEPTION_STACKTRACE,CODE_ROW_NUM,EXCEPTION_SQLSTR,EXCEPTION_CONTENT,NOTE) VALUES(SEQ_XTOEMRLOG.NEXTVAL,'"
                                                + System.Guid.NewGuid().ToString("N").ToUpper() + "',TO_DATE('" + DateTime.Now.ToString() + "','YYYY-MM-DD HH24:MI:SS'),'"
                                                + strExceptionDBType + "','" + SqlText(arrStackTrace[arrStackTrace.Length - 1]) + "','"
                                                + SqlText(ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(':') + 1)) + "','" + strSql + "','" + SqlText(ex.Message) + "','"
                                                + (string.IsNullOrEmpty(strNote) ? "" : strNote) + "')";
                }
                else if (ex != null)
                {
                    // Used when there is no stack trace: the trace and row-number columns are
                    // written as empty strings.
                    strExceptionLogSql = @"insert into XTOEMRLOG (LOG_SN,EVENT_ID,LOG_DATETIME,EXCEPTION_DBTYPE,EXCEPTION_STACKTRACE,CODE_ROW_NUM,EXCEPTION_SQLSTR,EXCEPTION_CONTENT,NOTE) VALUES(SEQ_XTOEMRLOG.NEXTVAL,'"
                                                + System.Guid.NewGuid().ToString("N").ToUpper() + "',TO_DATE('" + DateTime.Now.ToString() + "','YYYY-MM-DD HH24:MI:SS'),'"
                                                + strExceptionDBType + "','','','" + strSql + "','" + SqlText(ex.Message) + "','"
                                                + (string.IsNullOrEmpty(strNote) ? "" : strNote) + "')";
                }

                // Not through ExcuteDBSql: a failed log insert must not be logged again.
                DALUse.ExecuteSql(strExceptionLogSql);
                // Reached only after DALUse.ExecuteSql returned; when ex is null the statement is
                // still an empty string and this runs anyway.
                resultBool = true;
            }
            catch (Exception)
            {
            }
            return resultBool;
        }

        #endregion

        #region 关闭事件

        private void butExit_Click(object sender, EventArgs e)
        {
            // Closes this form; the grid data and dsInfo go with it.
            this.Close();
        }
        #endregion

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // Runs the dictionary refresh synchronously on the UI thread with no completion
            // message; an exception from it propagates out of the click handler.
            EmrSyschroBADict();
        }

    }
}
