/*
 * Draws the quote depth panel by hand. OnPaint reads MainForm._CommonData._Tradepanel_HQ and works
 * out the listed price from the latest price and the change. It then lays out rows top to bottom
 * with a running y that Stats, Level and Separator each advance. Whatever height is left below the
 * statistics goes to the small intraday box, fed by UpdateFenshi. A one-second WinForms timer,
 * started once a handle exists outside the designer and stopped when the handle goes, asks the
 * common data to refresh that panel and invalidates the control.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using StockTech;
using TradingSysUI.Model;

namespace TradingSysUI.View.TradeWin
{
    /// <summary>
    /// Depth panel of the quote view: the five sell and five buy levels and the day's statistics
    /// of MainForm._CommonData._Tradepanel_HQ, with the day's intraday lines small at the bottom.
    /// It paints itself and repaints once a second while visible, so it follows the panel as the
    /// quote receiver fills it.
    /// </summary>
    public class Buy5Sell5_Full : UserControl
    {
        /// <summary>
        /// A WinForms timer ticks on the UI thread, so timer_Tick may touch the control and the
        /// shared panel directly; the constructor sets it to one second.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Last series handed to UpdateFenshi; null until the first call, and every paint passes it
        /// as it is to DrawingCanvas.IntradayScale.
        /// </summary>
        private PriceList fenshi;

        public Buy5Sell5_Full()
        {
            // The control draws everything itself into a double buffer and repaints on any resize,
            // so the layout, which depends on ClientSize, is redone at each new size.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                     | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            timer.Interval = 1000;
            timer.Tick += timer_Tick;
        }

        /// <summary>
        /// Keeps the day's intraday series (close and avg over 240 slots) for the small chart.
        /// </summary>
        public void UpdateFenshi(PriceList data)
        {
            // Only the reference is kept, so a later change to the same PriceList shows at the
            // next paint.
            fenshi = data;
            Invalidate();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // No quote data in the designer, so the timer only runs in the program.
            if (!DesignMode)
            {
                timer.Start();
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Pairs with the start in OnHandleCreated, so no tick fires for a control without a
            // window; a new handle starts the timer again.
            timer.Stop();
            base.OnHandleDestroyed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // A hidden panel neither refreshes nor repaints, so the per-second work stops while
            // the quote view is not shown.
            if (Visible)
            {
                //从行情表取当前商品的五档与统计，选中商品后不必等下一次行情下载
                Tradepanel_BuySell tp = MainForm._CommonData._Tradepanel_HQ;
                // The panel passed in is the very object OnPaint reads; a PackID of "0" skips the
                // refresh but the control still repaints.
                if (tp.PackID != "0")
                    MainForm._CommonData.UpdateTradepanel_BuySell_HQ(tp, tp.PackID);
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                Graphics g = e.Graphics;
                // In the designer, or before the common data exists, an empty Tradepanel_BuySell
                // is painted so the layout still shows.
                Tradepanel_BuySell tp = null;
                if (!DesignMode && MainForm._CommonData != null)
                {
                    tp = MainForm._CommonData._Tradepanel_HQ;
                }
                if (tp == null)
                {
                    tp = new Tradepanel_BuySell();
                }
                // The change is measured from the listed price, so it is the price before the change.
                double basePrice = tp.Nowprice - tp.Zhangdie;

                // With no padding and a 200-pixel width, left is 1, right is 198 and mid is 1 +
                // 197 × 0.62 ≈ 123.1, so book prices end at 123 and amounts at 198; rows sit one
                // font height plus 3 apart.
                float left = Padding.Left + 1;
                float right = ClientSize.Width - Padding.Right - 2;
                float mid = left + (right - left) * 0.62f;
                float rowH = Font.Height + 3;
                float y = 2;

                Stats(g, left, right, ref y, rowH,
                      "委比", tp.Weibi, SignColor(tp.Weibi),
                      "委差", tp.Weicha.ToString(), SignColor(tp.Weicha));
                Separator(g, left, right, ref y);

                // Sell levels run from the fifth down to the first, so the best sell sits right
                // above the separator and the best buy right below it, with the spread in the
                // middle.
                string[] sp = { tp.S_price5, tp.S_price4, tp.S_price3, tp.S_price2, tp.S_price1 };
                string[] sa = { tp.S_amount5, tp.S_amount4, tp.S_amount3, tp.S_amount2, tp.S_amount1 };
                for (int i = 0; i < 5; i++)
                {
                    // For i = 0 the label number is 5 and for i = 4 it is 1, matching the reversed
                    // arrays.
                    Level(g, left, mid, right, y, "卖" + (5 - i), sp[i], sa[i], basePrice);
                    y += rowH;
                }
                Separator(g, left, right, ref y);

                string[] bp = { tp.B_price1, tp.B_price2, tp.B_price3, tp.B_price4, tp.B_price5 };
                string[] ba = { tp.B_amount1, tp.B_amount2, tp.B_amount3, tp.B_amount4, tp.B_amount5 };
                for (int i = 0; i < 5; i++)
                {
                    Level(g, left, mid, right, y, "买" + (i + 1), bp[i], ba[i], basePrice);
                    y += rowH;
                }
                Separator(g, left, right, ref y);

                Color white = Color.White, yellow = Color.Yellow;
                Stats(g, left, right, ref y, rowH,
                      "最新", Price(tp.Nowprice), PriceColor(tp.Nowprice, basePrice),
                      "均价", Price(tp.Avgprice), PriceColor(tp.Avgprice, basePrice));
                Stats(g, left, right, ref y, rowH,
                      "涨跌", tp.Zhangdie.ToString("F2"), SignColor(tp.Zhangdie),
                      "涨幅", tp.Zhangfu, SignColor(tp.Zhangfu));
                Stats(g, left, right, ref y, rowH,
                      "最高", Price(tp.High), PriceColor(tp.High, basePrice),
                      "最低", Price(tp.Low), PriceColor(tp.Low, basePrice));
                // Volume figures are yellow whatever their direction; only the total amount goes
                // through DrawingCanvas.FormatBig.
                Stats(g, left, right, ref y, rowH,
                      "总量", tp.Totalamount.ToString(), yellow,
                      "总额", DrawingCanvas.FormatBig(tp.Totalprice), yellow);
                Stats(g, left, right, ref y, rowH,
                      "现量", tp.Nowamount.ToString(), yellow,
                      "换手", tp.Huanshou, white);
                // Outer and inner volume get the up and down colours as fixed colours, not by
                // comparing them with a price.
                Stats(g, left, right, ref y, rowH,
                      "外盘", tp.Waipan.ToString(), DrawingCanvas.UpColor,
                      "内盘", tp.Neipan.ToString(), DrawingCanvas.DownColor);
                // A null second name leaves the right half of this row empty.
                Stats(g, left, right, ref y, rowH,
                      "库存", tp.Kucun.ToString(), white,
                      null, null, white);
                Separator(g, left, right, ref y);

                // The intraday box takes all height left below the last separator, less 2 pixels
                // above and 4 below; on a short control it comes out under 30 and DrawFenshi draws
                // nothing.
                DrawFenshi(g, new RectangleF(left, y + 2, right - left, ClientSize.Height - y - 6));
            }
            catch (Exception ex)
            {
                // Any exception while drawing is logged, and the rest of the frame is skipped
                // until the next paint.
                AppException.CALNOBEXException.WriteException(ex);
            }
        }

        // One book level: name, price coloured against the listed price, amount.
        private void Level(Graphics g, float left, float mid, float right, float y, string name, string price, string amount, double basePrice)
        {
            double p;
            Color pc = Color.White;
            // Book prices arrive as strings; one that does not parse, including an empty one,
            // stays white and is shown as "-" by Blank.
            if (double.TryParse(price, NumberStyles.Any, CultureInfo.CurrentCulture, out p))
            {
                pc = PriceColor(p, basePrice);
            }
            Write(g, name, Color.Silver, left, y, false);
            // The price is right-aligned to mid and the amount to right, so the columns line up
            // whatever the digit count.
            Write(g, Blank(price), pc, mid, y, true);
            Write(g, Blank(amount), Color.Yellow, right, y, true);
        }

        // A row of two statistics, each a name on the left of its half and the value on the right.
        private void Stats(Graphics g, float left, float right, ref float y, float rowH,
                           string name1, string value1, Color color1, string name2, string value2, Color color2)
        {
            // Each statistic gets half the width, and the first value ends 6 pixels before the
            // middle so it does not touch the second name. With left 1 and right 198, half is
            // 98.5: the first value ends at 93.5 and the second name starts at 99.5.
            float half = (right - left) / 2;
            Write(g, name1, Color.Silver, left, y, false);
            Write(g, Blank(value1), color1, left + half - 6, y, true);
            if (name2 != null)
            {
                Write(g, name2, Color.Silver, left + half, y, false);
                Write(g, Blank(value2), color2, right, y, true);
            }
            y += rowH;
        }

        private void Separator(Graphics g, float left, float right, ref float y)
        {
            using (Pen pen = new Pen(DrawingCanvas.FrameColor))
            {
                // The rule is drawn one pixel below y and the row position moves on 4, leaving a
                // small gap on both sides.
                g.DrawLine(pen, left, y + 1, right, y + 1);
            }
            y += 4;
        }

        private void Write(Graphics g, string text, Color color, float x, float y, bool alignRight)
        {
            using (Brush b = new SolidBrush(color))
            {
                if (alignRight)
                {
                    // For right alignment x is the right edge, so the measured width is taken off
                    // before drawing.
                    x -= g.MeasureString(text, Font).Width;
                }
                g.DrawString(text, Font, b, x, y);
            }
        }

        // The day's close and avg lines, centred on the open price.
        private void DrawFenshi(Graphics g, RectangleF r)
        {
            // Below 30 pixels in either direction nothing is drawn, not even the frame.
            if (r.Height < 30 || r.Width < 30)
            {
                return;
            }
            // The frame, middle line and caption are drawn even when there is no series to scale.
            using (Pen frame = new Pen(DrawingCanvas.FrameColor))
            {
                g.DrawRectangle(frame, r.X, r.Y, r.Width, r.Height);
                g.DrawLine(frame, r.X + r.Width / 2, r.Y, r.X + r.Width / 2, r.Bottom);
            }
            Write(g, "分时", Color.Silver, r.X + 2, r.Y + 1, false);
            double open, dev;
            // When IntradayScale reports no usable scale, only the frame, the middle line and the
            // caption remain.
            if (!DrawingCanvas.IntradayScale(fenshi, out open, out dev))
            {
                return;
            }
            // The plot area is inset 1 pixel at the sides and 2 at top and bottom, so the lines
            // stay inside the frame.
            RectangleF plot = new RectangleF(r.X + 1, r.Y + 2, r.Width - 2, r.Height - 4);
            DrawingCanvas.DrawIntradayLines(g, plot, fenshi, open, dev);
            // The corner labels are open plus and minus dev: with open 10.00 and dev 0.25 they
            // read 10.25 in the up colour at the top and 9.75 in the down colour at the bottom.
            Write(g, (open + dev).ToString("F2"), DrawingCanvas.UpColor, r.Right - 2, r.Y + 1, true);
            Write(g, (open - dev).ToString("F2"), DrawingCanvas.DownColor, r.Right - 2, r.Bottom - Font.Height - 1, true);
        }

        private static string Blank(string s)
        {
            return string.IsNullOrEmpty(s) ? "-" : s;
        }

        private static string Price(double p)
        {
            // Zero stands for no price and shows "-"; any other value gets two decimals with the
            // culture's group separator, e.g. 1234.5 as 1,234.50 where that separator is a comma.
            return p == 0 ? "-" : p.ToString("N2");
        }

        // Red above the listed price, green below, white at it or when there is no price.
        private static Color PriceColor(double p, double basePrice)
        {
            // The listed price is the latest price minus the change. Latest 10.50 with change 0.30
            // gives 10.20, so 10.25 gets the up colour, 10.15 the down colour and 10.203 white,
            // being under 0.005 away. A zero price, or a listed price of zero or less, also gives
            // white.
            if (p == 0 || basePrice <= 0 || Math.Abs(p - basePrice) < 0.005)
            {
                return Color.White;
            }
            return p > basePrice ? DrawingCanvas.UpColor : DrawingCanvas.DownColor;
        }

        private static Color SignColor(double v)
        {
            return v > 0 ? DrawingCanvas.UpColor : v < 0 ? DrawingCanvas.DownColor : Color.White;
        }

        // For texts like "-1.25%".
        private static Color SignColor(string s)
        {
            double v;
            // The percent sign is stripped before parsing, so "-1.25%" gives -1.25 and the down
            // colour; null or unparsable text gives white.
            if (s != null && double.TryParse(s.Replace("%", ""), NumberStyles.Any, CultureInfo.CurrentCulture, out v))
            {
                return SignColor(v);
            }
            return Color.White;
        }
    }
}
