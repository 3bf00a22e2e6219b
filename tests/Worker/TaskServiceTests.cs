using System;
using Xunit;

namespace Valrotro.Dam.Tests.Worker
{
    /// <summary>Rules of 072's task service as the console's scheduler meets them.</summary>
    public class TaskServiceTests : IDisposable
    {
        private readonly AppDomain m_domain;
        private readonly ConsoleSide m_console;

        public TaskServiceTests()
        {
            m_console = ConsoleSide.Create(out m_domain);
        }

        public void Dispose()
        {
            AppDomain.Unload(m_domain);
        }

        [Fact]
        public void SecondRunOfATaskStillExecuting_IsSkipped()
        {
            int run = m_console.RunNow(m_console.RegisterWithRunningRun());
            Assert.Equal("K", m_console.Status(run));
        }
    }
}
