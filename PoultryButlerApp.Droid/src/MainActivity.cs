/*
 * Launcher activity of the Android head: it hands itself to the CurrentActivity plugin,
 * initialises Xamarin.Forms and only then loads the shared App, which relies on Forms being
 * initialised.
 */
using Android.App;
using Android.OS;
using Plugin.CurrentActivity;

namespace PoultryButlerApp.Droid
{
    [Activity(Label = "Hühnerklappen Butler", MainLauncher = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }
    }
}
