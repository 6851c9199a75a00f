/*
 * Drives the result screen. Start runs Init, which records the play, finds scene objects by name,
 * counts up the score and best, shows the rank change and sets up the gift button. Init then
 * starts LevelUp, which shows the character's experience bar, pops in the navigation buttons and
 * may show a review prompt or an interstitial ad. The gift button starts the Present coroutine,
 * which rolls using the chance held in present, grants or levels a character in the database and
 * shows the result panel. The button handlers and Update use the fields that Init fills, so Init
 * must run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Each button handler first calls IsButton with an interval and returns early when it reports
/// true, which skips both the sound and the action.
/// </summary>
public class ResultGUI : MonoBehaviour {

	private GameObject image_present;
	private GameObject image_charactor;
	private GameObject image_chara;
	private GameObject image_review;
	private GameObject image_review_chara;
	private GameObject image_exp;
	private RectTransform transform_exp;
	private GameObject button_present;
	private GameObject button_movie;
	private GameObject button_twitter_plus;
	private GameObject button_game;
	private GameObject button_review;
	private GameObject button_ranking;
	private GameObject button_twitter;
	private GameObject button_title;
	private GameObject button_retry;

	private Text text_best;
	private Text text_high_score;
	private Text text_score;
	private Text text_rank;
	private Text text_get;
	private Text text_new;
	private Text text_present;
	private Text text_level;

	/// <summary>
	/// Gift chance in tenths. It is read from CommonManager in Init, raised by the movie (+6) and
	/// tweet (+4) buttons and capped at 10. UpdatePresent shows it times ten as a percent, and at
	/// 10 the draw needs no roll.
	/// </summary>
	private int present;
	/// <summary>
	/// The character used in the play, set in Init. LevelUp uses it for experience, and it is
	/// passed to GetRandomRange in the draw.
	/// </summary>
	private int chara_no = 0;
	/// <summary>
	/// The character won by the last draw, which OnTwitter passes on. It is reset to 0 when the
	/// gift panel closes.
	/// </summary>
	private int get_no = 0;

	//ボタン：ゲーム
	public void OnGame(){
		if (SingletonMonoBehaviour< CommonManager >.Instance.IsButton (0.2f)) {
			return;
		}

		SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_BUTTON);

		SingletonMonoBehaviour< ImobileManager >.Instance.ShowWall ();
	}

	//ボタン：レビュー
	public void OnReview(){

		if (SingletonMonoBehaviour< CommonManager >.Instance.IsButton (0.2f)) {
			return;
		}

		SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_BUTTON);
		SingletonMonoBehaviour< CommonManager >.Instance.Review();
	}

	//ボタン：ランキング
	public void OnRanking(){

		if (SingletonMonoBehaviour< CommonManager >.Instance.IsButton (0.2f)) {
			return;
		}

		SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_BUTTON);
		SingletonMonoBehaviour< RankingManager >.Instance.ShowRanking();
	}

	//ボタン：プレイ
	public void OnPlay(){

		if (SingletonMonoBehaviour< CommonManager >.Instance.IsButton (0.2f)) {
			return;
		}

		SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_BUTTON);
		SingletonMonoBehaviour< FadeManager >.Instance.LoadLevel ("play", 0.2f);
	}

	//ボタン：タイトル
	public void OnTitle(){

		if (SingletonMonoBehaviour< CommonManager >.Instance.IsButton (0.2f)) {
			return;
		}

		SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_CLOSE);
		SingletonMonoBehaviour< FadeManager >.Instance.LoadLevel ("title", 0.2f);
	}

	//ボタン：プレゼント
	public void OnPresent(){

		// The 2.5 second interval is longer than the waits in Present before its result shows,
		// which add up to 0.5 + 0.8 + 0.5 + 0.4 = 2.2 seconds.
		if (SingletonMonoBehaviour< CommonManager >.Instance.IsButton (2.5f)) {
			return;
		}
		
		StartCoroutine(Present());
		// The boost buttons are hidden as the draw starts, so present cannot be raised while the
		// roll is still pending.
		button_movie.SetActive (false);
		button_twitter_plus.SetActive (false);
	}

	//ボタン：動画で確率アップ
	public void OnMovie(){

		if (SingletonMonoBehaviour< CommonManager >.Instance.IsButton (0.2f)) {
			return;
		}

		// The value is capped at 10. For example, present 7 becomes 13, then 10, which shows as
		// 100%. Init labels this button with Mathf.Min(10 - present, 6) so the label matches the
		// real gain.
		present += 6;
		if (present > 10) {
			present = 10;
		}

		SingletonMonoBehaviour< AdmobManager >.Instance.ShowMovieAd ();
		// The label counts up from the value getPresent returns to the new present through
		// UpdatePresent. The raised chance is kept only in the present field here.
		iTween.ValueTo(gameObject, iTween.Hash("from", SingletonMonoBehaviour< CommonManager >.Instance.getPresent (), "to", present, "time", 0.2f, "onUpdate", "UpdatePresent"));
		button_movie.SetActive (false);
		SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_PRESENT);
	}

	//ボタン：ツイートで確率アップ
	public void OnTwitterPlus(){

		if (SingletonMonoBehaviour< CommonManager >.Instance.IsButton (0.2f)) {
			return;
		}

		// Same cap as OnMovie with a +4 step: present 8 becomes 12, then 10.
		present += 4;
		if (present > 10) {
			present = 10;
		}

		iTween.ValueTo(gameObject, iTween.Hash("from", SingletonMonoBehaviour< CommonManager >.Instance.getPresent (), "to", present, "time", 0.2f, "onUpdate", "UpdatePresent"));
		button_twitter_plus.SetActive (false);
		SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_PRESENT);
		// Passes -1 rather than a character number, unlike OnTwitter, which passes get_no.
		SingletonMonoBehaviour< CommonManager >.Instance.Twitter (-1);
	}

	//ボタン：ツイート
	public void OnTwitter(){

		if (SingletonMonoBehaviour< CommonManager >.Instance.IsButton (0.2f)) {
			return;
		}

		// get_no is 0 if nothing was won or the gift panel was already closed.
		SingletonMonoBehaviour< CommonManager >.Instance.Twitter (get_no);
	}

	/// <summary>
	/// The draw sequence started by OnPresent. The gift button drops, shakes and is destroyed, then
	/// a roll decides between granting a character and playing the miss effects.
	/// </summary>
	IEnumerator Present(){
		SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_FON);
		SingletonMonoBehaviour< CommonManager >.Instance.MoveToY (button_present, -90, 0.5f);
		yield return new WaitForSeconds(0.5f);

		SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_SYAKA);
		SingletonMonoBehaviour< CommonManager >.Instance.OmikujiShake (button_present);
		Destroy(Instantiate (Resources.Load<GameObject>("Prefab/effect_omikuji")), 3);
		yield return new WaitForSeconds(0.8f);

		Destroy (button_present);
		yield return new WaitForSeconds(0.5f);
		
		// A present of 10 or more wins without a roll. Otherwise GetRandom is given present * 10 +
		// 5 and 100, so present 3 passes 35 and 100.
		if (present >= 10 || SingletonMonoBehaviour< CommonManager >.Instance.GetRandom (present * 10 + 5, 100)) {
			yield return new WaitForSeconds(0.2f);
			// Picks with range 1 to 64, passing chara_no as the third argument. A pick of 62 or
			// above is picked again when GetRandom(1, 2) is true, and the second pick stands
			// whatever it is.
			get_no = SingletonMonoBehaviour< CommonManager >.Instance.GetRandomRange (1, 64, chara_no);
			if (get_no >= 62 && SingletonMonoBehaviour< CommonManager >.Instance.GetRandom(1, 2)){
				get_no = SingletonMonoBehaviour< CommonManager >.Instance.GetRandomRange (1, 64, chara_no);
			}
			float chara_level = SingletonMonoBehaviour< DataBaseManager >.Instance.getCharaLevel(get_no);

			// A level of -1 means the character is not stored yet, so it is inserted. Below
			// MAX_LEVEL the level is raised by one, and at MAX_LEVEL the database is left
			// unchanged.
			if (chara_level == -1){
				SingletonMonoBehaviour< DataBaseManager >.Instance.insertChara (get_no);
			} else if (chara_level < CommonManager.MAX_LEVEL){
				SingletonMonoBehaviour< DataBaseManager >.Instance.setCharaLevel (get_no, (int)(chara_level + 1));
			}

			yield return new WaitForSeconds(0.2f);
			SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_GET);
			image_present.SetActive (true);
			SingletonMonoBehaviour< CommonManager >.Instance.ScaleFromTo (image_present, 0, 1, 0.5f);
			SingletonMonoBehaviour< CommonManager >.Instance.ScaleLoop (text_new.gameObject, 1.1f);

			// chara_level still holds the value read before the database write, so this branch
			// matches the one taken above.
			if (chara_level == -1){
				text_new.text = "NEW!";
				SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_GET_NEW);
				
				// Numbers of 62 and above play a different get voice, using the same bound as the
				// second pick.
				if(62 <= get_no){
					SingletonMonoBehaviour< SoundManager >.Instance.PlayVoice(SoundManager.TYPE_VOICE_GEKIRARE_GET, 0.3f);
				} else {
					SingletonMonoBehaviour< SoundManager >.Instance.PlayVoice(SoundManager.TYPE_VOICE_CHARA_GET, 0.3f);
				}
			} else if (chara_level < CommonManager.MAX_LEVEL){
				// Only the local copy is incremented, so the label shows the level just stored: a
				// read of 3 displays Lv.4.
				chara_level++;
				text_new.color = new Color(0.6f, 0.6f, 1);
				text_new.text = "Lv." + ((int)chara_level).ToString();
				SingletonMonoBehaviour< SoundManager >.Instance.PlayVoice(SoundManager.TYPE_VOICE_LEVELUP, 0.3f);
				Destroy (Instantiate (Resources.Load<GameObject>("Prefab/effect_levelup"), new Vector2(image_present.transform.position.x, image_present.transform.position.y), Quaternion.identity), 1.2f);
			} else {
				text_new.color = new Color(0.6f, 0.6f, 1);
				text_new.text = "Lv." + ((int)chara_level).ToString();
			}

			image_charactor.GetComponent<Image>().sprite = SingletonMonoBehaviour< CommonManager >.Instance.GetSprite (get_no);
			text_get.text = SingletonMonoBehaviour< CommonManager >.Instance.GetName (get_no) + "\nGET!";
			SingletonMonoBehaviour< CommonManager >.Instance.Jump (image_charactor);
			SingletonMonoBehaviour< CommonManager >.Instance.RotateLoop (image_charactor, false);
			Destroy (Instantiate (Resources.Load<GameObject>("Prefab/effect_sing")), 3);
		} else {
			// Miss path: the longer wait (0.4 instead of 0.2 + 0.2) keeps both outcomes on the
			// same timing.
			yield return new WaitForSeconds(0.4f);
			SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_MISS);
			SingletonMonoBehaviour< SoundManager >.Instance.PlaySE(SoundManager.TYPE_SE_NOGET);
			Destroy (Instantiate (Resources.Load<GameObject>("Prefab/effect_noget")), 2);
		}
	}

	//ボタン：プレゼントを閉じる
	public void OnClosePresent(){
		SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_CLOSE);
		// Clearing get_no makes a later tweet pass 0 instead of the last character won.
		get_no = 0;
		
		SingletonMonoBehaviour< CommonManager >.Instance.ScaleDown (image_present, 0.1f);
	}

	//ボタン：レビューに行く
	public void OnReviewOk(){
		SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_BUTTON);
		SingletonMonoBehaviour< CommonManager >.Instance.InputOk ();
		SingletonMonoBehaviour< CommonManager >.Instance.Review();
	}

	//ボタン：レビューしない
	public void OnReviewNG(){
		SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_CLOSE);
		SingletonMonoBehaviour< CommonManager >.Instance.InputOk ();
		// Writing REVIEW as 1 stops LevelUp from showing the prompt again, because LevelUp
		// requires getData("REVIEW") == 0. OnReviewLater writes nothing, so the prompt can return.
		SingletonMonoBehaviour< DataBaseManager >.Instance.setData ("REVIEW", 1);
	}

	//ボタン：あとでレビュー
	public void OnReviewLater(){
		SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_CLOSE);
		SingletonMonoBehaviour< CommonManager >.Instance.InputOk ();
	}

	void UpdateBest(int best){
		text_best.text = best.ToString ();
	}

	void UpdateScore(int score){
		text_score.text = score.ToString ();
	}

	void UpdatePresent(int val){
		// val is in tenths, so 3 shows as 30%.
		text_present.text = (val * 10).ToString() + "%";
	}

	public void Init(){
		// The play count is incremented and stored before anything else. LevelUp receives it to
		// time the review prompt and the interstitials.
		int play_count = SingletonMonoBehaviour< DataBaseManager >.Instance.getData ("PLAYCOUNT") + 1;
	    SingletonMonoBehaviour< DataBaseManager >.Instance.setData ("PLAYCOUNT", play_count);

		SingletonMonoBehaviour< ImobileManager >.Instance.ShowBannerAd ();
		SingletonMonoBehaviour< AdmobManager >.Instance.ShowBannerAd ();

		//ハイスコア関連
		int best = SingletonMonoBehaviour< DataBaseManager >.Instance.getData ("BEST");
		int score = SingletonMonoBehaviour< CommonManager >.Instance.getScore ();
		
		text_high_score = GameObject.Find ("TextHighScore").GetComponent<Text> ();
		text_best = GameObject.Find ("TextBest").GetComponent<Text> ();
		
		text_best.text = best.ToString ();

		bool is_best = false;
		// A new best is stored at once, while the shown best counts up from the old value after a
		// 1 second delay.
		if (score > best) {
			is_best = true;
			text_high_score.text = "更新!";
			
			SingletonMonoBehaviour< CommonManager >.Instance.ScaleLoop (text_high_score.gameObject, 1.1f);
			iTween.ValueTo(gameObject, iTween.Hash("from", best, "to", score, "time", 0.5f, "delay", 1f, "onUpdate", "UpdateBest"));
			
			SingletonMonoBehaviour< DataBaseManager >.Instance.setData("BEST", score);
			SingletonMonoBehaviour< SoundManager >.Instance.PlayVoice(SoundManager.TYPE_VOICE_BEST, 0);
		} else {
			SingletonMonoBehaviour< SoundManager >.Instance.PlayVoice(SoundManager.TYPE_VOICE_RESULT, 0);
		}
		
		text_score = GameObject.Find ("TextScore").GetComponent<Text> ();
		text_score.text = "0";
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", score, "time", 0.5f, "delay", 1f, "onUpdate", "UpdateScore"));
		
		text_rank = GameObject.Find("TextRank").GetComponent<Text>();
		int pre_rank = SingletonMonoBehaviour< DataBaseManager >.Instance.getData("RANK");
		int now_rank = SingletonMonoBehaviour< RankingManager >.Instance.MyRankList[RankingManager.RankingType.Ranking];
		SingletonMonoBehaviour< CommonManager >.Instance.setRank(now_rank);
		text_rank.text = string.Empty;
		// A pre_rank of 0 or less shows NEW. RANK is stored only when now_rank is positive and
		// differs, so pre 12 and now 8 gives (12位→8位), and pre 0 with now 0 gives (NEW).
		if (pre_rank <= 0){
			text_rank.text += "(NEW";
		} else {
			text_rank.text += "(" + pre_rank.ToString() + "位";
		}
		
		if (now_rank > 0 && pre_rank != now_rank){
			text_rank.text += "→" + now_rank.ToString() + "位";
			SingletonMonoBehaviour< DataBaseManager >.Instance.setData ("RANK", now_rank);
		}
		
		text_rank.text += ")";
		
		image_present = GameObject.Find ("ImagePresent");
		image_charactor = GameObject.Find ("ImageCharactor");
		
		text_get = GameObject.Find ("TextGet").GetComponent<Text> ();
		text_new = GameObject.Find ("TextNew").GetComponent<Text> ();
		text_level = GameObject.Find ("TextLevel").GetComponent<Text> ();
		
		image_exp = GameObject.Find ("ImageExp");
		transform_exp = GameObject.Find ("ImageBar").GetComponent<RectTransform> ();
		
		// The gift result panel starts hidden. Present activates it and scales it in.
		image_present.SetActive (false);

		button_present = GameObject.Find ("ButtonPresent");
		present = SingletonMonoBehaviour< CommonManager >.Instance.getPresent ();
		text_present = button_present.transform.FindChild ("Text").GetComponent<Text> ();

		text_present.text = "0%";

		button_movie = GameObject.Find ("ButtonMovie");
		button_twitter_plus = GameObject.Find ("ButtonTwitterPlus");

		image_chara = GameObject.Find ("ImageChara");
		chara_no = SingletonMonoBehaviour< CommonManager >.Instance.getCharaNo ();
		image_chara.GetComponent<Image> ().sprite = SingletonMonoBehaviour< CommonManager >.Instance.GetSprite (chara_no);
		SingletonMonoBehaviour< CommonManager >.Instance.MoveFromX (image_chara, -800, 0.5f);
		SingletonMonoBehaviour< CommonManager >.Instance.RotateLoop (image_chara, false);

		SingletonMonoBehaviour< CommonManager >.Instance.MoveFromX (image_exp, -800, 0.5f);

		image_review_chara = GameObject.Find ("ImageReviewChara");
		image_review = GameObject.Find ("ImageReview");
		image_review.SetActive (false);

		// All three gift buttons start inactive, and the block below re-enables them only when
		// present is nonzero.
		button_present.SetActive (false);
		button_movie.SetActive (false);
		button_twitter_plus.SetActive (false);

		//リトライ等のボタン
		button_game = GameObject.Find ("ButtonGame");
		button_review = GameObject.Find ("ButtonReview");
		button_ranking = GameObject.Find ("ButtonRanking");
		button_twitter = GameObject.Find ("ButtonTwitter");
		button_title = GameObject.Find ("ButtonTitle");
		button_retry = GameObject.Find ("ButtonRetry");
		// The navigation buttons start at zero scale, and LevelUp scales them in one by one.
		button_game.transform.localScale = Vector3.zero;
		button_review.transform.localScale = Vector3.zero;
		button_ranking.transform.localScale = Vector3.zero;
		button_twitter.transform.localScale = Vector3.zero;
		button_title.transform.localScale = Vector3.zero;
		button_retry.transform.localScale = Vector3.zero;

		// With present 0 the gift button stays inactive, so Present cannot start. Below 10,
		// GetRandom(1, 2) decides whether a boost is offered, then GetRandom(2, 3) chooses the
		// movie or the tweet button.
		if (present == 0) {
		} else {
			button_present.SetActive(true);
			if (present < 10 && SingletonMonoBehaviour< CommonManager >.Instance.GetRandom(1, 2)){
				if (SingletonMonoBehaviour< CommonManager >.Instance.GetRandom (2, 3)){
					button_movie.SetActive(true);
					SingletonMonoBehaviour< CommonManager >.Instance.RotateLoop (button_movie, false);
					SingletonMonoBehaviour< CommonManager >.Instance.MoveFromX (button_movie, 800, 0.5f, 1);
					// The label shows the gain after the cap: present 7 gives Mathf.Min(3, 6) = 3,
					// shown as +30%.
					button_movie.transform.FindChild ("Text").GetComponent<Text>().text = "+" + Mathf.Min(10 - present, 6).ToString () + "0%";
				} else {
					button_twitter_plus.SetActive(true);
					SingletonMonoBehaviour< CommonManager >.Instance.RotateLoop (button_twitter_plus, false);
					SingletonMonoBehaviour< CommonManager >.Instance.MoveFromX (button_twitter_plus, 800, 0.5f, 1);
					button_twitter_plus.transform.FindChild ("Text").GetComponent<Text>().text = "+" + Mathf.Min(10 - present, 4).ToString () + "0%";
				}
			}
			// The gift button drops in from a local y of 1200 with a bounce, while its label
			// counts up from 0% to the chance.
			iTween.MoveFrom (button_present, iTween.Hash("y", 1200, "islocal", true, "time", 1f, "delay", 0.5f, "EaseType", iTween.EaseType.easeOutBounce));
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", present, "time", 0.5f, "onUpdate", "UpdatePresent"));
		}
		
		// This runs even when button_present was left inactive.
		SingletonMonoBehaviour< CommonManager >.Instance.ScaleLoop (button_present, 1.1f);
		StartCoroutine (LevelUp(is_best, play_count));

		//BGM
		SingletonMonoBehaviour< SoundManager >.Instance.PlayBGM (SoundManager.TYPE_BGM_RESULT);
	}

	IEnumerator LevelUp(bool is_best, int play_count){
		// The level comes from chara_no's stored experience, and its fractional part sets the bar,
		// with 220 passed as well. For example, 4.25 shows Lv.4 with a quarter bar, and MAX_LEVEL
		// or above shows a full bar.
		int exp = SingletonMonoBehaviour< DataBaseManager >.Instance.getCharaExp (chara_no);
		float f_level = SingletonMonoBehaviour< CommonManager >.Instance.getLevel (exp);
		int level = (int)f_level;
		if (level >= CommonManager.MAX_LEVEL) {
			SingletonMonoBehaviour< CommonManager >.Instance.setBarPercent (transform_exp, 220, 1);
		} else {
			SingletonMonoBehaviour< CommonManager >.Instance.setBarPercent (transform_exp, 220, f_level - level);
		}
		text_level.text = "Lv." + level.ToString ();
		
		yield return new WaitForSeconds (0.4f);

		// The last argument staggers the pop-in from 0.4 to 0.8 seconds, and title and retry share
		// 0.8.
		SingletonMonoBehaviour< CommonManager >.Instance.ScaleFromTo (button_game, 0, 1, 0.2f, 0.4f);
		SingletonMonoBehaviour< CommonManager >.Instance.ScaleFromTo (button_review, 0, 1, 0.2f, 0.5f);
		SingletonMonoBehaviour< CommonManager >.Instance.ScaleFromTo (button_ranking, 0, 1, 0.2f, 0.6f);
		SingletonMonoBehaviour< CommonManager >.Instance.ScaleFromTo (button_twitter, 0, 1, 0.2f, 0.7f);
		SingletonMonoBehaviour< CommonManager >.Instance.ScaleFromTo (button_title, 0, 1, 0.2f, 0.8f);
		SingletonMonoBehaviour< CommonManager >.Instance.ScaleFromTo (button_retry, 0, 1, 0.2f, 0.8f);
		
		//レビュー誘導
		if (is_best && play_count > 7 && SingletonMonoBehaviour< DataBaseManager >.Instance.getData("REVIEW") == 0) {
			image_review.SetActive(true);
			SingletonMonoBehaviour< CommonManager >.Instance.MoveToY(image_review, -120, 0.5f);
			SingletonMonoBehaviour< CommonManager >.Instance.RotateLoop (image_review_chara, false);
			yield return StartCoroutine (SingletonMonoBehaviour< CommonManager >.Instance.WaitInputOk());
			SingletonMonoBehaviour< CommonManager >.Instance.MoveToY (image_review, 1920, 0.5f);
		} else if ((play_count - 3) % 6 == 0) {
			yield return new WaitForSeconds (0.8f);
			SingletonMonoBehaviour< AdmobManager >.Instance.ShowInterstitialAd ();
		} else if (play_count % 6 == 0) {
			yield return new WaitForSeconds (0.8f);
			SingletonMonoBehaviour< ImobileManager >.Instance.ShowInterstitial ();
		}
	}

	void Start () {
		Init ();
	}
	
	void Update(){
		// Each new touch is checked for a 2D collider, and touching the one tagged Player makes
		// the result character jump with a sound and an effect. When IsButton blocks the tap,
		// Update returns completely and skips the remaining touches and the Z key check.
		for (int i = 0; i < Input.touchCount; ++i) {
			if (Input.touches [i].phase == TouchPhase.Began) {
				float x = Input.touches [i].position.x;
				float y = Input.touches [i].position.y;
				
				Collider2D col = SingletonMonoBehaviour< CommonManager >.Instance.getTouchCollider2D(x, y);
				
				if (col == null) {
					Debug.Log ("null");
				} else if (col.tag == "Player") {
					if (SingletonMonoBehaviour< CommonManager >.Instance.IsButton (1f)) {
						return;
					}
					
					SingletonMonoBehaviour< CommonManager >.Instance.Jump (image_chara);
					SingletonMonoBehaviour< SoundManager >.Instance.PlaySE (SoundManager.TYPE_SE_GET);
					Destroy (Instantiate (Resources.Load<GameObject> ("Prefab/effect_sing"), new Vector2 (image_chara.transform.position.x, image_chara.transform.position.y + 0.5f), Quaternion.identity), 3);
				}
			}
		}
		
		// The Z key starts the same draw as the gift button while that button is shown, guarded by
		// the same 2.5 second check.
		if (Input.GetKey (KeyCode.Z) && button_present != null && button_present.activeSelf) {
			OnPresent ();
		}
	}
}
