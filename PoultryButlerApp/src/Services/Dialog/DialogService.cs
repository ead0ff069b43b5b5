using System.Threading.Tasks;
using Acr.UserDialogs;

namespace PoultryButlerApp.Services.Dialog
{
	/// <summary>
	/// Dialog Service
	/// </summary>
	public class DialogService : IDialogService
	{


		/// <summary>
		/// Shows an alert.
		/// </summary>
		/// <returns>The alert async.</returns>
		/// <param name="title">Title.</param>
		/// <param name="message">Message.</param>
		/// <param name="buttonLabel">Button label.</param>
		public Task ShowAlertAsync(string title, string message, string buttonLabel)
		{
			// Resolves once the user dismisses the alert.
			return UserDialogs.Instance.AlertAsync(title, message, buttonLabel);
		}

		/// <summary>
		/// Shows a confirmation.
		/// </summary>
		/// <returns>The confirmation result.</returns>
		/// <param name="title">Title.</param>
		/// <param name="message">Message.</param>
		/// <param name="buttonLabel1">OK button label.</param>
		/// <param name="buttonLabel2">Cancel button label.</param>
		public Task<bool> ShowAlertAsync(string title, string message, string buttonLabel1, string buttonLabel2)
		{
			// Result is true for the first button, false for the second.
			return UserDialogs.Instance.ConfirmAsync(title, message, buttonLabel1, buttonLabel2);
		}

	}
}
