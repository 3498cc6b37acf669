/*
 * Drives the custom exception code dialog through the shared Host helpers. Each test opens the
 * seeded Payment custom code and posts lines that set fields or raise events. It then reads back
 * the applet title, sent output, grid rows and the formula's handler key. The seed holds three
 * Payment formula handlers keyed 1 to 3, and the opened code starts on handler 2, so a refused
 * change shows up as the key staying at 2. Posted lines run in order, so a field value must come
 * before the event that reads it.
 */
namespace Welririx.Core.BatchProcessing.Tests
{
    using Welririx.Core.Business;
    using Welririx.UI.Web;
    using Xunit;

    /// <summary>
    /// The condition formula of the seed's Payment custom code: the check, the popup and the editor.
    /// </summary>
    public class FormulaTests : HostTest
    {
        /// <summary>
        /// Opens the dialog with "14" in the key slot, process "Payment" and kind "Custom", then
        /// posts any lines straight after opening.
        /// </summary>
        private static Host OpenPaymentCode(params string[] p_Lines)
        {
            return Open(m_AllAccess, typeof(UserExceptionCodeCommonApplet).FullName, new object[] { "14", "Payment", "Custom" }, p_Lines);
        }

        /// <summary>
        /// Reads the handler key from the dialog's UserExceptionCode component rather than from the
        /// ebCalculation text, so it shows what the component holds after each event.
        /// </summary>
        private static int FormulaKey(Host p_Host)
        {
            return ((IUserExceptionCode)p_Host.Applet.CompList.GetByID("UserExceptionCode")).Formula.HandlerKey;
        }

        [Fact]
        public void FormulaCheck_LinksTheNamedHandler_AndItsKeyIsSaved()
        {
            // Typing a known display name and raising the change event resolves the name to
            // handler 3.
            Host host = OpenPaymentCode("ebCalculation=Payment Returned", "OnConditionFormulaChange");
            Assert.Equal(3, FormulaKey(host));

            Post(host, "OnClickSaveUserExceptionCode");
            // A successful save closes the dialog and leaves Applet null; reopening shows the
            // stored name, which proves the key was written.
            Assert.Null(host.Applet);
            Assert.Equal("Payment Returned", Text(OpenPaymentCode(), "ebCalculation"));
        }

        [Fact]
        public void FormulaCheck_RefusesUnknownNamesAndTheirSave_AndClearsOnBlank()
        {
            Host host = OpenPaymentCode("ebCalculation=No Such Formula", "OnConditionFormulaChange");
            // An unknown name is reported and the key stays at 2, the handler the code was opened
            // with.
            Assert.Contains("The condition formula is not valid.", Sent(host));
            Assert.Equal(2, FormulaKey(host));

            // The save is refused while the text is invalid, and the dialog stays open.
            Assert.False(Post(host, "OnClickSaveUserExceptionCode").IsSuccess);
            Assert.Equal("Custom Exception", host.Applet.Title);

            Post(host, "ebCalculation=Default Payment Formula", "OnConditionFormulaChange");
            Assert.Equal(1, FormulaKey(host));

            // A blank name clears the link to the int default instead of being refused.
            Post(host, "ebCalculation=", "OnConditionFormulaChange");
            Assert.Equal(NullDefault.IntDefault, FormulaKey(host));

            // An int default in the key slot opens a new code, and an unknown formula refuses that
            // first save as well.
            host = Open(m_AllAccess, typeof(UserExceptionCodeCommonApplet).FullName, new object[] { NullDefault.IntDefault, "Payment", "Custom" },
                "ebCode=PAY-NEW", "ebCalculation=No Such Formula", "OnClickSaveUserExceptionCode");
            Assert.Equal("Custom Exception", host.Applet.Title);
        }

        [Fact]
        public void Pick_LinksTheSelectedHandler()
        {
            // The popup lists the handlers by internal key, in key order.
            Host host = OpenPaymentCode("OnConditionFormulaPopup");
            Assert.Equal("Formula popup", host.Applet.Title);
            Assert.Equal(new[] { "1", "2", "3" }, Rows(host, "grdFormula", "gcIntName"));

            // Double-clicking row 3 returns to the dialog and fills both the key and the display
            // name.
            Post(host, "grdFormula=3", "OnDblClickGrid");
            Assert.Equal("Custom Exception", host.Applet.Title);
            Assert.Equal(3, FormulaKey(host));
            Assert.Equal("Payment Returned", Text(host, "ebCalculation"));
        }

        [Fact]
        public void ClosingThePopupWithNothingSelected_ChangesNothing()
        {
            // Navigating back with nothing selected leaves key 2, and closing the popup directly
            // does the same.
            Host host = OpenPaymentCode("OnConditionFormulaPopup", "OnNavigationSelect");
            Assert.Equal("Custom Exception", host.Applet.Title);
            Assert.Equal(2, FormulaKey(host));

            Post(host, "OnConditionFormulaPopup", "close");
            Assert.Equal(2, FormulaKey(host));
        }

        [Fact]
        public void NewAndEdit_SaveInTheEditor_AndShowInTheGrid()
        {
            // New opens the formula editor, whose title carries the handler type name.
            Host host = OpenPaymentCode("OnConditionFormulaPopup", "OnClickNewFormula");
            Assert.Equal("Formula PaymentUserExceptionFormula", host.Applet.Title);

            Post(host, "ebName=Payment Reversed", "OnClickSave");
            // The grid keeps key order, not name order, so a new handler is appended last and the
            // renamed handler 3 stays third.
            Assert.Equal(new[] { "Default Payment Formula", "Payment Over Limit", "Payment Returned", "Payment Reversed" }, Rows(host, "grdFormula", "gcDispName"));

            // Edit takes the handler key from the event line itself, not from a grid selection.
            Post(host, "OnClickEditFormula 3");
            Assert.Equal("Payment Returned", Text(host, "ebName"));
            Post(host, "ebName=Payment Bounced", "OnClickSave");
            Assert.Equal(new[] { "Default Payment Formula", "Payment Over Limit", "Payment Bounced", "Payment Reversed" }, Rows(host, "grdFormula", "gcDispName"));
        }

        [Fact]
        public void Delete_RemovesTheHandler()
        {
            // The lines run in order, so the popup is closed and reopened after the delete; the
            // fresh list then shows only handlers 1 and 2.
            Host host = OpenPaymentCode("OnConditionFormulaPopup", "grdFormula=-3", "OnClickDeleteFormula", "close", "OnConditionFormulaPopup");

            Assert.Equal(new[] { "1", "2" }, Rows(host, "grdFormula", "gcIntName"));
        }
    }
}
