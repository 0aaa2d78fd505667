// Stand-in for NinjaTrader 8's chart, and the start: it plays recorded ticks in the host's export format
// (yyyyMMdd HHmmss fffffff;last;bid;ask;volume) through 1-minute bars with SMA and TelriVex applied, then prints
// each bar's time, each plot's value and brush and the back brush, then the draw objects.
#region Using declarations
using System.Globalization;
using System.Text;
using NinjaTrader.Data;
using NinjaTrader.NinjaScript.Indicators;
using NinjaTrader.NinjaScript.Indicators.OBVIVAN;
#endregion

namespace NinjaTrader.NinjaScript
{
	public class Chart
	{
		public readonly Bars Bars = new(BarsPeriodType.Minute, 1);
		public readonly List<Indicator> Indicators = new();

		// SetDefaults, then the rest; a refused licence ends it there.
		public bool Apply(Indicator indicator)
		{
			try
			{
				indicator.SetState(State.SetDefaults);
			}
			catch (UnauthorizedAccessException e)
			{
				Console.WriteLine(e.Message);
				return false;
			}
			Attach(indicator);
			return true;
		}

		// The host's steps after SetDefaults.
		public void Attach(Indicator indicator)
		{
			indicator.Load(new List<Bars> { Bars }, null);
			Indicators.Add(indicator);
		}

		public void Play(Trade trade)
		{
			bool isNewBar = Bars.Add(trade);
			foreach (var indicator in Indicators)
				indicator.Play(trade, isNewBar);
		}

		static void Main(string[] args)
		{
			var chart = new Chart();
			chart.Apply(new SMA());
			chart.Apply(new TelriVex());
			foreach (string line in File.ReadLines(args[0]))
			{
				string[] fields = line.Split(';');
				double[] f = fields.Skip(1).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
				chart.Play(new Trade(DateTime.ParseExact(fields[0], "yyyyMMdd HHmmss fffffff", CultureInfo.InvariantCulture), f[0], f[1], f[2], (long)f[3]));
			}
			for (int bar = 0; bar < chart.Bars.Count; bar++)
			{
				var text = new StringBuilder(chart.Bars.Times[bar].ToString("yyyy-MM-dd HH:mm:ss"));
				foreach (var indicator in chart.Indicators)
				{
					for (int plot = 0; plot < indicator.Plots.Count; plot++)
						text.Append($" {indicator.Plots[plot].Name}={indicator.Values[plot].GetValueAt(bar)} {indicator.PlotBrushes[plot].GetValueAt(bar) ?? indicator.Plots[plot].Brush}");
					text.Append($" back={indicator.BackBrushes.GetValueAt(bar)}");
				}
				Console.WriteLine(text);
			}
			foreach (var indicator in chart.Indicators)
				foreach (var (tag, drawObject) in indicator.DrawObjects)
					Console.WriteLine($"{tag}: {drawObject}");
		}
	}
}
