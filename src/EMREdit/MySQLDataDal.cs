/*
 * Reads radiology exam records for a patient from a MySQL RIS database, after finding that patient
 * in the main hospital database. EmrGetExamMaster gets the patient's INP_NO and admission date
 * through DALUse.Query, then queries REPORT_QUERYER through GetMySqlRisDataSet. GetMySqlRisDataSet
 * opens a connection from app settings, sets the session character set and fills a DataSet.
 * EmrGetExamReport turns one exam's stored findings and conclusion into a single text column. Both
 * public lookups log failures and return what they have instead of throwing.
 */
using System;
using System.Web;
using System.Data;
using System.Configuration;
using ELBEREX.EmrSysDAL;
using ELBEREX.EmrSysCom;
using System.Data.SqlClient;
using MySQLDriverCS;

namespace  ELBEREX.EMREdit
{
    public class MySQLDataDal
    {
        public MySQLDataDal()
        { }



        /// <summary>
        /// Opens a new connection on port 3306 for each call and closes it after the fill. On
        /// failure it closes the connection and rethrows, so callers must catch.
        /// </summary>
        public static DataSet GetMySqlRisDataSet(string cmdtxt)
        {
            string txt_server = ConfigurationManager.AppSettings["RisServer"];//IP
            string txt_db = ConfigurationManager.AppSettings["RisDatabase"]; //数据库名
            string txt_id = ConfigurationManager.AppSettings["RisUser"];//用户名
            string txt_pwd = ConfigurationManager.AppSettings["RisPassword"];//密码
            MySQLConnection mycnn = null;
            DataSet ds = new DataSet();
            try
            {
                mycnn = new MySQLConnection(new MySQLConnectionString(txt_server, txt_db, txt_id, txt_pwd, 3306).AsString);
                mycnn.Open();
                //检索数据之前，先执行此语句，才能正常显示中文
                MySQLCommand cmd = new MySQLCommand(@"set names gb2312", mycnn);
                cmd.ExecuteNonQuery();
                MySQLDataAdapter myAdapter = new MySQLDataAdapter(cmdtxt, mycnn);
                myAdapter.Fill(ds);
                mycnn.Close();
            }
            catch (Exception)
            {
                if (mycnn.State.Equals(System.Data.ConnectionState.Open)) mycnn.Close();
                throw;
            }
            return ds;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, and turns null
        /// into an empty string; for example O'Neil becomes O''Neil.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Also doubles backslashes, because MySQL string literals treat a backslash as an escape;
        /// for example a\b'c becomes a\\b''c.
        /// </summary>
        private static string EscapeMySql(string value)
        {
            return value == null ? string.Empty : value.Replace("\\", "\\\\").Replace("'", "''");
        }
        
        /// <summary>
        /// 获取检查检验
        /// </summary>
        /// <param name="strPatientID"></param>
        /// <param name="intVisitID"></param>
        /// <returns></returns>
        public static DataSet EmrGetExamMaster(string strPatientID, int intVisitID)
        {
            string strCardID = string.Empty;//身份证
            string strSQL = string.Empty;
            string _RegisterDate = string.Empty;

            DataSet dst = new DataSet();

            try
            {
                // A positive visit ID limits the join to that visit; otherwise every visit matches
                // and only the first returned row is used below.
                if (intVisitID > 0)
                    strSQL = "select a.INP_NO,b.ADMISSION_DATE_TIME FROM PAT_MASTER_INDEX a,PAT_VISIT b "
                        + " WHERE a.PATIENT_ID=b.PATIENT_ID AND "
                        + " a.PATIENT_ID='" + EscapeSql(strPatientID) + "' and b.VISIT_ID=" + intVisitID;
                else
                    strSQL = "select a.INP_NO,b.ADMISSION_DATE_TIME FROM PAT_MASTER_INDEX a,PAT_VISIT b "
                        + " WHERE a.PATIENT_ID=b.PATIENT_ID AND "
                        + " a.PATIENT_ID='" + EscapeSql(strPatientID) + "' ";

                DataSet ds = DALUse.Query(strSQL);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    strCardID = ds.Tables[0].Rows[0]["INP_NO"].ToString();
                    _RegisterDate = Convert.ToDateTime(ds.Tables[0].Rows[0]["ADMISSION_DATE_TIME"].ToString()).ToString("yyyy-MM-dd");
                }
                // A missing or empty INP_NO returns null, which differs from the empty DataSet
                // returned after an exception.
                if (strCardID.Length < 1)
                    return null;

                // The patient's INP_NO is matched against HospitalID, and the RIS columns are
                // renamed to EXAM_* style names; each date and its time are joined with a space.
                strSQL = @"SELECT PatientIntraID as PACS_NO,ExamID as EXAM_NO,ModalityType as EXAM_CLASS, ProcedureName as EXAM_SUB_CLASS,ProcedureStepName as EXAM_PART,
                            CONCAT(ExamedDate,' ' ,ExamedTime) as EXAM_DATE_TIME,SubmitDoctor as REPORTER,CONCAT(SubmitDate,' ' ,SubmitTime) AS REPORT_DATE_TIME,
                            ApproveDoctor as APPROVE,CONCAT(ApproveDate,' ' ,ApproveTime) AS APPROVE_DATE_TIME,ClinicalDep as CLINICAL_DEPT,
                            ExamStatusName as RESULT_STATUS FROM REPORT_QUERYER WHERE HospitalID='" + EscapeMySql(strCardID) + "' ";
                // The registration-date filter applies only when a specific visit was requested,
                // so it keeps exams registered on or after that admission day.
                if (intVisitID > 0 && _RegisterDate.Length > 0)
                    strSQL += " and RegisteDate>='" + _RegisterDate + "'";
                dst = GetMySqlRisDataSet(strSQL);

                return dst;

            }
            catch (Exception ex)
            {
                Log.WriteLog(ex, ex.Message);
                return dst;
            }

        }

        public static DataSet EmrGetExamReport(string strExamNO)
        {
            string strSQL = string.Empty;

            DataSet dst = new DataSet();
            DataSet dstemp = new DataSet();

            // The table is built before the try so that failures still return an empty REPORT
            // table rather than null.
            dstemp.Tables.Add("REPORT");
            dstemp.Tables["REPORT"].Columns.Add("REPORT_TXT", typeof(string));

            try
            {
                strSQL = @"SELECT Diagnose ,Result FROM REPORT_QUERYER WHERE ExamID = '" + EscapeMySql(strExamNO) + "'";
                dst = GetMySqlRisDataSet(strSQL);
                foreach (DataRow row in dst.Tables[0].Rows)
                {
                    DataRow rowtemp = dstemp.Tables["REPORT"].NewRow();
                    // Diagnose and Result are cast to byte arrays and decoded with the system
                    // default encoding. A DBNull value makes the cast throw, and the catch then
                    // returns the rows built so far.
                    rowtemp["REPORT_TXT"] = "影像所见（描述）：" + System.Text.Encoding.Default.GetString((Byte[])row["Diagnose"]) + "\r\n\r"
                        + "诊断结论：" + System.Text.Encoding.Default.GetString((Byte[])row["Result"]);
                    dstemp.Tables["REPORT"].Rows.Add(rowtemp);
                }

                return dstemp;
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex, ex.Message);
                return dstemp;
            }

        }
    }
}
