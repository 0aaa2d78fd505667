using System.Windows.Media;
using NinjaTrader.Data;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.Indicators.OBVIVAN;
using Xunit;

public class TelriVexTests
{
	static readonly DateTime Open = new(2026, 1, 5, 9, 30, 0);

	// Trade k at start + 5k seconds, each its own tick and 5-second bar: a buy at the ask, a sell at the bid, or between.
	static void Play(TelriVex telriVex, DateTime start, int count, Func<int, DateTime, long> signedVolume)
	{
		var chart = new Chart();
		chart.Attach(telriVex);
		for (int k = 0; k < count; k++)
		{
			DateTime time = start.AddSeconds(5 * k);
			long volume = signedVolume(k, time);
			chart.Play(new Trade(time, 100.5 + Math.Sign(volume) / 2.0, 100, 101, Math.Max(1, Math.Abs(volume))));
		}
	}

	// Sells, buys and trades between bid and ask in turn; trade k lies in minute bar (k + 11) / 12.
	static long Mixed(int k, DateTime time) => (k % 3 - 1) * (k % 7 + 1);

	// Delta closes per bar: the trades from the 51st on, once every series has 50 bars.
	static double[] Deltas()
	{
		var deltas = new double[11];
		for (int k = 50; k < 120; k++)
			deltas[(k + 11) / 12] += Mixed(k, Open);
		return deltas;
	}

	static double Average(int bar) => Deltas().Take(bar + 1).TakeLast(3).Sum() / Math.Min(bar + 1, 3);

	[Fact]
	public void LicenceIsRefusedAndNoBarComputed()
	{
		var output = new StringWriter();
		Console.SetOut(output);
		var chart = new Chart();
		var telriVex = new TelriVex();
		Assert.False(chart.Apply(telriVex));
		chart.Play(new Trade(Open, 101, 100, 101, 1));
		Assert.Contains("ABC123Trader ABC123TraderInvestorsPack", output.ToString());
		Assert.Empty(chart.Indicators);
		Assert.Empty(telriVex.Values);
	}

	[Fact]
	public void PlotsTheSmaOfDeltaBrushedByItsDirection()
	{
		var telriVex = new TelriVex { DeltaSensitivity = 3 };
		Play(telriVex, Open, 120, Mixed);
		for (int bar = 5; bar < 11; bar++)
		{
			Assert.Equal(Average(bar), telriVex.MAL.GetValueAt(bar), 9);
			Assert.Same(Average(bar) > Average(bar - 1) ? Brushes.LavenderBlush : Brushes.Blue, telriVex.PlotBrushes[0].GetValueAt(bar));
		}
	}

	[Fact]
	public void ShadesTheBackgroundByDeltaAgainstItsLine()
	{
		var telriVex = new TelriVex { DeltaSensitivity = 3 };
		Play(telriVex, Open, 120, Mixed);
		for (int bar = 5; bar < 11; bar++)
		{
			Brush back = telriVex.BackBrushes.GetValueAt(bar);
			Assert.Equal(Deltas()[bar] < Average(bar) ? "Maroon 0.4" : "LimeGreen 0.4", back.ToString());
			Assert.True(back.IsFrozen);
		}
		Assert.Equal((1.0, 1.0), (Brushes.LimeGreen.Opacity, Brushes.Maroon.Opacity));

		var plain = new TelriVex { DisplayMidLine = false };
		Play(plain, Open, 120, Mixed);
		Assert.All(Enumerable.Range(0, 11), bar => Assert.Null(plain.BackBrushes.GetValueAt(bar)));
	}

	// Buys of 5 until 18:01, then sells of 1: the high of 55 is drawn again at 18:01:00, where the extremes go
	// back to 0, and the low replaces itself down to -12.
	[Fact]
	public void DrawsSessionDeltaExtremesUnderFixedTags()
	{
		var telriVex = new TelriVex();
		DateTime start = new(2026, 1, 5, 17, 55, 0);
		Play(telriVex, start, 85, (k, time) => time.Minute < 1 || time.Hour < 18 ? 5 : -1);
		Assert.Equal(4, telriVex.DrawObjects.Count);
		Assert.Equal(55, telriVex.DrawObjects["DeltaHighLine"].Y);
		Assert.Equal(start.AddMinutes(6).ToString(), telriVex.DrawObjects["highTime"].Text);
		Assert.Equal(-12, telriVex.DrawObjects["DeltaLowLine"].Y);
		Assert.Equal(start.AddMinutes(7).ToString(), telriVex.DrawObjects["LowTime"].Text);
	}

	[Fact]
	public void ClampsSettingsAndSerializesColours()
	{
		var telriVex = new TelriVex { MidLineWidth = 0, DeltaSensitivity = -5, BackgroundOpacity = 0.5 };
		Assert.Equal((1, 1, 1.0), (telriVex.MidLineWidth, telriVex.DeltaSensitivity, telriVex.BackgroundOpacity));

		Brush up = Brushes.Blue.Clone();
		up.Opacity = 0.25;
		telriVex.MidLineColorUP = up;
		telriVex.MidLineColorDown = Brushes.Maroon;
		var copy = new TelriVex { eMidLineColorUPSerialize = telriVex.eMidLineColorUPSerialize, eMidLineColorDownSerialize = telriVex.eMidLineColorDownSerialize };
		Assert.Equal(("Blue", 0.25), (copy.MidLineColorUP.Color, copy.MidLineColorUP.Opacity));
		Assert.Equal(("Maroon", 1.0), (copy.MidLineColorDown.Color, copy.MidLineColorDown.Opacity));
	}
}
