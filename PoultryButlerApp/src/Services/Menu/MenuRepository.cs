/*
 * Builds the main menu as a fixed list of five items, created fresh on each call. The first item
 * opens an in-app page through its view-model type; the rest have Navigation null and carry a Link
 * to an outside page instead.
 */
using System.Threading.Tasks;
using PoultryButlerApp.Models.Base;
using PoultryButlerApp.Models.Menu;
using PoultryButlerApp.Services.Menu;
using PoultryButlerApp.ViewModels;

namespace PoultryButlerApp.Services.Menu
{
	/// <summary>
	/// Service for getting all avaible main menu items
	/// </summary>
	public class MenuRepository : IMenuRepository
	{
		/// <summary>
		/// Build all menu items
		/// </summary>
		/// <returns></returns>
		public async Task<ObservableRangeCollection<MenuItem>> GetMenuItems()
		{
			var mock = new ObservableRangeCollection<MenuItem>()
			{
				new MenuItem()
				{
					// Navigation holds a view-model type, which NavigationService maps to a page
					// by naming convention.
					Text = AppResources.MyOpeners, FontAwesomeIcon = "\uf52b", Navigation =typeof(MyOpenersViewModel),
				},
				new MenuItem()
				{
					Text = AppResources.Manuals, FontAwesomeIcon =  "\uf1c1", Navigation = null,Link = "https://manuals.example/"
				},
				new MenuItem()
				{
					Text = AppResources.Shop, FontAwesomeIcon = "\uf07A", Navigation = null, Link = "https://www.shop.example/"
				},
				new MenuItem()
				{
					Text = AppResources.Impressum, FontAwesomeIcon = "\uF129", Navigation = null,Link = "https://manuals.example/imprint-contact/"
				},
				new MenuItem()
				{
					Text = AppResources.PrivacyPolicy, FontAwesomeIcon = "\uF505", Navigation = null,Link = "https://shop.example/privacy-policy.html"
				}
			};

			// Completes at once; the await only gives the async method something to await.
			await Task.Delay(0);
			return mock;
		}
	}
}
