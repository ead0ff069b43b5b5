/*
 * Page code-behind: loads its XAML, then binds it to a new MainViewModel per instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PoultryButlerApp.ViewModels;

namespace PoultryButlerApp.Views
{
    public partial class MainView : ContentPage {
        public MainView()
        {
            InitializeComponent();
            BindingContext = new MainViewModel();
        }
    }
}
