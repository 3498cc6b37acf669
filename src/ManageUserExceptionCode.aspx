<%@ Page Language="C#" Inherits="Welririx.Core.BatchProcessing.ManageUserExceptionCode" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<html>
<body>
  <form runat="server">
    <wx:Tree id="trUserException" runat="server" />
    <wx:CheckBox id="cbShowExpire" runat="server" />
    <wx:CheckBox id="cbShowFuture" runat="server" />
    <wx:GroupArea id="gaCommonExceptionCodes" runat="server" Text="System Exception Codes">
      <wx:Grid id="gdCommonExceptionCodes" runat="server">
        <wx:GridColumn id="gcCodeKey" runat="server" DataField="UserExceptionCodeKey" />
      </wx:Grid>
    </wx:GroupArea>
    <wx:GroupArea id="gaCustomExceptionCodes" runat="server" Text="User-Defined Exception Codes">
      <wx:Grid id="gdCustomExceptionCodes" runat="server">
        <wx:GridColumn id="gcCustomCodeKey" runat="server" DataField="UserExceptionCodeKey" />
      </wx:Grid>
    </wx:GroupArea>
    <wx:NavigationBar id="Navbar" runat="server">
      <wx:Button id="btnSpacer" runat="server" />
      <wx:Button id="btnClose" runat="server" Text="Close" />
    </wx:NavigationBar>
  </form>
</body>
</html>
