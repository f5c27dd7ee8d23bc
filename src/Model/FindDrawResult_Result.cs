namespace TradingSysUI.Model
{
    /// <summary>
    /// One sign of a FindDrawResult answer (the payload is an array of these); properties, so
    /// that the result grid can bind them.
    /// </summary>
    public class FindDrawResult_Result
    {
        public string signNo { get; set; }//签号
        public string status { get; set; }//结果
        public int goodsNum { get; set; }//可入库数量
    }
}
