/*
 * Drives the catalogue form that lists discharged visits and moves chosen ones to HIS. The
 * constructor empties the EMR and HIS tables involved and seeds five visits that differ in
 * discharge time, doctor-part status and receipt time. It also adds one doctor request,
 * dictionaries mapping local codes to HIS codes, and two diagnoses and an operation for M1. Query
 * fills the filter controls and clicks search, while Listed and Select read and pick grid rows by
 * patient id. Tests then inspect the rows written to both databases, the error log when a HIS
 * statement fails, and the dictionaries synchronised from HIS.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using ELBEREX.EMRCISAdapter.MrCataLog;
using Xunit;

namespace ELBEREX.Emr.Tests
{
    public class MrCataLogTests : IDisposable
    {
        /// <summary>
        /// Discharge time of M1, M3 and M5; the expected offset days are measured from it.
        /// </summary>
        private static readonly DateTime Discharge = new DateTime(2026, 11, 5, 10, 0, 0);
        /// <summary>
        /// Created per test; tests call Show themselves, some after changing the seeded rows.
        /// </summary>
        private readonly frmMRCataLog form = new frmMRCataLog();

        public MrCataLogTests()
        {
            Db.Exec("delete from pat_master_index; delete from pat_visit; delete from mr_on_line; delete from mr_on_line_commit; delete from users; delete from dept_dict;"
                + " delete from diagnosis; delete from diagnostic_category; delete from operation; delete from emr_dict_detail; delete from xtoemrlog");
            // The HIS side: front page, diagnosis and operation tables, the shared code table and
            // bills.
            Db.ExecHis("delete from bajk08; delete from bajk09; delete from bajk11; delete from gy_gydm; delete from inp_bill_detail");

            // M1 and M2 have doctor status 3 and are not received. M2 leaves at 22:00 on the
            // query's end day and M4 at midnight after it. M3 has status 1, and M5 is already
            // received.
            Visit("M1", "MC100", "张三", Discharge, 3, null);
            Visit("M2", "MC200", "李四", new DateTime(2026, 11, 15, 22, 0, 0), 3, null);
            Visit("M3", "MC300", "王五", Discharge, 1, null);
            Visit("M4", "MC400", "赵六", new DateTime(2026, 11, 16), 3, null);
            Visit("M5", "MC500", "钱七", Discharge, 3, Discharge.AddDays(3));
            // Gives M1 the marital status and admission time that appear on its front page.
            Db.Exec("update pat_visit set marital_status = '已婚', blood_type = 'A', admission_date_time = @p0 where patient_id = 'M1'", Discharge.AddDays(-7));
            // D01 is the requesting doctor shown for M1; D02's db_user LI leads to the USER entry
            // H-LI.
            Db.Exec("insert into users(user_id, user_name, db_user) values ('D01', '刘医生', 'LIU'), ('D02', '李医生', 'LI')");
            Db.Exec("insert into dept_dict(dept_code, dept_name) values ('0101', '内科')");
            Db.Exec("insert into mr_on_line(patient_id, visit_id, dept_code, request_doctor_id) values ('M1', 1, '0101', 'D01')");
            // memo holds the HIS code: HY maps 已婚 to 2, and DIAG, OPER and USER map local codes to
            // 1001, 1002, M01 and H-LI. The HY and OCCUPATION rows exist to be replaced by the
            // sync.
            Db.Exec("insert into emr_dict_detail(class_code, dict_code, dict_name, memo) values ('HY', '2', '已婚', null), ('OCCUPATION', '99', '旧职业', null),"
                + " ('DIAG', 'I10', '高血压', '1001'), ('DIAG', 'E11', '糖尿病', '1002'), ('OPER', 'OP1', '阑尾切除术', 'M01'), ('USER', 'LI', '李医生', 'H-LI')");
            // Two diagnoses of type 3, numbered 1 and 2 with different results, coded I10 and E11
            // in the next insert.
            Db.Exec("insert into diagnosis(patient_id, visit_id, diagnosis_type, diagnosis_no, treat_result) values ('M1', 1, 3, 1, '治愈'), ('M1', 1, 3, 2, '好转')");
            Db.Exec("insert into diagnostic_category(patient_id, visit_id, diagnosis_type, diagnosis_no, diagnosis_code) values ('M1', 1, 3, 1, 'I10'), ('M1', 1, 3, 2, 'E11')");
            Db.Exec("insert into operation(patient_id, visit_id, operation_no, operating_date, operation_code, wound_grade, operator) values ('M1', 1, 1, @p0, 'OP1', 'Ⅱ', '李医生')",
                new DateTime(2026, 11, 3, 9, 30, 0));
            Db.ExecHis("insert into inp_bill_detail(inp_no, cost_class, costs) values ('MC100', '01', 120.5), ('MC100', '02', 30)");
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Every visit is visit 1 in dept 0101 with the same sex and birth date; a null back time
        /// is stored as DBNull, so the visit counts as not received.
        /// </summary>
        private static void Visit(string patientId, string inpNo, string name, DateTime discharge, int doctorStatus, DateTime? back)
        {
            Db.Exec("insert into pat_master_index(patient_id, inp_no, name, sex, date_of_birth) values (@p0, @p1, @p2, '男', @p3)", patientId, inpNo, name, new DateTime(1980, 1, 2));
            Db.Exec("insert into pat_visit(patient_id, visit_id, inp_no, discharge_date_time, mr_doctor_part_status, dept_admission_to, mr_back_date_time) values (@p0, 1, @p1, @p2, @p3, '0101', @p4)",
                patientId, inpNo, discharge, doctorStatus, back.HasValue ? (object)back.Value : DBNull.Value);
        }

        /// <summary>
        /// Dates are typed as text; an empty string leaves that filter open.
        /// </summary>
        private void Query(string inpNo, string start, string end, string doctorStatus)
        {
            Ui.Get<Control>(form, "txtInpNo").Text = inpNo;
            Ui.Get<Control>(form, "dateStratTime").Text = start;
            Ui.Get<Control>(form, "dateEndTime").Text = end;
            Ui.Get<Control>(form, "comDoctorStatus").Text = doctorStatus;
            Ui.Click(form, "butSelect_Click");
        }

        private string Listed()
        {
            // Reads the grid's bound DataTable rather than the displayed rows; its first column is
            // the patient id.
            List<string> ids = Column((DataTable)Ui.Get<GridControl>(form, "gcPatInfo").DataSource);
            // Sorted, so the comparison does not depend on query order.
            ids.Sort();
            return string.Join(",", ids);
        }

        // Selects the grid rows of these patients, as Ctrl-clicks would.
        private void Select(params string[] patientIds)
        {
            GridView view = Ui.Get<GridView>(form, "gvPatInfo");
            // Values come from the GridView and selection is set on its DataGridView child; index
            // i names the same row in both.
            DataGridView grid = (DataGridView)Ui.Get<GridControl>(form, "gcPatInfo").Controls[0];
            grid.ClearSelection();
            for (int i = 0; i < grid.RowCount; i++)
                grid.Rows[i].Selected = Array.IndexOf(patientIds, view.GetRowCellValue(i, "PATIENT_ID")) >= 0;
        }

        private static List<string> Column(DataTable table)
        {
            List<string> values = new List<string>();
            // Convert.ToString turns DBNull into an empty string.
            foreach (DataRow row in table.Rows) values.Add(Convert.ToString(row[0]));
            return values;
        }

        [Fact]
        public void QueryListsByInpNoOrByDischargeDatesAndStatus()
        {
            // M1 is in hospital again, under the same inpatient number.
            Db.Exec("insert into pat_visit(patient_id, visit_id, inp_no, mr_doctor_part_status, dept_admission_to) values ('M1', 2, 'MC100', 3, '0101')");
            // A second, undischarged visit under MC100 must not add a row: the inp_no query still
            // lists M1 only once.
            form.Show();
            Query("MC100", "", "", "提交");
            DataRow row = ((DataTable)Ui.Get<GridControl>(form, "gcPatInfo").DataSource).Rows[0];
            Assert.Equal("M1", Listed());
            // The requesting doctor's name comes from mr_on_line joined to users, and the
            // admission dept name from dept_dict.
            Assert.Equal("刘医生", row["USER_NAME"]);
            Assert.Equal("内科", row["DEPT_DAMISSION_TO"]);

            Query("", "2026-11-01", "2026-11-15", "提交");
            // The end date covers its whole day: M2 at 22:00 is in and M4 at midnight after it is
            // out. M3 has status 1 and M5 is already received.
            Assert.Equal("M1,M2", Listed());
            Assert.Equal("共2份", Ui.Get<Control>(form, "labCount").Text);
            Query("", "2026-11-01", "2026-11-15", "完成");
            // 完成 selects status 1 and 提交 status 3.
            Assert.Equal("M3", Listed());
        }

        [Fact]
        public void TransferReceivesTheSelectedVisitsAndWritesThemToHis()
        {
            form.Show();
            // An empty status applies no status filter: M1, M2 and M3.
            Query("", "2026-11-01", "2026-11-15", "");
            Assert.Equal("M1,M2,M3", Listed());
            Select("M1", "M2");
            Assert.Equal(new[] { "导入成功！" }, Ui.Answer(() => Ui.Click(form, "butEnter_Click")));

            // The request row moves from mr_on_line to mr_on_line_commit and keeps its doctor.
            Assert.Empty(Db.Query("select * from mr_on_line").Rows);
            Assert.Equal("D01", Db.Query("select request_doctor_id from mr_on_line_commit where patient_id = 'M1'").Rows[0][0]);
            DataRow visit = Db.Query("select * from pat_visit where patient_id = 'M1'").Rows[0];
            Assert.Equal(3m, visit["mr_doctor_part_status"]);
            Assert.Equal("张医生", visit["mr_back_man"]);
            Assert.Equal("张医生", visit["cataloger"]);
            Assert.Equal("EMR", visit["paper_mr_returner"]);
            Assert.Equal(DateTime.Today, visit["paper_mr_receive_date"]);
            // The offset is the whole days from discharge until now, since TimeSpan.Days
            // truncates.
            Assert.Equal((decimal)(DateTime.Now - Discharge).Days, visit["paper_mr_offset_days"]);
            // M3 was not selected and stays unreceived.
            Assert.Equal(DBNull.Value, Db.Query("select mr_back_man from pat_visit where patient_id = 'M3'").Rows[0][0]);

            // Catalogued again, M1 keeps one front page.
            Select("M1");
            Assert.Equal(new[] { "导入成功！" }, Ui.Answer(() => Ui.Click(form, "butEnter_Click")));
            Assert.Equal("MC100,MC200", string.Join(",", Column(Db.QueryHis("select col0801 from bajk08 order by col0801"))));
            DataRow page = Db.QueryHis("select * from bajk08 where col0801 = 'MC100'").Rows[0];
            Assert.Equal("张三", page["col0802"]);
            Assert.Equal(1m, page["col0803"]);
            Assert.Equal(new DateTime(1980, 1, 2), page["col0805"]);
            // Marital status 已婚 is written as its HY code 2.
            Assert.Equal("2", page["col0806"]);
            Assert.Equal(Discharge.AddDays(-7), page["col0845"]);
            Assert.Equal(Discharge, page["col0848"]);
            // The first diagnosis I10 becomes its DIAG memo 1001 with result code 1; the second
            // goes to bajk09 under the page's key as 1002 with 2.
            Assert.Equal("1001", page["col0854"]);
            Assert.Equal("1", page["col0855"]);
            object key = page["key0801"];
            DataRow diagnosis = Db.QueryHis("select * from bajk09 where key0901 = @p0", key).Rows[0];
            Assert.Equal(new object[] { "4", 2m, "1002", "2" }, new[] { diagnosis["key0902"], diagnosis["key0903"], diagnosis["col0901"], diagnosis["col0902"] });
            DataRow operation = Db.QueryHis("select * from bajk11 where key1101 = @p0", key).Rows[0];
            // Operation number 1 and its time; OP1 maps to M01, wound grade Ⅱ to 2, and the
            // operator's name goes through users.db_user LI to the USER memo H-LI.
            Assert.Equal(new object[] { 1m, new DateTime(2026, 11, 3, 9, 30, 0), "M01", "2", "H-LI" },
                new[] { operation["key1102"], operation["col1101"], operation["col1103"], operation["col1105"], operation["col1107"] });
        }

        [Fact]
        public void AFailedHisStatementIsLogged()
        {
            // A non-numeric mr_value makes the INSERT into BAJK08 fail on the HIS side.
            Db.Exec("update pat_visit set mr_value = '高' where patient_id = 'M1'");
            form.Show();
            Query("MC100", "", "", "提交");
            // The handler is invoked by reflection, so its exception arrives wrapped in
            // TargetInvocationException.
            Assert.Throws<TargetInvocationException>(() => Ui.Click(form, "butEnter_Click"));

            DataTable log = Db.Query("select exception_dbtype, exception_sqlstr, exception_content from xtoemrlog");
            // One log row holds the connection name, the failing statement and the value, and no
            // front page is written.
            Assert.Single(log.Rows);
            Assert.Equal("HISConnect", log.Rows[0]["exception_dbtype"]);
            Assert.StartsWith("INSERT INTO BAJK08", (string)log.Rows[0]["exception_sqlstr"]);
            Assert.Contains("高", (string)log.Rows[0]["exception_content"]);
            Assert.Empty(Db.QueryHis("select * from bajk08").Rows);
        }

        [Fact]
        public void AFailedHisStatementStillFailsWhenItCannotBeLogged()
        {
            Db.Exec("update pat_visit set mr_value = '高' where patient_id = 'M1'");
            // Without the log table the logging itself fails, yet the original error must still
            // surface; the finally block restores the table for later tests.
            Db.Exec("alter table xtoemrlog rename to xtoemrlog_gone");
            try
            {
                form.Show();
                Query("MC100", "", "", "提交");
                Assert.Throws<TargetInvocationException>(() => Ui.Click(form, "butEnter_Click"));
            }
            finally
            {
                Db.Exec("alter table xtoemrlog_gone rename to xtoemrlog");
            }
        }

        [Fact]
        public void SyncReplacesTheFiveDictionariesFromHis()
        {
            // dmlb 3, 6, 8, 2 and 7 feed OCCUPATION, JG, NATION, GX and HY; dmlb 9 has no target
            // and is ignored.
            Db.ExecHis("insert into gy_gydm(dmlb, dm, mc, srm1) values ('3', '11', '工人', 'GR'), ('6', 'A1', '卫生局', 'WSJ'), ('8', '01', '汉族', 'HZ'),"
                + " ('2', '1', '配偶', 'PO'), ('7', '1', '未婚', 'WH'), ('9', 'X', '其他', 'QT')");
            form.Show();
            Ui.Click(form, "simpleButton1_Click");

            List<string> dict = Column(Db.Query("select class_code || ':' || dict_code || ':' || dict_name || ':' || coalesce(input_code, '') from emr_dict_detail"
                + " where class_code not in ('DIAG', 'OPER', 'USER') order by 1"));
            // The old HY 2 and OCCUPATION 99 rows are gone because each of the five classes is
            // replaced whole, with srm1 becoming input_code.
            Assert.Equal(new[] { "GX:1:配偶:PO", "HY:1:未婚:WH", "JG:A1:卫生局:WSJ", "NATION:01:汉族:HZ", "OCCUPATION:11:工人:GR" }, dict);
            // DIAG, OPER and USER rows are left as they were.
            Assert.Equal(4, Db.Query("select * from emr_dict_detail where class_code in ('DIAG', 'OPER', 'USER')").Rows.Count);
        }
    }
}
