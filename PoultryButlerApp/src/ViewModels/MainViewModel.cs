/*
 * Empty view model for the main page; everything it exposes comes from BaseViewModel.
 */
using PoultryButlerApp.ViewModels.Base;
using Xamarin.Forms;

namespace PoultryButlerApp.ViewModels
{
    public class MainViewModel : BaseViewModel
    {
        public MainViewModel()
        {
        }
    }
}
