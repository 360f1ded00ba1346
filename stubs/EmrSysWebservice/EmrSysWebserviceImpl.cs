// Stands in for the EMR web service (EmrSysWebservice): the five methods the EMR client calls,
// answered from this program's App.config and from the HIS database (stubs/his/his.sql), and for
// myEmrToHis from the EMR database's PAT_MASTER_INDEX.
using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.ServiceModel;
using ELBEREX.EmrSysWebservices;
using Npgsql;
using NpgsqlTypes;

namespace EmrSysWebservice
{
    public class EmrSysWebserviceImpl : IEmrSysWebservice
    {
        public string myEmrGenralStr(object[] args)
        {
            string key = Convert.ToString(args[0]);
            switch (key)
            {
                case "EMR":
                case "HIS":
                case "BAJK":
                    // 数据库连接串中的用户部分，客户端用它替换 UserInfo_Replace
                    return ConfigurationManager.AppSettings["UserInfo_" + key];
                case "hospital":
                case "MRErrorReport":
                case "RemoteUser":
                case "RemotePassword":
                    return ConfigurationManager.AppSettings[key];
                case "Get_x_exam_no":
                    // 病人本次住院的检验索引号，没有时为 null
                    using (NpgsqlConnection conn = Open("HIS"))
                    using (NpgsqlCommand cmd = new NpgsqlCommand(
                        "SELECT X_EXAM_NO FROM LAB_INDEX WHERE PATIENT_ID = @patient_id AND VISIT_ID = @visit_id", conn))
                    {
                        cmd.Parameters.AddWithValue("patient_id", NpgsqlDbType.Varchar, Convert.ToString(args[1]));
                        cmd.Parameters.AddWithValue("visit_id", NpgsqlDbType.Numeric, Convert.ToDecimal(args[2], CultureInfo.InvariantCulture));
                        object value = cmd.ExecuteScalar();
                        return value == null || value == DBNull.Value ? null : value.ToString();
                    }
            }
            return null;
        }

        public DataSet myEmrGenralDataSet(object[] args)
        {
            DataSet ds = new DataSet();
            if (Convert.ToString(args[0]) == "Expenses")
            {
                // 住院号的各病案费用类别 (01..17) 的费用合计：列 0 类别，列 1 金额
                using (NpgsqlConnection conn = Open("HIS"))
                using (NpgsqlCommand cmd = new NpgsqlCommand(
                    "SELECT COST_CLASS AS \"COST_CLASS\", SUM(COSTS) AS \"COSTS\" FROM INP_BILL_DETAIL"
                    + " WHERE INP_NO = @inp_no GROUP BY COST_CLASS ORDER BY COST_CLASS", conn))
                {
                    cmd.Parameters.AddWithValue("inp_no", NpgsqlDbType.Varchar, Convert.ToString(args[1]));
                    Fill(ds, cmd, "EXPENSES");
                }
            }
            return ds;
        }

