namespace ObveDex
{
    public partial class compra_2
    {
        protected global::System.Web.UI.WebControls.Label lbl_Seccion;
        protected global::System.Web.UI.WebControls.Label lbl_Nombre;
        protected global::System.Web.UI.WebControls.Panel pnlInfo;
        protected global::System.Web.UI.WebControls.Panel pnlImg;
        protected global::System.Web.UI.WebControls.Label Lbl_MuroUbicacion;
        protected global::System.Web.UI.WebControls.Panel PnlTable;
        protected global::System.Web.UI.WebControls.HiddenField hd_RowID;
        protected global::System.Web.UI.WebControls.HiddenField hd_RellID;
        protected global::System.Web.UI.WebControls.HiddenField hd_Num;
        protected global::System.Web.UI.WebControls.HiddenField dh_Param;
    }
}
