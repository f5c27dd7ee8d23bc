// Stand-in for TA-Lib's .NET wrapper class TicTacTec.TA.Library.Core, which no package registry
// serves. Only the functions this client calls are provided, written from the public definitions
// of the indicators and following TA-Lib's calling conventions: results are packed from index 0,
// outBegIdx is the first input bar that has a result, and too little data gives Success with
// outNBElement 0.
using System;

namespace TicTacTec.TA.Library
{
    public class Core
    {
        /// <summary>
        /// TA-Lib's RetCode has further members, such as AllocErr and InternalError, which this
        /// stub neither declares nor returns.
        /// </summary>
        public enum RetCode
        {
            Success,
            BadParam,
            OutOfRangeStartIndex,
            OutOfRangeEndIndex
        }

        public enum MAType
        {
            Sma, Ema, Wma, Dema, Tema, Trima, Kama, Mama, T3
        }

        // 简单移动平均
        public static RetCode Sma(int startIdx, int endIdx, double[] inReal, int optInTimePeriod, out int outBegIdx, out int outNBElement, double[] outReal)
        {
            // Here a period of 1 passes the check and returns the input unchanged. TA-Lib's SMA
            // instead rejects any period below 2 with BadParam.
            RetCode rc = Begin(startIdx, endIdx, optInTimePeriod - 1, optInTimePeriod < 1, out outBegIdx, out outNBElement, new[] { inReal }, new[] { outReal });
            if (rc == RetCode.Success && outNBElement > 0)
            {
                Array.Copy(Ma(inReal, outBegIdx - optInTimePeriod + 1, endIdx, optInTimePeriod, MAType.Sma), outBegIdx, outReal, 0, outNBElement);
            }
            return rc;
        }

        // MACD = EMA(fast) - EMA(slow), signal = EMA(signal) of MACD, hist = MACD - signal
        public static RetCode Macd(int startIdx, int endIdx, double[] inReal, int optInFastPeriod, int optInSlowPeriod, int optInSignalPeriod, out int outBegIdx, out int outNBElement, double[] outMACD, double[] outMACDSignal, double[] outMACDHist)
        {
            if (optInSlowPeriod < optInFastPeriod)
            {
                int t = optInSlowPeriod; optInSlowPeriod = optInFastPeriod; optInFastPeriod = t;
            }
            int lookback = optInSlowPeriod - 1 + optInSignalPeriod - 1;
            RetCode rc = Begin(startIdx, endIdx, lookback, optInFastPeriod < 1 || optInSignalPeriod < 1, out outBegIdx, out outNBElement, new[] { inReal }, new[] { outMACD, outMACDSignal, outMACDHist });
            if (rc != RetCode.Success || outNBElement == 0)
            {
                return rc;
            }
            int from = outBegIdx - lookback, macdFrom = from + optInSlowPeriod - 1;
            double[] fast = Ma(inReal, from, endIdx, optInFastPeriod, MAType.Ema);
            double[] slow = Ma(inReal, from, endIdx, optInSlowPeriod, MAType.Ema);
            double[] macd = new double[endIdx + 1];
            for (int i = macdFrom; i <= endIdx; i++)
            {
                macd[i] = fast[i] - slow[i];
            }
            double[] signal = Ma(macd, macdFrom, endIdx, optInSignalPeriod, MAType.Ema);
            for (int i = outBegIdx, o = 0; i <= endIdx; i++, o++)
            {
                outMACD[o] = macd[i];
                outMACDSignal[o] = signal[i];
                outMACDHist[o] = macd[i] - signal[i];
            }
            return rc;
        }

