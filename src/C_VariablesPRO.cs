using System.Configuration;
using System.Web;

/// <summary>
/// Descripción breve de variablesPRO
/// </summary>
public class C_VariablesPRO
{
    /// <summary>
    /// Read from the SQLConnectionString app setting each time an instance is created; a missing
    /// key throws here.
    /// </summary>
    public string NM_DATBAS01 = System.Configuration.ConfigurationManager.AppSettings["SQLConnectionString"].ToString();
    public C_VariablesPRO()
    {
    }
}
