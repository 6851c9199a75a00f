/*
 * Opens the ranking screen by calling the Java bridge class's static presentRanking method through
 * Unity's Android JNI wrapper.
 */
using UnityEngine;
namespace Kayac.Lobi.SDK
{
	public class LobiRankingBridge {
		/**
		 * ランキング表示処理。
		 */
		public static void PresentRanking() {
			// Android向けのランキング表示処理を呼び出す。
			using (AndroidJavaClass clazz = new AndroidJavaClass("com.kayac.lobi.sdk.ranking.unity.LobiRankingBridge")) {
				clazz.CallStatic("presentRanking");
			}
		}
	
	}

}
