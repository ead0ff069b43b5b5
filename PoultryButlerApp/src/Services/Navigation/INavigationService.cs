/*
 * Lets view models move between pages by naming a view-model type, either generically or as a
 * Type, optionally passing a DataTransferObject to the new view model. Root navigation starts a
 * fresh stack, and other members trim the back stack or swap the whole main page.
 */
using System;
using System.Threading.Tasks;
using PoultryButlerApp.Models.Base;
using PoultryButlerApp.ViewModels.Base;

namespace PoultryButlerApp.Services.Navigation
{
    public interface INavigationService
    {
	    BaseViewModel PreviousViewModel { get; }

	    Task NavigateToAsync<TViewModel>(bool rootNavigation)
	        where TViewModel : BaseViewModel;

	    Task NavigateToAsync<TViewModel>(bool rootNavigation, DataTransferObject parameter)
	        where TViewModel : BaseViewModel;

        Task RemoveBackStackAsync();

        Task NavigateToAsync(Type type,bool rootNavigation);
        Task NavigateToAsync(Type type, bool rootNavigation, DataTransferObject parameter);

        Task RemoveLastFromBackStackAsync();

        void NavigateToMainPageAsync<TViewModel>() where TViewModel : BaseViewModel;
    }
}
