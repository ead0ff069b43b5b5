/*
 * Code-behind of the master page: it builds the controls declared in XAML, then gives them a new
 * MasterViewModel to bind to.
 */
using PoultryButlerApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PoultryButlerApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterView : ContentPage
    {
        public MasterView()
        {
            InitializeComponent();
            BindingContext = new MasterViewModel();
        }
    }
}
