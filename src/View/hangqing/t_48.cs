namespace TradingSysUI.View.hangqing
{
    public class t_48
    {
        /// <summary>
        /// A string, unlike o_48.packId; it is concatenated into the packid filter and compared
        /// with the trade panels' PackID without conversion.
        /// </summary>
        public string packId
        {
            get { return _packId; }
            set { this._packId = value; }
        }
        private string _packId;

        public string quoteTime
        {
            get { return _quoteTime; }
            set { this._quoteTime = value; }
        }
        private string _quoteTime;

        public string packCode
        {
            get { return _packCode; }
            set { this._packCode = value; }
        }
        private string _packCode;

        public string catalogId
        {
            get { return _catalogId; }
            set { this._catalogId = value; }
        }
        private string _catalogId;

        /// <summary>
        /// Divisor for both the change percent and the amplitude; when it parses to zero, both are
        /// shown as zero.
        /// </summary>
        public string openPrice
        {
            get { return _openPrice; }
            set { this._openPrice = value; }
        }
        private string _openPrice;

        public string high
        {
            get { return _high; }
            set { this._high = value; }
        }
        private string _high;

        /// <summary>
        /// highVolumn, highTime, lowVolumn, lowTime, quoteTime, lastTime, packCode, catalogId and
        /// totalNumber are not written into the table by HQ_Club_Json.
        /// </summary>
        public string highVolumn
        {
            get { return _highVolumn; }
            set { this._highVolumn = value; }
        }
        private string _highVolumn;

        public string highTime
        {
            get { return _highTime; }
            set { this._highTime = value; }
        }
        private string _highTime;

        public string low
        {
            get { return _low; }
            set { this._low = value; }
        }
        private string _low;

        public string lowVolumn
        {
            get { return _lowVolumn; }
            set { this._lowVolumn = value; }
        }
        private string _lowVolumn;

        public string lowTime
        {
            get { return _lowTime; }
            set { this._lowTime = value; }
        }
        private string _lowTime;

        /// <summary>
        /// Latest price; it is written to 最新价 and, when it and openPrice are both non-zero, used
        /// for the change columns.
        /// </summary>
        public string last
        {
            get { return _last; }
            set { this._last = value; }
        }
        private string _last;

        public string lastVolumn
        {
            get { return _lastVolumn; }
            set { this._lastVolumn = value; }
        }
        private string _lastVolumn;

        public string lastTime
        {
            get { return _lastTime; }
            set { this._lastTime = value; }
        }
        private string _lastTime;

        public string totalNumber
        {
            get { return _totalNumber; }
            set { this._totalNumber = value; }
        }
        private string _totalNumber;

        public string shareVolumn
        {
            get { return _shareVolumn; }
            set { this._shareVolumn = value; }
        }
        private string _shareVolumn;

        /// <summary>
        /// Copied to 成交总额, while shareVolumn goes to 成交总量 and lastVolumn to 现量.
        /// </summary>
        public string turnover
        {
            get { return _turnover; }
            set { this._turnover = value; }
        }
        private string _turnover;


        public string special
        {
            get { return _special; }
            set { this._special = value; }
        }
        private string _special;


        /// <summary>
        /// bamount and samount go to the columns of the same names, and so does special.
        /// </summary>
        public string bamount
        {
            get { return _bamount; }
            set { this._bamount = value; }
        }
        private string _bamount;

        public string samount
        {
            get { return _samount; }
            set { this._samount = value; }
        }
        private string _samount;
    }
}
