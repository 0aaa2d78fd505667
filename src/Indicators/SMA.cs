/*
 * Produces a simple moving average of its input over Period bars and writes one value per bar.
 * When the bar type supports removing its last bar, each value is rebuilt from the previous
 * output. Otherwise a running sum is kept, and priorSum saves it at each bar's first tick so later
 * ticks replace the current input instead of adding to it.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Data;
using NinjaTrader.NinjaScript;
#endregion

namespace NinjaTrader.NinjaScript.Indicators
{
	/// <summary>
	/// The simple moving average (SMA) is an indicator that shows the average value of a security's price over a period of time.
	/// </summary>
	public class SMA : Indicator
	{
		private double	priorSum;
		private double	sum;
		
		protected override void OnStateChange()
		{
			if (State == State.SetDefaults)
			{
				Description 		= NinjaTrader.Custom.Resource.NinjaScriptIndicatorDescriptionSMA;
				Name				= NinjaTrader.Custom.Resource.NinjaScriptIndicatorNameSMA;
				IsOverlay 			= true;
				IsSuspendedWhileInactive	= true;
				Period 				= 14;
				
				AddPlot(Brushes.Goldenrod, NinjaTrader.Custom.Resource.NinjaScriptIndicatorNameSMA);  
			}
			else if (State == State.Configure)
			{
				priorSum	= 0;
				sum			= 0;
			}
		}

		protected override void OnBarUpdate()
		{
			// This path keeps no state between calls; the prior sum comes from the prior average.
			if (BarsArray[0].BarsType.IsRemoveLastBarSupported)
			{
				if (CurrentBar == 0)
					Value[0] = Input[0];
				else
				{
					// Rebuilds the previous sum from the previous average. With Period 3 at bar 5
					// and Value[1] 10 it gives 30, so the new value is (30 + Input[0] - Input[3])
					// / 3.
					double priorSumCustom = Value[1] * Math.Min(CurrentBar, Period);
					if (CurrentBar >= Period)
						Value[0] = (priorSumCustom + Input[0] - Input[Period]) / Math.Min(CurrentBar, Period);
					else
						Value[0] = (priorSumCustom + Input[0]) / (Math.Min(CurrentBar, Period) + 1);
				}
				
				return;
			}
			
			// Every later tick of the same bar starts again from this saved sum.
			if (IsFirstTickOfBar)
				priorSum = sum;
			
			sum = priorSum + Input[0] - (CurrentBar >= Period ? Input[Period] : 0);
			// The divisor grows 1, 2, … up to Period. With Period 14, bar 0 divides by 1 and bar
			// 20 divides by 14.
			Value[0] = sum / (CurrentBar < Period ? CurrentBar + 1 : Period);
		}

		#region Properties
		[Range(1, int.MaxValue), NinjaScriptProperty]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Period", GroupName = "NinjaScriptParameters", Order = 0)]
		public int Period
		{ get; set; }
		#endregion
	}
}

#region NinjaScript generated code. Neither change nor remove.

namespace NinjaTrader.NinjaScript.Indicators
{
	public partial class Indicator
	{
		public SMA SMA(ISeries<double> input, int period)
		{
			// The lambda sets Period on the new SMA before it is handed back.
			return Host(new SMA(), input, sma => sma.Period = period);
		}
	}
}

#endregion
