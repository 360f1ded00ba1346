/*
 * Exercises the temperature-round sheet form against a seeded database. The constructor wipes and
 * refills the vital-sign dictionary, four patients, their beds, nurse groups and readings, then
 * opens the form. Each test drives the group, date and time-slot controls and then reads the grid,
 * the saved rows or the printed page. Choose sets all three controls, but the sheet reloads on
 * every single change, so a test may also flip one control alone. Grid wraps the grid control
 * again on each access, so it always reflects the latest reload.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBEREX.EmrTemperature;
using Xunit;

namespace ELBEREX.Emr.Tests
{
    public class GcTemperatureTests : IDisposable
    {
        /// <summary>
        /// Recording day of every seeded reading and of the sheet that Choose selects; the form
        /// itself opens on today instead.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 3, 10);
        private readonly frmGcTemperature form;

        public GcTemperatureTests()
        {
            // Wipes every table the sheet reads, so each test starts from the same rows whatever
            // earlier tests left behind.
            Db.Exec("delete from vital_signs_rec; delete from vital_signs_dict; delete from emr_dict_detail where class_code = 'TEMPERATURELABEL'; delete from pats_in_hospital; delete from bed_rec; delete from pat_visit; delete from pat_master_index");
            // Four items in dictionary order. The save test's validation message quotes 20 and
            // 200, the two bounds this row holds for 脉搏, and the unit and item number written on
            // save come from here.
            Db.Exec("insert into vital_signs_dict values ('体温', 1, 6, 'N', '℃', 42, 34, 1, 1), ('脉搏', 2, 6, 'N', '次/分', 200, 20, 1, 2), ('大便', 3, 1, 'N', '次', null, null, 1, 3), ('肛表', 4, 6, 'N', '℃', 43, 34, 1, 4)");
            Db.Exec("insert into pat_master_index(patient_id, name) values ('T1', '周一'), ('T2', '吴二'), ('T3', '郑三'), ('T4', '王四')");
            // T1 to T3 take beds 01 to 03 of ward 0101; T4 is in ward 0201 and never appears on
            // the sheet.
            Db.Exec("insert into bed_rec(ward_code, bed_no, bed_label) values ('0101', 1, '01'), ('0101', 2, '02'), ('0101', 3, '03'), ('0201', 1, '01')");
            Db.Exec("insert into pats_in_hospital(patient_id, visit_id, ward_code, bed_no, admission_date_time) values ('T1', 1, '0101', 1, @p0), ('T2', 1, '0101', 2, @p0), ('T3', 1, '0101', 3, @p0), ('T4', 1, '0201', 1, @p0)", new DateTime(2026, 2, 1, 8, 0, 0));
            // T2 alone is in nurse group 2, so choosing group 2 narrows the sheet to bed 02.
            Db.Exec("insert into pat_visit(patient_id, visit_id, nurse_group_no) values ('T1', 1, '1'), ('T2', 1, '2'), ('T3', 1, '1'), ('T4', 1, '1')");
            // Parameters map as p1 01:00, p2 14:00, p3 02:00. T1 has 体温 39.2 at 01:00, T2 体温 36.8
            // at 14:00, and T3 大便 2 at 02:00 and 肛表 38.6 at 01:00.
            Db.Exec("insert into vital_signs_rec(patient_id, visit_id, recording_date, time_point, vital_signs, units, vital_signs_values_c, vital_signs_no) values "
                + "('T1', 1, @p0, @p1, '体温', '℃', '39.2', 1), ('T2', 1, @p0, @p2, '体温', '℃', '36.8', 1), ('T3', 1, @p0, @p3, '大便', '次', '2', 3), ('T3', 1, @p0, @p1, '肛表', '℃', '38.6', 4)",
                Day, Day.AddHours(1), Day.AddHours(14), Day.AddHours(2));
            form = new frmGcTemperature();
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private DataGridView Grid
        {
            // Wraps the form's gcTemp control as a DataGridView on every read, so it sees the rows
            // of the latest reload.
            get { return GridInput.Of(Ui.Get<Control>(form, "gcTemp")); }
        }

        /// <summary>
        /// Group first, then date, then slot; each assignment reloads the sheet, so the last one
        /// decides what is listed.
        /// </summary>
        private void Choose(string group, int slot)
        {
            Ui.Get<ComboBoxEdit>(form, "cmbGroupNo").SelectedItem = group;
            Ui.Get<DateEdit>(form, "dteTemp").DateTime = Day;
            Ui.Get<RadioGroup>(form, "rgTime").SelectedIndex = slot;
        }

        /// <summary>
        /// Bed labels from the 床号 column in grid order, space separated; an empty string when no
        /// row is listed.
        /// </summary>
        private string Beds()
        {
            List<string> beds = new List<string>();
            for (int i = 0; i < Grid.RowCount; i++) beds.Add(GridInput.Text(Grid, i, "床号"));
            return string.Join(" ", beds);
        }

        private string Columns()
        {
            List<string> names = new List<string>();
            foreach (DataGridViewColumn c in Grid.Columns) names.Add(c.HeaderText);
            return string.Join(" ", names);
        }

        /// <summary>
        /// Row count of a query, used to prove that nothing, or exactly the expected rows, were
        /// written.
        /// </summary>
        private int Count(string sql, params object[] values)
        {
            return Db.Query(sql, values).Rows.Count;
        }

        [Fact]
        public void SheetListsThePatientsDueAndReloadsOnEachChoice()
        {
            // Before any choice the date defaults to today and nothing is listed.
            Assert.Equal(DateTime.Today, Ui.Get<DateEdit>(form, "dteTemp").DateTime);
            Assert.Equal("", Beds());
            Choose("全部", 0);
            // Slot 0 lists only bed 01, whose 39.2 reading at 01:00 makes T1 due.
            Assert.Equal("01", Beds());
            Ui.Get<RadioGroup>(form, "rgTime").SelectedIndex = 3;
            // Slot 3 is the 14:00 round and lists all three beds of ward 0101. T2's 36.8 fills bed
            // 02's row, and T3's 大便 count, recorded at 02:00, shows on the 14:00 sheet too.
            Assert.Equal("01 02 03", Beds());
            Assert.Equal("床号 姓名 体温 脉搏 大便 肛表", Columns());
            Assert.Equal("36.8", GridInput.Text(Grid, 1, "体温"));
            Assert.Equal("2", GridInput.Text(Grid, 2, "大便"));
            Ui.Get<ComboBoxEdit>(form, "cmbGroupNo").SelectedItem = "2";
            Assert.Equal("02", Beds());

            // Ticking 儿科标识 lists the children due at once: at 02:00 those of 肛表 38.5 and above.
            Choose("全部", 0);
            Assert.Equal("01", Beds());
            Ui.Get<CheckEdit>(form, "checkBox1").Checked = true;
            // Child mode drops the 体温 and 大便 columns. T1's 39.2 体温, which listed bed 01 a moment
            // ago, no longer puts it on the list.
            Assert.Equal("床号 姓名 脉搏 肛表", Columns());
            Assert.Equal("03", Beds());
            // At 18:00 a normal 肛表 reading does not make a child due.
            Db.Exec("insert into vital_signs_rec(patient_id, visit_id, recording_date, time_point, vital_signs, units, vital_signs_values_c, vital_signs_no) values ('T1', 1, @p0, @p1, '肛表', '℃', '37.0', 4)", Day, Day.AddHours(10));
            Ui.Get<RadioGroup>(form, "rgTime").SelectedIndex = 4;
            // The reading goes in at 10:00 while the form is open; selecting slot 4 reloads the
            // sheet, and only bed 03 stays listed.
            Assert.Equal("03", Beds());
            // With the date cleared, the group's beds are listed.
            Ui.Get<RadioGroup>(form, "rgTime").SelectedIndex = 0;
            Ui.Get<DateEdit>(form, "dteTemp").Text = "";
            // Slot 0 without a date lists every bed of the chosen group rather than only the due
            // ones.
            Assert.Equal("01 02 03", Beds());
        }

        [Fact]
        public void SaveValidatesAndWritesTheSlotInOneGo()
        {
            // Slot 3 writes at 14:00 of the test day, the time the reads below use.
            Choose("全部", 3);
            GridInput.Type(Grid, 0, "体温", "37.2");
            GridInput.Type(Grid, 2, "脉搏", "500");
            // The out-of-range pulse aborts the whole save: the row count stays at the four seeded
            // readings, so T1's valid 体温 was not written either.
            Assert.Equal(new[] { "03 的 郑三 '脉搏'的值必须大于20少于200" }, Ui.Answer(() => Ui.Click(form, "sbtnSave_Click")));
            Assert.Equal(4, Count("select 1 from vital_signs_rec"));

            GridInput.Type(Grid, 2, "脉搏", "90");
            Assert.Equal(new[] { "保存成功！" }, Ui.Answer(() => Ui.Click(form, "sbtnSave_Click")));
            string at = "select vital_signs_values_c, units, vital_signs_no from vital_signs_rec where patient_id = @p0 and vital_signs = @p1 and recording_date = @p2 and time_point = @p3";
            Assert.Equal(new object[] { "37.2", "℃", 1m }, Db.Query(at, "T1", "体温", Day, Day.AddHours(14)).Rows[0].ItemArray);
            Assert.Equal(new object[] { "90", "次/分", 2m }, Db.Query(at, "T3", "脉搏", Day, Day.AddHours(14)).Rows[0].ItemArray);
            // T2's 36.8, left untouched in the grid, is kept as is, and T3's 大便 stays at 02:00
            // rather than gaining a 14:00 copy.
            Assert.Equal("36.8", Db.Query(at, "T2", "体温", Day, Day.AddHours(14)).Rows[0][0]);
            Assert.Equal("2", Db.Query(at, "T3", "大便", Day, Day.AddHours(2)).Rows[0][0]);
            // Six rows: the four seeded ones plus the two typed values.
            Assert.Equal(6, Count("select 1 from vital_signs_rec"));
        }

        [Fact]
        public void PrintSendsTheSheetToThePrinter()
        {
            // stubs/printer.sh: the default printer writes each job to this file.
            string printed = "/tmp/emr-print/out.ps";
            // The stub printer writes this file for each job; deleting it first keeps an earlier
            // job's page from being read.
            File.Delete(printed);
            Choose("全部", 3);
            Ui.Click(form, "spbtnPrint_Click");
            // Ghostscript (with cups) reads the printout's text: the sheet's rows, as on screen.
            string text = "";
            // Printing finishes on its own schedule, so the loop polls every 200 ms, up to 100
            // times (about 20 seconds). Each pass reruns Ghostscript's txtwrite device until the
            // text holds the last row's patient name.
            for (int i = 0; i < 100 && !text.Contains("郑三"); i++)
            {
                Thread.Sleep(200);
                if (!File.Exists(printed)) continue;
                ProcessStartInfo gs = new ProcessStartInfo("gs", "-q -dBATCH -dNOPAUSE -sDEVICE=txtwrite -sOutputFile=- " + printed);
                gs.UseShellExecute = false;
                gs.RedirectStandardOutput = true;
                gs.StandardOutputEncoding = Encoding.UTF8;
                using (Process run = Process.Start(gs)) text = run.StandardOutput.ReadToEnd();
            }
            // txtwrite pads columns with spaces, so each line's runs of spaces collapse to one
            // before comparing; blank lines are dropped next.
            string[] lines = Array.ConvertAll(text.Split('\r', '\n'), line => string.Join(" ", line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)));
            // The page matches the 14:00 grid: bed 01 has no reading in that slot, so its row ends
            // after the name.
            Assert.Equal(new[] { "床号 姓名 体温 脉搏 大便 肛表", "01 周一", "02 吴二 36.8", "03 郑三 2" }, Array.FindAll(lines, line => line.Length > 0));
        }
    }
}
