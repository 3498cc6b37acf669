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
	/// Code-behind for the formula popup page; its grid and buttons are handled by
	/// UserExceptionCodeFormulaPopUpApplet.
	/// </summary>
	public class UserExceptionCodeFormulaPopUp : Welririx.UI.Web.Controls.Page
	{
        #region Controls
        protected Welririx.UI.Web.Controls.Grid grdFormula;
        protected Welririx.UI.Web.Controls.NavigationBar PageNavBar;
        #endregion
      
        private void Page_Load(object sender, System.EventArgs e)
        {
        }
  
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
