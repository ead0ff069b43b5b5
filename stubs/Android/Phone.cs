// The stand-in Android phone: it installs and launches the app, does what the system does for
// it (permissions, broadcasts, SMS in and out, notifications, showing pages) and reads out its
// screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Telephony;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;

namespace StandIn
{
	public class Phone
	{
		static readonly XName AndroidName = XName.Get("name", "http://schemas.android.com/apk/res/android");

		readonly HashSet<Page> _Watched = new HashSet<Page>();

		/// <summary>
		/// A fresh phone, set to German, with nothing installed.
		/// </summary>
		public Phone()
		{
			Current = this;
			Java.Util.Locale.Default = new Java.Util.Locale("de", "DE");
		}

		public static Phone Current { get; private set; }

		public Assembly App { get; private set; }

		public Android.App.Application AppContext { get; private set; }

		public Activity Activity { get; private set; }

		public List<string> DeclaredPermissions { get; } = new List<string>();

		public HashSet<string> Granted { get; } = new HashSet<string>();

		public List<(Context Context, BroadcastReceiver Receiver, IntentFilter Filter)> Registrations { get; } =
			new List<(Context, BroadcastReceiver, IntentFilter)>();

		public List<(string To, string Text)> SentSms { get; } = new List<(string, string)>();

		public List<(string Title, string Body)> Notifications { get; } = new List<(string, string)>();

		internal Dictionary<int, int> Colors { get; } = new Dictionary<int, int>();

		/// <summary>
		/// Takes the app's assembly with its manifest and colour resources.
		/// </summary>
		public void Install(Assembly app)
		{
			App = app;
			AppContext = new Android.App.Application();
			var manifest = XDocument.Load(app.GetManifestResourceStream("AndroidManifest.xml"));
			DeclaredPermissions.AddRange(manifest.Descendants("uses-permission").Select(p => (string)p.Attribute(AndroidName)));
			var colors = XDocument.Load(app.GetManifestResourceStream("Resources/values/colors.xml")).Descendants("color")
				.ToDictionary(c => (string)c.Attribute("name"), c => c.Value.Trim());
			foreach (var id in app.GetTypes().Single(t => t.FullName.EndsWith(".Resource+Color")).GetFields())
			{
				if (colors.TryGetValue(id.Name, out var hex))
				{
					var argb = Convert.ToUInt32(hex.TrimStart('#'), 16);
					Colors[(int)id.GetValue(null)] = unchecked((int)(hex.Length == 7 ? argb | 0xFF000000 : argb));
				}
			}
		}

		/// <summary>
		/// Starts the activity marked MainLauncher.
		/// </summary>
		public void Launch()
		{
			var main = App.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			Activity = (Activity)Activator.CreateInstance(main);
			Activity.Create(null);
		}

		/// <summary>
		/// The user allows these permissions in the settings.
		/// </summary>
		public void Grant(params string[] permissions)
		{
			Granted.UnionWith(permissions);
		}

		/// <summary>
		/// An SMS arrives: while the app may receive SMS, its receivers get it as an ordered
		/// broadcast.
		/// </summary>
		public void ReceiveSms(string from, string text)
		{
			if (!Granted.Contains(Manifest.Permission.ReceiveSms))
			{
				return;
			}
			var intent = new Intent(Android.Provider.Telephony.Sms.Intents.SmsReceivedAction) { Extras = new Bundle() };
			intent.Extras.Put("pdus", new[] { new SmsMessage(from, text) });
			Broadcast(intent);
		}

		/// <summary>
		/// The phone restarts: what was registered at run time is gone, and the declared receivers
		/// get BOOT_COMPLETED.
		/// </summary>
		public void Boot()
		{
			Registrations.Clear();
			Broadcast(new Intent(Intent.ActionBootCompleted));
		}

