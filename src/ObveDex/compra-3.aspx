<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="compra-3.aspx.cs" Inherits="ObveDex.compra_3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Top_Bar" runat="server">
    <p><asp:Label ID="lbl_Seccion" runat="server" /> / <asp:Label ID="lbl_Nombre" runat="server" /></p>
    <asp:Panel ID="pnlInfo" runat="server" />
    <asp:Panel ID="pnlImg" runat="server" />
    <asp:Image ID="imgNicho" runat="server" />
    <p><asp:Label ID="lblDescNicho" runat="server" /></p>
    <p>Alto: <asp:Label ID="lblAlto" runat="server" /> cm, ancho: <asp:Label ID="lblAncho" runat="server" /> cm,
        fondo: <asp:Label ID="lblFondo" runat="server" /> cm; capacidad: <asp:Label ID="lblCapacidad" runat="server" /> urnas.</p>
    <h3>Elija su plan de pago</h3>
    <asp:GridView ID="GridViewData" runat="server" AutoGenerateColumns="false"
        OnRowDataBound="GridViewData_RowDataBound" OnRowCommand="GridViewData_RowCommand">
        <Columns>
            <asp:BoundField DataField="O_nopl" />
            <asp:TemplateField>
                <ItemTemplate><%# Convert.ToDouble(Eval("O_impo")).ToString("C") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:Label ID="lblPlanVenta" runat="server" Text='<%# Eval("O_plve") %>' Visible="false" />
                    <asp:Label ID="lblTipoCredito" runat="server" Text='<%# Eval("O_tpcr") %>' Visible="false" />
                    <asp:Label ID="lblNumeroCredito" runat="server" Text='<%# Eval("O_nucr") %>' Visible="false" />
                    <asp:Label ID="lblImporte" runat="server" Text='<%# Eval("O_impo") %>' Visible="false" />
                    <asp:LinkButton ID="lnkElegir" runat="server" CommandName="Elegir"
                        CommandArgument='<%# Container.DisplayIndex %>' Text="Elegir" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:HiddenField ID="dh_TipoNicho" runat="server" />
    <asp:HiddenField ID="dh_claveZona" runat="server" />
    <asp:HiddenField ID="dh_ClaveNicho" runat="server" />
    <asp:HiddenField ID="dh_TipoUbicacion" runat="server" />
    <asp:HiddenField ID="dh_NumeroUbicacion" runat="server" />
    <asp:HiddenField ID="dh_LetraNicho" runat="server" />
    <asp:HiddenField ID="dh_NumeroNicho" runat="server" />
    <asp:HiddenField ID="dh_DescNicho" runat="server" />
    <asp:Button ID="btnRegresar" runat="server" Text="REGRESAR" OnClick="btnRegresar_Click" />
</asp:Content>
