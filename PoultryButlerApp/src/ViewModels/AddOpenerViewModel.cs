/*
 * Collects a name, a country code and a trailing phone number for a new opener. When all three are
 * filled in, it builds an Opener and hands it back to the opener list screen. ValidateInputCommand
 * is the entry point. It only calls ReturnCommandAsync once every field is non-empty.
 * ReturnCommandAsync then adds the opener through the previous MyOpenersViewModel and leaves the
 * page.
 */
using System;
using System.Windows.Input;
using PoultryButlerApp.Models.Opener;
using PoultryButlerApp.ViewModels.Base;
using Xamarin.Forms;

namespace PoultryButlerApp.ViewModels
{
    public class AddOpenerViewModel : BaseViewModel
    {
        string _NumberEnd;

        string _Name;

        string _CountryCode;

        public ICommand ValidateInputCommand { get; set; }
        public ICommand ReturnCommandAsync { get; set; }

        public AddOpenerViewModel()
        {
            // Every field starts as an empty string rather than null, so the Length checks in
            // ValidateInputCommand have a value to read before the user types anything.
            Title = AppResources.AddOpener;
            Name = String.Empty;
            CountryCode = String.Empty;
            NumberEnd = String.Empty;

            ReturnCommandAsync = new Command(async () =>
            {
                // The opener is only added when the page was reached from MyOpenersViewModel. From
                // any other previous view model, the command does nothing and the page stays open.
                if (_navigationService.PreviousViewModel is MyOpenersViewModel viewModel)
                {
                    // A new opener gets fixed initial state strings. Its phone is "+" plus the
                    // country code and number joined directly, so "49" and "123456" give
                    // "+49123456".
                    var opener = new Opener
                    {
                        Name = Name,
                        OpenerState = new State
                        {
                            Open = "2",
                            Automatic = "0",
                            M = "0",
                            Lightning = "0"
                        },
                        Phone = String.Format("+{0}{1}", CountryCode, NumberEnd)
                    };

                    // The bool returned by AddOpenerToSource is not checked. Navigation back
                    // happens whether or not saving succeeded.
                    await viewModel.AddOpenerToSource(opener);

                    await _navigationService.RemoveLastFromBackStackAsync();
                }
            });
            
            ValidateInputCommand = new Command(() =>
            {
                // A single empty field blocks submission. No message is shown, and the command
                // simply does nothing.
                if(CountryCode.Length > 0 && Name.Length > 0 && NumberEnd.Length > 0)
                {
                    ReturnCommandAsync.Execute(null);
                }     
            }); 
        }        

        public string NumberEnd
        {
            get { return _NumberEnd; }
            set { SetProperty(ref _NumberEnd, value); }
        }
            
        public string Name
        {
            get { return _Name; }
            set { SetProperty(ref _Name, value); }
        }


        public string CountryCode
        {
            get { return _CountryCode; }
            set { SetProperty(ref _CountryCode, value); }
        }
    }
}