        // 顺势指标: (TP - SMA(TP)) / (0.015 * 平均绝对偏差), TP = (H + L + C) / 3
        public static RetCode Cci(int startIdx, int endIdx, double[] inHigh, double[] inLow, double[] inClose, int optInTimePeriod, out int outBegIdx, out int outNBElement, double[] outReal)
        {
            RetCode rc = Begin(startIdx, endIdx, optInTimePeriod - 1, optInTimePeriod < 1, out outBegIdx, out outNBElement, new[] { inHigh, inLow, inClose }, new[] { outReal });
            if (rc != RetCode.Success || outNBElement == 0)
            {
                return rc;
            }
            double[] tp = Typical(inHigh, inLow, inClose, outBegIdx - optInTimePeriod + 1, endIdx);
            for (int i = outBegIdx, o = 0; i <= endIdx; i++, o++)
            {
                double mean = 0, dev = 0;
                for (int j = i - optInTimePeriod + 1; j <= i; j++)
                {
                    mean += tp[j];
                }
                mean /= optInTimePeriod;
                for (int j = i - optInTimePeriod + 1; j <= i; j++)
                {
                    dev += Math.Abs(tp[j] - mean);
                }
                dev /= optInTimePeriod;
                outReal[o] = dev == 0 ? 0 : (tp[i] - mean) / (0.015 * dev);
            }
            return rc;
        }

        // 能量潮: 从首根的成交量开始, 涨加跌减
        public static RetCode Obv(int startIdx, int endIdx, double[] inReal, double[] inVolume, out int outBegIdx, out int outNBElement, double[] outReal)
        {
            RetCode rc = Begin(startIdx, endIdx, 0, false, out outBegIdx, out outNBElement, new[] { inReal, inVolume }, new[] { outReal });
            if (rc != RetCode.Success || outNBElement == 0)
            {
                return rc;
            }
            double obv = inVolume[outBegIdx];
            outReal[0] = obv;
            for (int i = outBegIdx + 1, o = 1; i <= endIdx; i++, o++)
            {
                if (inReal[i] > inReal[i - 1])
                {
                    obv += inVolume[i];
                }
                else if (inReal[i] < inReal[i - 1])
                {
                    obv -= inVolume[i];
                }
                outReal[o] = obv;
            }
            return rc;
        }

        // 相对强弱: Wilder 平滑的平均涨幅 / (平均涨幅 + 平均跌幅) * 100
        public static RetCode Rsi(int startIdx, int endIdx, double[] inReal, int optInTimePeriod, out int outBegIdx, out int outNBElement, double[] outReal)
        {
            RetCode rc = Begin(startIdx, endIdx, optInTimePeriod, optInTimePeriod < 1, out outBegIdx, out outNBElement, new[] { inReal }, new[] { outReal });
            if (rc != RetCode.Success || outNBElement == 0)
            {
                return rc;
            }
            int from = outBegIdx - optInTimePeriod, o = 0;
            double gain = 0, loss = 0;
            for (int i = from + 1; i <= endIdx; i++)
            {
                double ch = inReal[i] - inReal[i - 1];
                double up = ch > 0 ? ch : 0, down = ch < 0 ? -ch : 0;
                if (i - from <= optInTimePeriod)
                {
                    // 首个周期取算术平均
                    gain += up / optInTimePeriod;
                    loss += down / optInTimePeriod;
                }
                else
                {
                    gain = (gain * (optInTimePeriod - 1) + up) / optInTimePeriod;
                    loss = (loss * (optInTimePeriod - 1) + down) / optInTimePeriod;
                }
                if (i >= outBegIdx)
                {
                    outReal[o++] = gain + loss == 0 ? 0 : 100 * gain / (gain + loss);
                }
            }
            return rc;
        }

        // 资金流量指标: 周期内正向资金流 / 总资金流 * 100
        public static RetCode Mfi(int startIdx, int endIdx, double[] inHigh, double[] inLow, double[] inClose, double[] inVolume, int optInTimePeriod, out int outBegIdx, out int outNBElement, double[] outReal)
        {
            RetCode rc = Begin(startIdx, endIdx, optInTimePeriod, optInTimePeriod < 1, out outBegIdx, out outNBElement, new[] { inHigh, inLow, inClose, inVolume }, new[] { outReal });
            if (rc != RetCode.Success || outNBElement == 0)
            {
                return rc;
            }
            double[] tp = Typical(inHigh, inLow, inClose, outBegIdx - optInTimePeriod, endIdx);
            for (int i = outBegIdx, o = 0; i <= endIdx; i++, o++)
            {
                double pos = 0, neg = 0;
                for (int j = i - optInTimePeriod + 1; j <= i; j++)
                {
                    if (tp[j] > tp[j - 1])
                    {
                        pos += tp[j] * inVolume[j];
                    }
                    else if (tp[j] < tp[j - 1])
                    {
                        neg += tp[j] * inVolume[j];
                    }
                }
                outReal[o] = pos + neg == 0 ? 0 : 100 * pos / (pos + neg);
            }
            return rc;
        }

