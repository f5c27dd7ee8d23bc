/*
 * Shapes one entry of the downloaded o list, which Json.NET fills by matching property names to
 * JSON keys. Each entry carries a pack id and five buy and five sell levels, each an o_48_child
 * with a price, amount, order count and order id. HQ_Club_Json copies the price and amount of
 * every level, plus the order id of level 1, into the table row for packId.
 */
namespace TradingSysUI.View.hangqing
{
    public class o_48                                     // 五档原油
    {
        /// <summary>
        /// Integer pack id; HQ_Club_Json puts it into a packid filter and turns it into a string to
        /// compare it with the trade panels' PackID.
        /// </summary>
        public int packId
        {
            get { return _packId; }
            set { this._packId = value; }
        }
        private int _packId;

        public string packCode
        {
            get { return _packCode; }
            set { this._packCode = value; }
        }
        private string _packCode;

        public int catalogId
        {
            get { return _catalogId; }
            set { this._catalogId = value; }
        }
        private int _catalogId;

        public string publish
        {
            get { return _publish; }
            set { this._publish = value; }
        }
        private string _publish;

        public string updateTime
        {
            get { return _updateTime; }
            set { this._updateTime = value; }
        }
        private string _updateTime;

        /// <summary>
        /// Best buy level. Any level may be null when its key is absent or null in the JSON, and
        /// the table then gets zeros for that level.
        /// </summary>
        public o_48_child buy1
        {
            get { return _buy1; }
            set { this._buy1 = value; }
        }
        private o_48_child _buy1;

        public o_48_child buy2
        {
            get { return _buy2; }
            set { this._buy2 = value; }
        }
        private o_48_child _buy2;

        public o_48_child buy3
        {
            get { return _buy3; }
            set { this._buy3 = value; }
        }
        private o_48_child _buy3;

        public o_48_child buy4
        {
            get { return _buy4; }
            set { this._buy4 = value; }
        }
        private o_48_child _buy4;

        public o_48_child buy5
        {
            get { return _buy5; }
            set { this._buy5 = value; }
        }
        private o_48_child _buy5;

        /// <summary>
        /// Held as a string and not copied into the table by HQ_Club_Json; the same holds for
        /// sellAmount, packCode, catalogId, publish and updateTime.
        /// </summary>
        public string buyAmount
        {
            get { return _buyAmount; }
            set { this._buyAmount = value; }
        }
        private string _buyAmount;

        public o_48_child sell1
        {
            get { return _sell1;}
            set {this._sell1 = value;}
        }
        private o_48_child _sell1;

        public o_48_child sell2
        {
            get { return _sell2; }
            set { this._sell2 = value; }
        }
        private o_48_child _sell2;

        public o_48_child sell3
        {
            get { return _sell3; }
            set { this._sell3 = value; }
        }
        private o_48_child _sell3;

        public o_48_child sell4
        {
            get { return _sell4; }
            set { this._sell4 = value; }
        }
        private o_48_child _sell4;

        public o_48_child sell5
        {
            get { return _sell5; }
            set { this._sell5 = value; }
        }
        private o_48_child _sell5;

        public string sellAmount
        {
            get { return _sellAmount; }
            set { this._sellAmount = value; }
        }
        private string _sellAmount;
    }

    /// <summary>
    /// One price level: price is a double and amount an int, written straight into the price and
    /// amount columns for that buy or sell level.
    /// </summary>
    public class o_48_child                              // 五档原油
    {
          public double price
        {
            get { return _price; }
            set { this._price = value; }
        }
        private double _price;
        public int amount
        {
            get { return _amount; }
            set { this._amount = value; }
        }
        private int _amount;
        public int orderCount
        {
            get { return _orderCount; }
            set { this._orderCount = value; }
        }
        private int _orderCount;
        /// <summary>
        /// Copied to buyorderid or sellorderid only for buy1 and sell1; orderCount is not copied
        /// anywhere.
        /// </summary>
        public int orderID
        {
            get { return _orderID; }
            set { this._orderID = value; }
        }
        private int _orderID;
    }
}
