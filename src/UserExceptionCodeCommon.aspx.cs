namespace Welririx.Core.BatchProcessing
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;
    using Welririx.Core;

	/// <summary>
	/// Code-behind for the common exception code dialog; the controls are filled from the markup
	/// and all behaviour lives in UserExceptionCodeCommonApplet.
	/// </summary>
	public class UserExceptionCodeCommon : Welririx.UI.Web.Controls.Page
	{
        #region Controls
        protected Welririx.UI.Web.Controls.EditBox ebEffectiveDate;
		protected Welririx.UI.Web.Controls.EditBox ebExpireDate;
		protected Welririx.UI.Web.Controls.EditBox ebCode;
		protected Welririx.UI.Web.Controls.EditBox ebDescription;
        protected GroupArea gaUpdateCommonExceptionCodes;
        protected NavigationBar navbarForEdit;
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
        }
  
      /// <summary>
      /// InitializeComponent runs before base.OnInit so that Page_Load is already attached when the
      /// Load event fires.
      /// </summary>
      protected override void OnInit(EventArgs e)
      {
         //
         // CODEGEN: This call is required by the ASP.NET Web Form Designer.
         //
         InitializeComponent();
         base.OnInit(e);
      }
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
