using System;

namespace PoultryButlerApp.Models.Menu
{
    /// <summary>
    /// The main menu item
    /// </summary>
    public class MenuItem
    {
	    /// <summary>
		/// Get or set the text
		/// </summary>
		public string Text { get; set; }

	    /// <summary>
	    /// Get or set the detail
	    /// </summary>
	    public string Detail { get; set; }

	    /// <summary>
	    /// Get or set the icon string
	    /// </summary>
	    public string FontAwesomeIcon { get; set; }

	    /// <summary>
	    /// Get or set where to navigate
	    /// </summary>
	    public Type Navigation { get; set; }
	    
	    /// <summary>
	    /// If set redirect to external url
	    /// </summary>
	    public string Link { get; set; }
    }
}
