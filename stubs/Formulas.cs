// Stand-in for the Welririx formula engine: events of a component and the handlers (formulas) of each.
namespace Welririx.Core
{
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    /// <summary>
    /// A formula: one handler of an event.
    /// </summary>
    public interface IEventHandler
    {
        int HandlerKey { get; set; }
        string HandlerDisplayName { get; set; }
        Result Clear();
        Result Load();
        Result Delete();
        Result BeginTransaction();
        Result CommitTransaction();
        Result RollBackTransaction();
    }

    /// <summary>
    /// The handlers of one event.
    /// </summary>
    public interface IEventHandlerCollection : IEnumerable<IEventHandler>
    {
    }

    /// <summary>
    /// An event of a component, found by family, component and event name.
    /// </summary>
    public interface IWelririxEvent
    {
        string ProductFamilyName { get; set; }
        string BusinessObjectName { get; set; }
        string Name { get; set; }
        IEventHandlerCollection AssociatedEvents { get; }
        Result Load();
    }

    public class EventHandlerCollection : List<IEventHandler>, IEventHandlerCollection
    {
    }

    /// <summary>
    /// A row of table EventHandler.
    /// </summary>
    public class EventHandler : IEventHandler
    {
        private const string m_TABLE = "EventHandler";
        private bool m_InTransaction;

        public EventHandler()
        {
            Clear();
        }

        public int HandlerKey { get; set; }
        public int EventKey { get; set; }
        public string HandlerDisplayName { get; set; }

        public Result Clear()
        {
            HandlerKey = NullDefault.IntDefault;
            EventKey = NullDefault.IntDefault;
            HandlerDisplayName = NullDefault.StringDefault;
            return Result.Success;
        }

        /// <summary>
        /// Loads the handler of HandlerKey; no such row gives NoDataFound.
        /// </summary>
        public Result Load()
        {
            Result result = Result.Success;

            DataRow row = Find();
            if (row != null)
            {
                EventKey = (int)row["EventKey"];
                HandlerDisplayName = (string)row["HandlerDisplayName"];
            }
            else
            {
                result += new Result(this, 1, ResultSeverity.NoDataFound, "No event handler " + HandlerKey);
            }
            return result;
        }

        /// <summary>
        /// Adds the handler under a new key, or renames the handler of HandlerKey.
        /// </summary>
        public Result Save()
        {
            DataRow row = Find();
            if (row == null)
            {
                HandlerKey = DataStore.NextKey(m_TABLE, "HandlerKey");
                row = DataStore.Table(m_TABLE).Rows.Add(HandlerKey, EventKey);
            }
            row["HandlerDisplayName"] = HandlerDisplayName;
            return EndChange();
        }

        public Result Delete()
        {
            Result result = Result.Success;

            DataRow row = Find();
            if (row != null)
            {
                row.Delete();
                result += EndChange();
            }
            else
            {
                result += new Result(this, 2, ResultSeverity.Error, "No event handler " + HandlerKey + " to delete");
            }
            return result;
        }

        public Result BeginTransaction()
        {
            m_InTransaction = true;
            return Result.Success;
        }

        public Result CommitTransaction()
        {
            m_InTransaction = false;
            return EndChange();
        }

        public Result RollBackTransaction()
        {
            m_InTransaction = false;
            DataStore.Table(m_TABLE).RejectChanges();
            return Result.Success;
        }

        private Result EndChange()
        {
            if (!m_InTransaction)
            {
                DataStore.Table(m_TABLE).AcceptChanges();
            }
            return Result.Success;
        }

        private DataRow Find()
        {
            return DataStore.Select(m_TABLE, new DBOperativeCollection
            {
                new IDOperativeByCommonID("Core", "EventHandler.HandlerKey", ComparisonOperator.Equal, HandlerKey)
            }).FirstOrDefault();
        }
    }

    /// <summary>
    /// A row of table WelririxEvent with its handlers.
    /// </summary>
    public class WelririxEvent : IWelririxEvent
    {
        public WelririxEvent()
        {
            ProductFamilyName = NullDefault.StringDefault;
            BusinessObjectName = NullDefault.StringDefault;
            Name = NullDefault.StringDefault;
            EventKey = NullDefault.IntDefault;
            AssociatedEvents = new EventHandlerCollection();
        }

        /// <summary>
        /// The event of that name of the component the owner moniker names.
        /// </summary>
        public WelririxEvent(string p_Owner, string p_Name)
            : this()
        {
            ProductFamilyName = Moniker.GetFamilyName(p_Owner);
            BusinessObjectName = Moniker.GetCompName(p_Owner);
            Name = p_Name;
        }

        public string ProductFamilyName { get; set; }
        public string BusinessObjectName { get; set; }
        public string Name { get; set; }
        public int EventKey { get; private set; }
        public IEventHandlerCollection AssociatedEvents { get; private set; }

        /// <summary>
        /// Loads the event and its handlers; no such event gives NoDataFound and no handlers.
        /// </summary>
        public Result Load()
        {
            Result result = Result.Success;

            EventHandlerCollection handlers = new EventHandlerCollection();
            DataRow row = DataStore.Select("WelririxEvent", new DBOperativeCollection
            {
                new IDOperativeByCommonID("Core", "WelririxEvent.ProductFamilyName", ComparisonOperator.Equal, ProductFamilyName),
                new IDOperativeByCommonID("Core", "WelririxEvent.BusinessObjectName", ComparisonOperator.Equal, BusinessObjectName),
                new IDOperativeByCommonID("Core", "WelririxEvent.Name", ComparisonOperator.Equal, Name)
            }).FirstOrDefault();

            if (row != null)
            {
                EventKey = (int)row["EventKey"];
                foreach (DataRow handlerRow in DataStore.Select("EventHandler", new DBOperativeCollection
                {
                    new IDOperativeByCommonID("Core", "EventHandler.EventKey", ComparisonOperator.Equal, EventKey)
                }))
                {
                    handlers.Add(new EventHandler
                    {
                        HandlerKey = (int)handlerRow["HandlerKey"],
                        EventKey = EventKey,
                        HandlerDisplayName = (string)handlerRow["HandlerDisplayName"]
                    });
                }
            }
            else
            {
                result += new Result(this, 1, ResultSeverity.NoDataFound, "No event " + Name);
            }
            AssociatedEvents = handlers;
            return result;
        }
    }
}