        // 变动率: (p / p[n 根前] - 1) * 100
        public static RetCode Roc(int startIdx, int endIdx, double[] inReal, int optInTimePeriod, out int outBegIdx, out int outNBElement, double[] outReal)
        {
            RetCode rc = Begin(startIdx, endIdx, optInTimePeriod, optInTimePeriod < 1, out outBegIdx, out outNBElement, new[] { inReal }, new[] { outReal });
            if (rc != RetCode.Success || outNBElement == 0)
            {
                return rc;
            }
            for (int i = outBegIdx, o = 0; i <= endIdx; i++, o++)
            {
                double prev = inReal[i - optInTimePeriod];
                outReal[o] = prev == 0 ? 0 : (inReal[i] / prev - 1) * 100;
            }
            return rc;
        }

        // 三重指数平滑: 三次 EMA 后取 1 根的变动率
        public static RetCode Trix(int startIdx, int endIdx, double[] inReal, int optInTimePeriod, out int outBegIdx, out int outNBElement, double[] outReal)
        {
            int lookback = 3 * (optInTimePeriod - 1) + 1;
            RetCode rc = Begin(startIdx, endIdx, lookback, optInTimePeriod < 1, out outBegIdx, out outNBElement, new[] { inReal }, new[] { outReal });
            if (rc != RetCode.Success || outNBElement == 0)
            {
                return rc;
            }
            int from = outBegIdx - lookback, p1 = optInTimePeriod - 1;
            double[] ema = Ma(inReal, from, endIdx, optInTimePeriod, MAType.Ema);
            ema = Ma(ema, from + p1, endIdx, optInTimePeriod, MAType.Ema);
            ema = Ma(ema, from + 2 * p1, endIdx, optInTimePeriod, MAType.Ema);
            for (int i = outBegIdx, o = 0; i <= endIdx; i++, o++)
            {
                outReal[o] = ema[i - 1] == 0 ? 0 : (ema[i] / ema[i - 1] - 1) * 100;
            }
            return rc;
        }

        // 威廉指标: (最高 - 收盘) / (最高 - 最低) * -100
        public static RetCode WillR(int startIdx, int endIdx, double[] inHigh, double[] inLow, double[] inClose, int optInTimePeriod, out int outBegIdx, out int outNBElement, double[] outReal)
        {
            RetCode rc = Begin(startIdx, endIdx, optInTimePeriod - 1, optInTimePeriod < 1, out outBegIdx, out outNBElement, new[] { inHigh, inLow, inClose }, new[] { outReal });
            if (rc != RetCode.Success || outNBElement == 0)
            {
                return rc;
            }
            for (int i = outBegIdx, o = 0; i <= endIdx; i++, o++)
            {
                double hh = double.MinValue, ll = double.MaxValue;
                for (int j = i - optInTimePeriod + 1; j <= i; j++)
                {
                    hh = Math.Max(hh, inHigh[j]);
                    ll = Math.Min(ll, inLow[j]);
                }
                outReal[o] = hh == ll ? 0 : (hh - inClose[i]) / (hh - ll) * -100;
            }
            return rc;
        }

