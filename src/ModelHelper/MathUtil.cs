/*
 * Computes indicator series aligned by bar index, so each result element belongs to the input bar
 * at the same index. calcMA and calcEMA smooth one series. calcDiff combines two series element by
 * element, such as two EMAs for DIF. calcKDJ fills its three output arrays from close, high and
 * low series.
 */
using System;

namespace ModelHelper
{
    /// <summary>
    /// 指标计算的辅助方法; 结果与输入等长, 按 K 线下标对齐
    /// </summary>
    public class MathUtil
    {
        /// <summary>
        /// 指数移动平均, alpha = 2 / (n + 1), 以首个值为种子
        /// </summary>
        public static double[] calcEMA(double[] values, double n)
        {
            // A null input gives an empty result, and the loop then never reads values[0].
            double[] r = new double[values == null ? 0 : values.Length];
            // For example, n = 12 gives alpha = 2/13, about 0.154.
            double alpha = 2.0 / (n + 1);
            for (int i = 0; i < r.Length; i++)
            {
                r[i] = i == 0 ? values[0] : alpha * values[i] + (1 - alpha) * r[i - 1];
            }
            return r;
        }

        /// <summary>
        /// 简单移动平均; 前 n - 1 根取已有数据的平均
        /// </summary>
        public static double[] calcMA(double[] values, int n)
        {
            double[] r = new double[values == null ? 0 : values.Length];
            // This keeps the divisor Math.Min(i + 1, n) at 1 or more.
            n = Math.Max(n, 1);
            double sum = 0;
            for (int i = 0; i < r.Length; i++)
            {
                sum += values[i];
                if (i >= n)
                {
                    // The running sum covers only the last n values. For n = 3 and values 1, 2, 3,
                    // 4 the results are 1, 1.5, 2, 3.
                    sum -= values[i - n];
                }
                r[i] = sum / Math.Min(i + 1, n);
            }
            return r;
        }

        /// <summary>
        /// 逐项 (a - b) * p; MACD 中 DIF 用 p = 1, 柱线 2 * (DIF - DEA) 用 p = 2
        /// </summary>
        public static double[] calcDiff(double[] a, double[] b, double p)
        {
            // The result is as long as the shorter input.
            double[] r = new double[Math.Min(a.Length, b.Length)];
            for (int i = 0; i < r.Length; i++)
            {
                r[i] = (a[i] - b[i]) * p;
            }
            return r;
        }

        /// <summary>
        /// KDJ: RSV 取最近 n 根 (最高等于最低时为 50), K、D 从 50 开始按 1/3 平滑, J = 3K - 2D
        /// </summary>
        public static void calcKDJ(int n, double[] closes, double[] highs, double[] lows, ref double[] k, ref double[] d, ref double[] j, int len)
        {
            k = new double[len];
            d = new double[len];
            j = new double[len];
            n = Math.Max(n, 1);
            double kPrev = 50, dPrev = 50;
            // Output entries from count up to len stay 0.
            int count = Math.Min(len, Math.Min(closes.Length, Math.Min(highs.Length, lows.Length)));
            for (int i = 0; i < count; i++)
            {
                double hh = highs[i], ll = lows[i];
                for (int t = Math.Max(0, i - n + 1); t < i; t++)
                {
                    hh = Math.Max(hh, highs[t]);
                    ll = Math.Min(ll, lows[t]);
                }
                // For high 12, low 8 and close 11, RSV is 75. The first bar then gives K 58.33, D
                // 52.78 and J 69.44.
                double rsv = hh == ll ? 50 : (closes[i] - ll) / (hh - ll) * 100;
                kPrev = 2.0 / 3 * kPrev + rsv / 3;
                dPrev = 2.0 / 3 * dPrev + kPrev / 3;
                k[i] = kPrev;
                d[i] = dPrev;
                j[i] = 3 * kPrev - 2 * dPrev;
            }
        }
    }
}
