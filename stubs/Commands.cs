// Stand-in for the Welririx framework: commands sent to the browser, tree nodes, menus and control states.
namespace Welririx.UI.Web.Events
{
    using Welririx.Core;

    /// <summary>
    /// A call back into an applet, with the values its caller hands on.
    /// </summary>
    public delegate Result EventDelegate(params object[] p_Args);
}

namespace Welririx.UI.Web
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using Welririx.Core;
    using Welririx.UI.Web.Events;

    /// <summary>
    /// A command sent to the browser; its text is read when the step ends.
    /// </summary>
    public abstract class Command
    {
    }

    public class CmdAddTreeNode : Command
    {
        private readonly string m_TreeId;
        private readonly string m_ParentId;
        private readonly TreeNodeWeb m_Node;

        public CmdAddTreeNode(string p_TreeId, string p_ParentId, TreeNodeWeb p_Node)
        {
            m_TreeId = p_TreeId;
            m_ParentId = p_ParentId;
            m_Node = p_Node;
        }

        public override string ToString()
        {
            return "AddTreeNode " + m_TreeId + " " + m_ParentId + " <- " + m_Node;
        }
    }

    public class CmdResetNode : Command
    {
        private readonly string m_TreeId;
        private readonly string m_NodeId;

        public CmdResetNode(string p_TreeId, string p_NodeId)
        {
            m_TreeId = p_TreeId;
            m_NodeId = p_NodeId;
        }

        public override string ToString()
        {
            return "ResetNode " + m_TreeId + " " + m_NodeId;
        }
    }

    public class CmdAddTreeContextMenuCommands : Command
    {
        private readonly string m_TreeId;
        private readonly string m_NodeId;
        private readonly MenuCommandCollection m_Menu;

        public CmdAddTreeContextMenuCommands(string p_TreeId, string p_NodeId, bool p_Replace, MenuCommandCollection p_Menu)
        {
            m_TreeId = p_TreeId;
            m_NodeId = p_NodeId;
            m_Menu = p_Menu;
        }

        public override string ToString()
        {
            return "AddTreeContextMenuCommands " + m_TreeId + " " + m_NodeId + " " + m_Menu;
        }
    }

    public class CmdSetValidationMsg : Command
    {
        public CmdSetValidationMsg(string p_ControlId, string p_Message)
        {
            ControlId = p_ControlId;
            Message = p_Message;
        }

        public string ControlId { get; private set; }
        public string Message { get; private set; }

        public override string ToString()
        {
            return "SetValidationMsg " + ControlId + ": " + Message;
        }
    }

    /// <summary>
    /// A message box; its delegate gets the button the user answers with.
    /// </summary>
    public class CmdShowMessageBox : Command
    {
        public enum MessageBoxType
        {
            OK,
            YesNo
        }

        public enum MessageBoxButton
        {
            OK,
            Yes,
            No
        }

        public CmdShowMessageBox(string p_Title, string p_Message, MessageBoxType p_Type, EventDelegate p_Delegate)
        {
            Title = p_Title;
            Message = p_Message;
            Type = p_Type;
            Delegate = p_Delegate;
        }

        public string Title { get; private set; }
        public string Message { get; private set; }
        public MessageBoxType Type { get; private set; }
        public EventDelegate Delegate { get; private set; }

        public override string ToString()
        {
            return "ShowMessageBox " + Type + " " + Title + ": " + Message;
        }
    }

    public class MenuCommand
    {
        public MenuCommand(string p_Text, string p_EventName)
        {
            Text = p_Text;
            EventName = p_EventName;
        }

        public string Text { get; private set; }
        public string EventName { get; private set; }

        public override string ToString()
        {
            return Text + " -> " + EventName;
        }
    }

    public class MenuCommandCollection : Collection<MenuCommand>
    {
        public override string ToString()
        {
            return "[" + string.Join("; ", this) + "]";
        }
    }

    public class TreeNodeWeb
    {
        public TreeNodeWeb(string p_Id, string p_Name)
        {
            Id = p_Id;
            Name = p_Name;
            ContextMenu = new MenuCommandCollection();
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public string IconUrl { get; set; }
        public bool MightHaveChildren { get; set; }
        public MenuCommandCollection ContextMenu { get; private set; }

        public override string ToString()
        {
            return Id + " '" + Name + "'" + (MightHaveChildren ? " +children" : string.Empty) + " " + ContextMenu;
        }
    }

    /// <summary>
    /// The tree node the user acted on.
    /// </summary>
    public class TreeSelectionState
    {
        public TreeSelectionState(string p_ActionNodeId)
        {
            ActionNodeId = p_ActionNodeId;
        }

        public string ActionNodeId { get; private set; }

        public override string ToString()
        {
            return ActionNodeId;
        }
    }

    public class GridCell
    {
        public object Value { get; set; }
    }

    public class GridRow
    {
        public GridRow(DataRow p_Row)
        {
            Cells = p_Row.Table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => new GridCell { Value = p_Row[c] });
        }

        public Dictionary<string, GridCell> Cells { get; private set; }
    }

    /// <summary>
    /// A grid's rows and the row the user selected or deleted, by the key column.
    /// </summary>
    public class GridState
    {
        private DataTable m_Data = new DataTable();

        public GridState()
        {
            SelectedRows = new List<GridRow>();
            DeletedKeys = new List<object>();
        }

        public string KeyColumn { get; set; }
        public object SelectedKey { get; private set; }
        public List<GridRow> SelectedRows { get; private set; }
        public List<object> DeletedKeys { get; private set; }
        public DataTable Data { get { return m_Data; } }

        /// <summary>
        /// Shows the rows, after the ones there when appending; clears the selection.
        /// </summary>
        public void AddData(DataTable p_Data, bool p_Append)
        {
            if (p_Append)
            {
                m_Data.Merge(p_Data);
            }
            else
            {
                m_Data = p_Data.Copy();
            }
            Post(null);
        }

        /// <summary>
        /// Selects the row of the key when the grid has it, or deletes the row of "-key"; null clears both.
        /// </summary>
        public void Post(string p_Key)
        {
            SelectedKey = null;
            SelectedRows.Clear();
            DeletedKeys.Clear();
            if (p_Key != null && p_Key.StartsWith("-"))
            {
                DeletedKeys.Add(p_Key.Substring(1));
                m_Data.Rows.Cast<DataRow>().Where(row => Converter.CastToString(row[KeyColumn]) == p_Key.Substring(1)).ToList()
                    .ForEach(row => m_Data.Rows.Remove(row));
            }
            else if (p_Key != null)
            {
                SelectedRows.AddRange(m_Data.Rows.Cast<DataRow>()
                    .Where(row => Converter.CastToString(row[KeyColumn]) == p_Key).Select(row => new GridRow(row)));
                SelectedKey = SelectedRows.Count > 0 ? p_Key : null;
            }
        }

        public override string ToString()
        {
            return Converter.CastToString(SelectedKey) + string.Concat(m_Data.Rows.Cast<DataRow>().Select(row => "\n    " + string.Join(" | ", row.ItemArray)));
        }
    }
}