        public void myEmrToHis(string strPatientID, string strVisitID, string strFlag)
        {
            // 简化的病案写入：把本次住院的住院号、姓名、住院次数写入 BAJK08
            string inpNo;
            string name;
            using (NpgsqlConnection conn = Open("EMR"))
            using (NpgsqlCommand cmd = new NpgsqlCommand(
                "SELECT INP_NO, NAME FROM PAT_MASTER_INDEX WHERE PATIENT_ID = @patient_id", conn))
            {
                cmd.Parameters.AddWithValue("patient_id", NpgsqlDbType.Varchar, strPatientID);
                using (NpgsqlDataReader reader = cmd.ExecuteReader())
                {
                    if (!reader.Read())
                        throw new FaultException("未找到病人 " + strPatientID);
                    inpNo = Convert.ToString(reader[0]);
                    name = Convert.ToString(reader[1]);
                }
            }

            decimal visitId = Convert.ToDecimal(strVisitID, CultureInfo.InvariantCulture);
            using (NpgsqlConnection conn = Open("HIS"))
            using (NpgsqlTransaction tran = conn.BeginTransaction())
            {
                // 已有该住院号的病案行则更新，否则以最大流水号加一新增
                NpgsqlCommand update = new NpgsqlCommand(
                    "UPDATE BAJK08 SET COL0802 = @name, COL0804 = @visit_id WHERE COL0801 = @inp_no", conn, tran);
                update.Parameters.AddWithValue("name", NpgsqlDbType.Varchar, name);
                update.Parameters.AddWithValue("visit_id", NpgsqlDbType.Numeric, visitId);
                update.Parameters.AddWithValue("inp_no", NpgsqlDbType.Varchar, inpNo);
                if (update.ExecuteNonQuery() == 0)
                {
                    NpgsqlCommand insert = new NpgsqlCommand(
                        "INSERT INTO BAJK08 (KEY0801, COL0801, COL0802, COL0804, FLAG)"
                        + " SELECT COALESCE(MAX(KEY0801), 0) + 1, @inp_no, @name, @visit_id, 0 FROM BAJK08", conn, tran);
                    insert.Parameters.AddWithValue("inp_no", NpgsqlDbType.Varchar, inpNo);
                    insert.Parameters.AddWithValue("name", NpgsqlDbType.Varchar, name);
                    insert.Parameters.AddWithValue("visit_id", NpgsqlDbType.Numeric, visitId);
                    insert.ExecuteNonQuery();
                }
                tran.Commit();
            }
        }

        public DataSet myEmrGetExamMaster(string strPatientDate, int nVisitID)
        {
            // strPatientDate: "病人ID@yyyyMMdd"，取该日（入院日）起的检查
            string[] parts = strPatientDate.Split('@');
            string sql = "SELECT EXAM_NO AS \"EXAM_NO\", EXAM_CLASS AS \"EXAM_CLASS\", EXAM_ITEM AS \"EXAM_ITEM\","
                       + " EXAM_PART AS \"EXAM_PART\", RQS_USER AS \"RQS_USER\", RQS_DEPT AS \"RQS_DEPT\","
                       + " EXAM_COMP_DATE AS \"EXAM_COMP_DATE\" FROM EXAM_MASTER WHERE PATIENT_ID = @patient_id";
            DataSet ds = new DataSet();
            using (NpgsqlConnection conn = Open("HIS"))
            using (NpgsqlCommand cmd = new NpgsqlCommand())
            {
                cmd.Connection = conn;
                cmd.Parameters.AddWithValue("patient_id", NpgsqlDbType.Varchar, parts[0]);
                if (parts.Length > 1 && parts[1].Length > 0)
                {
                    sql += " AND RQS_DATE_TIME >= @from_date";
                    cmd.Parameters.AddWithValue("from_date", NpgsqlDbType.Timestamp,
                        DateTime.ParseExact(parts[1], "yyyyMMdd", CultureInfo.InvariantCulture));
                }
                cmd.CommandText = sql + " ORDER BY RQS_DATE_TIME, EXAM_NO";
                Fill(ds, cmd, "EXAM_MASTER");
            }
            return ds;
        }

        public DataSet myEmrGetExamReport(string strExamNo)
        {
            DataSet ds = new DataSet();
            using (NpgsqlConnection conn = Open("HIS"))
            using (NpgsqlCommand cmd = new NpgsqlCommand(
                "SELECT REPORT_TXT AS \"REPORT_TXT\" FROM EXAM_REPORT WHERE EXAM_NO = @exam_no", conn))
            {
                cmd.Parameters.AddWithValue("exam_no", NpgsqlDbType.Varchar, strExamNo);
                Fill(ds, cmd, "REPORT");
            }
            return ds;
        }

        private static NpgsqlConnection Open(string name)
        {
            NpgsqlConnection conn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings[name].ConnectionString);
            conn.Open();
            return conn;
        }

        private static void Fill(DataSet ds, NpgsqlCommand cmd, string tableName)
        {
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(cmd))
            {
                adapter.Fill(ds, tableName);
            }
        }
    }
}
