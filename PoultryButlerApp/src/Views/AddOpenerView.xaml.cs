/*
 * Page for adding an opener, which gets its own new AddOpenerViewModel each time it is created.
 */
using PoultryButlerApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoultryButlerApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddOpenerView : ContentPage
    {
        public AddOpenerView()
        {
            InitializeComponent();
            BindingContext = new AddOpenerViewModel();
        }
    }
}
