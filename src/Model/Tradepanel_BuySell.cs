namespace TradingSysUI.Model
{
    /// <summary>
    /// One buy/sell panel: the five-level book of an item, its market statistics and the order
    /// being entered.
    /// </summary>
    public class Tradepanel_BuySell
    {
        public string PackID = "0";
        public string buysell = "buy";
        public double Price;
        public int MaxAmount;
        public double Nowprice;
        /// <summary>
        /// Book prices and amounts are strings, unlike Price and Nowprice. Zhangfu, Huanshou and
        /// Weibi are strings too, and the other statistics are numbers, so the strings need parsing
        /// before any arithmetic.
        /// </summary>
        public string B_price1, B_price2, B_price3, B_price4, B_price5;
        public string B_amount1, B_amount2, B_amount3, B_amount4, B_amount5;
        public string S_price1, S_price2, S_price3, S_price4, S_price5;
        public string S_amount1, S_amount2, S_amount3, S_amount4, S_amount5;
        public string B_OrderID, S_OrderID;
        public int Kucun;//盘内可交易量
        public double Zhangdie;//涨跌值
        public string Zhangfu;//涨跌幅
        public double High, Low;
        public int Totalamount;//成交总量
        public double Totalprice;//成交总额
        public double Avgprice;//均价
        public int Nowamount;//现量
        public string Huanshou;//换手
        public int Weicha;//委差
        public string Weibi;//委比
        public int Neipan, Waipan;//内盘 外盘
    }
}
