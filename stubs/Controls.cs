// Stand-in for the Welririx framework's web controls: the page that collects commands and the controls of a view.
namespace Welririx.UI.Web.Controls
{
    using System.Collections.Generic;
    using System.Data;
    using System.Web.UI.WebControls;
    using Welririx.Core;
    using Welririx.UI.Web;

    /// <summary>
    /// A view's page; it holds the commands sent to it until the host shows them.
    /// </summary>
    public class Page : System.Web.UI.Page
    {
        public Page()
        {
            Commands = new List<Command>();
        }

        public List<Command> Commands { get; private set; }

        public Result AddCommand(Command p_Command)
        {
            Commands.Add(p_Command);
            return Result.Success;
        }
    }

    /// <summary>
    /// A control whose value the user posts and the applet reads.
    /// </summary>
    public abstract class ValueControl : WebControl
    {
        public abstract object Value { get; set; }
    }

    public class EditBox : ValueControl
    {
        public EditBox()
        {
            Text = string.Empty;
            DataField = string.Empty;
        }

        public string Text { get; set; }
        public bool Required { get; set; }

        /// <summary>
        /// "&lt;component id&gt;.&lt;property path&gt;" that the host binds the text to.
        /// </summary>
        public string DataField { get; set; }

        public override object Value
        {
            get { return Text; }
            set { Text = Converter.CastToString(value); }
        }
    }

    public class CheckBox : ValueControl
    {
        public bool Checked { get; set; }

        public override object Value
        {
            get { return Checked ? "true" : "false"; }
            set { Checked = Converter.StringToBoolean(Converter.CastToString(value)); }
        }
    }

    public class Tree : ValueControl
    {
        private TreeSelectionState m_State = new TreeSelectionState(string.Empty);

        public override object Value
        {
            get { return m_State; }
            set { m_State = new TreeSelectionState(Converter.CastToString(value)); }
        }
    }

    public class Grid : ValueControl
    {
        private readonly GridState m_State = new GridState();

        public string KeyColumn
        {
            get { return m_State.KeyColumn; }
            set { m_State.KeyColumn = value; }
        }

        public int AddAccessID { get; set; }
        public int EditAccessID { get; set; }
        public int DeleteAccessID { get; set; }

        public void AddData(DataTable p_Data, bool p_Append)
        {
            m_State.AddData(p_Data, p_Append);
        }

        public override object Value
        {
            get { return m_State; }
            set { m_State.Post(value == null ? null : Converter.CastToString(value)); }
        }
    }

    public class GridColumn : WebControl
    {
        public string DataField { get; set; }
    }

    public class Button : WebControl
    {
        public string Text { get; set; }
    }

    public class NavigationBar : WebControl
    {
    }

    public class GroupArea : WebControl
    {
        public string Text { get; set; }
    }

    public class SearchGridLayout : WebControl
    {
    }
}
