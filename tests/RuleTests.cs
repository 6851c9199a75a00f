using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Harness
{
	[Fact]
	public void AttackHitsByModeAndDeleteAnswersByType()
	{
		GameObject go = new GameObject("Enemy");
		EnemyScript enemy = go.AddComponent<EnemyScript>();
		// hits[mode][hand] is the enemy hand that the hand hits.
		int[][] hits = { new[] { 1, 2, 0 }, new[] { 0, 1, 2 }, new[] { 2, 0, 1 } };
		for (int mode = 0; mode < 3; mode++)
		{
			CommonManager.Instance.setWinType(mode);
			for (int hand = 0; hand < 3; hand++)
			{
				for (int type = 0; type < 3; type++)
				{
					enemy.setType(type);
					Assert.Equal(hits[mode][hand] == type, enemy.Attack(hand));
				}
				enemy.setType(3);
				Assert.True(enemy.Attack(hand));
			}
		}

		Assert.Equal(-1, enemy.Delete(0));
		enemy.setType(1);
		Assert.Equal(0, enemy.Delete(1));
		Db.insertChara(2);
		Db.setCharaLevel(2, 4);
		CommonManager.Instance.setCharaNo(1);
		CommonManager.Instance.CharaReset();
		enemy.setType(4);
		Assert.True(enemy.Attack(2));
		Assert.Equal(4, enemy.Delete(2));
	}

	[Fact]
	public void LevelsFollowTheExperienceTable()
	{
		CommonManager common = CommonManager.Instance;
		Assert.Equal(1f, common.getLevel(0));
		Assert.Equal(2f + 5f / 11f, common.getLevel(10), 4);
		Assert.Equal(10f, common.getLevel(3000));
		Assert.Equal(10f, common.getLevel(99999));
		for (int level = 2; level <= 10; level++) { Assert.Equal(level, common.getLevel(common.getLevelToExp(level))); }
	}

	[Fact]
	public void RandomRangeLeavesOutTheNumberAndSpritesCoverTheRareOnes()
	{
		CommonManager common = CommonManager.Instance;
		HashSet<int> seen = new HashSet<int>(Enumerable.Range(0, 2000).Select(i => common.GetRandomRange(1, 8, 5)));
		Assert.Equal(new[] { 1, 2, 3, 4, 6, 7 }, seen.OrderBy(n => n));
		Assert.All(Enumerable.Range(0, 2000).Select(i => common.GetRandomRange(1, 64)), n => Assert.InRange(n, 1, 63));

		Assert.Equal("tohosd_3", common.GetSprite(1).name);
		Assert.Equal("tohosd_63", common.GetSprite(61).name);
		Assert.Equal("tohosd_rare1", common.GetSprite(62).name);
		Assert.Equal("tohosd_rare2", common.GetSprite(63).name);
		Assert.Null(common.GetSprite(0));
	}

	[Fact]
	public void ScoreRatingsBonusesAndMisses()
	{
		Load("play", 2f);
		PlayGUI gui = GameObject.Find("PlayGUI").GetComponent<PlayGUI>();
		foreach (string rating in new[] { "Perfect!", "Excellent!", "Great!", "Good", "" })
		{
			int val = rating == "Perfect!" ? 480 : rating == "Excellent!" ? 460 : rating == "Great!" ? 420 : rating == "Good" ? 320 : 200;
			gui.AddScore(val, 0, 0);
			string shown = rating == "" ? "text=200" : "text=<size=50>" + rating + "</size>\\n" + val;
			Assert.Contains(Engine.Show(), l => l.EndsWith(shown));
		}
		Engine.Wait(1f);
		Assert.Equal("1880", Text("TextScore"));
		gui.AddScore(100, 0, 0, 3);
		Engine.Wait(1.5f);
		Assert.Equal("2180", Text("TextScore"));

		while (Front() >= 3) { HitFront(); }
		int enemy = Front();
		float bar = Bar();
		TapHand((Hitting(enemy) + 1) % 3, 0.2f);
		Assert.InRange(bar - Bar(), 450f, 480f);
		bar = Bar();
		TapHand((Hitting(enemy) + 2) % 3, 0.2f);
		Assert.InRange(bar - Bar(), 0f, 30f);
		Engine.Wait(1f);
		bar = Bar();
		TapHand((Hitting(enemy) + 1) % 3, 0.2f);
		Assert.InRange(bar - Bar(), 450f, 480f);

		gui.gameObject.SendMessage("UpdateBar", -1000f);
		gui.gameObject.SendMessage("UpdateBar", -1000f);
		Engine.Wait(1f);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Log(), "voice_sokomade"));
	}

	[Fact]
	public void BestIsSavedOnlyWhenBeaten()
	{
		Db.setData("BEST", 500);
		CommonManager.Instance.setScore(300);
		Load("result", 2f);
		Assert.Equal(500, Db.getData("BEST"));
		Assert.Equal("500", Text("TextBest"));
		Assert.Equal("", Text("TextHighScore"));
	}

	[Fact]
	public void RankTextWithAndWithoutAnEarlierRank()
	{
		Db.setData("RANK", 5);
		RankingManager.Instance.MyRankList[RankingManager.RankingType.Ranking] = 3;
		Load("result");
		Assert.Equal("(5位→3位)", Text("TextRank"));
		Assert.Equal(3, Db.getData("RANK"));

		Load("result");
		Assert.Equal("(3位)", Text("TextRank"));

		Db.setData("RANK", 0);
		RankingManager.Instance.MyRankList[RankingManager.RankingType.Ranking] = 0;
		Load("result");
		Assert.Equal("(NEW)", Text("TextRank"));
		Assert.Equal(0, Db.getData("RANK"));
	}

	[Fact]
	public void ReviewPromptOnlyPastSevenPlaysWithANewBestAndNoReview()
	{
		CommonManager.Instance.setScore(100);
		CommonManager.Instance.setCharaNo(1);
		Db.setData("PLAYCOUNT", 6);
		Load("result", 2f);
		Assert.Null(GameObject.Find("ImageReview"));

		Db.setData("BEST", 0);
		Load("result", 2f);
		Assert.NotNull(GameObject.Find("ImageReview"));
		Click("OnReviewNG");
		Assert.Equal(1, Db.getData("REVIEW"));

		Db.setData("BEST", 0);
		Load("result", 2f);
		Assert.Null(GameObject.Find("ImageReview"));

		Db.setData("REVIEW", 0);
		Load("result", 2f);
		Assert.Null(GameObject.Find("ImageReview"));
	}

	[Fact]
	public void GiftChanceIsCappedAtAHundred()
	{
		CommonManager.Instance.setPresent(7);
		Load("result");
		UnityEngine.UI.Text chance = GameObject.Find("ButtonPresent").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>();
		Click("OnMovie");
		Engine.Wait(0.5f);
		Assert.Equal("100%", chance.text);
		Click("OnTwitterPlus");
		Engine.Wait(0.5f);
		Assert.Equal("100%", chance.text);
		Assert.Contains("シンプルルールの爽快じゃんけんバトル！", Log());
	}

	[Fact]
	public void TypeDataHelpers()
	{
		Assert.True(TypeData.ContainsKey<TypeData.StatusType>("ATK"));
		Assert.False(TypeData.ContainsKey<TypeData.StatusType>("atk"));
		Assert.Equal(TypeData.StatusType.DEF, TypeData.KeyToType<TypeData.StatusType>("DEF"));
		Assert.Equal(TypeData.StatusType.SPD, TypeData.KeyToType<TypeData.StatusType>("3"));
		Assert.Throws<ArgumentException>(() => TypeData.KeyToType<TypeData.StatusType>("MP"));
		Assert.Equal(TypeData.StatusType.ATK, TypeData.NoToType<TypeData.StatusType>(1));
		Assert.Equal(4, TypeData.GetTypeNum<TypeData.StatusType>());
	}

	[Fact]
	public void DatabaseCharacters()
	{
		Assert.Equal(-1f, Db.getCharaLevel(5));
		Assert.Equal(0, Db.getCharaRandom(1));
		Db.insertChara(5);
		Assert.Equal(1f, Db.getCharaLevel(5));
		Db.setCharaLevel(5, 4);
		Assert.Equal(4f, Db.getCharaLevel(5));
		Assert.All(Enumerable.Range(0, 20), i => Assert.Equal(5, Db.getCharaRandom(1)));

		Db.insertChara(9);
		CommonManager.Instance.setCharaNo(5);
		List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
		Db.getCharaList(list);
		Assert.Equal(new[] { new KeyValuePair<int, int>(1, 1), new KeyValuePair<int, int>(9, 1) }, list.OrderBy(p => p.Key));
	}

	[Fact]
	public void DatabaseValuesAndErrors()
	{
		Db.setData("NAME", "O'Neil");
		Assert.Equal("O'Neil", Db.getString("NAME"));
		Assert.Throws<SqliteException>(() => Db.setData("NOPE", 1));

		DataTable table = new DataTable();
		table.Columns.Add("NO");
		Assert.Throws<IndexOutOfRangeException>(() => table.AddRow(new object[] { 1, 2 }));
		table.AddRow(new object[] { 1 });
		Assert.Null(table[0]["EXP"]);
	}

	[Fact]
	public void PoolHandsOutReleasedInstancesOfTheSamePath()
	{
		PrefabPoolManager pool = PrefabPoolManager.Instance;
		GameObject text = pool.GetPrefab("Prefab/Text", Vector3.zero, Quaternion.identity);
		pool.ReleasePrefab(text);
		Assert.False(text.activeSelf);
		Assert.NotSame(text, pool.GetPrefab("Prefab/effect_gu", Vector3.zero, Quaternion.identity));
		Assert.Same(text, pool.GetPrefab("Prefab/Text", new Vector3(5f, 6f), Quaternion.identity));
		Assert.True(text.activeSelf);
		Assert.Equal(6f, text.transform.position.y);

		pool.ReleasePrefab(text);
		pool.ReleasePrefab(pool.GetPrefab("Prefab/Text", Vector3.zero, Quaternion.identity));
		Load("collect", 0.1f);
		GameObject again = pool.GetPrefab("Prefab/Text", Vector3.zero, Quaternion.identity);
		Assert.True(again != null);
		pool.ReleasePrefab(again);
		Assert.Same(again, pool.GetPrefab("Prefab/Text", Vector3.zero, Quaternion.identity));
	}
}
