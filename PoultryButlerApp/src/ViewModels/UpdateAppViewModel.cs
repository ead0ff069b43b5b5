/*
 * Backs the update page and only sets its localized title.
 */
using PoultryButlerApp.ViewModels.Base;
namespace PoultryButlerApp.ViewModels
{
    public class UpdateAppViewModel : BaseViewModel
    {
        public UpdateAppViewModel()
        {
            Title = AppResources.UpdateApp;
        }
    }
}
