<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<%-- Stand-in for the Welririx formula editor's view: the formula's name. --%>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<html>
<body>
  <form runat="server">
    <wx:EditBox id="ebName" runat="server" Required="true" DataField="EventHandler.HandlerDisplayName" />
  </form>
</body>
</html>
