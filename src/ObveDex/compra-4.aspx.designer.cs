namespace ObveDex
{
    public partial class compra_4
    {
        protected global::System.Web.UI.WebControls.Label lbl_Nombre;
        protected global::System.Web.UI.WebControls.Label lblTipoNicho;
        protected global::System.Web.UI.WebControls.Label lblNicho;
        protected global::System.Web.UI.WebControls.Label lblPlan;
        protected global::System.Web.UI.WebControls.Label lblImporte;
        protected global::System.Web.UI.WebControls.TextBox txtNombre;
        protected global::System.Web.UI.WebControls.TextBox txtApPaterno;
        protected global::System.Web.UI.WebControls.TextBox txtApMaterno;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.TextBox txtLada;
        protected global::System.Web.UI.WebControls.TextBox txtTelefono;
        protected global::System.Web.UI.WebControls.Button btnContinuar;
    }
}
