using System;
using Microsoft.AppCenter.Crashes;

namespace PoultryButlerApp.Services.AppValidation
{
	/// <summary>
	/// The super cheap way of limiting the apps lifetime to a fixed expiry date.
	/// </summary>
	public class AppValidation : IAppValidation
	{
		public bool Validate()
		{
			try
			{
				// Local time is compared, so the cutoff moment depends on the device's time zone.
				DateTime
					Now = DateTime
						.Now;
				var CompareDateTime =
					DateTime.ParseExact("2022-09-10,531", "yyyy-MM-dd,fff",
						System.Globalization.CultureInfo.InvariantCulture);

				// Later than the cutoff means invalid; the exact cutoff instant still counts as
				// valid.
				if (Now.CompareTo(CompareDateTime) > 0)
				{
					return false;
				}
				
				return true;
			}
			catch (Exception e)
			{
				Crashes.TrackError(e);
				// A failure to parse or compare blocks the app instead of letting it run.
				return false;
			}
		}
	}
}
