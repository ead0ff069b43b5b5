// Stand-ins for Plugin.CurrentActivity and Plugin.LocalNotifications, which NuGet does not serve
// here: the current activity is the one the app hands in, and notifications show on the Phone.
using Android.App;
using Android.OS;
using StandIn;

namespace Plugin.CurrentActivity
{
	public static class CrossCurrentActivity
	{
		public static CurrentActivity Current { get; } = new CurrentActivity();
	}

	public class CurrentActivity
	{
		public Activity Activity { get; set; }

		public Android.Content.Context AppContext => Application.Context;

		public void Init(Activity activity, Bundle bundle)
		{
			Activity = activity;
		}
	}
}

namespace Plugin.LocalNotifications
{
	public static class CrossLocalNotifications
	{
		public static LocalNotifications Current { get; } = new LocalNotifications();
	}

	public class LocalNotifications
	{
		public void Show(string title, string body)
		{
			Phone.Current.Notify(title, body);
		}
	}
}
