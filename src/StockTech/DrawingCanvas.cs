/*
 * Draws a price chart for one item inside a WinForms control that paints everything itself in
 * OnPaint. LoadData stores the item's series and period and resolves the item's code and name from
 * the quote table. LoadData does not repaint; AddObj then requests the repaint. OnPaint draws the
 * title and then, by period, either the intraday layout (price and average lines centred on the
 * open, with minute volume below) or bar parts stacked from _DrawTypes, each part scaled to its
 * own visible value range. Every value is read through Value, so missing series, out-of-range
 * indexes and infinities all become NaN and are skipped or shown as "-".
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace StockTech
{
    /// <summary>
    /// Chart of one item. Bar periods are drawn as _PartsCount stacked parts, part i showing
    /// _DrawTypes[i] (the first part takes half the height); the fenshi period is drawn as the
    /// intraday price chart over 240 minute slots with volume below.
    /// </summary>
    public class DrawingCanvas : UserControl
    {
        public string _code;
        public string _name;
        /// <summary>
        /// Part i of the bar layout shows _DrawTypes[i]; the number of parts drawn is _PartsCount
        /// capped at this array's length, which is 3 with the defaults.
        /// </summary>
        public DrawType[] _DrawTypes = { DrawType.KLine, DrawType.VOL, DrawType.MACD };
        public int _PartsCount = 3;
        /// <summary>
        /// One bar's body width and the gap after it. Their sum is the horizontal step per bar, and
        /// a width below 2 draws candles and volume as one-pixel lines.
        /// </summary>
        public float _itemWidth = 10f;
        public float _itemSpace = 5f;
        /// <summary>
        /// fenshi selects the intraday layout and any other period the bar layout, with date-only
        /// time labels for periods ordered at or after day.
        /// </summary>
        public KlineDataPeriod _period = KlineDataPeriod.day;

        /// <summary>
        /// Kept non-null: LoadData stores a null id as "", so null and "" count as the same item.
        /// </summary>
        private string packId = "";
        private PriceList data;

        // Price axis on the left, title strip on top, time axis at the bottom.
        private const float AxisWidth = 56f;
        private const float TitleHeight = 18f;
        private const float TimeHeight = 16f;
        /// <summary>
        /// Strip at the top of each part that is kept for its legend text; values are scaled below
        /// it.
        /// </summary>
        private const float LegendHeight = 15f;
        // A trading day has 120 minutes in the morning and 120 in the afternoon.
        private const int FenshiSlots = 240;

        /// <summary>
        /// Rising moves are drawn red and falling ones green; these colours also mark the levels
        /// above and below the open on the intraday axis.
        /// </summary>
        internal static readonly Color UpColor = Color.FromArgb(255, 60, 60);
        internal static readonly Color DownColor = Color.FromArgb(0, 210, 0);
        internal static readonly Color FrameColor = Color.FromArgb(150, 0, 0);
        internal static readonly Color TextColor = Color.FromArgb(200, 200, 200);

        public DrawingCanvas()
        {
            // Double-buffered user painting, repainted whenever the control is resized, so the
            // layout is recomputed from ClientSize on each paint.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                     | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Black;
        }

        /// <summary>
        /// Takes the series to draw. A new item also takes _code and _name from the quote table
        /// (empty when it is not listed there, and the title then shows the pack id).
        /// </summary>
        public void LoadData(string packId, PriceList data, KlineDataPeriod period)
        {
            // The name lookup runs only when the item changes; reloading the same id with new data
            // keeps _code and _name.
            if ((packId ?? "") != this.packId)
            {
                this.packId = packId ?? "";
                // Cleared first so that a failed or ambiguous lookup leaves them null and the
                // title falls back to the pack id.
                _code = null;
                _name = null;
                LookupName();
            }
            // Only stores the series; nothing is repainted until AddObj or some other
            // invalidation.
            this.data = data;
            _period = period;
        }

        /// <summary>
        /// Repaints with the loaded series and the current settings.
        /// </summary>
        public void AddObj()
        {
            Invalidate();
        }

        private void LookupName()
        {
            try
            {
                int id;
                // There is no lookup in the designer, for an id that is not an integer, or before
                // the shared quote data exists.
                if (DesignMode || !int.TryParse(packId, out id) || TradingSysUI.MainForm._CommonData == null)
                {
                    return;
                }
                // The filter is built from the parsed integer, so it is always a plain number
                // compared with the packid column.
                var rows = TradingSysUI.MainForm._CommonData.HangQingTable.Select("packid=" + id);
                // Only an exact single match is used; no row or several rows leave both names
                // null.
                if (rows.Length == 1)
                {
                    _code = rows[0]["代码"].ToString();
                    _name = rows[0]["名称"].ToString();
                }
            }
            catch (Exception ex)
            {
                // Lookup errors are passed to WriteException and not rethrown, so loading data
                // does not fail because of the name.
                AppException.CALNOBEXException.WriteException(ex);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                Graphics g = e.Graphics;
                // Below 76 pixels wide or 74 pixels high nothing is drawn, not even the title.
                if (ClientSize.Width < AxisWidth + 20 || ClientSize.Height < TitleHeight + TimeHeight + 40)
                {
                    return;
                }
                DrawTitle(g);
                // The title is drawn first, so an empty series still shows its item and period,
                // with the message centred.
                if (data == null || data.Arrays == null || data.Length <= 0)
                {
                    using (Brush b = new SolidBrush(TextColor))
                    using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    {
                        g.DrawString("暂无数据", Font, b, ClientRectangle, sf);
                    }
                    return;
                }
                if (_period == KlineDataPeriod.fenshi)
                {
                    DrawFenshi(g);
                }
                else
                {
                    DrawKline(g);
                }
            }
            catch (Exception ex)
            {
                AppException.CALNOBEXException.WriteException(ex);
            }
        }

        private void DrawTitle(Graphics g)
        {
            // With neither a code nor a name, the title is the pack id. Otherwise it is the two
            // joined, trimmed when one of them is empty.
            string title = string.IsNullOrEmpty(_code) && string.IsNullOrEmpty(_name) ? packId : (_code + " " + _name).Trim();
            using (Brush b = new SolidBrush(Color.Yellow))
            {
                g.DrawString(title + "  " + PeriodName(_period), Font, b, 2, 2);
            }
        }

        private static string PeriodName(KlineDataPeriod p)
        {
            switch (p)
            {
                case KlineDataPeriod.min1: return "1分钟";
                case KlineDataPeriod.min5: return "5分钟";
                case KlineDataPeriod.min15: return "15分钟";
                case KlineDataPeriod.min30: return "30分钟";
                case KlineDataPeriod.min60: return "60分钟";
                case KlineDataPeriod.day: return "日线";
                case KlineDataPeriod.week: return "周线";
                case KlineDataPeriod.month: return "月线";
                case KlineDataPeriod.fenshi: return "分时";
            }
            // Periods without a label here get an empty period name in the title.
            return "";
        }

        #region K线

        private void DrawKline(Graphics g)
        {
            float left = AxisWidth;
            float right = ClientSize.Width - 2;
            float top = TitleHeight;
            float bottom = ClientSize.Height - TimeHeight;

            // Newest bar at the right edge, as many older ones to its left as fit.
            float step = Math.Max(0.1f, _itemWidth + _itemSpace);
            // Counts the bars that fit between the axis and the right edge, at least 1. For
            // example, 600 pixels wide gives (598 − 56) / 15 = 36 bars with the default step of
            // 15.
            int count = Math.Max(1, (int)((right - left) / step));
            int last = data.Length - 1;
            // With 100 bars and 36 fitting, first is 64 and last is 99. With fewer bars than fit,
            // first is 0 and the space on the left stays empty.
            int first = Math.Max(0, data.Length - count);
            // Gives bar i's centre. In the example the newest bar is at 598 − 2.5 − 5 = 590.5, and
            // each older bar is one step further left.
            Func<int, float> xOf = i => right - (last - i) * step - _itemSpace / 2 - _itemWidth / 2;

            int parts = Math.Max(1, _PartsCount);
            if (_DrawTypes != null && _DrawTypes.Length > 0)
            {
                // Parts are capped by the number of types given; with no types, _PartsCount parts
                // are drawn, all as K-line.
                parts = Math.Min(parts, _DrawTypes.Length);
            }
            // The first part gets half the height and the rest share the other half equally. With
            // 366 pixels and 3 parts, that is 183 and then 91.5 and 91.5; a single part takes all
            // of it.
            float mainH = parts == 1 ? bottom - top : (bottom - top) / 2;
            float otherH = parts == 1 ? 0 : (bottom - top - mainH) / (parts - 1);
            float y = top;
            for (int p = 0; p < parts; p++)
            {
                float h = p == 0 ? mainH : otherH;
                DrawType type = _DrawTypes != null && p < _DrawTypes.Length ? _DrawTypes[p] : DrawType.KLine;
                // Parts stack downward from the title strip, each starting where the one above
                // ends.
                DrawPart(g, new RectangleF(left, y, right - left, h), type, first, last, xOf);
                y += h;
            }
            // Date labels are drawn once under the last part, using the same bar positions.
            DrawBarTimes(g, left, right, bottom, first, last, step, xOf);
        }

        private void DrawPart(Graphics g, RectangleF r, DrawType type, int first, int last, Func<int, float> xOf)
        {
            using (Pen frame = new Pen(FrameColor))
            {
                g.DrawRectangle(frame, r.X, r.Y, r.Width, r.Height);
            }
            string[] names, keys;
            Color[] colors;
            Lines(type, out names, out keys, out colors);
            // These parts hold large counts, so their legend and axis values use the 万/亿 form.
            bool big = type == DrawType.VOL || type == DrawType.AD || type == DrawType.OBV;
            DrawLegend(g, r, last, names, keys, colors, big);

            // Values are scaled into the part below its legend line.
            RectangleF plot = new RectangleF(r.X, r.Y + LegendHeight, r.Width, r.Height - LegendHeight - 3);
            // The K-line part is scaled over the prices as well as its moving averages, so candles
            // and lines share one axis.
            string[] range = type == DrawType.KLine ? new[] { "open", "high", "low", "close" }.Concat(keys).ToArray() : keys;
            double min, max;
            // With no finite value among the visible bars, or a part too short to plot, only the
            // frame and legend remain.
            if (!Range(range, first, last, out min, out max) || plot.Height < 4)
            {
                return;
            }
            // Volume bars grow from zero, so the axis starts at 0 rather than at the lowest
            // volume.
            if (type == DrawType.VOL)
            {
                min = 0;
            }
            // The MACD range always includes 0, so its bars can start at a visible zero line.
            if (type == DrawType.MACD)
            {
                min = Math.Min(min, 0);
                max = Math.Max(max, 0);
            }
            // A flat range would divide by zero in yOf, so it is widened by 1% of the value, or by
            // 1 around zero. All values 50 give 49.5 to 50.5; all values 0 give −1 to 1.
            if (max - min < 1e-9)
            {
                double pad = Math.Abs(max) > 1e-9 ? Math.Abs(max) * 0.01 : 1;
                min -= pad;
                max += pad;
            }
            // Linear map with min at the plot's bottom and max at its top.
            Func<double, float> yOf = v => (float)(plot.Bottom - (v - min) / (max - min) * plot.Height);

            // Four scale steps for the price part and two for the indicator parts.
            DrawScale(g, r, plot, type == DrawType.KLine ? 4 : 2, min, max, big);

            if (type == DrawType.VOL)
            {
                DrawVolume(g, first, last, xOf, yOf);
                // The volume part has no lines, so its vol key is not drawn again as one.
                return;
            }
            if (type == DrawType.KLine)
            {
                DrawCandles(g, first, last, xOf, yOf);
            }
            if (type == DrawType.MACD)
            {
                using (Pen zero = new Pen(Color.Gray))
                {
                    g.DrawLine(zero, plot.Left, yOf(0), plot.Right, yOf(0));
                }
                double[] bars = Series("macdDiff");
                for (int i = first; i <= last; i++)
                {
                    // Each MACD bar runs from the zero line to its value, red at or above zero and
                    // green below.
                    double v = Value(bars, i);
                    if (!double.IsNaN(v))
                    {
                        using (Pen pen = new Pen(v >= 0 ? UpColor : DownColor))
                        {
                            g.DrawLine(pen, xOf(i), yOf(0), xOf(i), yOf(v));
                        }
                    }
                }
            }
            // Every other series of the part is a line in its legend colour (MACD's bars above).
            for (int k = 0; k < keys.Length; k++)
            {
                // macdDiff is skipped here because it was drawn as bars above; series absent from
                // the data draw nothing.
                if (keys[k] != "macdDiff")
                {
                    DrawLine(g, colors[k], Series(keys[k]), first, last, xOf, yOf);
                }
            }
        }

        // Legend names, series keys and colours of what a part shows.
        private static void Lines(DrawType type, out string[] names, out string[] keys, out Color[] colors)
        {
            // Default palette, indexed by the key's position. Every case has at most four keys,
            // and VOL replaces the palette with its own single colour.
            colors = new[] { Color.White, Color.Yellow, Color.Magenta, Color.DeepSkyBlue };
            switch (type)
            {
                case DrawType.VOL:
                    names = new[] { "VOL" };
                    keys = new[] { "vol" };
                    colors = new[] { Color.Yellow };
                    break;
                case DrawType.MACD:
                    names = new[] { "MACD(12,26,9) DIF", "DEA", "MACD" };
                    keys = new[] { "emaDiff", "dea", "macdDiff" };
                    break;
                case DrawType.KDJ:
                    names = new[] { "KDJ(9,3,3) K", "D", "J" };
                    keys = new[] { "kdj_k", "kdj_d", "kdj_j" };
                    break;
                case DrawType.BOLL:
                    names = new[] { "BOLL(26,2) UP", "MID", "LOW" };
                    keys = new[] { "Boll(26,2)_Up", "Boll(26,2)_Mid", "Boll(26,2)_Low" };
                    break;
                case DrawType.AD:
                case DrawType.OBV:
                    // AD and OBV use the enum name as both legend text and series key.
                    names = keys = new[] { type.ToString() };
                    break;
                case DrawType.CCI:
                case DrawType.MFI:
                    // The key text is the enum name plus "(14)", such as "CCI(14)". Keys must
                    // match names in the loaded series, or the legend shows "-".
                    names = keys = new[] { type + "(14)" };
                    break;
                case DrawType.ROC:
                    names = keys = new[] { "ROC(12)" };
                    break;
                default:
                    names = new[] { "MA5", "MA10", "MA20", "MA30" };
                    keys = new[] { "ma5", "ma10", "ma20", "ma30" };
                    break;
            }
        }

        // Name of the part and the newest bar's values, in the colours of their lines.
        private void DrawLegend(Graphics g, RectangleF r, int last, string[] names, string[] keys, Color[] colors, bool big)
        {
            float x = r.X + 4;
            for (int k = 0; k < keys.Length; k++)
            {
                // Values come from the newest bar, which is also the rightmost one shown.
                double v = Value(Series(keys[k]), last);
                string text = names[k] + ":" + (double.IsNaN(v) ? "-" : big ? FormatBig(v) : v.ToString("F2"));
                using (Brush b = new SolidBrush(colors[k]))
                {
                    g.DrawString(text, Font, b, x, r.Y + 1);
                }
                // Entries flow left to right, each placed 6 pixels after the measured width of the
                // one before it.
                x += g.MeasureString(text, Font).Width + 6;
            }
        }

        private void DrawCandles(Graphics g, int first, int last, Func<int, float> xOf, Func<double, float> yOf)
        {
            double[] open = Series("open"), high = Series("high"), low = Series("low"), close = Series("close");
            float w = Math.Max(1f, _itemWidth);
            using (Pen up = new Pen(UpColor))
            using (Pen down = new Pen(DownColor))
            using (Brush downFill = new SolidBrush(DownColor))
            {
                for (int i = first; i <= last; i++)
                {
                    double o = Value(open, i), c = Value(close, i);
                    double h = Value(high, i), l = Value(low, i);
                    // A bar without open or close is left out; a missing high or low falls back to
                    // the body's edge below.
                    if (double.IsNaN(o) || double.IsNaN(c))
                    {
                        continue;
                    }
                    if (double.IsNaN(h)) h = Math.Max(o, c);
                    if (double.IsNaN(l)) l = Math.Min(o, c);
                    float x = xOf(i);
                    float yTop = yOf(Math.Max(o, c));
                    float yBottom = yOf(Math.Min(o, c));
                    bool rising = c >= o;
                    Pen pen = rising ? up : down;
                    // Wicks above and below the body; a rising body is hollow, a falling one filled.
                    g.DrawLine(pen, x, yOf(h), x, yTop);
                    g.DrawLine(pen, x, yBottom, x, yOf(l));
                    // Narrow bars draw the body as a line at least one pixel long instead of a
                    // rectangle.
                    if (_itemWidth < 2)
                    {
                        g.DrawLine(pen, x, yTop, x, Math.Max(yBottom, yTop + 1));
                    }
                    else if (rising)
                    {
                        g.DrawRectangle(pen, x - w / 2, yTop, w, Math.Max(1, yBottom - yTop));
                    }
                    else
                    {
                        // FillRectangle covers one pixel less than DrawRectangle's outline in each
                        // direction, so the +1s make filled bodies the same size as hollow ones.
                        g.FillRectangle(downFill, x - w / 2, yTop, w + 1, Math.Max(1, yBottom - yTop) + 1);
                    }
                }
            }
        }

        private void DrawVolume(Graphics g, int first, int last, Func<int, float> xOf, Func<double, float> yOf)
        {
            double[] vol = Series("vol"), open = Series("open"), close = Series("close");
            float w = Math.Max(1f, _itemWidth);
            using (Pen up = new Pen(UpColor))
            using (Pen down = new Pen(DownColor))
            using (Brush downFill = new SolidBrush(DownColor))
            {
                for (int i = first; i <= last; i++)
                {
                    double v = Value(vol, i);
                    if (double.IsNaN(v))
                    {
                        continue;
                    }
                    float x = xOf(i);
                    float y0 = yOf(0), y1 = yOf(v);
                    // A bar counts as rising unless close is below open. NaN comparisons are
                    // false, so bars with missing prices are drawn as rising.
                    bool rising = !(Value(close, i) < Value(open, i));
                    if (_itemWidth < 2)
                    {
                        g.DrawLine(rising ? up : down, x, y0, x, y1);
                    }
                    else if (rising)
                    {
                        g.DrawRectangle(up, x - w / 2, y1, w, Math.Max(1, y0 - y1));
                    }
                    else
                    {
                        g.FillRectangle(downFill, x - w / 2, y1, w + 1, Math.Max(1, y0 - y1) + 1);
                    }
                }
            }
        }

        // Dates under the bars, one label about every 90 pixels, counted back from the newest.
        private void DrawBarTimes(Graphics g, float left, float right, float bottom, int first, int last, float step, Func<int, float> xOf)
        {
            if (data.Times == null)
            {
                return;
            }
            // Relies on the order of KlineDataPeriod: periods from day upward show dates only, and
            // shorter ones add the time.
            string format = _period >= KlineDataPeriod.day ? "yyyy-MM-dd" : "MM-dd HH:mm";
            // Labels every ceil(90 / step) bars; with a step of 15, that is every 6th bar.
            int every = Math.Max(1, (int)Math.Ceiling(90 / step));
            // Starts right of the plot so the newest label is never rejected for overlap.
            float prevLeft = right + 1;
            using (Brush b = new SolidBrush(TextColor))
            using (Pen tick = new Pen(FrameColor))
            {
                for (int i = last; i >= first; i -= every)
                {
                    // A time array shorter than the series leaves those bars unlabelled.
                    if (i >= data.Times.Length)
                    {
                        continue;
                    }
                    string text = data.Times[i].ToString(format);
                    float tw = g.MeasureString(text, Font).Width;
                    float x = xOf(i);
                    // The label is centred under its bar but kept inside the plot's left and right
                    // edges.
                    float tx = Math.Min(right - tw, Math.Max(left, x - tw / 2));
                    // Labels are placed right to left. One that would come within 4 pixels of the
                    // label to its right is skipped, along with its tick.
                    if (tx + tw > prevLeft - 4)
                    {
                        continue;
                    }
                    g.DrawLine(tick, x, bottom, x, bottom + 3);
                    g.DrawString(text, Font, b, tx, bottom + 2);
                    prevLeft = tx;
                }
            }
        }

        #endregion

        #region 分时

        private void DrawFenshi(Graphics g)
        {
            float left = AxisWidth;
            float right = ClientSize.Width - 2;
            float top = TitleHeight;
            float bottom = ClientSize.Height - TimeHeight;
            // The price area takes 70% of the height and volume the remaining 30%.
            float priceH = (bottom - top) * 0.7f;
            RectangleF pr = new RectangleF(left, top, right - left, priceH);
            RectangleF vr = new RectangleF(left, top + priceH, right - left, bottom - top - priceH);
            RectangleF plot = new RectangleF(pr.X, pr.Y + LegendHeight, pr.Width, pr.Height - LegendHeight);
            // A normal day has 240 slots; a longer series narrows the slots so every point still
            // fits.
            int slots = Math.Max(FenshiSlots, data.Length);
            // Point i sits in the middle of its slot, at 542 / 240 ≈ 2.26 pixels per slot in a
            // 600-pixel-wide control.
            Func<int, float> xOf = i => left + (i + 0.5f) * (right - left) / slots;

            using (Pen frame = new Pen(FrameColor))
            using (Pen dotted = new Pen(FrameColor) { DashStyle = DashStyle.Dot })
            {
                g.DrawRectangle(frame, pr.X, pr.Y, pr.Width, pr.Height);
                g.DrawRectangle(frame, vr.X, vr.Y, vr.Width, vr.Height);
                // One vertical line an hour, the solid one at the lunch break.
                for (int s = 60; s < slots; s += 60)
                {
                    float x = left + s * (right - left) / slots;
                    g.DrawLine(s == FenshiSlots / 2 ? frame : dotted, x, pr.Top, x, vr.Bottom);
                }
                // These dotted lines sit halfway between the open and each edge, where the ±dev/2
                // labels are drawn.
                g.DrawLine(dotted, plot.Left, plot.Top + plot.Height / 4, plot.Right, plot.Top + plot.Height / 4);
                g.DrawLine(dotted, plot.Left, plot.Top + plot.Height * 3 / 4, plot.Right, plot.Top + plot.Height * 3 / 4);
            }

            double[] close = Series("close"), avg = Series("avg");
            // The newest index with a close, or −1 when there is none.
            int lastIndex = LastValue(close);
            using (Brush white = new SolidBrush(Color.White))
            using (Brush yellow = new SolidBrush(Color.Yellow))
            {
                string now = "最新:" + (lastIndex < 0 ? "-" : close[lastIndex].ToString("F2"));
                g.DrawString(now, Font, white, pr.X + 4, pr.Y + 1);
                // With lastIndex −1, Value returns NaN, so the average shows "-" too.
                double a = Value(avg, lastIndex);
                g.DrawString("均价:" + (double.IsNaN(a) ? "-" : a.ToString("F2")), Font, yellow, pr.X + 10 + g.MeasureString(now, Font).Width, pr.Y + 1);
            }

            double open, dev;
            // Without any open or close price, the axis labels and price lines are left out;
            // frames, volume and times are still drawn.
            if (IntradayScale(data, out open, out dev))
            {
                // Prices on the axis, the change in percent inside the right edge.
                using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Far })
                {
                    for (int k = -2; k <= 2; k++)
                    {
                        // Five levels from open − dev to open + dev. For open 10 and dev 0.42 they
                        // are 9.58, 9.79, 10.00, 10.21 and 10.42, with −4.20% to 4.20% on the
                        // right.
                        double v = open + dev * k / 2;
                        // k = 2 lands on the top, k = −2 on the bottom and k = 0 in the middle.
                        float y = plot.Top + plot.Height / 2 - plot.Height / 2 * k / 2;
                        float ty = Math.Min(plot.Bottom - Font.Height, Math.Max(plot.Top, y - Font.Height / 2f));
                        // Levels above the open are red, levels below it green, and the open
                        // itself grey.
                        using (Brush b = new SolidBrush(k > 0 ? UpColor : k < 0 ? DownColor : TextColor))
                        {
                            g.DrawString(v.ToString("F2"), Font, b, new RectangleF(0, ty, AxisWidth - 3, Font.Height), sf);
                            // Percentages are skipped when the open is 0, which would divide by
                            // zero.
                            if (open != 0)
                            {
                                g.DrawString((dev * k / 2 / open * 100).ToString("F2") + "%", Font, b, new RectangleF(plot.Left, ty, plot.Width - 2, Font.Height), sf);
                            }
                        }
                    }
                }
                DrawIntradayLines(g, plot, data, open, dev);
            }

            DrawFenshiVolume(g, vr, slots, xOf);

            // 09:30 … 11:30/13:00 … 15:00 under the hour lines.
            string[] times = { "09:30", "10:30", "11:30/13:00", "14:00", "15:00" };
            using (Brush b = new SolidBrush(TextColor))
            {
                for (int k = 0; k < times.Length; k++)
                {
                    float tw = g.MeasureString(times[k], Font).Width;
                    // Positions come from the 240-slot day, so the five labels sit at 0, 60, 120,
                    // 180 and 240 slots.
                    float x = left + k * 60 * (right - left) / FenshiSlots;
                    float tx = Math.Min(right - tw, Math.Max(left, x - tw / 2));
                    g.DrawString(times[k], Font, b, tx, bottom + 2);
                }
            }
        }

        private void DrawFenshiVolume(Graphics g, RectangleF vr, int slots, Func<int, float> xOf)
        {
            double[] vol = Series("vol"), close = Series("close");
            RectangleF plot = new RectangleF(vr.X, vr.Y + 3, vr.Width, vr.Height - 4);
            double max = 0;
            // The volume scale runs from 0 to the largest finite volume of the whole series.
            for (int i = 0; i < data.Length; i++)
            {
                double v = Value(vol, i);
                if (!double.IsNaN(v)) max = Math.Max(max, v);
            }
            // With no positive volume, or too little height, the volume area stays empty, scale
            // included.
            if (max <= 0 || plot.Height < 4)
            {
                return;
            }
            DrawScale(g, vr, plot, 2, 0, max, true);
            using (Pen up = new Pen(UpColor))
            using (Pen down = new Pen(DownColor))
            {
                for (int i = 0; i < data.Length; i++)
                {
                    double v = Value(vol, i);
                    if (double.IsNaN(v) || v <= 0)
                    {
                        continue;
                    }
                    // Coloured by the minute's move against the minute before.
                    bool rising = i == 0 || !(Value(close, i) < Value(close, i - 1));
                    float x = xOf(i);
                    g.DrawLine(rising ? up : down, x, plot.Bottom, x, (float)(plot.Bottom - v / max * plot.Height));
                }
            }
        }

        /// <summary>
        /// Open price of an intraday series (the "open" series, else the first close) and the
        /// largest distance of close and avg from it, so the chart is centred on the open. False
        /// when there is no price to draw.
        /// </summary>
        internal static bool IntradayScale(PriceList d, out double open, out double dev)
        {
            open = double.NaN;
            dev = 0;
            if (d == null || d.Arrays == null || d.Length <= 0)
            {
                return false;
            }
            double[] o = Get(d, "open"), close = Get(d, "close"), avg = Get(d, "avg");
            // Takes the first open that is finite and not 0.
            for (int i = 0; i < d.Length && double.IsNaN(open); i++)
            {
                double v = Value(o, i);
                if (!double.IsNaN(v) && v != 0) open = v;
            }
            // Otherwise uses the first finite close; each pass overwrites open until one is found.
            for (int i = 0; i < d.Length && double.IsNaN(open); i++)
            {
                open = Value(close, i);
            }
            if (double.IsNaN(open))
            {
                return false;
            }
            for (int i = 0; i < d.Length; i++)
            {
                double c = Value(close, i), a = Value(avg, i);
                if (!double.IsNaN(c)) dev = Math.Max(dev, Math.Abs(c - open));
                if (!double.IsNaN(a)) dev = Math.Max(dev, Math.Abs(a - open));
            }
            // Pads the largest deviation by 5% so the extreme point stays off the edge. Closes
            // from 9.8 to 10.4 around an open of 10 give 0.4 × 1.05 = 0.42. A flat day uses 1% of
            // the open, or 1 when the open is 0, so dev is always positive.
            dev = dev > 0 ? dev * 1.05 : (open != 0 ? Math.Abs(open) * 0.01 : 1);
            return true;
        }

        /// <summary>
        /// Close (white) and avg (yellow) lines over the day's slots in plot, with a dashed line at
        /// the open price; plot's middle is the open and its edges open ± dev.
        /// </summary>
        internal static void DrawIntradayLines(Graphics g, RectangleF plot, PriceList d, double open, double dev)
        {
            // Uses the same slot layout as DrawFenshi, so these lines line up with the volume bars
            // and hour lines.
            int slots = Math.Max(FenshiSlots, d.Length);
            Func<int, float> xOf = i => plot.Left + (i + 0.5f) * plot.Width / slots;
            // The open maps to the plot's middle, open + dev to its top and open − dev to its
            // bottom; IntradayScale guarantees dev > 0.
            Func<double, float> yOf = v => (float)(plot.Top + plot.Height / 2 - (v - open) / dev * plot.Height / 2);
            using (Pen dash = new Pen(Color.Gray) { DashStyle = DashStyle.Dash })
            {
                g.DrawLine(dash, plot.Left, yOf(open), plot.Right, yOf(open));
            }
            DrawLine(g, Color.White, Get(d, "close"), 0, d.Length - 1, xOf, yOf);
            DrawLine(g, Color.Yellow, Get(d, "avg"), 0, d.Length - 1, xOf, yOf);
        }

        #endregion

        #region 共用

        // Gridlines and axis labels at `intervals` equal steps from min (bottom) to max (top).
        private void DrawScale(Graphics g, RectangleF r, RectangleF plot, int intervals, double min, double max, bool volume)
        {
            using (Pen dotted = new Pen(FrameColor) { DashStyle = DashStyle.Dot })
            using (Brush b = new SolidBrush(TextColor))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Far })
            {
                for (int k = 0; k <= intervals; k++)
                {
                    double v = min + (max - min) * k / intervals;
                    float y = plot.Bottom - plot.Height * k / intervals;
                    // Only inner gridlines are drawn; the top and bottom are the part's frame.
                    if (k > 0 && k < intervals)
                    {
                        g.DrawLine(dotted, plot.Left, y, plot.Right, y);
                    }
                    // Labels are kept inside the part r, so the top and bottom values do not spill
                    // into the neighbouring part.
                    float ty = Math.Min(r.Bottom - Font.Height, Math.Max(r.Top, y - Font.Height / 2f));
                    // Labels go in the axis strip left of the plot, right-aligned 3 pixels before
                    // it.
                    g.DrawString(volume ? FormatBig(v) : v.ToString("F2"), Font, b, new RectangleF(0, ty, AxisWidth - 3, Font.Height), sf);
                }
            }
        }

        // Lowest and highest finite value of the keys over the visible bars.
        private bool Range(string[] keys, int first, int last, out double min, out double max)
        {
            // Starting inverted means that no finite value leaves min above max, which gives the
            // false result.
            min = double.MaxValue;
            max = double.MinValue;
            foreach (string key in keys)
            {
                double[] s = Series(key);
                for (int i = first; i <= last; i++)
                {
                    double v = Value(s, i);
                    if (!double.IsNaN(v))
                    {
                        min = Math.Min(min, v);
                        max = Math.Max(max, v);
                    }
                }
            }
            return min <= max;
        }

        // A line through the finite values, broken where a value is missing.
        private static void DrawLine(Graphics g, Color color, double[] values, int first, int last, Func<int, float> xOf, Func<double, float> yOf)
        {
            if (values == null)
            {
                return;
            }
            // Antialiasing is switched on only for lines and restored afterwards, so candles and
            // bars keep sharp edges.
            SmoothingMode old = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (Pen pen = new Pen(color))
            {
                bool hasPrev = false;
                PointF prev = PointF.Empty;
                for (int i = first; i <= last; i++)
                {
                    double v = Value(values, i);
                    if (double.IsNaN(v))
                    {
                        // A missing value ends the segment; drawing resumes at the next finite
                        // value without bridging the gap.
                        hasPrev = false;
                        continue;
                    }
                    PointF pt = new PointF(xOf(i), yOf(v));
                    if (hasPrev)
                    {
                        g.DrawLine(pen, prev, pt);
                    }
                    prev = pt;
                    hasPrev = true;
                }
            }
            g.SmoothingMode = old;
        }

        private double[] Series(string key)
        {
            return Get(data, key);
        }

        private static double[] Get(PriceList d, string key)
        {
            double[] s;
            // Returns null when there is no data, no arrays, or no series under this key; through
            // Value, callers read null as all-missing.
            return d != null && d.Arrays != null && d.Arrays.TryGetValue(key, out s) ? s : null;
        }

        // NaN for a missing series, an index outside it, or an infinite value.
        private static double Value(double[] s, int i)
        {
            if (s == null || i < 0 || i >= s.Length || double.IsInfinity(s[i]))
            {
                return double.NaN;
            }
            return s[i];
        }

        private int LastValue(double[] s)
        {
            // Bounded by both the bar count and the series length, searching back from the newest.
            for (int i = Math.Min(data.Length, s == null ? 0 : s.Length) - 1; i >= 0; i--)
            {
                if (!double.IsNaN(Value(s, i))) return i;
            }
            return -1;
        }

        // Volumes and sums in 万 (10^4) and 亿 (10^8) above those sizes.
        internal static string FormatBig(double v)
        {
            // For example, 2.5e8 gives "2.50亿", 123456 gives "12.35万" and 9999 gives "9999".
            if (Math.Abs(v) >= 1e8) return (v / 1e8).ToString("F2") + "亿";
            if (Math.Abs(v) >= 1e4) return (v / 1e4).ToString("F2") + "万";
            return v.ToString("F0");
        }

        #endregion
    }
}
