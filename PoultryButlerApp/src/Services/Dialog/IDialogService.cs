/*
 * An empty interface: the dialog service as declared here has no members.
 */
namespace PoultryButlerApp.Services.Dialog
{
	public interface IDialogService
	{
	}
}
