/*
 * Code-behind that loads the page's XAML and binds it to a fresh view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PoultryButlerApp.ViewModels;

namespace PoultryButlerApp.Views
{
    public partial class ImpressumView : ContentPage {
        public ImpressumView()
        {
            InitializeComponent();
            BindingContext = new ImpressumViewModel();
        }
    }
}
