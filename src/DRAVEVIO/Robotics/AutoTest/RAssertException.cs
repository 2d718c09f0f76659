/*
 * Exception that Assert throws when a check fails; TestCase.Run treats it as an assertion failure,
 * not an error.
 */
using System;

namespace DRAVEVIO.Robotics.AutoTest
{
    public class RAssertException : Exception
    {
    }
}
