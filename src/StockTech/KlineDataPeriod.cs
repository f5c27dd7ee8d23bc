namespace StockTech
{
    /// <summary>
    /// Period of a bar series. The number is the slot under which GetHQData caches the series,
    /// and 8 is the intraday (分时) slot. dapan_1 and the Line_* names are the same values under
    /// the names GetHQData uses.
    /// </summary>
    public enum KlineDataPeriod
    {
        min1 = 0,
        min5,
        min15,
        min30,
        min60,
        day,
        week,
        month,
        fenshi = 8,

        dapan_1 = min1,
        Line_5 = min5,
        Line_15 = min15,
        Line_30 = min30,
        Line_60 = min60,
        Line_Day = day,
        Line_Week = week,
        Line_Month = month
    }
}
