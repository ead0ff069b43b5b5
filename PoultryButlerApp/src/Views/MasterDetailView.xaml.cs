/*
 * Master-detail page whose drawer opens and closes on MessagingCenter messages, so other code can
 * toggle it without holding a reference to the page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PoultryButlerApp.ViewModels;

namespace PoultryButlerApp.Views
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class MasterDetailView : MasterDetailPage {
        public MasterDetailView()
        {
            InitializeComponent();
            BindingContext = new MasterDetailViewModel();
            MessagingCenter.Subscribe<Object>(this, "EVENT_SHOW_DRAWER", ShowDrawer);
            MessagingCenter.Subscribe<Object>(this, "EVENT_HIDE_DRAWER", HideDrawer);

        }

        private void HideDrawer(object obj)
        {
            // Setting IsPresented to false hides the master pane; the message argument is not
            // used.
            IsPresented = false;
        }

        private void ShowDrawer(object obj)
        {
            IsPresented = true;
        }
    }
}
