using System.Collections.ObjectModel;

namespace PoultryButlerApp.Models.Base
{
	/// <summary>
	/// The observable list behind the menu and the openers.
	/// </summary>
	public class ObservableRangeCollection<T> : ObservableCollection<T>
	{
	}
}
