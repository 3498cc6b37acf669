using System;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;

namespace Welririx.Core.BatchProcessing
{
	/// <summary>
	/// Search pop-up for User Exception Code.
	/// </summary>
	public class UserExceptionCodeSearchPopUpApplet : Welririx.Search.SearchApplet
	{
		#region Constants

		private const string m_BATCHPROCESSEXCEPTIONMoniker		= "Welririx.Core.BatchProcessing.BatchProcessExceptionCollection";

		private const string m_SVBillTypeKey					= "BillTypeKey";

		private const string m_sProductFamily					= "Core.BatchProcessing";

		private const string m_PAGE = "/UserExceptionCodeSearchPopUp.ascx";

		#endregion

		#region Properties

		protected override string PageUrl
		{
			get
			{
				return this.PagePath + UserExceptionCodeSearchPopUpApplet.m_PAGE;
			}
		}
		#endregion Properties

		#region Constructors

		/// <summary>
		/// Empty constructor.
		/// </summary>
		public UserExceptionCodeSearchPopUpApplet()
		{			
		}

		#endregion Constructors

		#region PublicMethods

		/// <summary>
		/// Saves the bill type whose user exception codes are searched and initializes the view.
		/// </summary>
		/// <param name="p_iBillTypeKey" type="int">
		///		<para>
		///     The key of the bill type whose batch process exceptions limit the search.
		///		</para>
		/// </param>
		public Result InitView(int p_iBillTypeKey)
		{
			Result result = Result.Success;

			//Save the passed variables to state
			this.SaveStateValue(m_SVBillTypeKey, p_iBillTypeKey);

			// The bill type key is saved before the view is initialized so that any search
			// triggered from it can already read the key.
			result += this.InitView(true, true, this.PageUrl);

			return result;
		}

		#endregion PublicMethods

		#region ProtectedMethods

		/// <summary>
		/// Clean up the state values.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			//Clean up the state values that we have saved on the applets internal state.
			base.CleanUpStateSettings();

			// The bill type key is cleared so that a later use of the pop-up does not narrow its
			// search by a stale bill type.
			this.ClearStateValue(m_SVBillTypeKey);
		} 

		/// <summary>
		/// Performs the initial load of the applet.
		/// </summary>
		/// <returns>Result</returns>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;

			result += base.InitialLoad();

			return result;
		}

		/// <summary>
		/// Performs the search, limited to the user exception codes of the batch process exceptions
		/// of the saved bill type when there are any.
		/// </summary>
		/// <returns type="Welririx.Core.Result">
		///		<para>
		/// 	Standard Result object indicating Success or Failure and further information on the result.
		///		</para>
		///		<para>
		///			<see cref="Welririx.Core.Result"/>
		///		</para>
		/// </returns>
		public override Result PerformSearch()
		{
			Result result = Result.Success;
			// The bill type key is read from state, so InitView(int) must have saved it earlier in
			// the pop-up's life.
			int iBillTypeKey = Welririx.Core.Converter.CastToInt(this.GetStateValue(m_SVBillTypeKey));

			ArrayList defaultUserExceptionCodes = new ArrayList();

			//Get the UserExceptionCodeKeys of the batch process exceptions for the saved bill type
			result += this.GetBatchProcessExceptions(iBillTypeKey,
				out defaultUserExceptionCodes);

			//If keys were found, the search is restricted to them; otherwise the normal search is performed.
			if (result.IsSuccess)
			{
				// An empty key list falls back to the unrestricted search instead of building an
				// InList condition with no values.
				if (defaultUserExceptionCodes.Count > 0)
				{
					DBOperativeCollection opCol = new DBOperativeCollection();

					// Only user exception codes whose key appears in the collected list are
					// returned, for example keys 3 and 7 when the bill type has two batch process
					// exceptions.
					opCol.Add(new IDOperativeByCommonID(m_sProductFamily,
						"UserExceptionCode.UserExceptionCodeKey",
						ComparisonOperator.InList,
						defaultUserExceptionCodes));

					result += this.PerformSearchAddingWhereOps(opCol);
				}
				else
				{
					result += base.PerformSearch();
				}
			}

			// When loading the exceptions fails, no search is run and the returned result carries
			// the error.
			return result;
		}

		#endregion ProtectedMethods

		#region PrivateMethods
		
		/// <summary>
		/// Creates the batch process exception collection, loads the exceptions of the bill type
		/// and collects their UserExceptionCodeKeys.
		/// </summary>
		/// <param name="p_iBillTypeKey" type="int">
		///		<para>
		///     Key of the bill type whose batch process exceptions are loaded.
		///		</para>
		/// </param>
		/// <param name="p_arrBatchExceptions" type="out ArrayList">
		///		<para>
		///     The UserExceptionCodeKeys of the loaded batch process exceptions.
		///		</para>
		///	</param>
		/// <returns type="Welririx.Core.Result">
		///		<para>
		/// 	NULLComponent if unable to create the component needed.
		///		</para>
		///		<para>
		///			<see cref="Welririx.Core.Result"/>
		///		</para>
		/// </returns>
		private Result GetBatchProcessExceptions(int p_iBillTypeKey, out ArrayList p_arrBatchExceptions)
		{
			Result result = Result.Success;
			
			//Make sure to instantiate the out value
			p_arrBatchExceptions = new ArrayList();

			// The "as" cast yields null both when creation fails and when the created component is
			// not a batch process exception collection. Either case is reported as NULLComponent.
			IBatchProcessExceptionCollection batchProcessException = this.NewComponent(
				m_BATCHPROCESSEXCEPTIONMoniker,
				this.CurrentUser) as IBatchProcessExceptionCollection;

			if (batchProcessException != null)
			{
				result += batchProcessException.LoadBillTypeExceptions(p_iBillTypeKey);
			}
			else
			{
				result += new Result(this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.FatalError,
					"Unable to create the component in GetBatchProcessExceptions().");
			}

			// The fatal error added when the component could not be created makes this check fail,
			// so the loop never runs over a null collection.
			if (result.IsSuccess)
			{
				foreach (IBatchProcessException batchProcess in batchProcessException)
				{
					p_arrBatchExceptions.Add(batchProcess.UserExceptionCode.UserExceptionCodeKey);
				}
			}
	
			return result;
		}

		#endregion PrivateMethods

		#region Result Codes

		public struct ResultCodesApplet
		{
			public static long NULLComponent;
		}

		#endregion Result Codes
	}
}
