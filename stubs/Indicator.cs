// Stand-in for NinjaTrader 8's Indicator base, its states and series: it runs an indicator through its states and,
// trade by trade, through OnBarUpdate per series, as the host does. Nothing is rendered.
#region Using declarations
using System.Windows.Media;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript.DrawingTools;
#endregion

namespace NinjaTrader.NinjaScript
{
	public enum State { SetDefaults, Configure, DataLoaded }

	public enum Calculate { OnEachTick }

	public class NinjaScriptPropertyAttribute : Attribute { }

	public interface ISeries<T>
	{
		T this[int barsAgo] { get; }
	}

	class FuncSeries<T>(Func<int, T> read) : ISeries<T>
	{
		public T this[int barsAgo] => read(barsAgo);
	}

	// Values kept per bar of the primary series: [0] is the owner's current primary bar.
	public class Series<T>(Indicators.Indicator owner) : ISeries<T>
	{
		readonly List<T> values = new();

		public T this[int barsAgo]
		{
			get { return GetValueAt(owner.primaryBar - barsAgo); }
			set
			{
				int index = owner.primaryBar - barsAgo;
				while (values.Count <= index)
					values.Add(default);
				values[index] = value;
			}
		}

		public T GetValueAt(int index) => index < values.Count ? values[index] : default;
	}
}

namespace NinjaTrader.NinjaScript.Indicators
{
	public partial class Indicator : ISeries<double>
	{
		readonly List<Indicator> hosted = new();
		internal int primaryBar = -1;

		public string Description, Name;
		public Calculate Calculate;
		public bool IsOverlay, IsSuspendedWhileInactive, DisplayInDataBox, DrawOnPricePanel, DrawHorizontalGridLines, DrawVerticalGridLines, PaintPriceMarkers;
		public ScaleJustification ScaleJustification;
		public readonly List<(string Name, Brush Brush)> Plots = new();
		public readonly List<Series<double>> Values = new();
		public readonly List<Series<Brush>> PlotBrushes = new();
		public readonly Dictionary<string, DrawObject> DrawObjects = new();

		public Indicator()
		{
			BackBrushes = new Series<Brush>(this);
		}

		public State State { get; private set; }
		public List<Bars> BarsArray { get; private set; }
		public int BarsInProgress { get; private set; }
		public int CurrentBar { get; private set; }
		public bool IsFirstTickOfBar { get; private set; }
		public ISeries<double> Input { get; private set; }
		public ISeries<DateTime> Time => new FuncSeries<DateTime>(barsAgo => BarsArray[BarsInProgress].Times[CurrentBar - barsAgo]);
		public Series<double> Value => Values[0];
		public double this[int barsAgo] => Value[barsAgo];
		public Series<Brush> BackBrushes { get; }
		public Brush BackBrush { get { return BackBrushes[0]; } set { BackBrushes[0] = value; } }

		protected virtual void OnStateChange() { }

		protected virtual void OnBarUpdate() { }

		// Stands in for the vendor licence server, which refuses every product: no key, setting or date passes it.
		protected void VendorLicense(string vendor, string product, string url, string email, Func<bool> customCheck)
		{
			throw new UnauthorizedAccessException($"{vendor} {product}: licence refused by the vendor licence server");
		}

		protected void AddDataSeries(BarsPeriodType periodType, int period) => BarsArray.Add(new Bars(periodType, period));

		protected void AddPlot(Brush brush, string name) => AddPlot(new Stroke(brush), PlotStyle.Line, name);

		protected void AddPlot(Stroke stroke, PlotStyle plotStyle, string name)
		{
			Plots.Add((name, stroke.Brush));
			Values.Add(new Series<double>(this));
			PlotBrushes.Add(new Series<Brush>(this));
		}

		// Lines are only drawn on a rendered chart.
		protected void AddLine(Stroke stroke, double value, string name) { }

		internal void SetState(State state)
		{
			State = state;
			OnStateChange();
		}

		// The host's states after SetDefaults, on these bars; the input is the primary closes unless one is given.
		internal void Load(List<Bars> bars, ISeries<double> input)
		{
			BarsArray = bars;
			Input = input ?? new FuncSeries<double>(barsAgo => bars[0].Trades[primaryBar - barsAgo].Last);
			SetState(State.Configure);
			SetState(State.DataLoaded);
		}

		// A factory's indicator shares the host's bars and is brought up to its primary bar before each OnBarUpdate.
		protected T Host<T>(T indicator, ISeries<double> input, Action<T> set) where T : Indicator
		{
			indicator.SetState(State.SetDefaults);
			set(indicator);
			indicator.Load(BarsArray, input);
			hosted.Add(indicator);
			return indicator;
		}

		// One trade, once the chart added it to the primary bars: it updates the added series, then runs each in order.
		internal void Play(Trade trade, bool isNewPrimaryBar)
		{
			var firstTicks = BarsArray.Select((bars, series) => series == 0 ? isNewPrimaryBar : bars.Add(trade)).ToList();
			primaryBar = BarsArray[0].Count - 1;
			for (int series = 0; series < BarsArray.Count; series++)
				Step(series, firstTicks[series]);
		}

		void Step(int series, bool isFirstTick)
		{
			foreach (var indicator in hosted)
			{
				if (indicator.primaryBar == primaryBar)
					indicator.Step(0, false);
				while (indicator.primaryBar < primaryBar)
				{
					indicator.primaryBar++;
					indicator.Step(0, true);
				}
			}
			BarsInProgress = series;
			CurrentBar = series == 0 ? primaryBar : BarsArray[series].Count - 1;
			IsFirstTickOfBar = isFirstTick;
			OnBarUpdate();
		}
	}
}
