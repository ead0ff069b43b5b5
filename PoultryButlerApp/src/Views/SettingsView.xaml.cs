/*
 * Builds the settings page from compiled XAML and binds it to its view model.
 */
using PoultryButlerApp.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoultryButlerApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsView : ContentPage
    {
        public SettingsView()
        {
            InitializeComponent();

            // Each page instance constructs its own view model.
            BindingContext = new SettingsViewModel();
        }
    }
}
