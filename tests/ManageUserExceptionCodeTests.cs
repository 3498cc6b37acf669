/*
 * Exercises the exception codes tree page and the code dialogs it opens. Node IDs take the form
 * process, process_kind and process_kind_codeKey, so 2_2_7 is code key 7 under kind 2 of process
 * 2. Tests select a node by posting trUserException and then raising a menu or expand event.
 * Results are checked through sent commands, the applet title, node lists and, for stored state, a
 * direct LoadByKey on the code. The user passed to Open decides which menus are sent and which
 * actions take effect.
 */
namespace Welririx.Core.BatchProcessing.Tests
{
    using System;
    using Welririx.Core;
    using Welririx.UI.Web;
    using Xunit;

    /// <summary>
    /// The exception codes page and its code dialog, as the start opens them.
    /// </summary>
    public class ManageUserExceptionCodeTests : HostTest
    {
        private static readonly string m_Applet = typeof(ManageUserExceptionCodeApplet).FullName;

        private static Host OpenTree(params string[] p_Lines)
        {
            return Open(m_AllAccess, m_Applet, new object[0], p_Lines);
        }

        /// <summary>
        /// A missing key loads as a success that carries no-data-found, so IsNoDataFound is the
        /// test for whether a row exists.
        /// </summary>
        private static bool Stored(int p_Key)
        {
            return !new UserExceptionCode { UserExceptionCodeKey = p_Key }.LoadByKey().IsNoDataFound;
        }

        [Fact]
        public void Open_AddsTheShownProcessTypesWithTheirTwoKinds()
        {
            Host host = OpenTree();
            string sent = Sent(host);

            Assert.Equal("User Exception Codes", host.Applet.Title);
            Assert.Contains("AddTreeContextMenuCommands trUserException Root []", sent);
            Assert.Equal(new[] { "1", "2", "3", "4" }, Nodes(host, "Root"));
            // Kind _1 nodes offer no menu, while kind _2 nodes offer Create; 3_2 is sent without
            // +children.
            Assert.Matches(@"2 <- 2_1 '\w+' \+children \[\]", sent);
            Assert.Matches(@"2 <- 2_2 '\w+' \+children \[Create User Exception -> OnClickCreateUserException\]", sent);
            Assert.Matches(@"3 <- 3_2 '\w+' \[Create User Exception", sent);
            AssertFieldsHoldControls(host);
        }

        [Fact]
        public void Expand_ListsTheCurrentCodesOfTheKind()
        {
            // Expanding a kind node lists only the codes current today, each labelled with its
            // code and effective date.
            Host host = OpenTree("trUserException=2_2", "OnExpandedStaticNodes");
            Assert.Equal(new[] { "2_2_6", "2_2_7" }, Nodes(host, "2_2"));
            // ToShortDateString builds the expected label in the culture the host runs under.
            Assert.Contains("2_2_6 'APP-REV (" + new DateTime(2020, 6, 1).ToShortDateString()
                + ") ' [Update User Exception -> OnClickOpenUserException; Delete User Exception -> OnClickDeleteUserException]", Sent(host));

            Post(host, "trUserException=2_1", "OnExpandedStaticNodes");
            // System codes under kind _1 get Update but never Delete.
            Assert.Contains("2_1_4 'APP-FEE (" + new DateTime(2020, 1, 1).ToShortDateString() + ") ' [Update User Exception -> OnClickOpenUserException]", Sent(host));

            // Expanding 3_2 fails with FAILEDLoad instead of returning an empty list.
            Result result = Post(host, "trUserException=3_2", "OnExpandedStaticNodes");
            Assert.False(result.IsSuccess);
            Assert.Equal(ManageUserExceptionCodeApplet.ResultCodesApplet.FAILEDLoad, result.Code);
        }

