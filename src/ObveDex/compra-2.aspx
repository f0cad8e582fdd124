<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="compra-2.aspx.cs" Inherits="ObveDex.compra_2" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Top_Bar" runat="server">
    <p><asp:Label ID="lbl_Seccion" runat="server" /> / <asp:Label ID="lbl_Nombre" runat="server" /></p>
    <asp:Panel ID="pnlInfo" runat="server" />
    <asp:Panel ID="pnlImg" runat="server" />
    <h3>Elija un nicho: <asp:Label ID="Lbl_MuroUbicacion" runat="server" /></h3>
    <asp:Panel ID="PnlTable" runat="server" CssClass="tabla-nichos" />
    <asp:HiddenField ID="hd_RowID" runat="server" />
    <asp:HiddenField ID="hd_RellID" runat="server" />
    <asp:HiddenField ID="hd_Num" runat="server" />
    <asp:HiddenField ID="dh_Param" runat="server" />
    <asp:Button ID="btnRegresar" runat="server" Text="REGRESAR" OnClick="btnRegresar_Click" />
    <script>
        document.getElementById('<%= PnlTable.ClientID %>').addEventListener('click', function (e) {
            var nicho = e.target.closest('[attx]');
            if (nicho)
                location.href = 'compra-3.aspx?Param=' + document.getElementById('<%= dh_Param.ClientID %>').value + '&NumInventario=' + nicho.getAttribute('attx');
        });
    </script>
</asp:Content>
