/*
 * Runs the single-disease statistics screen over seeded visits, diagnoses and operations, then
 * checks the per-disease figures and the Excel export. The constructor resets the tables and shows
 * the form. Each test clicks the search handler first, since both the grid and the export depend
 * on its result. Dispose closes the form and removes the temporary workbook.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ELBEREX.EMREdit;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace ELBEREX.Emr.Tests
{
    public class SingleDiseaseReportTests : IDisposable
    {
        private readonly frmSingleDiseaseReport form = new frmSingleDiseaseReport();
        /// <summary>
        /// A fresh file name per test instance keeps exports from different tests apart.
        /// </summary>
        private readonly string xls = Path.Combine(Path.GetTempPath(), "disease-" + Guid.NewGuid().ToString("N") + ".xls");

        public SingleDiseaseReportTests()
        {
            Db.Exec("delete from emr_disease_quality_std_icd; delete from diagnostic_category; delete from final_chief_diagnosis; delete from operation; delete from pat_visit");
            Db.Exec("insert into emr_disease_quality_std_icd values ('J18.9', '肺炎'), ('I21.9', '心肌梗死')");
            Db.Exec("insert into pat_visit(patient_id, visit_id, admission_date_time, discharge_date_time, total_payments) values "
                + "('D1', 1, @p0, @p1, 1000), ('D2', 1, @p2, @p3, 2000), ('D3', 1, @p4, @p5, 3000), ('D4', 1, @p6, @p7, null), ('D5', 1, @p0, @p1, 9000)",
                new DateTime(2026, 1, 1, 8, 0, 0), new DateTime(2026, 1, 11, 8, 0, 0), new DateTime(2026, 1, 5, 9, 0, 0), new DateTime(2026, 1, 10, 10, 0, 0),
                new DateTime(2026, 2, 1, 8, 0, 0), new DateTime(2026, 2, 7, 20, 0, 0), new DateTime(2026, 3, 1, 8, 0, 0), new DateTime(2026, 3, 4, 8, 0, 0));
            // D4's null outcome is counted as "other", which gives one patient in each of four
            // outcome groups.
            Db.Exec("insert into final_chief_diagnosis values ('D1', 1, '治愈'), ('D2', 1, '好转'), ('D3', 1, '死亡'), ('D4', 1, null), ('D5', 1, '治愈')");
            // D5 carries 2 where the other rows carry 1, and it is left out of every figure: with
            // its 9000 fee the average could not come to 1500.
            Db.Exec("insert into diagnostic_category values ('D1', 1, 3, 1, 'J18.9'), ('D2', 1, 3, 1, 'J18.9'), ('D3', 1, 3, 1, 'J18.9'), ('D4', 1, 3, 1, 'J18.9'), ('D5', 1, 3, 2, 'J18.9')");
            // D1 has two operations, and only the earlier one, three days after admission, counts
            // toward pre-operative days.
            Db.Exec("insert into operation(patient_id, visit_id, operation_no, operating_date) values ('D1', 1, 1, @p0), ('D1', 1, 2, @p1), ('D4', 1, 1, @p2)",
                new DateTime(2026, 1, 4, 8, 0, 0), new DateTime(2026, 1, 6, 8, 0, 0), new DateTime(2026, 3, 2, 9, 0, 0));
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            File.Delete(xls);
        }

        private DataGridView Grid
        {
            get { return GridInput.Of(Ui.Get<Control>(Ui.Get<UCSingleDiseaseReport>(form, "ucMrErrorReport1"), "gcReport")); }
        }

        /// <summary>
        /// Returns -1 when no row has the code.
        /// </summary>
        private int RowOf(string code)
        {
            for (int i = 0; i < Grid.RowCount; i++)
                if (GridInput.Text(Grid, i, "ICD编码") == code) return i;
            return -1;
        }

        [Fact]
        public void SearchGivesOutcomesStayAndFeePerDisease()
        {
            Ui.Click(form, "button1_Click");
            int row = RowOf("J18.9");
            string[] captions = { "治愈数", "好转数", "未愈数", "死亡数", "其他数", "治愈率", "未愈率", "其他率", "平均住院日", "平均手术前住院天数", "平均费用" };
            // Four patients count. The cure rate is 1/4 = 0.25, and 好转 is not counted as 未愈. Stays
            // in whole days are 10, 5, 6 and 3, averaging 6. Pre-operative days are 3 for D1 and 1
            // for D4, while D2 and D3 have no operation and count their whole stay, so 15/4 =
            // 3.75. The fee of 1500 is 6000/4, so D4's null fee adds nothing but still counts in
            // the divisor.
            string[] expected = { "1", "1", "0", "1", "1", "0.25", "0", "0.25", "6", "3.75", "1500" };
            Assert.Equal(expected, Array.ConvertAll(captions, c => GridInput.Text(Grid, row, c)));
            // A standard disease with no matching patients still gets a row, with empty counts.
            Assert.Equal("", GridInput.Text(Grid, RowOf("I21.9"), "治愈数"));
        }

        [Fact]
        public void ExportAfterSearchSavesTheSearchedRows()
        {
            Ui.Click(form, "button1_Click");
            // The save dialog is answered with the temporary path, and no message box may appear
            // during the export.
            SaveDialog.Answer(() => Assert.Empty(Ui.Answer(() => Ui.Click(form, "button3_Click"))), xls);
            ISheet sheet;
            using (FileStream fs = File.OpenRead(xls)) sheet = new HSSFWorkbook(fs).GetSheetAt(0);
            // LastRowNum is zero-based, so 2 means a header row plus the two disease rows.
            Assert.Equal(2, sheet.LastRowNum);
            // Row order in the sheet is not fixed, so the J18.9 row is picked by the ICD code in
            // its second column.
            IRow header = sheet.GetRow(0), row = sheet.GetRow(sheet.GetRow(1).GetCell(1).StringCellValue == "J18.9" ? 1 : 2);
            // Looks up cells by header caption so that column order does not matter, and returns
            // null when the caption is missing.
            Func<string, string> cell = caption =>
            {
                for (int i = 0; i < header.LastCellNum; i++)
                    if (header.GetCell(i).StringCellValue == caption) return row.GetCell(i).StringCellValue;
                return null;
            };
            Assert.Equal(new[] { "肺炎", "J18.9", "0.25", "6", "1500" }, new[] { cell("单病种名称"), cell("ICD编码"), cell("治愈率"), cell("平均住院日"), cell("平均费用") });
        }
    }
}
