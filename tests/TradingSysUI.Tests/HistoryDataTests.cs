using System;
using System.IO;
using StockTech;
using TradingSysUI.View.hangqing;
using Xunit;

namespace TradingSysUI.Tests
{
    /// <summary>GetHQData's bars and indicator series from a history text file.</summary>
    public class HistoryDataTests
    {
        private static readonly string File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "history.txt");

        [Fact]
        public void ReadTXT_BuildsTheBarsAndTheIndicatorSeries()
        {
            GetHQData hq = new GetHQData();
            hq.ReadTXT(File, "9", true, (int)KlineDataPeriod.day, 0);
            PriceList list = hq._All_Data["9"][(int)KlineDataPeriod.day];
            var a = list.Arrays;

            Assert.Equal(40, list.Length);
            Assert.Equal(new DateTime(2026, 1, 6), list.Times[1]);
            Assert.Equal(10.15, a["close"][1]);
            Assert.True(double.IsNaN(a["ma5"][3]));
            Assert.Equal(10.24, a["ma5"][4]);                  // (10 + 10.15 + 10.3 + 10.3 + 10.45) / 5
            Assert.Equal(12.0, a["ROC(12)"][12]);              // (11.2 / 10 − 1) × 100
            Assert.Equal(11.3, a["Boll(26,2)_Mid"][25]);       // SMA(26) 11.298
            Assert.Equal(12.8, a["Boll(26,2)_Up"][25]);        // + 2 σ
            Assert.Equal(0, a["OBV"][0]);                      // the first bar's volume is left out
            Assert.True(double.IsNaN(a["CCI(14)"][12]) && !double.IsNaN(a["CCI(14)"][13]));
            foreach (string key in new[] { "MFI(14)", "AD", "kdj_k", "kdj_d", "kdj_j" })
                Assert.Equal(40, a[key].Length);
            for (int i = 0; i < 40; i++)
            {
                Assert.Equal(2 * (a["emaDiff"][i] - a["dea"][i]), a["macdDiff"][i], 9);
                Assert.Equal(3 * a["kdj_k"][i] - 2 * a["kdj_d"][i], a["kdj_j"][i], 9);
            }
            Assert.True(a["emaDiff"][39] > 0);                 // a rising series: the fast EMA is above the slow one

            // A second read for the same item and period keeps the data already loaded.
            hq.ReadTXT(File, "9", false, (int)KlineDataPeriod.day, 0);
            Assert.Same(list, hq._All_Data["9"][(int)KlineDataPeriod.day]);

            // Intraday points take the supplied open at every slot.
            hq.ReadTXT(File, "9", false, (int)KlineDataPeriod.fenshi, 9.5);
            PriceList fenshi = hq._All_Data["9"][(int)KlineDataPeriod.fenshi];
            Assert.Equal(9.5, fenshi.Arrays["open"][39]);
            Assert.Equal(10.15, fenshi.Arrays["close"][1]);
            Assert.False(fenshi.Arrays.ContainsKey("ma5"));
        }
    }
}
