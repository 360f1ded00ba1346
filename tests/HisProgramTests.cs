using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ELBEREX.EMRCISAdapter;
using ELBEREX.EMREdit;
using ELBEREX.EmrSysCom;
using ELBEREX.EmrSysWebservices;
using Xunit;

namespace ELBEREX.Emr.Tests
{
    /// <summary>
    /// Runs a test from the kit folder (kit/, where stubs/his/kit.sh lays out the app and the HIS
    /// program stand-ins) and reads the stand-ins' runs from the log it names in HIS_STANDIN_LOG:
    /// one record per run, its lines "run: ...", "dir: ...", "arg: ...", "in: ...".
    /// </summary>
    public sealed class KitRun : IDisposable
    {
        /// <summary>
        /// Four levels above the test assembly's folder; the current directory and the runs' dir
        /// lines are compared against this full path.
        /// </summary>
        public static readonly string Folder = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(KitRun).Assembly.Location), "../../../../kit"));
        /// <summary>
        /// A fresh file name per instance, so records from different runs never mix.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), "his-standin-test-" + Guid.NewGuid().ToString("N") + ".log");
        /// <summary>
        /// Captured at construction, before the constructor changes it, so Dispose can put it back.
        /// </summary>
        private readonly string before = Environment.CurrentDirectory;

        public KitRun()
        {
            Environment.CurrentDirectory = Folder;
            Environment.SetEnvironmentVariable("HIS_STANDIN_LOG", path);
        }

        public void Dispose()
        {
            // Children go first: they may still be writing to the log or running inside the kit
            // folder.
            WaitForChildren();
            Environment.CurrentDirectory = before;
            Environment.SetEnvironmentVariable("HIS_STANDIN_LOG", null);
            File.Delete(path);
        }

        /// <summary>The records so far, waiting up to 30 seconds for the given number (started programs run on their own).</summary>
        public List<List<string>> Records(int count)
        {
            List<List<string>> records = Read();
            // Returns as soon as count records exist; with count 0 the loop never runs and the
            // current records come back at once. After 300 polls of 100 ms the shorter list is
            // returned, and the caller's count check fails.
            for (int i = 0; i < 300 && records.Count < count; i++)
            {
                Thread.Sleep(100);
                records = Read();
            }
            return records;
        }

        /// <summary>
        /// Waits up to 30 seconds until the programs this process started have exited: the order
        /// forms list all processes by name, which fails under Mono for one exiting meanwhile.
        /// </summary>
        private static void WaitForChildren()
        {
            // This process's id as text, to compare with the parent-pid field of each stat line.
            string self = Process.GetCurrentProcess().Id.ToString();
            for (int i = 0; i < 300; i++)
            {
                bool running = false;
                foreach (string dir in Directory.GetDirectories("/proc"))
                {
                    string stat;
                    // A process can exit between listing /proc and reading its stat; such entries
                    // are skipped.
                    try { stat = File.ReadAllText(dir + "/stat"); }
                    catch (IOException) { continue; }
                    catch (UnauthorizedAccessException) { continue; }
                    // A stat line reads pid, the command in parentheses, then state and parent
                    // pid. Cutting after the last ')' and its space skips a command name that
                    // itself holds spaces or parentheses, leaving state in field 0 and parent pid
                    // in field 1.
                    string[] fields = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
                    // Zombies have already exited and only await reaping, so they do not count as
                    // running.
                    running |= fields[1] == self && fields[0] != "Z";
                }
                if (!running) return;
                Thread.Sleep(100);
            }
        }

        private List<List<string>> Read()
        {
            List<List<string>> records = new List<List<string>>();
            // No run has logged yet: an empty list, not an error.
            if (!File.Exists(path)) return records;
            // Records are separated by a blank line; RemoveEmptyEntries drops the empty tail after
            // the last separator.
            foreach (string record in File.ReadAllText(path).Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
                records.Add(new List<string>(record.Split('\n')));
            return records;
        }
    }

    public class HisProgramTests : IDisposable
    {
        /// <summary>
        /// Initialized before the constructor body runs, so the folder deletions below act inside
        /// the kit folder.
        /// </summary>
        private readonly KitRun kit = new KitRun();

        public HisProgramTests()
        {
            // Only P0001's index row is removed; tests that need an index number insert X778
            // themselves.
            Db.ExecHis("delete from lab_index where patient_id = 'P0001'");
            Db.Exec("delete from pats_in_hospital where patient_id = 'P0001'; delete from bed_rec where ward_code = 'W9'");
            // The order forms lay these folders out when they run; removing them lets the no-index
            // test check that none was created.
            foreach (string dir in new[] { "zyys", "bqxt" })
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        public void Dispose()
        {
            kit.Dispose();
        }

        /// <summary>LoadForm through the modal run; false when the form was still open after the timeout.</summary>
        private static bool LoadFormReturns(Form form)
        {
            bool timedOut = false;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                // The timer ticks only while the modal loop pumps messages. After 20 seconds it
                // stops itself so it fires once, flags the timeout and sets DialogResult to
                // Cancel, which ends the modal run so the test fails instead of hanging.
                timer.Interval = 20000;
                timer.Tick += delegate
                {
                    timer.Stop();
                    timedOut = true;
                    form.DialogResult = DialogResult.Cancel;
                };
                timer.Start();
                ((EMRDynamicFormInterface)form).LoadForm(true);
            }
            return !timedOut;
        }

        private void AssertRun(List<string> record, string folder, string program, params string[] args)
        {
            Assert.EndsWith(program, record[0].Replace('\\', '/'));
            // Path.Combine with an empty folder yields the kit folder itself, as the order-entry
            // run expects.
            Assert.Equal("dir: " + Path.Combine(KitRun.Folder, folder), record[1]);
            // Every line after run and dir must be an argument, in order; an extra or missing
            // argument fails the check.
            Assert.Equal(Array.ConvertAll(args, a => "arg: " + a), record.GetRange(2, record.Count - 2).ToArray());
        }

        /// <summary>
        /// Runs an order form for a visit with an index number: ftp.exe runs in the folder it lays
        /// out, then the fetched program starts there with the argument.
        /// </summary>
        private void AssertOrderFormRun(Form form, string folder, string program, string arg)
        {
            // Gives visit 1 of P0001 the index number X778, which appears in the zyys argument
            // after the user and a caret.
            Db.ExecHis("insert into lab_index(patient_id, visit_id, x_exam_no) values ('P0001', 1, 'X778')");
            using (form)
                Assert.True(LoadFormReturns(form));
            // The current directory must still be the kit folder once the form has closed.
            Assert.Equal(KitRun.Folder, Environment.CurrentDirectory);
            // Exactly two runs, in order: ftp.exe fetching into the folder, then the fetched
            // program.
            List<List<string>> runs = kit.Records(2);
            Assert.Equal(2, runs.Count);
            AssertRun(runs[0], folder, "/" + folder + "/ftp.exe");
            AssertRun(runs[1], folder, "/" + folder + "/" + program, arg);
        }

        [Fact]
        public void OrderFormFetchesZyysAndStartsItWithTheIndexNumber()
        {
            AssertOrderFormRun(new frmGetHisOrder(), "zyys", "zyys.exe", "DOC01^X778");
        }

        [Theory]
        [InlineData(typeof(frmGetHisOrder), "zyys")]
        [InlineData(typeof(frmGetHisNurseOrder), "bqxt")]
        public void OrderFormWithoutIndexNumberClosesAndStartsNothing(Type formType, string folder)
        {
            // No lab_index row exists here, so the form closes without fetching or starting
            // anything.
            using (Form form = (Form)Activator.CreateInstance(formType))
                Assert.True(LoadFormReturns(form));
            Assert.Equal(KitRun.Folder, Environment.CurrentDirectory);
            Assert.False(Directory.Exists(folder));
            // Records(0) returns at once, and nothing may have been logged.
            Assert.Empty(kit.Records(0));
        }

        [Fact]
        public void NurseOrderFormFetchesBqglAndStartsItWithTheUser()
        {
            AssertOrderFormRun(new frmGetHisNurseOrder(), "bqxt", "bqgl.exe", "DOC01");
        }

        [Fact]
        public void OrderInStartsOrderEntryForThePatientsBed()
        {
            // Bed label '+3' differs from bed number 3, so the argument shows that the label is
            // what gets passed.
            Db.Exec("insert into pats_in_hospital(patient_id, visit_id, ward_code, bed_no) values ('P0001', 1, 'W9', 3)");
            Db.Exec("insert into bed_rec(ward_code, bed_no, bed_label) values ('W9', 3, '+3')");
            ELBEREX.Program.OpenScreen("UCOrderIn").Dispose();
            List<List<string>> runs = kit.Records(1);
            Assert.Single(runs);
            // Arguments are user, ward code and bed label, comma separated, and the program runs
            // from the kit folder itself.
            AssertRun(runs[0], "", "/HIS/orderin.exe", "DOC01,W9,+3");
        }
    }

    /// <summary>选择报告日期 of frmFollowAppointment (net use through cmd.exe) and frmSingleDiseaseReport (net.exe).</summary>
    public class ReportDateTests : IDisposable
    {
        private readonly KitRun kit = new KitRun();
        /// <summary>
        /// Folder prefix from the service's general-string lookup for MRErrorReport; each day's
        /// report file is this prefix plus the day and .xml.
        /// </summary>
        private readonly string folder = EmrSysWebservicesUse.myEmrGenralStr(new object[] { "MRErrorReport" });
        /// <summary>
        /// Yesterday gets a report file; the day before it has none.
        /// </summary>
        private readonly string reportDay = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
        private readonly string emptyDay = DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd");

        public ReportDateTests()
        {
            // A single work-path row whose address is the host the share commands must name.
            Db.Exec("delete from mr_work_path; insert into mr_work_path(ip_addr) values ('127.0.0.1')");
            // Removes any file for the empty day left over from another run, so that day really
            // has no report.
            File.Delete(folder + emptyDay + ".xml");
        }

        public void Dispose()
        {
            File.Delete(folder + reportDay + ".xml");
            kit.Dispose();
        }

        /// <summary>The day combo as a user reaches it: the form's menu, 操作, 选择报告日期.</summary>
        private static ToolStripComboBox DayMenu(Form form)
        {
            // Single throws unless exactly one menu strip, item and combo match, so a renamed or
            // duplicated entry fails here.
            MenuStrip menu = form.Controls.OfType<MenuStrip>().Single();
            ToolStripMenuItem operate = menu.Items.OfType<ToolStripMenuItem>().Single(item => item.Text == "操作");
            ToolStripMenuItem choose = operate.DropDownItems.OfType<ToolStripMenuItem>().Single(item => item.Text == "选择报告日期");
            return choose.DropDownItems.OfType<ToolStripComboBox>().Single();
        }

        [Theory]
        [InlineData(typeof(frmFollowAppointment), "/cmd.exe", "PATIENT_ID NAME", "病人ID 姓名", "R1 赵一", "R2 钱二")]
        [InlineData(typeof(frmSingleDiseaseReport), "/net.exe", "DISEASENAME DISEASECODE CURECOUNT DEADCOUNT", "单病种名称 ICD编码 治愈数 死亡数", "肺炎 J18.9 3 1", "心肌梗死 I21.9 2 0")]
        public void ChoosingADayMapsTheShareAndLoadsThatDaysReport(Type formType, string program, string columns, string captions, params string[] rows)
        {
            // Builds the report as a DataSet with one REPORT table and writes it as XML under the
            // day's file name, where the form reads it back.
            DataSet report = new DataSet();
            DataTable table = report.Tables.Add("REPORT");
            foreach (string column in columns.Split(' ')) table.Columns.Add(column);
            foreach (string row in rows) table.Rows.Add(row.Split(' '));
            report.WriteXml(folder + reportDay + ".xml");
            using (Form form = (Form)Activator.CreateInstance(formType))
            {
                form.Show();
                ToolStripComboBox days = DayMenu(form);
                // The report user control's first child is the grid that shows the loaded report.
                DataGridView grid = GridInput.Of(Ui.Get<Control>(form, "ucMrErrorReport1").Controls[0]);

                Assert.Equal(new[] { "当前显示为 " + reportDay + "日报告" }, Ui.Answer(() => days.SelectedItem = reportDay));
                // Each grid row, read by caption in caption order, must equal the written row;
                // this proves the form maps each data column to its caption.
                Assert.Equal(rows, Enumerable.Range(0, grid.RowCount).Select(i => string.Join(" ", captions.Split(' ').Select(c => GridInput.Text(grid, i, c)))));

                Assert.Equal(new[] { "该日无报告" }, Ui.Answer(() => days.SelectedItem = emptyDay));

                // Two choices were made and four runs are expected. Only the first two are
                // inspected: the first choice's connect and disconnect.
                List<List<string>> runs = kit.Records(4);
                Assert.Equal(4, runs.Count);
                foreach (List<string> run in runs) Assert.EndsWith(program, run[0].Replace('\\', '/'));
                string connect = string.Join("\n", runs[0]), disconnect = string.Join("\n", runs[1]);
                Assert.Contains(@"\127.0.0.1", connect);
                // Quotes are stripped because the user switch may be written quoted.
                Assert.Contains("/user:report", connect.Replace("\"", ""));
                Assert.Contains(@"\127.0.0.1", disconnect);
                Assert.Contains("/delete", disconnect);
            }
        }
    }
}
