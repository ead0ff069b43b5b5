/*
 * Checks rules that need no screen: the texts and StateString that State derives from its four
 * codes, exact phone matching in GetCurrentOpener, and LoadOfflineOpeners returning null rather
 * than an empty list when nothing is stored.
 */
using System.Linq;
using System.Threading.Tasks;
using PoultryButlerApp.Models.Base;
using PoultryButlerApp.Models.Opener;
using PoultryButlerApp.Services.Opener;
using Xunit;

namespace PoultryButlerApp.Tests
{
	public class RuleTests : PhoneTest
	{
		[Fact]
		public void StateTextsFollowTheirCodes()
		{
			var state = new State { Open = "1", Automatic = "1", M = "2", Lightning = "2" };
			string[] Texts() => new[] { state.OpenText, state.AutomaticText, state.MText, state.LightningText };
			// Code "2" gives the "off" texts for M and "dunkel" for Lightning, while "1" gives
			// "offen" and "Automatik eingeschaltet".
			Assert.Equal(new[] { "offen", "Automatik eingeschaltet", "Hand ist ausgeschaltet, der Öffner wird nicht von Hand gesteuert", "es ist Dunkel" }, Texts());

			state.Open = "0";
			state.Automatic = "0";
			state.M = "1";
			state.Lightning = "1";
			// Code "0" is "nicht definiert" for Open, "off" for Automatic, and "1" turns M on and
			// makes Lightning "hell".
			Assert.Equal(new[] { "nicht definiert", "Automatik ist ausgeschaltet - der Öffner reagiert nicht auf Licht", "Hand ist eingeschaltet, der Öffner kann von Hand gesteuert werden", "hell" }, Texts());

			state.Open = "7";
			state.Automatic = "7";
			state.M = "7";
			state.Lightning = "7";
			// Unknown codes: Open falls back to "zugeschlossen" and M to "on", while Automatic and
			// Lightning fall back to "nicht definiert".
			Assert.Equal(new[] { "zugeschlossen", "nicht definiert", "Hand ist eingeschaltet, der Öffner kann von Hand gesteuert werden", "nicht definiert" }, Texts());
			state.M = "0";
			Assert.Equal("Ausgeschaltet", state.MText);
		}

		[Fact]
		public void StateStringIsBuiltFromTheFourCodes()
		{
			// StateString is assigned last, yet reading it returns the four codes joined by
			// commas.
			var state = new State { Open = "1", Automatic = "0", M = "2", Lightning = "1", StateString = "0,0,0,0" };

			Assert.Equal("1,0,2,1", state.StateString);
		}

		[Fact]
		public async Task GetCurrentOpenerMatchesThePhoneExactly()
		{
			var opener = new Opener { Phone = "+491701234567" };
			// The collection is set directly, so no load from the store takes place.
			var service = new OpenerService { CurrentActiveOpeners = new ObservableRangeCollection<Opener> { opener } };

			Assert.Same(opener, await service.GetCurrentOpener("+491701234567"));
			// The lookup does not normalise: a number without "+" or with a trailing space finds
			// nothing and returns null.
			Assert.Null(await service.GetCurrentOpener("491701234567"));
			Assert.Null(await service.GetCurrentOpener("+491701234567 "));
		}

		[Fact]
		public async Task LoadOfflineOpenersIsNullForAnEmptyList()
		{
			Phone.Launch();
			var service = new OpenerService();

			// With nothing stored the result is null; after Store, the same service instance
			// returns the new list, so it reads the store on each call.
			Assert.Null(await service.LoadOfflineOpeners());

			Store(new Opener { Name = "Stall", Phone = "+491701234567" });
			Assert.Equal("Stall", (await service.LoadOfflineOpeners()).Single().Name);
		}
	}
}
