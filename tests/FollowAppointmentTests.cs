/*
 * Drives the follow-up screen frmFollowAppointment against three discharged patients: it searches
 * by discharge, follow-up and next-follow ranges, saves typed edits, deletes and adds follow-ups,
 * and exports the grid. The constructor reseeds five tables and sets six pickers: pickers 1 and 2
 * bound the March discharges, 3 and 4 the April follow dates, and 5 and 6 the next-follow window
 * of 15 to 25 April. Check boxes 1 to 3 choose which ranges a search uses, and the session station
 * and department decide which patients it may see; some tests change those, and Dispose restores
 * them. GridInput works the grid by its column captions, and SaveDialog answers the export's file
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ELBEREX.EMREdit;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace ELBEREX.Emr.Tests
{
    public class FollowAppointmentTests : IDisposable
    {
        private readonly frmFollowAppointment form = new frmFollowAppointment();
        /// <summary>
        /// A unique temp path for each test, so no run opens another run's file; Dispose deletes
        /// it.
        /// </summary>
        private readonly string xls = Path.Combine(Path.GetTempPath(), "follow-" + Guid.NewGuid().ToString("N") + ".xls");

        public FollowAppointmentTests()
        {
            Db.Exec("delete from follow_appointment; delete from diagnosis; delete from pat_visit; delete from pat_master_index; delete from dept_dict");
            // Codes paired with their names; the grid and the follow-up rows show the names, such
            // as 内科 for 0101.
            Db.Exec("insert into dept_dict values ('0101', '内科'), ('0201', '外科'), ('W01', '内科病区'), ('W02', '外科病区')");
            Db.Exec("insert into pat_master_index(patient_id, name, sex, date_of_birth) values ('F1', '赵一', '男', @p0), ('F2', '钱二', '女', @p1), ('F3', '孙三', '男', @p1)", new DateTime(1950, 3, 1), new DateTime(1970, 5, 5));
            // F1 and F3 leave department 0101 and ward W01, and F2 leaves 0201 and W02; F3 leaves
            // last, on 15 March at 11:00.
            Db.Exec("insert into pat_visit(patient_id, visit_id, dept_discharge_from, ward_discharge_from, discharge_date_time) values ('F1', 1, '0101', 'W01', @p0), ('F2', 1, '0201', 'W02', @p1), ('F3', 1, '0101', 'W01', @p2)",
                new DateTime(2026, 3, 10, 10, 0, 0), new DateTime(2026, 3, 12, 9, 0, 0), new DateTime(2026, 3, 15, 11, 0, 0));
            // Only F1 has a diagnosis, type 3 number 1, which the search shows in its 诊断 column.
            Db.Exec("insert into diagnosis(patient_id, visit_id, diagnosis_type, diagnosis_no, diagnosis_desc, treat_result) values ('F1', 1, 3, 1, '肺炎', '好转')");
            // F1 and F2 already have follow-ups stored with department and ward names, and F3 has
            // none. F1's next follow date is 1 May, outside the next-follow window, while F2's is
            // 20 April, inside it.
            Db.Exec("insert into follow_appointment(patient_id, visit_id, follow_date_time, next_follow_date_time, discharge_date_time, date_of_birth, name, body_status, dept_discharge_from, ward_discharge_from) values "
                + "('F1', 1, @p0, @p1, @p2, @p3, '赵一', '一般', '内科', '内科病区'), ('F2', 1, @p4, @p5, @p6, @p7, '钱二', '良好', '外科', '外科病区')",
                new DateTime(2026, 4, 1), new DateTime(2026, 5, 1), new DateTime(2026, 3, 10, 10, 0, 0), new DateTime(1950, 3, 1),
                new DateTime(2026, 4, 2), new DateTime(2026, 4, 20), new DateTime(2026, 3, 12, 9, 0, 0), new DateTime(1970, 5, 5));
            form.Show();
            Ui.Get<DateTimePicker>(form, "dateTimePicker1").Value = new DateTime(2026, 3, 1);
            Ui.Get<DateTimePicker>(form, "dateTimePicker2").Value = new DateTime(2026, 3, 31);
            // Both stored follow dates, 1 and 2 April, fall inside this range.
            Ui.Get<DateTimePicker>(form, "dateTimePicker3").Value = new DateTime(2026, 4, 1);
            Ui.Get<DateTimePicker>(form, "dateTimePicker4").Value = new DateTime(2026, 4, 30);
            // The next-follow window, from 15 to 25 April.
            Ui.Get<DateTimePicker>(form, "dateTimePicker5").Value = new DateTime(2026, 4, 15);
            Ui.Get<DateTimePicker>(form, "dateTimePicker6").Value = new DateTime(2026, 4, 25);
        }

        public void Dispose()
        {
            form.Dispose();
            // Restores the doctor station and department 0101 that the first searches of each test
            // rely on, after tests switch to the nurse or catalog station.
            Ui.Session("StationName", "DOCTWS");
            Ui.Session("DeptCode", "0101");
            Ui.Session("DeptName", "内科");
            File.Delete(xls);
        }

        private DataGridView Grid
        {
            // Looked up on every use, through the ucMrErrorReport1 control and its gcFollow child.
            get { return GridInput.Of(Ui.Get<Control>(Ui.Get<UCFollowAppointment>(form, "ucMrErrorReport1"), "gcFollow")); }
        }

        /// <summary>检索 with the boxes 出院日期, 随诊日期, 预约日期; returns the patients shown, sorted.</summary>
        private string Search(bool discharge, bool follow, bool next)
        {
            // Sets the three range boxes, requires the completion message as the second box shown,
            // then returns the patient IDs that Shown reads.
            Ui.Get<CheckBox>(form, "checkBox1").Checked = discharge;
            Ui.Get<CheckBox>(form, "checkBox2").Checked = follow;
            Ui.Get<CheckBox>(form, "checkBox3").Checked = next;
            Assert.Equal("检索完成", Ui.Answer(() => Ui.Click(form, "button1_Click"))[1]);
            return Shown();
        }

        private string Shown()
        {
            List<string> ids = new List<string>();
            for (int i = 0; i < Grid.RowCount; i++) ids.Add(GridInput.Text(Grid, i, "病人ID"));
            // Sorting makes the result independent of grid row order, and duplicates stay, so a
            // patient with two rows appears twice.
            ids.Sort();
            return string.Join(" ", ids);
        }

        private int RowOf(string patientId)
        {
            for (int i = 0; i < Grid.RowCount; i++)
                if (GridInput.Text(Grid, i, "病人ID") == patientId) return i;
            // Gives -1 for an absent patient; callers index the grid with it directly, so a
            // missing row shows up there as an index error.
            return -1;
        }

        /// <summary>
        /// At the doctor station in 0101 a discharge search finds F1 and F3, since F2 left 0201;
        /// adding the follow range keeps only F1, because F3 has no follow-up.
        /// </summary>
        [Fact]
        public void SearchFindsVisitsOrFollowUpsPerStation()
        {
            // With no box checked, the search stops at a single box.
            Assert.Equal(new[] { "您未选择任何检索条件" }, Ui.Answer(() => Ui.Click(form, "button1_Click")));
            Assert.Equal("F1 F3", Search(true, false, false));
            // F3 left on the 15th at 11:00: a range ending that day holds it.
            Ui.Get<DateTimePicker>(form, "dateTimePicker2").Value = new DateTime(2026, 3, 15);
            Assert.Equal("F1 F3", Search(true, false, false));
            Assert.Equal("内科", GridInput.Text(Grid, RowOf("F1"), "出院科室"));
            Assert.Equal("肺炎", GridInput.Text(Grid, RowOf("F1"), "诊断"));
            Assert.Equal("F1", Search(true, true, false));
            Ui.Session("StationName", "NURSWS");
            Ui.Session("DeptCode", "W02");
            Ui.Session("DeptName", "外科病区");
            // A nurse station is scoped by ward, and W02 holds only F2.
            Assert.Equal("F2", Search(true, false, false));
            Assert.Equal("F2", Search(false, true, false));
            Ui.Session("StationName", "MRCATALOG");
            // The catalog station sees every department, even though DeptCode is still W02.
            Assert.Equal("F1 F2", Search(false, true, false));
            // Searching by next-follow date alone keeps F2, whose 20 April lies in the 15 to 25
            // April window.
            Assert.Equal("F2", Search(false, false, true));
        }

        /// <summary>
        /// In a discharge search the save inserts a record for F3, which had none, but leaves F1's
        /// stored record unchanged even though its status was typed over; in a follow-up search the
        /// same kind of edit rewrites F1 after a confirmation box.
        /// </summary>
        [Fact]
        public void SaveInsertsNewFollowUpsOrRewritesThem()
        {
            Search(true, false, false);
            GridInput.Type(Grid, RowOf("F3"), "随访日期", "2026/4/5");
            GridInput.Type(Grid, RowOf("F3"), "随访方式", "电话");
            GridInput.Type(Grid, RowOf("F1"), "身体状况", "不保存");
            Assert.Equal("保存成功", Ui.Answer(() => Ui.Click(form, "button2_Click"))[1]);
            var added = Db.Query("select follow_date_time, followup_type, age, dept_discharge_from, ward_discharge_from from follow_appointment where patient_id = 'F3'").Rows;
            Assert.Equal(1, added.Count);
            // An age of 56 is 2026 minus the 1970 birth year, even though the May birthday comes
            // after every March and April date here; department and ward are stored as names.
            Assert.Equal(new object[] { new DateTime(2026, 4, 5), "电话", 56m, "内科", "内科病区" }, added[0].ItemArray);
            Assert.Equal("一般", Db.Query("select body_status from follow_appointment where patient_id = 'F1'").Rows[0][0]);

            // F3 now appears in the follow range through its new 5 April record.
            Assert.Equal("F1 F3", Search(false, true, false));
            GridInput.Type(Grid, RowOf("F1"), "身体状况", "好转");
            // Rewriting an existing record first raises a box about changing it, then reports
            // success.
            Assert.Equal(new[] { "本次操作将修改随访记录内容", "保存成功" }, Ui.Answer(() => Ui.Click(form, "button2_Click")));
            var f1 = Db.Query("select body_status, follow_date_time from follow_appointment where patient_id = 'F1'").Rows;
            Assert.Equal(1, f1.Count);
            // The status has changed, the follow date is kept, and there is still only one row.
            Assert.Equal(new object[] { "好转", new DateTime(2026, 4, 1) }, f1[0].ItemArray);

            // A new follow date moves the record, however often it is saved.
            GridInput.Type(Grid, RowOf("F1"), "随访日期", "2026/4/3");
            // The count check after these two saves shows that neither save leaves an extra row
            // beside the moved record.
            Ui.Answer(() => { Ui.Click(form, "button2_Click"); Ui.Click(form, "button2_Click"); });
            f1 = Db.Query("select body_status, follow_date_time from follow_appointment where patient_id = 'F1'").Rows;
            Assert.Equal(1, f1.Count);
            Assert.Equal(new object[] { "好转", new DateTime(2026, 4, 3) }, f1[0].ItemArray);
        }

        [Fact]
        public void SaveKeepsAFollowUpItCannotRewrite()
        {
            // F2's stored birth date is cleared before the catalog station rewrites its status.
            Db.Exec("update follow_appointment set date_of_birth = null where patient_id = 'F2'");
            Ui.Session("StationName", "MRCATALOG");
            Search(false, true, false);
            GridInput.Type(Grid, RowOf("F2"), "身体状况", "较差");
            // Any exception from the save is caught so the test can go on to check the table,
            // where F2 must keep its old status.
            Ui.Answer(() => Record.Exception(() => Ui.Click(form, "button2_Click")));
            Assert.Equal("良好", Db.Query("select body_status from follow_appointment where patient_id = 'F2'").Rows[0][0]);
        }

        [Fact]
        public void DeleteRemovesTheSelectedFollowUps()
        {
            Ui.Session("StationName", "MRCATALOG");
            Search(false, true, false);
            GridInput.Select(Grid, RowOf("F1"));
            // The first box reports the deletion, and the grid already drops F1 without a new
            // search.
            Assert.Equal("删除完成，请重新检索以刷新界面", Ui.Answer(() => Ui.Click(form, "button4_Click"))[0]);
            Assert.Equal("F2", Shown());
            Assert.Equal(new object[] { "F2" }, Db.Query("select patient_id from follow_appointment").Rows[0].ItemArray);
            // F2's record is the only row left in the table.
            Assert.Equal(1, Db.Query("select 1 from follow_appointment").Rows.Count);
        }

        /// <summary>
        /// With F1 and F3 selected, F3, which has no follow-up yet, is refused with a box naming
        /// it, while F1 gains one new grid row.
        /// </summary>
        [Fact]
        public void AddFollowUpAddsAnUnsavedRowForTheNextVisit()
        {
            Search(true, false, false);
            GridInput.Select(Grid, RowOf("F1"), RowOf("F3"));
            Assert.Equal(new[] { "所选 孙三 患者当前随访记录未完成，请先完成当前随访记录后再新增" }, Ui.Answer(() => Ui.Click(form, "button5_Click")));
            Assert.Equal("F1 F1 F3", Shown());
            // The new row is appended as row 2 and takes F1's next follow date, 1 May, as its
            // follow date.
            Assert.Equal(new DateTime(2026, 5, 1), Grid[GridInput.Column(Grid, "随访日期"), 2].Value);
            Assert.Equal("赵一", GridInput.Text(Grid, 2, "姓名"));
            // Nothing is written until a save, so F1 still has a single stored record.
            Assert.Equal(1, Db.Query("select 1 from follow_appointment where patient_id = 'F1'").Rows.Count);
        }

        [Fact]
        public void ExportSavesTheGridAsXls()
        {
            // Before any search, the export is refused.
            Assert.Equal(new[] { "当前界面尚无结果，无法导出" }, Ui.Answer(() => Ui.Click(form, "button3_Click")));
            Search(true, false, false);
            // The file dialog is given the temp path.
            SaveDialog.Answer(() => Ui.Click(form, "button3_Click"), xls);
            ISheet sheet;
            using (FileStream fs = File.OpenRead(xls)) sheet = new HSSFWorkbook(fs).GetSheetAt(0);
            Assert.Equal("病人ID", sheet.GetRow(0).GetCell(0).StringCellValue);
            // Column 19, the twentieth column, holds the next-follow-date heading.
            Assert.Equal("下次随访日期", sheet.GetRow(0).GetCell(19).StringCellValue);
            // LastRowNum counts from zero, so 2 means the header plus two patient rows.
            Assert.Equal(2, sheet.LastRowNum);
            List<string> ids = new List<string> { sheet.GetRow(1).GetCell(0).StringCellValue, sheet.GetRow(2).GetCell(0).StringCellValue };
            ids.Sort();
            // Only the presence of F1 and F3 is checked, not the order of their rows in the sheet.
            Assert.Equal(new[] { "F1", "F3" }, ids);
        }
    }

    /// <summary>Works a DevExpress stand-in grid through the DataGridView it shows, as a user would.</summary>
    internal static class GridInput
    {
        /// <summary>
        /// The DataGridView is the first child of the grid control.
        /// </summary>
        public static DataGridView Of(Control gridControl)
        {
            return (DataGridView)gridControl.Controls[0];
        }

        public static int Column(DataGridView grid, string caption)
        {
            foreach (DataGridViewColumn c in grid.Columns)
                if (c.HeaderText == caption) return c.Index;
            // An unknown caption throws, so a misspelt caption fails the test at once.
            throw new ArgumentException("no column " + caption);
        }

        public static string Text(DataGridView grid, int row, string caption)
        {
            // Convert.ToString turns a null or DBNull cell into an empty string.
            return Convert.ToString(grid[Column(grid, caption), row].Value);
        }

        /// <summary>Focuses the cell, opens its editor, types the text and closes the editor.</summary>
        public static void Type(DataGridView grid, int row, string caption, string text)
        {
            grid.CurrentCell = grid[Column(grid, caption), row];
            // BeginEdit(true) selects the cell content so the typed text replaces it; a false
            // result, as for a read-only cell, fails the test.
            Assert.True(grid.BeginEdit(true));
            grid.EditingControl.Text = text;
            // EndEdit commits the text to the cell, as leaving the cell would.
            grid.EndEdit();
        }

        public static void Select(DataGridView grid, params int[] rows)
        {
            // Cleared first, so exactly the given rows end up selected.
            grid.ClearSelection();
            foreach (int row in rows) grid.Rows[row].Selected = true;
        }
    }

    /// <summary>
    /// Answers the save dialog an action shows (under Mono a form in Application.OpenForms): types
    /// the path into its file name box and presses its Save button.
    /// </summary>
    internal static class SaveDialog
    {
        public static void Answer(Action action, string path)
        {
            // Set by the tick that answers the dialog and read after the action returns.
            bool answered = false;
            using (Timer timer = new Timer())
            {
                // A Windows Forms timer ticks on the UI thread, also while the action waits inside
                // a modal dialog's message loop, which is how the answer reaches the dialog.
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    // Copied first because pressing Save closes the dialog and changes the
                    // open-forms collection during the loop.
                    foreach (Form form in new List<Form>(OpenForms()))
                    {
                        // Only the first visible DialogForm is answered, and later ticks do
                        // nothing.
                        if (answered || form.GetType().Name != "DialogForm" || !form.Visible) continue;
                        foreach (Control c in form.Controls)
                        {
                            ComboBox box = c as ComboBox;
                            // The file name box is the plain ComboBox with editable text;
                            // subclasses and drop-down lists are skipped.
                            if (box != null && box.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown) box.Text = path;
                        }
                        // Marked before the click, so a tick raised while the click runs already
                        // finds the dialog answered.
                        answered = true;
                        ((Button)form.AcceptButton).PerformClick();
                    }
                };
                timer.Start();
                action();
                // Stopped once the action returns, so the timer cannot touch later forms.
                timer.Stop();
            }
            // Fails when no dialog appeared while the action ran.
            Assert.True(answered, "no save dialog shown");
        }

        private static IEnumerable<Form> OpenForms()
        {
            // Application.OpenForms is a non-generic collection, and yielding its items lets the
            // tick copy them into a List<Form>.
            foreach (Form form in Application.OpenForms) yield return form;
        }
    }
}
