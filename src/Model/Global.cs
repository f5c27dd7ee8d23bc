namespace TradingSysUI.Model
{
    /// <summary>
    /// System settings of this client, filled from App.config (CatalogID, Comm, SysType) when the
    /// login window opens.
    /// </summary>
    public static class Global
    {
        public static SysProperty _SysProperty;
    }

    public class SysProperty
    {
        public int CatalogID;//交易目录
        public double Comm;//手续费率
        public string SysType;//系统类型 mc/yu/其他
    }
}
