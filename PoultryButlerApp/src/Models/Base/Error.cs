namespace PoultryButlerApp.Models.Base
{
	/// <summary>
	/// The error object a viewmodel makes for a parameter type.
	/// </summary>
	public class Error<T>
	{
	}
}
