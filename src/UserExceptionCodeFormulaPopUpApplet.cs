/*
 * Runs a popup that lists the event handlers (formulas) attached to one event of one business
 * component and returns the chosen handler's grid state to the calling applet. InitView stores the
 * owner moniker, event name and three access IDs in applet state and opens the page, and
 * InitialLoad then fills the grid from those stored values. Select and double-click close the
 * popup with the grid state. New and edit open the code event applet and reload the grid when it
 * closes, and delete removes a handler inside a transaction.
 */
namespace Welririx.Core.BatchProcessing
{

	using System;
	using System.Data;
    using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;

    public class UserExceptionCodeFormulaPopUpApplet : Welririx.UI.Web.ChildVisualApplet
	{
        #region Result codes
        /// <summary>
        /// FAILOperation and FAILLoad are constants, while NULLComponent is a static field like the
        /// parent applet's codes; each value is used as the code of a Result built in this applet.
        /// </summary>
        public struct ResultCodesApplet {

            public const long FAILOperation = 1;
            public const long FAILLoad = 2;
            public static long NULLComponent = 0;
        }

        #endregion

        #region Constants

        // Monikers
        public const string m_HANSENEVENTMoniker = "Welririx.Core.WelririxEvent";

        /// <summary>
        /// Used only by OnClickDeleteFormula, to load and delete one handler by key.
        /// </summary>
        public const string m_EVENTHANDLERMoniker = "Welririx.Core.EventHandler";

        // Applet name
        public const string m_CODEEVENTApplet = "Welririx.EventMaintenance.CodeEventApplet";

        // Page url
        public const string m_PAGE = "UserExceptionCodeFormulaPopUp.aspx";

        //Control names
        public const string m_GRIDFORMULA = "grdFormula";
   
        /// <summary>
        /// State variable names. InitView writes all five, LoadGridForFormulaPopUp and the new/edit
        /// handlers read them, and CleanUpStateSettings clears them.
        /// </summary>
        public const string m_ADDACCESS = "AddAccess";
        public const string m_UPDATEACCESS = "UpdAccess";
        public const string m_DELETEACCESS = "DeleteAccess";
        public const string m_OWNER = "Owner";
        public const string m_EVTNAME = "EvtName";

		//page width and height
		private const int m_PAGE_WIDTH = 600;
		private const int m_PAGE_HEIGHT = 437;

        #endregion

        #region overrides
        /// <summary>
        /// m_PAGE has no leading slash, so the separator is added here.
        /// </summary>
        protected override string PageUrl { get { return PagePath + "/" + m_PAGE; } }

        #endregion

        #region Methods

        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;

            result += base.SetDefaultValues();

            return result;
        }

        protected override void CleanUpStateSettings()
		{
            ClearStateValue(m_OWNER);
			ClearStateValue(m_EVTNAME);

			ClearStateValue(m_ADDACCESS);
			ClearStateValue(m_UPDATEACCESS);
			ClearStateValue(m_DELETEACCESS);

			base.CleanUpStateSettings();
		}


        /// <summary>
        /// The state is saved before the window opens, so InitialLoad can read the owner, event and
        /// access values. A title equal to the empty default is replaced with "Formula Popup".
        /// </summary>
        public Result InitView(string p_Owner, string p_EvtName,
			string p_PopupTitle
			, int p_AddAccess, int p_UpdateAccess, int p_DeleteAccess)
        {
            Result result = Result.Success;

			SaveStateValue(m_ADDACCESS, p_AddAccess);
			SaveStateValue(m_UPDATEACCESS, p_UpdateAccess);
			SaveStateValue(m_DELETEACCESS, p_DeleteAccess);

			SaveStateValue(m_OWNER, p_Owner);
			SaveStateValue(m_EVTNAME, p_EvtName);

            if (!p_PopupTitle.Equals(NullDefault.StringDefault))
				result = OpenModalWindow(this.PageUrl, m_PAGE_WIDTH, m_PAGE_HEIGHT,
				p_PopupTitle);
			else
				result = OpenModalWindow(this.PageUrl, m_PAGE_WIDTH, m_PAGE_HEIGHT,
					"Formula Popup");

            return result;
        }

        

        protected override Result InitialLoad()
        {
            Result result = Result.Success;

            result += LoadGridForFormulaPopUp();

            return result;
        }

        

        /// <summary>
        /// Opens the code event editor for the same owner and event, passing the row key as the
        /// extra argument; the grid is reloaded when the editor closes.
        /// </summary>
        public Result OnClickEditFormula(string p_Key)
        {
            Result result = Result.Success;

            object basicObj = null;
            GetSessionStateValue(m_OWNER, "str", out basicObj);
            string owner = Converter.CastToString(basicObj);

            GetSessionStateValue(m_EVTNAME, "str", out basicObj);
            string eventName = Converter.CastToString(basicObj);

            result += CallChildApplet(m_CODEEVENTApplet, new EventDelegate(OnCloseFormulaManipulationWindow),
				owner, eventName, "component", string.Empty,
                p_Key);

            return result;
        }

        /// <summary>
        /// Same call as editing, but without a key, so the child applet receives no handler to
        /// edit.
        /// </summary>
        public Result OnClickNewFormula()
        {
            Result result = Result.Success;

            object basicObj = null;
            GetSessionStateValue(m_OWNER, "str", out basicObj);
            string owner = Converter.CastToString(basicObj);
            
            GetSessionStateValue(m_EVTNAME, "str", out basicObj);
            string eventName = Converter.CastToString(basicObj);

            result += CallChildApplet(m_CODEEVENTApplet, new EventDelegate(OnCloseFormulaManipulationWindow),
				owner, eventName, "component");

            return result;
        }

