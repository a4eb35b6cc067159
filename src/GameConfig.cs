/*
 * Holds process-wide tuning values and switches as mutable statics. They include the physics
 * accelerations, the bounce reflection rates and minimums, the land height, the cannon's iTween
 * easing, the music and test flags, the service keys, and whether interstitial ads show, which
 * GameApp overwrites from the server.
 */
using UnityEngine;

public class GameConfig
{
	public static bool TestEnabled;

	public static bool NeverGameOver;

	public static string WebServerUrl = "http://gameserver.example/RequestHandler.ashx";

	public static float Acceleration_ground = 10f;

	public static float Acceleration_air = 1f;

	public static float Acceleration_g = -10f;

	public static float XSpeedReflectRate = 0.2f;

	public static float XSpeedReflectMin = 3f;

	public static float YSpeedReflectRate = 0.4f;

	public static float YSpeedReflectMin = 5f;

	public static float LandHeight = 0.5f;

	public static iTween.EaseType CannonEaseType = iTween.EaseType.linear;

	public static bool MusicOn = true;

	public static string MTA_APP_KEY_FOR_ANDROID = "YOUR_MTA_ANDROID_APP_KEY";

	public static string MTA_APP_KEY_FOR_IOS = "YOUR_MTA_IOS_APP_KEY";

	public static bool ShowInterAd = true;
}
