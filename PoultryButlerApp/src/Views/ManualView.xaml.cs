/*
 * Loads the page's XAML layout and binds it to a newly created ManualViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PoultryButlerApp.ViewModels;

namespace PoultryButlerApp.Views
{
    public partial class ManualView : ContentPage {
        public ManualView()
        {
            InitializeComponent();
            this.BindingContext = new ManualViewModel();
        }
    }
}
