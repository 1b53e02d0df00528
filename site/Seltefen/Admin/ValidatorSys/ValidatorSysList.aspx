<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ValidatorSysList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litID" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Literal ID="litIssuer" runat="server" />
<asp:DropDownList ID="ddlIssuer" runat="server" />
<asp:Literal ID="litKeyType" runat="server" />
<asp:DropDownList ID="ddlKeyType" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" />
<asp:Button ID="btnClear" runat="server" Text="Clear" />
<asp:Button ID="btnInsert" runat="server" Text="Insert" />
<asp:GridView ID="grdValidatorSys" runat="server" AutoGenerateColumns="true" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
