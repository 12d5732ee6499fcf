using com.mivenia.framework.common;
using Xunit;
using Assert = Xunit.Assert;

namespace tests.Framework
{
    public class StringManipulationTests
    {
        [Fact]
        public void CheckEmailAddress_TellsValidFromInvalid()
        {
            Assert.True(StringManipulation.CheckEmailAddress("info@example.org"));
            Assert.False(StringManipulation.CheckEmailAddress("kein-at-zeichen"));
        }
    }
}
