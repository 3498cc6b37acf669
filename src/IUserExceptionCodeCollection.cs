namespace Welririx.Core.BatchProcessing
{
    using System.Collections.Generic;
    using Welririx.Core;

    /// <summary>
    /// The user exception codes of one process type and kind.
    /// </summary>
    public interface IUserExceptionCodeCollection : IEnumerable<IUserExceptionCode>
    {
        int Count { get; }

        Result LoadUserExceptionCodes(UserExceptionProcessType p_ProcessType, UserExceptionType p_TypeIndicator, int p_ShowOption);
        Result ValidateUserExceptionCode(int p_UserExceptionCodeKey, string p_Code, ref bool p_Exists);
    }
}
