/*
 * Checks that the framework's guard methods pass valid input and throw the expected exception type
 * when a precondition or state check fails.
 */
using System;
using System.IO;
using Xunit;
using Guard = com.mivenia.framework.common.Assert;
using Assert = Xunit.Assert;

namespace tests.Framework
{
    public class AssertTests
    {
        [Fact]
        public void ArgumentGuards_ThrowOnBrokenPreconditionOnly()
        {
            // The upper bound is inclusive: 10 in 1..10 must not throw, while 11 below must.
            Guard.AssertInsideRange(10, "n", 1, 10);
            Assert.Equal("name", Assert.Throws<ArgumentNullException>(() => Guard.AssertNotNull(null, "name")).ParamName);
            Assert.Throws<ArgumentException>(() => Guard.AssertNotNullOrEmpty("", "text"));
            Assert.Throws<ArgumentOutOfRangeException>(() => Guard.AssertInsideRange(11, "n", 1, 10));
            Assert.Throws<ArgumentOutOfRangeException>(() => Guard.AssertInsideRange(0.5, "d", 1.0, 2.0));
            // DayOfWeek defines only 0 to 6, so 99 is not a defined value.
            Assert.Throws<ArgumentException>(() => Guard.AssertValidEnum(99, typeof(DayOfWeek)));
            // A fresh Guid as the file name in the temp folder gives a path that does not exist.
            Assert.Throws<ArgumentException>(() => Guard.AssertFileExists(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())));
        }

        [Fact]
        public void StateGuards_ThrowInvalidOperation()
        {
            Guard.AssertTrue(true, "ok");
            Assert.Throws<InvalidOperationException>(() => Guard.AssertTrue(false, "x > 0"));
            Assert.Throws<InvalidOperationException>(() => Guard.AssertFalse(true, "x > 0"));
        }
    }
}
