using Xunit;

namespace Valrotro.Dam.Tests.Common
{
    public class SmokeTests
    {
        [Fact]
        public void RunnerWorks() { Assert.True(true); }
    }
}