        [Fact]
        public void ShowFilters_ExcludeEachOther_AndPickTheCodesListed()
        {
            // Show expired, set before expanding, replaces the current codes with only the expired
            // ones.
            Host host = OpenTree("cbShowExpire=true", "OnClickShowExpire", "trUserException=2_2", "OnExpandedStaticNodes");
            Assert.Equal(new[] { "2_2_9" }, Nodes(host, "2_2"));

            // Turning on the future filter unchecks the expired filter and resets the tree, so the
            // next expand lists only future codes.
            Post(host, "cbShowFuture=true", "OnClickShowFuture");
            Assert.Contains("ResetNode trUserException Root", Sent(host));
            Assert.Equal("false", Text(host, "cbShowExpire"));
            Post(host, "OnExpandedStaticNodes");
            Assert.Equal(new[] { "2_2_8" }, Nodes(host, "2_2"));

            // Clicking the expired filter while its box is false sends no commands at all.
            Post(host, "OnClickShowExpire");
            Assert.Empty(host.Commands);
            // With both filters off, the list goes back to the current codes.
            Post(host, "cbShowFuture=false", "OnClickShowFuture", "OnExpandedStaticNodes");
            Assert.Equal(new[] { "2_2_6", "2_2_7" }, Nodes(host, "2_2"));
        }

        [Fact]
        public void Create_SavesANewCustomCodeUnderTheKindNode()
        {
            // Create from a kind node opens the custom dialog with code and description editable.
            Host host = OpenTree("trUserException=2_2", "OnClickCreateUserException");
            Assert.Equal("Custom Exception", host.Applet.Title);
            Assert.True(Control(host, "ebCode").Enabled && Control(host, "ebDescription").Enabled);
            AssertFieldsHoldControls(host);

            // The save goes back to the tree and resets it.
            Post(host, "ebCode=APP-NEW2", "ebDescription=New rule", "ebEffectiveDate=2026-01-01", "ebCalculation=None", "OnClickSaveUserExceptionCode");
            Assert.Equal("User Exception Codes", host.Applet.Title);
            Assert.Contains("ResetNode trUserException Root", Sent(host));

            Post(host, "trUserException=2_2", "OnExpandedStaticNodes");
            // The new code takes key 15 and is listed after the existing codes.
            Assert.Equal(new[] { "2_2_6", "2_2_7", "2_2_15" }, Nodes(host, "2_2"));
        }

        [Fact]
        public void Create_RefusesAnEmptyOrExistingCodeAndAnExpiryBeforeTheStart()
        {
            // Saving without a code raises a validation message on ebCode and keeps the dialog
            // open.
            Host host = OpenTree("trUserException=2_2", "OnClickCreateUserException", "ebCalculation=None", "OnClickSaveUserExceptionCode");
            Assert.Contains("SetValidationMsg ebCode: ", Sent(host));
            Assert.Equal("Custom Exception", host.Applet.Title);

            // LDG-BAL already belongs to another row, so the duplicate check refuses it.
            Post(host, "ebCode=LDG-BAL", "OnClickSaveUserExceptionCode");
            Assert.Contains("A user exception code with this code already exists.", Sent(host));
            Assert.Equal("Custom Exception", host.Applet.Title);

            // An expiry one day before the effective date is refused, and nothing is stored under
            // the next key, 15.
            Post(host, "ebCode=APP-NEW2", "ebEffectiveDate=2026-01-01", "ebExpireDate=2025-12-31", "OnClickSaveUserExceptionCode");
            Assert.Contains("SetValidationMsg ebExpireDate: The expire date cannot be before the effective date.", Sent(host));
            Assert.Equal("Custom Exception", host.Applet.Title);
            Assert.False(Stored(15));
        }

