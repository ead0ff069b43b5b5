// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android), which needs
// the Android workload: a headless platform on the Phone, with the button renderer the app
// extends.
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using StandIn;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute
	{
		public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
		{
		}
	}

	public static class Forms
	{
		public static void Init(Context activity, Bundle bundle)
		{
			Device.PlatformServices = new PlatformServices();
			Device.Info = new PhoneDeviceInfo();
			Device.SetIdiom(TargetIdiom.Phone);
			DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
			Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
		}

		class PlatformServices : IPlatformServices
		{
			public bool IsInvokeRequired => false;

			public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

			public string RuntimePlatform => Device.Android;

			/// <summary>
			/// Runs the action at once on the calling thread, whereas Xamarin.Forms on Android
			/// posts it to the main looper to run later.
			/// </summary>
			public void BeginInvokeOnMainThread(Action action) => action();

			public Ticker CreateTicker() => new PhoneTicker();

			public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

			public Color GetNamedColor(string name) => Color.Default;

			public string GetHash(string input) => throw new NotSupportedException();

			public string GetMD5Hash(string input) => throw new NotSupportedException();

			/// <summary>
			/// Android's text sizes, in sp.
			/// </summary>
			public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
			{
				switch (size)
				{
					case NamedSize.Micro:
						return 10;
					case NamedSize.Small:
					case NamedSize.Default:
						return 14;
					case NamedSize.Medium:
						return 17;
					default:
						return 22;
				}
			}

			public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

			public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

			public void OpenUriAction(Uri uri) => throw new NotSupportedException();

			/// <summary>
			/// Throws here, while Device.StartTimer on Android calls the callback repeatedly until
			/// it returns false.
			/// </summary>
			public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

			public void QuitApplication() => throw new NotSupportedException();

			public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
		}

		/// <summary>
		/// Nothing is drawn, so nothing animates.
		/// </summary>
		class PhoneTicker : Ticker
		{
			protected override void EnableTimer()
			{
			}

			protected override void DisableTimer()
			{
			}
		}

		class PhoneDeviceInfo : DeviceInfo
		{
			public override Size PixelScreenSize => new Size(1080, 1920);

			public override Size ScaledScreenSize => new Size(360, 640);

			public override double ScalingFactor => 3;
		}

		class SystemResourcesProvider : ISystemResourcesProvider
		{
			public IResourceDictionary GetSystemResources() => new ResourceDictionary();
		}
	}
}

namespace Xamarin.Forms.Platform.Android
{
	public class FormsAppCompatActivity : global::Android.App.Activity
	{
		protected void LoadApplication(Application application)
		{
			Phone.Current.Run(application);
		}
	}

	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs(TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement OldElement { get; }

		public TElement NewElement { get; }
	}

	public interface IVisualElementRenderer : IRegisterable
	{
		void SetElement(VisualElement element);
	}

	public static class Platform
	{
		/// <summary>
		/// The registered renderer for the element, made for the context and set to the element.
		/// </summary>
		public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
		{
			var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, context);
			renderer.SetElement(element);
			return renderer;
		}
	}

	public class ButtonRenderer : global::Android.Views.View, IVisualElementRenderer
	{
		public ButtonRenderer(Context context) : base(context)
		{
		}

		public global::Android.Widget.Button Control { get; private set; }

		public Button Element { get; private set; }

		public void SetElement(VisualElement element)
		{
			var oldElement = Element;
			Element = (Button)element;
			OnElementChanged(new ElementChangedEventArgs<Button>(oldElement, Element));
			// The previous element keeps this handler here, while Xamarin.Forms' renderers
			// unsubscribe the old element when a new one is set.
			Element.PropertyChanged += OnElementPropertyChanged;
		}

		protected virtual void OnElementChanged(ElementChangedEventArgs<Button> e)
		{
			if (Control == null)
			{
				Control = new global::Android.Widget.Button(Context);
				Control.Click += (sender, args) => Element.SendClicked();
			}
		}

		protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}
	}
}
