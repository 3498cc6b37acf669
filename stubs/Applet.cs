// Stand-in for the Welririx framework's applets: the server side of a view, driven by the host.
namespace Welririx.UI.Web
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Control = System.Web.UI.Control;
    using Welririx.Core;
    using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;

    /// <summary>
    /// The components of an applet by id.
    /// </summary>
    public class ComponentList
    {
        private readonly Dictionary<string, object> m_Components = new Dictionary<string, object>();

        public void Add(object p_Component, string p_Id)
        {
            m_Components[p_Id] = p_Component;
        }

        public object GetByID(string p_Id)
        {
            object component;
            return m_Components.TryGetValue(p_Id, out component) ? component : null;
        }
    }

    /// <summary>
    /// An applet: its components, state values and view.
    /// </summary>
    public abstract class VisualApplet
    {
        #region Constants
        private const long m_NOControl = 1;
        #endregion

        private readonly Dictionary<string, object> m_State = new Dictionary<string, object>();

        protected VisualApplet()
        {
            CompList = new ComponentList();
        }

        #region Properties
        public ComponentList CompList { get; private set; }
        public User CurrentUser { get { return Host.CurrentUser; } }
        public Page Page { get; internal set; }
        public string Title { get; internal set; }

        /// <summary>
        /// The control that holds the view's controls: the page, or the user control in it.
        /// </summary>
        public Control View { get; internal set; }

        internal Host Host { get; set; }
        internal EventDelegate ParentDelegate { get; set; }

        protected string PagePath { get { return string.Empty; } }
        protected abstract string PageUrl { get; }
        #endregion

        #region Life cycle
        protected internal virtual Result SetDefaultValues()
        {
            return Result.Success;
        }

        public virtual Result InitView()
        {
            return Result.Success;
        }

        protected internal virtual Result InitialLoad()
        {
            return Result.Success;
        }

        protected internal virtual void CleanUpStateSettings()
        {
        }
        #endregion

        #region Components and state
        /// <summary>
        /// Creates the component whose full class name is the moniker; null when there is none.
        /// </summary>
        protected object NewComponent(string p_Moniker, User p_User)
        {
            Type type = Host.FindType(p_Moniker);
            return type == null ? null : Activator.CreateInstance(type);
        }

        protected void SaveStateValue(string p_Name, object p_Value)
        {
            m_State[p_Name] = p_Value;
        }

        protected object GetStateValue(string p_Name)
        {
            object value;
            return m_State.TryGetValue(p_Name, out value) ? value : null;
        }

        protected void ClearStateValue(string p_Name)
        {
            m_State.Remove(p_Name);
        }
        #endregion

        #region Controls
        protected string GetDecoratedName(string p_Name)
        {
            return p_Name;
        }

        /// <summary>
        /// The control of that id in the view; null when there is none.
        /// </summary>
        protected internal Control FindControl(string p_Id)
        {
            return View == null ? null : View.Controls.Cast<Control>().FirstOrDefault(c => c.ID == p_Id);
        }

        protected object GetControlValue(string p_Id)
        {
            ValueControl control = FindControl(p_Id) as ValueControl;
            return control == null ? null : control.Value;
        }

        protected Result SetControlValueContaining(string p_Id, object p_Value)
        {
            return SetControlAttribute(p_Id, "Value", p_Value);
        }

        protected Result EnableControl(string p_Id, bool p_Enabled)
        {
            return SetControlAttribute(p_Id, "Enabled", p_Enabled);
        }

        /// <summary>
        /// Sets a property of the control, converting the value to its type.
        /// </summary>
        protected Result SetControlAttribute(string p_Id, string p_Attribute, object p_Value)
        {
            Result result = Result.Success;

            Control control = FindControl(p_Id);
            if (control == null || !Host.SetProperty(control, p_Attribute, p_Value))
            {
                result += new Result(this, m_NOControl, ResultSeverity.Error, "No control attribute " + p_Id + "." + p_Attribute);
            }
            return result;
        }

        /// <summary>
        /// Fails, with a validation message on each, when a required and visible edit box is empty.
        /// </summary>
        protected bool ValidatePageControls()
        {
            bool valid = true;
            foreach (EditBox editBox in View.Controls.OfType<EditBox>().Where(e => e.Required && e.Visible && e.Text.Trim().Length == 0))
            {
                Page.AddCommand(new CmdSetValidationMsg(editBox.ID, "A value is required."));
                valid = false;
            }
            return valid;
        }
        #endregion

        #region Views
        protected Result SetViewPage(string p_Url)
        {
            return Host.LoadView(this, p_Url, GetType().Name);
        }

        protected Result OpenModalWindow(string p_Url, int p_Width, int p_Height, string p_Title)
        {
            return Host.LoadView(this, p_Url, p_Title);
        }

        protected Result SetViewTabTitle(string p_Title)
        {
            Title = p_Title;
            return Result.Success;
        }

        /// <summary>
        /// Opens the child applet on top; its close calls the delegate.
        /// </summary>
        protected Result CallChildApplet(string p_Moniker, EventDelegate p_OnClose, params object[] p_Args)
        {
            return Host.OpenApplet(p_Moniker, p_OnClose, p_Args);
        }

        /// <summary>
        /// Closes this applet's view and hands the values to its caller's delegate.
        /// </summary>
        protected Result CloseModalView(params object[] p_Values)
        {
            return Host.Close(this, p_Values);
        }

        public static Result OpenMessageBox(string p_Title, string p_Message, Page p_Page)
        {
            return p_Page.AddCommand(new CmdShowMessageBox(p_Title, p_Message, CmdShowMessageBox.MessageBoxType.OK, null));
        }

        protected Result OpenMessageBox(string p_Message, CmdShowMessageBox.MessageBoxType p_Type, EventDelegate p_OnAnswer,
            CmdShowMessageBox.MessageBoxButton p_DefaultButton)
        {
            return Page.AddCommand(new CmdShowMessageBox(Title, p_Message, p_Type, p_OnAnswer));
        }
        #endregion
    }

    /// <summary>
    /// An applet opened inside another.
    /// </summary>
    public abstract class ChildVisualApplet : VisualApplet
    {
    }
}
