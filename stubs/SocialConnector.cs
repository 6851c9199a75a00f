// Stand-in for the phone's share sheet (SocialConnector): it logs the text, the address, and the
// image's path with whether that file exists.
using System;
using System.IO;

public static class SocialConnector
{
	public static void Share(string text, string url)
	{
		Console.WriteLine("[Share] " + text.Replace("\n", "\\n") + " " + url.Replace("\n", "\\n"));
	}

	public static void Share(string text, string url, string image_path)
	{
		Share(text, url);
		Console.WriteLine("[Share] image " + image_path + (File.Exists(image_path) ? " exists" : " missing"));
	}
}
