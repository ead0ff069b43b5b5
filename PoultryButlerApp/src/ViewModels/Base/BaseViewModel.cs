/*
 * Gives every view model shared busy, error, content-visibility and title state for binding, plus
 * the navigation and dialog services. The constructor resolves both services from the static
 * container, so dependencies must be registered before any view model is created.
 * NavigationService calls Initialize(DataTransferObject) after placing the page, so subclasses
 * override it to receive navigation data; the other initialize hooks do nothing here.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using PoultryButlerApp.Models.Base;
using PoultryButlerApp.Services.DependencyInjectionService;
using PoultryButlerApp.Services.Dialog;
using PoultryButlerApp.Services.Navigation;

namespace PoultryButlerApp.ViewModels.Base
{
	/// <summary>
	/// Base viewmodel for all viewmodels to derive
	/// </summary>
	public class BaseViewModel : ObservableObject
	{
		private bool _isError = false;

		public string LoadingLabel
		{
			get => _loadingLabel;
			set => SetProperty(ref _loadingLabel, value);
		}

		private bool _isBusy = false;
		private bool _isContentVisible = true;
		private string _loadingLabel = string.Empty;
		private string _errorIcon = string.Empty;
		private string _errorLabel = string.Empty;
		private string _title = string.Empty;
		protected readonly INavigationService _navigationService;
		protected readonly IDialogService _dialogService;

		public string ErrorIcon
		{
			get => _errorIcon;
			set => SetProperty(ref _errorIcon, value);
		}

		public bool IsError
		{
			get => _isError;
			set => SetProperty(ref _isError, value);
		}

		public string ErrorLabel
		{
			get => _errorLabel;
			set => SetProperty(ref _errorLabel, value);
		}

		public bool IsBusy
		{
			get => _isBusy;
			set => SetProperty(ref _isBusy, value);
		}

		public bool IsContentVisible
		{
			get => _isContentVisible;
			set => SetProperty(ref _isContentVisible, value);
		}

		public string Title
		{
			get => _title;
			set => SetProperty(ref _title, value);
		}

		public BaseViewModel()
		{
			// Resolved per instance, but both services are registered as single instances, so all
			// view models share the same service objects.
			_navigationService = DependencyInjectionService.Resolve<INavigationService>();
			_dialogService = DependencyInjectionService.Resolve<IDialogService>();
		}

		public virtual Task InitializeAsync(object navigationData)
		{
			// A finished task with no work; overrides provide their own.
			return Task.FromResult(false);
		}

		public virtual ICommand ErrorCommand { get; set; }

		public virtual void Initialize<T>(T navigationData)
		{
		}

		public virtual void Initialize(DataTransferObject dto)
		{

        }

		public virtual void SetErrorObject<T>(T paramType)
		{
			var error = new Error<T>();
		}
	}
}
