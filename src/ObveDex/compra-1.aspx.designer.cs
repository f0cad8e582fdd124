namespace ObveDex
{
    public partial class compra_1
    {
        protected global::System.Web.UI.WebControls.Label lbl_Seccion;
        protected global::System.Web.UI.WebControls.Label lbl_Nombre;
        protected global::System.Web.UI.WebControls.Panel pnlInfo;
        protected global::System.Web.UI.WebControls.Panel pnlImg;
        protected global::System.Web.UI.WebControls.GridView GridViewData;
        protected global::System.Web.UI.WebControls.HiddenField hd_Info;
        protected global::System.Web.UI.WebControls.HiddenField hd_Data;
    }
}
