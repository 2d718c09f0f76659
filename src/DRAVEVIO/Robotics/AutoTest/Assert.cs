/*
 * Static checks called from test code. Each call counts one assertion against the test case
 * TestContext is currently running, and counts it as passed when the condition holds. A failing
 * check throws RAssertException, which skips the rest of that test's run.
 */
using System;

namespace DRAVEVIO.Robotics.AutoTest
{
    public class Assert
    {
        private static void Validate(Boolean condition)
        {
            // With no test case running, a check does nothing: nothing is counted and nothing is
            // thrown.
            TestCase testCase = TestContext.Instance.CurrentTestCase;
            if (testCase != null)
            {
                testCase.AssertCount++;
                if (condition)
                {
                    testCase.PassedAssertCount++;
                }
                else
                {
                    throw new RAssertException();
                }
            }
        }
        public static void IsTrue(Boolean condition)
        {
            Validate(condition);
        }
        public static void IsFalse(Boolean condition)
        {
            Validate(!condition);
        }
        public static void IsNull(Object value)
        {
            Validate(value == null);
        }
        public static void IsNotNull(Object value)
        {
            Validate(value != null);
        }
        public static void AreEqual<T>(T expected, T actual)
        {
            Validate(expected.Equals(actual));
        }
        public static void AreNotEqual<T>(T expected, T actual)
        {
            Validate(!expected.Equals(actual));
        }
    }
}
