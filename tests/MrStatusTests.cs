/*
 * Tests the visit status form, which looks a visit up by inpatient number and offers
 * cancel-receipt, alias marking and transfer to HIS. The constructor enables both optional buttons
 * through two MRCATALOG settings, seeds patient S1 with a received visit 2, and removes any HIS
 * front page for Z100. Each test shows the form, runs Query and clicks a handler, answering its
 * message boxes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ELBEREX.MRCATALOGWS;
using Xunit;

namespace ELBEREX.Emr.Tests
{
    public class MrStatusTests : IDisposable
    {
        private readonly frmMrStatus form = new frmMrStatus();

        public MrStatusTests()
        {
            Db.Exec("delete from goal_setting_table where settingmodule = 'MRCATALOG'; delete from pat_visit where patient_id = 'S1'; delete from pat_master_index where patient_id = 'S1'");
            // The ward shows both 取消签收 and 标记.
            Db.Exec("insert into goal_setting_table(settingid, settingmodule, settingvalue) values ('20100316W001', 'MRCATALOG', '1'), ('20100506W001', 'MRCATALOG', '1')");
            Db.Exec("insert into pat_master_index(patient_id, name, inp_no) values ('S1', '李四', 'Z100')");
            // Visit 2 with doctor status 1 and a receipt time, so it reads as finished and
            // received.
            Db.Exec("insert into pat_visit(patient_id, visit_id, discharge_date_time, mr_doctor_part_status, mr_nurse_part_status, mr_back_man, mr_back_date_time) values ('S1', 2, @p0, 1, 3, '王五', @p0)", new DateTime(2026, 11, 2));
            Db.ExecHis("delete from bajk08 where col0801 = 'Z100'");
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private void Query(string inpNo)
        {
            Ui.Get<TextBox>(form, "txtINP_NO").Text = inpNo;
            // Calls the KeyDown handler directly with Return, as pressing Enter would, to run the
            // lookup.
            Ui.Call(form, "txtINP_NO_KeyDown", form, new KeyEventArgs(Keys.Return));
        }

        [Fact]
        public void LoadShowsButtonsFromSettings()
        {
            // Dropping the second setting hides 标记 while 取消签收 stays, so each setting governs one
            // button.
            Db.Exec("delete from goal_setting_table where settingid = '20100506W001'");
            form.Show();
            Assert.True(Ui.Get<Control>(form, "btnCancelReceive").Visible);
            Assert.False(Ui.Get<Control>(form, "btnSign").Visible);
        }

        [Fact]
        public void EnterShowsTheVisitsStatus()
        {
            form.Show();
            Query("Z100");
            Assert.Equal("2", Ui.Get<Control>(form, "txtVisitId").Text);
            Assert.Equal("完成", Ui.Get<Control>(form, "txtMR_DOCTOR_PART_STATUS").Text);
            // Shown as received because mr_back_date_time is set.
            Assert.Equal("已签收", Ui.Get<Control>(form, "txtReceive").Text);
            Assert.Equal("未编目", Ui.Get<Control>(form, "txtCatalog").Text);
            Assert.Equal(new[] { "未查出该患者，请重新确认查询！" }, Ui.Answer(() => Query("Z999")));
        }

        [Fact]
        public void CancelReceiptClearsIt()
        {
            form.Show();
            Query("Z100");
            Assert.True(Ui.Get<Control>(form, "btnCancelReceive").Visible);
            // OK answers the confirmation, after which the receipt time is cleared.
            Assert.Equal(new[] { "确实要取消该患者的病历签收？", "取消成功！" }, Ui.Answer(() => Ui.Click(form, "btnCancelReceive_Click"), DialogResult.OK));
            Assert.Equal(DBNull.Value, Db.Query("select mr_back_date_time from pat_visit where patient_id = 'S1'").Rows[0][0]);
        }

        [Fact]
        public void MarkSavesTheAliasAndRefusesAnEmptyOne()
        {
            form.Show();
            Query("Z100");
            Assert.True(Ui.Get<Control>(form, "btnSign").Visible && Ui.Get<Control>(form, "txtINP_NO_ALIAS").Visible);
            // An empty alias is refused before anything is written.
            Assert.Equal(new[] { "标记病案号不能为空！" }, Ui.Answer(() => Ui.Click(form, "btnSign_Click")));
            Ui.Get<Control>(form, "txtINP_NO_ALIAS").Text = "B-7";
            Assert.Equal(new[] { "标记成功！" }, Ui.Answer(() => Ui.Click(form, "btnSign_Click")));
            Assert.Equal("B-7", Db.Query("select inp_no_alias from pat_visit where patient_id = 'S1'").Rows[0][0]);
        }

        [Fact]
        public void TransferAsksTheServiceToWriteTheVisitToHis()
        {
            form.Show();
            // Without a looked-up visit the transfer is refused.
            Assert.Equal(new[] { "未查询出该病历,请重新确认查询！" }, Ui.Answer(() => Ui.Click(form, "btnOpen_Click")));
            Query("Z100");
            Assert.Equal(new[] { "转移成功！" }, Ui.Answer(() => Ui.Click(form, "btnOpen_Click")));
            DataTable rows = Db.QueryHis("select col0802, col0804 from bajk08 where col0801 = 'Z100'");
            Assert.Single(rows.Rows);
            Assert.Equal("李四", rows.Rows[0][0]);
            // Exactly one front page, holding the name and visit number 2.
            Assert.Equal(2m, rows.Rows[0][1]);
        }
    }
}
