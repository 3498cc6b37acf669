<%@ Page Language="C#" Inherits="Welririx.Core.BatchProcessing.UserExceptionCodeFormulaPopUp" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<html>
<body>
  <form runat="server">
    <wx:Grid id="grdFormula" runat="server" />
    <wx:NavigationBar id="PageNavBar" runat="server" />
  </form>
</body>
</html>
