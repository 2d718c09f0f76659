/*
 * Runs the geometry tests into one TestResult and saves it as XML to a fixed file on drive C. It
 * then shows the result in a modal browser dialog that blocks until closed.
 */
using DRAVEVIO.Robotics.Process.App;

namespace DRAVEVIO.Robotics.MachiningPlus.UnitTests
{
    /// <summary>
    /// UnitTest entry
    /// </summary>
    public static class TestEntry
    {
        public static void RunUnitTest()
        {
            TestResult tr = new TestResult();

            // Create geometry
            TestCreateGeometry.RunUnitTest(tr);

            XMLSerializer<TestResult>.Save(tr, "c:\\UnitTestResult.xml");

            TestResultBrowser trb = new TestResultBrowser(tr);
            trb.ShowDialog();
        }
    }
}
