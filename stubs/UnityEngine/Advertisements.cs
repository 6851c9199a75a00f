// Stand-in for the engine's video ads (UnityEngine.Advertisements): an ad service, not rebuilt;
// it logs the video it would play.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Show() { Console.WriteLine("[Ad] video show"); }
	}
}
