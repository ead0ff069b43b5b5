using System.Threading.Tasks;

namespace PoultryButlerApp.Services.SMS
{
	/// <summary>
	/// Sends and receives the openers' SMS; implemented by the platform project.
	/// </summary>
	public interface ISMSService
	{
		Task InitService();

		Task<bool> SendSMS(string number, string Content);

		Task<bool> UnregisterService();
	}
}
