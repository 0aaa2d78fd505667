// Stand-in for NinjaTrader 8's order flow cumulative delta: bid/ask delta per primary bar, from the trades that Update
// hands it; as an input series its value is DeltaClose.
#region Using declarations
using NinjaTrader.Data;
#endregion

namespace NinjaTrader.NinjaScript.Indicators
{
	public enum CumulativeDeltaType { BidAsk }

	public enum CumulativeDeltaPeriod { Bar }

	public class OrderFlowCumulativeDelta : Indicator
	{
		internal int SizeFilter;

		public OrderFlowCumulativeDelta()
		{
			for (int i = 0; i < 3; i++)
				Values.Add(new Series<double>(this));
		}

		public Series<double> DeltaClose => Values[0];
		public Series<double> DeltaHigh => Values[1];
		public Series<double> DeltaLow => Values[2];

		// At or above the ask adds the volume, at or below the bid subtracts it; each primary bar starts at 0.
		public void Update(int index, int barsInProgress)
		{
			Trade trade = BarsArray[barsInProgress].Trades[index];
			if (trade.Volume < SizeFilter)
				return;
			DeltaClose[0] += trade.Last >= trade.Ask ? trade.Volume : trade.Last <= trade.Bid ? -trade.Volume : 0;
			DeltaHigh[0] = Math.Max(DeltaHigh[0], DeltaClose[0]);
			DeltaLow[0] = Math.Min(DeltaLow[0], DeltaClose[0]);
		}
	}

	public partial class Indicator
	{
		public OrderFlowCumulativeDelta OrderFlowCumulativeDelta(CumulativeDeltaType type, CumulativeDeltaPeriod period, int sizeFilter)
			=> Host(new OrderFlowCumulativeDelta(), null, delta => delta.SizeFilter = sizeFilter);
	}
}
