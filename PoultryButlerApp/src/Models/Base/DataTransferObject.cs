using System.Collections.Generic;

namespace PoultryButlerApp.Models.Base
{
	/// <summary>
	/// Navigation parameter made from an anonymous object, e.g. new { OpenerDTO = phone }, and read
	/// by its property names.
	/// </summary>
	public class DataTransferObject
	{
		private readonly Dictionary<string, object> _Values = new Dictionary<string, object>();

		public DataTransferObject(object values)
		{
			foreach (var property in values.GetType().GetProperties())
			{
				_Values[property.Name] = property.GetValue(values);
			}
		}

		public object this[string key] => _Values[key];
	}
}
