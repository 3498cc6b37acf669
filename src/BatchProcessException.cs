namespace Welririx.Core.BatchProcessing
{
    using System.Collections.Generic;
    using System.Data;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    /// <summary>
    /// A row of table BatchProcessException with the user exception code it uses.
    /// </summary>
    public class BatchProcessException : IBatchProcessException
    {
        public BatchProcessException()
        {
            UserExceptionCode = new UserExceptionCode();
        }

        public IUserExceptionCode UserExceptionCode { get; private set; }
    }

    /// <summary>
    /// Rows of table BatchProcessException.
    /// </summary>
    public class BatchProcessExceptionCollection : List<IBatchProcessException>, IBatchProcessExceptionCollection
    {
        private const string m_TABLE = "BatchProcessException";

        public BatchProcessExceptionCollection()
        {
            UserExceptionCode = NullDefault.IntDefault;
        }

        public int UserExceptionCode { get; set; }

        /// <summary>
        /// Loads the batch process exceptions that use the code of UserExceptionCode.
        /// </summary>
        public Result Load()
        {
            return LoadWhere("BatchProcessException.UserExceptionCodeKey", UserExceptionCode);
        }

        public Result LoadBillTypeExceptions(int p_BillTypeKey)
        {
            return LoadWhere("BatchProcessException.BillTypeKey", p_BillTypeKey);
        }

        /// <summary>
        /// Replaces the contents with the rows whose column has the value, each with its code loaded.
        /// </summary>
        private Result LoadWhere(string p_CommonID, int p_Value)
        {
            Result result = Result.Success;

            Clear();
            foreach (DataRow row in DataStore.Select(m_TABLE, new DBOperativeCollection
            {
                new IDOperativeByCommonID(BatchProcessing.UserExceptionCode.m_PRODUCTFamily, p_CommonID, ComparisonOperator.Equal, p_Value)
            }))
            {
                BatchProcessException batchProcessException = new BatchProcessException();
                batchProcessException.UserExceptionCode.UserExceptionCodeKey = (int)row["UserExceptionCodeKey"];
                result += batchProcessException.UserExceptionCode.LoadByKey();
                Add(batchProcessException);
            }
            return result;
        }
    }
}
