/*
 * Calls the code component and its collections directly on the seeded tables, without opening an
 * applet. It covers the date split of the show options, the duplicate check, and adding and
 * reloading a code with its formula. It also covers the no-data result for a missing key and
 * loading batch process exceptions by code and by bill type.
 */
namespace Welririx.Core.BatchProcessing.Tests
{
    using System;
    using System.Linq;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Xunit;

    /// <summary>
    /// The code components on the seeded tables.
    /// </summary>
    public class UserExceptionCodeTests : HostTest
    {
        /// <summary>
        /// Adds a custom ledger activity code and fails the test at once if the add fails, so the
        /// later asserts see every row.
        /// </summary>
        private static void AddLedgerCode(string p_Code, DateTime p_EffectiveDate, DateTime p_ExpireDate)
        {
            UserExceptionCode userExceptionCode = new UserExceptionCode
            {
                Code = p_Code,
                EffectiveDate = p_EffectiveDate,
                ExpireDate = p_ExpireDate,
                ProcessType = UserExceptionProcessType.LedgerActivity,
                TypeIndicator = UserExceptionType.Custom
            };
            Assert.True(userExceptionCode.AddUserExceptionCode().IsSuccess);
        }

        /// <summary>
        /// Sorts the loaded codes ordinally, so the expected arrays do not depend on the load
        /// order.
        /// </summary>
        private static string[] LedgerCodes(int p_ShowOption)
        {
            UserExceptionCodeCollection codes = new UserExceptionCodeCollection();
            Assert.True(codes.LoadUserExceptionCodes(UserExceptionProcessType.LedgerActivity, UserExceptionType.Custom, p_ShowOption).IsSuccess);
            return codes.Select(c => c.Code).OrderBy(c => c, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void ShowOptions_SplitTheCodesAtToday()
        {
            // These four codes pin where the boundaries fall. Option 3 keeps codes that started by
            // today and expire today, later or never. Option 2 keeps those that expired before
            // today, and option 1 those that start after today. The seeded LDG-ADJ and LDG-OLD
            // fall into options 3 and 2.
            DateTime today = DateTime.Today;
            AddLedgerCode("STARTS-TODAY", today, NullDefault.DateTimeDefault);
            AddLedgerCode("EXPIRES-TODAY", today.AddYears(-1), today);
            AddLedgerCode("STARTS-TOMORROW", today.AddDays(1), NullDefault.DateTimeDefault);
            AddLedgerCode("EXPIRED-YESTERDAY", today.AddYears(-1), today.AddDays(-1));

            Assert.Equal(new[] { "EXPIRES-TODAY", "LDG-ADJ", "STARTS-TODAY" }, LedgerCodes(3));
            Assert.Equal(new[] { "EXPIRED-YESTERDAY", "LDG-OLD" }, LedgerCodes(2));
            Assert.Equal(new[] { "STARTS-TOMORROW" }, LedgerCodes(1));
        }

        [Fact]
        public void ValidateUserExceptionCode_FindsTheCodeUnderAnotherKeyOnly()
        {
            UserExceptionCodeCollection codes = new UserExceptionCodeCollection();
            bool exists = false;

            // APP-REV checked against its own key 6 is no clash; with no key it counts as
            // existing. The ref flag is overwritten by every call, so it reads false again for an
            // unknown code.
            codes.ValidateUserExceptionCode(6, "APP-REV", ref exists);
            Assert.False(exists);
            codes.ValidateUserExceptionCode(NullDefault.IntDefault, "APP-REV", ref exists);
            Assert.True(exists);
            codes.ValidateUserExceptionCode(NullDefault.IntDefault, "APP-NONE", ref exists);
            Assert.False(exists);
        }

        [Fact]
        public void AddUserExceptionCode_TakesTheNextKey_AndStoresItsFormula()
        {
            UserExceptionCode added = new UserExceptionCode { Code = "PAY-NEW", ProcessType = UserExceptionProcessType.Payment, TypeIndicator = UserExceptionType.Custom };
            // The handler key is set on the component's Formula before the add, and the load
            // resolves it back to the name Payment Returned.
            added.Formula.HandlerKey = 3;
            Assert.True(added.AddUserExceptionCode().IsSuccess);
            // The new row takes key 15, the next key after the seeded codes.
            Assert.Equal(15, added.UserExceptionCodeKey);

            UserExceptionCode loaded = new UserExceptionCode { UserExceptionCodeKey = 15 };
            Result result = loaded.LoadByKey();
            Assert.False(result.IsNoDataFound);
            Assert.Equal("PAY-NEW", loaded.Code);
            Assert.Equal(UserExceptionProcessType.Payment, loaded.ProcessType);
            // An expire date that was never set comes back as the DateTime default.
            Assert.Equal(NullDefault.DateTimeDefault, loaded.ExpireDate);
            Assert.Equal("Payment Returned", loaded.Formula.HandlerDisplayName);
        }

        [Fact]
        public void LoadByKey_OfAMissingKey_IsASuccessCarryingNoDataFound()
        {
            // Key 99 has no row, yet the result is a success with IsNoDataFound set.
            Result result = new UserExceptionCode { UserExceptionCodeKey = 99 }.LoadByKey();

            Assert.True(result.IsSuccess);
            Assert.True(result.IsNoDataFound);
        }

        [Fact]
        public void BatchProcessExceptions_LoadByCodeAndByBillType()
        {
            // Setting UserExceptionCode on the collection filters by code key, and each loaded
            // item carries its full code.
            BatchProcessExceptionCollection batchProcesses = new BatchProcessExceptionCollection { UserExceptionCode = 6 };
            Assert.True(batchProcesses.Load().IsSuccess);
            Assert.Equal(new[] { "APP-REV" }, batchProcesses.Select(b => b.UserExceptionCode.Code));

            // Code 7 has no batch processes, so the reused collection comes back empty, which
            // shows that Load drops the earlier items.
            batchProcesses.UserExceptionCode = 7;
            batchProcesses.Load();
            Assert.Empty(batchProcesses);

            // By bill type 2 the exceptions come back in the order shown, which is not sorted by
            // code.
            Assert.True(batchProcesses.LoadBillTypeExceptions(2).IsSuccess);
            Assert.Equal(new[] { "INS-LATE", "AST-MOVE" }, batchProcesses.Select(b => b.UserExceptionCode.Code));
        }
    }
}
