// Stand-in for the browser and web server that host the Welririx applets: a console that opens views,
// posts control values, raises events and shows the commands sent back.
namespace Welririx.UI.Web
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using Control = System.Web.UI.Control;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;

    /// <summary>
    /// Runs applets as a browser session would, one console line a step.
    /// </summary>
    public class Host
    {
        #region Constants
        private const long m_FAILEDOpen = 1;
        private const long m_FAILEDView = 2;
        private const long m_FAILEDEvent = 3;
        private const long m_FAILEDBind = 4;
        #endregion

        private readonly List<VisualApplet> m_Applets = new List<VisualApplet>();
        private readonly List<Page> m_Pages = new List<Page>();
        private readonly TextWriter m_Output;
        private CmdShowMessageBox m_MessageBox;

        public Host(User p_User, TextWriter p_Output)
        {
            CurrentUser = p_User;
            m_Output = p_Output;
            Commands = new List<Command>();
        }

        #region Properties
        public User CurrentUser { get; private set; }

        /// <summary>
        /// The applet whose view is on top; null when none is open.
        /// </summary>
        public VisualApplet Applet { get { return m_Applets.LastOrDefault(); } }

        /// <summary>
        /// The commands the last step sent, to any page.
        /// </summary>
        public List<Command> Commands { get; private set; }
        #endregion

        #region Steps
        /// <summary>
        /// Opens the applet of that class name, its InitView taking the arguments.
        /// </summary>
        public Result Open(string p_AppletName, params object[] p_Args)
        {
            return Step(() => OpenApplet(p_AppletName, null, p_Args));
        }

        /// <summary>
        /// Runs one console line: "name=value", "Yes", "No", "OK", "close" or "EventName [arg ...]".
        /// </summary>
        public Result Post(string p_Line)
        {
            return Step(() => Run(p_Line.Trim()));
        }

        /// <summary>
        /// Runs lines until an empty line or the end of the input.
        /// </summary>
        public void Run(TextReader p_Input)
        {
            string line;
            while ((line = p_Input.ReadLine()) != null && line.Trim().Length > 0)
            {
                Post(line);
            }
        }

        private Result Run(string p_Line)
        {
            Result result = Result.Success;

            VisualApplet applet = Applet;
            int equals = p_Line.IndexOf('=');
            string[] words = p_Line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            if ((words[0] == "Yes" || words[0] == "No" || words[0] == "OK") && m_MessageBox != null)
            {
                EventDelegate answer = m_MessageBox.Delegate;
                m_MessageBox = null;
                result += answer == null ? Result.Success : answer(words[0]);
            }
            else if (applet == null)
            {
                result += new Result(this, m_FAILEDEvent, ResultSeverity.Error, "No view is open");
            }
            else if (equals > 0)
            {
                ValueControl control = applet.FindControl(p_Line.Substring(0, equals)) as ValueControl;
                if (control != null)
                {
                    control.Value = p_Line.Substring(equals + 1);
                }
                else
                {
                    result += new Result(this, m_FAILEDEvent, ResultSeverity.Error, "No control " + p_Line.Substring(0, equals));
                }
            }
            else if (words[0] == "close")
            {
                result += Close(applet);
            }
            else
            {
                result += RaiseEvent(applet, words[0], words.Skip(1).Cast<object>().ToArray());
            }
            return result;
        }

        private Result Step(Func<Result> p_Action)
        {
            Result result = p_Action();

            Commands = m_Pages.SelectMany(p => p.Commands).ToList();
            m_Pages.ForEach(p => p.Commands.Clear());
            m_Pages.RemoveAll(p => m_Applets.All(a => a.Page != p));
            m_MessageBox = Commands.OfType<CmdShowMessageBox>().LastOrDefault() ?? m_MessageBox;
            Print(result);
            return result;
        }

        private void Print(Result p_Result)
        {
            VisualApplet applet = Applet;
            m_Output.WriteLine("== " + (applet == null ? "(no view open)" : applet.Title) + " ==");
            Commands.ForEach(c => m_Output.WriteLine("> " + c));
            if (!p_Result.IsSuccess)
            {
                m_Output.WriteLine("! " + p_Result.Message);
            }
            if (applet != null)
            {
                foreach (ValueControl control in applet.View.Controls.OfType<ValueControl>())
                {
                    m_Output.WriteLine("  " + control.ID + " = " + control.Value + (control.Enabled ? string.Empty : " (disabled)")
                        + (control.Visible ? string.Empty : " (hidden)"));
                }
            }
        }
        #endregion

        #region Applets
        internal Result OpenApplet(string p_AppletName, EventDelegate p_OnClose, object[] p_Args)
        {
            Result result = Result.Success;

            Type type = FindType(p_AppletName);
            if (type == null || !typeof(VisualApplet).IsAssignableFrom(type))
            {
                return new Result(this, m_FAILEDOpen, ResultSeverity.Error, "No applet " + p_AppletName);
            }
            VisualApplet applet = (VisualApplet)Activator.CreateInstance(type);
            applet.Host = this;
            applet.ParentDelegate = p_OnClose;
            m_Applets.Add(applet);

            result += applet.SetDefaultValues();
            if (result.IsSuccess)
            {
                result += Invoke(applet, "InitView", p_Args);
            }
            if (applet.View == null)
            {
                m_Applets.Remove(applet);
            }
            return result;
        }

        internal Result Close(VisualApplet p_Applet, params object[] p_Values)
        {
            Result result = Result.Success;

            if (m_Applets.Remove(p_Applet))
            {
                p_Applet.CleanUpStateSettings();
                if (p_Applet.ParentDelegate != null)
                {
                    result += p_Applet.ParentDelegate(p_Values);
                }
            }
            return result;
        }

        /// <summary>
        /// Binds the enabled edit boxes, calls the event, then fills the edit boxes of the view on top.
        /// </summary>
        private Result RaiseEvent(VisualApplet p_Applet, string p_EventName, object[] p_Args)
        {
            Result result = Result.Success;

            result += Bind(p_Applet);
            if (result.IsSuccess)
            {
                result += Invoke(p_Applet, p_EventName, p_Args);
                if (Applet != null)
                {
                    Fill(Applet);
                }
            }
            return result;
        }

        /// <summary>
        /// Calls the public method of that name whose parameters fit the arguments.
        /// </summary>
        private Result Invoke(VisualApplet p_Applet, string p_EventName, object[] p_Args)
        {
            MethodInfo method = p_Applet.GetType().GetMethods().FirstOrDefault(m => m.Name == p_EventName
                && m.ReturnType == typeof(Result) && m.GetParameters().Length == p_Args.Length);
            MethodInfo paramsMethod = p_Applet.GetType().GetMethods().FirstOrDefault(m => m.Name == p_EventName
                && m.ReturnType == typeof(Result) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(object[]) }));
            if (method == null && paramsMethod == null)
            {
                return new Result(this, m_FAILEDEvent, ResultSeverity.Error, "No event " + p_EventName + " with " + p_Args.Length + " arguments");
            }

            object[] args = paramsMethod != null ? new object[] { p_Args }
                : method.GetParameters().Select((p, i) => ConvertTo(p_Args[i], p.ParameterType)).ToArray();
            return (Result)(paramsMethod ?? method).Invoke(p_Applet, args);
        }
        #endregion

        #region Views
        /// <summary>
        /// Loads the view file of the URL for the applet, then runs the applet's InitialLoad and fills the edit boxes.
        /// </summary>
        internal Result LoadView(VisualApplet p_Applet, string p_Url, string p_Title)
        {
            Result result = Result.Success;

            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, p_Url.TrimStart('/'));
            string markup = File.Exists(path) ? File.ReadAllText(path) : string.Empty;
            Type viewType = FindType(Regex.Match(markup, "Inherits=\"([^\"]+)\"").Groups[1].Value);
            if (viewType == null)
            {
                return new Result(this, m_FAILEDView, ResultSeverity.Error, "No view " + p_Url);
            }

            // The Inherits class itself is created here, whereas ASP.NET compiles a class derived
            // from it out of the markup.
            Control view = (Control)Activator.CreateInstance(viewType);
            Page page = view as Page ?? new Page();
            if (page != view)
            {
                page.Controls.Add(view);
            }
            foreach (Match tag in Regex.Matches(markup, @"<\w+:(\w+)\b([^>]*)>"))
            {
                Dictionary<string, string> attributes = Regex.Matches(tag.Groups[2].Value, "(\\w+)=\"([^\"]*)\"").Cast<Match>()
                    .ToDictionary(a => a.Groups[1].Value.ToLowerInvariant(), a => a.Groups[2].Value);
                string runAt;
                // Only a runat value of exactly server makes a control here, and such a tag
                // without an id attribute throws KeyNotFoundException; ASP.NET matches runat
                // without regard to case and accepts server controls without an ID.
                if (attributes.TryGetValue("runat", out runAt) && runAt == "server")
                {
                    Control control = (Control)Activator.CreateInstance(typeof(Page).Assembly.GetType(typeof(Page).Namespace + "." + tag.Groups[1].Value, true));
                    control.ID = attributes["id"];
                    foreach (KeyValuePair<string, string> attribute in attributes.Where(a => a.Key != "id" && a.Key != "runat"))
                    {
                        SetProperty(control, attribute.Key, attribute.Value);
                    }
                    // Every control goes straight into the view's Controls whatever its nesting in
                    // the markup, whereas ASP.NET builds that nesting into the control tree.
                    view.Controls.Add(control);
                    FieldInfo field = viewType.GetField(control.ID, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                    if (field != null)
                    {
                        field.SetValue(view, control);
                    }
                }
            }
            // Only the view's own OnInit and OnLoad run, after its controls are added; in ASP.NET
            // the page lifecycle raises Init and Load for every control in the tree.
            typeof(Control).GetMethod("OnInit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { EventArgs.Empty });
            typeof(Control).GetMethod("OnLoad", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { EventArgs.Empty });

            p_Applet.Page = page;
            p_Applet.View = view;
            p_Applet.Title = p_Title;
            m_Pages.Add(page);

            result += p_Applet.InitialLoad();
            Fill(p_Applet);
            return result;
        }

        /// <summary>
        /// Writes the text of the enabled edit boxes into the properties their DataField names.
        /// </summary>
        private Result Bind(VisualApplet p_Applet)
        {
            Result result = Result.Success;

            foreach (EditBox editBox in p_Applet.View.Controls.OfType<EditBox>().Where(e => e.Enabled))
            {
                object owner;
                PropertyInfo property = FindBinding(p_Applet, editBox, out owner);
                if (property != null)
                {
                    try
                    {
                        property.SetValue(owner, editBox.Text.Trim().Length == 0 ? EmptyValue(property.PropertyType)
                            : ConvertTo(editBox.Text.Trim(), property.PropertyType));
                    }
                    catch (FormatException e)
                    {
                        result += new Result(this, m_FAILEDBind, ResultSeverity.Error, editBox.ID + ": " + e.Message, e);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Shows the bound properties in their edit boxes; unset values show empty.
        /// </summary>
        private void Fill(VisualApplet p_Applet)
        {
            foreach (EditBox editBox in p_Applet.View.Controls.OfType<EditBox>())
            {
                object owner;
                PropertyInfo property = FindBinding(p_Applet, editBox, out owner);
                if (property != null)
                {
                    object value = property.GetValue(owner);
                    editBox.Text = Equals(value, EmptyValue(property.PropertyType)) ? string.Empty
                        : value is DateTime ? ((DateTime)value).ToShortDateString() : Converter.CastToString(value);
                }
            }
        }

        /// <summary>
        /// The property at the end of "component id.property path" and the object that holds it.
        /// </summary>
        private static PropertyInfo FindBinding(VisualApplet p_Applet, EditBox p_EditBox, out object p_Owner)
        {
            string[] path = p_EditBox.DataField.Split('.');
            p_Owner = p_Applet.CompList.GetByID(path[0]);
            PropertyInfo property = null;
            for (int index = 1; index < path.Length && p_Owner != null; index++)
            {
                if (property != null)
                {
                    p_Owner = property.GetValue(p_Owner);
                }
                property = p_Owner == null ? null : p_Owner.GetType().GetProperty(path[index]);
            }
            return p_Owner == null ? null : property;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// The type of that full name in any loaded assembly; null when there is none.
        /// </summary>
        internal static Type FindType(string p_FullName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(p_FullName)).FirstOrDefault(t => t != null);
        }

        internal static bool SetProperty(object p_Target, string p_Name, object p_Value)
        {
            PropertyInfo property = p_Target.GetType().GetProperty(p_Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
            if (property != null)
            {
                property.SetValue(p_Target, ConvertTo(p_Value, property.PropertyType));
            }
            return property != null;
        }

        private static object EmptyValue(Type p_Type)
        {
            return p_Type == typeof(DateTime) ? (object)NullDefault.DateTimeDefault
                : p_Type == typeof(int) ? (object)NullDefault.IntDefault
                : p_Type == typeof(string) ? NullDefault.StringDefault : null;
        }

        private static object ConvertTo(object p_Value, Type p_Type)
        {
            if (p_Value == null || p_Type.IsInstanceOfType(p_Value) || p_Type == typeof(object))
            {
                return p_Value;
            }
            if (p_Type.IsEnum)
            {
                return Enum.Parse(p_Type, Converter.CastToString(p_Value));
            }
            return Convert.ChangeType(p_Value, p_Type, CultureInfo.CurrentCulture);
        }
        #endregion
    }
}
