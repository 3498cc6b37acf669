namespace Welririx.Core.BatchProcessing
{
    using System.Collections.Generic;
    using Welririx.Core;

    /// <summary>
    /// A batch process's use of a user exception code.
    /// </summary>
    public interface IBatchProcessException
    {
        IUserExceptionCode UserExceptionCode { get; }
    }

    /// <summary>
    /// The batch process exceptions of one user exception code or of one bill type.
    /// </summary>
    public interface IBatchProcessExceptionCollection : IEnumerable<IBatchProcessException>
    {
        int Count { get; }

        /// <summary>
        /// Key of the user exception code that Load looks for.
        /// </summary>
        int UserExceptionCode { get; set; }

        Result Load();
        Result LoadBillTypeExceptions(int p_BillTypeKey);
    }
}
