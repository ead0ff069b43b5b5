namespace PoultryButlerApp.Services.AppValidation
{
	public interface IAppValidation
	{
		/// <summary>
		/// False once the app's lifetime has run out.
		/// </summary>
		bool Validate();
	}
}
