/*
 * Keeps the list of known openers in memory and persists it as one object under a fixed key in
 * Akavache's UserAccount cache. LoadCurrentOpeners fills CurrentActiveOpeners from that cache and
 * must run before GetCurrentOpener or SaveCurrentOpeners use the list; SaveCurrentOpeners writes
 * the whole list back. Failures are reported to App Center Crashes and turned into false or null
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using Microsoft.AppCenter.Crashes;
using PoultryButlerApp.Models.Base;
using PoultryButlerApp.Models.Opener;

namespace PoultryButlerApp.Services.Opener
{
	public class OpenerService : ObservableObject, IOpenerService
	{
		private readonly string ExistingOpenersKey = "ExistingOpeners";

		private ObservableRangeCollection<PoultryButlerApp.Models.Opener.Opener>
			_CurrentActiveOpeners;

		public ObservableRangeCollection<PoultryButlerApp.Models.Opener.Opener>
			CurrentActiveOpeners
		{
			get => _CurrentActiveOpeners;
			set => SetProperty(ref _CurrentActiveOpeners, value);
		}

		public async Task<ObservableRangeCollection<Models.Opener.Opener>>
			LoadOfflineOpeners()
		{
			try
			{

				var objectList =
					await BlobCache.UserAccount.GetObject<ObservableRangeCollection<Models.Opener.Opener>>(
						ExistingOpenersKey);
				if (objectList.Count == 0)
				{
					return null;
				}

				return objectList;
			}
			catch (Exception e)
			{
				Crashes.TrackError(e);
				return null;
			}
		}

		/// <summary>
		/// Saves all current openers in storage, These are the ones that the app
		/// "knows" currently in offline or online mode.
		/// </summary>
		/// <returns>true if save success</returns>
		public async Task<bool> SaveCurrentOpeners()
		{
			try
			{
				await BlobCache.UserAccount.InsertObject(ExistingOpenersKey, CurrentActiveOpeners);
				return true;
			}
			catch (Exception e)
			{
				Crashes.TrackError(e);
				return false;
			}
		}

		public async Task<bool> LoadCurrentOpeners()
		{
			try
			{
				IObservable<ObservableRangeCollection<Models.Opener.Opener>>
					objectListPerObservable =
					BlobCache.UserAccount.GetObject<ObservableRangeCollection<Models.Opener.Opener>>(
						ExistingOpenersKey);
				try
				{
					// Awaiting the observable yields its value; a missing key surfaces here as a
					// KeyNotFoundException, which is why this await has its own try.
					CurrentActiveOpeners = await objectListPerObservable;
					return true;
				}
				catch (KeyNotFoundException)
				{
					//No openers were saved before, so initialize an empty list and 
					//save it for the future
					CurrentActiveOpeners =
						new ObservableRangeCollection<Models.Opener.Opener>();
					// The result of this save is not checked, so the method returns true even if
					// the save fails.
					await SaveCurrentOpeners();
				}
				catch (Exception e)
				{
					Crashes.TrackError(e);
					return false;
				}

				return true;
			}
			catch (Exception e)
			{
				Crashes.TrackError(e);
				return false;
			}
		}

		public async Task<Models.Opener.Opener> GetCurrentOpener(
			string phoneNumber)
		{
			try
			{
				await Task.Delay(0);
				// Exact, case-sensitive match on Phone; returns null when no opener matches. The
				// catch also returns null if the list was never loaded, or if an opener checked
				// before the match has a null Phone.
				return CurrentActiveOpeners.FirstOrDefault(t =>
					t.Phone.Equals(phoneNumber));
			}
			catch (Exception e)
			{
				Crashes.TrackError(e);
				return null;
			}
		}
	}
}
