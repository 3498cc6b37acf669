/*
 * Keeps one row of the UserExceptionCode table of DataStore in step with plain properties. Load,
 * update and delete find the row through FindRow by UserExceptionCodeKey, so that key must be set
 * first, while adding takes a new key itself. Load and Write map between row and properties: unset
 * values are NullDefault sentinels in the properties and DBNull in the row. The formula is stored
 * only as the HandlerKey column.
 */
namespace Welririx.Core.BatchProcessing
{
    using System;
    using System.Data;
    using System.Linq;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    /// <summary>
    /// A row of table UserExceptionCode; its formula is the event handler whose key the row holds.
    /// </summary>
    public class UserExceptionCode : IUserExceptionCode
    {
        #region Result codes
        /// <summary>
        /// Codes put on results: NODataFound by LoadByKey, and NOSuchRecord by update and delete
        /// when FindRow finds no row.
        /// </summary>
        public struct ResultCodes
        {
            public const long NODataFound = 1;
            public const long NOSuchRecord = 2;
        }
        #endregion

        #region Constants
        internal const string m_TABLE = "UserExceptionCode";
        internal const string m_PRODUCTFamily = "Core.BatchProcessing";
        #endregion

        public UserExceptionCode()
        {
            // Must exist before Clear runs, since Clear ends by calling Formula.Clear and would
            // throw NullReferenceException on a null formula.
            Formula = new Welririx.Core.EventHandler();
            Clear();
        }

        #region Properties
        public int UserExceptionCodeKey { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public DateTime EffectiveDate { get; set; }
        public DateTime ExpireDate { get; set; }
        public UserExceptionProcessType ProcessType { get; set; }
        public UserExceptionType TypeIndicator { get; set; }
        public IEventHandler Formula { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Loads the code of UserExceptionCodeKey; no such row gives a success carrying NoDataFound.
        /// </summary>
        public Result LoadByKey()
        {
            Result result = Result.Success;

            DataRow row = FindRow();
            if (row != null)
            {
                Load(row);
            }
            else
            {
                // Nothing is cleared on this path, so every property keeps its value from before
                // the call.
                result += new Result(this, ResultCodes.NODataFound, ResultSeverity.NoDataFound,
                    "No user exception code " + UserExceptionCodeKey);
            }
            return result;
        }

        /// <summary>
        /// Sets the NullDefault sentinels, which Write stores as DBNull for the dates and the
        /// handler key; ProcessType becomes Computed rather than its enum default, and the result
        /// is that of Formula.Clear.
        /// </summary>
        public Result Clear()
        {
            UserExceptionCodeKey = NullDefault.IntDefault;
            Code = NullDefault.StringDefault;
            Description = NullDefault.StringDefault;
            EffectiveDate = NullDefault.DateTimeDefault;
            ExpireDate = NullDefault.DateTimeDefault;
            ProcessType = UserExceptionProcessType.Computed;
            TypeIndicator = default(UserExceptionType);
            return Formula.Clear();
        }

        /// <summary>
        /// Adds the code under the highest key plus one.
        /// </summary>
        public Result AddUserExceptionCode()
        {
            DataTable table = DataStore.Table(m_TABLE);
            // Overwrites any key set before, so the caller cannot choose one; no other column,
            // Code included, is checked against existing rows.
            UserExceptionCodeKey = DataStore.NextKey(m_TABLE, "UserExceptionCodeKey");
            DataRow row = table.NewRow();
            Write(row);
            table.Rows.Add(row);
            // AcceptChanges commits the added row at once, so a later RejectChanges on the table
            // cannot undo it.
            table.AcceptChanges();
            return Result.Success;
        }

        public Result UpdateUserExceptionCode()
        {
            Result result = Result.Success;

            DataRow row = FindRow();
            if (row != null)
            {
                Write(row);
                row.Table.AcceptChanges();
            }
            else
            {
                result += new Result(this, ResultCodes.NOSuchRecord, ResultSeverity.Error, "No user exception code " + UserExceptionCodeKey + " to update");
            }
            return result;
        }

        public Result DeleteUserExceptionCode()
        {
            Result result = Result.Success;

            DataRow row = FindRow();
            if (row != null)
            {
                DataTable table = row.Table;
                // Delete marks the row and AcceptChanges then drops it; the event handler named by
                // its HandlerKey column stays in place.
                row.Delete();
                table.AcceptChanges();
            }
            else
            {
                result += new Result(this, ResultCodes.NOSuchRecord, ResultSeverity.Error, "No user exception code " + UserExceptionCodeKey + " to delete");
            }
            return result;
        }

        /// <summary>
        /// Takes the values of a row of table UserExceptionCode, and the name of its formula.
        /// </summary>
        internal void Load(DataRow p_Row)
        {
            // Casting straight from the row, as for these key and enum columns, throws
            // InvalidCastException when the column holds DBNull; the nullable reads below fall
            // back to the sentinels instead.
            UserExceptionCodeKey = (int)p_Row["UserExceptionCodeKey"];
            Code = (string)p_Row["Code"];
            Description = p_Row.Field<string>("Description") ?? NullDefault.StringDefault;
            EffectiveDate = p_Row.Field<DateTime?>("EffectiveDate") ?? NullDefault.DateTimeDefault;
            ExpireDate = p_Row.Field<DateTime?>("ExpireDate") ?? NullDefault.DateTimeDefault;
            ProcessType = (UserExceptionProcessType)(int)p_Row["ProcessType"];
            TypeIndicator = (UserExceptionType)(int)p_Row["TypeIndicator"];
            // Clearing first drops the name of any earlier formula; the result of Formula.Load is
            // not passed on, so LoadByKey returns success whatever that load reports.
            Formula.Clear();
            Formula.HandlerKey = p_Row.Field<int?>("HandlerKey") ?? NullDefault.IntDefault;
            Formula.Load();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Example: an EffectiveDate equal to NullDefault.DateTimeDefault is stored as DBNull, and
        /// Load turns DBNull back into that sentinel, so unset values survive a write and a load.
        /// </summary>
        private void Write(DataRow p_Row)
        {
            p_Row["UserExceptionCodeKey"] = UserExceptionCodeKey;
            p_Row["Code"] = Code;
            p_Row["Description"] = Description;
            p_Row["EffectiveDate"] = Stored(EffectiveDate != NullDefault.DateTimeDefault, EffectiveDate);
            p_Row["ExpireDate"] = Stored(ExpireDate != NullDefault.DateTimeDefault, ExpireDate);
            p_Row["ProcessType"] = (int)ProcessType;
            p_Row["TypeIndicator"] = (int)TypeIndicator;
            p_Row["HandlerKey"] = Stored(Formula.HandlerKey != NullDefault.IntDefault, Formula.HandlerKey);
        }

        private static object Stored(bool p_IsSet, object p_Value)
        {
            return p_IsSet ? p_Value : DBNull.Value;
        }

        private DataRow FindRow()
        {
            // Takes the first row with that key, or null; after Clear the search is for the
            // IntDefault sentinel.
            return DataStore.Select(m_TABLE, new DBOperativeCollection
            {
                new IDOperativeByCommonID(m_PRODUCTFamily, "UserExceptionCode.UserExceptionCodeKey", ComparisonOperator.Equal, UserExceptionCodeKey)
            }).FirstOrDefault();
        }
        #endregion
    }
}
