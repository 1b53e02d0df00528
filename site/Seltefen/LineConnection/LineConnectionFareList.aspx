<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LineConnectionFareList" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litOrigem" runat="server" />
    <asp:Literal ID="litTranspProviderOrig" runat="server" />
    <asp:TextBox ID="txtTranspProviderOrig" runat="server" />
    <asp:ImageButton ID="imgTranspProviderOrigSearch" runat="server" />
    <asp:ImageButton ID="imgTranspProviderOrigClear" runat="server" OnClick="imgTranspProviderOrigClear_Click" />
    <asp:HiddenField ID="hidTranspProviderOrigId" runat="server" />
    <asp:Literal ID="litLineOrig" runat="server" />
    <asp:TextBox ID="txtLineOrig" runat="server" />
    <asp:ImageButton ID="imgLineOrigSearch" runat="server" OnClick="imgLineOrigSearch_Click" />
    <asp:ImageButton ID="imgLineOrigClear" runat="server" OnClick="imgLineOrigClear_Click" />
    <asp:HiddenField ID="hidLineDetailsOrigId" runat="server" />
    <asp:Literal ID="litStationOrig" runat="server" />
    <asp:TextBox ID="txtStationOrig" runat="server" />
    <asp:ImageButton ID="imgStationOrigSearch" runat="server" OnClick="imgStationOrigSearch_Click" />
    <asp:ImageButton ID="imgStationOrigClear" runat="server" OnClick="imgStationOrigClear_Click" />
    <asp:HiddenField ID="hidStationOrigId" runat="server" />
    <asp:Literal ID="litDestino" runat="server" />
    <asp:Literal ID="litTranspProviderDest" runat="server" />
    <asp:TextBox ID="txtTranspProviderDest" runat="server" />
    <asp:ImageButton ID="imgTranspProviderDestSearch" runat="server" />
    <asp:ImageButton ID="imgTranspProviderDestClear" runat="server" OnClick="imgTranspProviderDestClear_Click" />
    <asp:HiddenField ID="hidTranspProviderDestId" runat="server" />
    <asp:Literal ID="litLineDest" runat="server" />
    <asp:TextBox ID="txtLineDest" runat="server" />
    <asp:ImageButton ID="imgLineDestSearch" runat="server" OnClick="imgLineDestSearch_Click" />
    <asp:ImageButton ID="imgLineDestClear" runat="server" OnClick="imgLineDestClear_Click" />
    <asp:HiddenField ID="hidLineDetailsDestId" runat="server" />
    <asp:Literal ID="litStationDest" runat="server" />
    <asp:TextBox ID="txtStationDest" runat="server" />
    <asp:ImageButton ID="imgStationDestSearch" runat="server" OnClick="imgStationDestSearch_Click" />
    <asp:ImageButton ID="imgStationDestClear" runat="server" OnClick="imgStationDestClear_Click" />
    <asp:HiddenField ID="hidStationDestId" runat="server" />
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:Button ID="btlClear" runat="server" />
    <table id="tbList" runat="server"></table>
    <div id="fdsFilterArea" runat="server"></div>
</asp:Content>
