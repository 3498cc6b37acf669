/*
 * Drives the modal dialog that adds or edits one user exception code, which is held as a single
 * IUserExceptionCode component in CompList under the ID "UserExceptionCode". SetDefaultValues
 * creates and registers that component, and a caller then runs InitView to record the action (ADD
 * or MODIFY) and the process type in applet state, set the key and open the dialog. InitialLoad
 * then loads the record by that key and adjusts the controls. On save, the condition formula is
 * resolved to an event handler, the dates and (on add) the code's uniqueness are checked, and the
 * record is written before the dialog closes. The formula can also be picked from
 * UserExceptionCodeFormulaPopUpApplet, whose returned grid state fills in the formula's handler
 * key and name.
 */
namespace Welririx.Core.BatchProcessing
{
	using System;
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;

	public class UserExceptionCodeCommonApplet : Welririx.UI.Web.ChildVisualApplet
    {
        #region Result codes
        /// <summary>
        /// Result codes for the Result objects built here: NULLComponent when a component is
        /// missing, FAILEDLoad when the duplicate-code lookup fails, and FAILEDOperation for a
        /// rejected formula, a failed formula validation or a rejected save.
        /// </summary>
        public struct ResultCodesApplet {

            public static long NULLComponent = 0;
            public static long FAILEDLoad = 1;
            public static long FAILEDOperation = 2;
        }

        #endregion

        #region Constants

        // User Exception defined Component 
        private const string m_USEREXCEPTIONCODE = "UserExceptionCode";

        // Monikers
        private const string m_USEREXCEPTIONCODECOLLECTIONMoniker = "Welririx.Core.BatchProcessing.UserExceptionCodeCollection";
		/// <summary>
		/// Business component created by SetDefaultValues; every later method finds it through
		/// CompList by m_USEREXCEPTIONCODE rather than creating its own.
		/// </summary>
		private const string m_USEREXCEPTIONCODEMoniker = "Welririx.Core.BatchProcessing.UserExceptionCode";
        /// <summary>
        /// Owner moniker under which formula handlers are listed and resolved; it is passed both to
        /// the formula popup and to AppletUtilities.ValidateFormula, so the popup's list and the
        /// typed-name check search the same handlers.
        /// </summary>
        private const string m_FORFORMULA_USEREXCEPTIONCODEMoniker = "Welririx.Billing.UserExceptionCode";

        // Applet name
        private const string m_FORMULAEDITORPOPUPApplet = "Welririx.Core.BatchProcessing.UserExceptionCodeFormulaPopUpApplet";

        // Page url
        private const string m_PAGE = "/UserExceptionCodeCommon.aspx";

        // Control names and settings
        private const string m_EXPIREDATEEditBox = "ebExpireDate";
        /// <summary>
        /// Hidden and made optional for codes whose type is Calculated, in EnableDisableControls.
        /// </summary>
        private const string m_CALCULATIONeditbox = "ebCalculation";
        /// <summary>
        /// The code and description boxes are enabled only when adding, and they are addressed
        /// through GetDecoratedName.
        /// </summary>
        private const string m_CODEeditbox = "ebCode";
        private const string m_DESCRIPTIONeditbox = "ebDescription";
        /// <summary>
        /// Width and height of the modal window that InitView opens.
        /// </summary>
        private const int m_iWidth = 550;
        private const int m_iHeight = 325;
        /// <summary>
        /// Title handed to the formula popup, which uses it as its window title because it is not
        /// the empty default.
        /// </summary>
        private const string m_FormulaPopUp = "Formula popup";

        private const string m_ACTION = "ADD";

        // State variable names
        private const string m_PROCESSTYPE = "ProcessType";
        #endregion

        #region Enum

        /// <summary>
        /// "ADD" serves two roles: it is the name of the state variable holding the action, and it
        /// is the value stored there for a new record.
        /// </summary>
        private const string m_ADD = "ADD";
        /// <summary>
        /// Stored under the m_ADD state variable when InitView receives a real key, which makes
        /// SaveUserExceptionCode update rather than insert.
        /// </summary>
        private const string m_MODIFY = "MODIFY";
        #endregion

