/*
 * Checks how ExamInfoComparer orders exams by column index and direction. Each test sorts an
 * ArrayList with the comparer and reads the result as the exam classes joined in order, so the
 * expected string shows which field decided the sort. The admission times are chosen to disagree
 * with the column under test, so a sort on the wrong field produces a different string.
 */
using System;
using System.Collections;
using System.ComponentModel;
using ELBEREX.EMREdit;
using Xunit;

namespace ELBEREX.Emr.Tests
{
    public class ExamInfoComparerTests
    {
        private static ExamInfo Exam(string admission, string examClass, DateTime report)
        {
            return new ExamInfo { AdmissionDateTime = admission, ExamClass = examClass, ReportDateTime = report };
        }

        /// <summary>
        /// Sorts a copy held in an ArrayList and leaves the caller's array in its order, so one
        /// array can serve both directions.
        /// </summary>
        private static string Sorted(int column, ListSortDirection direction, params ExamInfo[] exams)
        {
            ArrayList list = new ArrayList(exams);
            list.Sort(new ExamInfoComparer(column, direction));
            string order = "";
            // Exam classes are single letters here, so a result such as ABC reads directly as the
            // order of the exams.
            foreach (ExamInfo exam in list) order += exam.ExamClass;
            return order;
        }

        [Fact]
        public void SortsTextColumnBothWays()
        {
            // Column 1 is the exam class: sorting ascending by admission would give CBA, so ABC
            // shows that the class decided the order.
            ExamInfo[] exams = { Exam("2", "B", DateTime.Today), Exam("3", "A", DateTime.Today), Exam("1", "C", DateTime.Today) };
            Assert.Equal("ABC", Sorted(1, ListSortDirection.Ascending, exams));
            Assert.Equal("CBA", Sorted(1, ListSortDirection.Descending, exams));
        }

        [Fact]
        public void SortsReportTimeByDate()
        {
            // As text "2026/9/1" would come after "2026/10/1"; as dates it comes first.
            ExamInfo[] exams = { Exam("1", "X", new DateTime(2026, 10, 1)), Exam("2", "Y", new DateTime(2026, 9, 1)) };
            // Column 3: admissions 1 and 2 would give XY ascending, so YX comes from September
            // sorting before October.
            Assert.Equal("YX", Sorted(3, ListSortDirection.Ascending, exams));
            Assert.Equal("XY", Sorted(3, ListSortDirection.Descending, exams));
        }

        [Fact]
        public void IndexOutsideColumnsSortsByAdmissionTime()
        {
            ExamInfo[] exams = { Exam("2026-02", "A", DateTime.Today), Exam("2026-01", "B", DateTime.Today) };
            // Index 7 is outside the columns: ascending by exam class would give AB, so BA shows
            // the fallback to admission time, with 2026-01 before 2026-02.
            Assert.Equal("BA", Sorted(7, ListSortDirection.Ascending, exams));
        }
    }
}
