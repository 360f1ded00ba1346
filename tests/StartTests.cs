/*
 * Checks that the program's screen launcher turns a form class name into an instance of that form,
 * and that the catalog screen comes back already visible.
 */
using System.Windows.Forms;
using ELBEREX.EMRCISAdapter.MrCataLog;
using ELBEREX.MRCATALOGWS;
using Xunit;

namespace ELBEREX.Emr.Tests
{
    public class StartTests
    {
        [Fact]
        public void OpensTheScreenNamedByItsClass()
        {
            using (Form status = ELBEREX.Program.OpenScreen("frmMrStatus"))
                Assert.IsType<frmMrStatus>(status);
            using (Form catalog = ELBEREX.Program.OpenScreen("frmMRCataLog"))
            {
                Assert.IsType<frmMRCataLog>(catalog);
                Assert.True(catalog.Visible);
            }
        }
    }
}
