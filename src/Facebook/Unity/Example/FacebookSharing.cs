/*
 * Holds a static reference to the latest instance and initialises the Facebook SDK on Awake. On
 * Start it logs a screen view to Google Analytics and asks the player to log in with read
 * permissions. FBShare posts a feed item quoting the player's distance as a whole number of
 * kilometres.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using Facebook.Unity;

namespace Facebook.Unity.Example
{
    public class FacebookSharing : MonoBehaviour
    {
        public static FacebookSharing instance = null;
        public GoogleAnalyticsV4 googleAnalytics;
        
        void Awake()
        {
            instance = this;
            FB.Init(null, null, null);
            
        }

        void Start()
        {
            googleAnalytics.LogScreen("GameStarted");
            LoginFB();
        }

        void Update()
        {
        }

        public void LoginFB()
        {
            // FB.Init from Awake may not have completed yet; in that case no login is attempted.
            if (FB.IsInitialized)
            {
                FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends" }, null);
            }
        }

        public void FBShare()
        {
            FB.FeedShare(string.Empty, new Uri("https://play.google.com/store/apps/details?id=com.zalvilio.pakistanjeeprally"),
                "I just travelled "+PlayerManagerCamel.instance.DistanceToInteger.ToString()+" KM in Pakistan Jeep Rally. Can you beat me?", string.Empty, "A game by Off Road Arcade", new Uri("https://play.google.com/store/apps/details?id=com.zalvilio.pakistanjeeprally"), string.Empty);
        }
    }

   }
