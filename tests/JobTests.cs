using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class JobTests : Harness
{
	[Fact]
	public void TitleScreenStartsManagersAndShowsFavourite()
	{
		Db.insertChara(7);
		Db.setData("NO", 7);
		Engine.Start(folder);
		Engine.Wait(1f);

		string log = Log();
		Assert.Matches(@"\[Sound\] voice_title\d? 1", log);
		Assert.Contains("[Sound] bgm_title", log);
		Assert.Contains("[Ad] i-mobile Icon show", log);
		Assert.Contains("[Ad] AdMob banner show", log);
		Assert.Contains("sprite=tohosd_9", Shown("ImageChara1"));
		Assert.Contains("sprite=tohosd_3", Shown("ImageChara2"));
		Assert.Equal("InputFieldName (0, 0) text=名無し", Shown("InputFieldName"));
		Assert.NotNull(Shown("ButtonStart"));
	}

	[Fact]
	public void GiftBoxDrawsOnceADay()
	{
		Click("OnPresent");
		Engine.Wait(3f);

		string got = Text("TextGet");
		int no = Enumerable.Range(1, 63).Single(n => got == CommonManager.Instance.GetName(n) + "\nGET!");
		Assert.Equal(no == 1 ? "Lv.2" : "NEW!", Text("TextNew"));
		Assert.Equal(no == 1 ? 2f : 1f, Db.getCharaLevel(no));
		Assert.Equal(int.Parse(DateTime.Now.ToString("yyyyMMdd")), Db.getData("PLAYDATE"));

		Load("title");
		Assert.Null(Shown("ButtonPresent"));
	}

	[Fact]
	public void OptionsSwitchSoundsAndEscapeClosesThenQuits()
	{
		Click("OnOption");
		Engine.Wait(1f);
		Assert.Equal(1080f, GameObject.Find("GroupTitle").transform.localPosition.x);
		Assert.Contains("alpha=0.5", Shown("ImageAlpha"));

		Click("OnSe", 1);
		Click("OnBgm", 1);
		Click("OnVoice", 1);
		Assert.Equal(new[] { 0, 0, 0 }, new[] { Db.getData("SE"), Db.getData("BGM"), Db.getData("VOICE") });
		SoundManager.SoundVolume volume = SoundManager.Instance.volume;
		Assert.Equal(new[] { 0f, 0f, 0f }, new[] { volume.SE, volume.BGM, volume.Voice });
		Click("OnSe", 0);
		Assert.Equal(1, Db.getData("SE"));
		Assert.Equal(1f, volume.SE);

		Engine.Key(KeyCode.Escape);
		Engine.Wait(1f);
		Assert.Equal(0f, GameObject.Find("GroupTitle").transform.localPosition.x);
		Assert.False(Engine.Quitted);
		Engine.Key(KeyCode.Escape);
		Engine.Wait(0.1f);
		Assert.True(Engine.Quitted);
	}

	[Fact]
	public void NameIsSavedAndEmptyBecomesNanashi()
	{
		InputFieldName().text = "O'Neil";
		Click("OnName");
		Engine.Start(folder);
		Engine.Wait(0.1f);
		Assert.Equal("O'Neil", InputFieldName().text);

		InputFieldName().text = "";
		Click("OnName");
		Assert.Equal("名無し", Db.getString("NAME"));
		Assert.Equal("名無し", InputFieldName().text);
	}

	static UnityEngine.UI.InputField InputFieldName() { return GameObject.Find("InputFieldName").GetComponent<UnityEngine.UI.InputField>(); }

	[Fact]
	public void TutorialOpensOnFirstStartThenGoesToPlay()
	{
		Click("OnTutorial");
		Engine.Wait(1f);
		Assert.Equal(0f, GameObject.Find("ImageTutorial").transform.localPosition.x);
		Click("OnTutorialClose");
		Engine.Wait(1f);
		Assert.Equal(1080f, GameObject.Find("ImageTutorial").transform.localPosition.x);
		Assert.Equal("title", Application.loadedLevelName);

		Click("OnPlay");
		Engine.Wait(1f);
		Assert.Equal(1, Db.getData("PLAYCOUNT"));
		Assert.Equal(0f, GameObject.Find("ImageTutorial").transform.localPosition.x);
		Assert.Equal("title", Application.loadedLevelName);
		Click("OnTutorialClose");
		Engine.Wait(1f);
		Assert.Equal("play", Application.loadedLevelName);
	}

	[Fact]
	public void RoundHitsTheFrontEnemyAndRefillsTheQueue()
	{
		Load("play", 2f);
		Log();
		for (int i = 0; i < 10; i++) { HitFront(); }
		Engine.Wait(1f);

		string log = Log();
		Assert.Contains("[Sound] se_speedup", log);
		Assert.Equal(10, Engine.Show().Count(l => l.StartsWith("  Enemy(Clone) (0, ")));
		Assert.True(int.Parse(Text("TextScore")) > 0);
		Assert.Equal("10%", Text("TextPresent"));
		Assert.StartsWith("Lv.2", Text("TextLevel"));
	}

	[Fact]
	public void PauseFreezesTheRoundAndResumes()
	{
		Load("play", 2f);
		Click("OnStop");
		Assert.Equal("お休み", Text("TextMode"));
		Assert.DoesNotContain(Engine.Show(), l => l.Contains("Enemy(Clone)"));
		float bar = Bar();
		Engine.Wait(1f);
		Assert.Equal(bar, Bar());

		Engine.Wait(0.5f);
		Click("OnStop");
		Assert.Equal("勝って", Text("TextMode"));
		Assert.Contains(Engine.Show(), l => l.Contains("Enemy(Clone)"));
		Engine.Wait(0.5f);
		Assert.True(Bar() < bar);
	}

	[Fact]
	public void GameOverAsksTheNameSendsTheScoreAndShowsTheResult()
	{
		Load("play", 2f);
		HitFront();
		Engine.Wait(17f);
		Assert.NotNull(GameObject.Find("ImageName"));
		GameObject.Find("InputFieldName").GetComponent<UnityEngine.UI.InputField>().text = "Alice";
		Click("OnNameOk");
		Engine.Wait(5f);

		string log = Log();
		Assert.Single(Regex.Matches(log, "voice_sokomade"));
		Assert.Contains("[Sound] se_bonus", log);
		Assert.Equal("result", Application.loadedLevelName);
		Assert.Equal("Alice", Db.getString("NAME"));
		Assert.Equal(1, Db.getCharaExp(1));
		Assert.Equal("(NEW→1位)", Text("TextRank"));
		Assert.Equal(1, Db.getData("RANK"));
		Assert.Equal(Text("TextScore"), Db.getData("BEST").ToString());
	}

	[Fact]
	public void ResultShowsScoreBestLevelAndCountsThePlay()
	{
		CommonManager.Instance.setScore(500);
		CommonManager.Instance.setCharaNo(1);
		Load("result", 2f);

		Assert.Equal("500", Text("TextScore"));
		Assert.Equal("500", Text("TextBest"));
		Assert.Equal("更新!", Text("TextHighScore"));
		Assert.Equal(500, Db.getData("BEST"));
		Assert.Equal("(NEW)", Text("TextRank"));
		Assert.Equal("Lv.1", Text("TextLevel"));
		Assert.Equal(1, Db.getData("PLAYCOUNT"));
	}

	[Fact]
	public void ResultGiftDrawWinsWithTheMovieBonus()
	{
		CommonManager.Instance.setPresent(4);
		Load("result", 1.5f);
		UnityEngine.UI.Text chance = GameObject.Find("ButtonPresent").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>();
		Assert.Equal("40%", chance.text);
		Click("OnMovie");
		Engine.Wait(0.5f);
		Assert.Contains("[Ad] video show", Log());
		Assert.Equal("100%", chance.text);

		Click("OnPresent");
		Engine.Wait(3f);
		string got = Text("TextGet");
		int no = Enumerable.Range(1, 63).Single(n => got == CommonManager.Instance.GetName(n) + "\nGET!");
		Assert.NotEqual(-1f, Db.getCharaLevel(no));
	}

	[Fact]
	public void CollectionShowsChoosesAndPagesCharacters()
	{
		Db.insertChara(5);
		Load("collect");
		Assert.Equal("2/63", Text("TextComp"));

		Engine.Tap("Charactor2");
		Engine.Wait(0.5f);
		Assert.Equal(new[] { "No.1", "博麗 霊夢", "Lv.1" }, new[] { Text("TextNo"), Text("TextName"), Text("TextLevel") });
		Click("OnNext");
		Assert.Equal("No.5", Text("TextNo"));
		Click("OnPrev");
		Assert.Equal("No.1", Text("TextNo"));
		Click("OnSelect");
		Engine.Wait(1.2f);
		Assert.Equal(1, Db.getData("NO"));
		Click("OnClose");
		Engine.Wait(0.5f);

		Engine.Tap("Charactor1");
		Engine.Wait(1.2f);
		Assert.Equal(0, Db.getData("NO"));
		Click("OnTitle");
		Engine.Wait(1f);
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void RankingBoardOpens()
	{
		Click("OnRanking");
		Assert.Contains("[Java] com.kayac.lobi.sdk.ranking.unity.LobiRankingBridge.presentRanking", Log());
	}

	[Fact]
	public void SharePostsScoreRankAndScreenshot()
	{
		CommonManager.Instance.setScore(700);
		RankingManager.Instance.MyRankList[RankingManager.RankingType.Ranking] = 2;
		Load("result");
		Click("OnTwitter");
		Engine.Wait(1f);

		string log = Log();
		Assert.Contains("700点ゲット！現在2位！", log);
		Assert.Contains("[Share] image " + Application.persistentDataPath + "/ss.png exists", log);
	}

	[Fact]
	public void ReviewAndDeveloperPagesOpen()
	{
		Click("OnReview");
		Engine.Wait(0.3f);
		Click("OnDeveloper");
		string log = Log();
		Assert.Equal(1, Db.getData("REVIEW"));
		Assert.Contains("[URL] http://app.example/janken", log);
		Assert.Contains("[URL] https://developer.example/android", log);
	}

	[Fact]
	public void AdsShowByScreenAndPlayCount()
	{
		Assert.Contains("[Ad] AdMob banner show", Log());
		Click("OnGame");
		Assert.Contains("[Ad] i-mobile full screen show YOUR_WALL_SPOT_ID", Log());

		Load("play", 0.5f);
		string log = Log();
		Assert.Matches(@"i-mobile view \d+ hide", log);
		Assert.Contains("[Ad] AdMob banner hide", log);

		Db.setData("PLAYCOUNT", 2);
		Load("result", 2f);
		log = Log();
		Assert.Matches(@"i-mobile view \d+ show", log);
		Assert.Contains("[Ad] AdMob banner show", log);
		Assert.Contains("[Ad] AdMob interstitial show", log);

		Db.setData("PLAYCOUNT", 5);
		Load("result", 2f);
		log = Log();
		Assert.Contains("[Ad] i-mobile full screen show YOUR_INTERSTITIAL_SPOT_ID", log);
		Assert.DoesNotContain("AdMob interstitial", log);
	}

	[Fact]
	public void ScreensChangeThroughTheFade()
	{
		Click("OnCollect");
		Engine.Wait(0.4f);
		float alpha = float.Parse(Regex.Match(Shown("ImageFade"), @"alpha=([\d.]+)").Groups[1].Value);
		Assert.InRange(alpha, 0.01f, 0.99f);
		Engine.Wait(1f);
		Assert.Equal("collect", Application.loadedLevelName);
		Assert.Null(Shown("ImageFade"));

		Engine.Key(KeyCode.Escape);
		Engine.Wait(1f);
		Assert.Equal("title", Application.loadedLevelName);

		Load("play", 2f);
		Click("OnPlay");
		Engine.Wait(1f);
		Assert.Equal("play", Application.loadedLevelName);
		Click("OnTitle");
		Engine.Wait(1f);
		Assert.Equal("title", Application.loadedLevelName);

		Log();
		Click("OnReset");
		Engine.Wait(0.5f);
		Assert.Equal("title", Application.loadedLevelName);
		Assert.Contains("[Ad] AdMob banner show", Log());
		Assert.Equal(1, DataBaseManager.Instance.getData("SE"));
	}
}
