<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="uso-y-operacion.aspx.cs" Inherits="ObveDex.uso_y_operacion" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Top_Bar" runat="server">
    <h1>Uso y Operación</h1>
    <p>Elija zona, muro, nicho y plan de pago; reciba sus referencias de pago por correo y siga su solicitud con su correo y número de solicitud.</p>
</asp:Content>
