/*
 * Contract for keeping the active openers in an observable list, saving and loading them, and
 * finding one by phone number.
 */
using System.Threading.Tasks;
using PoultryButlerApp.Models.Base;

namespace PoultryButlerApp.Services.Opener
{
	public interface IOpenerService
	{
		ObservableRangeCollection<Models.Opener.Opener> CurrentActiveOpeners { get; }

		Task<bool> SaveCurrentOpeners();

		Task<bool> LoadCurrentOpeners();

		Task<Models.Opener.Opener> GetCurrentOpener(string phoneNumber);
	}
}
