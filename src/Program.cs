namespace Welririx.Core.BatchProcessing
{
    using System;
    using System.Linq;
    using Welririx.Core;
    using Welririx.UI.Web;

    /// <summary>
    /// Opens the exception codes page, or the applet whose class name is the first argument, in the console host.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] p_Args)
        {
            Host host = new Host(User.SignIn(), Console.Out);
            string appletName = p_Args.Length > 0 ? p_Args[0] : typeof(ManageUserExceptionCodeApplet).FullName;

            Result result = host.Open(appletName, p_Args.Skip(1).Cast<object>().ToArray());
            if (result.IsSuccess)
            {
                host.Run(Console.In);
            }
            return result.IsSuccess ? 0 : 1;
        }
    }
}
