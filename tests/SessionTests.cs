using System;
using ELBEREX.EmrSysCom;
using Xunit;

namespace ELBEREX.Emr.Tests
{
    public class SessionTests
    {
        [Fact]
        public void ServerNowIsTheDatabaseServersTime()
        {
            DateTime server = EmrSysPubFunction.getServerNow();
            DateTime now = (DateTime)Db.Query("select now()::timestamp").Rows[0][0];
            Assert.InRange((now - server).TotalSeconds, -3, 3);
        }
    }
}
