namespace StockTech
{
    /// <summary>
    /// What one part of the DrawingCanvas shows.
    /// </summary>
    public enum DrawType
    {
        KLine,
        VOL,
        MACD,
        KDJ,
        AD,
        BOLL,
        CCI,
        MFI,
        OBV,
        ROC
    }
}
