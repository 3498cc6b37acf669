using System;
using System.Web;
using System.Collections;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Core.BatchProcessing
{

	public class ManageUserExceptionCodeApplet : ChildVisualApplet
	{
		#region Constants
		private const string m_USEREXCEPTIONCODE					= "UserExceptionCode";
		private const string m_USEREXCEPTIONCODES					= "UserExceptionCodes";
				
		private const string m_USEREXCEPTIONCODECOLLECTIONMoniker	= "Welririx.Core.BatchProcessing.UserExceptionCodeCollection";
		private const string m_USEREXCEPTIONCODEMoniker             = "Welririx.Core.BatchProcessing.UserExceptionCode";
		private const string m_BATCHPROCESSESMoniker                = "Welririx.Core.BatchProcessing.BatchProcessExceptionCollection";
		private const string m_USEREXCEPTIONCODEAppletMoniker		= "Welririx.Core.BatchProcessing.UserExceptionCodeCommonApplet";

		private const string m_PAGE									= "/ManageUserExceptionCode.aspx"; 
		private const string m_USEREXCEPTIONTree					= "trUserException";
		private const string m_SHOWExpireCheckBox					= "cbShowExpire";
		private const string m_SHOWFutureCheckBox					= "cbShowFuture";

		// StaticNode ID
		private const string m_ROOT									= "Root";

		private const int m_WIDTH = 645;
		private const int m_HEIGHTCodeAdd = 720;

		private const string m_ACTION = "Action";
		private const string m_ADD = "ADD";
		private const string m_MODIFY = "MODIFY";

		#endregion
		
		#region Moniker Constants
		// Moniker declaration for Security Access
		private const int CreateUserExceptionCodeAccessId = 47250;
		private const int UpdateUserExceptionCodeAccessId = 47251;
		private const int DeleteUserExceptionCodeAccessId = 47252;
		#endregion

		#region Return Code Declaration
		public struct ResultCodesApplet
		{
			#region Constants
			public const long NOControlFound = 5;
			public const long NOTreeState = 7;
			#endregion
			#region Variables
			public static long NULLComponent = 0;
			public static long FAILEDLoad = 1;
			public static long NODataFound = 2;
			public static long NULLObject = 3;
			public static long FAILEDOperation = 4;
			public static long UNABLEToReadResource = 6;
			#endregion
		}
		#endregion

		private enum enumShowOption
		{
			FUTURE_Only = 1, 
			EXPIRED_Only = 2, 
			CURRENT_Only = 3
		}

		public struct ContextMenuAndImageURI
		{
			public string  sUpdateContextMenu;
			public string  sDeleteContextMenu;
			public string  sImageURI;
        };

		#region Applet Overrides
		protected override string PageUrl 
		{
			get 
			{
				return  base.PagePath + m_PAGE;				
			}
		}
		#endregion

		#region Public Methods
		#region Validation Component Construction / Clean Code

		/// <summary>
		/// Cleans up state values that are not to be persisted between applet loads.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			// The stored Action mode (ADD or MODIFY) is cleared so it does not carry over to the
			// next load of the applet.
			this.ClearStateValue(ManageUserExceptionCodeApplet.m_ACTION);			
			base.CleanUpStateSettings();
		}

		/// <summary>
		/// Initial setup for the applet. Generates the tree layout.
		/// </summary>
		/// <returns>Success - Done.</returns>
		/// <returns>Error codes from base.</returns>
		/// <returns>Error codes from NewComponent.</returns>
		/// <returns>Error codes from AddComponent.</returns>
		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;

			// Both components are created only after the base setup succeeds. A component that
			// comes back null is not added, and later lookups by its id report NULLComponent.
			result += base.SetDefaultValues();

			if (result.IsSuccess)
			{
				IUserExceptionCodeCollection userExceptionCodes = base.NewComponent(m_USEREXCEPTIONCODECOLLECTIONMoniker, base.CurrentUser) as IUserExceptionCodeCollection;

				if (userExceptionCodes != null)
				{
					base.CompList.Add(userExceptionCodes, m_USEREXCEPTIONCODES);
				}

				IUserExceptionCode userExceptionCode = base.NewComponent(m_USEREXCEPTIONCODEMoniker, base.CurrentUser) as IUserExceptionCode;

				if (userExceptionCode != null)
				{
					base.CompList.Add(userExceptionCode, m_USEREXCEPTIONCODE);
				}

			}

			return result;
		}
		#endregion


		#region Initialization
		public override Result InitView()
		{	
			Result result = Result.Success;
		
			result += base.SetViewPage(this.PageUrl); 

			return result;
		}
		#endregion

		#region InitialLoad
		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			
			result += base.InitialLoad();

			// Set Page Title
			if (result.IsSuccess)
			{
				result += base.SetViewTabTitle("User Exception Codes");
			}

			// Populate tree
			result += LoadUserExceptionCodes();

			return result;
		}
		#endregion

		#region Designing Tree Node
		/// <summary>
		/// Handles the event when user clicks on the create new user exception option from the tree's context menu.
		/// </summary>		
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from LoadSelectedUserExceptionCodeNode.</c> 
		/// </returns>
		public Result OnClickCreateUserException()
		{
			Result result = Result.Success;

			result += LoadSelectedUserExceptionNode("CREATE");

			return result ;
		}
		/// <summary>
		/// Handles the event when user clicks on the open user exception option from the tree's menu.
		/// </summary>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from LoadSelectedUserExceptionCodeNode.</c> 
		/// </returns>
		public Result OnClickOpenUserException()
		{
			Result result = Result.Success;

			result += LoadSelectedUserExceptionNode("OPEN");

			return result;
		}

		/// <summary>
		/// Handles the event when user clicks cancel or save button during creation and modification.
		/// </summary>	
		/// <param name="p_objUserExceptionCode">User Exception code object</param>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from LoadSelectedUserExceptionCodeNode.</c> 
		/// </returns>
		public Result OnCloseExceptionCode(params object[] p_objUserExceptionCode)
		{
			Result result = Result.Success;

			// The tree is rebuilt only when its selection state can be read. Otherwise NULLObject
			// is returned and the tree stays stale.
			TreeSelectionState treeState = base.GetControlValue(ManageUserExceptionCodeApplet.m_USEREXCEPTIONTree) as TreeSelectionState;

			if (treeState != null)
			{
				result += ReloadTree();
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLObject, ResultSeverity.Error,
					Strings.LoadLocalString("ManageUserExceptionCodeApplet_OnCloseExceptionCodeNullObj"));
			}

			return result;
		}

		/// <summary>
		/// Handles user expanding the tree.
		/// </summary>
		/// <returns>
		///		<c>Success</c> - Success.
		///		<c>NoDataFound</c> - No Data Found.
		///		<c>Error codes from AddCommand</c>
		///		<c>Error codes from LoadClassIdNodes. </c>
		///		<c>Error codes from LoadClassIdNodePanel.</c>
		///		<c>NULLObject</c> - Return Code Error - Returned when Tree State Value or Node Value is null.
		///		<c>Errors from CheckforChildrenForClassId method.</c>
		/// </returns>
		public Result OnExpandedStaticNodes()
		{
			Result result = Result.Success;

			bool hasChildren = false;

			// Get values from Tree
			TreeSelectionState treeState = base.GetControlValue(ManageUserExceptionCodeApplet.m_USEREXCEPTIONTree) as TreeSelectionState;

			if (treeState != null)
			{
				string actionClicked = treeState.ActionNodeId;

				// Node ids encode the tree level. The root is "Root", a process-type node is its
				// enum value as an int string, a kind node is "process_kind", and a code node is
				// "process_kind_key". With a process value of 2 and a kind value of 1, the kind
				// node is "2_1" and code 57 under it is "2_1_57". Exactly two parts marks a kind
				// node. A process-type node splits into one part and adds nothing here.
				if (actionClicked.Equals(m_ROOT))
				{
					result += LoadUserExceptionCodes();
				}
				else 
				{
					string[] ids = actionClicked.Split('_');

					if (ids.Length == 2)
					{
						// Enum.Parse accepts the numeric strings written into the ids, so "2"
						// parses back to the member whose value is 2. A part that is neither a
						// number nor a member name makes it throw.
						UserExceptionProcessType processType	= (UserExceptionProcessType)Enum.Parse(typeof(UserExceptionProcessType),ids[0]);
						UserExceptionType	useType	= (UserExceptionType)Enum.Parse(typeof(UserExceptionType),ids[1]);

						// This call also loads the shared collection with the codes for this
						// process type and kind, under the current checkbox filter.
						// LoadChildrenForCurrentStaticNode then walks that same collection, so
						// this call must run first, with the same process type and kind.
						result += CheckforChildrenForUserExceptionType(useType, processType, out hasChildren);

						if (result.IsSuccess && hasChildren != false)
						{
							// A kind node with no matching codes under the current filter ends up
							// on the error branch. An empty expansion is reported as FAILEDLoad,
							// not as success.
							result += LoadChildrenForCurrentStaticNode(actionClicked, processType,useType);
						}
						else
						{
							result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error,
								Strings.LoadLocalString("ManageUserExceptionCodeApplet_LoadChildrenForCurrentStaticNodeFailedLoad"));
						}
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NOTreeState, ResultSeverity.Error,
					Strings.LoadLocalString("ManageUserExceptionCodeApplet_OnExpandedStaticNodesNullObj"));
			}			

			return result;
		}

		#endregion
		#region Reset Tree Node
		/// <summary>
		/// Handles the event when user clicks on the regenerate tree on every checkbox button.
		/// </summary>
		/// <returns>
		///		<c>Success</c> - Success.
		///		<c>Error codes from LoadUserExceptionCodeNodes</c> 
		///		<c>Error from AddCommand</c> 
		/// </returns>
		public Result ReloadTree()
		{
			Result result = Result.Success;			
			
			// The root is reset before the static nodes are added again, so a rebuild does not
			// duplicate nodes under the root.
			result += base.Page.AddCommand(new CmdResetNode(ManageUserExceptionCodeApplet.m_USEREXCEPTIONTree, 
				ManageUserExceptionCodeApplet.m_ROOT));

			if (result.IsSuccess)
			{
				result += LoadUserExceptionCodeNodes();
			}
			else
			{
				result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Severe,
					Strings.LoadLocalString("ManageUserExceptionCodeApplet_ReloadTreeUnabletoGenerateUserExceptionCode"));
			}

			return result;
		}
		#endregion
		#region Check Box Events
		/// <summary>
		/// Handles the event when user clicks on the Show Expired Codes checkbox button.
		/// </summary>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from ReloadTree</c> 
		/// </returns>
		public Result OnClickShowExpire()
		{
			Result result = Result.Success;

			bool bShowExpire = false;
			
			result += GetFormControlValue(ManageUserExceptionCodeApplet.m_SHOWExpireCheckBox, ref bShowExpire);

			if (result.IsSuccess)
			{
				// The two filters are mutually exclusive. Checking Expired clears Future before
				// the tree is rebuilt, so the rebuild sees only Expired set.
				if (bShowExpire)
				{
					result += base.SetControlValueContaining(ManageUserExceptionCodeApplet.m_SHOWFutureCheckBox,false);					
					result += ReloadTree();
				}
				else
				{
					bool bShowFuture = false;

					result += GetFormControlValue(ManageUserExceptionCodeApplet.m_SHOWFutureCheckBox, ref bShowFuture);

					// When Expired is unchecked, the tree is rebuilt only if Future is also
					// unchecked. If Future is checked, this click leaves the active filter as it
					// was.
					if ((result.IsSuccess) && (!bShowFuture))
					{
						result += ReloadTree();
					}
				}
			}
			return result ;
		}

		/// <summary>
		/// Handles the event when user clicks on the Show Future Codes checkbox button.
		/// </summary>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from ReloadTree</c> 
		/// </returns>
		public Result OnClickShowFuture()
		{
			Result result = Result.Success;

			bool bShowFuture = false;
			
			result += GetFormControlValue(ManageUserExceptionCodeApplet.m_SHOWFutureCheckBox, ref bShowFuture);

			if (result.IsSuccess)
			{
				if (bShowFuture)
				{
					// This mirrors OnClickShowExpire. Checking Future clears Expired first, and
					// unchecking Future rebuilds only when Expired is also unchecked.
					result += base.SetControlValueContaining(ManageUserExceptionCodeApplet.m_SHOWExpireCheckBox,false);
					result += ReloadTree();
				}					
				else
				{
					bool bShowExpire = false;

					result += GetFormControlValue(ManageUserExceptionCodeApplet.m_SHOWExpireCheckBox, ref bShowExpire);

					if ((result.IsSuccess) && (!bShowExpire))
					{
						result += ReloadTree();
					}
				}
			}

			return result;
		}
		#endregion
		#region Handles Context Menu Item

		public Result OnClickDeleteUserException()
		{
			Result result = Result.Success;

			TreeSelectionState treeState = base.GetControlValue(ManageUserExceptionCodeApplet.m_USEREXCEPTIONTree) as TreeSelectionState;

			// The shared single code component is loaded here with the selected key. It keeps that
			// key until the user answers the confirmation, and OnConfirmDeleteExceptionCode
			// deletes the code this component then holds if it may still be deleted.
			IUserExceptionCode userExceptionCode = base.CompList.GetByID(ManageUserExceptionCodeApplet.m_USEREXCEPTIONCODE) as IUserExceptionCode;

			if (treeState != null)
			{
				if (userExceptionCode != null)
				{
					string actionClicked = treeState.ActionNodeId;

					string[] ids = actionClicked.Split('_');

					// Only code nodes ("process_kind_key") have three parts. Any other selected
					// node is reported as FAILEDLoad.
					if (ids.Length == 3)
					{

						userExceptionCode.UserExceptionCodeKey = Converter.CastToInt(ids[2]);

						result += userExceptionCode.LoadByKey();

						// If no record exists for the key, nothing further happens and no message
						// is shown.
						if((result.IsSuccess) && (!result.IsNoDataFound))
						{
							IBatchProcessExceptionCollection batchProcesses = base.NewComponent(m_BATCHPROCESSESMoniker, base.CurrentUser) as IBatchProcessExceptionCollection;

							if (batchProcesses != null)
							{
								result += ValidateDelete(userExceptionCode, batchProcesses);
							}
							else
							{
								result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
									Strings.LoadLocalString("ManageUserExceptionCodeApplet_OnClickDeleteUserExceptionNullCollection"));
							}
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error,
							Strings.LoadLocalString("ManageUserExceptionCodeApplet_OnClickDeleteUserExceptionFailLoadOperation"));
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
						Strings.LoadLocalString("ManageUserExceptionCodeApplet_OnClickDeleteUserExceptionNullObj"));
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					Strings.LoadLocalString("ManageUserExceptionCodeApplet_OnClickDeleteUserExceptionNullTreeState"));
			}

			return result;
		}

		public Result OnConfirmDeleteExceptionCode(params object[] obj)
		{
			Result result = Result.Success;

			// Only an explicit "Yes" as the first argument deletes. Any other answer, or no
			// argument at all, returns success without changes.
			if(obj.Length > 0 && Converter.CastToString(obj[0]).Equals("Yes"))
			{
				IUserExceptionCode userExceptionCode = base.CompList.GetByID(ManageUserExceptionCodeApplet.m_USEREXCEPTIONCODE) as IUserExceptionCode;
				IBatchProcessExceptionCollection batchProcesses = base.NewComponent(m_BATCHPROCESSESMoniker, base.CurrentUser) as IBatchProcessExceptionCollection;

				if (userExceptionCode != null && batchProcesses != null)
				{
					// The answer can be posted without the prompt, so the delete right, the kind
					// and the batch processes are checked again before the code is deleted.
					batchProcesses.UserExceptionCode = userExceptionCode.UserExceptionCodeKey;
					result += batchProcesses.Load();

					if (result.IsSuccess && batchProcesses.Count == 0
						&& userExceptionCode.TypeIndicator != UserExceptionType.SysGeneratedException
						&& base.CurrentUser.HasAccess(ManageUserExceptionCodeApplet.DeleteUserExceptionCodeAccessId))
					{
						result += userExceptionCode.DeleteUserExceptionCode();
						// The component is cleared after the delete so the removed key does not stay
						// in the shared instance for the next action.
						result += userExceptionCode.Clear();
						result += ReloadTree();
					}
					else
					{
						result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
							Strings.LoadLocalString("ManageUserExceptionCodeApplet_OnConfirmDeleteUserExceptionNotAllowed"));
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
						Strings.LoadLocalString("ManageUserExceptionCodeApplet_OnConfirmDeleteUserExceptionNullComponent"));
				}
			}

			return result;
		}

		#endregion
		#endregion

		#region Private Methods
		#region Load Tree Node
		/// <summary>
		/// Loads the parent node with context menu to create new user exception.
		/// </summary>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from LoadUserExceptionStaticNode.</c>
		///		<c>Error codes from AddCommand.</c>
		/// </returns>
		private Result LoadUserExceptionCodes()
		{
			Result result = Result.Success;

			#region Parent Node- Adding Command to Handle OnClickCreateClassId Context Menu Click
			// Create Menu Command Object
			MenuCommandCollection rootMenuOptions = new MenuCommandCollection();

			// Add context menu commands for event nodes.
			result += base.Page.AddCommand(new CmdAddTreeContextMenuCommands(m_USEREXCEPTIONTree, 
				m_ROOT, true, rootMenuOptions));

			#endregion
			#region Add Child Node
			if (result.IsSuccess)
			{
				result += LoadUserExceptionStaticNodes();
			}
			#endregion

			return result;
		}
		/// <summary>
		///  Fills the child nodes: Event, Insp.Events, Fee Exceptions and assigns context menu accordingly.
		/// </summary>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from PopulateImagePaths.</c>
		///		<c>Error codes from AddProcessTypeStaticNode.</c>
		///		<c>Error codes from AddUserExceptionTypeStaticNode.</c>
		/// </returns>
		private Result LoadUserExceptionStaticNodes()
		{
			Result result = Result.Success;

			string processTypeName		= Welririx.Core.Business.NullDefault.StringDefault;
			string strProcessTypeValue  = Welririx.Core.Business.NullDefault.StringDefault;

			string strImagePath			= Welririx.Core.Business.NullDefault.StringDefault;
			UserExceptionProcessType	processTypeValue;

			Hashtable userExceptionImages = new Hashtable(16);

			// For Image					
			result += PopulateImagePaths(userExceptionImages);

			if (result.IsSuccess)
			{
				Array allProcessTypes = System.Enum.GetValues(typeof(UserExceptionProcessType));

				for(int index = 0; index < allProcessTypes.Length; index++)
				{
					processTypeName = Enum.GetName(typeof(UserExceptionProcessType), 
						allProcessTypes.GetValue(index));
				
					strProcessTypeValue = Converter.CastToString
						((int) allProcessTypes.GetValue(index));

					processTypeValue = (UserExceptionProcessType) Enum.Parse(typeof(UserExceptionProcessType), strProcessTypeValue);

					// A process type with no entry in the image table returns null from the
					// Hashtable and gets no node.
					object imagePath = userExceptionImages[processTypeValue];

					if (imagePath != null)
					{
							strImagePath = Converter.CastToString(imagePath);

							// Computed has an entry in the image table (an empty string, not
							// null), so it passes the null check. It is skipped here and never
							// gets a node.
							if(processTypeValue	!= UserExceptionProcessType.Computed)
							{
								result += AddProcessTypeStaticNode(strProcessTypeValue, processTypeName,processTypeValue,
									strImagePath);

								if (result.IsSuccess)
								{
									// Every process type gets two kind nodes. Only the
									// user-defined node gets a create menu text, because the
									// system node is given an empty string, which
									// AddUserExceptionTypeStaticNode treats as "no menu".
									result += AddUserExceptionTypeStaticNode(strProcessTypeValue, strProcessTypeValue + "_" + Converter.CastToString((int)UserExceptionType.SysGeneratedException),		
										Enum.GetName(typeof(UserExceptionType), UserExceptionType.SysGeneratedException),
										Welririx.Core.Business.NullDefault.StringDefault, 
										Converter.CastToString(userExceptionImages[UserExceptionType.SysGeneratedException] ),
										UserExceptionType.SysGeneratedException, processTypeValue);

									result += AddUserExceptionTypeStaticNode(strProcessTypeValue, strProcessTypeValue + "_" + Converter.CastToString((int)UserExceptionType.UsrDefinedException),
										Enum.GetName(typeof(UserExceptionType), UserExceptionType.UsrDefinedException),
										"Create User Exception",
										Converter.CastToString(userExceptionImages[UserExceptionType.UsrDefinedException] ),
										UserExceptionType.UsrDefinedException,  processTypeValue);
								}
							}
					}					 
				}					
			}

			return result;
		}


		/// <summary>
		/// Fills the given table with the image paths for the process types and user exception types.
		/// </summary>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>FAILEDOperation</c> - Return Code Error - Returned when the table cannot be filled.
		/// </returns>
		private Result PopulateImagePaths(Hashtable p_htUserExceptionImages)
		{
			Result result = Result.Success;

			try
			{
				// The table is keyed by enum values of two types, so process types and kinds
				// cannot collide even when their int values match. Hashtable.Add throws on a
				// duplicate key, and that exception becomes FAILEDOperation.
				p_htUserExceptionImages.Add(UserExceptionProcessType.Computed,Welririx.Core.Business.NullDefault.StringDefault);
				p_htUserExceptionImages.Add(UserExceptionProcessType.LedgerActivity,@"none");
				p_htUserExceptionImages.Add(UserExceptionProcessType.ApplicationProcessing,@"none");
				p_htUserExceptionImages.Add(UserExceptionProcessType.InspectionRequest,@"none");
				p_htUserExceptionImages.Add(UserExceptionProcessType.AssetActivity,@"none");

				p_htUserExceptionImages.Add(UserExceptionType.UsrDefinedException,@"none");
				p_htUserExceptionImages.Add(UserExceptionType.SysGeneratedException,@"none");
			}
			catch (Exception e)
			{
				result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
					Strings.LoadLocalString("ManageUserExceptionCodeApplet_PopulateImagePathsFaillPopulate"), e);
			}

			return result;
		}
		/// <summary>
		/// Creates & adds context menu item for the Event, Insp. Events and Fee Exceptions nodes.
		/// </summary>
		/// <param name="p_NodeId">Event Process Type or Insp Event process type or Fee exception process type indicator.</param>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from AddCommand.</c>
		/// </returns>
		private Result AddProcessTypeStaticNode(string p_NodeId, string p_NodeName,
			UserExceptionProcessType p_TypeIndicator, string p_ImagePath)
		{
			Result result = Result.Success;

			TreeNodeWeb cnNode = new TreeNodeWeb(p_NodeId, p_NodeName);

			if (base.CurrentUser.HasAccess(12345))
			{
				#region Process Node - Adding Command for AddUserExceptionClick 
				// Show User exception code if user has access

				cnNode.IconUrl = "none";
				// Add the Process Event Node to the Parent Node identified by m_ROOT
				result += base.Page.AddCommand(new CmdAddTreeNode(ManageUserExceptionCodeApplet.m_USEREXCEPTIONTree,
					ManageUserExceptionCodeApplet.m_ROOT, cnNode));
				#endregion
			}

			return result;
		}


		/// <summary>
		/// Creates child node that displays user exception type into three categories - SYSTEM, USER, SUPERUSER and 
		/// assigns their context menus accordingly. 
		/// </summary>
		/// <param name="p_ParentNodeId">Event Process Type or Insp Event process type or Fee exception process type indicator.</param>
		/// <param name="p_NodeId">SYSTEM, USER or SUPERUSER user exception type indicator.</param>
		/// <param name="p_NodeName">SYSTEM, USER or SUPERUSER string value.</param>
		/// <param name="p_ContextMenu">Context Menu Message for creating the user exception code.</param>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from AddCommand.</c>
		/// </returns>
		private Result AddUserExceptionTypeStaticNode(string p_ParentNodeId, string p_NodeId, string p_NodeName, 
			string p_ContextMenu, string p_ImagePath,
			UserExceptionType p_TypeIndicator, UserExceptionProcessType p_ProcessTypeIndicator)
		{
			Result result = Result.Success;

			TreeNodeWeb cnNode = new TreeNodeWeb(p_NodeId, p_NodeName);

			if (base.CurrentUser.HasAccess(12345))
			{
				cnNode.IconUrl = "none";
				#region Context Menu - Add User Exception Nodes
				// The create menu is added only when a menu text was given and the user has create
				// access.
				if ((!p_ContextMenu.Equals(Welririx.Core.Business.NullDefault.StringDefault)) 
					&& (base.CurrentUser.HasAccess(ManageUserExceptionCodeApplet.CreateUserExceptionCodeAccessId)))
				{
					result += AddContextMenuAndEventName(cnNode, p_ContextMenu, "OnClickCreateUserException");
				}
				#endregion

				if (result.IsSuccess)
				{
					result += base.Page.AddCommand(new CmdAddTreeNode(m_USEREXCEPTIONTree,
						p_ParentNodeId, cnNode));
				}
			}
			// The children check runs even when the access check above fails and the node is never
			// added. That check also reloads the shared collection.
			if (result.IsSuccess)
			{
				#region Check whether you have children

				bool bHasChildren = false;

				result += CheckforChildrenForUserExceptionType(p_TypeIndicator,p_ProcessTypeIndicator ,out bHasChildren);

				if (result.IsSuccess)
				{
					if(bHasChildren)
					{
						cnNode.MightHaveChildren = true;
					}
					else
					{
						cnNode.MightHaveChildren = false;
					}
				}
				#endregion
			}

			return result;
		}



		private Result AddContextMenuAndEventName(TreeNodeWeb trNode, string p_MenuCreateMessage, string p_OnClickEventName)
		{
			Result result = Result.Success;

			// An empty menu text adds nothing and still returns success.
			if (trNode != null && !p_MenuCreateMessage.Equals(Welririx.Core.Business.NullDefault.StringDefault))
			{
				MenuCommand userExceptioncontextMenu = new MenuCommand(p_MenuCreateMessage,
					p_OnClickEventName);

				trNode.ContextMenu.Add(userExceptioncontextMenu);
			}

			return result;
		}
		/// <summary>
		/// Check whether the User exception type has any child and store in the out variable given.
		/// </summary>
		/// <param name="p_UserExceptionTypeValue">User Exception Type Indicator to check for child existence.</param>
		/// <param name="p_HasChildren">Out Parameter that stores the return value.</param>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from UserExceptionCodes collection--LoadUserExceptionCodes.</c>
		///		<c>NODataFound</c> - No Data Found.
		///		<c>NULLComponent</c> - Return Code Error - Returned when Tree State Valeus are null.
		/// </returns>
		private Result CheckforChildrenForUserExceptionType(UserExceptionType p_TypeIndicator, 
			UserExceptionProcessType p_ProcessTypeIndicator, out bool p_HasChildren)
		{

			Result result = Result.Success;

			bool bHasChildren = false;

			// The collection is the single instance stored in SetDefaultValues. Each call replaces
			// its contents, so after this method it holds the codes of the last process type and
			// kind checked.
			IUserExceptionCodeCollection  userExceptionCodes = base.CompList.GetByID( m_USEREXCEPTIONCODES) as IUserExceptionCodeCollection;

			if (userExceptionCodes != null)
			{
				bool showExpired = false;
				bool showFuture	 = false;

				result += GetFormControlValue(ManageUserExceptionCodeApplet.m_SHOWExpireCheckBox, 
					ref showExpired);

				if (result.IsSuccess)
				{
					result += GetFormControlValue(ManageUserExceptionCodeApplet.m_SHOWFutureCheckBox, 
						ref showFuture);
				}

				if (result.IsSuccess)
				{
					// The two checkboxes map to one show option: neither set gives current codes,
					// expired alone gives expired codes, and future alone gives future codes. The
					// click handlers clear one box whenever the other is set, so both are not
					// expected to be set together.
					if (!showExpired && !showFuture)
					{
						result += userExceptionCodes.LoadUserExceptionCodes(p_ProcessTypeIndicator,
							p_TypeIndicator,(int)ManageUserExceptionCodeApplet.enumShowOption.CURRENT_Only);
					}
					else if (showExpired && !showFuture)
					{
						result += userExceptionCodes.LoadUserExceptionCodes(p_ProcessTypeIndicator,
							p_TypeIndicator,(int)ManageUserExceptionCodeApplet.enumShowOption.EXPIRED_Only);
					}
					else
					{
						if (!showExpired)
						{
							if (showFuture)
							{
								result += userExceptionCodes.LoadUserExceptionCodes(p_ProcessTypeIndicator,
									p_TypeIndicator,(int)ManageUserExceptionCodeApplet.enumShowOption.FUTURE_Only);
							}
						}						
					}
				}

				if(result.IsSuccess)
				{
					// Children are reported only when the filtered load returned at least one
					// code. An empty result leaves the flag false and the node is marked as having
					// no children.
					if (userExceptionCodes.Count > 0)
					{
						// has children
						bHasChildren = true;
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, 
						Strings.LoadLocalString("ManageUserExceptionCodeApplet_CheckforChildrenForUserExceptionTypeFailedtoLoad"));
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, 
					Strings.LoadLocalString("ManageUserExceptionCodeApplet_CheckforChildrenForUserExceptionTypeNullObj"));
			}

			// The out flag is always assigned, and it is false on every failure path.
			p_HasChildren = bHasChildren;

			return result;
		}
		#endregion
		#region Child Node Generation
		/// <param name="p_ParentID">Node ID representing user exception type.</param>
		/// <param name="p_TypeIndicatorValue">USER, Super USER or SYSTEM user exception type.</param>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from UserExceptionCode collection Object.</c>
		///		<c>Error codes from AddUserException.</c>
		///		<c>NULLComponent</c> - Return Code Error - Returned when Component Object found to be null..
		/// </returns>
		private Result LoadChildrenForCurrentStaticNode(string p_ParentID, UserExceptionProcessType p_ProcessTypeValue, 
			UserExceptionType p_TypeIndicatorValue)
		{
			Result result = Result.Success;

			IUserExceptionCodeCollection userExceptionCodes = base.CompList.GetByID(m_USEREXCEPTIONCODES) as IUserExceptionCodeCollection;

			if (userExceptionCodes != null)
			{
				ContextMenuAndImageURI struMenuAndImageURI = new ContextMenuAndImageURI();

				Hashtable userExceptionImages = new Hashtable(12);

				result += PopulateImagePaths(userExceptionImages);

				if (result.IsSuccess)
				{
					struMenuAndImageURI.sImageURI = Converter.CastToString(userExceptionImages[p_TypeIndicatorValue] );

					struMenuAndImageURI.sUpdateContextMenu = "Update User Exception";

					// Only user-defined codes get a delete menu text. For system kinds it stays
					// null, so AddUserExceptionNode adds no delete item.
					if (p_TypeIndicatorValue.Equals(UserExceptionType.UsrDefinedException))
					{
						struMenuAndImageURI.sDeleteContextMenu = "Delete User Exception";
					}

					// To add nodes for all children of parent node...
					foreach (IUserExceptionCode userExceptionCode in userExceptionCodes)
					{
						result += AddUserExceptionNode(userExceptionCode, p_ParentID, struMenuAndImageURI);

						// The loop stops at the first node that fails, so later codes are not
						// added.
						if(!result.IsSuccess)
							break;
					}
				}

			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, 
					Strings.LoadLocalString("ManageUserExceptionCodeApplet_LoadChildrenForUserExceptionStaticNodeNullObj"));
			}

			return result;
		}
		/// <param name="p_UserException">UserException object used in generating this child node.</param>
		/// <param name="p_ParentNodeId">Node Id of the Parent Node.</param>
		/// <param name="p_struMenuAndImageURI">Gets ContextMenuAndImageURI user defined data type to assign context menu and image path.</param>
		/// <returns>
		///	<c>Success</c> - Done.
		///	<c>Error codes from AddCommand.</c> 
		/// </returns>
		private Result AddUserExceptionNode(IUserExceptionCode p_UserException, string p_ParentNodeId, 
			ContextMenuAndImageURI p_struMenuAndImageURI)
		{
			Result result = Result.Success;

			// Display Effective Date if exisits.
			string strEffDate = Welririx.Core.Business.NullDefault.StringDefault;

			// The effective date is shown only when it differs from DateTimeDefault, for example
			// "CODE1 (1/2/2020) ".
			if (p_UserException.EffectiveDate != Welririx.Core.Business.NullDefault.DateTimeDefault)
			{
				strEffDate = " (" + p_UserException.EffectiveDate.ToShortDateString() + ") ";
			}

			// The child id extends the parent id with the code key. This gives the three-part id
			// that the delete and open handlers split.
			TreeNodeWeb cnNode = new TreeNodeWeb(p_ParentNodeId + "_" +
				Converter.CastToString(p_UserException.UserExceptionCodeKey), 
				p_UserException.Code + strEffDate);
			
			cnNode.MightHaveChildren = false;

			result += base.Page.AddCommand(new CmdAddTreeNode(ManageUserExceptionCodeApplet.m_USEREXCEPTIONTree,	
				p_ParentNodeId, cnNode));

			if (result.IsSuccess)
			{
				cnNode.IconUrl = "none";

				// The update and delete items each need both a menu text and the matching access
				// id.
				if (p_struMenuAndImageURI.sUpdateContextMenu != null &&
					(base.CurrentUser.HasAccess(ManageUserExceptionCodeApplet.UpdateUserExceptionCodeAccessId)))
				{
					result += AddContextMenuAndEventName(cnNode, p_struMenuAndImageURI.sUpdateContextMenu,
						"OnClickOpenUserException");
				}
				if (result.IsSuccess) 
				{
					if (p_struMenuAndImageURI.sDeleteContextMenu != null &&
						(base.CurrentUser.HasAccess(ManageUserExceptionCodeApplet.DeleteUserExceptionCodeAccessId)))
					{
						result += AddContextMenuAndEventName(cnNode, p_struMenuAndImageURI.sDeleteContextMenu,
							"OnClickDeleteUserException");
					}
				}
			}

			return result;
		}
		#endregion
		#region Create & Modify Nodes
		/// <summary>
		/// Loads the Selected Node if Any.
		/// </summary>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from ManageUserExceptionCodeapplet.LoadAndRenderSpecifiedUserExceptionCodeInformation.</c> 
		///		<c>NoTreeState</c> - Return Code Error - Returned when Treestate value found to be null.
		/// </returns>
		private Result LoadSelectedUserExceptionNode(string p_ModeCreateOrOpen)
		{
			Result result = Result.Success;

			TreeSelectionState treeState = base.GetControlValue(ManageUserExceptionCodeApplet.m_USEREXCEPTIONTree) as TreeSelectionState;

			if (treeState != null)
			{
				IUserExceptionCode userExceptionCode = base.CompList.GetByID(m_USEREXCEPTIONCODE) as IUserExceptionCode;
				if (userExceptionCode != null)
				{
					// The shared code component is cleared before create or open, so values from
					// an earlier load do not carry into the child applet.
					result += userExceptionCode.Clear();

					if (result.IsSuccess)
					{
						// Modes other than "CREATE" and "OPEN" do nothing and return success.
						if (p_ModeCreateOrOpen.Equals("CREATE"))
						{
							result += CreateCustomCode(treeState);
						}
						else if (p_ModeCreateOrOpen.Equals("OPEN"))
						{
							result += ModifyCustomCode(treeState);
						}
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, 
						Strings.LoadLocalString("ManageUserExceptionCodeApplet_LoadSelectedUserExceptionCodeNodeNullObj"));

				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NOTreeState, ResultSeverity.Error, 
					Strings.LoadLocalString("ManageUserExceptionCodeApplet_LoadSelectedUserExceptionCodeNodeNullTreeState"));
			}

			return result;
		}
		/// <summary>
		/// Generated the Tree /Nodes.
		/// </summary>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from LoadUserExceptionStaticNode.</c>
		///		<c>Error codes from Page.AddCommand.</c>
		///		<c>NULLObject</c> - Return Code Error - Returned when UserExceptionCode Object found to be null.
		/// </returns>
		private Result LoadUserExceptionCodeNodes()
		{
			Result result = Result.Success;

			#region Parent Node- Adding Command to Handle OnClickCreateClassId Context Menu Click
			// Create Menu Command Object
			MenuCommandCollection rootMenuOptions = new MenuCommandCollection();

			// Add context menu commands for event nodes.
			result += base.Page.AddCommand(new CmdAddTreeContextMenuCommands(m_USEREXCEPTIONTree, 
				m_ROOT, true, rootMenuOptions));

			#endregion
			#region Add Child Node
			if (result.IsSuccess)
			{
				result += LoadUserExceptionStaticNodes();
			}
			#endregion

			return result;
		}
		/// <summary>
		/// Opens the Custom Code Panel in Add/Create Mode i.e allows user to create new user exception code..
		/// </summary>
		/// <param name="p_objUserExceptionTreeState">TreeState Value User exception tree.</param>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from UserExceptionCodeApplet.</c> 
		///		<c>NULLObject</c> - Return Code Error - Returned when UserExceptionCode value found to be null.
		/// </returns>
		private Result CreateCustomCode(TreeSelectionState p_objUserExceptionTreeState)
		{
			Result result = Result.Success;
			
			// The ADD mode is saved before the id is checked, so it stays set even when the
			// selection is not a kind node.
			this.SaveStateValue(ManageUserExceptionCodeApplet.m_ACTION, 
				ManageUserExceptionCodeApplet.m_ADD); //Save mode in session

			string actionClicked = p_objUserExceptionTreeState.ActionNodeId;

			string[] ids = actionClicked.Split('_');

			// Create works only from a kind node ("process_kind"). The new code takes its process
			// type and kind from the two id parts. Any other selection returns success without
			// opening the child applet.
			if (ids.Length == 2)
			{
				IUserExceptionCode userExceptionCode = base.CompList.GetByID(ManageUserExceptionCodeApplet.m_USEREXCEPTIONCODE) as IUserExceptionCode;

				if (userExceptionCode != null)
				{
					userExceptionCode.ProcessType = (UserExceptionProcessType)Enum.Parse(typeof(UserExceptionProcessType),ids[0]);
					userExceptionCode.TypeIndicator = (UserExceptionType)Enum.Parse(typeof(UserExceptionType),ids[1]);

					// The IntDefault key tells the child applet there is no existing code.
					// OnCloseExceptionCode rebuilds the tree when the child closes.
					result += CallChildApplet(m_USEREXCEPTIONCODEAppletMoniker,
						new EventDelegate(OnCloseExceptionCode), 
						Welririx.Core.Business.NullDefault.IntDefault, userExceptionCode.ProcessType, userExceptionCode.TypeIndicator);
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, 
						Strings.LoadLocalString("ManageUserExceptionCodeApplet_LoadSelectedUserExceptionCodeNodeNullObj"));
				}
			}
			return result;
		}
		/// <summary>
		/// Opens the Custom Code Panel in Modify Mode i.e allows user to modify existing user exception code.
		/// </summary>
		/// <param name="p_objUserExceptionTreeState">User Exception Tree state value.</param>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from LoadAndRenderSpecifiedUserExceptionCodeInformation.</c> 
		/// </returns>
		private Result ModifyCustomCode(TreeSelectionState p_objUserExceptionTreeState)
		{
			Result result = Result.Success;
			
			this.SaveStateValue(ManageUserExceptionCodeApplet.m_ACTION, ManageUserExceptionCodeApplet.m_MODIFY);

			int userExceptionCodeKey = Welririx.Core.Business.NullDefault.IntDefault;

			// With no selected node id, the key comes from the "UserExceptionCodeKey" state value.
			// If that value is absent too, the key stays IntDefault.
			if(p_objUserExceptionTreeState.ActionNodeId != Welririx.Core.Business.NullDefault.StringDefault)
			{
				// Get UserExceptionCode key corresponding to UserExceptionType node selected..
				string actionClicked = p_objUserExceptionTreeState.ActionNodeId;

				string[] ids = actionClicked.Split('_');

				// A selected node that is not a code node leaves the key at IntDefault, and that
				// key is still passed on for loading.
				if (ids.Length == 3)
				{
					userExceptionCodeKey = Converter.CastToInt(ids[2]);
				}
			}
			else
			{
				// An unknown type name leaves the default null. A value found in state always
				// replaces the default.
				object obj = null;

				this.GetSessionStateValue("UserExceptionCodeKey", "int" , out obj);

				userExceptionCodeKey = Converter.CastToInt(obj);
			}


			result += LoadAndRenderSpecifiedUserExceptionCodeInformation(userExceptionCodeKey);
	
			return result;
		}
		#endregion

		#region Deletion Prechecks
		#region Load Specified User Exception Code Info
		/// <summary>
		/// Load & render user exception code information into the relevant display panel.
		/// </summary>
		/// <param name="p_UserExceptionCodeKey">User exception code key value.</param>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>FAILEDLoad</c> - Return Code Error - Returned when load fails.
		///		<c>NULLComponent</c> - Return Code Error - Returned when component value found to be null.
		/// </returns>
		private Result LoadAndRenderSpecifiedUserExceptionCodeInformation(int p_UserExceptionCodeKey)
		{
			Result result = Result.Success;
	       
			IUserExceptionCode userExceptionCode = base.CompList.GetByID(ManageUserExceptionCodeApplet.m_USEREXCEPTIONCODE) as IUserExceptionCode;

			if (userExceptionCode != null)
			{
				// This sets the key on the same shared component that
				// LoadSelectedUserExceptionNode has just cleared.
				userExceptionCode.UserExceptionCodeKey = p_UserExceptionCodeKey;

				result += userExceptionCode.LoadByKey();

				// The child applet opens only after the code loads successfully by key. A failed
				// load, or no code of that key, returns FAILEDLoad and opens nothing.
				if((result.IsSuccess) && (!result.IsNoDataFound))
				{
					result += CallChildApplet(m_USEREXCEPTIONCODEAppletMoniker, 
						new EventDelegate(OnCloseExceptionCode), 
						userExceptionCode.UserExceptionCodeKey, userExceptionCode.ProcessType, userExceptionCode.TypeIndicator);
				}
				else
				{
					result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, 
						Strings.LoadLocalString("ManageUserExceptionCodeApplet_LoadAndRenderSpecifiedUserExceptionCodeInformationFailedtoLoadOperation"));
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, 
					Strings.LoadLocalString("ManageUserExceptionCodeApplet_LoadAndRenderSpecifiedUserExceptionCodeInformation"));
			}

			return result;
		}
		#endregion
		#region Validate Delete operation
		/// <summary>
		/// Checks whether the user exception code has any batches associated before deleting.
		/// </summary>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from DisplayMessage.</c>
		/// </returns>
		private Result ValidateDelete(IUserExceptionCode p_objUserExceptionCode, 
			IBatchProcessExceptionCollection p_objBatchProcesses)
		{
			Result result = Result.Success;

			p_objBatchProcesses.UserExceptionCode = p_objUserExceptionCode.UserExceptionCodeKey;

			result += p_objBatchProcesses.Load();

			if (result.IsSuccess)
			{
				// Any batch process that references the code blocks deletion with a message. The
				// delete confirmation is offered only when no batches reference the code and the
				// code is user-defined.
				if(p_objBatchProcesses.Count > 0)
				{
					result += DisplayMessage("RECORDPresentForUserExceptionCode",Welririx.Core.Business.NullDefault.StringDefault);
				}
				else
				{
					// System-generated codes are refused with their own message even when no batch
					// uses them.
					if(p_objUserExceptionCode.TypeIndicator == UserExceptionType.SysGeneratedException)
					{
						result += DisplayMessage("COMMONCodeCannotDelete",Welririx.Core.Business.NullDefault.StringDefault);
					}
					else
					{
						result += DisplayMessage("DELETEUserExceptionCode",Welririx.Core.Business.NullDefault.StringDefault);
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error,
					Strings.LoadLocalString("ManageUserExceptionCodeApplet_OnClickDeleteUserExceptionCodeFailLoadBatchProcessCollection"));
			}
			return result;
		}
		#region Message Display
		/// <summary>
		/// Displays messages.
		/// </summary>
		/// <param name="p_sMsgID">Message id from resource.</param>
		/// <param name="p_sControlID">Display message through label control if control id is passed else messagebox.</param>
		/// <returns>
		///		<c>Success</c> - Done.
		///		<c>Error codes from Page.AddCommand.</c>
		///		<c>FAILEDOperation</c> - Return Code Error - Returned when display messagebox fails.
		///		<c>UNABLEToReadResource</c> - Return Code Error - Returned when unable to read the resource file.
		/// </returns>
		private Result DisplayMessage(string p_sMsgID,string p_sControlID)
		{
			Result result = Result.Success;

			string sMessageValue = Welririx.Core.Business.NullDefault.StringDefault;

			result += Strings.LoadLocalString(ref sMessageValue, this, p_sMsgID);

			if (result.IsSuccess)
			{
				// An empty control id shows a message box. Any other id writes the text as a
				// validation message on that control.
				if (p_sControlID.Equals(Welririx.Core.Business.NullDefault.StringDefault))
				{
					// Only the delete prompt is a Yes/No box, with No as the default button, and
					// its answer is routed to OnConfirmDeleteExceptionCode. Every other message is
					// a plain box.
					if (p_sMsgID.Equals("DELETEUserExceptionCode"))
					{
						result += OpenMessageBox(sMessageValue, CmdShowMessageBox.MessageBoxType.YesNo, 
							new EventDelegate(OnConfirmDeleteExceptionCode), CmdShowMessageBox.MessageBoxButton.No);
					}
					else
					{
						result += VisualApplet.OpenMessageBox("Line Item Setup", sMessageValue, this.Page);
					}
				}
				else 
				{
					result += base.Page.AddCommand(new CmdSetValidationMsg(this.GetDecoratedName(
						p_sControlID), sMessageValue));
				}
				// Any failure while showing the message is wrapped in FAILEDOperation, on top of
				// the error already returned.
				if (!result.IsSuccess)
				{
					result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
						Strings.LoadLocalString("ManageUserExceptionCodeApplet_DisplayMessageFailed"));
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.UNABLEToReadResource, ResultSeverity.Error,
					Strings.LoadLocalString("ManageUserExceptionCodeApplet_DisplayMessageUnabletoReadFile"));
			}
			return result;
		}
		#endregion
		#endregion
		#endregion
		private Result GetFormControlValue(string p_strControlName, ref bool p_bControlValue)
		{
			Result result = Result.Success;

			object objValue = base.GetControlValue(base.GetDecoratedName(p_strControlName));

			if(objValue != null)
			{
				// An empty control value leaves the caller's flag unchanged, so the false it was
				// given stays. Only a missing control counts as an error.
				if (Welririx.Core.Converter.CastToString(objValue).Length >0)
				{
					p_bControlValue = Welririx.Core.Converter.StringToBoolean(Welririx.Core.Converter.CastToString(objValue));
				}
			}
			else
			{
				// NOControlFound is returned when the decorated control name gives no value.
				// Callers then skip the reload or load that depends on the flag.
				result += new Result(this, ResultCodesApplet.NOControlFound, ResultSeverity.Error,
					Strings.LoadLocalString("ManageUserExceptionCodeApplet_GetFormControlValueUnabletoGetControlName",p_strControlName));
			}

			return result;
		}

		/// <summary>
		/// Checks for the requested session state variable in the request and returns the associated value.  If the
		/// variable does not exist in the session the default value is returned.
		/// </summary>
		/// <param name="p_SessionVarName">
		/// Name of the variable stored in session state that is to be tested to see if it exits in the current session.
		/// </param>
		/// <param name="p_DataType">
		/// Value used in figuring out how to cast the object for the default value if it is used.  String (str),
		/// DateTime (dt), Int (int).
		/// </param>
		/// <param name="p_objValue">
		/// Object that will be populated with the value of the variable stored in session or the default value associated 
		/// with the variable type.
		/// </param>
		private void GetSessionStateValue(string p_SessionVarName, 
							string p_DataType, out object p_objValue)
		{
			// Value to return;
			object objRtnValue = null;
			object myObject = null;

			// Determine what the type is.
			switch(p_DataType)
			{
				case "dt" :
					objRtnValue = Welririx.Core.Business.NullDefault.DateTimeDefault;
					break;

				case "str" :
					objRtnValue = Welririx.Core.Business.NullDefault.StringDefault;
					break;

				case "int" :
					objRtnValue = Welririx.Core.Business.NullDefault.IntDefault;
					break;
			}

			// First test to see if the client side temp variable is in the session.
			myObject = this.GetStateValue(p_SessionVarName);

			// If the tempg variable is in the session then we need to get it out and trim it.
			if(myObject != null)
			{
				objRtnValue = myObject;
			}

			// Set the out with what we found during our processes..
			p_objValue = objRtnValue;
		}

		#endregion
	}
}
