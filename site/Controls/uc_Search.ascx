<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_uc_Search" %>
<div id="divLookupSearch" runat="server" class="lookup-search">
    <asp:Literal ID="litSearch" runat="server" />
    <input type="hidden" id="hidId" runat="server" />
    <asp:HiddenField ID="hidEnabled" runat="server" Value="true" />
    <asp:TextBox ID="txtSearch" runat="server" />
    <div id="divLookupSearchButtons" runat="server" class="lookup-search-buttons">
        <a id="lnkSearch" runat="server" href="#">...</a>
        <a id="lnkClear" runat="server" href="#">x</a>
    </div>
    <asp:Literal ID="litText" runat="server" />
</div>