        [Fact]
        public void Update_SavesTheChangedExpireDate()
        {
            // Opening an existing code locks its code and description, so only the dates and the
            // formula can change.
            Host host = OpenTree("trUserException=2_2_7", "OnClickOpenUserException");
            Assert.Equal("APP-HOLD", Text(host, "ebCode"));
            Assert.False(Control(host, "ebCode").Enabled || Control(host, "ebDescription").Enabled);

            // Reopening after the save reads the stored date back from the table.
            Post(host, "ebExpireDate=2030-05-01", "ebCalculation=None", "OnClickSaveUserExceptionCode", "OnClickOpenUserException");
            Assert.Equal(new DateTime(2030, 5, 1).ToShortDateString(), Text(host, "ebExpireDate"));
        }

        [Fact]
        public void Update_OfASystemCode_NeedsNoFormula()
        {
            // A system code opens the common dialog with the formula hidden, and it saves without
            // any ebCalculation line.
            Host host = OpenTree("trUserException=2_1_4", "OnClickOpenUserException");
            Assert.Equal("Common Exception", host.Applet.Title);
            Assert.False(Control(host, "ebCalculation").Visible);

            Post(host, "ebExpireDate=2030-05-01", "OnClickSaveUserExceptionCode");
            Assert.Equal("User Exception Codes", host.Applet.Title);
            UserExceptionCode stored = new UserExceptionCode { UserExceptionCodeKey = 4 };
            stored.LoadByKey();
            Assert.Equal(new DateTime(2030, 5, 1), stored.ExpireDate);
        }

        [Fact]
        public void Delete_AsksFirst_AndRemovesTheCodeOnYesOnly()
        {
            // Delete first sends a yes/no box; No keeps the row, and Yes removes it and resets the
            // tree.
            Host host = OpenTree("trUserException=2_2_7", "OnClickDeleteUserException");
            Assert.Contains("ShowMessageBox YesNo User Exception Codes: Delete this user exception code?", Sent(host));

            Post(host, "No");
            Assert.True(Stored(7));

            Post(host, "OnClickDeleteUserException", "Yes");
            Assert.Contains("ResetNode trUserException Root", Sent(host));
            Assert.False(Stored(7));

            // Opening the deleted node afterwards stays on the tree page.
            Post(host, "OnClickOpenUserException");
            Assert.Equal("User Exception Codes", host.Applet.Title);
        }

        [Fact]
        public void Delete_RefusesACodeInUseAndASystemCode()
        {
            // A code used by batch processes gets an OK box instead of the question.
            Host host = OpenTree("trUserException=2_2_6", "OnClickDeleteUserException");
            Assert.Contains("ShowMessageBox OK Line Item Setup: This user exception code is used by batch processes and cannot be deleted.", Sent(host));

            // Forcing the confirm event with Yes afterwards deletes neither code, and for the
            // system code the confirm reports a failure.
            Post(host, "OK", "OnConfirmDeleteExceptionCode Yes", "trUserException=2_1_4", "OnClickDeleteUserException");
            Assert.Contains("ShowMessageBox OK Line Item Setup: A system user exception code cannot be deleted.", Sent(host));
            Assert.False(Post(host, "OK", "OnConfirmDeleteExceptionCode Yes").IsSuccess);
            Assert.True(Stored(6) && Stored(4));
        }

        [Fact]
        public void Access_WithoutDeleteOrCreateRights_LeavesOutThoseMenus_AndDeletesNothing()
        {
            // This user is sent Update but not Delete, and a forced delete leaves code 7 stored.
            Host host = Open(new User(12345, 47250, 47251), m_Applet, new object[0], "trUserException=2_2", "OnExpandedStaticNodes");
            Assert.Contains("Update User Exception", Sent(host));
            Assert.DoesNotContain("Delete User Exception", Sent(host));
            Post(host, "trUserException=2_2_7", "OnClickDeleteUserException", "Yes");
            Assert.True(Stored(7));

            // For this user the kinds of process 2 are still listed, but Create is never sent.
            host = Open(new User(12345, 47251, 47252), m_Applet, new object[0]);
            Assert.Equal(new[] { "2_1", "2_2" }, Nodes(host, "2"));
            Assert.DoesNotContain("Create User Exception", Sent(host));
        }
    }
}
