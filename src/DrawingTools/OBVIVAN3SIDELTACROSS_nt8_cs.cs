/*
 * Computes a bid/ask cumulative order-flow delta and smooths it with an SMA whose period is
 * DeltaSensitivity, then draws that average as the MAL plot in its own panel. The chart's primary
 * series, a 1-tick series and a 5-second series are all used. Each tick update pushes the delta
 * forward. On the first tick of each 5-second bar, MAL is set, coloured by slope, and the
 * background is shaded by whether delta closes below or above it. The same branch tracks the
 * session's highest and lowest delta as tagged horizontal lines with a time label, and zeroes both
 * extremes at 18:01. The indicators are built in DataLoaded, so OnBarUpdate depends on that state
 * having run first.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.Core.FloatingPoint;
using NinjaTrader.Gui.Tools;
using SharpDX;
using SharpDX.Direct2D1;
using DashStyleHelper = NinjaTrader.Gui.DashStyleHelper;
using StrokeStyle = SharpDX.Direct2D1.StrokeStyle;
using System.Windows;
using System.Windows.Media;
#endregion

//This namespace holds Drawing tools in this folder and is required. Do not change it. 
namespace NinjaTrader.NinjaScript.DrawingTools
{
	/// <summary>
	/// Adds no members or behaviour, so it acts exactly as a PriceLevel under its own type name.
	/// </summary>
	public class TrendLevel : PriceLevel
	{
		public TrendLevel()
		{
		}
		
	}
}

namespace NinjaTrader.NinjaScript.Indicators.OBVIVAN
{
	public class TelriVex : Indicator
	{
		private		System.Windows.Media.Brush	upBrush					=	Brushes.LimeGreen;	
		private		System.Windows.Media.Brush	downBrush				=	Brushes.Maroon;		
		private		System.Windows.Media.Brush	eMidLineColorUP			= 	Brushes.LavenderBlush;
		private		System.Windows.Media.Brush	eMidLineColorDown			= 	Brushes.Blue;
		private		int							nMidLineWidth			=	1;
		private		bool						bDisplayBackground		=	true;
		private		PlotStyle					eMidLinePlotStyle		=	PlotStyle.Line;
		/// <summary>
		/// Becomes the SMA period in DataLoaded, so a change only takes effect when the indicator
		/// is loaded again.
		/// </summary>
		private		int							nDeltaSensitivity		=	50;
		/// <summary>
		/// Stored as a percentage; DataLoaded divides it by 100, so 40 gives brushes at 0.4
		/// opacity.
		/// </summary>
		private		double						dBackgroundOpacity		=	40;
				

		private SMA sSMA;
		private OrderFlowCumulativeDelta cumulativeDelta;
        /// <summary>
        /// Both extremes start at 0 and only move outward. The first drawn high therefore needs a
        /// positive delta high, and the first drawn low needs a negative one.
        /// </summary>
        private double dCurrentDeltaHigh;
        private double dCurrentDeltaLow;
		
		private NinjaTrader.Gui.DashStyleHelper eMidLineLineStyle;


		protected override void OnStateChange()
		{

			if (State == State.SetDefaults)
			{
				Description									= @"Enter the description for your new custom Indicator here.";
				Name										= "TelriVex";
				Calculate									= Calculate.OnEachTick;
				IsOverlay									= false;
				DisplayInDataBox							= true;
				DrawOnPricePanel							= false;
				DrawHorizontalGridLines						= true;
				DrawVerticalGridLines						= true;
				PaintPriceMarkers							= true;
				ScaleJustification							= NinjaTrader.Gui.Chart.ScaleJustification.Right;
				IsSuspendedWhileInactive					= true;
				
				base.VendorLicense("ABC123Trader", "ABC123TraderInvestorsPack", @"https://vendor.example", @"register@vendor.example", null);    
			}
			else if (State == State.Configure)
			{
				// Series index 1 is the tick feed and index 2 is the 5-second series whose bars
				// drive all plotting; OnBarUpdate branches on these indexes.
				AddDataSeries(Data.BarsPeriodType.Tick, 1);
				AddDataSeries(Data.BarsPeriodType.Second, 5);
				
				// The stroke is built from the property values current at Configure time, and this
				// one plot becomes Values[0], exposed as MAL.
				AddPlot(new Stroke(eMidLineColorUP, eMidLineLineStyle, nMidLineWidth), eMidLinePlotStyle, "MAL");
				AddLine(new Stroke(System.Windows.Media.Brushes.WhiteSmoke,DashStyleHelper.Solid,2), 0, "ZeroLine");
				Name = "";
			}
			else if (State == State.DataLoaded)
			{
				cumulativeDelta = OrderFlowCumulativeDelta(CumulativeDeltaType.BidAsk, CumulativeDeltaPeriod.Bar, 0);
				sSMA = SMA(cumulativeDelta,nDeltaSensitivity);
				
				// The brushes from the Brushes class are frozen and cannot be modified, so a clone
				// takes the opacity and is then frozen again so it can be used during rendering.
				System.Windows.Media.Brush	tempColor	=	upBrush.Clone();
				tempColor.Opacity			=	dBackgroundOpacity/100;
				tempColor.Freeze();
				upBrush						=	tempColor;
				System.Windows.Media.Brush	tempColor2	=	downBrush.Clone();
				tempColor2.Opacity			=	dBackgroundOpacity/100;
				tempColor2.Freeze();
				downBrush					=	tempColor2;
			}
		}

		protected override void OnBarUpdate()
		{
			// CurrentBar counts bars of whichever series is updating, so each series skips its own
			// bars 0 to 49, including the first ticks of the delta feed.
			if (CurrentBar < 50)
				return;
			
			// Feeds the newest tick into the delta so its values are current when the 5-second
			// branch reads them.
			if (BarsInProgress == 1)
				cumulativeDelta.Update(cumulativeDelta.BarsArray[1].Count-1,1);				
	
			// Working only on the first tick of each 5-second bar means the values written belong
			// to a bar that has just opened, not to every tick inside it.
			if (BarsInProgress == 2 && IsFirstTickOfBar)
			{
				if (CurrentBar < 1 )
					return;
				
				// When the two averages are equal, the down colour is used.
				if (sSMA[0] > sSMA[1])
				{
					PlotBrushes[0][0] = eMidLineColorUP;
				}
				else
				{
					PlotBrushes[0][0] = eMidLineColorDown;
					
				}
	
				MAL[0] =  sSMA[0];
				
				// Clearing first leaves the bar unshaded whenever background display is off.
				BackBrush = null;
				
		
				// Checked against the 5-second bar time, so every 5-second bar that opens during
				// minute 18:01 zeroes the extremes again, up to twelve times.
				if(Time[0].Hour == 18)
				{
					if(Time[0].Minute == 1)
					{
						dCurrentDeltaHigh 	= 0;
						dCurrentDeltaLow 	= 0;
					}
				}
	
				if(bDisplayBackground)
				{
					// Delta exactly equal to MAL counts as up. Example: DeltaClose 120 against MAL
					// 150 gives downBrush.
					BackBrush = cumulativeDelta.DeltaClose[0] < MAL[0] ? downBrush : upBrush;
				}
				
				// Reusing the same tag replaces the earlier line and label, so only the latest
				// high is shown. Example: stored high 300 and DeltaHigh 420 moves the line to 420.
				if ( cumulativeDelta.DeltaHigh[0] > dCurrentDeltaHigh)
				{
					dCurrentDeltaHigh = cumulativeDelta.DeltaHigh[0];
					Draw.HorizontalLine(this, "DeltaHighLine", dCurrentDeltaHigh, Brushes.White,false);
					Draw.Text(this, "highTime",this.Time[0].ToString(), 0, dCurrentDeltaHigh);
				}
		
				// Mirrors the high branch. A low of -250 against a stored -100 moves the
				// "DeltaLowLine" tag down to -250.
				if (cumulativeDelta.DeltaLow[0] < dCurrentDeltaLow)
				{
					dCurrentDeltaLow = cumulativeDelta.DeltaLow[0];
					Draw.HorizontalLine(this, "DeltaLowLine", dCurrentDeltaLow, Brushes.White,false);
					Draw.Text(this, "LowTime",this.Time[0].ToString(), 0, dCurrentDeltaLow);
				}
				
			}
				
		}
		

		#region Properties
		/// <summary>
		/// Hidden from the property grid and from XML because it is the computed plot, not a
		/// setting.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public Series<double> MAL
		{
			get { return Values[0]; }
		}

		
		/// <summary>
		/// WPF brushes are not XML-serialised directly, so this property is skipped and the string
		/// property below stores the colour instead.
		/// </summary>
		[XmlIgnore]
		[Display(Name="Delta Line Color UP", Description="", GroupName="Delta Line", Order=2)]
		public System.Windows.Media.Brush MidLineColorUP
		{
			get { return eMidLineColorUP; }
			set { eMidLineColorUP = value; }
		}

		/// <summary>
		/// Carries the up colour through saved templates and workspaces as text, converting back to
		/// a brush on load.
		/// </summary>
		[Browsable(false)]
		public string eMidLineColorUPSerialize
		{
			get { return Serialize.BrushToString(eMidLineColorUP); }
			set { eMidLineColorUP = Serialize.StringToBrush(value); }
		}
		
		[XmlIgnore]
		[Display(Name="Delta Line Color Down", Description="", GroupName="Delta Line", Order=2)]
		public System.Windows.Media.Brush MidLineColorDown
		{
			get { return eMidLineColorDown; }
			set { eMidLineColorDown = value; }
		}

		/// <summary>
		/// Carries the down colour as text in the same way as the up colour.
		/// </summary>
		[Browsable(false)]
		public string eMidLineColorDownSerialize
		{
			get { return Serialize.BrushToString(eMidLineColorDown); }
			set { eMidLineColorDown = Serialize.StringToBrush(value); }
		}
		
		[Display(Name="Line Width", Order=4, GroupName="Delta Line")]
		public int MidLineWidth
		{
			get { return nMidLineWidth; }
			// Widths below 1 are raised to 1; a value of 0 is stored as 1.
			set { nMidLineWidth = Math.Max(1, value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Line Style", GroupName = "Delta Line", Order = 3)]
		public DashStyleHelper MidLineLineStyle
		{
			get { return eMidLineLineStyle; }
			set { eMidLineLineStyle = value; }
		}
		
		/// <summary>
		/// Despite its name, this switches the background shading, not the line.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Display Background", GroupName = "Delta", Order = 0)]
		public bool DisplayMidLine
		{
			get { return bDisplayBackground; }
			set { bDisplayBackground = value; }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Plot Style", GroupName = "Delta Line", Order = 4)]
		public PlotStyle PreviousDayPlotStyle
		{
			get { return eMidLinePlotStyle; }
			set { eMidLinePlotStyle = value; }
		}
		
		[Display(Name="Delta Sensitivity", Order=4, GroupName="Delta")]
		public int DeltaSensitivity
		{
			get { return nDeltaSensitivity; }
			// Clamped to at least 1 because it is used as the SMA period.
			set { nDeltaSensitivity = Math.Max(1, value); }
		}
		
		[Display(Name="Background Opacity (0 - 100)", Order=4, GroupName="Delta")]
		public double BackgroundOpacity
		{
			get { return dBackgroundOpacity; }
			// Raised to at least 1 but not capped, so the opacity passed to the brushes is at
			// least 0.01.
			set { dBackgroundOpacity = Math.Max(1, value); }
		}
		
		#endregion
	}
}
