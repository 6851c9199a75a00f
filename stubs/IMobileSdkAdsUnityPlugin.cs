// Stand-in for the i-mobile ad SDK (IMobileSdkAdsUnityPlugin, IMobileIconParams): an ad service,
// not rebuilt. It logs what it would show or hide, with its spot or view id.
using System;

public class IMobileIconParams
{
	public int iconNumber;
}

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType { Icon }
	public enum AdAlignPosition { Center }
	public enum AdValignPosition { Bottom }

	static int last_view_id;

	public static void registerInline(string publisher_id, string media_id, string spot_id) { }
	public static void registerFullScreen(string publisher_id, string media_id, string spot_id) { }
	public static void start(string spot_id) { }

	public static void show(string spot_id)
	{
		Console.WriteLine("[Ad] i-mobile full screen show " + spot_id);
	}

	// Answers a new view id for each view it makes.
	public static int show(string spot_id, AdType type, AdAlignPosition align, AdValignPosition valign, IMobileIconParams icon_params)
	{
		last_view_id++;
		Console.WriteLine("[Ad] i-mobile " + type + " show " + spot_id + " x" + icon_params.iconNumber + " " + align + " " + valign + " view " + last_view_id);
		return last_view_id;
	}

	public static void setVisibility(int view_id, bool visible)
	{
		Console.WriteLine("[Ad] i-mobile view " + view_id + (visible ? " show" : " hide"));
	}
}
