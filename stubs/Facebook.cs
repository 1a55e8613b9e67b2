// Stand-in for the Facebook SDK: no network and no user signs in; it prints what the screen would show.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse)
		{
			IsInitialized = true;
			Console.WriteLine("Facebook: SDK initialised");
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<object> callback) =>
			Console.WriteLine("Facebook: login asks for " + string.Join(", ", permissions) + "; nobody signs in");

		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource) =>
			Console.WriteLine("Facebook: would post \"" + linkName + "\" with " + link);
	}
}
