/*
 * Drives the cataloger form's receipt button against seeded visits and checks both the message
 * boxes it raises and the pat_visit, mr_on_line and mr_on_line_commit rows it writes. Each test
 * sets the two date pickers, clicks the button and gives replies in the order the boxes appear, so
 * the replies decide how far the flow goes. A receipt runs in two rounds: first the visits
 * discharged inside the picked range, then the called-back visits outside it, which are offered in
 * a box of their own. The constructor reseeds the same four visits before every test, and Dispose
 * undoes the constraint and the connect type that single tests change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ELBEREX.EMREdit;
using Xunit;

namespace ELBEREX.Emr.Tests
{
    public class CatalogerTests : IDisposable
    {
        /// <summary>
        /// The offer for called-back visits counts one patient because C4 is the only visit with a
        /// callback row that lies outside the picked ranges.
        /// </summary>
        private const string CallBackOffer = "当前所选截止日期之前，存在1 名患者，被科室召回后尚未提交至病案室患者，是否对其进行重新签收归档";
        /// <summary>
        /// Read once when the class is first used, so every seeded date and expected date is
        /// relative to the same day.
        /// </summary>
        private static readonly DateTime Today = DateTime.Today;
        /// <summary>
        /// C2's earlier first receipt, fifteen days back at 08:00, which the first test expects a
        /// second receipt to keep.
        /// </summary>
        private static readonly DateTime FirstReceived = Today.AddDays(-15).AddHours(8);
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a fresh form, and Dispose
        /// releases it.
        /// </summary>
        private readonly frmCataloger form = new frmCataloger();

        public CatalogerTests()
        {
            // Empties the four tables the receipt touches so only the rows below exist; this runs
            // before every test.
            Db.Exec("delete from pat_visit; delete from mr_on_line; delete from mr_on_line_commit; delete from mr_file_index_callback");
            // C1 was discharged ten days ago at 09:00 and never received, so it falls inside a
            // two-month range.
            Visit("C1", Today.AddDays(-10).AddHours(9), null);
            // C2 was discharged twenty days ago and already received once, so a new receipt must
            // keep its first receive time.
            Visit("C2", Today.AddDays(-20).AddHours(9), FirstReceived);
            // C3 lies six months back and has no callback row, so no test ever receives it.
            Visit("C3", Today.AddMonths(-6), null);
            // C4 is also outside every range, but the callback row below makes it the one visit
            // offered after the range round.
            Visit("C4", Today.AddMonths(-6).AddDays(1), null);
            // C1's online record, which a receipt must move into mr_on_line_commit.
            Db.Exec("insert into mr_on_line(patient_id, visit_id, dept_code, request_doctor_id) values ('C1', 1, '0101', 'D01')");
            Db.Exec("insert into mr_file_index_callback(patient_id, visit_id, approve_date_time) values ('C4', 1, @p0)", Today.AddMonths(-3));
        }

        public void Dispose()
        {
            form.Dispose();
            // Drops the constraint that one test adds, so the shared table does not go on refusing
            // receipts in later tests.
            Db.Exec("alter table pat_visit drop constraint if exists receipt_refused");
            // Puts back the connect type that the SQL Server test switches.
            Ui.Session("ClientConnectType", "ORACLE");
        }

        private static void Visit(string patientId, DateTime discharge, DateTime? firstReceived)
        {
            // A missing first receipt is bound as DBNull.Value because Db passes the values on
            // exactly as given.
            Db.Exec("insert into pat_visit(patient_id, visit_id, discharge_date_time, pager_mr_firstreceive_time) values (@p0, 1, @p1, @p2)",
                patientId, discharge, firstReceived.HasValue ? (object)firstReceived.Value : DBNull.Value);
        }

        private static DataRow Visit(string patientId)
        {
            // Reads the only row for the patient's visit; Rows[0] throws if that visit is gone.
            return Db.Query("select * from pat_visit where patient_id = @p0", patientId).Rows[0];
        }

        private void Receive(DateTime start, DateTime end)
        {
            // dateTimePicker1 is the start of the discharge range and dateTimePicker2 is its end.
            Ui.Get<DateTimePicker>(form, "dateTimePicker1").Value = start;
            Ui.Get<DateTimePicker>(form, "dateTimePicker2").Value = end;
        }

        /// <summary>
        /// A two-month range that ends today brings three confirmations because the end date is
        /// near, then a count box naming two visits, C1 and C2; the callback offer follows the
        /// first success box.
        /// </summary>
        [Fact]
        public void ReceiptArchivesTheRangeThenTheCalledBackVisits()
        {
            form.Show();
            DateTime start = Today.AddMonths(-2);
            Receive(start, Today);
            Assert.Equal(new[]
            {
                "归档截止日期距离当前过近，请确认日期选择是否正确，还需确认两次",
                "归档截止日期距离当前过近，请确认日期选择是否正确，还需确认一次",
                "归档截止日期距离当前过近，请确认日期选择是否正确，此为最终确认",
                "当前操作共涉及 2 人次数据\r 出院日期自" + start.ToShortDateString() + "至" + Today.ToShortDateString(),
                "操作成功",
                CallBackOffer,
                "操作成功"
            }, Ui.Answer(() => Ui.Click(form, "button1_Click"), DialogResult.Yes, DialogResult.Yes, DialogResult.Yes, DialogResult.Yes, DialogResult.OK, DialogResult.Yes));

            DataRow first = Visit("C1");
            Assert.Equal(Today, first["paper_mr_receive_date"]);
            Assert.Equal(Today, ((DateTime)first["pager_mr_firstreceive_time"]).Date);
            // Ten matches the days from C1's discharge, Today minus ten, to today's receipt.
            Assert.Equal(10m, first["paper_mr_firstoffset_days"]);
            Assert.Equal("张医生", first["paper_mr_returner"]);
            Assert.Equal("张医生", first["cataloger"]);
            Assert.Equal(3m, first["mr_doctor_part_status"]);
            // The receipt moves C1's online record, leaving the source table empty and exactly one
            // commit row.
            Assert.Empty(Db.Query("select * from mr_on_line").Rows);
            Assert.Single(Db.Query("select * from mr_on_line_commit where patient_id = 'C1'").Rows);

            DataRow again = Visit("C2");
            Assert.Equal(Today, again["paper_mr_receive_date"]);
            // A repeat receipt renews the receive date but keeps the first receive time and writes
            // EMR as the returner.
            Assert.Equal(FirstReceived, again["pager_mr_firstreceive_time"]);
            Assert.Equal("EMR", again["paper_mr_returner"]);

            // C3 is outside the range and has no callback row, so it stays unreceived.
            Assert.Equal(DBNull.Value, Visit("C3")["paper_mr_receive_date"]);
            // C4 is received only because the callback offer was answered Yes.
            Assert.Equal(Today, Visit("C4")["paper_mr_receive_date"]);
        }

        [Fact]
        public void AReceiptTheDatabaseRefusesIsNotReportedAsDone()
        {
            // The check constraint makes any update that sets a receive date on C1 or C4 fail,
            // giving one refused visit in each round.
            Db.Exec("alter table pat_visit add constraint receipt_refused check (patient_id not in ('C1', 'C4') or paper_mr_receive_date is null)");
            form.Show();
            DateTime start = Today.AddMonths(-2);
            Receive(start, Today);
            List<string> shown = Ui.Answer(() => Ui.Click(form, "button1_Click"), DialogResult.Yes, DialogResult.Yes, DialogResult.Yes, DialogResult.Yes, DialogResult.OK, DialogResult.Yes);
            // Boxes five to seven show that each round reports one failed visit instead of
            // success, and the callback offer still appears between them.
            Assert.Equal(new[] { "操作未全部成功，1 人次签收失败", CallBackOffer, "操作未全部成功，1 人次签收失败" }, shown.GetRange(4, 3));
            // C2 is still received, so a refused visit does not stop the other visits in its
            // round.
            Assert.Equal(Today, Visit("C2")["paper_mr_receive_date"]);
            Assert.Equal(DBNull.Value, Visit("C1")["paper_mr_receive_date"]);
        }

        [Fact]
        public void SqlServerRangeTakesTheWholeEndDay()
        {
            // The connect type is switched before the form is built, which is why this test makes
            // its own form instead of using the shared field.
            Ui.Session("ClientConnectType", "SQLSERVER");
            using (frmCataloger sqlServer = new frmCataloger())
            {
                sqlServer.Show();
                DateTime start = Today.AddDays(-20);
                Ui.Get<DateTimePicker>(sqlServer, "dateTimePicker1").Value = start;
                // The end day is Today minus ten, and C1 left at 09:00 on that day; counting C1
                // shows that the range covers the whole end day and not only its midnight.
                Ui.Get<DateTimePicker>(sqlServer, "dateTimePicker2").Value = Today.AddDays(-10);
                // The final reply, No, turns down the callback offer, so C4 is left alone.
                List<string> shown = Ui.Answer(() => Ui.Click(sqlServer, "button1_Click"), DialogResult.Yes, DialogResult.Yes, DialogResult.Yes, DialogResult.Yes, DialogResult.OK, DialogResult.No);
                Assert.Equal("当前操作共涉及 2 人次数据\r 出院日期自" + start.ToShortDateString() + "至" + Today.AddDays(-10).ToShortDateString(), shown[3]);
            }
            Assert.Equal(Today, Visit("C1")["paper_mr_receive_date"]);
        }

        /// <summary>
        /// The start date is one month back and the end date two months back, so the start lies
        /// after the end.
        /// </summary>
        [Fact]
        public void StartAfterEndStillOffersTheCalledBackVisits()
        {
            form.Show();
            Receive(Today.AddMonths(-1), Today.AddMonths(-2));
            // The order check stops the range round, yet the callback offer is still shown and
            // carried out.
            Assert.Equal(new[] { "请保证起始日期小于等于截止日期", CallBackOffer, "操作成功" },
                Ui.Answer(() => Ui.Click(form, "button1_Click"), DialogResult.OK, DialogResult.Yes));

            Assert.Equal(Today, Visit("C4")["paper_mr_receive_date"]);
            // C1 lies neither in the reversed range nor among the called-back visits.
            Assert.Equal(DBNull.Value, Visit("C1")["paper_mr_receive_date"]);
        }
    }
}
