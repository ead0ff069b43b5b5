using System;

using Android.Content;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using PoultryButlerApp.Views.CustomRenderer;
using PoultryButlerApp.Droid.CustomRenderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomButton), typeof(CustomButtonRenderer))]
namespace PoultryButlerApp.Droid.CustomRenderer
{
    /// <summary>
    /// Paints the native button with colorPrimary and switches to colorPrimaryClick while a finger
    /// is down, returning to colorPrimary on release.
    /// </summary>
    public class CustomButtonRenderer : ButtonRenderer
    {
        public CustomButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                Control.SetBackgroundColor(new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.colorPrimary)));
                // A Touch handler replaces the view's own touch handling, so the release branch
                // must raise the click itself or Clicked never fires. The control is kept for a
                // new element, so the handler is attached for the first element only.
                if (e.OldElement == null) Control.Touch += (object sender, Android.Views.View.TouchEventArgs args) =>
                {
                    // Cancel is not handled, so an interrupted press can leave the button in the
                    // pressed colour.
                    if (args.Event.Action == Android.Views.MotionEventActions.Up) //Button released
                    {
                        Control.SetBackgroundColor(new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.colorPrimary)));
                        // Fires on every Up, even when the finger slid off the button before
                        // lifting.
                        Control.CallOnClick();
                    }

                    if (args.Event.Action == Android.Views.MotionEventActions.Down) //Button pressed down
                    {
                        Control.SetBackgroundColor(new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.colorPrimaryClick)));
                    }
                };
            }
        }


        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }
    }
}
