/*
 * Orders ExamInfo records for a sortable list by one column picked with an integer index,
 * ascending or descending as set by a ListSortDirection. The index and direction are fixed when
 * the comparer is built, and every call to Compare reads the chosen ExamInfo property from both
 * records. String properties go through a culture-aware text comparison, and ReportDateTime goes
 * through a DateTime comparison. ExamInfo is a plain holder of the five sortable values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ELBEREX.EMREdit
{
    public class ExamInfoComparer: System.Collections.IComparer
    {
        private int propertyIndex;
        private ListSortDirection direction;

        public ExamInfoComparer(int propertyIndex, ListSortDirection direction)
        {
            this.propertyIndex = propertyIndex;
            this.direction = direction;
        }
        #region IComparer 成员
        /// <summary>
        /// Both arguments are cast straight to ExamInfo, so any other object type throws
        /// InvalidCastException. Any index outside 0 to 4 falls back to sorting by
        /// AdmissionDateTime. That value is a string, so it sorts as text rather than by date.
        /// </summary>
        public int Compare(object x ,object y)
        {
            ExamInfo vx = (ExamInfo)x;
            ExamInfo vy = (ExamInfo)y;
            switch (propertyIndex)
            {
                case 0:
                    return CompareStrings(vx.AdmissionDateTime, vy.AdmissionDateTime);
                case 1:
                    return CompareStrings(vx.ExamClass, vy.ExamClass);
                case 2:
                    return CompareStrings(vx.ExamSubClass, vy.ExamSubClass);
                case 3:
                    return CompareDates(vx.ReportDateTime, vy.ReportDateTime);
                case 4:
                    return CompareStrings(vx.ExamNo, vy.ExamNo);
                default:
                    return CompareStrings(vx.AdmissionDateTime, vy.AdmissionDateTime);
            }
        }

        #endregion
        private int CompareStrings(String val1, String val2)
        {
            // string.Compare puts null before any string. The sign is flipped for descending
            // order: "A" against "B" gives a negative value ascending and a positive one
            // descending.
            return string.Compare(val1, val2) * (direction == ListSortDirection.Ascending ? 1 : -1);
        }
        private int CompareDates(DateTime val1, DateTime val2)
        {
            // Equal dates return 0 in either direction, so they keep no particular order.
            if (val1 > val2)
                return direction == ListSortDirection.Ascending ? 1 : -1;
            else
                if (val1 < val2)
                    return direction == ListSortDirection.Ascending ? -1 : 1;
                else
                    return 0;
        }
        private int CompareNumbers(double val1, double val2)
        {
            if (val1 > val2)
                return direction == ListSortDirection.Ascending ? 1 : -1;
            else
                if (val1 < val2)
                    return direction == ListSortDirection.Ascending ? -1 : 1;
                else
                    return 0;
        }
    }
    public class ExamInfo
    {
        private string admissionDateTime;
        private string examClass;
        private string examSubClass;
        /// <summary>
        /// This stays DateTime.MinValue unless it is set, so such records sort first when
        /// ascending.
        /// </summary>
        private DateTime reportDateTime;
        private string examNo;
        public ExamInfo()
        {
        }
        public String AdmissionDateTime
        {
            get { return admissionDateTime; }
            set { admissionDateTime = value; }
        }
        public String ExamClass
        {
            get { return examClass; }
            set { examClass = value; }
        }
        public String ExamSubClass
        {
            get { return examSubClass; }
            set { examSubClass = value; }
        }
        public DateTime ReportDateTime
        {
            get { return reportDateTime; }
            set { reportDateTime = value; }
        }
        public String ExamNo
        {
            get { return examNo; }
            set { examNo = value; }
        }
    }
}