        /// <summary>
        /// Returns the current grid state, including SelectedKey and the selected rows, to the
        /// parent's close callback. If the grid has no state, nothing happens and the popup stays
        /// open.
        /// </summary>
        public Result OnNavigationSelect()
        {
            Result result = Result.Success;
            GridState objGridState = (GridState)GetControlValue(m_GRIDFORMULA);
            if (objGridState != null)
            {
                result += CloseModalView(objGridState);
            }
            return result;
        }

        /// <summary>
        /// Same result as OnNavigationSelect, so a double-click on a row returns it as if it were
        /// selected.
        /// </summary>
        public Result OnDblClickGrid()
        {
            Result result = Result.Success;
            GridState objGridState = (GridState)GetControlValue(m_GRIDFORMULA);
            if (objGridState != null)
            {
                result += CloseModalView(objGridState);
            }
            return result;
        }

        /// <summary>
        /// Only the first entry of DeletedKeys is deleted. The handler is loaded first, and any
        /// failure after a successful load, including in BeginTransaction itself, leads to
        /// RollBackTransaction instead of a commit.
        /// </summary>
        public Result OnClickDeleteFormula()
        {
            Result result = Result.Success;

            GridState objGridState = (GridState)GetControlValue(m_GRIDFORMULA);

            int deleteKey = Converter.CastToInt(objGridState.DeletedKeys[0]);

            IEventHandler eventHandler = NewComponent(m_EVENTHANDLERMoniker, CurrentUser) as IEventHandler;

            if (eventHandler != null)
            {
                eventHandler.HandlerKey = deleteKey;
                result += eventHandler.Load();

                if (result.IsSuccess)
                {
                    result += eventHandler.BeginTransaction();
                    if (result.IsSuccess)
                    {
                        result += eventHandler.Delete();
                    }

                    if (result.IsSuccess)
                    {
                        result += eventHandler.CommitTransaction();
                    }
                    else
                    {
                        result += eventHandler.RollBackTransaction();
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.FAILOperation,
                        ResultSeverity.Error,
                        "Load Failed for Component in OnDeleteCalculation().");
                }
            }
           	else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					"NULL Component in CompList in OnDeleteCalculation().");
			}

            return result;
        }


        /// <summary>
        /// Its parameters are ignored; it only reloads the grid so that added or edited handlers
        /// appear.
        /// </summary>
        public Result OnCloseFormulaManipulationWindow(params object[] p_parms)
        {
            Result result = Result.Success;

            result += LoadGridForFormulaPopUp();

            return result;

        }

        #endregion

        #region Private methods
        /// <summary>
		/// Load Grid for Formula Popup Applet
		/// </summary>
		private Result LoadGridForFormulaPopUp()
		{
            Result result = Result.Success;
            
            object objBasic = null;
            GetSessionStateValue(m_OWNER, "str", out objBasic);
            string owner = Converter.CastToString(objBasic);

            GetSessionStateValue(m_EVTNAME, "str", out objBasic);
            string eventName = Converter.CastToString(objBasic);
			
			// Build the datatable for loading data into grid
			DataTable dt = new DataTable();
			dt.Columns.Add("gcDispName");
            dt.Columns.Add("gcIntName");
			   
			// Load the WelririxEvent Component
			IWelririxEvent welririxEvent = NewComponent(m_HANSENEVENTMoniker, CurrentUser) as IWelririxEvent;

			if (welririxEvent != null) 
			{
				welririxEvent.ProductFamilyName = Moniker.GetFamilyName(owner);
				welririxEvent.BusinessObjectName = Moniker.GetCompName(owner);
				welririxEvent.Name = eventName;

				result += welririxEvent.Load();

                if (result.IsSuccess)
                {
                    IEventHandlerCollection associatedEvents = welririxEvent.AssociatedEvents;

                    if (associatedEvents != null)
                    {
                        foreach (IEventHandler item in associatedEvents)
                        {
                            DataRow row = dt.NewRow();

                            row["gcIntName"] = item.HandlerKey;
                            row["gcDispName"] = item.HandlerDisplayName;

                            dt.Rows.Add(row);
                        }
                        // Add Grid Data
                        Grid gridSearchResult = (Grid)FindControl(m_GRIDFORMULA);

                        // When the grid control exists, its key column is set to gcIntName, which
                        // is why the parent reads SelectedKey as a handler key; the access IDs
                        // come from state, where the parent stored 0 for each.
                        if (gridSearchResult != null)
                        {
                            GetSessionStateValue(m_ADDACCESS, "i", out objBasic);
                            int addAccess = Converter.CastToInt(objBasic);
                            GetSessionStateValue(m_UPDATEACCESS, "i", out objBasic);
                            int updAccess = Converter.CastToInt(objBasic);
                            GetSessionStateValue(m_DELETEACCESS, "i", out objBasic);
                            int delAccess = Converter.CastToInt(objBasic);

                            gridSearchResult.KeyColumn = "gcIntName";
                            gridSearchResult.AddAccessID = addAccess;
                            gridSearchResult.EditAccessID = updAccess;
                            gridSearchResult.DeleteAccessID = delAccess;

                            gridSearchResult.AddData(dt, false);
                        }
                        else
                        {
                            // Without the control, the rows are added to the grid's stored state
                            // instead.
                            GridState objGridState = (GridState)GetControlValue(m_GRIDFORMULA);
                            objGridState.AddData(dt, false);
                        }
                    }
                    else
                    {
                        result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                                "NULL Collection Component in CompList in InitialLoad().");
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.FAILLoad, ResultSeverity.Error,
                        "Load Fail InitialLoad().");
                }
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
					case "i":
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
