[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Welririx.Core.BatchProcessing.Tests
{
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using Welririx.Core;
    using Welririx.Core.Data;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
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
    
        /// <summary>
        /// The control of that id in the open view.
        /// </summary>
        protected static ValueControl Control(Host p_Host, string p_Id)
        {
            return p_Host.Applet.View.Controls.OfType<ValueControl>().Single(c => c.ID == p_Id);
        }

        protected static string Text(Host p_Host, string p_Id)
        {
            return Converter.CastToString(Control(p_Host, p_Id).Value);
        }

        /// <summary>
        /// A column of the rows of a grid in the open view.
        /// </summary>
        protected static string[] Rows(Host p_Host, string p_GridId, string p_Column)
        {
            return ((GridState)Control(p_Host, p_GridId).Value).Data.Rows.Cast<DataRow>().Select(r => Converter.CastToString(r[p_Column])).ToArray();
        }

        /// <summary>
        /// The ids of the tree nodes the last step added under the parent.
        /// </summary>
        protected static IEnumerable<string> Nodes(Host p_Host, string p_ParentId)
        {
            return Regex.Matches(Sent(p_Host), "AddTreeNode trUserException " + p_ParentId + " <- (\\S+)").Cast<Match>().Select(m => m.Groups[1].Value);
        }

        /// <summary>
        /// Every control field of the open view's code-behind holds its control.
        /// </summary>
        protected static void AssertFieldsHoldControls(Host p_Host)
        {
            object view = p_Host.Applet.View;
            FieldInfo[] fields = view.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            Assert.NotEmpty(fields);
            Assert.All(fields, f => Assert.NotNull(f.GetValue(view)));
        }
    }
}
