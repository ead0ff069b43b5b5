// Stand-in for the Android view, graphics and AndroidX types that the button renderer calls.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using StandIn;

namespace Android.Graphics
{
	public struct Color
	{
		private readonly int _Argb;

		public Color(int argb)
		{
			_Argb = argb;
		}

		public int ToArgb() => _Argb;
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable(Color color)
		{
			Color = color;
		}

		public Color Color { get; }
	}
}

namespace Android.Views
{
	public enum MotionEventActions
	{
		Down = 0,
		Up = 1
	}

	public class MotionEvent : Java.Lang.Object
	{
		public MotionEvent(MotionEventActions action)
		{
			Action = action;
		}

		public MotionEventActions Action { get; }
	}

	public class View : Java.Lang.Object
	{
		public View(Context context)
		{
			Context = context;
		}

		public Context Context { get; }

		public Drawable Background { get; private set; }

		public event EventHandler Click;

		public event EventHandler<TouchEventArgs> Touch;

		public void SetBackgroundColor(Color color)
		{
			Background = new ColorDrawable(color);
		}

		public bool CallOnClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return Click != null;
		}

		/// <summary>
		/// A finger on the view: Touch handlers take it, and unless they leave it unhandled the
		/// view's own tap, a click on release, does not happen.
		/// </summary>
		public bool DispatchTouchEvent(MotionEvent e)
		{
			var args = new TouchEventArgs(true, e);
			Touch?.Invoke(this, args);
			if ((Touch == null || !args.Handled) && e.Action == MotionEventActions.Up)
			{
				CallOnClick();
			}
			return true;
		}

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e)
			{
				Handled = handled;
				Event = e;
			}

			public bool Handled { get; set; }

			public MotionEvent Event { get; }
		}
	}
}

namespace Android.Widget
{
	public class Button : Android.Views.View
	{
		public Button(Context context) : base(context)
		{
		}
	}
}

namespace AndroidX.Core.App
{
	public static class ActivityCompat
	{
	}
}

namespace AndroidX.Core.Content
{
	public static class ContextCompat
	{
		/// <summary>
		/// The colour of the app's colour resource with that id.
		/// </summary>
		public static int GetColor(Context context, int id)
		{
			return Phone.Current.Colors[id];
		}
	}
}