        // Chaikin 累积/派发线
        public static RetCode Ad(int startIdx, int endIdx, double[] inHigh, double[] inLow, double[] inClose, double[] inVolume, out int outBegIdx, out int outNBElement, double[] outReal)
        {
            RetCode rc = Begin(startIdx, endIdx, 0, false, out outBegIdx, out outNBElement, new[] { inHigh, inLow, inClose, inVolume }, new[] { outReal });
            if (rc != RetCode.Success || outNBElement == 0)
            {
                return rc;
            }
            Array.Copy(AdLine(inHigh, inLow, inClose, inVolume, outBegIdx, endIdx), outBegIdx, outReal, 0, outNBElement);
            return rc;
        }

        // 价格震荡百分比: (快均线 - 慢均线) / 慢均线 * 100
        public static RetCode Ppo(int startIdx, int endIdx, double[] inReal, int optInFastPeriod, int optInSlowPeriod, MAType optInMAType, out int outBegIdx, out int outNBElement, double[] outReal)
        {
            if (optInSlowPeriod < optInFastPeriod)
            {
                int t = optInSlowPeriod; optInSlowPeriod = optInFastPeriod; optInFastPeriod = t;
            }
            RetCode rc = Begin(startIdx, endIdx, optInSlowPeriod - 1, optInFastPeriod < 1 || !Supported(optInMAType), out outBegIdx, out outNBElement, new[] { inReal }, new[] { outReal });
            if (rc != RetCode.Success || outNBElement == 0)
            {
                return rc;
            }
            int from = outBegIdx - optInSlowPeriod + 1;
            double[] fast = Ma(inReal, from, endIdx, optInFastPeriod, optInMAType);
            double[] slow = Ma(inReal, from, endIdx, optInSlowPeriod, optInMAType);
            for (int i = outBegIdx, o = 0; i <= endIdx; i++, o++)
            {
                outReal[o] = slow[i] == 0 ? 0 : (fast[i] - slow[i]) / slow[i] * 100;
            }
            return rc;
        }

        // 布林带: 中轨为均线, 上下轨为中轨 ± 倍数 * 总体标准差
        public static RetCode Bbands(int startIdx, int endIdx, double[] inReal, int optInTimePeriod, double optInNbDevUp, double optInNbDevDn, MAType optInMAType, out int outBegIdx, out int outNBElement, double[] outRealUpperBand, double[] outRealMiddleBand, double[] outRealLowerBand)
        {
            RetCode rc = Begin(startIdx, endIdx, optInTimePeriod - 1, optInTimePeriod < 1 || !Supported(optInMAType), out outBegIdx, out outNBElement, new[] { inReal }, new[] { outRealUpperBand, outRealMiddleBand, outRealLowerBand });
            if (rc != RetCode.Success || outNBElement == 0)
            {
                return rc;
            }
            double[] mid = Ma(inReal, outBegIdx - optInTimePeriod + 1, endIdx, optInTimePeriod, optInMAType);
            for (int i = outBegIdx, o = 0; i <= endIdx; i++, o++)
            {
                double sum = 0, sq = 0;
                for (int j = i - optInTimePeriod + 1; j <= i; j++)
                {
                    sum += inReal[j];
                    sq += inReal[j] * inReal[j];
                }
                double mean = sum / optInTimePeriod;
                double sd = Math.Sqrt(Math.Max(0, sq / optInTimePeriod - mean * mean));
                outRealMiddleBand[o] = mid[i];
                outRealUpperBand[o] = mid[i] + optInNbDevUp * sd;
                outRealLowerBand[o] = mid[i] - optInNbDevDn * sd;
            }
            return rc;
        }

        // Chaikin 震荡: A/D 线的 EMA(快) - EMA(慢)
        public static RetCode AdOsc(int startIdx, int endIdx, double[] inHigh, double[] inLow, double[] inClose, double[] inVolume, int optInFastPeriod, int optInSlowPeriod, out int outBegIdx, out int outNBElement, double[] outReal)
        {
            int lookback = Math.Max(optInFastPeriod, optInSlowPeriod) - 1;
            RetCode rc = Begin(startIdx, endIdx, lookback, optInFastPeriod < 1 || optInSlowPeriod < 1, out outBegIdx, out outNBElement, new[] { inHigh, inLow, inClose, inVolume }, new[] { outReal });
            if (rc != RetCode.Success || outNBElement == 0)
            {
                return rc;
            }
            int from = outBegIdx - lookback;
            double[] ad = AdLine(inHigh, inLow, inClose, inVolume, from, endIdx);
            double[] fast = Ma(ad, from, endIdx, optInFastPeriod, MAType.Ema);
            double[] slow = Ma(ad, from, endIdx, optInSlowPeriod, MAType.Ema);
            for (int i = outBegIdx, o = 0; i <= endIdx; i++, o++)
            {
                outReal[o] = fast[i] - slow[i];
            }
            return rc;
        }

