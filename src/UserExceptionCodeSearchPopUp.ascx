<%@ Control Language="C#" Inherits="Welririx.Core.BatchProcessing.UserExceptionCodeSearchPopUp" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox id="ebSearchCode" runat="server" DataField="UserExceptionCode.Code" />
<wx:EditBox id="ebSearchDescription" runat="server" DataField="UserExceptionCode.Description" />
<wx:SearchGridLayout id="UserExceptionCodeSearchGridLayout" runat="server">
  <wx:Grid id="gdSearchUserExceptionCode" runat="server" KeyColumn="UserExceptionCodeKey" />
</wx:SearchGridLayout>
