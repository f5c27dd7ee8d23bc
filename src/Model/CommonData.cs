/*
 * Holds the client's shared market and account state: a quote DataTable built in the constructor
 * with fixed Chinese-named columns, two empty copies of its schema for filtered and live-display
 * views, and result objects for login, orders, deals, goods, money and the buy/sell panels. The
 * helper methods read shared state through MainForm._CommonData rather than through this, so they
 * see whatever instance that field holds. UpdateTradepanel_BuySell and its _HQ variant look up one
 * row by packid and copy its five price and amount levels into a Tradepanel_BuySell as display
 * strings. UpdateMaxAmount sizes an order from the account balance or the goods list, and
 * GetPackIDByCode turns a code into the packid these methods take.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using AppException;

namespace TradingSysUI.Model
{
    public class CommonData
    {
        #region 行情数据
        /// <summary>
        /// Master quote table with one row per pack, looked up by packid or 代码 through
        /// DataTable.Select. Every lookup in this class needs exactly one matching row and treats
        /// zero or several matches as not found.
        /// </summary>
        public DataTable HangQingTable;//行情表
        /// <summary>
        /// Starts empty with the same 42 columns as HangQingTable.
        /// </summary>
        public DataTable HangQingTable_Select;//行情表筛选过后
        /// <summary>
        /// Starts empty with HangQingTable's 42 typed columns, then one untyped string column per
        /// column suffixed _IsNew, then one suffixed _RedGreen, 126 columns in all.
        /// </summary>
        public DataTable HangQingTable_Now; //实时大屏行情表，因行情表更新会导致闪烁过多
        public bool AutoFlushData = true;//是否自动刷新行情数据
        /// <summary>
        /// A Mutex belongs to the thread that acquires it and must be released from that same
        /// thread; this one is created without initial ownership.
        /// </summary>
        public System.Threading.Mutex Mutex_HangQingTable_Now = new System.Threading.Mutex();

        public bool IsConn_hangqing = false;//是否连接行情服务器
        #endregion

        public DateTime servertime = DateTime.Now;//服务器时间

        #region 资金数据
        public MyTotalAccount _MyTotalAccount = new MyTotalAccount();//交易账户个人主数据
        #endregion

        #region 成交数据
        /// <summary>
        /// Starts at DateTime.MinValue, so it is earlier than any real deal time.
        /// </summary>
        public DateTime MaxDealTime = DateTime.MinValue;//最新成交索引数据时间
        #endregion

        #region 成本价查询数据
        public List<CostPrice_Result> CostPrice_Result_List = new List<CostPrice_Result>();
        #endregion

        #region 当前商品挂单数据

        /// <summary>
        /// For buy orders UpdateMaxAmount divides the balance by this panel's Price, whichever
        /// panel is passed to it.
        /// </summary>
        public Tradepanel_BuySell _Tradepanel = new Tradepanel_BuySell();//买卖盘数据

        #endregion

        #region 行情数据

        public Tradepanel_BuySell _Tradepanel_HQ = new Tradepanel_BuySell();//买卖盘数据

        #endregion

        #region 登录数据
        public LoginResult _LoginResult = new LoginResult();//当前登录的异步返回结果
        public List<LoginResult> list_LoginResult = new List<LoginResult>();//已登录的当前客户端账户
        #endregion

        #region 总成交数据
        public DealListResult _DealListResult = new DealListResult();
        #endregion

        #region 总委托数据

        public OrderListResult _OrderListResult = new OrderListResult();
        #endregion

        /// <summary>
        /// The setter accepts null, and UpdateMaxAmount checks for a null result or payload before
        /// it reads rows.
        /// </summary>
        public GoodsListResult _GoodsListResult
        {
            get { return goodsListResult; }
            set { goodsListResult = value; }
        }
        private  GoodsListResult goodsListResult = new GoodsListResult();



        #region 累计数据
        public MoneyResult _MoneyResult = new MoneyResult();//总累计数据
        #endregion

        public MarketTotalAmount _MarketTotalAmount = new MarketTotalAmount();

        public CommonData()
        {
            #region 行情数据
            HangQingTable = new DataTable();
            HangQingTable.Columns.Add("代码", typeof(System.String));
            HangQingTable.Columns.Add("名称", typeof(System.String));
            HangQingTable.Columns.Add("最新价", typeof(System.Double));
            HangQingTable.Columns.Add("涨跌幅", typeof(System.String));
            HangQingTable.Columns.Add("涨跌值", typeof(System.Double));
            HangQingTable.Columns.Add("振幅", typeof(System.String));
            HangQingTable.Columns.Add("今日挂牌价", typeof(System.Double));
            HangQingTable.Columns.Add("最高价", typeof(System.Double));
            HangQingTable.Columns.Add("最低价", typeof(System.Double));
            HangQingTable.Columns.Add("成交总额", typeof(System.Double));
            HangQingTable.Columns.Add("成交总量", typeof(System.Double));
            HangQingTable.Columns.Add("盘内可交易量", typeof(System.Double));
            HangQingTable.Columns.Add("买1价", typeof(System.Double));
            HangQingTable.Columns.Add("买1量", typeof(System.Int32));
            HangQingTable.Columns.Add("卖1价", typeof(System.Double));
            HangQingTable.Columns.Add("卖1量", typeof(System.Int32));
            HangQingTable.Columns.Add("买2价", typeof(System.Double));
            HangQingTable.Columns.Add("买2量", typeof(System.Int32));
            HangQingTable.Columns.Add("卖2价", typeof(System.Double));
            HangQingTable.Columns.Add("卖2量", typeof(System.Int32));
            HangQingTable.Columns.Add("买3价", typeof(System.Double));
            HangQingTable.Columns.Add("买3量", typeof(System.Int32));
            HangQingTable.Columns.Add("卖3价", typeof(System.Double));
            HangQingTable.Columns.Add("卖3量", typeof(System.Int32));

            HangQingTable.Columns.Add("packid", typeof(System.Int32));
            HangQingTable.Columns.Add("catalogid", typeof(System.Int32));
            HangQingTable.Columns.Add("productid", typeof(System.Int32));

            HangQingTable.Columns.Add("买4价", typeof(System.Double));
            HangQingTable.Columns.Add("买4量", typeof(System.Int32));
            HangQingTable.Columns.Add("卖4价", typeof(System.Double));
            HangQingTable.Columns.Add("卖4量", typeof(System.Int32));
            HangQingTable.Columns.Add("买5价", typeof(System.Double));
            HangQingTable.Columns.Add("买5量", typeof(System.Int32));
            HangQingTable.Columns.Add("卖5价", typeof(System.Double));
            HangQingTable.Columns.Add("卖5量", typeof(System.Int32));
            HangQingTable.Columns.Add("IsNewPack", typeof(System.Boolean));

            HangQingTable.Columns.Add("现量", typeof(System.Int32));
            HangQingTable.Columns.Add("bamount", typeof(System.Int32));
            HangQingTable.Columns.Add("samount", typeof(System.Int32));
            HangQingTable.Columns.Add("special", typeof(System.Int32));

            HangQingTable.Columns.Add("buyorderid", typeof(System.Int32));
            HangQingTable.Columns.Add("sellorderid", typeof(System.Int32));


            // DefaultView.ToTable copies the schema into a new, separate table. Clear keeps the
            // copy empty.
            HangQingTable_Now = HangQingTable.DefaultView.ToTable();
            HangQingTable_Now.Rows.Clear();
            HangQingTable_Select = HangQingTable.DefaultView.ToTable();
            HangQingTable_Select.Rows.Clear();

            // Both loops read Columns.Count from HangQingTable, which they don't change, so each
            // runs 42 times. Columns added without a type hold strings.
            for (int k = 0; k < HangQingTable.Columns.Count; k++)
                HangQingTable_Now.Columns.Add(HangQingTable.Columns[k].ColumnName + "_IsNew");
            for (int k = 0; k < HangQingTable.Columns.Count; k++)
                HangQingTable_Now.Columns.Add(HangQingTable.Columns[k].ColumnName + "_RedGreen");
            #endregion
        }

        /// <summary>
        /// Copies one row's five bid and ask levels into the panel passed in. That parameter hides
        /// the _Tradepanel field, so the field is changed only when it is the object passed.
        /// </summary>
        public void UpdateTradepanel_BuySell(Tradepanel_BuySell _Tradepanel, string PackID)
        {
            try
            {
                // packid is an Int32 column, so the filter compares numbers: PackID "1203" becomes
                // packid=1203. A non-numeric or empty PackID makes Select throw, and the catch
                // below logs it.
                var res_rows = MainForm._CommonData.HangQingTable.Select("packid=" + PackID);
                // Zero or several matches leave the panel unchanged.
                if (res_rows.Length == 1)
                {
                    try
                    {
                        _Tradepanel.Nowprice = Convert.ToDouble(res_rows[0]["最新价"].ToString());
                    }
                    catch { }
                    // A zero price or amount shows as "-". Prices use N2, so 12.5 becomes "12.50",
                    // with group separators from the current culture. A DBNull level throws in the
                    // first Convert, and the outer catch logs it with the earlier levels already
                    // written.
                    _Tradepanel.B_price1 = Convert.ToDouble(res_rows[0]["买1价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["买1价"]).ToString("N2");
                    _Tradepanel.B_price2 = Convert.ToDouble(res_rows[0]["买2价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["买2价"]).ToString("N2");
                    _Tradepanel.B_price3 = Convert.ToDouble(res_rows[0]["买3价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["买3价"]).ToString("N2");
                    _Tradepanel.B_price4 = Convert.ToDouble(res_rows[0]["买4价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["买4价"]).ToString("N2");
                    _Tradepanel.B_price5 = Convert.ToDouble(res_rows[0]["买5价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["买5价"]).ToString("N2");
                    _Tradepanel.B_amount1 = Convert.ToInt32(res_rows[0]["买1量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["买1量"]).ToString();
                    _Tradepanel.B_amount2 = Convert.ToInt32(res_rows[0]["买2量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["买2量"]).ToString();
                    _Tradepanel.B_amount3 = Convert.ToInt32(res_rows[0]["买3量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["买3量"]).ToString();
                    _Tradepanel.B_amount4 = Convert.ToInt32(res_rows[0]["买4量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["买4量"]).ToString();
                    _Tradepanel.B_amount5 = Convert.ToInt32(res_rows[0]["买5量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["买5量"]).ToString();
                    _Tradepanel.S_price1 = Convert.ToDouble(res_rows[0]["卖1价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["卖1价"]).ToString("N2");
                    _Tradepanel.S_price2 = Convert.ToDouble(res_rows[0]["卖2价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["卖2价"]).ToString("N2");
                    _Tradepanel.S_price3 = Convert.ToDouble(res_rows[0]["卖3价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["卖3价"]).ToString("N2");
                    _Tradepanel.S_price4 = Convert.ToDouble(res_rows[0]["卖4价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["卖4价"]).ToString("N2");
                    _Tradepanel.S_price5 = Convert.ToDouble(res_rows[0]["卖5价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["卖5价"]).ToString("N2");
                    _Tradepanel.S_amount1 = Convert.ToInt32(res_rows[0]["卖1量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["卖1量"]).ToString();
                    _Tradepanel.S_amount2 = Convert.ToInt32(res_rows[0]["卖2量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["卖2量"]).ToString();
                    _Tradepanel.S_amount3 = Convert.ToInt32(res_rows[0]["卖3量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["卖3量"]).ToString();
                    _Tradepanel.S_amount4 = Convert.ToInt32(res_rows[0]["卖4量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["卖4量"]).ToString();
                    _Tradepanel.S_amount5 = Convert.ToInt32(res_rows[0]["卖5量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["卖5量"]).ToString();

                    // The order ids are copied as strings; DBNull gives an empty string.
                    _Tradepanel.B_OrderID = res_rows[0]["buyorderid"].ToString();
                    _Tradepanel.S_OrderID = res_rows[0]["sellorderid"].ToString();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller gets no sign that the panel may
                // be only partly updated.
                CALNOBEXException.WriteException(ex);
            }
        }


        /// <summary>
        /// Does the same level copy as UpdateTradepanel_BuySell, then adds the quote summary
        /// fields.
        /// </summary>
        public void UpdateTradepanel_BuySell_HQ(Tradepanel_BuySell _Tradepanel, string PackID)
        {
            try
            {
                var res_rows = MainForm._CommonData.HangQingTable.Select("packid=" + PackID);
                if (res_rows.Length == 1)
                {
                    try
                    {
                        _Tradepanel.Nowprice = Convert.ToDouble(res_rows[0]["最新价"].ToString());
                    }
                    catch { }
                    _Tradepanel.B_price1 = Convert.ToDouble(res_rows[0]["买1价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["买1价"]).ToString("N2");
                    _Tradepanel.B_price2 = Convert.ToDouble(res_rows[0]["买2价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["买2价"]).ToString("N2");
                    _Tradepanel.B_price3 = Convert.ToDouble(res_rows[0]["买3价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["买3价"]).ToString("N2");
                    _Tradepanel.B_price4 = Convert.ToDouble(res_rows[0]["买4价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["买4价"]).ToString("N2");
                    _Tradepanel.B_price5 = Convert.ToDouble(res_rows[0]["买5价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["买5价"]).ToString("N2");
                    _Tradepanel.B_amount1 = Convert.ToInt32(res_rows[0]["买1量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["买1量"]).ToString();
                    _Tradepanel.B_amount2 = Convert.ToInt32(res_rows[0]["买2量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["买2量"]).ToString();
                    _Tradepanel.B_amount3 = Convert.ToInt32(res_rows[0]["买3量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["买3量"]).ToString();
                    _Tradepanel.B_amount4 = Convert.ToInt32(res_rows[0]["买4量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["买4量"]).ToString();
                    _Tradepanel.B_amount5 = Convert.ToInt32(res_rows[0]["买5量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["买5量"]).ToString();
                    _Tradepanel.S_price1 = Convert.ToDouble(res_rows[0]["卖1价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["卖1价"]).ToString("N2");
                    _Tradepanel.S_price2 = Convert.ToDouble(res_rows[0]["卖2价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["卖2价"]).ToString("N2");
                    _Tradepanel.S_price3 = Convert.ToDouble(res_rows[0]["卖3价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["卖3价"]).ToString("N2");
                    _Tradepanel.S_price4 = Convert.ToDouble(res_rows[0]["卖4价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["卖4价"]).ToString("N2");
                    _Tradepanel.S_price5 = Convert.ToDouble(res_rows[0]["卖5价"]) == 0 ? "-" : Convert.ToDouble(res_rows[0]["卖5价"]).ToString("N2");
                    _Tradepanel.S_amount1 = Convert.ToInt32(res_rows[0]["卖1量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["卖1量"]).ToString();
                    _Tradepanel.S_amount2 = Convert.ToInt32(res_rows[0]["卖2量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["卖2量"]).ToString();
                    _Tradepanel.S_amount3 = Convert.ToInt32(res_rows[0]["卖3量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["卖3量"]).ToString();
                    _Tradepanel.S_amount4 = Convert.ToInt32(res_rows[0]["卖4量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["卖4量"]).ToString();
                    _Tradepanel.S_amount5 = Convert.ToInt32(res_rows[0]["卖5量"]) == 0 ? "-" : Convert.ToInt32(res_rows[0]["卖5量"]).ToString();

                    #region 添加行情信息
                    // These reads are outside the Nowprice try, so a value that won't parse here
                    // stops the remaining fields, order ids included, and goes to the outer catch.
                    _Tradepanel.Kucun = Convert.ToInt32(res_rows[0]["盘内可交易量"].ToString());
                    _Tradepanel.Zhangdie = Convert.ToDouble(res_rows[0]["涨跌值"].ToString());
                    _Tradepanel.Zhangfu = res_rows[0]["涨跌幅"].ToString();
                    _Tradepanel.High = Convert.ToDouble(res_rows[0]["最高价"].ToString());
                    _Tradepanel.Low = Convert.ToDouble(res_rows[0]["最低价"].ToString());
                    _Tradepanel.Totalamount = Convert.ToInt32(res_rows[0]["成交总量"].ToString());
                    _Tradepanel.Totalprice = Convert.ToDouble(res_rows[0]["成交总额"].ToString());
                    // Average price is turnover divided by volume, rounded by formatting with N2
                    // and parsing back: 12341 / 1000 = 12.341 → "12.34" → 12.34. A zero volume
                    // gives 0 and avoids dividing by zero.
                    _Tradepanel.Avgprice = _Tradepanel.Totalamount == 0 ? 0 : Convert.ToDouble((_Tradepanel.Totalprice / _Tradepanel.Totalamount).ToString("N2"));
                    _Tradepanel.Nowamount = Convert.ToInt32(res_rows[0]["现量"].ToString());
                    // Turnover ratio: Totalamount 250 and Kucun 1000 give "25.00%". Kucun 0 gives
                    // "0.00%".
                    _Tradepanel.Huanshou = _Tradepanel.Kucun == 0 ? "0.00%" : (((double)_Tradepanel.Totalamount / (double)_Tradepanel.Kucun) * 100).ToString("N2") + "%";//换手
                    // Each total adds the five levels of one side, so the empty levels shown as
                    // "-" add 0.
                    int SumBuy = Convert.ToInt32(res_rows[0]["买1量"]) + Convert.ToInt32(res_rows[0]["买2量"]) + Convert.ToInt32(res_rows[0]["买3量"]) + Convert.ToInt32(res_rows[0]["买4量"]) + Convert.ToInt32(res_rows[0]["买5量"]);
                    int SumSell = Convert.ToInt32(res_rows[0]["卖1量"]) + Convert.ToInt32(res_rows[0]["卖2量"]) + Convert.ToInt32(res_rows[0]["卖3量"]) + Convert.ToInt32(res_rows[0]["卖4量"]) + Convert.ToInt32(res_rows[0]["卖5量"]);
                    // SumBuy 300 and SumSell 100 give Weicha 200.
                    _Tradepanel.Weicha = SumBuy - SumSell;//委差
                    // The same numbers give Weibi 200 / 400 × 100 = "50.00%". If both sides are
                    // zero the result is "0.00%".
                    _Tradepanel.Weibi = SumBuy + SumSell == 0 ? "0.00%" : (((double)(SumBuy - SumSell) / (double)(SumBuy + SumSell)) * 100).ToString("N2") + "%";//委比

                    // Neipan comes from samount and Waipan from bamount.
                    _Tradepanel.Neipan = Convert.ToInt32(res_rows[0]["samount"].ToString());
                    _Tradepanel.Waipan = Convert.ToInt32(res_rows[0]["bamount"].ToString());
                    #endregion
                    _Tradepanel.B_OrderID = res_rows[0]["buyorderid"].ToString();
                    _Tradepanel.S_OrderID = res_rows[0]["sellorderid"].ToString();
                }
            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        /// <summary>
        /// Sets MaxAmount on the panel passed in according to its buysell value: "buy" divides the
        /// usable balance, and any other value takes the goods list's tradable amount for the pack.
        /// </summary>
        public void UpdateMaxAmount(Tradepanel_BuySell _Tradepanel, string PackID)
        {
            try
            {
                //获取当前的购买份数

                if (PackID == "0")
                    return;

                // Before this, PackID "0", which GetPackIDByCode returns for an empty code,
                // returns at once and leaves MaxAmount as it was. Only the exact string "buy"
                // takes this branch.
                if (_Tradepanel.buysell == "buy")
                {

                    if (MainForm._CommonData._Tradepanel.Price == 0)
                    {
                        _Tradepanel.MaxAmount = 0;
                    }
                    else
                    {
                        // Unit price plus commission rate: useBalance 1000, Price 9.9 and Comm
                        // 0.01 give 1000 / 9.999 ≈ 100.01.
                        double amount = (MainForm._CommonData._MyTotalAccount._MyAccount.useBalance) / (MainForm._CommonData._Tradepanel.Price * (1 + (Global._SysProperty.Comm)));

                        // Truncates by keeping the text before the decimal point, so 100.01
                        // becomes 100.
                        _Tradepanel.MaxAmount = Convert.ToInt32(amount.ToString().Split('.')[0]);
                    }


                }
                else
                {
                    if (MainForm._CommonData._GoodsListResult != null && MainForm._CommonData._GoodsListResult.payload != null)
                    {
                        if (MainForm._CommonData._GoodsListResult.payload.rows != null && MainForm._CommonData._GoodsListResult.payload.rows.Count > 0)
                        {
                            for (int i = 0; i < MainForm._CommonData._GoodsListResult.payload.rows.Count; i++)
                            {
                                // The loop resets MaxAmount to 0 after each row that doesn't match
                                // and stops at the first match, so a pack missing from the list
                                // ends at 0.
                                if (MainForm._CommonData._GoodsListResult.payload.rows[i].packId.ToString() == PackID)
                                {
                                    _Tradepanel.MaxAmount = MainForm._CommonData._GoodsListResult.payload.rows[i].tradableAmount;
                                    break;
                                }
                                _Tradepanel.MaxAmount = 0;
                            }
                        }
                        else
                        {
                            _Tradepanel.MaxAmount = 0;
                        }
                    }
                    else
                    {
                        _Tradepanel.MaxAmount = 0;
                    }
                }

            }
            catch (Exception ex)
            {
                CALNOBEXException.WriteException(ex);
            }
        }

        /// <summary>
        /// 通过代码获取相应的packID
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string GetPackIDByCode(string code)
        {
            // A null or empty code gives "0", which makes UpdateMaxAmount return at once.
            if (string.IsNullOrEmpty(code))
                return "0";
            // Single quotes are doubled to fit the string-literal syntax of the Select expression:
            // A'B becomes 'A''B'.
            var res_rows = MainForm._CommonData.HangQingTable.Select("代码='" + code.Replace("'", "''") + "'");
            if (res_rows.Length == 1)
            {
                return res_rows[0]["packid"].ToString();
            }
            // Zero or several matches return "99999999".
            return "99999999";
        }

        /// <summary>
        /// Returns the latest price for a code. It returns 0 when the code doesn't match exactly
        /// one row or the price is empty or won't parse, and a null code is searched as an empty
        /// string.
        /// </summary>
        public static double GetPackPriceByCode(string code)
        { 
             var res_rows = MainForm._CommonData.HangQingTable.Select("代码='" + (code ?? string.Empty).Replace("'", "''") + "'");
             if (res_rows.Length == 1)
             {
                 try
                 {
                     return Convert.ToDouble(res_rows[0]["最新价"].ToString());
                 }
                 catch
                 {
                     return 0;
                 }
             }
             return 0;
        }
    }
}
