// Stand-in for Akavache, which NuGet does not serve here: a persistent key-value store that keeps
// each object as JSON in a file under the user's local application data, in a folder named by
// BlobCache.ApplicationName. Only the members that the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive;
using System.Reactive.Subjects;
using Newtonsoft.Json;

namespace Akavache
{
	public static class BlobCache
	{
		public static string ApplicationName { get; set; }

		public static UserAccountCache UserAccount { get; } = new UserAccountCache();
	}

	public class UserAccountCache
	{
		private static string PathOf(string key)
		{
			var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
				Environment.SpecialFolderOption.Create), BlobCache.ApplicationName, "UserAccount");
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, key + ".json");
		}

		public AsyncSubject<T> GetObject<T>(string key)
		{
			return Run(() =>
			{
				var path = PathOf(key);
				if (!File.Exists(path))
				{
					throw new KeyNotFoundException($"The given key '{key}' was not present in the cache.");
				}
				return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
			});
		}

		public AsyncSubject<Unit> InsertObject<T>(string key, T value)
		{
			return Run(() =>
			{
				File.WriteAllText(PathOf(key), JsonConvert.SerializeObject(value));
				return Unit.Default;
			});
		}

		private static AsyncSubject<T> Run<T>(Func<T> work)
		{
			var result = new AsyncSubject<T>();
			try
			{
				result.OnNext(work());
				result.OnCompleted();
			}
			catch (Exception e)
			{
				result.OnError(e);
			}
			return result;
		}
	}
}
