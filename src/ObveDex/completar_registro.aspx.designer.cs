namespace ObveDex
{
    public partial class completar_registro
    {
        protected global::System.Web.UI.WebControls.Label lblTitulo;
        protected global::System.Web.UI.WebControls.Label lblSubtitulo;
        protected global::System.Web.UI.WebControls.Label lblNombre;
        protected global::System.Web.UI.WebControls.TextBox txt_CodPos;
        protected global::System.Web.UI.WebControls.DropDownList ddl_Estado;
        protected global::System.Web.UI.WebControls.DropDownList ddl_DelMun;
        protected global::System.Web.UI.WebControls.DropDownList ddl_colonia;
        protected global::System.Web.UI.WebControls.TextBox txtCalleNumero;
        protected global::System.Web.UI.WebControls.TextBox txtNumeroExterior;
        protected global::System.Web.UI.WebControls.TextBox txtNumeroInterior;
        protected global::System.Web.UI.WebControls.Button btnGuardar;
        protected global::System.Web.UI.WebControls.HiddenField hdCveCiudad;
        protected global::System.Web.UI.WebControls.HiddenField hdCiudad;
        protected global::System.Web.UI.WebControls.HiddenField hdLada;
        protected global::System.Web.UI.WebControls.HiddenField hd_Param;
    }
}
