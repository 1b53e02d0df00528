<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LineConnectionFareList" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- The search pop-ups write the chosen id into the hidden field and its description into the text box. --%>
    <div id="fdsFilterArea" runat="server">
    <asp:Literal ID="litOrigem" runat="server" Text="Origin" />
    <asp:Literal ID="litTranspProviderOrig" runat="server" Text="Operator" />
    <asp:TextBox ID="txtTranspProviderOrig" runat="server" />
    <asp:ImageButton ID="imgTranspProviderOrigSearch" runat="server" AlternateText="Search" />
    <asp:ImageButton ID="imgTranspProviderOrigClear" runat="server" AlternateText="Clear" OnClick="imgTranspProviderOrigClear_Click" />
    <asp:HiddenField ID="hidTranspProviderOrigId" runat="server" />
    <asp:Literal ID="litLineOrig" runat="server" Text="Line" />
    <asp:TextBox ID="txtLineOrig" runat="server" />
    <asp:ImageButton ID="imgLineOrigSearch" runat="server" AlternateText="Search" OnClick="imgLineOrigSearch_Click" />
    <asp:ImageButton ID="imgLineOrigClear" runat="server" AlternateText="Clear" OnClick="imgLineOrigClear_Click" />
    <asp:HiddenField ID="hidLineDetailsOrigId" runat="server" />
    <asp:Literal ID="litStationOrig" runat="server" Text="Section" />
    <asp:TextBox ID="txtStationOrig" runat="server" />
    <asp:ImageButton ID="imgStationOrigSearch" runat="server" AlternateText="Search" OnClick="imgStationOrigSearch_Click" />
    <asp:ImageButton ID="imgStationOrigClear" runat="server" AlternateText="Clear" OnClick="imgStationOrigClear_Click" />
    <asp:HiddenField ID="hidStationOrigId" runat="server" />
    <asp:Literal ID="litDestino" runat="server" Text="Destination" />
    <asp:Literal ID="litTranspProviderDest" runat="server" Text="Operator" />
    <asp:TextBox ID="txtTranspProviderDest" runat="server" />
    <asp:ImageButton ID="imgTranspProviderDestSearch" runat="server" AlternateText="Search" />
    <asp:ImageButton ID="imgTranspProviderDestClear" runat="server" AlternateText="Clear" OnClick="imgTranspProviderDestClear_Click" />
    <asp:HiddenField ID="hidTranspProviderDestId" runat="server" />
    <asp:Literal ID="litLineDest" runat="server" Text="Line" />
    <asp:TextBox ID="txtLineDest" runat="server" />
    <asp:ImageButton ID="imgLineDestSearch" runat="server" AlternateText="Search" OnClick="imgLineDestSearch_Click" />
    <asp:ImageButton ID="imgLineDestClear" runat="server" AlternateText="Clear" OnClick="imgLineDestClear_Click" />
    <asp:HiddenField ID="hidLineDetailsDestId" runat="server" />
    <asp:Literal ID="litStationDest" runat="server" Text="Section" />
    <asp:TextBox ID="txtStationDest" runat="server" />
    <asp:ImageButton ID="imgStationDestSearch" runat="server" AlternateText="Search" OnClick="imgStationDestSearch_Click" />
    <asp:ImageButton ID="imgStationDestClear" runat="server" AlternateText="Clear" OnClick="imgStationDestClear_Click" />
    <asp:HiddenField ID="hidStationDestId" runat="server" />
    <asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
    <asp:Button ID="btlClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
    </div>
    <%-- LoadTableList builds the fares: origin sections down, destination sections across. --%>
    <table id="tbList" runat="server"></table>
</asp:Content>
