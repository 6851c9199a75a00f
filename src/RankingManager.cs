/*
 * Keeps one ranking account and, for each board, the rank the service last returned. Awake sets
 * every RankingType to rank 0, meaning not yet fetched. SignUp creates the account only while the
 * id is 0, and ChangeName acts only after that. SendRanking sends the score, then stores the
 * returned rank.
 */
using UnityEngine;
using System.Collections.Generic;
using Kayac.Lobi.SDK;

public class RankingManager : SingletonMonoBehaviour<RankingManager>
{
	public enum RankingType
	{
		Ranking,
	}

	// 各ランキングの自分の順位。0は未取得
	public Dictionary<RankingType, int> MyRankList = new Dictionary<RankingType, int>();

	// 0 until the account is made.
	private int account_id = 0;

	void Awake()
	{
		if (this != Instance)
		{
			Destroy(this);
			return;
		}

		DontDestroyOnLoad(this.gameObject);

		foreach (RankingType type in System.Enum.GetValues(typeof(RankingType)))
		{
			MyRankList[type] = 0;
		}
	}

	//アカウント作成
	public void SignUp(string name)
	{
		if (account_id == 0)
		{
			account_id = RankingService.SignUp(name);
		}
	}

	//名前変更
	public void ChangeName(string name)
	{
		if (account_id != 0)
		{
			RankingService.ChangeName(account_id, name);
		}
	}

	//スコア送信
	public void SendRanking(RankingType type, int score)
	{
		RankingService.SendScore(account_id, type.ToString(), score);
		// The board is named after the enum member, so RankingType.Ranking sends to "Ranking".
		MyRankList[type] = RankingService.GetRank(account_id, type.ToString());
	}

	//ランキング表示
	public void ShowRanking()
	{
		LobiRankingBridge.PresentRanking();
	}
}
