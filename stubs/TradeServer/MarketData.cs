// The data file's model (format: see the top of StandInServer.cs) and what the quote files derive
// from it: the five-level book, today's statistics, the stock and the bars of each period.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TradeServer
{
    public class User { public string userName, password; public decimal balance; }

    public class Item
    {
        public int id, productId, listedDay, special, stock;
        public string code, name;
        public decimal listedPrice;
    }

    public class Holding { public string userName; public int packId, totalAmount, tradableAmount; }

    public class FundItem { public string userName, time = "09:00", type; public int day; public decimal amount; }

    public class Application { public string userName; public int lots; }

    public class Lot { public string SignNo, User; }

    public class Activity
    {
        public string id, name;
        public int tradeNum, signNum, goodsNum, personSignNum;
        public bool open;
        /// <summary>Minutes after the server started at which applications close; 0: "open" alone decides.</summary>
        public int closeAfterMinutes;
        public bool IsOpen { get { return open && (closeAfterMinutes == 0 || DateTime.Now < Started.AddMinutes(closeAfterMinutes)); } }
        public static readonly DateTime Started = DateTime.Now;
        public List<Application> applications = new List<Application>();
        [JsonIgnore] public List<Lot> Lots = new List<Lot>();
        /// <summary>Winning lot numbers once drawn; null before the draw.</summary>
        [JsonIgnore] public HashSet<string> Winners;
    }

    public class PoolItem { public string zsbh, yzm, zl; }

    public class Pickup { public string id; public Dictionary<string, List<PoolItem>> pools = new Dictionary<string, List<PoolItem>>(); }

    public class Deal
    {
        public int Seq, PackId, Amount;
        public DateTime Time;
        public decimal Price;
        public string Buyer, Seller, Side;
        public decimal Money { get { return Price * Amount; } }
    }

    public class Order
    {
        public int Seq, Id, PackId, Amount;
        public string User, Side;
        public decimal Price;
        public DateTime Time;
    }

    public class MarketData
    {
        public string clientVersion = "";
        public int catalogId;
        public List<User> users = new List<User>();
        public List<Item> items = new List<Item>();
        public List<Holding> holdings = new List<Holding>();
        public List<FundItem> fundItems = new List<FundItem>();
        public List<Activity> activities = new List<Activity>();
        public List<Pickup> pickups = new List<Pickup>();
        /// <summary>All deals, oldest first (same time: data order).</summary>
        [JsonIgnore] public List<Deal> Deals;
        /// <summary>The open orders, oldest first (same time: data order).</summary>
        [JsonIgnore] public List<Order> Orders;

        public static readonly string[] Periods = { "m1", "m5", "m15", "m30", "h", "d", "w", "m" };

        public static MarketData Load(string file)
        {
            JObject root;
            using (var reader = new JsonTextReader(new StreamReader(file)) { FloatParseHandling = FloatParseHandling.Decimal })
                root = JObject.Load(reader);
            MarketData d = root.ToObject<MarketData>();
            d.Deals = Rows(root, "deals").Select((t, i) => new Deal
            {
                Seq = i, PackId = (int)t[0], Time = At((int)t[1], (string)t[2]), Price = (decimal)t[3],
                Amount = (int)t[4], Buyer = (string)t[5], Seller = (string)t[6], Side = (string)t[7]
            }).OrderBy(x => x.Time).ThenBy(x => x.Seq).ToList();
            d.Orders = Rows(root, "orders").Select((t, i) => new Order
            {
                Seq = i, Id = (int)t[0], User = (string)t[1], PackId = (int)t[2], Side = (string)t[3],
                Price = (decimal)t[4], Amount = (int)t[5], Time = At((int)t[6], (string)t[7])
            }).OrderBy(x => x.Time).ThenBy(x => x.Seq).ToList();
            foreach (Deal x in d.Deals)
                if (d.ItemById(x.PackId) == null || (x.Side != "buy" && x.Side != "sell"))
                    throw new InvalidDataException("deal #" + x.Seq + ": unknown packId or side");
            foreach (Order x in d.Orders)
                if (d.ItemById(x.PackId) == null || (x.Side != "buy" && x.Side != "sell"))
                    throw new InvalidDataException("order " + x.Id + ": unknown packId or side");
            foreach (Activity a in d.activities)
                foreach (Application ap in a.applications)
                    for (int k = 0; k < ap.lots; k++)
                        a.Lots.Add(new Lot { SignNo = a.id + "-" + (a.Lots.Count + 1), User = ap.userName });
            return d;
        }

        private static IEnumerable<JArray> Rows(JObject root, string name)
        {
            return (root[name] as JArray ?? new JArray()).Cast<JArray>();
        }

        /// <summary>The day <paramref name="offset"/> trading days (Mon–Fri) from today; 0 is today.</summary>
        public static DateTime Day(int offset)
        {
            DateTime day = DateTime.Today;
            int step = offset < 0 ? -1 : 1;
            for (int left = Math.Abs(offset); left > 0;)
            {
                day = day.AddDays(step);
                if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday) left--;
            }
            return day;
        }

        public static DateTime At(int day, string hhmm)
        {
            return Day(day) + TimeSpan.ParseExact(hhmm, @"hh\:mm", CultureInfo.InvariantCulture);
        }

        /// <summary>Unix-epoch milliseconds of a local time.</summary>
        public static long Ms(DateTime local)
        {
            return new DateTimeOffset(local).ToUnixTimeMilliseconds();
        }

        public static string Str(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public Item ItemById(int id) { return items.FirstOrDefault(i => i.id == id); }

        public User UserByName(string name) { return users.FirstOrDefault(u => u.userName == name); }

        public IEnumerable<Deal> DealsOf(string user) { return Deals.Where(x => x.Buyer == user || x.Seller == user); }

        /// <summary>o_{cat}.json: the five best buy (highest first) and sell (lowest first) levels per item.</summary>
        public List<JObject> OrderBook()
        {
            var list = new List<JObject>();
            foreach (Item it in items)
            {
                var o = new JObject { ["packId"] = it.id, ["packCode"] = it.code, ["catalogId"] = catalogId, ["updateTime"] = Str(Ms(DateTime.Now)) };
                foreach (string side in new[] { "buy", "sell" })
                {
                    var mine = Orders.Where(x => x.PackId == it.id && x.Side == side).ToList();
                    var levels = mine.GroupBy(x => x.Price).OrderBy(g => side == "buy" ? -g.Key : g.Key).Take(5).ToList();
                    for (int i = 0; i < 5; i++)
                        o[side + (i + 1)] = i < levels.Count
                            ? JObject.FromObject(new { price = levels[i].Key, amount = levels[i].Sum(x => x.Amount), orderCount = levels[i].Count(), orderID = levels[i].First().Id })
                            : JValue.CreateNull();
                    o[side + "Amount"] = Str(mine.Sum(x => x.Amount));
                }
                list.Add(o);
            }
            return list;
        }

        /// <summary>t_{cat}.json: today's statistics per item, every value a string.</summary>
        public List<Dictionary<string, string>> Ticks()
        {
            var list = new List<Dictionary<string, string>>();
            foreach (Item it in items)
            {
                var today = Deals.Where(x => x.PackId == it.id && x.Time.Date == DateTime.Today).ToList();
                Deal last = today.LastOrDefault();
                Deal high = today.OrderByDescending(x => x.Price).FirstOrDefault();
                Deal low = today.OrderBy(x => x.Price).FirstOrDefault();
                list.Add(new Dictionary<string, string>
                {
                    ["packId"] = Str(it.id), ["packCode"] = it.code, ["catalogId"] = Str(catalogId),
                    ["quoteTime"] = Str(Ms(DateTime.Now)), ["openPrice"] = Str(it.listedPrice),
                    ["last"] = last == null ? "0" : Str(last.Price), ["lastVolumn"] = last == null ? "0" : Str(last.Amount),
                    ["lastTime"] = last == null ? "0" : Str(Ms(last.Time)),
                    ["high"] = high == null ? "0" : Str(high.Price), ["highVolumn"] = high == null ? "0" : Str(high.Amount),
                    ["highTime"] = high == null ? "0" : Str(Ms(high.Time)),
                    ["low"] = low == null ? "0" : Str(low.Price), ["lowVolumn"] = low == null ? "0" : Str(low.Amount),
                    ["lowTime"] = low == null ? "0" : Str(Ms(low.Time)),
                    ["shareVolumn"] = Str(today.Sum(x => x.Amount)), ["turnover"] = Str(today.Sum(x => x.Money)),
                    ["totalNumber"] = Str(today.Count), ["special"] = Str(it.special),
                    ["bamount"] = Str(today.Where(x => x.Side == "buy").Sum(x => x.Amount)),
                    ["samount"] = Str(today.Where(x => x.Side == "sell").Sum(x => x.Amount)),
                });
            }
            return list;
        }

        /// <summary>p_{cat}.json: the tradable stock per item.</summary>
        public List<object> Stocks()
        {
            return items.Select(it => (object)new { packId = Str(it.id), capability = Str(it.stock) }).ToList();
        }

        /// <summary>All bars of one item for a period, oldest first; null for an unknown period.</summary>
        public List<object> Bars(Item it, string period)
        {
            if (!Periods.Contains(period)) return null;
            var groups = Deals.Where(x => x.PackId == it.id).GroupBy(x => BarStart(x.Time, period)).ToDictionary(g => g.Key, g => g.ToList());
            var starts = groups.Keys.ToList();
            if (period == "m1")
            {
                // As on a quote server, the minute line has a bar for every trading minute of today
                // up to the latest deal; a minute without deals repeats the last price.
                DateTime last = starts.Where(t => t.Date == DateTime.Today).DefaultIfEmpty().Max();
                for (DateTime t = DateTime.Today.AddHours(9.5); t <= last; t = t.AddMinutes(1))
                    if ((t.TimeOfDay < new TimeSpan(11, 30, 0) || t.Hour >= 13) && !groups.ContainsKey(t)) starts.Add(t);
            }
            decimal close = it.listedPrice;
            return starts.OrderBy(t => t).Select(t =>
            {
                List<Deal> g;
                groups.TryGetValue(t, out g);
                g = g ?? new List<Deal>();
                int amount = g.Sum(x => x.Amount);
                decimal money = g.Sum(x => x.Money);
                decimal open = g.Count > 0 ? g.First().Price : close;
                close = g.Count > 0 ? g.Last().Price : close;
                return (object)new
                {
                    tradeDate = Ms(t), packId = it.id, packCode = it.code, catalogId,
                    openPrice = open, highPrice = g.Count > 0 ? g.Max(x => x.Price) : close, lowPrice = g.Count > 0 ? g.Min(x => x.Price) : close,
                    closePrice = close, totalAmount = amount, totalMoney = money,
                    balancePrice = amount == 0 ? 0.0 : (double)(money / amount), reserveCount = it.stock
                };
            }).ToList();
        }

        /// <summary>Start of the bar holding <paramref name="t"/>: minutes and hours on the clock, d = day, w = week from Monday, m = month.</summary>
        public static DateTime BarStart(DateTime t, string period)
        {
            switch (period)
            {
                case "m1": return t.Date.AddMinutes((int)t.TimeOfDay.TotalMinutes);
                case "m5": return t.Date.AddMinutes((int)t.TimeOfDay.TotalMinutes / 5 * 5);
                case "m15": return t.Date.AddMinutes((int)t.TimeOfDay.TotalMinutes / 15 * 15);
                case "m30": return t.Date.AddMinutes((int)t.TimeOfDay.TotalMinutes / 30 * 30);
                case "h": return t.Date.AddHours(t.Hour);
                case "d": return t.Date;
                case "w": return t.Date.AddDays(-(((int)t.DayOfWeek + 6) % 7));
                default: return new DateTime(t.Year, t.Month, 1);
            }
        }
    }
}
