/*
 * Shows the saved openers and lets the user add, remove or open one. On construction it loads the
 * list through IOpenerService into Openers. AddOpenerViewModel calls AddOpenerToSource to append
 * to the service's collection and save it. Removal deletes from Openers and writes the whole
 * collection to the Akavache UserAccount cache. Selecting an opener passes its phone to
 * OpenerDetailViewModel, which uses it to look the opener up again.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows.Input;
using Akavache;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using PoultryButlerApp.Models.Base;
using PoultryButlerApp.Models.Opener;
using PoultryButlerApp.Services.DependencyInjectionService;
using PoultryButlerApp.Services.Opener;
using PoultryButlerApp.ViewModels.Base;
using PoultryButlerApp.Views;
using Xamarin.Forms;

namespace PoultryButlerApp.ViewModels
{
    public class MyOpenersViewModel : BaseViewModel
    {
        private IOpenerService _OpenerService;
                        
        public ICommand AddOpenerCommand { get; set; }

        public ICommand RemoveOpenerCommandAsync { get; set; }

        public ICommand LoadExistinOpeners { get; set; }

        ObservableRangeCollection<Opener> _Openers;

        Opener _SelectedItem;

        public MyOpenersViewModel()
        {
            Title = AppResources.MyOpeners;

            _OpenerService = DependencyInjectionService.Resolve<IOpenerService>();

            // Failures in removal or in the cache write are only tracked, and the UI keeps
            // whatever the collection holds at that point.
            RemoveOpenerCommandAsync = new Command<Opener>(async (selectedOpener) =>
            {
                try
                {
                    Openers.Remove(selectedOpener);

                    // The entire current list is stored under the "ExistingOpeners" key, replacing
                    // the previous cached value.
                    await BlobCache.UserAccount.InsertObject<ObservableRangeCollection<Opener>>("ExistingOpeners", Openers).GetAwaiter();
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            });

            LoadExistinOpeners = new Command(async () =>
            {
                try
                {
                    await _OpenerService.LoadCurrentOpeners();

                    // Openers takes the service's CurrentActiveOpeners collection, which
                    // AddOpenerToSource later appends to.
                    Openers = _OpenerService.CurrentActiveOpeners;

                    // A null result from the service becomes an empty collection, so bindings
                    // never see null after loading.
                    if (Openers == null)
                        Openers = new ObservableRangeCollection<Opener>();
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);

                    // On a load error the list falls back to empty so the page still renders.
                    Openers = new ObservableRangeCollection<Opener>();
                }
            });

            // The load runs without being awaited. Openers stays null until it completes, and
            // AddOpenerCommand is assigned only after this call starts.
            LoadExistinOpeners.Execute(null);

            AddOpenerCommand = new Command(() =>
            {
                _navigationService.NavigateToAsync(typeof(AddOpenerViewModel), false);
            });

        }

        /// <summary>
        /// Returns true when the opener was added and saved, and false if either step threw. The
        /// error is tracked in that case.
        /// </summary>
        public async Task<bool> AddOpenerToSource(Opener opener)
        {
            try
            {
                _OpenerService.CurrentActiveOpeners.Add(opener);

                await _OpenerService.SaveCurrentOpeners();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return false;
            }

            return true;
        }

        public ObservableRangeCollection<Opener> Openers
        {
            get { return _Openers; }
            set { SetProperty(ref _Openers, value); }
        }

        public Opener SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                SetProperty(ref _SelectedItem, value);

                if (_SelectedItem == null)
                    return;

                // Only the phone number is passed, under the key "OpenerDTO" that
                // OpenerDetailViewModel.Initialize reads. The phone therefore acts as the lookup
                // key for the detail page.
                _navigationService.NavigateToAsync<OpenerDetailViewModel>(false, new DataTransferObject(new { OpenerDTO = value.Phone }));               
                // Resetting re-enters the setter, which returns at the null check, so the same
                // opener can be selected again.
                SelectedItem = null;
            }
        }

    }
}
