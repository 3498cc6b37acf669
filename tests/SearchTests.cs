/*
 * Opens the code search popup for a bill type key and reads the Code column after each search.
 * When the bill type has batch process exceptions, the results are limited to their codes.
 * Otherwise every code that meets the typed criteria is listed.
 */
namespace Welririx.Core.BatchProcessing.Tests
{
    using Welririx.UI.Web;
    using Xunit;

    /// <summary>
    /// The search popup, narrowed by a bill type's batch process exceptions.
    /// </summary>
    public class SearchTests : HostTest
    {
        private static Host OpenSearch(string p_BillTypeKey, params string[] p_Lines)
        {
            return Open(m_AllAccess, typeof(UserExceptionCodeSearchPopUpApplet).FullName, new object[] { p_BillTypeKey }, p_Lines);
        }

        [Fact]
        public void Search_ForABillTypeWithBatchExceptions_ListsOnlyTheirCodes()
        {
            Host host = OpenSearch("1", "PerformSearch");
            Assert.Equal(new[] { "APP-REV", "PAY-OVER" }, Rows(host, "gdSearchUserExceptionCode", "Code"));

            // Lowercase pay still matches PAY-OVER, so the code filter ignores case.
            Post(host, "ebSearchCode=pay", "PerformSearch");
            Assert.Equal(new[] { "PAY-OVER" }, Rows(host, "gdSearchUserExceptionCode", "Code"));
        }

        [Fact]
        public void Search_ForABillTypeWithNone_ListsEveryCodeThatMeetsTheCriteria()
        {
            Host host = OpenSearch("3", "PerformSearch");
            Assert.Equal(14, Rows(host, "gdSearchUserExceptionCode", "Code").Length);

            // The description filter narrows the full list to the two asset codes.
            Post(host, "ebSearchDescription=asset", "PerformSearch");
            Assert.Equal(new[] { "AST-VAL", "AST-MOVE" }, Rows(host, "gdSearchUserExceptionCode", "Code"));
        }
    }
}
