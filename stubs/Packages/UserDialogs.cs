// Stand-in for Acr.UserDialogs, which NuGet does not serve here: the dialogs are handed on to
// Xamarin.Forms' DisplayAlert on the main page.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
	public class UserDialogs
	{
		public static UserDialogs Instance { get; } = new UserDialogs();

		public Task AlertAsync(string title, string message, string okText)
		{
			return Application.Current.MainPage.DisplayAlert(title, message, okText);
		}

		public Task<bool> ConfirmAsync(string title, string message, string okText, string cancelText)
		{
			return Application.Current.MainPage.DisplayAlert(title, message, okText, cancelText);
		}
	}
}
