using System.Configuration;
using com.valtetix.csClientService;
using com.valtetix.csClientService.entity;

namespace TradingSysUI.Helper
{
    public delegate HessianResult HessianProxyAsync(HessianCommand cmd);

    /// <summary>Sends commands to the trading service at the app setting ServiceURL.</summary>
    public class HessianHelper
    {
        private static readonly HessianHelper helper = new HessianHelper();

        public static HessianHelper GetHessianHelper()
        {
            return helper;
        }

        public HessianResult HessianProxySync(HessianCommand cmd)
        {
            return new ServiceClient(ConfigurationManager.AppSettings["ServiceURL"]).Send(cmd);
        }

        /// <summary>
        /// Decrypts the body of a successful result ("000000") in place and returns true; any other
        /// result is left as it is and gives false.
        /// </summary>
        public static bool DecryptHessianResult(ref HessianResult r)
        {
            if (r == null || r.result != "000000")
                return false;
            r.body = DESCryp.Decrypt(r.body, DESCryp.key);
            return true;
        }
    }

    /// <summary>The command names the trading service knows.</summary>
    public static class HessianRequestComand
    {
        public const string Login = "Login";
        public const string Logout = "Logout";
        public const string TransFund = "TransFund";
        public const string TransHistoryList = "TransHistoryList";
        public const string PubOrderHistoryList = "PubOrderHistoryList";
        public const string HoldCommoditiesList = "HoldCommoditiesList";
        public const string TransFundItemList = "TransFundItemList";
        public const string GetCostPrice = "GetCostPrice";
        public const string GetDealProfit = "GetDealProfit";
        public const string GetDealTime = "GetDealTime";
        public const string GoodsList = "GoodsList";
        public const string PickupDrawnum = "PickupDrawnum";
        public const string FindSortitionApplyList = "FindSortitionApplyList";
        public const string FindSortitionResultList = "FindSortitionResultList";
        public const string ValidateCertno = "ValidateCertno";
        public const string CreateSign = "CreateSign";
        public const string FindDrawResult = "FindDrawResult";
    }
}
