/*
 * Moves between pages by view-model type inside a MasterDetailPage whose Detail is a
 * NavigationPage. A view-model type is mapped to a page type by dropping "Model" from its full
 * name, and the page is created by reflection. The page is then pushed or set as a new root, and
 * afterwards its binding-context view model is initialized with the passed DTO. Other members read
 * or trim the Detail back stack or replace Application.Current.MainPage outright.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using PoultryButlerApp.Models.Base;
using PoultryButlerApp.ViewModels.Base;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;

namespace PoultryButlerApp.Services.Navigation
{
    public class NavigationService : INavigationService
    {
	    public BaseViewModel PreviousViewModel
	    {
		    get
		    {
			    var mainPage = Application.Current.MainPage as MasterDetailPage;
			    var navigationPage = mainPage.Detail as NavigationPage;

			    // The page just below the top of the stack; at least two pages are needed, and
			    // with three pages it reads index 1.
			    return navigationPage.Navigation.NavigationStack[navigationPage.Navigation.NavigationStack.Count - 2]
				    .BindingContext as BaseViewModel;
		    }
	    }

	    public Task NavigateToAsync<TViewModel>(bool rootNavigation) where TViewModel : BaseViewModel
        {
            return InternalNavigationToAsync(typeof(TViewModel), rootNavigation,null);
        }

        public Task NavigateToAsync<TViewModel>(bool rootNavigation, DataTransferObject parameter) where TViewModel : BaseViewModel
        {
	        return InternalNavigationToAsync(typeof(TViewModel), rootNavigation, parameter);
        }

        public Task RemoveBackStackAsync()
        {
	        var mainPage = Application.Current.MainPage as MasterDetailPage;
	        var navigationPage = mainPage.Detail as NavigationPage;

	        if (navigationPage != null)
	        {
		        // Every page below the shown one goes, from the top down so removals shift no
		        // page still to visit.
		        for (var i = navigationPage.Navigation.NavigationStack.Count - 2; i >= 0; i--)
		        {
			        var page = navigationPage.Navigation.NavigationStack[i];
			        navigationPage.Navigation.RemovePage(page);
		        }
	        }
	        
	        // The removal runs synchronously, so an already completed task is returned.
	        return Task.FromResult(true);
        }

        public Task NavigateToAsync(Type type, bool rootNavigation)
        {
	        return InternalNavigationToAsync(type, rootNavigation, null);
        }

        public Task NavigateToAsync(Type type, bool rootNavigation, DataTransferObject parameter)
        {
	        return InternalNavigationToAsync(type, rootNavigation, parameter);
        }

        public Task RemoveLastFromBackStackAsync()
        {
	        var mainPage = Application.Current.MainPage as MasterDetailPage;
	        var navigationPage = mainPage.Detail as NavigationPage;

	        if (navigationPage != null)
	        {
		        // Removes the top page at index Count - 1, not a page below it.
		        navigationPage.Navigation.RemovePage(
			        navigationPage.Navigation.NavigationStack[navigationPage.Navigation.NavigationStack.Count - 1]);
	        }

	        return Task.FromResult(true);
        }

        private async Task InternalNavigationToAsync(Type viewModelType, bool rootNavigation, DataTransferObject parameter)
        {
	        Page page = CreatePage(viewModelType, parameter);

	        var mainPage = Application.Current.MainPage as MasterDetailPage;
	        if (mainPage != null)
	        {
		        var navigationPage = mainPage.Detail as NavigationPage;
		        if (navigationPage != null)
		        {
			        // Root navigation replaces Detail with a new NavigationPage holding only this
			        // page, so the old back stack goes away; otherwise the page is pushed on top.
			        if (rootNavigation)
			        {
				        mainPage.Detail = new NavigationPage(page);
			        }
			        else
			        {
				        await navigationPage.PushAsync(page);
			        }
		        }

		        // The page is expected to set its own BindingContext to a BaseViewModel when
		        // constructed. Initialize runs after the page is placed, and only when MainPage is
		        // a MasterDetailPage.
		        var viewModel = page.BindingContext as BaseViewModel;
		        viewModel.Initialize(parameter);
	        }
        }

        private Page CreatePage(Type viewModelType, DataTransferObject parameter)
        {
	        var pageType = GetPageTypeForViewModel(viewModelType);
	        if (pageType == null)
	        {
		        throw new Exception($"Cannot locate page for type {viewModelType}");
	        }

	        // The page type needs a public parameterless constructor; a type that is not a Page
	        // gives null here.
	        var page = Activator.CreateInstance(pageType) as Page;
	       return page;
        }

        Type GetPageTypeForViewModel(Type viewModelType)
        {
	        // Every "Model" in the full name is removed, so
	        // PoultryButlerApp.ViewModels.MyOpenersViewModel becomes
	        // PoultryButlerApp.Views.MyOpenersView.
	        var viewName = viewModelType.FullName.Replace("Model", string.Empty);
	        var viewModelAssemblyName = viewModelType.FullName;
	        var viewAssemblyName = string.Format(CultureInfo.InvariantCulture, "{0}, {1}", viewName, viewModelAssemblyName);
	        // Type.GetType given a name with no assembly looks only in the calling assembly and
	        // the core library, so the page must live in this assembly; otherwise null comes back
	        // and CreatePage throws.
	        var viewType = Type.GetType(viewName);
	        return viewType;
        }

        public void NavigateToMainPageAsync<TViewModel>() where TViewModel : BaseViewModel
        {
	        InternalNavigationToMainPageAsync(typeof(TViewModel), null);
        }
        public void NavigateToMainPageAsync<TViewModel>(DataTransferObject parameter) where TViewModel : BaseViewModel
        {
	        InternalNavigationToMainPageAsync(typeof(TViewModel), parameter);
        }
        private void InternalNavigationToMainPageAsync(Type viewModelType,DataTransferObject parameter)
        {
	        var page = CreatePage(viewModelType, parameter);
	        if (page != null)
	        {
		        // Replaces the whole main page, dropping the master-detail shell and its stack.
		        // Only MasterDetailPage or ContentPage are accepted, and unlike in-stack
		        // navigation no view model is initialized.
		        if (page is MasterDetailPage || page is ContentPage)
		        {
			        Application.Current.MainPage = page;
		        }
		        else
		        {
			        throw new Exception($"Page has to be an instance of MasterDetailPage or ContentPage for {viewModelType}");
		        }
	        }
        }
	}
}
