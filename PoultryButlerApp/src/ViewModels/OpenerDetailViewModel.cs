/*
 * Shows one opener and sends it open or close commands by SMS. Initialize must run first: it
 * stores the phone passed from MyOpenersViewModel, loads the matching opener and uses its name as
 * the title. RefreshCommand reloads by that stored phone. OpenCommand and CloseCommand each send a
 * fixed text to the opener's phone and save the openers only when the SMS service reports success.
 */
using System.Windows.Input;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using PoultryButlerApp.Models.Base;
using PoultryButlerApp.Models.Opener;
using PoultryButlerApp.Services.DependencyInjectionService;
using PoultryButlerApp.Services.Opener;
using PoultryButlerApp.Services.SMS;
using PoultryButlerApp.ViewModels.Base;
using Xamarin.Forms;

namespace PoultryButlerApp.ViewModels
{
    public class OpenerDetailViewModel : BaseViewModel
    {

        #region Fields

        /// <summary>
        /// Resolved through Xamarin.Forms DependencyService, unlike the opener service, which comes
        /// from DependencyInjectionService.
        /// </summary>
        ISMSService _smsService;

        private readonly IOpenerService _openerService;

        /// <summary>
        /// Phone number set by Initialize. RefreshCommand depends on it, so refreshing before
        /// Initialize passes null.
        /// </summary>
        string phone;

        #endregion


        #region Properties

        public ICommand OpenCommand { get; set; }
        public ICommand CloseCommand { get; set; }
        public ICommand RefreshCommand { get; set; }

        Opener _DetailOpener;

        public Opener DetailOpener
        {
            get { return _DetailOpener; }
            set { SetProperty(ref _DetailOpener, value); }
        }

        bool _Sending;
        public bool Sending
        {
            get => _Sending;
            set => SetProperty(ref _Sending, value);
        }

        #endregion


        #region Constructors

        public OpenerDetailViewModel()
        {
            Sending = false;

            _smsService = DependencyService.Get<ISMSService>();

            _openerService = DependencyInjectionService.Resolve<IOpenerService>();

            RefreshCommand = new Command(async () =>
            {
                DetailOpener = await _openerService.GetCurrentOpener(phone);
            });

            OpenCommand = new Command(async () =>
            {
                try
                {
                    // A false result from SendSMS skips the save. Exceptions, including a null
                    // DetailOpener, are tracked rather than thrown.
                    if (await _smsService.SendSMS(DetailOpener.Phone, "Kl_auf"))
                    {
                        await _openerService.SaveCurrentOpeners();
                    }
                }
                catch (System.Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            });

            CloseCommand = new Command(async () =>
            {
                try
                {
                    if (await _smsService.SendSMS(DetailOpener.Phone, "Kl_zu"))
                    {
                        await _openerService.SaveCurrentOpeners();
                    }
                }
                catch (System.Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            });
        }

        /// <summary>
        /// async void means callers cannot await the load. DetailOpener and Title are filled in
        /// after this method returns, and exceptions here are not caught.
        /// </summary>
        public async override void Initialize(DataTransferObject dto)
        {
            // The cast expects the string stored by MyOpenersViewModel under "OpenerDTO".
            phone = (string)dto["OpenerDTO"];

            DetailOpener = await _openerService.GetCurrentOpener(phone);

            Title = DetailOpener.Name;

        }

        #endregion
    }
}
