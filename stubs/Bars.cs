// Stand-in for NinjaTrader 8's bars: time bars stamped with their end, or one bar a trade; each bar keeps its latest trade.
namespace NinjaTrader.Data
{
	public enum BarsPeriodType { Tick, Second, Minute }

	public record Trade(DateTime Time, double Last, double Bid, double Ask, long Volume);

	public class BarsType
	{
		public bool IsRemoveLastBarSupported { get; set; }
	}

	public class Bars(BarsPeriodType periodType, int period)
	{
		public readonly BarsType BarsType = new();
		public readonly List<DateTime> Times = new();
		public readonly List<Trade> Trades = new();

		public int Count => Times.Count;

		// Adds the trade to the last bar or as a new one; true when it starts a bar.
		public bool Add(Trade trade)
		{
			long span = period * (periodType == BarsPeriodType.Minute ? TimeSpan.TicksPerMinute : TimeSpan.TicksPerSecond);
			DateTime end = periodType == BarsPeriodType.Tick ? trade.Time : new DateTime((trade.Time.Ticks + span - 1) / span * span);
			bool isNew = periodType == BarsPeriodType.Tick || Count == 0 || end != Times[^1];
			if (isNew)
			{
				Times.Add(end);
				Trades.Add(trade);
			}
			else
				Trades[^1] = trade;
			return isNew;
		}
	}
}
