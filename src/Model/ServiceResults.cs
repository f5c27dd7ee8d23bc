/*
 * Plain classes with public fields that Newtonsoft.Json fills from the service's JSON answers,
 * each field matched to a JSON key by its name. Several answers share one envelope of success,
 * message and payload, with the payload typed per answer. MyHessianResult instead keeps its
 * payload as a raw JToken tree, so one class can carry any payload shape until it is converted.
 * Collections start out empty, so an answer that omits rows yields an empty collection rather than
 * null.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace TradingSysUI.Model
{
    // JSON shapes of the trading service's answers (the decrypted HessianResult.body).

    public class MyHessianResult
    {
        public bool success;
        public string message;
        public JToken payload;
    }

    public class LoginResult
    {
        public bool success;
        public string message;
        public LoginInfo payload;
    }

    public class LoginInfo
    {
        public string userName;
        public string password;
    }

    public class MyAccountResult
    {
        public bool success;
        public string message;
        public MyAccount payload;
    }

    public class MyAccount
    {
        public double useBalance;//可用资金
    }

    public class MyTotalAccount
    {
        /// <summary>
        /// Created up front, so the account part can be read or set before any account answer has
        /// filled it.
        /// </summary>
        public MyAccount _MyAccount = new MyAccount();
        public double GoodsValue;//持仓市值
    }

    public class DealListResult
    {
        public List<DealInfo> rows = new List<DealInfo>();
    }

    public class DealInfo
    {
        public long dealTime;//成交时间 毫秒
    }

    public class OrderListResult
    {
        public bool success;
    }

    public class GoodsListResult
    {
        public bool success;
        public string message;
        public GoodsListPayload payload;
    }

    public class GoodsListPayload
    {
        public List<GoodsInfo> rows = new List<GoodsInfo>();
    }

    public class GoodsInfo
    {
        public int packId;
        public int tradableAmount;//可卖数量
        public double totalAmount;//持有数量
        public double newprice;//最新价
        public double costprice;//成本价
        public double buysum;//买入金额
        public double sellsum;//卖出金额
    }

    public class MoneyResult
    {
    }

    public class MarketTotalAmount
    {
    }

    public class CostPrice_Result
    {
        /// <summary>
        /// packId is text in this shape, while GoodsInfo and DealProfit_Result carry it as a
        /// number.
        /// </summary>
        public string packId;
        /// <summary>
        /// Together with amount this gives an average cost: the total bought value divided by the
        /// total bought count.
        /// </summary>
        public double price;//买入总金额
        public double amount;//买入总数量
    }

    public class DealProfit_Result
    {
        public int packId;
        public double buysum;
        public double sellsum;
        public double avgprice;
    }

    public class PackListResult
    {
        public bool success;
        public string message;
        public PackListPayload payload;
    }

    public class PackListPayload
    {
        /// <summary>
        /// An array here rather than a list; it starts with zero elements for the same reason as
        /// the lists above.
        /// </summary>
        public PackInfo[] rows = new PackInfo[0];
    }

    public class PackInfo
    {
        public int id;
        public string code;
        public string name;
        public int catalogId;
        public int productId;
        public string initiationTime;//挂牌时间 毫秒
        public int special;
    }

    public class FindSortitionApplyList_Result1
    {
        public int total;
        public List<FindSortitionApplyList_Result> rows = new List<FindSortitionApplyList_Result>();
    }

    /// <summary>One warehousing activity; properties, so that the lists' grids can bind them.</summary>
    public class FindSortitionApplyList_Result
    {
        public string id { get; set; }
        public string name { get; set; }
        public int _tradeNum { get; set; }//标准入库总量
        public int _signNum { get; set; }//总入库签数
        public int _goodsNum { get; set; }//每签可入库数量
        public int _personSignNum { get; set; }//可申请总签数
    }

    public class sohu_ip_info
    {
    }
}
