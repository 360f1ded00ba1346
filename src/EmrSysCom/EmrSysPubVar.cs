/*
 * Gives session values such as user, station, department and current patient, read from
 * appSettings, with a missing key read as empty text. Patient name, sex and bed label are queried
 * from the database on every call, keyed by the configured patient ID, and by the visit number for
 * the bed label.
 */
using System;
using System.Configuration;
using System.Data;
using ELBEREX.EmrSysDAL;

namespace ELBEREX.EmrSysCom
{
    /// <summary>
    /// 会话变量：EMR主程序在登录和选择病人时设置，这里从App.config读取
    /// </summary>
    public class EmrSysPubVar
    {
        private static string Setting(string key)
        {
            // The ?? turns a missing key into empty text, so these getters never return null.
            return ConfigurationManager.AppSettings[key] ?? "";
        }

        public static string getUserID() { return Setting("UserID"); }
        public static string getOperator() { return Setting("Operator"); }
        public static string getDbUser() { return Setting("DbUser"); }
        //DOCTWS、NURSWS或MRCATALOG
        public static string getStationName() { return Setting("StationName"); }
        //科室或病区
        public static string getDeptCode() { return Setting("DeptCode"); }
        public static string getDeptName() { return Setting("DeptName"); }
        public static string getCurPatientID() { return Setting("CurPatientID"); }

        public static int getCurPatientVisitID()
        {
            int nVisitID;
            // A missing or non-numeric value leaves nVisitID at 0, so the method returns 0 instead
            // of throwing.
            int.TryParse(Setting("CurPatientVisitID"), out nVisitID);
            return nVisitID;
        }

        public static string getCurPatientName() { return PatientValue("select name from pat_master_index where patient_id = '{0}'"); }
        public static string getCurPatientSex() { return PatientValue("select sex from pat_master_index where patient_id = '{0}'"); }

        public static string getCurPatientBedLabel()
        {
            // Joins the in-hospital record to the bed table on ward and bed number for the current
            // visit.
            return PatientValue("select b.bed_label from pats_in_hospital a, bed_rec b where a.ward_code = b.ward_code and a.bed_no = b.bed_no and a.patient_id = '{0}' and a.visit_id = " + getCurPatientVisitID());
        }

        private static string PatientValue(string strSql)
        {
            // Single quotes in the ID are doubled before it goes into the SQL literal, so O'X
            // becomes O''X. A null result (no row) becomes empty text.
            object oValue = DALUse.GetSingle(string.Format(strSql, getCurPatientID().Replace("'", "''")));
            return oValue == null ? "" : oValue.ToString();
        }
    }
}
