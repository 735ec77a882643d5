/*
 * Fills the static store links at startup from the platform chosen in the inspector: the android
 * choice copies the Play Store app and developer-page links, the amazon choice copies the Amazon
 * links, and on an iPhone player the rate and more-games links are then rebuilt from the iOS app
 * ids whatever the choice. Awake and Start repeat the same selection, so the static values are set
 * again before the first frame.
 */
using UnityEngine;

public class links : MonoBehaviour {
    public enum game_for
    {
        android,
        amazon
    }
    public game_for plate_form ;

    /// <summary>
    /// Static, so other scripts read these without a reference; with several instances the last one
    /// to run overwrites them.
    /// </summary>
    public static string rate_us_link=string.Empty;
    public static string more_games_link=string.Empty;
    public static string more_games_link1="https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID";
    public static string privacy_link = "http://studio.example/bestshootinggames/privacy.html";
    public static string fb_link = "https://www.facebook.com/examplestudio";
    
    string android_app_link = "https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE";//app link on playstore
    string android_more_games="https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID";  // playstore developer page with the other apps
    public string ios_rate_app = "YOUR_IOS_APP_ID";    // give here ios app id
    public string ios_more_app = "YOUR_IOS_APP_ID";   // give here ios app id of your another app
    string amazon_app_link="amzn://apps/android?p=YOUR_AMAZON_PACKAGE"; // link of your amazon version of current app
    string amazon_more_games="amzn://apps/android?p=YOUR_AMAZON_PACKAGE&showAll=1"; // link of amazon version of your other apps
    void Awake()
    {
		if(plate_form==game_for.android)
        {  
        rate_us_link = android_app_link;
        more_games_link = android_more_games;
        more_games_link1 = android_more_games;

        }

        else
        {
         // The amazon branch leaves more_games_link1 at its initial value unless the iPhone
         // override below replaces it.
         rate_us_link=amazon_app_link;
         more_games_link=amazon_more_games;
        }
	// Checked after the branch so the iOS links replace whatever the platform choice set.
	if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            rate_us_link = "itms-apps://itunes.apple.com/app/id" + ios_rate_app;
            more_games_link = "itms-apps://itunes.apple.com/app/id" + ios_more_app;
            more_games_link1 = "itms-apps://itunes.apple.com/app/id" + ios_more_app;

        }

    }
    void Start() {
		if(plate_form==game_for.android)
        {  
        rate_us_link = android_app_link;
        more_games_link = android_more_games;
        

        }

        else
        {
         rate_us_link=amazon_app_link;
         more_games_link=amazon_more_games;
        }
	if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            rate_us_link = "itms-apps://itunes.apple.com/app/id" + ios_rate_app;
            more_games_link = "itms-apps://itunes.apple.com/app/id" + ios_more_app;
            more_games_link1 = "itms-apps://itunes.apple.com/app/id" + ios_more_app;

        }
    }

}
