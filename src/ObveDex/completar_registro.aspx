<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="completar_registro.aspx.cs" Inherits="ObveDex.completar_registro" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Top_Bar" runat="server">
    <h1><asp:Label ID="lblTitulo" runat="server" Text="Complete su registro" /></h1>
    <p><asp:Label ID="lblSubtitulo" runat="server" Text="Capture el domicilio del titular." /></p>
    <p>Titular: <asp:Label ID="lblNombre" runat="server" /></p>
    <p>Código postal: <asp:TextBox ID="txt_CodPos" runat="server" AutoPostBack="true" OnTextChanged="txt_CodPos_TextChanged" /></p>
    <p>Estado: <asp:DropDownList ID="ddl_Estado" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_Estado_SelectedIndexChanged" /></p>
    <p>Delegación o municipio: <asp:DropDownList ID="ddl_DelMun" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_DelMun_SelectedIndexChanged" /></p>
    <p>Colonia: <asp:DropDownList ID="ddl_colonia" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_colonia_SelectedIndexChanged" /></p>
    <p>Calle: <asp:TextBox ID="txtCalleNumero" runat="server" /></p>
    <p>Número exterior: <asp:TextBox ID="txtNumeroExterior" runat="server" />
        Número interior: <asp:TextBox ID="txtNumeroInterior" runat="server" /></p>
    <asp:Button ID="btnGuardar" runat="server" OnClick="btnGuardar_Click" />
    <asp:HiddenField ID="hdCveCiudad" runat="server" />
    <asp:HiddenField ID="hdCiudad" runat="server" />
    <asp:HiddenField ID="hdLada" runat="server" />
    <asp:HiddenField ID="hd_Param" runat="server" />
    <div id="DivConfirmacion" class="modal">
        Sus datos se guardaron correctamente.
        <a href="#" onclick="location.href = 'seguimiento-de-pedido.aspx?Param=' + document.getElementById('<%= hd_Param.ClientID %>').value; return false;">Aceptar</a>
    </div>
</asp:Content>
