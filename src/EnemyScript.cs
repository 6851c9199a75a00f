/*
 * Drives one on-screen target whose type is a rock-paper-scissors hand, an omikuji or a character.
 * setType must run first because type defaults to 0 (GU). For a character it draws a random entry
 * from CommonManager's list and shows that entry's level. Attack checks the player's hand against
 * the target and CommonManager's current win type. Delete then plays the exit animation and sound
 * and reports what was cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EnemyScript : MonoBehaviour
{
	//おみくじor手の種類
	private	int	type;

	//レベル
	private int level;

	private Text text_level;

	//player攻撃
	public bool Attack(int val)
	{
		// With WIN, GU beats TYOKI; with LOSE, GU beats PA; with DRAW, the hands must match.
		// Omikuji and character types fall to any hand, and a val outside 0 to 2 always misses.
		bool result = false;
		

		//キャラ
		switch(val)
		{
		//ぐーで攻撃
		case CommonManager.GU: if ((CommonManager.Instance.getWinType() == CommonManager.WIN && type == CommonManager.TYOKI) ||
					(CommonManager.Instance.getWinType() == CommonManager.LOSE && type == CommonManager.PA) ||
					(CommonManager.Instance.getWinType() == CommonManager.DRAW && type == CommonManager.GU)	||	
					type >= CommonManager.OMIKUJI) { result = true; }
				break;

		//きってで攻撃
		case CommonManager.TYOKI: if ((CommonManager.Instance.getWinType() == CommonManager.WIN && type == CommonManager.PA) ||
					(CommonManager.Instance.getWinType() == CommonManager.LOSE && type == CommonManager.GU) ||
					(CommonManager.Instance.getWinType() == CommonManager.DRAW && type == CommonManager.TYOKI)||
					type >= CommonManager.OMIKUJI) { result = true; }
				break;

		//ぱーで攻撃
		case CommonManager.PA: if ((CommonManager.Instance.getWinType() == CommonManager.WIN && type == CommonManager.GU) ||
					(CommonManager.Instance.getWinType() == CommonManager.LOSE && type == CommonManager.TYOKI) ||
					(CommonManager.Instance.getWinType() == CommonManager.DRAW && type == CommonManager.PA)	||
					type >= CommonManager.OMIKUJI) { result = true; }
				break;
		}

		//はずれ
		if (!result)
		{
			// Running tweens are stopped after the snap to (0,-50), so the shake starts from that
			// spot and does not mix with earlier moves.
			CommonManager.Instance.SetXY(this.gameObject, 0, -50);
			iTween.Stop(this.gameObject);
			CommonManager.Instance.Shake(this.gameObject, 0.2f, 1f);
		}
		return result;
	}
	
	//自分消していいよ
	public int Delete(int val)
	{
		//おみくじなら-１
		int result = 0;
		//じゃんけんの手によって消える方向が変わる
		switch(val)
		{
			// Only hand types fly off or get cut here; omikuji and character types are animated in
			// the next switch.
			case CommonManager.GU:
				//グー
				if(type < CommonManager.OMIKUJI){ CommonManager.Instance.MoveToXY(this.gameObject, 700f, 650f, 0.7f, 0f); }
				SoundManager.Instance.PlaySE(SoundManager.TYPE_SE_GU);
				break;
			case CommonManager.TYOKI:
				//きって
				if(type < CommonManager.OMIKUJI){ CommonManager.Instance.MoveCut(this.gameObject); }
				SoundManager.Instance.PlaySE(SoundManager.TYPE_SE_TYOKI);
				break;
			case CommonManager.PA:
				//パー
				if(type < CommonManager.OMIKUJI){ CommonManager.Instance.MoveToXY(this.gameObject, -700f, 650f, 0.7f, 0f); }
				SoundManager.Instance.PlaySE(SoundManager.TYPE_SE_PA);
				break;
		}

		//類似じゃんけん終わり
		switch(type)
		{
			case CommonManager.OMIKUJI://おみくじ
				// -1 marks an omikuji, a character returns its level, and a hand type returns 0.
				result = -1;

				CommonManager.Instance.ScaleTo(this.gameObject, 1f, 0.5f, 0f);
				CommonManager.Instance.MoveToXY(this.gameObject, -450f, 600f, 0.2f, 0f);
				break;
			case CommonManager.CHARA://キャラ
				result = level;
				CommonManager.Instance.ScaleButton(this.gameObject);
				break;
		}

		// The 0.3 s delay matches the life of MoveCut's split copy and lets the exit tweens start
		// first.
		Destroy(this.gameObject, 0.3f);
		
		return result;
	}

	//--イベント

	//種類決め
	public void	setType(int val)
	{
		type = val;

		switch (type)
		{
			case CommonManager.GU:		GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/enemy_gu");		break;
			case CommonManager.TYOKI:	GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/enemy_tyoki");		break;
			case CommonManager.PA:		GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/enemy_pa");		break;
			case CommonManager.OMIKUJI:	GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/enemy_omikuji");	break;
			case CommonManager.CHARA:
				// The list must not be empty, so CommonManager.CharaReset must fill it first.
				KeyValuePair<int, int> chara = CommonManager.Instance.getChara();
				GetComponent<Image>().sprite = CommonManager.Instance.GetSprite(chara.Key);
				level = chara.Value;
				Debug.Log("setType no=" + chara.Key + " level=" + level + "value=" + chara.Value);
				// The prefab needs a child named TextLevel with a Text component.
				text_level = (this.transform.FindChild("TextLevel").GetComponent("Text") as Text);
				text_level.text = level.ToString();
				break;
		}
	}
}
