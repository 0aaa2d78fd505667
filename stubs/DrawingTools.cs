// Stand-in for NinjaTrader 8's drawing tools: one draw object per tag on its owner; nothing is rendered.
#region Using declarations
using System.Windows.Media;
using NinjaTrader.NinjaScript.Indicators;
#endregion

namespace NinjaTrader.NinjaScript.DrawingTools
{
	public class PriceLevel { }

	public record DrawObject(string Type, double Y, Brush Brush, string Text);

	public static class Draw
	{
		public static DrawObject HorizontalLine(Indicator owner, string tag, double y, Brush brush, bool isGlobal)
			=> owner.DrawObjects[tag] = new DrawObject("HorizontalLine", y, brush, null);

		public static DrawObject Text(Indicator owner, string tag, string text, int barsAgo, double y)
			=> owner.DrawObjects[tag] = new DrawObject("Text", y, null, text);
	}
}
