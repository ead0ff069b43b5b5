/*
 * Runs the view model's load-openers command each time the page appears and whenever a string
 * sender publishes "REFRESH_OPENERS".
 */
using System;
using PoultryButlerApp.ViewModels;
using Xamarin.Forms;

namespace PoultryButlerApp.Views
{
    public partial class MyOpenersView : ContentPage
    {
        public MyOpenersView()
        {
            InitializeComponent();

            BindingContext = new MyOpenersViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            MessagingCenter.Subscribe<string>(this, "REFRESH_OPENERS", Refresh);
            // Loads right away; the argument is ignored.
            Refresh(string.Empty);
        }

        private void Refresh(string obj)
        {
            try
            {
                // Skips loading if the binding context is no longer a MyOpenersViewModel.
                if (BindingContext is MyOpenersViewModel MyOpenersViewModel)
                {
                    MyOpenersViewModel.LoadExistinOpeners.Execute(null);
                }


            }
            catch (Exception )
            {
                // Rethrows with the original stack trace intact.
                throw;
            }

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}
