/*
 * Checks how CommonData turns rows of its quote table into trade-panel fields, finds items by
 * code, and caps an order's amount. Each test starts from TestHost.Reset, which gives MainForm a
 * fresh CommonData, so rows added by one test don't reach the next. AddRow writes straight into
 * that instance's HangQingTable, and the static look-ups are expected to find those rows.
 */
using System.Collections.Generic;
using System.Data;
using TradingSysUI.Model;
using Xunit;

namespace TradingSysUI.Tests
{
    /// <summary>The quote table's rules that the panels rest on: book, statistics, look-ups and the order limit.</summary>
    public class CommonDataTests
    {
        private readonly CommonData data;

        public CommonDataTests()
        {
            TestHost.Reset();
            data = MainForm._CommonData;
            // Set directly instead of by logging in, so the buy limit below rests on a known
            // commission of 0.003.
            Global._SysProperty = new SysProperty { CatalogID = 48, Comm = 0.003, SysType = "yu" };
        }

        private DataRow AddRow(int packid, string code, double last, params int[] buySellAmounts)
        {
            // Every column gets a typed default (empty string, false or zero) first, so columns a
            // test leaves alone hold defined values rather than DBNull when the panel code reads
            // them.
            DataRow row = data.HangQingTable.NewRow();
            foreach (DataColumn col in data.HangQingTable.Columns)
                row[col] = col.DataType == typeof(string) ? (object)"" : col.DataType == typeof(bool) ? (object)false : 0;
            row["packid"] = packid;
            row["代码"] = code;
            row["最新价"] = last;
            // The amounts come in pairs per book level, buy amount then sell amount, and an odd
            // last value is ignored. Prices step 0.1 away from the last price: with last 1234.5,
            // level 1 buys at 1234.4 and sells at 1234.6.
            for (int i = 0; i < buySellAmounts.Length / 2; i++)
            {
                row["买" + (i + 1) + "价"] = last - 0.1 * (i + 1);
                row["买" + (i + 1) + "量"] = buySellAmounts[2 * i];
                row["卖" + (i + 1) + "价"] = last + 0.1 * (i + 1);
                row["卖" + (i + 1) + "量"] = buySellAmounts[2 * i + 1];
            }
            data.HangQingTable.Rows.Add(row);
            return row;
        }

        [Fact]
        public void BookAndStatistics_AreCopiedFromTheItemsRow()
        {
            // One level only: buy 300 and sell 100. Levels 2 to 5 stay zero, which the panel is
            // expected to show as "-".
            DataRow row = AddRow(7, "480007", 1234.5, 300, 100);
            row["盘内可交易量"] = 200;
            row["成交总量"] = 3;
            row["成交总额"] = 1000;
            row["涨跌值"] = 4.5;
            row["samount"] = 1;
            row["bamount"] = 2;
            Tradepanel_BuySell panel = new Tradepanel_BuySell();

            data.UpdateTradepanel_BuySell_HQ(panel, "7");

            Assert.Equal(1234.5, panel.Nowprice);
            Assert.Equal("1,234.40", panel.B_price1);
            Assert.Equal("300", panel.B_amount1);
            Assert.Equal("-", panel.B_price2);
            Assert.Equal("-", panel.S_amount5);
            Assert.Equal(333.33, panel.Avgprice);          // 1000 / 3 rounded to N2
            Assert.Equal("1.50%", panel.Huanshou);         // 3 / 200
            Assert.Equal(200, panel.Weicha);               // 300 − 100
            Assert.Equal("50.00%", panel.Weibi);           // 200 / 400
            Assert.Equal(1, panel.Neipan);
            Assert.Equal(2, panel.Waipan);

            // No trades, no stock and an empty book give zeros instead of dividing by zero.
            AddRow(8, "480008", 5);
            Tradepanel_BuySell empty = new Tradepanel_BuySell();
            data.UpdateTradepanel_BuySell_HQ(empty, "8");
            Assert.Equal(0, empty.Avgprice);
            Assert.Equal("0.00%", empty.Huanshou);
            Assert.Equal("0.00%", empty.Weibi);

            // The trade panel's copy takes the same book, and an unknown item leaves a panel as it was.
            Tradepanel_BuySell trade = new Tradepanel_BuySell();
            data.UpdateTradepanel_BuySell(trade, "7");
            Assert.Equal("1,234.60", trade.S_price1);
            // Item 9 has no row, so the sell price copied from item 7 must survive.
            data.UpdateTradepanel_BuySell(trade, "9");
            Assert.Equal("1,234.60", trade.S_price1);
        }

        [Fact]
        public void LookUpsByCode_FindOneRowOrGiveTheNoItemValues()
        {
            AddRow(7, "480007", 12.5);
            // The apostrophe checks that a code with a quote character is still matched exactly.
            AddRow(8, "48'008", 0);

            Assert.Equal("7", CommonData.GetPackIDByCode("480007"));
            Assert.Equal("8", CommonData.GetPackIDByCode("48'008"));
            // An empty code gives "0" and a code with no row gives "99999999", two different
            // no-item values.
            Assert.Equal("0", CommonData.GetPackIDByCode(""));
            Assert.Equal("99999999", CommonData.GetPackIDByCode("999999"));
            Assert.Equal(12.5, CommonData.GetPackPriceByCode("480007"));
            Assert.Equal(0, CommonData.GetPackPriceByCode(null));
        }

        [Fact]
        public void MaxAmount_IsLimitedByBalanceOnBuyAndByTradableAmountOnSell()
        {
            // The buy limit is worked out from the account's usable balance and the trade panel's
            // price, with the commission added to the price.
            data._MyTotalAccount._MyAccount.useBalance = 10000;
            data._Tradepanel.Price = 50;
            Tradepanel_BuySell panel = new Tradepanel_BuySell { buysell = "buy" };
            data.UpdateMaxAmount(panel, "7");
            Assert.Equal(199, panel.MaxAmount);            // 10000 / (50 × 1.003) = 199.4

            // A price of zero must give a limit of zero rather than a division by zero.
            data._Tradepanel.Price = 0;
            data.UpdateMaxAmount(panel, "7");
            Assert.Equal(0, panel.MaxAmount);

            // The sell limit is the tradable amount of the goods row whose packId matches the
            // item: 25 for item 7, and 0 for item 5, which has no row.
            data._GoodsListResult = new GoodsListResult { payload = new GoodsListPayload { rows = new List<GoodsInfo> { new GoodsInfo { packId = 3, tradableAmount = 40 }, new GoodsInfo { packId = 7, tradableAmount = 25 } } } };
            Tradepanel_BuySell sell = new Tradepanel_BuySell { buysell = "sell" };
            data.UpdateMaxAmount(sell, "7");
            Assert.Equal(25, sell.MaxAmount);
            data.UpdateMaxAmount(sell, "5");
            Assert.Equal(0, sell.MaxAmount);
            data._GoodsListResult = null;
            // Preset to 9 so the assertion shows the value was reset to zero, not merely left
            // alone.
            sell.MaxAmount = 9;
            data.UpdateMaxAmount(sell, "7");
            Assert.Equal(0, sell.MaxAmount);
            sell.MaxAmount = 9;
            data.UpdateMaxAmount(sell, "0");              // no item chosen: left as it is
            Assert.Equal(9, sell.MaxAmount);
        }
    }
}
