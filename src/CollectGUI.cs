/*
 * Builds a character collection screen and lets the player browse and select unlocked characters.
 * On Start, Init spawns one prefab entry for each number from 0 to MAX_CHARA+MAX_RARE under the
 * scroll content. It records in no_list each number whose PlayerScript.setNo returns true, and
 * shows a completion count. Update turns a short tap on an enabled character either into an
 * immediate OnSelect (number 0) or into opening the detail window, which WindowLoad fills for
 * select_no. OnNext and OnPrev step select_no through no_list, and OnSelect moves the star from
 * the stored database number to select_no.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class CollectGUI : MonoBehaviour {
	// Character最大数.
	private const int MAX_CHARA = 61;
	// 最大レア度.
	private const int MAX_RARE = 2;

	//プレハブ.
	GameObject charactor_prefab = null;

	// Content
	GameObject content = null;

	// CharaWindow.
	GameObject chara_window = null;
	
	// ImageCharaWindow.
	GameObject image_chara = null;
	
	// ImageStar.
	GameObject image_star = null;
	
	// RectTransform.
	RectTransform transform_bar = null;

	// ButtonNext.
	GameObject button_next = null;
	
	// ButtonPrev.
	GameObject button_prev = null;
	
	// ButtonSelect.
	GameObject button_select = null;

	// ButtonTitle.
	GameObject button_title = null;
	
	// データベースから参照するNO.
	int database_no = 0;
	
	// 対象NO.
	int select_no = 0;
	
	// ウィンドウが出たり入ったりするとき用
	bool is_open = false;
	
	// タッチした座標を取得.
	Vector2 tap_point;
	
	// 移動した座標を取得.
	Vector2 cur_tap_point;
	
	// 進捗.
	Text text_comp = null;

	// ウィンドウ開くと左側に表示される番号.
	Text text_no = null;

	// ウィンドウ開くと左側に表示される名前.
	Text text_name = null;

	// ウィンドウ開くと右側に表示されるレベル.
	Text text_level = null;

	// 解放されているキャラのGameObjectNo.
	List<int> no_list = new List<int>();

	// Use this for initialization
	void Start () {
		Init ();
	}
	
	// -- 初期化処理読込 --
	void Init() {
		//　進捗取得
		text_comp = GameObject.Find ("TextComp").GetComponent<Text>();
		// Shows the unlocked count over 61 + 2 = 63, for example "12/63".
		text_comp.text = SingletonMonoBehaviour<DataBaseManager>.Instance.getCharaCount().ToString() + "/"  + (MAX_CHARA + MAX_RARE).ToString();

		// GameObject取得.
		content = GameObject.Find ("Content");

		// プレファブの取得.
		charactor_prefab = Resources.Load<GameObject>("Prefab/Charactor");
		
		// Button.
		button_title = GameObject.Find ("ButtonTitle");

		// DataBaseNO初期化.
		this.database_no = 0;
		
		// 対象NO.
		select_no = 0;
		
		// Windowを開く状態 初期化.
		this.is_open = false;

		//リスト初期化
		no_list.Clear ();
		// Numbers are added in ascending loop order, so no_list stays sorted and its first and
		// last entries are the ends that NextEnable checks.
		GameObject ins = null;

		// プレハブをセットする
		for(int cnt=0; cnt <= MAX_CHARA; cnt++) {
			// インスタンス
			ins = Instantiate(charactor_prefab);
			// Entry names are 1-based, so number 0 becomes "Charactor1". OnSelect finds entries
			// with GameObject.Find using this same scheme, so changing it breaks the star update.
			ins.name = "Charactor" + (cnt + 1);
			ins.GetComponent<RectTransform>().SetParent(content.transform, false);
			
			// Only numbers for which setNo returns true go into no_list, and only those can be
			// reached by the Next and Prev buttons.
			if (ins.GetComponent<PlayerScript>().setNo(cnt)) {
				no_list.Add(cnt);
			}
		}
		
		//　空しておく
		for(int cnt = MAX_CHARA+1; cnt <= MAX_CHARA+MAX_RARE; cnt++) {
			// インスタンス
			ins = Instantiate(charactor_prefab);
			// Does the same for the two extra numbers 62 and 63 that follow the regular range.
			ins.name = "Charactor" + (cnt + 1);
			ins.GetComponent<RectTransform>().SetParent(content.transform, false);
			
			if (ins.GetComponent<PlayerScript>().setNo(cnt)) {
				no_list.Add(cnt);
			}
		}
		
		// 最初の座標を教える.
		GameObject.Find ("ScrollView").GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;

		// キャラクターウィンドウ
		chara_window = GameObject.Find ("CharaWindow");
		// These lookups happen while CharaWindow is still active. GameObject.Find does not return
		// inactive objects, so they must stay above the SetActive(false) call below.
		image_chara = GameObject.Find ("ImageCharaWindow");
		image_star = GameObject.Find ("ImageStar");
		// The rotation is started once here, before the window is hidden, rather than each time
		// the window opens.
		SingletonMonoBehaviour<CommonManager>.Instance.RotateLoop (image_chara, false);

		transform_bar = GameObject.Find("ImageBar").GetComponent<RectTransform>();

		text_no = GameObject.Find("TextNo").GetComponent<Text>();
		text_name = GameObject.Find("TextName").GetComponent<Text>();
		text_level = GameObject.Find("TextLevel").GetComponent<Text>();
		
		//前後ボタン
		button_next = GameObject.Find("ButtonNext");
		button_prev = GameObject.Find("ButtonPrev");
		button_select = GameObject.Find ("ButtonSelect");

		// The window is hidden only after all of its child objects have been found and cached.
		chara_window.SetActive (false);

		// 選択中の番号取得
		database_no = SingletonMonoBehaviour<DataBaseManager>.Instance.getData ("NO");
	}
	
	//-- タイトルへボタン(Abt...の文字をタッチしたとき)--
	public void OnTitle() {
		// チェック.
		if(SingletonMonoBehaviour<CommonManager>.Instance.IsButton(0.3f)) {return;}

		// SE
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_CLOSE);

		// ボタン遷移
		SingletonMonoBehaviour<CommonManager>.Instance.ScaleButton(button_title);
		// 0.3秒後
		StartCoroutine (Title ());
	}
	//-- タイトルへボタン(Abt...の文字をタッチしたとき)coroutine--
	IEnumerator Title() {
		// Waits 0.3 s, the same span passed to IsButton in OnTitle, and then fades to the title
		// scene over 0.2 s.
		yield return new WaitForSeconds (0.3f);

		// 画面遷移(タイトル).
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("title", 0.2f);
	}

	//-- ウィンドウを閉じるボタン(写真とかいてあるフレームをタッチしたとき)--
	public void OnClose() {
		// チェック.
		if(SingletonMonoBehaviour<CommonManager>.Instance.IsButton(0.2f)) {return;}
		
		// SE
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_CLOSE);
		
		//縮小
		SingletonMonoBehaviour<CommonManager>.Instance.ScaleDown (chara_window, 0.1f, 0f);
		
		//判定ON
		is_open = false;
	}

	//-- セレクトボタン(右下のセレクトボタンをタッチしたとき)--
	public void OnSelect() {
		// チェック.
		if(SingletonMonoBehaviour<CommonManager>.Instance.IsButton(1.0f)) {return;}

		// 拡大→縮小
		SingletonMonoBehaviour<CommonManager>.Instance.ScaleButton(button_select);

		//一通りキャラを飛び跳ねさせて終わり
		SingletonMonoBehaviour<CommonManager>.Instance.Jump(image_chara);
		
		// 選択中の番号取得.
		this.database_no = SingletonMonoBehaviour<DataBaseManager>.Instance.getData ("NO");
		
		// 星を反映.
		GameObject.Find("Charactor" + (this.database_no + 1)).GetComponent<PlayerScript>().setSelect(false);
		// Clears the star on the entry of the previously stored number and sets it on the entry
		// for select_no. database_no then takes select_no so that WindowLoad's star check shows
		// the star. For number 0, the window is not reloaded and no effect is spawned.
		GameObject.Find("Charactor" + (this.select_no + 1)).GetComponent<PlayerScript>().setSelect(true);
		this.database_no = select_no;
		
		// 最初のキャラでなければ読む.
		if(select_no != 0) {

			//ロードする
			WindowLoad();
			
			// エフェクト表示
			Destroy(Instantiate(Resources.Load<GameObject>("Prefab/effect_select")), 2f);

		}
	}

	//進むボタンが表示されるか
	void NextEnable() {
		//一番後ろになったら消える(NOの配列参照)
		if(no_list[no_list.Count-1] == select_no) {
			// Stops any running tween on the button as it is hidden, such as the ScaleButton
			// animation just started by OnNext.
			button_next.SetActive (false);
			iTween.Stop(button_next);
		} else {
			button_next.SetActive (true);
		}
		
		//一番前になったら消える(NOの配列参照)
		if(no_list[0] == select_no) {
			button_prev.SetActive (false);
			iTween.Stop(button_prev);
		} else {
			button_prev.SetActive (true);
		}
	}

	//次を表示.
	public void OnNext() {
		// SE
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON2);

		// 拡大→縮小
		SingletonMonoBehaviour<CommonManager>.Instance.ScaleButton(button_next);

		//次のキャラ番号を見る
		for(int i=0; i<no_list.Count; i++) {
			// Finds select_no in no_list and moves to the following entry. For example, with
			// no_list [0,3,7] and select_no 3, the result is 7.
			if(no_list[i] == select_no) {
				//次のキャラをセット
				select_no = no_list[i+1];
				break;
			}
		}
		
		// 情報を書き換える.
		WindowLoad();
	}

	// 前を表示.
	public void OnPrev() {
		// 拡大→縮小
		SingletonMonoBehaviour<CommonManager>.Instance.ScaleButton(button_prev);

		// SE
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON2);

		//前のキャラ番号を見る
		for(int i=no_list.Count-1; i>0; i--) {
			// The loop stops at i > 0, so the first entry is never matched there and select_no
			// keeps its value.
			if(no_list[i] == select_no) {
				//前のキャラをセット
				select_no = no_list[i-1];
				break;
			}
		}
		
		// 情報を書き換える.
		WindowLoad();
	}

	// 中身を書き換える.
	void WindowLoad() {
		// 番号取得.
		text_no.text = "No." + select_no.ToString();
		
		// レベル取得.
		float level = SingletonMonoBehaviour<DataBaseManager>.Instance.getCharaLevel(select_no);
		// The whole part of the float level is the displayed level and the fraction is the bar
		// fill. For example, 4.25 shows "Lv.4" with 25% of 470. At MAX_LEVEL the bar is drawn full
		// instead.
		text_level.text = "Lv." + ((int)level).ToString();
		
		// ゲージのサイズ(バー).
		if(level == CommonManager.MAX_LEVEL) {
			// 最大.
			SingletonMonoBehaviour<CommonManager>.Instance.setBarPercent(transform_bar, 470, 1.0f);
		} else {
			// 通常.
			SingletonMonoBehaviour<CommonManager>.Instance.setBarPercent(transform_bar, 470, level - (int)level);
		}
		
		// 名前を取得する.
		text_name.text = SingletonMonoBehaviour<CommonManager>.Instance.GetName(select_no);
		
		// 画像を反映する.
		image_chara.GetComponent<Image>().sprite = SingletonMonoBehaviour<CommonManager>.Instance.GetSprite(select_no);

		//データベースに入っているキャラは星をつける
		image_star.SetActive(database_no == select_no);
		
		// 次のキャラがあるかないか
		NextEnable();
	}
	

	// -- キャラクターをTapしたとき --
	void Update() {
		// タッチなし.
		if(Input.touchCount == 0) {return;}

		// The start position is stored at Began and compared at Ended. Movement under 10 pixels on
		// both axes counts as a tap, so scroll drags do nothing.
		if(Input.GetTouch(0).phase == TouchPhase.Began) {
			// 座標取得.
			tap_point = Input.GetTouch(0).position;
		}

		// 押して、指を離した.
		if(Input.GetTouch(0).phase == TouchPhase.Ended) {
			// 座標取得
			cur_tap_point = Input.GetTouch(0).position;

			//　差がほとんどなかったら封印
			if(Mathf.Abs(tap_point.x - cur_tap_point.x) < 10 && Mathf.Abs(tap_point.y - cur_tap_point.y) < 10){
				// ボタンは封印.
				if(cur_tap_point.y >= Screen.height * 3.2 / 4d) {
					// Screen y counts from the bottom, so taps in the top fifth (y ≥ 0.8 × height)
					// are ignored and leave the buttons there to handle them.
					return;
				}
				
				// 当たったらキャラをゲットする.
				Collider2D target = SingletonMonoBehaviour<CommonManager>.Instance.getTouchCollider2D(cur_tap_point.x, cur_tap_point.y);
				// Taps that hit no collider are only logged.
				if(target == null) {
					// 何もなかった場合.
					Debug.Log ("null");
				} else if (target.tag == "Player") {
					// 先読み防止.
					if(SingletonMonoBehaviour<CommonManager>.Instance.IsButton(0f)) {return;}
					
					// PlayerだったらGUIを開く.
					if(!is_open) {
						// 解放済みだったら動かす.
						if(target.gameObject.GetComponent<PlayerScript>().isEnable()) {
							// NOを取得する.
							select_no = target.gameObject.GetComponent<PlayerScript>().getCharaNo();

							// noが0だったら最初に遷移.
							if(select_no == 0) {
								//0=>1への遷移
								OnSelect();
							} else {
								// Any unlocked number other than 0 pops the tapped entry, opens
								// the window, fills it for select_no and scales it in. is_open
								// then blocks further taps until OnClose.
								SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(target.gameObject, 0.8f, 1f, 0.2f, 0f);
								
								// SE
								SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);
								
								// キャラクターウィンドウを開く
								chara_window.SetActive (true);
								// 情報ロードする.
								WindowLoad();
								
								// Open.
								this.is_open = true;
								
								// 拡大させる.
								SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(chara_window, 0f, 1f, 0.4f, 0f);
							}
						}
					}
				} else {
					// 他をタップした場合.
					Debug.Log ("other");
				}
			}
		}
	}
}