        #region Overrides

        /// <summary>
        /// PagePath combined with "/UserExceptionCodeCommon.aspx", which is the page InitView opens
        /// in the modal window.
        /// </summary>
        protected override string PageUrl { get { return PagePath + m_PAGE; } }
        /// <summary>
        /// Modal window title; InitView changes it only for Custom exception types, and otherwise
        /// it keeps whatever value the field already holds.
        /// </summary>
        private string m_sModalWindowName = "Common Exception";
        #endregion

        #region Applet
        /// <summary>
        /// Default Constructor
        /// </summary>
        public UserExceptionCodeCommonApplet()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// The component is registered only if the base defaults succeed and the moniker yields an
        /// IUserExceptionCode. If it is not registered, InitView, InitialLoad and the save path
        /// later report NULLComponent instead.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;

            result += base.SetDefaultValues();

            if (result.IsSuccess)
            {
                IUserExceptionCode objUserExceptionCode = NewComponent(m_USEREXCEPTIONCODEMoniker, CurrentUser) as IUserExceptionCode;
                if (objUserExceptionCode != null)
                    CompList.Add(objUserExceptionCode, m_USEREXCEPTIONCODE);
                
            }
            return result;
        }

		/// <summary> 
		/// Clean up state variables.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
            // Clears the action stored under the "ADD" state name, so a later dialog does not
            // inherit ADD or MODIFY from this one.
            ClearStateValue(m_ADD);
            ClearStateValue(m_PROCESSTYPE);
            
