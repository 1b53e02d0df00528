<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ExecuteClearing" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:RadioButtonList ID="rdbStatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rdbStatus_SelectedIndexChanged">
  <asp:ListItem Value="O" Text="Open" />
  <asp:ListItem Value="X" Text="Partial close" />
  <asp:ListItem Value="Z" Text="Close" />
</asp:RadioButtonList>
<asp:Literal ID="litPeriod" runat="server" />
<asp:DropDownList ID="ddlPeriod" runat="server" />
<asp:Button ID="btnExecute" runat="server" OnClick="btnExecute_Click" Text="Execute" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
