using UnityEngine;

/// <summary>
/// Store links opened from the main menu.
/// </summary>
public class AGameUtils
{
	public static void rateUsLink()
	{
		Application.OpenURL("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);
	}

	public static void moreAppsLink()
	{
		Application.OpenURL("market://search?q=games");
	}
}
