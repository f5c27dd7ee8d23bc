/*
 * Plain classes whose public fields Newtonsoft.Json writes out by name as the command JSON. Every
 * field is a string, so numbers such as page, rows and ids go out as JSON strings. A field left
 * unset is written as null unless the serializer is told to skip nulls.
 */
namespace TradingSysUI.Model
{
    // JSON shapes of the commands sent to the trading service (HessianCommand.commandJson).

    public class QuerySend
    {
        public string catalogId;
        public string packId;
        public string productId;
        public string isNeedHead;
        public string page;
        public string rows;
        public string startDate;
        public string endDate;
        public string userName;
    }

    public class PackList_Send
    {
        public string catalogId;
        public string isNeedHead;
        public string page;
        public string rows;
    }

    public class CostPrice_Send
    {
        public string username;
        public string packIds;
    }

    public class DealProfit_Send
    {
        public string username;
    }

    public class FindSortitionApplyList_Send
    {
        public string page;
        public string rows;
    }

    public class FindDrawResult_Send
    {
        public string aId;
        public string userName;
    }
}