		/// <summary>
		/// Declared receivers, a new instance each with a restricted context, and registered ones,
		/// highest priority first, until one aborts the broadcast.
		/// </summary>
		void Broadcast(Intent intent)
		{
			var declared =
				from type in App.GetTypes()
				where type.GetCustomAttribute<BroadcastReceiverAttribute>() != null
				from filter in type.GetCustomAttributes<IntentFilterAttribute>()
				where filter.Actions.Contains(intent.Action)
				select (filter.Priority, Context: (Context)new ReceiverRestrictedContext(), Receiver: (Func<BroadcastReceiver>)(() => (BroadcastReceiver)Activator.CreateInstance(type)));
			var registered =
				from registration in Registrations
				where registration.Filter.Action == intent.Action
				select (Priority: 0, registration.Context, Receiver: (Func<BroadcastReceiver>)(() => registration.Receiver));
			foreach (var target in declared.Concat(registered).OrderByDescending(t => t.Priority).ToList())
			{
				var receiver = target.Receiver();
				receiver.IsOrderedBroadcast = true;
				receiver.Aborted = false;
				receiver.OnReceive(target.Context, intent);
				if (receiver.Aborted)
				{
					return;
				}
			}
		}

		internal void Send(string to, string text)
		{
			SentSms.Add((to, text));
			Console.WriteLine($"SMS to {to}: {text}");
		}

		internal void Notify(string title, string body)
		{
			Notifications.Add((title, body));
			Console.WriteLine($"Notification: {title} / {body}");
		}

		/// <summary>
		/// Sends the app's start, then shows its main page, and each page that takes its place.
		/// </summary>
		internal void Run(Application application)
		{
			application.SendStart();
			application.PropertyChanging += (sender, e) => { if (e.PropertyName == nameof(Application.MainPage)) Hide(application.MainPage); };
			application.PropertyChanged += (sender, e) => { if (e.PropertyName == nameof(Application.MainPage)) Show(application.MainPage); };
			Show(application.MainPage);
		}

		static Page Inner(Page page) => (page as FlyoutPage)?.Detail ?? (page as NavigationPage)?.CurrentPage;

		/// <summary>
		/// The page and the pages it shows: a drawer page's drawer and detail, a navigation
		/// stack's top page.
		/// </summary>
		static List<Page> WithInner(Page page) =>
			new[] { page }.Concat(new[] { (page as FlyoutPage)?.Flyout, Inner(page) }.Where(p => p != null).SelectMany(WithInner)).ToList();

		static bool IsInner(string propertyName) => propertyName == nameof(FlyoutPage.Detail) || propertyName == nameof(NavigationPage.CurrentPage);

		void Show(Page page)
		{
			foreach (var shown in WithInner(page))
			{
				shown.SendAppearing();
				if (_Watched.Add(shown))
				{
					shown.PropertyChanging += (sender, e) => { if (IsInner(e.PropertyName)) Hide(Inner(shown)); };
					shown.PropertyChanged += (sender, e) => { if (IsInner(e.PropertyName)) Show(Inner(shown)); };
				}
			}
		}

		void Hide(Page page)
		{
			foreach (var shown in WithInner(page))
			{
				shown.SendDisappearing();
			}
		}

		/// <summary>
		/// The page on the screen: the drawer while it is open, else the detail, and a navigation
		/// stack's top page.
		/// </summary>
		public Page ShownPage
		{
			get
			{
				var page = Application.Current.MainPage;
				while (page is FlyoutPage || page is NavigationPage)
				{
					page = page is FlyoutPage flyout && flyout.IsPresented ? flyout.Flyout : Inner(page);
				}
				return page;
			}
		}

		/// <summary>
		/// The element and all that it shows, the cells of its lists among them.
		/// </summary>
		public static IEnumerable<Element> Elements(Element root)
		{
			var children = root is ListView list
				? list.TemplatedItems.OfType<ViewCell>().Select(cell => (Element)cell.View)
				: ((IElementController)root).LogicalChildren;
			return new[] { root }.Concat(children.SelectMany(Elements));
		}

		/// <summary>
		/// What the screen shows: the page's title, its toolbar items, then the texts of its
		/// labels, entries and buttons.
		/// </summary>
		public string Screen()
		{
			var page = ShownPage;
			var lines = new List<string> { $"== {page.Title} ==" };
			lines.AddRange(page.ToolbarItems.Select(item => $"[{item.Text}]"));
			foreach (var element in Elements(page))
			{
				switch (element)
				{
					case Label label:
						lines.Add(label.Text);
						break;
					case Entry entry:
						lines.Add(string.IsNullOrEmpty(entry.Text) ? $"> ({entry.Placeholder})" : $"> {entry.Text}");
						break;
					case Button button:
						lines.Add($"[{button.Text}]");
						break;
				}
			}
			return string.Join(Environment.NewLine, lines);
		}
	}
}
