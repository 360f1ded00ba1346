/*
 * Opens the exam list screen for patient P0001 and checks the exams it lists, the report text that
 * follows the focused row, and the program launched to show images. The constructor seeds the
 * visit in the EMR database and three exams with reports in the HIS database, and both tests
 * expect only the exams requested after the admission on 1 November. The kit field is created for
 * each test and disposed after it, and the first test reads the launched program from it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using ELBEREX.EMREdit;
using Xunit;

namespace ELBEREX.Emr.Tests
{
    public class ExamTests : IDisposable
    {
        private readonly KitRun kit = new KitRun();

        public ExamTests()
        {
            // Only this patient's rows and the three exam reports are cleared, so other rows in
            // the shared tables stay.
            Db.Exec("delete from pat_visit where patient_id = 'P0001'");
            Db.Exec("insert into pat_visit(patient_id, visit_id, admission_date_time) values ('P0001', 1, @p0)", new DateTime(2026, 11, 1, 9, 30, 0));
            Db.ExecHis("delete from exam_master where patient_id = 'P0001'; delete from exam_report where exam_no in ('E1', 'E2', 'E3')");
            // E1, dated 20 October, comes before the admission, while E2 and E3 come after it.
            Db.ExecHis("insert into exam_master(exam_no, patient_id, exam_class, rqs_date_time) values ('E1', 'P0001', 'CT', @p0), ('E2', 'P0001', 'MR', @p1), ('E3', 'P0001', 'US', @p2)",
                new DateTime(2026, 10, 20), new DateTime(2026, 11, 2), new DateTime(2026, 11, 5));
            Db.ExecHis("insert into exam_report(exam_no, report_txt) values ('E1', '旧报告'), ('E2', '头颅未见异常'), ('E3', '肝胆未见异常')");
        }

        public void Dispose()
        {
            kit.Dispose();
        }

        [Fact]
        public void ListsTheVisitsExamsShowsTheFocusedReportAndOpensTheImages()
        {
            using (Form host = ELBEREX.Program.OpenScreen("UCExamApplyList"))
            {
                host.Show();
                UCExamApplyList exams = (UCExamApplyList)host.Controls[0];
                GridControl grid = Ui.Get<GridControl>(exams, "gcExam");
                // E1 is absent because it was requested before the visit's admission time.
                Assert.Equal(new[] { "E2", "E3" }, ((DataTable)grid.DataSource).Rows.Cast<DataRow>().Select(row => (string)row["EXAM_NO"]));
                RichTextBox report = Ui.Get<RichTextBox>(exams, "txtReport");
                // The first row is focused when the screen loads, so its report shows without any
                // click.
                Assert.Equal("头颅未见异常", report.Text);

                DataGridView cells = (DataGridView)grid.Controls[0];
                // Focusing the second row, E3, swaps in its report.
                cells.CurrentCell = cells[0, 1];
                Assert.Equal("肝胆未见异常", report.Text);

                Ui.Click(exams, "simpleButton1_Click");
                List<List<string>> runs = kit.Records(1);
                Assert.Single(runs);
                Assert.EndsWith("/IEXPLORE.EXE", runs[0][0]);
                // The one launch recorded is the browser, with the configured image URL followed
                // by the patient ID as its argument.
                Assert.Equal("arg: " + ConfigurationManager.AppSettings["ImageReportUrl"] + "P0001", runs[0][2]);
            }
        }

        [Fact]
        public void AnExamWithoutReportOrNoExamShowsNoReport()
        {
            // E3 is left without a report row.
            Db.ExecHis("delete from exam_report where exam_no = 'E3'");
            using (Form host = ELBEREX.Program.OpenScreen("UCExamApplyList"))
            {
                host.Show();
                UCExamApplyList exams = (UCExamApplyList)host.Controls[0];
                GridControl grid = Ui.Get<GridControl>(exams, "gcExam");
                RichTextBox report = Ui.Get<RichTextBox>(exams, "txtReport");
                Assert.Equal("头颅未见异常", report.Text);
                DataGridView cells = (DataGridView)grid.Controls[0];
                cells.CurrentCell = cells[0, 1];
                // An exam without a report empties the box rather than keeping E2's text.
                Assert.Equal("", report.Text);
                cells.CurrentCell = cells[0, 0];
                Assert.Equal("头颅未见异常", report.Text);
                // The list is shown again with no exams in it.
                grid.DataSource = ((DataTable)grid.DataSource).Clone();
                // With no rows in the grid, the report box is cleared.
                Assert.Equal("", report.Text);
            }
        }
    }
}
