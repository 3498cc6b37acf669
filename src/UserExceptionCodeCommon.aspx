<%@ Page Language="C#" Inherits="Welririx.Core.BatchProcessing.UserExceptionCodeCommon" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<html>
<body>
  <form runat="server">
    <wx:GroupArea id="gaUpdateCommonExceptionCodes" runat="server" Text="User Exception Code">
      <wx:EditBox id="ebCode" runat="server" Required="true" Enabled="false" DataField="UserExceptionCode.Code" />
      <wx:EditBox id="ebDescription" runat="server" Enabled="false" DataField="UserExceptionCode.Description" />
      <wx:EditBox id="ebEffectiveDate" runat="server" DataField="UserExceptionCode.EffectiveDate" />
      <wx:EditBox id="ebExpireDate" runat="server" DataField="UserExceptionCode.ExpireDate" />
      <wx:EditBox id="ebCalculation" runat="server" Required="true" DataField="UserExceptionCode.Formula.HandlerDisplayName" />
    </wx:GroupArea>
    <wx:NavigationBar id="navbarForEdit" runat="server" />
  </form>
</body>
</html>
