// Stand-in for WPF's brushes (System.Windows.Media): a named colour with an opacity. The shared Brushes are frozen,
// and a frozen brush is read-only.
namespace System.Windows.Media
{
	public class Brush(string color, double opacity = 1)
	{
		public string Color => color;
		public bool IsFrozen { get; private set; }

		public double Opacity
		{
			get { return opacity; }
			set { opacity = IsFrozen ? throw new InvalidOperationException($"{this} is frozen") : value; }
		}

		public Brush Clone() => new(color, opacity);

		public void Freeze() => IsFrozen = true;

		public override string ToString() => $"{color} {opacity.ToString(Globalization.CultureInfo.InvariantCulture)}";
	}

	public static class Brushes
	{
		public static readonly Brush Blue = Frozen("Blue"), Goldenrod = Frozen("Goldenrod"), LavenderBlush = Frozen("LavenderBlush"),
			LimeGreen = Frozen("LimeGreen"), Maroon = Frozen("Maroon"), White = Frozen("White"), WhiteSmoke = Frozen("WhiteSmoke");

		static Brush Frozen(string color)
		{
			var brush = new Brush(color);
			brush.Freeze();
			return brush;
		}
	}
}
