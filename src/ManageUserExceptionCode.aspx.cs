/*
 * Page class holding control fields for a navigation bar, two buttons, two grids with key columns
 * and two group areas; its only behaviour is attaching an empty Load handler during
 * initialization.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Welririx.UI.Web.Controls;
namespace Welririx.Core.BatchProcessing
{
    public class ManageUserExceptionCode : Welririx.UI.Web.Controls.Page
    {
        /// <summary>
        /// Nothing in this class reads or writes these protected control fields.
        /// </summary>
        protected Welririx.UI.Web.Controls.NavigationBar Navbar;
        protected Welririx.UI.Web.Controls.Button btnClose;
        protected Welririx.UI.Web.Controls.Button btnSpacer;
        protected Welririx.UI.Web.Controls.GridColumn gcCodeKey;
        protected Welririx.UI.Web.Controls.Grid gdCustomExceptionCodes;
        protected Welririx.UI.Web.Controls.Grid gdCommonExceptionCodes;
        protected Welririx.UI.Web.Controls.GroupArea gaCommonExceptionCodes;
        protected Welririx.UI.Web.Controls.GroupArea gaCustomExceptionCodes;
        protected Welririx.UI.Web.Controls.GridColumn gcCustomCodeKey;

        #region "Web Form Designer Generated Code"

        //This call is required by the Web Form Designer.
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(Page_Load);
        }

        /// <summary>
        /// InitializeComponent subscribes Page_Load here, during the Init phase, so the handler is
        /// in place before the Load event fires later in the page lifecycle.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            //CODEGEN: This method call is required by the Web Form Designer
            //Do not modify it using the code editor.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        #endregion

        /// <summary>
        /// Its body is empty, so every request, postback or not, does no page-specific work here.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {

        }
    }
}
