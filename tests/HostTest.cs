[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Welririx.Core.BatchProcessing.Tests
{
    using System.IO;
    using Welririx.Core;
    using Welririx.Core.Data;
    using Welririx.UI.Web;
    using Xunit;

    /// <summary>
    /// Runs applets in the console host on the seed data, read again for each test.
    /// </summary>
    public abstract class HostTest
    {
        protected static readonly User m_AllAccess = new User(12345, 47250, 47251, 47252);

        protected HostTest()
        {
            DataStore.Reset();
        }

        /// <summary>
        /// Opens the applet of that class for the user, then posts the lines.
        /// </summary>
        protected static Host Open(User p_User, string p_Applet, object[] p_Args, params string[] p_Lines)
        {
            Host host = new Host(p_User, new StringWriter());
            Assert.True(host.Open(p_Applet, p_Args).IsSuccess);
            Post(host, p_Lines);
            return host;
        }

        /// <summary>
        /// Posts the lines one step each; returns the last step's result.
        /// </summary>
        protected static Result Post(Host p_Host, params string[] p_Lines)
        {
            Result result = Result.Success;
            foreach (string line in p_Lines)
            {
                result = p_Host.Post(line);
            }
            return result;
        }

        /// <summary>
        /// The commands of the last step, a line each.
        /// </summary>
        protected static string Sent(Host p_Host)
        {
            return string.Join("\n", p_Host.Commands);
        }
    }
}
