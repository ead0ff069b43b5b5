/*
 * Drives the side menu. On construction it loads the menu items from IMenuRepository and sets the
 * app name and version text. When the user picks an item, the SelectedItem setter hides the drawer
 * and clears the selection. It then either navigates to the item's target view model or opens the
 * item's link in the system browser. Browser errors are reported to App Center Crashes instead of
 * being thrown.
 */
using System;
using System.Windows.Input;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using PoultryButlerApp.Models.Base;
using PoultryButlerApp.Models.Menu;
using PoultryButlerApp.Services.DependencyInjectionService;
using PoultryButlerApp.Services.Menu;
using PoultryButlerApp.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;
using MenuItem = PoultryButlerApp.Models.Menu.MenuItem;

namespace PoultryButlerApp.ViewModels
{
    public class MasterViewModel : BaseViewModel
    {
        #region Fields

        private readonly IMenuRepository _menuRepository;

        ObservableRangeCollection<MenuItem> _menuItems;

        MenuItem _selectedItem;

        string _VersionString;

        string _AppName;

        #endregion

        #region Properties

        public string VersionString
        {
            get { return _VersionString; }
            set { SetProperty(ref _VersionString, value); }
        }

        public string AppName
        {
            get { return _AppName; }
            set { SetProperty(ref _AppName, value); }
        }

        public ICommand GetMenuItemsCommandAsync { get; set; }

        public ICommand OpenBrowserCommand { get; set; }

        public ObservableRangeCollection<MenuItem> MenuItems
        {
            get { return _menuItems; }
            set { SetProperty(ref _menuItems, value); }
        }

        public MenuItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // The null check below stops the reset to null from running the menu logic a
                // second time.
                SetProperty(ref _selectedItem, value);

                // Clearing the selection re-enters this setter with null and returns here. That
                // reset lets the same item be tapped again later.
                if (_selectedItem == null)
                    return;

                if (value is MenuItem selectedMenuItem)
                {
                    // Broadcasts the drawer-hide message for any subscriber before acting on the
                    // choice.
                    MessagingCenter.Send<object>(this, "EVENT_HIDE_DRAWER");
                    SelectedItem = null;
                    // Items without a Navigation target are treated as external links.
                    if (selectedMenuItem.Navigation == null)
                    {
                        OpenBrowserCommand.Execute(selectedMenuItem.Link);
                    }
                    else
                    {
                        // The returned task is not awaited, so the setter finishes before
                        // navigation completes.
                        _navigationService.NavigateToAsync(selectedMenuItem.Navigation, true);
                    }
                }

            }
        }

        #endregion

        #region Constructors

        public MasterViewModel()
        {
            Title = "MasterViewModel";
            AppName = AppResources.AppName;
            VersionString = "Version 2.0";

            _menuRepository = DependencyInjectionService.Resolve<IMenuRepository>();

            // Replaces the whole MenuItems collection with whatever the repository returns.
            GetMenuItemsCommandAsync = new Command(async () =>
            {
                MenuItems = await _menuRepository.GetMenuItems();
            });

            // Execute starts the async load and returns immediately, so MenuItems is still null
            // when the constructor ends and is filled in later.
            GetMenuItemsCommandAsync.Execute(null);


            // new Uri throws for a null or malformed string. That exception, and any from
            // Browser.OpenAsync, lands in the catch and is only tracked.
            OpenBrowserCommand = new Command<string>(async (uristring) =>
            {
                try
                {
                    await Browser.OpenAsync(new Uri(uristring), BrowserLaunchMode.SystemPreferred);
                }
                catch (System.Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            });
        }

        #endregion
    }
}
