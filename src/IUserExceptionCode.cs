/*
 * Sets the contract for one stored user exception code: its columns as properties, a formula
 * handler, and calls that load, reset, add, update or delete it.
 */
namespace Welririx.Core.BatchProcessing
{
    using System;
    using Welririx.Core;

    /// <summary>
    /// One user exception code with its condition formula.
    /// </summary>
    public interface IUserExceptionCode
    {
        int UserExceptionCodeKey { get; set; }
        string Code { get; set; }
        string Description { get; set; }
        DateTime EffectiveDate { get; set; }
        DateTime ExpireDate { get; set; }
        UserExceptionProcessType ProcessType { get; set; }
        UserExceptionType TypeIndicator { get; set; }
        IEventHandler Formula { get; }

        /// <summary>
        /// Reads the row of UserExceptionCodeKey, so that key must be set first.
        /// </summary>
        Result LoadByKey();
        Result Clear();
        Result AddUserExceptionCode();
        Result UpdateUserExceptionCode();
        Result DeleteUserExceptionCode();
    }
}
