namespace Welririx.Core.BatchProcessing
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;
    using Welririx.Core;

	/// <summary>
	/// User control holding the code and description search boxes, a search grid layout and a
	/// result grid; its only behaviour is wiring Load to an empty handler during OnInit.
	/// </summary>
	public class UserExceptionCodeSearchPopUp : System.Web.UI.UserControl
	{
        protected EditBox ebSearchCode;
        protected EditBox ebSearchDescription;
        protected SearchGridLayout UserExceptionCodeSearchGridLayout;
        protected Grid gdSearchUserExceptionCode;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

        protected override void OnInit(EventArgs e)
        {
            // Subscribes Page_Load before the base OnInit runs.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
