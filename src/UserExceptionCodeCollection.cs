namespace Welririx.Core.BatchProcessing
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    /// <summary>
    /// User exception codes read from table UserExceptionCode.
    /// </summary>
    public class UserExceptionCodeCollection : List<IUserExceptionCode>, IUserExceptionCodeCollection
    {
        #region Constants
        private const int m_FUTUREOnly = 1;
        private const int m_EXPIREDOnly = 2;
        #endregion

        /// <summary>
        /// Replaces the contents with the codes of the process type and kind that the show option
        /// keeps: 1 future (effective after today), 2 expired (expire date set and before today),
        /// 3 current (the rest).
        /// </summary>
        public Result LoadUserExceptionCodes(UserExceptionProcessType p_ProcessType, UserExceptionType p_TypeIndicator, int p_ShowOption)
        {
            Result result = Result.Success;

            Clear();
            DateTime today = DateTime.Today;
            foreach (DataRow row in DataStore.Select(UserExceptionCode.m_TABLE, new DBOperativeCollection
            {
                new IDOperativeByCommonID(UserExceptionCode.m_PRODUCTFamily, "UserExceptionCode.ProcessType", ComparisonOperator.Equal, (int)p_ProcessType),
                new IDOperativeByCommonID(UserExceptionCode.m_PRODUCTFamily, "UserExceptionCode.TypeIndicator", ComparisonOperator.Equal, (int)p_TypeIndicator)
            }))
            {
                UserExceptionCode userExceptionCode = new UserExceptionCode();
                userExceptionCode.Load(row);

                bool future = userExceptionCode.EffectiveDate > today;
                bool expired = userExceptionCode.ExpireDate != NullDefault.DateTimeDefault && userExceptionCode.ExpireDate < today;
                if (p_ShowOption == m_FUTUREOnly ? future : p_ShowOption == m_EXPIREDOnly ? expired : !future && !expired)
                {
                    Add(userExceptionCode);
                }
            }
            return result;
        }

        /// <summary>
        /// Sets p_Exists when a code other than the one of the key already has that code.
        /// </summary>
        public Result ValidateUserExceptionCode(int p_UserExceptionCodeKey, string p_Code, ref bool p_Exists)
        {
            p_Exists = DataStore.Select(UserExceptionCode.m_TABLE, new DBOperativeCollection
            {
                new IDOperativeByCommonID(UserExceptionCode.m_PRODUCTFamily, "UserExceptionCode.Code", ComparisonOperator.Equal, p_Code)
            }).Any(row => (int)row["UserExceptionCodeKey"] != p_UserExceptionCodeKey);
            return Result.Success;
        }
    }
}
