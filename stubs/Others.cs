// Stand-ins for Twitter's login (Fabric), Google Analytics and the app store: they print what the
// screen would show. The store answers unpaid unless a test's own call sets AnswersPaid.
using System;
using UnityEngine;

namespace Fabric.Internal.Twitter
{
	public class TwitterInit
	{
		public static TwitterInit instance = new TwitterInit();

		public void startLogin() => Console.WriteLine("Twitter: login screen opens");
	}
}

public class GoogleAnalyticsV4 : Component
{
	public void LogScreen(string title) => Console.WriteLine("Google Analytics: screen " + title);
}

public static class AppStore
{
	public static bool AnswersPaid;

	public static bool Buy(string productId)
	{
		Console.WriteLine("Store: " + productId + (AnswersPaid ? " bought" : " not paid"));
		return AnswersPaid;
	}

	public static bool Restore(string productId)
	{
		Console.WriteLine("Store: " + productId + (AnswersPaid ? " restored" : " not owned"));
		return AnswersPaid;
	}
}
