/*
 * Holds one record of twelve values, each exposed as a public read-write property that reads and
 * writes a private field with no checks or conversions.
 */
namespace TradingSysUI.View.hangqing {
	public class KLineData {
		private double m_closePrice;
		private long m_tradeDate;
		private int m_packId;
		private double m_balancePrice;
		private double m_totalAmount;
		/// <summary>
		/// This field starts as null, while the numeric fields start at zero, until a caller
		/// assigns them.
		/// </summary>
		private string m_packCode;
		private int m_catalogId;
		private double m_openPrice;
		private double m_lowPrice;
		private double m_highPrice;
		private double m_totalMoney;
		private double m_reserveCount;
		/// <summary>
		/// Setters store values exactly as given, so nothing here keeps a relation between fields,
		/// such as lowPrice not exceeding highPrice.
		/// </summary>
		public double closePrice { get { return this.m_closePrice; } set { this.m_closePrice = value; } }
		public long tradeDate { get { return this.m_tradeDate; } set { this.m_tradeDate = value; } }
		public int packId { get { return this.m_packId; } set { this.m_packId = value; } }
		public double balancePrice { get { return this.m_balancePrice; } set { this.m_balancePrice = value; } }
		public double totalAmount { get { return this.m_totalAmount; } set { this.m_totalAmount = value; } }
		/// <summary>
		/// Callers may read null here if packCode was never assigned.
		/// </summary>
		public string packCode { get { return this.m_packCode; } set { this.m_packCode = value; } }
		public int catalogId { get { return this.m_catalogId; } set { this.m_catalogId = value; } }
		public double openPrice { get { return this.m_openPrice; } set { this.m_openPrice = value; } }
		public double lowPrice { get { return this.m_lowPrice; } set { this.m_lowPrice = value; } }
		public double highPrice { get { return this.m_highPrice; } set { this.m_highPrice = value; } }
		public double totalMoney { get { return this.m_totalMoney; } set { this.m_totalMoney = value; } }
		public double reserveCount { get { return this.m_reserveCount; } set { this.m_reserveCount = value; } }
	}
}
