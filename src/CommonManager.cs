using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class CommonManager : SingletonMonoBehaviour<CommonManager>
{
	public const int GU = 0;
	public const int TYOKI = 1;
	public const int PA = 2;
	public const int OMIKUJI = 3;
	public const int CHARA = 4;

	//手の状態
	public const int WIN = 0;
	public const int DRAW = 1;
	public const int LOSE = 2;

	public const int MAX_LEVEL = 10;

	const string URL_DEV_IOS = "https://developer.example/ios";
	const string URL_DEV_ANDROID = "https://developer.example/android";
	const string URL = "http://app.example/janken";
	const string URL_VINE = "https://video.example/janken";

	private Sprite[] sprites = null;

	private Sprite[] sprites_rare = new Sprite[2];

	private List<string> name_list = new List<string>();

	private float button_time = 0f;

	//キャラのリスト	
	private List<KeyValuePair<int, int>> chara_list = new List<KeyValuePair<int, int>>();
	private List<int> exp_list = new List<int>();

	private int win_type;

	private int score;

	private int rank;

	private int present;

	private int chara_no = 0;

	private int count;

	public void Awake()
	{
		Init();

		if (this != Instance)
		{
			Destroy(this);
			return;
		}

		//EXPリストを作る
		exp_list.Clear();
		int[] exp_table = { 5, 16, 54, 125, 306, 607, 1208, 2009, 3000 };
		for (int i = 0; i < exp_table.Length; i++)
		{
			exp_list.Add(exp_table[i]);
		}

		DontDestroyOnLoad(this.gameObject);
	}

	//開発者ページへ誘導
	public void Developer()
	{
		string url = URL_DEV_ANDROID;
#if UNITY_IPHONE
		url = URL_DEV_IOS;
#endif

		Application.OpenURL(url);
	}

	//ツイート
	public void Twitter(int val)
	{
		StartCoroutine(TwitterSS(val));
	}

	//案内する「#」
	string getKeyWord()
	{
		string[] tags = { "アプリ", "app", "indiegame", "indiedev", "gamedev", "ゲーム", "game", "東方project", "東方ゲーム", "indiegamedev", "無料", "無料ゲーム", "無料アプリ", "unity", "脳トレ", };

		int index = UnityEngine.Random.Range(0, tags.Length);

		string keyword = "#" + tags[index];

		return keyword;
	}

	IEnumerator TwitterSS(int val)
	{
		string text = string.Empty;
		string url = string.Empty;
		string texture_url = string.Empty;

		url = "\n#東方 " + this.getKeyWord() + "\n【Android/iOS】http://app.example/janken";

		text += "【東方じゃんけん録】";
		switch (val)
		{
		//advertise
		case -1:
			text += "\nシンプルルールの爽快じゃんけんバトル！";
			url += "\n" + URL_VINE;
			SocialConnector.Share(text, url);
			yield break;
		case 0:
			text += "\n" + score.ToString() + "点ゲット！現在" + rank.ToString() + "位！";
			Application.CaptureScreenshot("ss.png");
			yield return new WaitForSeconds(0.5f);
			texture_url = Application.persistentDataPath + "/ss.png";
			break;
		default:
			text += "\n「" + Instance.GetName(val) + "」ゲット！";
			Application.CaptureScreenshot("ss.png");
			yield return new WaitForSeconds(0.5f);
			texture_url = Application.persistentDataPath + "/ss.png";
			break;
		}

		
		SocialConnector.Share(text, url, texture_url);
	}


	//レビュー
	public void Review()
	{
		DataBaseManager.Instance.setData("REVIEW", 1);

		Application.OpenURL(URL);
	}

	//ランキング
	public void Ranking()
	{
		RankingManager.Instance.ShowRanking();
	}

	//リグルゲーム用のキャラリセット
	public void CharaReset()
	{
		DataBaseManager.Instance.getCharaList(this.chara_list);
	}

	public KeyValuePair<int, int> getChara()
	{
		return this.chara_list[UnityEngine.Random.Range(0, this.chara_list.Count)];
	}

	public int getCharaCount()
	{
		return this.chara_list.Count;
	}

	//各レベルに必要なexp
	public int getLevelToExp(int level)
	{
		return this.exp_list[level - 2];
	}

	//現在のレベルを取得する。
	public float getLevel(int total_exp)
	{
		//基本はレベル1
		float level = 1f;
		for (int i = 0; i < exp_list.Count; i++)
		{
			if (total_exp < exp_list[i])
			{
				if (level == 1) { level += (float)total_exp / exp_list[i]; }
				else { level += (float)(total_exp - exp_list[i - 1]) / (exp_list[i] - exp_list[i - 1]); }
				break;
			}
			//レベル繰り上がり。
			level++;
		}

		//最大レベルは10
		if (level > MAX_LEVEL) { level = MAX_LEVEL; }
		

		return level;
	}

	//ランキング設定
	public void setRank(int val)
	{
		rank = val;
	}

	public void setLevel(int no)
	{
	}

	public void setBar(RectTransform transform_bar, int max_size, float val)
	{
		transform_bar.sizeDelta = new Vector2(
			Mathf.Min(max_size, transform_bar.sizeDelta.x + val),
			transform_bar.sizeDelta.y
			);
	}

	public void setBarPercent(RectTransform transform_bar, int max_size, float val)
	{
		transform_bar.sizeDelta = new Vector2(max_size * val, transform_bar.sizeDelta.y);
	}

	//初期化
	void Init()
	{
		sprites = Resources.LoadAll<Sprite>("Image/tohosd");

		//名前を取得

		string[] strs = {"博麗 霊夢", "霧雨 魔理沙",  "ルーミア", "大妖精","チルノ","紅 美鈴",
																"小悪魔", "パチュリー・ノーレッジ", "十六夜 咲夜", "レミリア・スカーレット", "フランドール・スカーレット",
																"レティ・ホワイトロック", "橙", "アリス・マーガトロイド", "リリーホワイト", "リリカ・プリズムリバー",
																"メルラン・プリズムリバー", "ルナサ・プリズムリバー", "魂魄 妖夢", "西行寺 幽々子", "八雲 藍",
																"八雲 紫", "リグル・ナイトバグ", "ミスティア・ローレライ", "因幡 てゐ", "鈴仙・Ｕ・イナバ",
																"八意 永琳", "蓬莱山 輝夜", "上白沢 慧音", "藤原 妹紅", "伊吹 萃香", 
																"メディスン・メランコリー", "射命丸 文", "風見 幽香", "小野塚 小町", "四季映姫・ヤマザナドゥ",
																"秋 静葉", "秋 穣子", "鍵山 雛", "河城 にとり", "犬走 椛", 
																"東風谷 早苗", "八坂 神奈子", "洩矢 諏訪子", "永江 衣玖", "比那名居 天子",
																"キスメ", "黒谷 ヤマメ", "水橋 パルスィ", "星熊 勇儀", "古明地 さとり",
																"火焔猫 燐", "霊烏路 空", "古明地 こいし", "ナズーリン", "多々良 小傘",
																"雲居 一輪＆雲山", "村紗 水蜜", "寅丸 星", "聖 白蓮", "封獣 ぬえ"
																};
		
		name_list.Clear();
		for (int i = 0; i < strs.Length; i++)
		{
			name_list.Add(strs[i]);
		}
		sprites_rare[0] = Resources.Load<Sprite>("Image/tohosd_rare1");
		sprites_rare[1] = Resources.Load<Sprite>("Image/tohosd_rare2");
		name_list.Add("ゆっくりれいむ");
		name_list.Add("ゆっくりまりさ");

		button_time = 0f;
		

		score = 0;
		present = 0;
		win_type = 0;

		chara_no = 0;

		count = 0;
	}

	//じゃんけんカウント保存
	public void setCount(int val)
	{
		count = val;
	}
	public int getCount()
	{
		return count;
	}

	//スコア保存
	public void setScore(int val)
	{
		score = val;
	}
	public int getScore()
	{
		return score;
	}

	//今のおみくじ
	public void setPresent(int val)
	{
		present = val;
	}
	public int getPresent()
	{
		return present;
	}

	//今の手の状態
	public void setWinType(int val)
	{
		win_type = val;
	}
	public int getWinType()
	{
		return win_type;
	}

	//キャラ保存
	public void setCharaNo(int val)
	{
		chara_no = val;
	}
	public int getCharaNo()
	{
		return chara_no;
	}

	//ボタンチェック
	public bool IsButton(float val = 0.0f)
	{
		if (button_time > 0)
		{
			return true;
		}

		button_time = val;

		return false;
	}

	//ボタンおし無効
	public void NotButton()
	{
		button_time = 0f;
	}

	//---フェード用関数
	///<summary>X座標のみ変更		</summary>
	public void SetX(GameObject obj, float x)
	{
		obj.transform.localPosition = new Vector2(x, obj.transform.localPosition.y);
	}
	///<summary>Y座標のみ変更		</summary>
	public void SetY(GameObject obj, float y)
	{
		obj.transform.localPosition = new Vector2(obj.transform.localPosition.x, y);
	}
	///<summary>XY座標変更		</summary>
	public void SetXY(GameObject obj, float x, float y)
	{
		obj.transform.localPosition = new Vector2(x, y);
	}
	///<summary>X方向に移動		</summary>
	public void MoveToX(GameObject obj, float to_x, float time, float delay = 0f)
	{
		Hashtable hash_table = new Hashtable();

		hash_table.Add("x", to_x);
		hash_table.Add("time", time);
		hash_table.Add("isLocal", true);

		if (delay != 0f) { hash_table.Add("delay", delay); }

		iTween.MoveTo(obj, hash_table);
	}
	///<summary>X方向に移動		</summary>
	public void MoveFromToX(GameObject obj, float from_x, float to_x, float time, float delay = 0f)
	{
		SetX(obj, from_x);
		MoveToX(obj, to_x, time, delay);
	}

	///<summary>X方向に移動		</summary>
	public void MoveFromX(GameObject obj,float from_x, float time, float delay = 0f)
	{
		float init_x = obj.transform.localPosition.x;

		SetX(obj, from_x);
		MoveToX(obj, init_x, time, delay);
	}

	///<summary>Y方向に移動		</summary>
	public void MoveFromToY(GameObject obj, float from_y, float to_y, float time, float delay = 0f)
	{
		SetY(obj, from_y);
		MoveToY(obj, to_y, time, delay);
	}

	///<summary>Y方向に移動		</summary>
	public void MoveFromY(GameObject obj, float from_y, float time, float delay = 0f)
	{
		float init_y = obj.transform.localPosition.y;

		SetY(obj, from_y);
		MoveToY(obj, init_y, time, delay);
	}

	///<summary>Y方向に移動		</summary>
	public void MoveToY(GameObject obj, float to_y, float time, float delay = 0f, bool linear = false)
	{
		Hashtable hash_table = new Hashtable();

		hash_table.Add("y", to_y);
		hash_table.Add("time", time);
		hash_table.Add("isLocal", true);

		if (delay != 0f) { hash_table.Add("delay", delay); }

		if (linear) { hash_table.Add("EaseType", iTween.EaseType.linear); }

		iTween.MoveTo(obj, hash_table);
	}
	///<summary>移動		</summary>
	public void MoveToXY(GameObject obj, float to_x,float to_y, float time, float delay = 0f)
	{
		Hashtable hash_table = new Hashtable();

		hash_table.Add("x", to_x);
		hash_table.Add("y", to_y);
		hash_table.Add("time", time);
		hash_table.Add("isLocal", true);

		if (delay != 0f) { hash_table.Add("delay", delay); }

		iTween.MoveTo(obj, hash_table);
	}

	//右から全部移動して左に戻ってくる
	public void MoveRightToLeft(GameObject obj, float time, float delay = 0f)
	{
		//右から移動
		CommonManager.Instance.MoveToX(obj, 0f, time / 3f, delay);

		//元の位置に
		CommonManager.Instance.MoveToX(obj, -1080f, time / 3f, delay + time * 2 / 3);

	}

	//enemy分けるときに使ってる
	public void MoveCut(GameObject obj)
	{
		//切る
		obj.GetComponent<Image>().fillAmount = 0.5f;

		GameObject ins = Instantiate(Resources.Load("Prefab/Enemy") as GameObject);

		ins.GetComponent<Image>().sprite = obj.GetComponent<Image>().sprite;
		SetXY(ins, obj.transform.localPosition.x, obj.transform.localPosition.y);
		ins.transform.SetParent(obj.transform.root, false);

		ins.GetComponent<Image>().fillAmount = 0.5f;
		ins.GetComponent<Image>().fillOrigin = (int)Image.OriginHorizontal.Right;

		MoveToX(ins, 200f, 0.3f, 0f);
		Destroy(ins, 0.3f);

		MoveToX(obj, -200f, 0.3f, 0f);
	}

	///<summary>拡大縮小		</summary>		
	public void ScaleTo(GameObject obj, float to_scale, float time, float delay = 0f)
	{
		iTween.ScaleTo(obj, iTween.Hash("x", to_scale, "y", to_scale, "time", time, "delay", delay, "isLocal", true, "EaseType", iTween.EaseType.easeInOutQuad));
	}
	///<summary>拡大縮小		</summary>		
	public void ScaleFromTo(GameObject obj, float from_scale, float to_scale, float time, float delay = 0f)
	{
		obj.transform.localScale = new Vector2(from_scale, from_scale);

		ScaleTo(obj, to_scale, time, delay);
	}

	///<summary>拡大縮小		</summary>		
	public void ScaleDown(GameObject obj, float time, float delay = 0f)
	{
		iTween.ScaleTo(obj, iTween.Hash("x", 0f, "y", 0f, "time", time, "delay", delay, "isLocal", true, "EaseType", iTween.EaseType.linear));
	}

	///<summary>ボタンを押した時の拡大縮小	</summary>	
	public void ScaleButton(GameObject obj)
	{
		CommonManager.Instance.ScaleTo(obj, 1.1f, 0.2f, 0f);

		CommonManager.Instance.ScaleTo(obj, 1.0f, 0.1f, 0.2f);
	}

	//attack揺れ
	public void Shake(GameObject obj, float val, float time)
	{
		iTween.ShakePosition(obj, iTween.Hash("x", val, "y", val, "time", time));
	}

	/// <summary>おみくじ左右揺れてから元に戻る</summary>
	public void OmikujiShake(GameObject obj)
	{
		float shake_time = 0.2f;

		iTween.Stop(obj);

		iTween.RotateTo(obj, iTween.Hash("z", 40f, "time",shake_time, "isLocal", true, "EaseType", iTween.EaseType.linear));
		iTween.RotateTo(obj, iTween.Hash("z", 0, "time", shake_time,"delay", shake_time, "isLocal", true, "EaseType", iTween.EaseType.linear));
		iTween.RotateTo(obj, iTween.Hash("z", 40f, "time", shake_time, "delay", shake_time * 2, "isLocal", true, "EaseType", iTween.EaseType.linear));
		iTween.RotateTo(obj, iTween.Hash("z", 0, "time", shake_time, "delay", shake_time * 3, "isLocal", true, "EaseType", iTween.EaseType.linear));
	}

	//ウサギみたいに大きくなってから跳ねて戻る
	public void Jump(GameObject obj)
	{
		float init_y = obj.transform.localPosition.y;

		iTween.ScaleTo(obj, iTween.Hash("y", 0.8f, "x", 1.2f, "time", 0.2,"isLocal", true, "EaseType", iTween.EaseType.easeInOutQuad));

		MoveToY(obj, init_y + 40f, 0.5f, 0.2f);
		MoveToY(obj, init_y, 0.2f, 0.7f);

		iTween.ScaleTo(obj, iTween.Hash("y", 1f, "x", 1f, "time", 0.2f,"delay",0.2f, "isLocal", true, "EaseType", iTween.EaseType.easeInOutQuad));

	}

	//ループで拡大縮小する
	//ボタンを強調するときに使用
	public void ScaleLoop(GameObject obj, float val = 1.1f)
	{
		iTween.ScaleTo(obj, iTween.Hash("x", val, "y", val, "time", 0.6f,"isLocal", true, "LoopType", iTween.LoopType.pingPong));
	}

	public void RotateLoop(GameObject obj, bool reverse = false)
	{
		//スタート
		if (reverse)
		{
			obj.transform.localRotation = Quaternion.Euler(0f, 0f, 4f);
			iTween.RotateTo(obj, iTween.Hash("z", -4, "time", 2f, "isLocal", true, "EaseType", iTween.EaseType.linear, "LoopType", iTween.LoopType.pingPong));
		}
		else
		{
			obj.transform.localRotation = Quaternion.Euler(0f, 0f, -4f);
			iTween.RotateTo(obj, iTween.Hash("z", 4, "time", 2f, "isLocal", true, "EaseType", iTween.EaseType.linear, "LoopType", iTween.LoopType.pingPong));
		}
	}

	//確立計算
	public bool GetRandom(int num, int all)
	{

		if (UnityEngine.Random.Range(0, all) <= num-1)
		{
			return true;
		}

		return false;
	}

	//startからendまでの数字でnot以外をランダムで取得する
	public int GetRandomRange(int start, int end, int not = 0)
	{
		int rnd = start;
		if (start <= not && not <= end)
		{
			rnd = UnityEngine.Random.Range(start,end - 1);

			if (rnd >= not) { rnd += 1; }
		}
		else
		{
			rnd = UnityEngine.Random.Range(start, end);

		}
		return rnd;
	}

	//2dUI用の RayCast	
	public Collider2D getTouchCollider2D(float touch_x, float touch_y)
	{
		//座標に変換
		Vector2 tapPoint = Camera.main.ScreenToWorldPoint(new Vector2(touch_x, touch_y));

		return Physics2D.OverlapPoint(tapPoint);
	}

	//画像取得
	public Sprite GetSprite(int no)
	{
		if (no == 0)
		{
			return null;
		}

		if (no == 62)
		{
			return sprites_rare[0];
		}

		if (no == 63)
		{
			return sprites_rare[1];
		}

		return Array.Find(sprites, sprite => sprite.name.Equals("tohosd_" + (no + 2).ToString()));
	}

	//名前を取得	
	public string GetName(int no)
	{
		return name_list[no - 1];
	}

	//生成
	public GameObject GetPrefab(string prefabPath, Vector3 position, float del_time = 0f)
	{
		GameObject ins = PrefabPoolManager.Instance.GetPrefab(prefabPath, position, Quaternion.identity);

		//時間が指定されていたら
		if (del_time != 0f)
		{
			StartCoroutine(ReleasePrefabCoroutine(ins, del_time));
		}

		return ins;
	}

	//指定秒数後に消去
	public void ReleasePrefab(GameObject ins, float del_time)
	{
		StartCoroutine(ReleasePrefabCoroutine(ins, del_time));
	}

	private IEnumerator ReleasePrefabCoroutine(GameObject ins, float del_time)
	{
		yield return new WaitForSeconds(del_time);

		PrefabPoolManager.Instance.ReleasePrefab(ins);
	}

	private bool is_input_ok = false;

	public IEnumerator WaitInputOk()
	{
		while (!is_input_ok)
		{
			yield return null;
		}

		yield return new WaitForSeconds(0.5f);

		is_input_ok = false;
	}

	public void InputOk()
	{
		is_input_ok = true;
	}

	void Update()
	{
		if (button_time > 0)
		{
			button_time -= Time.deltaTime;

			if (button_time < 0f)
			{
				button_time = 0f;
			}
		}
		else
		{
			if (Input.GetKey(KeyCode.Escape))
			{
				if (Application.loadedLevelName == "title") { return; }
				button_time = 1f;
				FadeManager.Instance.LoadLevel("title", 0.2f);
			}

		}
	}
}
