/*
 * Drives the nurse record search form against seeded tables. It checks that a text search finds
 * matching record items for the current patient or for the whole ward, and that saving writes
 * edited texts back. Each test gets fresh rows and a newly shown form from the constructor, and
 * Dispose closes that form. Find types the search text, clicks the search handler and reads the
 * grid back as sorted "name:content" strings, so assertions ignore row order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ELBEREX.EMREdit;
using Xunit;

namespace ELBEREX.Emr.Tests
{
    public class NurseSearchToolTests : IDisposable
    {
        private readonly frmNurseSearchTool form = new frmNurseSearchTool();

        /// <summary>
        /// Rows are wiped before inserting so every test starts from the same three patients. P0001
        /// and P0002 share ward 0101, while P0003 lies in ward 0201 under the same bed label "01"
        /// as P0001. This lets the ward test show that the ward, not the bed label, decides who is
        /// searched.
        /// </summary>
        public NurseSearchToolTests()
        {
            Db.Exec("delete from emr_nurse_emrfile_elem; delete from emr_nurse_emrfile_index; delete from pats_in_hospital; delete from bed_rec; delete from pat_master_index");
            Db.Exec("insert into pat_master_index(patient_id, name, sex) values ('P0001', '张三', '男'), ('P0002', '李四', '女'), ('P0003', '王五', '男')");
            Db.Exec("insert into bed_rec(ward_code, bed_no, bed_label) values ('0101', 1, '01'), ('0101', 2, '02'), ('0201', 1, '01')");
            Db.Exec("insert into pats_in_hospital(patient_id, visit_id, ward_code, bed_no) values ('P0001', 1, '0101', 1), ('P0002', 1, '0101', 2), ('P0003', 1, '0201', 1)");
            Db.Exec("insert into emr_nurse_emrfile_index(patient_id, visit_id, file_no, topic, creator_name, caption_date_time, bed_label) values "
                + "('P0001', 1, 1, '护理记录', '护士甲', @p0, '01'), ('P0002', 1, 1, '护理记录', '护士乙', @p0, '02'), ('P0003', 1, 1, '护理记录', '护士丙', @p0, '01')", new DateTime(2026, 12, 1, 8, 0, 0));
            // Only P0001 has several items. Its XM item also contains the search word yet never
            // appears in the expected results, and ZDY2 has no match, so exactly one row is
            // expected for that patient.
            Db.Exec("insert into emr_nurse_emrfile_elem(patient_id, visit_id, file_no, elem_no, elem_name, elem_text) values "
                + "('P0001', 1, 1, 1, 'ZDY1', '神志清楚，精神可'), ('P0001', 1, 1, 2, 'ZDY2', '无不适'), ('P0001', 1, 1, 3, 'XM', '神志清'), "
                + "('P0002', 1, 1, 1, 'ZDY1', '神志模糊'), ('P0003', 1, 1, 1, 'ZDY1', '神志清')");
            // The form must be shown before tests read its controls, since the first test expects
            // the patient fields to be filled already with P0001's name and bed label.
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private DataGridView Grid
        {
            get { return GridInput.Of(Ui.Get<Control>(form, "gridControl1")); }
        }

        private List<string> Find(string text)
        {
            Ui.Get<Control>(form, "textEdit1").Text = text;
            Ui.Click(form, "simpleButton1_Click");
            List<string> shown = new List<string>();
            for (int i = 0; i < Grid.RowCount; i++) shown.Add(GridInput.Text(Grid, i, "姓名") + ":" + GridInput.Text(Grid, i, "显示内容"));
            // Sorting after collecting makes the comparison independent of the order in which the
            // form returns rows.
            shown.Sort();
            return shown;
        }

        [Fact]
        public void FindSearchesThePatientOrTheWholeWard()
        {
            Assert.Equal("张三", Ui.Get<Control>(form, "PAT_NAME").Text);
            Assert.Equal("01", Ui.Get<Control>(form, "PAT_BED_LABEL").Text);
            Assert.Equal(new[] { "张三:神志清楚，精神可" }, Find("神志"));
            Assert.True(Ui.Get<Control>(form, "simpleButton2").Enabled);
            // Ticking the ward box clears the patient fields and widens the search to ward 0101,
            // which adds P0002 but never P0003.
            Ui.Get<CheckBox>(form, "checkEdit1").Checked = true;
            Assert.Equal("", Ui.Get<Control>(form, "PAT_NAME").Text);
            Assert.Equal(new[] { "张三:神志清楚，精神可", "李四:神志模糊" }, Find("神志"));
            // Ui.Answer collects the messages shown while the action runs. An unmatched word
            // yields a single notice and leaves the save button disabled.
            Assert.Equal(new[] { "未查询出符合条件的结果" }, Ui.Answer(() => Find("昏迷")));
            Assert.False(Ui.Get<Control>(form, "simpleButton2").Enabled);
        }

        [Fact]
        public void SaveWritesTheEditedTexts()
        {
            Find("神志");
            // Row 0 is P0001's ZDY1 item, the only match for this patient.
            GridInput.Type(Grid, 0, "显示内容", "神志清楚，精神好");
            Assert.Equal(new[] { "保存成功" }, Ui.Answer(() => Ui.Click(form, "simpleButton2_Click")));
            // Only element 1 changes and element 2 keeps its text. Afterwards the search box is
            // cleared while the grid still shows the saved row.
            Assert.Equal("神志清楚，精神好", Db.Query("select elem_text from emr_nurse_emrfile_elem where patient_id = 'P0001' and elem_no = 1").Rows[0][0]);
            Assert.Equal("无不适", Db.Query("select elem_text from emr_nurse_emrfile_elem where patient_id = 'P0001' and elem_no = 2").Rows[0][0]);
            Assert.Equal("", Ui.Get<Control>(form, "textEdit1").Text);
            Assert.Equal(1, Grid.RowCount);
            Assert.Equal("神志清楚，精神好", GridInput.Text(Grid, 0, "显示内容"));
        }
    }
}
