using NinjaTrader.Data;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.Indicators;
using Xunit;

public class SmaTests
{
	// Three trades a minute from 09:30:01, so bar b closes at Price(3 * b + 2).
	static double Price(int trade) => 100 + trade * 7 % 11;

	static void Play(Chart chart)
	{
		for (int trade = 0; trade < 30; trade++)
			chart.Play(new Trade(new DateTime(2026, 1, 5, 9, 30, 1).AddSeconds(20 * trade), Price(trade), 99, 101, 1));
	}

	// The closes of the last `period` bars up to `bar`, fewer while fewer are seen.
	static double Average(int bar, int period) => Enumerable.Range(0, bar + 1).Skip(bar + 1 - period).Average(b => Price(3 * b + 2));

	[Theory]
	[InlineData(false)]	// the running sum
	[InlineData(true)]	// bars that remove their last bar
	public void AveragesTheClosesOfTheChart(bool isRemoveLastBarSupported)
	{
		var chart = new Chart();
		chart.Bars.BarsType.IsRemoveLastBarSupported = isRemoveLastBarSupported;
		var sma = new SMA();
		chart.Apply(sma);
		sma.Period = 3;
		Play(chart);
		for (int bar = 0; bar < 10; bar++)
			Assert.Equal(Average(bar, 3), sma.Value.GetValueAt(bar), 9);
	}

	// The factory's SMA averages the series it is given.
	[Fact]
	public void HostedAveragesItsInput()
	{
		var chart = new Chart();
		var holder = new Holder();
		chart.Attach(holder);
		Play(chart);
		for (int bar = 0; bar < 10; bar++)
			Assert.Equal(2 * Average(bar, 2), holder.Average.Value.GetValueAt(bar), 9);
	}

	class Doubled(Indicator owner) : ISeries<double>
	{
		public double this[int barsAgo] => 2 * owner.Input[barsAgo];
	}

	class Holder : Indicator
	{
		public SMA Average;

		protected override void OnStateChange()
		{
			if (State == State.DataLoaded)
				Average = SMA(new Doubled(this), 2);
		}
	}
}
