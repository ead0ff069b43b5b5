/*
 * Holds one opener's name, phone number and State; every setter stores through the base
 * SetProperty, and OpenerService looks openers up by exact Phone match.
 */
using PoultryButlerApp.Models.Base;

namespace PoultryButlerApp.Models.Opener
{
	public class Opener : ObservableObject
	{
		private string _Name;

		public string Name
		{
			get => _Name;
			set => SetProperty(ref _Name, value);
		}

		private string _Phone;

		public string Phone
		{
			get => _Phone;
			set => SetProperty(ref _Phone, value);
		}

		private State _OpenerState;

		public State OpenerState
		{
			get => _OpenerState;
			set => SetProperty(ref _OpenerState, value);
		}
	}
}
