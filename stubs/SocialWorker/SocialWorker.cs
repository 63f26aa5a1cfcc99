// Stand-in for the SocialWorker plug-in (posting to Twitter, Facebook, LINE through the phone's apps):
// no such app is here, so every post answers NotAvailable and the game falls back to the web.
using System;

namespace SWorker
{
	public enum SocialWorkerResult { Success, NotAvailable, Error }

	public static class SocialWorker
	{
		public static void PostTwitter(string message, string url, string imagePath, Action<SocialWorkerResult> onResult) => onResult?.Invoke(SocialWorkerResult.NotAvailable);

		public static void PostFacebook(string url, string imagePath, Action<SocialWorkerResult> onResult) => onResult?.Invoke(SocialWorkerResult.NotAvailable);

		public static void PostLine(string message, string imagePath, Action<SocialWorkerResult> onResult) => onResult?.Invoke(SocialWorkerResult.NotAvailable);
	}
}
