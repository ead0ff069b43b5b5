// Stand-in for Microsoft.AppCenter (Analytics, Crashes), which NuGet does not serve here: the
// crash-report service is not reached; what the app hands it is written to standard error.
using System;
using System.Linq;

namespace Microsoft.AppCenter
{
	public static class AppCenter
	{
		public static void Start(string appSecret, params Type[] services)
		{
			Console.Error.WriteLine($"AppCenter: started {string.Join(", ", services.Select(s => s.Name))}");
		}
	}
}

namespace Microsoft.AppCenter.Analytics
{
	public class Analytics
	{
	}
}

namespace Microsoft.AppCenter.Crashes
{
	public class Crashes
	{
		public static void TrackError(Exception exception)
		{
			Console.Error.WriteLine($"AppCenter: error {exception.GetType().Name}: {exception.Message}");
		}
	}
}
