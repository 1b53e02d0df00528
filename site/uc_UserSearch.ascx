<%@ Control Language="C#" AutoEventWireup="true" Inherits="uc_UserSearch" %>
<input type="hidden" id="hidUserId" runat="server" />
<asp:Literal ID="litCode" runat="server" />
<asp:TextBox ID="txtCode" runat="server" Columns="10" />
<img id="imgSearch" runat="server" src="" alt="..." />
<asp:TextBox ID="txtDescription" runat="server" ReadOnly="true" />
<asp:Label ID="lblMessage" runat="server" />
