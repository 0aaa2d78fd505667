// Stand-ins for the NinjaTrader 8 GUI types and resource texts that the scripts name; nothing is rendered.
#region Using declarations
using System.Globalization;
using System.Windows.Media;
#endregion

namespace NinjaTrader.Cbi { }

namespace NinjaTrader.Core.FloatingPoint { }

namespace NinjaTrader.Gui.Tools { }

namespace NinjaTrader.Gui.Chart
{
	public enum ScaleJustification { Right }
}

namespace NinjaTrader.Gui
{
	public enum DashStyleHelper { Solid }

	public enum PlotStyle { Line }

	// Only the brush is kept: nothing is rendered.
	public class Stroke
	{
		public Stroke(Brush brush, DashStyleHelper dashStyle = DashStyleHelper.Solid, float width = 1) => Brush = brush;

		public Brush Brush { get; }
	}

	// A brush as text ("colour opacity") and back.
	public static class Serialize
	{
		public static string BrushToString(Brush brush) => brush.ToString();

		public static Brush StringToBrush(string text)
		{
			string[] parts = text.Split(' ');
			return new Brush(parts[0], double.Parse(parts[1], CultureInfo.InvariantCulture));
		}
	}
}

namespace NinjaTrader.Custom
{
	public static class Resource
	{
		public static string NinjaScriptIndicatorDescriptionSMA => "The simple moving average (SMA) shows the average value of a security's price over a period of time.";
		public static string NinjaScriptIndicatorNameSMA => "SMA";
	}
}
