/*
 * Starts the application. The constructor registers dependencies, then either shows the
 * master-detail shell or hands the start page to the navigation service's update page. OnStart
 * starts App Center analytics and crash reporting, names the Akavache cache, starts the SMS
 * service and loads the current openers. On iOS and Android it also applies the device culture.
 */
using PoultryButlerApp.Helper.Translation;
using PoultryButlerApp.Services.AppValidation;
using PoultryButlerApp.Services.DependencyInjectionService;
using PoultryButlerApp.Services.Navigation;
using PoultryButlerApp.Services.Opener;
using PoultryButlerApp.Services.SMS;
using PoultryButlerApp.ViewModels;
using PoultryButlerApp.Views;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoultryButlerApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {

        public App()
        {
            InitializeComponent();
            // Registration has to come first, because every Resolve call here and in OnStart
            // depends on it.
            DependencyInjectionService.RegisterDependencies();
            // Past its lifetime the app shows only the page that asks for an update.
            if (DependencyInjectionService.Resolve<IAppValidation>().Validate())
            {
                MainPage = new MasterDetailView();
            }
            else
            {
                DependencyInjectionService.Resolve<INavigationService>().NavigateToMainPageAsync<UpdateAppViewModel>();
            }
        }

        protected override void OnStart()
        {
            Microsoft.AppCenter.AppCenter.Start("android=APP_CENTER_SECRET_PLACEHOLDER;",
               typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Microsoft.AppCenter.Crashes.Crashes));

            // The cache name is set before the SMS and opener services start below.
            Akavache.BlobCache.ApplicationName = "HühnerklappeApp";

            // GlobalInstance returns the shared instance, so the service initialised here is the
            // same one other callers get.
            DependencyService.Get<ISMSService>(DependencyFetchTarget.GlobalInstance).InitService();

            DependencyInjectionService.Resolve<IOpenerService>().LoadCurrentOpeners();

            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
            {
                // One culture feeds both the translated resources and the platform locale, which
                // keeps the two in step.
                CultureInfo ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
                AppResources.Culture = ci;
                DependencyService.Get<ILocalize>().SetLocale(ci);
            }
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
