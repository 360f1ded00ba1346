/*
 * Date helpers: the database server's clock read through DALUse, and a whole-day difference.
 */
using System;
using ELBEREX.EmrSysDAL;

namespace ELBEREX.EmrSysCom
{
    public class EmrSysPubFunction
    {
        /// <summary>
        /// 数据库服务器的当前时间
        /// </summary>
        public static DateTime getServerNow()
        {
            return Convert.ToDateTime(DALUse.GetSingle("select sysdate from dual"));
        }

        /// <summary>
        /// 两个日期之间相隔的天数
        /// </summary>
        public static int GetBetweenDays(DateTime dtStart, DateTime dtEnd)
        {
            // Times are dropped first, so 23:59 to 00:01 the next day counts as 1. A start after
            // the end gives a negative number.
            return (dtEnd.Date - dtStart.Date).Days;
        }
    }
}
