<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LineMtList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Button ID="btnInsertLines" runat="server" Text="New" OnClick="btnInsertLines_OnClick" />
    <div id="fdsMainForm" runat="server">
    <asp:Literal ID="litID" runat="server" Text="Id" />
    <asp:TextBox ID="txtID" runat="server" />
    <asp:Literal ID="litBasicDesc" runat="server" Text="Short description" />
    <asp:TextBox ID="txtBasicDesc" runat="server" />
    <asp:Literal ID="litDesc" runat="server" Text="Description" />
    <asp:TextBox ID="txtDesc" runat="server" />
    <asp:Literal ID="litLineTypes" runat="server" Text="Type" />
    <asp:DropDownList ID="ddlLineTypes" runat="server"></asp:DropDownList>
    <asp:Literal ID="litLocation" runat="server" Text="Location" />
    <asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList>
    <asp:Literal ID="litRoute" runat="server" Text="Route" />
    <asp:TextBox ID="txtRoute" runat="server" />
    <asp:Literal ID="litStatus" runat="server" Text="Status" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Literal ID="litScope" runat="server" Text="Scope" />
    <asp:DropDownList ID="ddlScope" runat="server"></asp:DropDownList>
    <asp:Literal ID="litSection" runat="server" Text="Section" />
    <asp:DropDownList ID="ddlSection" runat="server"></asp:DropDownList>
    <asp:Literal ID="litEmission" runat="server" Text="Issuer" />
    <asp:DropDownList ID="ddlEmission" runat="server"></asp:DropDownList>
    <asp:Literal ID="litExternalCode" runat="server" Text="External code" />
    <asp:TextBox ID="txtExternalCode" runat="server" />
    <asp:Literal ID="litLinesGroupValidator" runat="server" Text="Validator line group" />
    <asp:DropDownList ID="ddlLinesGroupValidator" runat="server"></asp:DropDownList>
    <asp:Literal ID="litGroupLineIntegration" runat="server" Text="Integration line group" />
    <asp:DropDownList ID="ddlGroupLineIntegration" runat="server"></asp:DropDownList>
    <asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_OnClick" />
    </div>
    <%-- grdLines_RowDataBound relabels cell 4, the status. --%>
    <asp:GridView ID="grdLines" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdLines_RowDataBound">
        <Columns>
            <asp:HyperLinkField DataTextField="LM_ID" DataNavigateUrlFields="LM_ID" DataNavigateUrlFormatString="LineMtForm.aspx?RowEditId={0}" HeaderText="Id" />
            <asp:BoundField DataField="LM_DESCSHORT" HeaderText="Short description" />
            <asp:BoundField DataField="LM_DESC" HeaderText="Description" />
            <asp:BoundField DataField="LM_VIADESC" HeaderText="Route" />
            <asp:BoundField DataField="LM_STATUS" HeaderText="Status" />
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
