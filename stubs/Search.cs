// Stand-in for the Welririx framework's search: criteria from a view's edit boxes, results in its grid.
namespace Welririx.Search
{
    using System.Data;
    using System.Linq;
    using Welririx.Core;
    using Welririx.Core.Data;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;

    /// <summary>
    /// An applet that searches one table by the "Table.Column" DataFields of its view's edit boxes.
    /// </summary>
    public abstract class SearchApplet : ChildVisualApplet
    {
        public Result InitView(bool p_IsPopUp, bool p_AllowSelect, string p_PageUrl)
        {
            return SetViewPage(p_PageUrl);
        }

        public virtual Result PerformSearch()
        {
            return PerformSearchAddingWhereOps(new DBOperativeCollection());
        }

        /// <summary>
        /// Fills the view's grid with the rows that start as each filled edit box says and meet the operatives.
        /// </summary>
        protected Result PerformSearchAddingWhereOps(DBOperativeCollection p_Operatives)
        {
            Result result = Result.Success;

            EditBox[] criteria = View.Controls.OfType<EditBox>().Where(e => e.DataField.Contains(".")).ToArray();
            DBOperativeCollection operatives = new DBOperativeCollection();
            operatives.AddRange(criteria.Where(e => e.Text.Trim().Length > 0)
                .Select(e => new IDOperativeByCommonID(string.Empty, e.DataField, ComparisonOperator.StartsWith, e.Text.Trim())));
            operatives.AddRange(p_Operatives);

            string tableName = criteria.Select(e => e.DataField).Concat(p_Operatives.Select(o => o.CommonID)).First();
            tableName = tableName.Substring(0, tableName.IndexOf('.'));
            DataTable rows = DataStore.Table(tableName).Clone();
            DataStore.Select(tableName, operatives).ForEach(row => rows.ImportRow(row));
            View.Controls.OfType<Grid>().First().AddData(rows, false);

            return result;
        }
    }
}

namespace Welririx.Billing
{
    using System.Linq;
    using Welririx.Core;
    using Welririx.Core.Business;

    /// <summary>
    /// Stand-in for the Welririx billing helpers.
    /// </summary>
    public class AppletUtilities
    {
        /// <summary>
        /// Finds the handler of the owner's event by its display name; none found gives IntDefault.
        /// </summary>
        public Result ValidateFormula(User p_User, string p_Owner, string p_EventName, string p_DisplayName,
            out int p_HandlerKey, out string p_HandlerDisplayName)
        {
            WelririxEvent welririxEvent = new WelririxEvent(p_Owner, p_EventName);
            welririxEvent.Load();

            IEventHandler handler = welririxEvent.AssociatedEvents.FirstOrDefault(h => h.HandlerDisplayName == Converter.CastToString(p_DisplayName).Trim());
            p_HandlerKey = handler == null ? NullDefault.IntDefault : handler.HandlerKey;
            p_HandlerDisplayName = handler == null ? NullDefault.StringDefault : handler.HandlerDisplayName;
            return Result.Success;
        }
    }
}

namespace Welririx.EventMaintenance
{
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.UI.Web;

    /// <summary>
    /// Stand-in for the Welririx formula editor: names a new handler of an event, or renames one.
    /// </summary>
    public class CodeEventApplet : ChildVisualApplet
    {
        private const string m_EVENTHANDLER = "EventHandler";

        protected override string PageUrl { get { return PagePath + "/CodeEvent.aspx"; } }

        protected internal override Result SetDefaultValues()
        {
            Result result = Result.Success;

            result += base.SetDefaultValues();
            CompList.Add(new EventHandler(), m_EVENTHANDLER);
            return result;
        }

        /// <summary>
        /// Opens the editor on a new handler of the owner's event.
        /// </summary>
        public Result InitView(string p_Owner, string p_EventName, string p_Scope)
        {
            return InitView(p_Owner, p_EventName, p_Scope, NullDefault.StringDefault, NullDefault.StringDefault);
        }

        /// <summary>
        /// Opens the editor on the handler of the key, or on a new one when the key is empty.
        /// </summary>
        public Result InitView(string p_Owner, string p_EventName, string p_Scope, string p_Code, string p_HandlerKey)
        {
            Result result = Result.Success;

            WelririxEvent welririxEvent = new WelririxEvent(p_Owner, p_EventName);
            result += welririxEvent.Load();

            EventHandler handler = (EventHandler)CompList.GetByID(m_EVENTHANDLER);
            handler.EventKey = welririxEvent.EventKey;
            if (p_HandlerKey.Length > 0)
            {
                handler.HandlerKey = Converter.CastToInt(p_HandlerKey);
                result += handler.Load();
            }
            if (result.IsSuccess)
            {
                result += OpenModalWindow(PageUrl, 500, 200, "Formula " + p_EventName);
            }
            return result;
        }

        /// <summary>
        /// Saves the handler under its name and closes the editor.
        /// </summary>
        public Result OnClickSave()
        {
            Result result = Result.Success;

            if (ValidatePageControls())
            {
                EventHandler handler = (EventHandler)CompList.GetByID(m_EVENTHANDLER);
                result += handler.Save();
                if (result.IsSuccess)
                {
                    result += CloseModalView(handler.HandlerKey);
                }
            }
            return result;
        }
    }
}
