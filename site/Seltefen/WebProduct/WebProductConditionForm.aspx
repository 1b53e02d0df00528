<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.WebProductConditionForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsMainForm" runat="server">
<asp:Repeater ID="rpWebProductCondition" runat="server" OnItemDataBound="rpWebProductCondition_OnItemDataBound">
  <ItemTemplate>
    <p><asp:HiddenField ID="hidWpdcId" runat="server" Value='<%# Eval("WPDC_ID") %>' /><asp:HiddenField ID="hidWpdWpdcSeqNbr" runat="server" Value='<%# Eval("WPDWPDC_SEQNBR") %>' />
    <span><%# Eval("WPDC_DESC") %></span> <span><%# Eval("WPDC_COMMENT") %></span>
    <input type="radio" id="rdbValueS" name='<%# "rdbValue" + Container.ItemIndex %>' value="S" runat="server" />S <input type="radio" id="rdbValueN" name='<%# "rdbValue" + Container.ItemIndex %>' value="N" runat="server" />N</p>
  </ItemTemplate>
</asp:Repeater>
</fieldset>
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
