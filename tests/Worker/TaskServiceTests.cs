using Xunit;

namespace Valrotro.Dam.Tests.Worker
{
    /// <summary>Rules of 072's task service as the console's scheduler meets them.</summary>
    public class TaskServiceTests
    {
        private readonly ConsoleSide m_console = ConsoleSide.Shared;

        [Fact]
        public void SecondRunOfATaskStillExecuting_IsSkipped()
        {
            int run = m_console.RunNow(m_console.RegisterWithRunningRun());
            Assert.Equal("K", m_console.Status(run));
        }
    }
}
