namespace ObveDex
{
    public partial class compra_3
    {
        protected global::System.Web.UI.WebControls.Label lbl_Seccion;
        protected global::System.Web.UI.WebControls.Label lbl_Nombre;
        protected global::System.Web.UI.WebControls.Panel pnlInfo;
        protected global::System.Web.UI.WebControls.Panel pnlImg;
        protected global::System.Web.UI.WebControls.Image imgNicho;
        protected global::System.Web.UI.WebControls.Label lblDescNicho;
        protected global::System.Web.UI.WebControls.Label lblAlto;
        protected global::System.Web.UI.WebControls.Label lblAncho;
        protected global::System.Web.UI.WebControls.Label lblFondo;
        protected global::System.Web.UI.WebControls.Label lblCapacidad;
        protected global::System.Web.UI.WebControls.GridView GridViewData;
        protected global::System.Web.UI.WebControls.HiddenField dh_TipoNicho;
        protected global::System.Web.UI.WebControls.HiddenField dh_claveZona;
        protected global::System.Web.UI.WebControls.HiddenField dh_ClaveNicho;
        protected global::System.Web.UI.WebControls.HiddenField dh_TipoUbicacion;
        protected global::System.Web.UI.WebControls.HiddenField dh_NumeroUbicacion;
        protected global::System.Web.UI.WebControls.HiddenField dh_LetraNicho;
        protected global::System.Web.UI.WebControls.HiddenField dh_NumeroNicho;
        protected global::System.Web.UI.WebControls.HiddenField dh_DescNicho;
    }
}
