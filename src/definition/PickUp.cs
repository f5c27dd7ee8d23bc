namespace TradingSysUI.definition
{
    public class PickUpView_Result
    {
        public PickUpGoods pg;
    }

    public class PickUpGoods
    {
        public string id;
        public string packName;
        public string packNumber;//申请提货数量
    }

    public class PickupDrawnum_Send
    {
        public string username;
        public string pickupId;
        /// <summary>
        /// For example, two items of size 16 and one of size 18 are sent as "16,2;18,1".
        /// </summary>
        public string drawnQuery;//圈口,数量;圈口,数量
    }

    /// <summary>One drawn item; properties, so that RandomGoods' grid can bind them.</summary>
    public class PickupDrawnum_Result
    {
        public string zsbh { get; set; }//证书编号
        public string yzm { get; set; }//验证码
        public string qk { get; set; }//圈口尺寸
        public string zl { get; set; }//重量
    }
}
