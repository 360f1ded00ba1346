/*
 * Builds a SQL date expression for the configured database, using to_date with a matching mask for
 * Oracle and a quoted string otherwise, and ignores bUnused.
 */
using System.Configuration;

namespace ELBEREX.EmrSysCom
{
    public class DBCustomFunctionUse
    {
        /// <summary>
        /// 按数据库类型(ClientConnectType)生成日期表达式
        /// </summary>
        /// <param name="strValue">日期文本</param>
        /// <param name="bDateOnly">true：只有日期，不含时间</param>
        public static string ToDate(string strValue, bool bDateOnly, bool bUnused)
        {
            // Only the exact text ORACLE selects to_date. A missing key gives the quoted form.
            if (ConfigurationManager.AppSettings["ClientConnectType"] != "ORACLE") return "'" + strValue + "'";
            return "to_date('" + strValue + "','" + (bDateOnly ? "YYYY-MM-DD" : "YYYY-MM-DD HH24:MI:SS") + "')";
        }
    }
}
