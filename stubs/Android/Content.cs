// Stand-in for the Android application, content and OS types that the Android head calls; what
// the system does for them is done by the Phone.
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.OS;
using StandIn;

namespace Android
{
	public static class Manifest
	{
		public static class Permission
		{
			public const string SendSms = "android.permission.SEND_SMS";
			public const string ReadSms = "android.permission.READ_SMS";
			public const string ReceiveSms = "android.permission.RECEIVE_SMS";
			public const string BroadcastSms = "android.permission.BROADCAST_SMS";
		}
	}
}

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		/// <summary>
		/// Library resource ids need no update on this device.
		/// </summary>
		public static void UpdateIdValues()
		{
		}
	}
}

namespace Android.Util
{
	public enum LogPriority
	{
		Debug = 3
	}

	public static class Log
	{
		public static int WriteLine(LogPriority priority, string tag, string msg)
		{
			// Prints to standard error and returns 0, where Android's Log.println writes to logcat
			// and returns the bytes written.
			Console.Error.WriteLine($"{priority.ToString()[0]}/{tag}: {msg}");
			return 0;
		}
	}
}

namespace Android.Content.PM
{
	public enum Permission
	{
		Denied = -1,
		Granted = 0
	}
}

namespace Android.OS
{
	public class Bundle : Java.Lang.Object
	{
		private readonly Dictionary<string, object> _Values = new Dictionary<string, object>();

		internal void Put(string key, object value) => _Values[key] = value;

		internal object Get(string key) => _Values[key];
	}

	public enum BuildVersionCodes
	{
		Kitkat = 19,
		M = 23,
		R = 30
	}

	public static class Build
	{
		public static class VERSION
		{
			/// <summary>
			/// Always R (API 30) here, where Android reports the API level of the device the app
			/// runs on.
			/// </summary>
			public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
		}
	}

	public class Handler : Java.Lang.Object
	{
	}
}

namespace Android.Content
{
	public class Context : Java.Lang.Object
	{
		public Context ApplicationContext => Phone.Current.AppContext;

		public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
		{
			return RegisterReceiver(receiver, filter, null, null);
		}

		/// <summary>
		/// Ignores the broadcast permission and scheduler and returns null here; Android limits
		/// senders to holders of that permission, runs OnReceive on the scheduler and returns a
		/// matching sticky intent.
		/// </summary>
		public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter, string broadcastPermission, Handler scheduler)
		{
			Phone.Current.Registrations.Add((this, receiver, filter));
			return null;
		}

		public void UnregisterReceiver(BroadcastReceiver receiver)
		{
			if (Phone.Current.Registrations.RemoveAll(r => r.Receiver == receiver) == 0)
			{
				throw new ArgumentException("Receiver not registered: " + receiver);
			}
		}

		public Permission CheckSelfPermission(string permission)
		{
			return Phone.Current.Granted.Contains(permission) ? Permission.Granted : Permission.Denied;
		}
	}

	/// <summary>
	/// The context that a receiver declared in the manifest gets: it may not register receivers.
	/// </summary>
	internal class ReceiverRestrictedContext : Context
	{
		public override Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter, string broadcastPermission, Handler scheduler)
		{
			throw new ReceiverCallNotAllowedException("BroadcastReceiver components are not allowed to register to receive intents");
		}
	}

	public class ReceiverCallNotAllowedException : Exception
	{
		public ReceiverCallNotAllowedException(string message) : base(message)
		{
		}
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";

		public Intent(string action)
		{
			Action = action;
		}

		public string Action { get; }

		public Bundle Extras { get; set; }
	}

	public class IntentFilter : Java.Lang.Object
	{
		public IntentFilter(string action)
		{
			Action = action;
		}

		internal string Action { get; }
	}

	public enum IntentFilterPriority
	{
		HighPriority = 1000
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		internal bool Aborted;

		public bool IsOrderedBroadcast { get; internal set; }

		public abstract void OnReceive(Context context, Intent intent);

		public void InvokeAbortBroadcast()
		{
			Aborted = true;
		}
	}
}

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }

		public bool MainLauncher { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
		public bool Enabled { get; set; }

		public bool Exported { get; set; }

		public string Permission { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions)
		{
			Actions = actions;
		}

		public string[] Actions { get; }

		public int Priority { get; set; }
	}

	public class Application : Android.Content.Context
	{
		public static Android.Content.Context Context => Phone.Current.AppContext;
	}

	public class Activity : Android.Content.Context
	{
		internal void Create(Bundle savedInstanceState) => OnCreate(savedInstanceState);

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		/// <summary>
		/// The user allows each asked permission that the app's manifest declares.
		/// </summary>
		public void RequestPermissions(string[] permissions, int requestCode)
		{
			// Grants at once, with no prompt and no OnRequestPermissionsResult call, unlike
			// Android, which asks the user and answers through that callback.
			foreach (var permission in permissions)
			{
				if (Phone.Current.DeclaredPermissions.Contains(permission))
				{
					Phone.Current.Granted.Add(permission);
				}
			}
		}
	}

	public class PendingIntent : Java.Lang.Object
	{
	}
}
