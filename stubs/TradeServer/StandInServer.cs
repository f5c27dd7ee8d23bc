// TradeServer: a stand-in for the two servers the TradingSysUI client talks to, the trading
// service and the quote file server, in one HttpListener on http://127.0.0.1:<port>/.
// Nothing in its answers is fixed: every answer is computed from the loaded data file and the
// request, and the lots applied for, the draws made and the pickup pools drawn from are kept in
// memory for as long as the server runs (the file itself is never written).
//
//   mono TradeServer.exe <port> <data.json>     prints "listening on http://127.0.0.1:<port>/"
//   in-process: var s = new StandInServer(file); s.Start(port); ... s.Stop(); s.LoggedOut
//
// PROTOCOL
//   POST /service  {"command": "...", "commandJson": DES(text)}  (DESCryp.Encrypt with DESCryp.key)
//     -> {"result": "000000", "body": DES(answer), "msg": ""}. Errors have no body:
//        100001 malformed request, 100002 unknown command, 100003 unknown user.
//     Business refusals are "000000" with body {"success": false, "message": "<reason>"}.
//     Commands (Q = QuerySend: userName, packId, startDate, endDate, page, rows):
//       Login {userName,password}   Logout "u1,u2" (records any names)   TransFund "user"
//       TransHistoryList Q   PubOrderHistoryList Q (payload.rows is a JSON string)
//       HoldCommoditiesList Q   TransFundItemList Q   GetDealProfit {username}
//       GetCostPrice {username,packIds:"1,2"}   GetDealTime "user" (body: "yyyy-MM-dd HH:mm:ss")
//       GoodsList {catalogId,page,rows}   FindSortitionApplyList / FindSortitionResultList {page,rows}
//       ValidateCertno {aId,userName} (balance + holdings at listed price >= 20,000)
//       CreateSign {aId,userName,signNum}   FindDrawResult {aId,userName} (first query draws)
//       PickupDrawnum {username,pickupId,drawnQuery:"49,2;55,1"}
//   GET /version   the data's clientVersion, plain text.
//   GET /quote/constantly/{cat}/o_{cat}.json   five-level book per item      (o_48)
//   GET /quote/constantly/{cat}/t_{cat}.json   today's statistics per item    (t_48)
//   GET /quote/constantly/{cat}/p_{cat}.json   tradable stock per item        (p_48)
//   GET /quote/history/{cat}/{pack}/{period}/k.json    all bars, oldest first (KLineData)
//   GET /quote/constantly/{cat}/{pack}/{period}/k.json the latest bar only ([] without deals)
//     Any of these with ".zip" appended: a zip archive holding that one file. period is one of
//     m1 m5 m15 m30 h d w m. Anything else: 404. The book sums the open orders per price (orderID:
//     the oldest order at that level); t covers today's deals (bamount/samount by aggressor side);
//     bars aggregate all the item's deals, tradeDate = bar start (clock minutes/hours, day, week
//     from Monday, month), balancePrice = totalMoney / totalAmount, reserveCount = stock.
//   Dates in requests are "yyyy-MM-dd HH:mm:ss" ranges [startDate, endDate); times in answers are
//   Unix-epoch milliseconds of local time. page (1-based) and rows page the lists that have them.
//
// DATA FILE (JSON). "day" values count trading days (Mon-Fri) from today: 0 is today whatever
// the weekday, -1 the weekday before, and so on; times are "HH:mm" local time. So the sample
// stays current.
//   {
//     "clientVersion": "1.0.0.1",
//     "catalogId": 48,
//     "users":    [{"userName": "zhangsan", "password": "123456", "balance": 50000}],
//     "items":    [{"id": 1, "code": "480001", "name": "...", "productId": 1, "listedPrice": 12.5,
//                   "listedDay": -200, "special": 0, "stock": 5000}],
//                 listedPrice: today's listed price (t openPrice, the value of holdings);
//                 listedDay: the day of listing (GoodsList initiationTime, at 09:00);
//                 stock: tradable stock (p capability, k reserveCount)
//     "holdings": [{"userName": "zhangsan", "packId": 1, "totalAmount": 500, "tradableAmount": 400}],
//     "deals":    [[packId, day, "HH:mm", price, amount, buyer, seller, side], ...]
//                 side = the aggressor, "buy" or "sell"; buyer and seller need not be users
//     "orders":   [[orderId, userName, packId, "buy"|"sell", price, amount, day, "HH:mm"], ...]
//                 the open orders (the book; PubOrderHistoryList; buy orders freeze balance)
//     "fundItems":[{"userName": "zhangsan", "day": -3, "time": "10:00", "amount": 10000, "type": "入金"}],
//                 time optional ("09:00")
//     "activities":[{"id": "A1", "name": "...", "tradeNum": 1000, "signNum": 10, "goodsNum": 100,
//                   "personSignNum": 5, "open": true, "applications": [{"userName": "x", "lots": 2}]}],
//                 closeAfterMinutes (optional): applications close that many minutes after the
//                 server started; applications (optional): lots applied for before it started; lots
//                 are numbered "{id}-{n}" in order of application (these first, then CreateSign's)
//     "pickups":  [{"id": "P1", "pools": {"49": [{"zsbh": "...", "yzm": "...", "zl": "..."}], ...}}]
//   }
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TradingSysUI.Helper;

