/*
 * Pairs a packId string with its capability string.
 */
namespace TradingSysUI.View.hangqing
{
    public class p_48                                     // 盘内可交易量
    {
        public string packId { get; set; }
        public string capability { get; set; }
    }
}