            base.CleanUpStateSettings();
		}


        /// <summary>
        /// Must run after SetDefaultValues, because it writes the key into the component already in
        /// CompList. Passing NullDefault.IntDefault as the key means a new record (ADD); any other
        /// key means MODIFY.
        /// </summary>
        public Result InitView(int p_iUserExceptionCodeKey, UserExceptionProcessType p_eProcessType
			, UserExceptionType p_eExceptionType)
        {
			Result result = Result.Success;

			if (p_iUserExceptionCodeKey != NullDefault.IntDefault)
			{
                SaveStateValue(m_ADD, m_MODIFY);
			}
			else
			{
				SaveStateValue(m_ADD, m_ADD);
			}

			// SetMethodSigName reads this process type back, and SaveUserExceptionCode stamps it
			// onto a newly added code.
			SaveStateValue(m_PROCESSTYPE, p_eProcessType);

            IUserExceptionCode objUserExceptionCode = CompList.GetByID(m_USEREXCEPTIONCODE) as IUserExceptionCode;
            if (objUserExceptionCode != null)
            {
                objUserExceptionCode.UserExceptionCodeKey = p_iUserExceptionCodeKey;
            }
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					"objUserExceptionCode found null in initView()");
			}

			// The dialog opens only if the component was found; otherwise the NULLComponent error
			// is returned and no window opens.
			if (result.IsSuccess) 
			{

				if (p_eExceptionType == UserExceptionType.Custom)
					m_sModalWindowName = "Custom Exception";

				result += OpenModalWindow(PageUrl, m_iWidth, m_iHeight,
					this.m_sModalWindowName);
			}

			return result;
        }

    

        /// <summary>
        /// Loads the record with the key that InitView set, then adjusts the controls for the
        /// loaded TypeIndicator. The control changes are skipped if the base load or LoadByKey
        /// fails.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;

            result += base.InitialLoad();

            if (result.IsSuccess)
            {
                IUserExceptionCode objUserExceptionCode = CompList.GetByID(m_USEREXCEPTIONCODE) as IUserExceptionCode;
                if (objUserExceptionCode != null)
                {
                    result += objUserExceptionCode.LoadByKey();
                    if (result.IsSuccess)
                    {
                        result += EnableDisableControls(objUserExceptionCode.TypeIndicator);
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                        "objUserExceptionCode found null in InitialLoad()");
                }
            }
            return result;
        }

     
        /// <summary>
        /// If ValidatePageControls fails, the method returns Success without checking, saving or
        /// closing, so the dialog stays open. Otherwise the formula check, the save and the close
        /// run in that order, and each runs only if everything before it succeeded.
        /// </summary>
        public Result OnClickSaveUserExceptionCode()
		{
			Result result = Result.Success;

            if (ValidatePageControls())
            {
                IUserExceptionCode objUserExceptionCode =  (IUserExceptionCode)CompList.GetByID(m_USEREXCEPTIONCODE);
                if (objUserExceptionCode != null)
                {
                    // A new code is saved as custom, so its formula is checked as well; an
                    // unknown formula fails the check and nothing is saved.
                    if (objUserExceptionCode.TypeIndicator != UserExceptionType.Calculated)
                    {
                        result += OnConditionFormulaChange();
                    }

                    if (result.IsSuccess)
                    {
                        result += SaveUserExceptionCode();
                    }

                    if (result.IsSuccess)
                    {
                        result += CloseModalView();
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, Strings.LoadLocalString("ManageUserExceptionCodeApplet_OnClickSaveNullObj"));
                }
            }
			return result;
        }

        /// <summary>
        /// A blank or whitespace-only formula name clears the formula instead of validating it. For
        /// example, "  " trims to length 0, so Formula.Clear() runs and no handler lookup happens.
        /// </summary>
        public Result OnConditionFormulaChange()
        {
            Result result = Result.Success;

            bool bInvalidCustomExceptionCode = false;
            IUserExceptionCode objUserExceptionCode = (IUserExceptionCode)CompList.GetByID(m_USEREXCEPTIONCODE);
            if (objUserExceptionCode != null)
            {
                // ValidateConditionFormula reports an unknown name through the flag and a
                // validation message, not through a failed result; this method turns that flag
                // into an error.
                if (objUserExceptionCode.Formula.HandlerDisplayName.Trim().Length > 0)
                {
                    // Note: objUserExceptionCode - ByRef 
                    result += ValidateConditionFormula(ref objUserExceptionCode, ref bInvalidCustomExceptionCode);

                    // An unknown formula fails where the process type has formulas to choose from.
                    if (bInvalidCustomExceptionCode && SetMethodSigName().Length > 0)
                    {
                        result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, Strings.LoadLocalString("ManageUserExceptionCodeApplet_OnConditionFormulaChangeInvalidFormula"));
                    }
                }
                else
                {
                    // Clear() resets the whole formula, including any handler key left over from
                    // an earlier pick.
                    result += objUserExceptionCode.Formula.Clear();
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, Strings.LoadLocalString("ManageUserExceptionCodeApplet_OnConditionFormulaChangeNullComponent"));
            }
            return result;
        }

        /// <summary>
        /// The six arguments match UserExceptionCodeFormulaPopUpApplet.InitView in order: owner
        /// moniker, event name (the process type's formula signature), popup title, and add, update
        /// and delete access IDs. The three access IDs are 0 here.
        /// </summary>
        public Result OnConditionFormulaPopup()
        {
            Result result = Result.Success;

            object[] args = new object[6];
            args[0] = m_FORFORMULA_USEREXCEPTIONCODEMoniker;
            args[1] = SetMethodSigName();
            args[2] = m_FormulaPopUp;
            args[3] = 0;
            args[4] = 0;
            args[5] = 0;

            // The popup returns its grid state through OnCloseConditionFormulaPopup when it
            // closes.
            result += CallChildApplet(m_FORMULAEDITORPOPUPApplet, new EventDelegate(OnCloseConditionFormulaPopup), args);

            return result;

        }

        /// <summary>
        /// The popup's select and double-click actions close it with its GridState as the first
        /// argument. Any other argument shape, or a state with no SelectedKey, leaves the formula
        /// unchanged and returns Success.
        /// </summary>
        public Result OnCloseConditionFormulaPopup(params object[] p_SelectedRecord)
        {
            Result result = Result.Success;

            if (p_SelectedRecord != null && p_SelectedRecord.Length > 0 && p_SelectedRecord[0] is GridState)
            {

                GridState objGridState = (GridState)p_SelectedRecord[0];

                if (objGridState != null)
                {
                    if (objGridState.SelectedKey != null)
                    {
                        // SelectedKey comes from the popup grid's key column gcIntName, which
                        // holds the handler key.
                        int iKey = Converter.CastToInt(objGridState.SelectedKey);
                        //when user selects value from the popup
                        IUserExceptionCode objUserExceptionCode = CompList.GetByID(m_USEREXCEPTIONCODE) as IUserExceptionCode;
                        if (objUserExceptionCode != null)
                        {
                            objUserExceptionCode.Formula.HandlerKey = iKey;
                            // The display name is taken from the first selected row's gcDispName
                            // cell, so the name and the key describe the same handler.
                            objUserExceptionCode.Formula.HandlerDisplayName = Converter.CastToString(objGridState.SelectedRows[0].Cells["gcDispName"].Value);
                        }
                        else
                        {
                            result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, Strings.LoadLocalString("ManageUserExceptionCodeApplet_OnConditionFormulaPopupClosedNullComponent"));
                        }
                    }

                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, Strings.LoadLocalString("ManageUserExceptionCodeApplet_OnConditionFormulaPopupClosedNullGridState"));
                }
            }

            return result;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Order of checks: expiry date first, then a duplicate check on add only, then the write.
        /// Modify skips the duplicate check. A failed check fails the save.
        /// </summary>
        private Result SaveUserExceptionCode()
        {
            Result result = Result.Success;

            bool bInvalidExpireDate = false;
            bool bInvalidCustomExceptionCode = false;

            // Holds "ADD" or "MODIFY" as stored by InitView, or the string default if nothing was
            // stored; in that last case neither branch below writes anything.
            string action = GetActionValue();
         
            // validate the fields before save.
            IUserExceptionCode objUserExceptionCode = CompList.GetByID(m_USEREXCEPTIONCODE) as IUserExceptionCode;
            if (objUserExceptionCode != null)
            {
                //Validate effective And Expire date
                result += ValidateExpireDate(objUserExceptionCode.EffectiveDate,
                    objUserExceptionCode.ExpireDate, out bInvalidExpireDate);

                if (result.IsSuccess && !bInvalidExpireDate)
                {
                    // Before insert, the record's process type comes from state and its type is
                    // forced to Custom, whatever values were loaded or entered.
                    if (action.Equals(m_ADD))
                    {
                        //Validate Code that it does not exist
                        result += ValidateCustomExceptionCode(objUserExceptionCode.UserExceptionCodeKey, objUserExceptionCode.Code, ref bInvalidCustomExceptionCode);

                        if (result.IsSuccess && !bInvalidCustomExceptionCode)
                        {
                            objUserExceptionCode.ProcessType = (UserExceptionProcessType)GetStateValue(m_PROCESSTYPE);
                            objUserExceptionCode.TypeIndicator = UserExceptionType.Custom;
                            result += objUserExceptionCode.AddUserExceptionCode();
                        }
                    }
                    else if (action.Equals(m_MODIFY))
                    {
                        result += objUserExceptionCode.UpdateUserExceptionCode();
                    }
                }

                // Adds an error on top of the message already shown by the failed check, so
                // OnClickSaveUserExceptionCode does not close the dialog.
                if (bInvalidExpireDate || bInvalidCustomExceptionCode)
                {
                    result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, Strings.LoadLocalString("ManageUserExceptionCodeApplet_SaveUserExceptionCodeInvalid"));
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, Strings.LoadLocalString("ManageUserExceptionCodeApplet_OnClickSaveNullComponent"));
            }

            return result;
        }

        /// <summary>
        /// An expiry equal to the effective date passes, because only Compare &lt; 0 is rejected;
        /// for example, an expiry one day before the effective date fails. An expiry equal to
        /// DateTimeDefault counts as no expiry and is never checked.
        /// </summary>
        private Result ValidateExpireDate(DateTime p_dEffectiveDate, DateTime p_dExpireDate,
            out bool p_bInvalidExpireDate)
        {
            Result result = Result.Success;

            p_bInvalidExpireDate = false;

            if (p_dExpireDate != NullDefault.DateTimeDefault)
            {
                if (DateTime.Compare(p_dExpireDate, p_dEffectiveDate) < 0)
                {
                    // The message is attached to the expiry date box, so it appears next to that
                    // field.
                    result += DisplayMessage("InValidExpireDate", m_EXPIREDATEEditBox);
                    p_bInvalidExpireDate = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Uses a new collection component for each call to ask whether the code already exists.
        /// The record key is passed along with the code; on add that key is the IntDefault value
        /// set by InitView.
        /// </summary>
        private Result ValidateCustomExceptionCode(int p_iUserExceptionCodeKey, 
            string p_sUserExceptionCode, ref bool p_bInvalidCustomExceptionCode)
        {
            Result result = Result.Success;

            IUserExceptionCodeCollection objUserExceptionCodeCol = NewComponent(m_USEREXCEPTIONCODECOLLECTIONMoniker, 
                CurrentUser) as IUserExceptionCodeCollection;

            if (objUserExceptionCodeCol != null)
            {
                bool bcustomExceptionCodeExist = false;

                result += objUserExceptionCodeCol.ValidateUserExceptionCode(p_iUserExceptionCodeKey,
                    p_sUserExceptionCode, ref bcustomExceptionCodeExist);

                if (result.IsSuccess)
                {
                    if (bcustomExceptionCodeExist ==true)
                    {
                        // The message is shown with the empty control ID, so it is not attached to
                        // a particular field.
                        result += DisplayMessage("RecordAlreadyExists", NullDefault.StringDefault);
                        p_bInvalidCustomExceptionCode = bcustomExceptionCodeExist;
                    }
                }
                else
                {
                    // The lookup's own failure is already in result; this adds an applet-level
                    // FAILEDLoad error to it.
                    result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, Strings.LoadLocalString("ManageUserExceptionCodeApplet_ValidateCustomExceptionCodeLoadUserExceptionCodeFailed"));
                }
               
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, Strings.LoadLocalString("ManageUserExceptionCodeApplet_ValidateCustomExceptionCodeCreateComponentUserExceptionCodeCollectionFailed"));
            }
            
            return result;
        }

        /// <summary>
        /// Resolves the typed formula name to a handler for this process type's method signature.
        /// Only keys above 0 are accepted; a name with no handler gives IntDefault, which is invalid.
        /// </summary>
        private Result ValidateConditionFormula(ref IUserExceptionCode p_objUserExceptionCode, ref bool p_bInvalidCustomExceptionCode)
        {
            Result result = Result.Success;

            string methodName = SetMethodSigName();
            int handlerKey = NullDefault.IntDefault;
            string handlerDisplayName = NullDefault.StringDefault;

            Welririx.Billing.AppletUtilities util = new Welririx.Billing.AppletUtilities();
            result += util.ValidateFormula(
                CurrentUser,
                m_FORFORMULA_USEREXCEPTIONCODEMoniker,
                methodName,
                p_objUserExceptionCode.Formula.HandlerDisplayName,
                out handlerKey,
                out handlerDisplayName);

            // On success the returned display name replaces what was typed, so the stored name
            // matches the handler's own name.
            if (result.IsSuccess)
            {
                if (handlerKey > 0)
                {
                    p_objUserExceptionCode.Formula.HandlerKey = handlerKey;
                    p_objUserExceptionCode.Formula.HandlerDisplayName = handlerDisplayName;
                }
                else
                {
                    result += DisplayMessage("InValidConditionFormula", NullDefault.StringDefault);
                    p_bInvalidCustomExceptionCode = true;
                }
            }
            else
            {
                // Reports that the lookup call itself failed, which is a different case from a
                // name that resolved to no handler.
                result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, Strings.LoadLocalString("ManageUserExceptionCodeApplet_ValidateConditionFormulaFailFormulaValidation"));
            }

            return result;
        }
         

        /// <summary>
        /// Used to set the method name or method Signature in the FormulaSearchPopUp applet call
        /// base on the process type in the session variable
        /// </summary>
        /// <returns>method signature name corresponding to the session variable</returns>
        private string SetMethodSigName()
        {
            string methodName = NullDefault.StringDefault;

            object val = null;
            GetSessionStateValue(m_PROCESSTYPE, "int", out val);

            int typeCheck = Converter.CastToInt(val);

            switch (typeCheck)
            {
                case (int)UserExceptionProcessType.CreateBills:
                        methodName = "CreateBillsUserExceptionFormula";
                        break;
                case (int)UserExceptionProcessType.Delinquent:
                        methodName = "DelinquentUserExceptionFormula";
                        break;
                case (int)UserExceptionProcessType.DirectDebit:
                        methodName = "DirectDebitUserExceptionFormula";
                        break;
                case (int)UserExceptionProcessType.Payment:
                    methodName = "PaymentUserExceptionFormula";
                        break;
                case (int)UserExceptionProcessType.Penalty:
                        methodName = "PenaltyUserExceptionFormula";
                        break;
            }
            return methodName;
        }


        /// <summary>
        /// Disable/Enable the controls base on the custom exception indicator
        /// and action(Add or Modify)
        /// </summary>
        /// <param name="p_eTypeIndicator">type of user defined exception: Calculated(1)
        /// and Custom(2)</param>
        private Result EnableDisableControls(UserExceptionType p_eTypeIndicator)
        {
            Result result = Result.Success;

            object val = null;
            GetSessionStateValue(m_ADD, "str", out val);
            string action = Converter.CastToString(val);
            
            if (p_eTypeIndicator == UserExceptionType.Calculated)
            {
                result += SetControlAttribute(m_CALCULATIONeditbox, "Required", false);
                result += SetControlAttribute(m_CALCULATIONeditbox, "Visible", false);
            }

            // The code and description boxes are enabled only for a new record; the calculation
            // box is hidden only for Calculated codes, whatever the action.
            if (result.IsSuccess && action.Equals(m_ADD))
            {
                result += EnableControl(GetDecoratedName(m_CODEeditbox), true);
                result += EnableControl(GetDecoratedName(m_DESCRIPTIONeditbox), true);
            }

            return result;
        }

        private string GetActionValue()
        {
            object val = null;
            GetSessionStateValue(m_ADD, "str", out val);

            return Converter.CastToString(val);
        }

        /// <summary>
        /// Loads the localized text for the message ID and queues a CmdSetValidationMsg for the
        /// given control. If the text cannot be loaded, no command is queued and the load failure
        /// is returned.
        /// </summary>
        private Result DisplayMessage(string p_sMsgID, string p_sControlID)
        {
            Result result = Result.Success;

            string sMsgValue = NullDefault.StringDefault;
            result += Strings.LoadLocalString(ref sMsgValue, this, p_sMsgID);
            
            if (result.IsSuccess)
            {
                result += Page.AddCommand(new CmdSetValidationMsg(p_sControlID, sMsgValue));
            }
            return result;
        }

        /// <summary>
        /// Gets the value of a State variable of a give dataType
        /// </summary>
        /// <param name="p_SessionVarName">State variable name</param>
        /// <param name="p_DataType">datatype of the state variable if not of type string</param>
        /// <param name="p_objValue">actual value of the state variable</param>
        private void GetSessionStateValue(string p_SessionVarName, string p_DataType, out object p_objValue)
        {

            object val = null;
            object retval = null;
            switch (p_DataType)
            {
                case "dt":
                    val = NullDefault.DateTimeDefault;
                    break;
                case "str":
                    val = NullDefault.StringDefault;
                    break;
                case "int":
                    val = NullDefault.IntDefault;
                    break;
            }
            
            retval = GetStateValue(p_SessionVarName);
            
            if (retval != null)
            {
                val = retval;
            }
            p_objValue = val;
        }

        #endregion

    }
}