        // 检查参数, 算出首个有结果的下标和结果个数; 数据不足时返回 Success 且个数为 0
        private static RetCode Begin(int startIdx, int endIdx, int lookback, bool badParam, out int outBegIdx, out int outNBElement, double[][] inputs, double[][] outputs)
        {
            outBegIdx = 0;
            outNBElement = 0;
            if (startIdx < 0)
            {
                return RetCode.OutOfRangeStartIndex;
            }
            if (endIdx < 0 || endIdx < startIdx)
            {
                return RetCode.OutOfRangeEndIndex;
            }
            // Each caller flags only periods below 1 as bad. Int32.MinValue therefore gives
            // BadParam here, whereas TA-Lib reads it as "use the default period" (30 for SMA) and
            // computes a result.
            if (badParam)
            {
                return RetCode.BadParam;
            }
            foreach (double[] a in inputs)
            {
                if (a == null)
                {
                    return RetCode.BadParam;
                }
                if (a.Length <= endIdx)
                {
                    return RetCode.OutOfRangeEndIndex;
                }
            }
            int begin = Math.Max(startIdx, lookback);
            int count = endIdx - begin + 1;
            foreach (double[] a in outputs)
            {
                if (a == null || a.Length < count)
                {
                    return RetCode.BadParam;
                }
            }
            if (count > 0)
            {
                outBegIdx = begin;
                outNBElement = count;
            }
            return RetCode.Success;
        }

        // 均线, 按输入下标存放, 从 from + period - 1 起有效; EMA 以首个周期的 SMA 为种子
        private static double[] Ma(double[] x, int from, int to, int period, MAType type)
        {
            double[] r = new double[to + 1];
            double sum = 0, k = 2.0 / (period + 1);
            for (int i = from; i <= to; i++)
            {
                int n = i - from + 1;
                if (n <= period || type == MAType.Sma)
                {
                    sum += x[i];
                    if (n > period)
                    {
                        sum -= x[i - period];
                    }
                    r[i] = sum / period;
                }
                else
                {
                    r[i] = r[i - 1] + k * (x[i] - r[i - 1]);
                }
            }
            return r;
        }

        /// <summary>
        /// Ppo and Bbands pass this test as their BadParam flag. Here they work only with Sma or
        /// Ema and return BadParam for the other seven MAType values, all of which TA-Lib computes.
        /// </summary>
        private static bool Supported(MAType type)
        {
            return type == MAType.Sma || type == MAType.Ema;
        }

        // 典型价 (H + L + C) / 3, 按输入下标存放
        private static double[] Typical(double[] high, double[] low, double[] close, int from, int to)
        {
            double[] r = new double[to + 1];
            for (int i = from; i <= to; i++)
            {
                r[i] = (high[i] + low[i] + close[i]) / 3;
            }
            return r;
        }

        // A/D 线从 from 起累加 ((C - L) - (H - C)) / (H - L) * V, 按输入下标存放
        private static double[] AdLine(double[] high, double[] low, double[] close, double[] volume, int from, int to)
        {
            double[] r = new double[to + 1];
            double ad = 0;
            for (int i = from; i <= to; i++)
            {
                double range = high[i] - low[i];
                if (range > 0)
                {
                    ad += ((close[i] - low[i]) - (high[i] - close[i])) / range * volume[i];
                }
                r[i] = ad;
            }
            return r;
        }
    }
}
