using System;
using System.Collections.Generic;

namespace StockTech
{
    /// <summary>
    /// One bar series of an item: the bar times and the named value arrays ("open", "close",
    /// "ma5", "kdj_k", ...), each Length long, oldest bar first. Missing values are NaN.
    /// </summary>
    public class PriceList
    {
        public DateTime[] Times;
        public KlineDataPeriod Period;
        public Dictionary<string, double[]> Arrays;
        public int Length;

        public PriceList(DateTime[] times, KlineDataPeriod period, Dictionary<string, double[]> series, int length)
        {
            Times = times;
            Period = period;
            Arrays = series;
            Length = length;
        }
    }
}
