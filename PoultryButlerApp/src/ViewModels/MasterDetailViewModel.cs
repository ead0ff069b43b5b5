/*
 * Holds whether the master pane of a master-detail page is shown. IsPresented is a bindable flag,
 * and its setter goes through SetProperty so bound views see each change.
 */
using PoultryButlerApp.Services.Navigation;
using PoultryButlerApp.ViewModels.Base;
using Xamarin.Forms;

namespace PoultryButlerApp.ViewModels
{
    public class MasterDetailViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Backing field for IsPresented; it starts as false.
        /// </summary>
        bool _isPresented;

        #endregion

        #region Constructors


        public MasterDetailViewModel()
        {
        }

        #endregion

        #region Properties

        public bool IsPresented
        {
            get { return _isPresented; }
            set { SetProperty(ref _isPresented, value); }
        }

        #endregion
    }
}
