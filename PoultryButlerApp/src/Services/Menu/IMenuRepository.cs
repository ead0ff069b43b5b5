using System.Threading.Tasks;
using PoultryButlerApp.Models.Base;
using PoultryButlerApp.Models.Menu;

namespace PoultryButlerApp.Services.Menu
{
    /// <summary>
    /// all avaible menu items
    /// </summary>
    public interface IMenuRepository
    {
	    /// <summary>
	    /// Returns the fixed list of main menu entries.
	    /// </summary>
	    Task<ObservableRangeCollection<MenuItem>> GetMenuItems();
    }
}
