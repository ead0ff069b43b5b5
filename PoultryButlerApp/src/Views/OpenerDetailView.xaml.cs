/*
 * Code-behind for a Xamarin.Forms page that creates its own view model and, once shown, listens
 * through MessagingCenter for a "REFRESH_DETAILOPENERS" string message, answering each by running
 * the view model's refresh command.
 */
using PoultryButlerApp.ViewModels;
using System;
using Xamarin.Forms;

namespace PoultryButlerApp.Views
{
    public partial class OpenerDetailView : ContentPage
    {
        public OpenerDetailView()
        {
            InitializeComponent();
            BindingContext = new OpenerDetailViewModel();     
        }

         protected override void OnAppearing()
        {
            base.OnAppearing();
            MessagingCenter.Subscribe<string>(this, "REFRESH_DETAILOPENERS", Refresh);
        }

         protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        /// <summary>
        /// The null-conditional cast skips the refresh when the binding context is no longer an
        /// OpenerDetailViewModel; the message payload is ignored.
        /// </summary>
        private void Refresh(string obj)
        {
            try 
            {         
            (this.BindingContext as OpenerDetailViewModel)?.RefreshCommand.Execute(null);
            }
            catch (Exception e) {
                throw e;
            } 
        }
    }
}
