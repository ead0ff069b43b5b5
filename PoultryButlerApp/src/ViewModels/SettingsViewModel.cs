/*
 * Settings page view model with no behaviour beyond BaseViewModel.
 */
using PoultryButlerApp.ViewModels.Base;
namespace PoultryButlerApp.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        public SettingsViewModel()
        {
        }
    }
}