namespace TradeServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 2 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: mono TradeServer.exe <port> <data.json>");
                return 2;
            }
            var server = new StandInServer(args[1]);
            server.Start(port);
            Console.WriteLine("listening on http://127.0.0.1:" + port + "/");
            Console.Out.Flush();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    public class StandInServer
    {
        public const decimal ApplyThreshold = 20000m;

        /// <summary>User names received by Logout, in order.</summary>
        public List<string> LoggedOut = new List<string>();
        public MarketData Data { get; private set; }

        private readonly object gate = new object();
        private readonly Random rng = new Random();
        private static readonly Encoding Utf8 = new UTF8Encoding(false);
        private HttpListener listener;

        public StandInServer(string dataFile)
        {
            Data = MarketData.Load(dataFile);
        }

        public void Start(int port)
        {
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "TradeServer" }.Start(listener);
        }

        public void Stop()
        {
            HttpListener l = listener;
            listener = null;
            if (l == null) return;
            try { l.Stop(); l.Close(); } catch (Exception) { }
        }

        private void Loop(object state)
        {
            var l = (HttpListener)state;
            while (l.IsListening)
            {
                HttpListenerContext c;
                try { c = l.GetContext(); } catch (Exception) { break; }
                ThreadPool.QueueUserWorkItem(_ => Handle(c));
            }
        }

        private void Handle(HttpListenerContext c)
        {
            try
            {
                string method = c.Request.HttpMethod, path = c.Request.Url.AbsolutePath;
                if (method == "POST" && path == "/service")
                {
                    string body;
                    using (var reader = new StreamReader(c.Request.InputStream, Utf8)) body = reader.ReadToEnd();
                    Reply(c, 200, "application/json; charset=utf-8", Utf8.GetBytes(Service(body)));
                }
                else if (method == "GET" && path == "/version")
                    Reply(c, 200, "text/plain; charset=utf-8", Utf8.GetBytes(Data.clientVersion));
                else if (method == "GET" && path.StartsWith("/quote/"))
                {
                    byte[] file;
                    lock (gate) file = QuoteFile(path.Substring("/quote/".Length));
                    if (file == null) Reply(c, 404, "text/plain", Utf8.GetBytes("not found"));
                    else Reply(c, 200, path.EndsWith(".zip") ? "application/zip" : "application/json; charset=utf-8", file);
                }
                else Reply(c, 404, "text/plain", Utf8.GetBytes("not found"));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                try { Reply(c, 500, "text/plain", Utf8.GetBytes(e.Message)); } catch (Exception) { }
            }
        }

        private static void Reply(HttpListenerContext c, int status, string type, byte[] body)
        {
            c.Response.StatusCode = status;
            c.Response.ContentType = type;
            c.Response.ContentLength64 = body.Length;
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.OutputStream.Close();
        }

        #region quote files

        /// <summary>The quote file at a path under /quote/, zipped when it ends in ".zip"; null if there is none.</summary>
        public byte[] QuoteFile(string path)
        {
            bool zip = path.EndsWith(".zip");
            if (zip) path = path.Substring(0, path.Length - 4);
            string[] p = path.Split('/');
            string cat = MarketData.Str(Data.catalogId);
            object content = null;
            int packId;
            if (p.Length == 3 && p[0] == "constantly" && p[1] == cat)
            {
                if (p[2] == "o_" + cat + ".json") content = Data.OrderBook();
                else if (p[2] == "t_" + cat + ".json") content = Data.Ticks();
                else if (p[2] == "p_" + cat + ".json") content = Data.Stocks();
            }
            else if (p.Length == 5 && (p[0] == "history" || p[0] == "constantly") && p[1] == cat && p[4] == "k.json"
                     && int.TryParse(p[2], out packId) && Data.ItemById(packId) != null)
            {
                List<object> bars = Data.Bars(Data.ItemById(packId), p[3]);
                if (bars != null) content = p[0] == "history" ? bars : bars.Skip(Math.Max(0, bars.Count - 1)).ToList();
            }
            if (content == null) return null;
            byte[] json = Utf8.GetBytes(JsonConvert.SerializeObject(content));
            if (!zip) return json;
            using (var ms = new MemoryStream())
            {
                using (var archive = new ZipArchive(ms, ZipArchiveMode.Create, true))
                using (Stream entry = archive.CreateEntry(p[p.Length - 1]).Open())
                    entry.Write(json, 0, json.Length);
                return ms.ToArray();
            }
        }

        #endregion

        #region service

        private class ServiceError : Exception
        {
            public readonly string Code;
            public ServiceError(string code, string message) : base(message) { Code = code; }
        }

        /// <summary>Answers one POST /service body with the HessianResult JSON.</summary>
        public string Service(string requestBody)
        {
            string command, text;
            try
            {
                JObject req = JObject.Parse(requestBody);
                command = (string)req["command"];
                text = DESCryp.Decrypt((string)req["commandJson"], DESCryp.key);
            }
            catch (Exception)
            {
                return Result("100001", null, "请求格式错误");
            }
            try
            {
                object answer;
                lock (gate) answer = Dispatch(command ?? "", text);
                string body = answer as string ?? JsonConvert.SerializeObject(answer);
                return Result("000000", DESCryp.Encrypt(body, DESCryp.key), "");
            }
            catch (ServiceError e) { return Result(e.Code, null, e.Message); }
            catch (Exception e) when (e is JsonException || e is FormatException || e is InvalidCastException
                                      || e is ArgumentException || e is OverflowException)
            {
                return Result("100001", null, "请求格式错误");
            }
        }

        private static string Result(string result, string body, string msg)
        {
            return JsonConvert.SerializeObject(new { result, body, msg },
                new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }

        private object Dispatch(string command, string text)
        {
            switch (command)
            {
                case "Login": return Login(Json(text));
                case "Logout": return Logout(text);
                case "TransFund": return TransFund(UserOf(text.Trim()));
                case "TransHistoryList": return TransHistoryList(Json(text));
                case "PubOrderHistoryList": return PubOrderHistoryList(Json(text));
                case "HoldCommoditiesList": return HoldCommoditiesList(Json(text));
                case "TransFundItemList": return TransFundItemList(Json(text));
                case "GetDealProfit": return GetDealProfit(Json(text));
                case "GetCostPrice": return GetCostPrice(Json(text));
                case "GetDealTime": return GetDealTime(UserOf(text.Trim()));
                case "GoodsList": return GoodsList(Json(text));
                case "ValidateCertno": return ValidateCertno(Json(text));
                case "CreateSign": return CreateSign(Json(text));
                case "FindSortitionApplyList": return Activities(Json(text), true);
                case "FindSortitionResultList": return Activities(Json(text), false);
                case "FindDrawResult": return FindDrawResult(Json(text));
                case "PickupDrawnum": return PickupDrawnum(Json(text));
                default: throw new ServiceError("100002", "未知的命令：" + command);
            }
        }

        private static JObject Json(string text)
        {
            var o = JToken.Parse(text) as JObject;
            if (o == null) throw new ServiceError("100001", "请求格式错误");
            return o;
        }

        private static string Field(JObject r, string name)
        {
            JToken t = r[name];
            return t == null || t.Type == JTokenType.Null ? null : t.ToString();
        }

        private User UserOf(string name)
        {
            User u = Data.UserByName(name);
            if (u == null) throw new ServiceError("100003", "用户不存在：" + name);
            return u;
        }

        private User UserOf(JObject r, string field) { return UserOf(Field(r, field)); }

        private static object Refuse(string message) { return new { success = false, message }; }

        private static DateTime? DateOf(JObject r, string field)
        {
            string s = Field(r, field);
            if (string.IsNullOrEmpty(s)) return null;
            return DateTime.ParseExact(s, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>Rows whose time is in [startDate, endDate), where the request has them.</summary>
        private static IEnumerable<T> InRange<T>(IEnumerable<T> rows, Func<T, DateTime> time, JObject r)
        {
            DateTime? start = DateOf(r, "startDate"), end = DateOf(r, "endDate");
            return rows.Where(x => (start == null || time(x) >= start) && (end == null || time(x) < end));
        }

        /// <summary>One page (page 1-based, rows per page) of the rows, where the request has them.</summary>
        private static List<T> PageOf<T>(IEnumerable<T> rows, JObject r, out int total)
        {
            List<T> all = rows.ToList();
            total = all.Count;
            int page, size;
            if (!int.TryParse(Field(r, "rows"), out size) || size <= 0) return all;
            if (!int.TryParse(Field(r, "page"), out page) || page < 1) page = 1;
            return all.Skip((page - 1) * size).Take(size).ToList();
        }

        private static object Listing<T>(IEnumerable<T> rows, JObject r, string message = null)
        {
            int total;
            List<T> page = PageOf(rows, r, out total);
            return new { success = true, message = message ?? "", payload = new { total, rows = page } };
        }

        private IEnumerable<T> ForPack<T>(IEnumerable<T> rows, Func<T, int> pack, JObject r)
        {
            int id;
            return int.TryParse(Field(r, "packId"), out id) ? rows.Where(x => pack(x) == id) : rows;
        }

        private object Login(JObject r)
        {
            User u = Data.UserByName((Field(r, "userName") ?? "").Trim());
            if (u == null || u.password != Field(r, "password")) return Refuse("用户名或密码错误");
            return new { success = true, message = "登录成功", payload = new { userName = u.userName } };
        }

        private object Logout(string text)
        {
            foreach (string name in text.Split(',').Select(n => n.Trim()).Where(n => n.Length > 0))
            {
                LoggedOut.Add(name);
                Console.WriteLine("logout " + name);
            }
            return new { success = true };
        }

        private object TransFund(User u)
        {
            decimal frozen = Data.Orders.Where(o => o.User == u.userName && o.Side == "buy").Sum(o => o.Price * o.Amount);
            return new { success = true, message = "", payload = new { useBalance = u.balance - frozen, balance = u.balance } };
        }

        private object TransHistoryList(JObject r)
        {
            User u = UserOf(r, "userName");
            var rows = Data.Deals.Where(d => d.Buyer == u.userName).Select(d => new { d, side = "buy" })
                .Concat(Data.Deals.Where(d => d.Seller == u.userName).Select(d => new { d, side = "sell" }));
            rows = InRange(ForPack(rows, x => x.d.PackId, r), x => x.d.Time, r).OrderByDescending(x => x.d.Time).ThenByDescending(x => x.d.Seq);
            return Listing(rows.Select(x => new
            {
                dealTime = MarketData.Ms(x.d.Time), packId = x.d.PackId, packCode = Data.ItemById(x.d.PackId).code,
                price = x.d.Price, amount = x.d.Amount, buysell = x.side
            }), r);
        }

        private object PubOrderHistoryList(JObject r)
        {
            User u = UserOf(r, "userName");
            var orders = InRange(ForPack(Data.Orders.Where(o => o.User == u.userName), o => o.PackId, r), o => o.Time, r)
                .OrderByDescending(o => o.Time).ThenByDescending(o => o.Seq);
            int total;
            var rows = PageOf(orders.Select(o => new
            {
                orderId = o.Id, packId = o.PackId, buysell = o.Side, price = o.Price, amount = o.Amount, orderTime = MarketData.Ms(o.Time)
            }), r, out total);
            // The client strips every backslash and the quotes around "[...]" before parsing.
            return new { success = true, message = "", payload = new { total, rows = JsonConvert.SerializeObject(rows) } };
        }

        private object HoldCommoditiesList(JObject r)
        {
            User u = UserOf(r, "userName");
            return Listing(ForPack(Data.holdings.Where(h => h.userName == u.userName), h => h.packId, r).Select(h => new
            {
                packId = h.packId, packCode = Data.ItemById(h.packId)?.code, packName = Data.ItemById(h.packId)?.name,
                totalAmount = h.totalAmount, tradableAmount = h.tradableAmount
            }), r);
        }

        private object TransFundItemList(JObject r)
        {
            User u = UserOf(r, "userName");
            var items = Data.fundItems.Where(f => f.userName == u.userName).Select(f => new { f, at = MarketData.At(f.day, f.time) });
            return Listing(InRange(items, x => x.at, r).OrderByDescending(x => x.at).Select(x => new
            {
                time = MarketData.Ms(x.at), amount = x.f.amount, type = x.f.type
            }), r);
        }

        private object GetDealProfit(JObject r)
        {
            User u = UserOf(r, "username");
            var payload = Data.DealsOf(u.userName).GroupBy(d => d.PackId).OrderBy(g => g.Key).Select(g =>
            {
                decimal buysum = g.Where(d => d.Buyer == u.userName).Sum(d => d.Money);
                int bought = g.Where(d => d.Buyer == u.userName).Sum(d => d.Amount);
                return new
                {
                    packId = g.Key, buysum, sellsum = g.Where(d => d.Seller == u.userName).Sum(d => d.Money),
                    avgprice = bought == 0 ? 0.0 : (double)(buysum / bought)
                };
            }).ToList();
            return new { success = true, message = "", payload };
        }

        private object GetCostPrice(JObject r)
        {
            User u = UserOf(r, "username");
            var payload = new List<object>();
            foreach (string id in (Field(r, "packIds") ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
            {
                int pack = int.Parse(id, CultureInfo.InvariantCulture);
                var bought = Data.Deals.Where(d => d.PackId == pack && d.Buyer == u.userName).ToList();
                payload.Add(new { packId = id, price = bought.Sum(d => d.Money), amount = bought.Sum(d => d.Amount) });
            }
            return new { success = true, message = "", payload };
        }

        private object GetDealTime(User u)
        {
            Deal last = Data.DealsOf(u.userName).LastOrDefault();
            return (last == null ? DateTime.MinValue : last.Time).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private object GoodsList(JObject r)
        {
            int cat;
            bool other = int.TryParse(Field(r, "catalogId"), out cat) && cat != Data.catalogId;
            return Listing(Data.items.Where(i => !other).Select(i => new
            {
                id = i.id, code = i.code, name = i.name, catalogId = Data.catalogId, productId = i.productId,
                initiationTime = MarketData.Str(MarketData.Ms(MarketData.At(i.listedDay, "09:00"))), special = i.special
            }), r);
        }

        private Activity ActivityOf(JObject r)
        {
            string id = Field(r, "aId");
            return Data.activities.FirstOrDefault(a => a.id == id);
        }

        private object ValidateCertno(JObject r)
        {
            User u = UserOf(r, "userName");
            Activity a = ActivityOf(r);
            if (a == null) return Refuse("入库活动不存在");
            if (!a.IsOpen) return Refuse("该入库活动已结束");
            decimal total = u.balance + Data.holdings.Where(h => h.userName == u.userName)
                .Sum(h => h.totalAmount * (Data.ItemById(h.packId)?.listedPrice ?? 0m));
            if (total < ApplyThreshold)
                return Refuse(string.Format(CultureInfo.InvariantCulture,
                    "申请当日账户中资金和邮币价值（按当日挂牌价计算）总和须达到人民币20,000元方可申请，您当前合计{0:N2}元", total));
            return new { success = true, message = "验证通过", payload = new { total } };
        }

        private object CreateSign(JObject r)
        {
            User u = UserOf(r, "userName");
            Activity a = ActivityOf(r);
            if (a == null) return Refuse("入库活动不存在");
            if (!a.IsOpen) return Refuse("该入库活动已结束，不能申请");
            if (a.Winners != null) return Refuse("该入库活动已摇号，不能申请");
            int n;
            if (!int.TryParse(Field(r, "signNum"), out n) || n < 1) return Refuse("申请签数须为不小于1的整数");
            int have = a.Lots.Count(l => l.User == u.userName);
            if (have + n > a.personSignNum)
                return Refuse("每人最多可申请" + a.personSignNum + "签，您已申请" + have + "签");
            var added = new List<string>();
            for (int k = 0; k < n; k++)
            {
                var lot = new Lot { SignNo = a.id + "-" + (a.Lots.Count + 1), User = u.userName };
                a.Lots.Add(lot);
                added.Add(lot.SignNo);
            }
            return new { success = true, message = "申请成功，共" + n + "签", payload = added };
        }

        private object Activities(JObject r, bool open)
        {
            return Listing(Data.activities.Where(a => a.IsOpen == open).Select(a => new
            {
                id = a.id, name = a.name, _tradeNum = a.tradeNum, _signNum = a.signNum, _goodsNum = a.goodsNum, _personSignNum = a.personSignNum
            }), r);
        }

        private object FindDrawResult(JObject r)
        {
            User u = UserOf(r, "userName");
            Activity a = ActivityOf(r);
            if (a == null) return Refuse("入库活动不存在");
            if (a.Winners == null)
            {
                // The one draw of this activity: signNum winners among all its lots.
                List<Lot> lots = a.Lots.ToList();
                for (int i = 0; i < lots.Count - 1; i++)
                {
                    int j = rng.Next(i, lots.Count);
                    Lot t = lots[i]; lots[i] = lots[j]; lots[j] = t;
                }
                a.Winners = new HashSet<string>(lots.Take(Math.Max(0, a.signNum)).Select(l => l.SignNo));
            }
            var payload = a.Lots.Where(l => l.User == u.userName).Select(l => new
            {
                signNo = l.SignNo, status = a.Winners.Contains(l.SignNo) ? "中签" : "未中签",
                goodsNum = a.Winners.Contains(l.SignNo) ? a.goodsNum : 0
            }).ToList();
            return new { success = true, message = payload.Count == 0 ? "您未申请该入库活动" : "", payload };
        }

        private object PickupDrawnum(JObject r)
        {
            User u = UserOf(r, "username");
            string id = Field(r, "pickupId");
            Pickup pickup = Data.pickups.FirstOrDefault(p => p.id == id);
            if (pickup == null) return Refuse("提货单不存在");
            // "size,count;size,count" -> counts per size, in the order asked.
            var wanted = new List<KeyValuePair<string, int>>();
            foreach (string part in (Field(r, "drawnQuery") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] f = part.Split(',');
                int n;
                if (f.Length != 2 || f[0].Trim().Length == 0 || !int.TryParse(f[1], out n) || n < 1)
                    return Refuse("摇号条件格式错误：" + part);
                int at = wanted.FindIndex(w => w.Key == f[0].Trim());
                if (at < 0) wanted.Add(new KeyValuePair<string, int>(f[0].Trim(), n));
                else wanted[at] = new KeyValuePair<string, int>(wanted[at].Key, wanted[at].Value + n);
            }
            if (wanted.Count == 0) return Refuse("请选择圈口及数量");
            foreach (var w in wanted)
            {
                List<PoolItem> pool;
                int left = pickup.pools.TryGetValue(w.Key, out pool) ? pool.Count : 0;
                if (left < w.Value) return Refuse("圈口" + w.Key + "库存不足：申请" + w.Value + "件，剩余" + left + "件");
            }
            var payload = new List<object>();
            foreach (var w in wanted)
            {
                List<PoolItem> pool = pickup.pools[w.Key];
                for (int k = 0; k < w.Value; k++)
                {
                    int i = rng.Next(pool.Count);
                    PoolItem g = pool[i];
                    pool.RemoveAt(i);
                    payload.Add(new { zsbh = g.zsbh, yzm = g.yzm, qk = w.Key, zl = g.zl });
                }
            }
            return new { success = true, message = "摇号成功", payload };
        }

        #endregion
    }
}
