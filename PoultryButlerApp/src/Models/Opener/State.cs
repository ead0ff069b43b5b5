/*
 * Turns the raw code strings of an opener's state into localized display texts. The Open, M and
 * Lightning setters store the code and then write the matching text property, while AutomaticText
 * is worked out on each read. Codes are compared as exact strings, so "01" or " 1" fall to the
 * default branch.
 */
using PoultryButlerApp.Models.Base;

namespace PoultryButlerApp.Models.Opener
{
	public class State : ObservableObject
	{
		private string _Open;

		public string Open
		{
			get => _Open;
			set
			{
				SetProperty(ref _Open, value);
				// Any value other than "0" or "1", null included, shows as closed; for example "2"
				// gives ClosedState.
				switch (value)
				{
					case "0":
						OpenText = AppResources.NotDefined;
						break;
					case "1":
						OpenText = AppResources.OpenState;
						break;
					default:
						OpenText = AppResources.ClosedState;
						break;
				}
			}
		}

		private string _OpenText;

		public string OpenText
		{
			get => _OpenText;
			set => SetProperty(ref _OpenText, value);
		}

		private string _Automatic;

		public string Automatic
		{
			get => _Automatic;
			set
			{
				SetProperty(ref _Automatic, value);
				OnPropertyChanged(nameof(AutomaticText));
			}
		}

		/// <summary>
		/// Computed on each read; setting Automatic raises its change notice.
		/// </summary>
		public string AutomaticText
		{
			get
			{
				switch (Automatic)
				{
					case "0":
						return AppResources.AutoOff;
					case "1":
						return AppResources.AutoOn;
					default:
						return AppResources.NotDefined;
				}
			}
		}

		private string _M;

		public string M
		{
			get => _M;
			set
			{
				SetProperty(ref _M, value);
				// There is no default branch here: a value outside "0" to "2" stores the code but
				// leaves MText at its previous text.
				switch (value)
				{
					case "0":
						MText = AppResources.Off;
						break;
					case "1":
						MText = AppResources.HandOn;
						break;
					case "2":
						MText = AppResources.HandOff;
						break;
				}
			}
		}

		private string _MText;

		public string MText
		{
			get => _MText;
			set => SetProperty(ref _MText, value);
		}

		private string _Lightning;

		public string Lightning
		{
			get => _Lightning;
			set
			{
				SetProperty(ref _Lightning, value);
				switch (value)
				{
					case "1":
						LightningText = AppResources.LightBright;
						break;
					case "2":
						LightningText = AppResources.LightDark;
						break;
					default:
						LightningText = AppResources.NotDefined;
						break;
				}
			}
		}

		private string _LightningText;

		public string LightningText
		{
			get => _LightningText;
			set => SetProperty(ref _LightningText, value);
		}

		private string _Statestring;

		public string StateString
		{
			// Built from the four codes on every read; for example Open "1", Automatic "0", M "2"
			// and Lightning "1" give "1,0,2,1".
			get => $"{Open},{Automatic},{M},{Lightning}";
			set => SetProperty(ref _Statestring, value);
		}
	}
}
