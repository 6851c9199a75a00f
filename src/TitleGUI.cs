/*
 * Drives the title screen. Init, run from Start, looks up the scene objects by name and restores
 * the stored SE, BGM, voice and name settings into the UI. It also starts the entrance tweens,
 * shows the banner ads and decides whether the daily present drops in. The button handlers and
 * Update share the CommonManager, SoundManager, DataBaseManager and other singletons, and most
 * handlers first ask CommonManager.IsButton and do nothing when it returns true. The is_option,
 * is_tutorial and is_get flags record which overlay is open; Update uses them to route the Escape
 * key and to ignore touches on characters while any of them is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using GoogleMobileAds.Api;

public class TitleGUI : MonoBehaviour {

    //アセット関連
    private GameObject group_title;
    /// <summary>
    /// Every object field here is filled by GameObject.Find or GetComponent in Init, so the
    /// handlers depend on Start having run first, and a renamed scene object leaves its field null.
    /// </summary>
    private GameObject button_start;
    private GameObject button_collect;
    private GameObject button_game;
    private GameObject button_option;
    private GameObject button_ranking;
    private GameObject button_tutorial;
    private GameObject button_se_on;
    private GameObject button_se_off;
    private GameObject button_bgm_on;
    private GameObject button_bgm_off;
    private GameObject button_voice_on;
    private GameObject button_voice_off;
    private GameObject button_title;
    private GameObject button_present;
    private GameObject image_present;
    private GameObject image_charactor;
    private GameObject image_chara;
    private Text text_get;
    private Text text_new;
    private GameObject image_chara1;
    private GameObject image_chara2;
    private GameObject image_tutorial;

    /// <summary>
    /// Name entry field; Init fills it from the stored NAME string and OnName writes the edited
    /// text back to storage and to the ranking.
    /// </summary>
    private InputField text_name;

    /// <summary>
    /// Full-screen overlay whose colour is black with the alpha that UpdateAlpha receives: 0 while
    /// the title is shown and up to 0.5 while the options panel is open.
    /// </summary>
    private GameObject image_alpha;

    //チュートリアル
    private bool is_tutorial;

    //オプション
    private bool is_option;

    //プレゼント
    private bool is_get;

    //ツイート
    public void OnTwitter()
    {
        // A true result from IsButton ends the handler before any sound or action is played; the
        // same gate, with differing float arguments, opens most of the handlers below.
        if (SingletonMonoBehaviour<CommonManager>.Instance.IsButton(0.2f))
        {
            return;
        }
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);

        SingletonMonoBehaviour<CommonManager>.Instance.Twitter(-1);
    }

    public void OnGame()
    {
        if (SingletonMonoBehaviour<CommonManager>.Instance.IsButton(0.2f))
        {
            return;
        }
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);

        SingletonMonoBehaviour<ImobileManager>.Instance.ShowWall();

    }

    public void OnReview()
    {
        if (SingletonMonoBehaviour<CommonManager>.Instance.IsButton(0.2f))
        {
            return;
        }
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);

        SingletonMonoBehaviour<CommonManager>.Instance.Review();

    }

    public void OnRanking()
    {
        if (SingletonMonoBehaviour<CommonManager>.Instance.IsButton(0.2f))
        {
            return;
        }
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);

        SingletonMonoBehaviour<RankingManager>.Instance.ShowRanking();

    }
    

	public void OnPlay()
    {
        if (SingletonMonoBehaviour<CommonManager>.Instance.IsButton(0.5f))
        {
            return;
        }
        SingletonMonoBehaviour<CommonManager>.Instance.ScaleButton(button_start);

        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_START);

        int play_count = SingletonMonoBehaviour<DataBaseManager>.Instance.getData("PLAYCOUNT");

        // A PLAYCOUNT of 0 or less marks the first play. It is set to 1 so later presses go
        // straight to the game, and this time the tutorial slides in instead of loading the play
        // scene.
        if (play_count <= 0)
        {
            SingletonMonoBehaviour<DataBaseManager>.Instance.setData("PLAYCOUNT", 1);

            //チュートリアル
            is_tutorial = true;
            // Because is_tutorial stays true, closing the tutorial in OnTutorialClose continues
            // into the play scene; while it is set, Update also ignores touches on characters.
            SingletonMonoBehaviour<CommonManager>.Instance.MoveToX(image_tutorial, 0, 0.5f, 0);
        }
        else {
            StartCoroutine(Play());
        }
    }

    IEnumerator Play()
    {
        // Waits 0.3 seconds after the press before the 0.2 second fade into the play scene;
        // Collect does the same for the collect scene.
        yield return new WaitForSeconds(0.3f);

        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("play",0.2f);
    }

    public void OnCollect()
    {
        if (SingletonMonoBehaviour<CommonManager>.Instance.IsButton(0.5f))
        {
            return;
        }

        SingletonMonoBehaviour<CommonManager>.Instance.ScaleButton(button_collect);

        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);

        StartCoroutine(Collect());
        
    }

    IEnumerator Collect()
    {
        yield return new WaitForSeconds(0.3f);
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("collect", 0.2f);
    }

    public void UpdateAlpha(float val)
    {
        // iTween calls this by name, through the onUpdate entry in the ValueTo hashes of OnOption
        // and OnTitle, on each tween step. Renaming it stops the fade, and val runs between 0 and
        // 0.5.
        image_alpha.GetComponent<Image>().color = new Color(0, 0, 0, val);

    }

    //オプションボタンが押された
    public void OnOption()
    {
        if (SingletonMonoBehaviour<CommonManager>.Instance.IsButton(0.2f))
        {
            return;
        }
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);
        SingletonMonoBehaviour<CommonManager>.Instance.ScaleButton(button_option);
        // Slides the title group 1080 units along x while the overlay darkens from 0 to 0.5 alpha
        // over the same 0.5 seconds; OnTitle reverses both moves.
        SingletonMonoBehaviour<CommonManager>.Instance.MoveToX(group_title, 1080, 0.5f, 0);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f,
                                                     "to", 0.5f,
                                                     "time", 0.5f,
                                                     "onUpdate", "UpdateAlpha"));
        // While this is true, Update turns Escape into OnTitle and ignores touches on characters.
        is_option = true;
    }

    
    //タイトルボタンが押された
    public void OnTitle()
    {
        if (SingletonMonoBehaviour<CommonManager>.Instance.IsButton(0.2f))
        {
            return;
        }
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_CLOSE);
        SingletonMonoBehaviour<CommonManager>.Instance.ScaleButton(button_title);
        SingletonMonoBehaviour<CommonManager>.Instance.MoveToX(group_title, 0, 0.5f, 0);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.5f,
                                                     "to", 0f,
                                                     "time", 0.5f,
                                                     "onUpdate", "UpdateAlpha"));
        is_option = false;
    }

    //SEが押された
    public void OnSe(int val)
    {
        // A val of 0 selects on, and any other value selects off. The chosen button is drawn
        // opaque and the other at half alpha, matching how Init dims the buttons from the stored
        // SE value of 1 or 0.
        if (val == 0)
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);
            SingletonMonoBehaviour<CommonManager>.Instance.ScaleButton(button_se_on);
            button_se_on.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            button_se_off.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            SingletonMonoBehaviour<DataBaseManager>.Instance.setData("SE", 1);
            SingletonMonoBehaviour<SoundManager>.Instance.volume.SE = 1.0f;
        }
        else
        {
            SingletonMonoBehaviour<CommonManager>.Instance.ScaleButton(button_se_off);
            button_se_off.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            button_se_on.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            SingletonMonoBehaviour<DataBaseManager>.Instance.setData("SE", 0);
            SingletonMonoBehaviour<SoundManager>.Instance.volume.SE = 0.0f;
        }
    }

    //BGMが押された
    public void OnBgm(int val)
    {
        if (val == 0)
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);
            SingletonMonoBehaviour<CommonManager>.Instance.ScaleButton(button_bgm_on);
            button_bgm_on.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            button_bgm_off.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            SingletonMonoBehaviour<DataBaseManager>.Instance.setData("BGM", 1);
            // Turning music on sets its volume to 0.8, below the 1.0 that OnSe and OnVoice use for
            // sound effects and voice.
            SingletonMonoBehaviour<SoundManager>.Instance.volume.BGM = 0.8f;

        }
        else
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_CLOSE);
            SingletonMonoBehaviour<CommonManager>.Instance.ScaleButton(button_bgm_off);
            button_bgm_off.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            button_bgm_on.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            SingletonMonoBehaviour<DataBaseManager>.Instance.setData("BGM", 0);
            SingletonMonoBehaviour<SoundManager>.Instance.volume.BGM = 0;

        }
    }

    //名前が入力された
    public void OnName()
    {
        string name = text_name.text;
        // An empty entry is replaced by the default name in both the field and storage, so an
        // empty string is neither stored nor passed to RankingManager.ChangeName.
        if (name == string.Empty)
        {
            name = "名無し";
            text_name.text = "名無し";
        }

        SingletonMonoBehaviour<DataBaseManager>.Instance.setData("NAME", name);
        SingletonMonoBehaviour<RankingManager>.Instance.ChangeName(name);
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);
    }

    //VOICEが押された
    public void OnVoice(int val)
    {
        if (val == 0)
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);
            SingletonMonoBehaviour<CommonManager>.Instance.ScaleButton(button_voice_on);
            button_voice_on.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            button_voice_off.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            SingletonMonoBehaviour<DataBaseManager>.Instance.setData("VOICE", 1);
            SingletonMonoBehaviour<SoundManager>.Instance.volume.Voice = 1.0f;
        }
        else
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_CLOSE);
            SingletonMonoBehaviour<CommonManager>.Instance.ScaleButton(button_voice_off);
            button_voice_off.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            button_voice_on.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            SingletonMonoBehaviour<DataBaseManager>.Instance.setData("VOICE", 0);
            SingletonMonoBehaviour<SoundManager>.Instance.volume.Voice = 0;
        }

    }

    //開発者ボタンが押された
    public void OnDeveloper()
    {
        if (SingletonMonoBehaviour<CommonManager>.Instance.IsButton(0.2f))
        {
            return;
        }
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);
        SingletonMonoBehaviour<CommonManager>.Instance.Developer();
    }

    //落っこちてきた箱が押された
    public void OnPresent()
    {
        if (SingletonMonoBehaviour<CommonManager>.Instance.IsButton(2.5f))
        {
            return;
        }

        // Present runs as a coroutine whose waits add up to 2.2 seconds (0.5, 0.8, 0.5, 0.2 and
        // 0.2) before the result panel appears.
        StartCoroutine(Present());

    }

    //プレゼントを閉じる
    public void OnClosePresent()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_CLOSE);
        // Closing clears is_get, so Update handles touches on characters again, and it restarts
        // the start-button pulse that Init skipped on a day with a present.
        SingletonMonoBehaviour<CommonManager>.Instance.ScaleDown(image_present, 0.1f, 0);
        SingletonMonoBehaviour<CommonManager>.Instance.ScaleLoop(button_start, 1.05f);
        is_get = false;
    }

    //プレゼントの演出
    IEnumerator Present()
    {
        //プレイ日を更新
        int today = Int32.Parse(DateTime.Now.ToString("yyyyMMdd"));
        // PLAYDATE becomes today's yyyyMMdd integer at the start of the sequence, so Init hides
        // the present box on any later visit the same day. Because the digits run year, month,
        // day, a later day always compares greater.
        SingletonMonoBehaviour<DataBaseManager>.Instance.setData("PLAYDATE", today);

        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_FON);
        // Drops the box 90 units on y, then shakes it after the 0.5 second wait.
        SingletonMonoBehaviour<CommonManager>.Instance.MoveToY(button_present, -90, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_SYAKA);
        SingletonMonoBehaviour<CommonManager>.Instance.OmikujiShake(button_present);

        //エフェクト
        GameObject prefab1 = Resources.Load<GameObject>("Prefab/effect_omikuji");
        // The spawned effect instance is destroyed 3 seconds after it appears; the loaded prefab
        // asset itself is left in place.
        Destroy(Instantiate(prefab1), 3);

        yield return new WaitForSeconds(0.8f);
        // The box is removed after the shake, so from here on button_present refers to a destroyed
        // object.
        Destroy(button_present);

        yield return new WaitForSeconds(0.5f);


        yield return new WaitForSeconds(0.2f);


        //ランダムで選出
        int get_no = SingletonMonoBehaviour<CommonManager>.Instance.GetRandomRange(1, 64);

        //62以上は出にくく
        if (get_no >= 62 && SingletonMonoBehaviour<CommonManager>.Instance.GetRandom(1, 2))
        {
            // A first draw of 62 or higher is redrawn once when GetRandom(1, 2) returns true. The
            // second draw is kept even if it is again 62 or higher, so those numbers come up less
            // often but can still appear.
            get_no = SingletonMonoBehaviour<CommonManager>.Instance.GetRandomRange(1, 64);
        }


        //キャラデータを取得
        float level = SingletonMonoBehaviour<DataBaseManager>.Instance.getCharaLevel(get_no);

        //新規の場合
        if (level == -1)
        {
            // When getCharaLevel returns -1, the character is not owned yet and is inserted. An
            // owned character below CommonManager.MAX_LEVEL gains one level, and one at the cap is
            // left unchanged.
            SingletonMonoBehaviour<DataBaseManager>.Instance.insertChara(get_no);

        }
        else if (level < CommonManager.MAX_LEVEL)
        {
            // Example: a stored level of 3 with a higher cap is saved as 4 here. The local level
            // stays 3 until the display branch below, so both if chains test the same value and
            // take matching branches.
            SingletonMonoBehaviour<DataBaseManager>.Instance.setCharaLevel(get_no, (int)(level + 1));
        }

        yield return new WaitForSeconds(0.2f);

        //画像を取得
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_GET);

        // Shows the result panel that Init found and then hid, growing it from scale 0 to 1 over
        // 0.5 seconds.
        image_present.SetActive(true);
        SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(image_present, 0, 1, 0.5f, 0);

        SingletonMonoBehaviour<CommonManager>.Instance.ScaleLoop(text_new.gameObject,1.1f);

        // The label reads NEW! for a first draw, the raised level after a level-up, and the
        // unchanged level when the character is already at the cap.
        if (level == -1)
        {
            text_new.text = "NEW!";
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_GET_NEW);
            // A new character numbered 62 or above gets the GEKIRARE_GET voice; all others get CHARA_GET.
            if (62 <= get_no)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_GEKIRARE_GET, 0.3f);
            }
            else
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_CHARA_GET, 0.3f);
            }
        }
        else if (level < CommonManager.MAX_LEVEL)
        {
        
            // Increments only the displayed value, which then matches the level already saved
            // above.
            level++;

            text_new.color = new Color(0.6f, 0.6f, 1f);
            text_new.text = "Lv." + ((int)level);
            SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_LEVELUP, 0.3f);

            //エフェクト
            GameObject prefab2 = Resources.Load<GameObject>("Prefab/effect_levelup");
            // The level-up effect is placed at the result panel's world x and y and removed after
            // 1.2 seconds.
            Destroy(Instantiate(prefab2, new Vector2(image_present.transform.position.x, image_present.transform.position.y), Quaternion.identity),1.2f);

        }
        else
        {
            // At the cap, the current level is shown with no voice and no level-up effect.
            text_new.color = new Color(0.6f, 0.6f, 1f);
            text_new.text = "Lv." + ((int)level);
        }


        image_charactor.GetComponent<Image>().sprite = SingletonMonoBehaviour<CommonManager>.Instance.GetSprite(get_no);

        // The caption is the character's name, a line break, then GET!.
        text_get.text = SingletonMonoBehaviour<CommonManager>.Instance.GetName(get_no) + "\nGET!";

        SingletonMonoBehaviour<CommonManager>.Instance.Jump(image_charactor);
        SingletonMonoBehaviour<CommonManager>.Instance.RotateLoop(image_charactor, false);


        //エフェクト
        GameObject prefab = Resources.Load<GameObject>("Prefab/effect_sing");
        Destroy(Instantiate(prefab), 3);

        // Set only once the result is showing; from here until OnClosePresent, Update ignores
        // touches on characters.
        is_get = true;

    }

    //チュートリアルボタンが押された
    public void OnTutorial()
    {
        if (SingletonMonoBehaviour<CommonManager>.Instance.IsButton())
        {
            return;
        }
        SingletonMonoBehaviour<CommonManager>.Instance.ScaleButton(button_tutorial);

        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);
        // Slides the tutorial image to x 0; OnTutorialClose moves it back to 1080.
        SingletonMonoBehaviour<CommonManager>.Instance.MoveToX(image_tutorial, 0, 0.5f, 0);
    }

    //チュートリアルを閉じる
    public void OnTutorialClose()
    {
        if (SingletonMonoBehaviour<CommonManager>.Instance.IsButton())
        {
            return;
        }
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_CLOSE);

        SingletonMonoBehaviour<CommonManager>.Instance.MoveToX(image_tutorial, 1080, 0.5f, 0);

        // Only the first-play tutorial opened from OnPlay sets is_tutorial, so closing a tutorial
        // opened from the tutorial button stays on the title.
        if (is_tutorial)
        {
            SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("play", 0.2f);

        }

    }

    //データが消去された
    public void OnReset()
    {
        // Reloads the title scene directly, without FadeManager, which runs Start and Init again
        // and resets the flags.
        Application.LoadLevel("title");
    }



    //初期化処理
    void Init()
    {
        // The flags start cleared, so touches on characters work and Escape quits until an overlay
        // is opened.
        is_tutorial = false;
        is_option = false;
        is_get = false;

        //広告を表示
        SingletonMonoBehaviour<ImobileManager>.Instance.ShowBannerAd();
        SingletonMonoBehaviour<AdmobManager>.Instance.ShowBannerAd();

        group_title = GameObject.Find("GroupTitle");
        button_start = GameObject.Find("ButtonStart");
        button_collect = GameObject.Find("ButtonCollect");
        // The collect button slides in from x -800 over 0.5 seconds after a 1 second delay.
        SingletonMonoBehaviour<CommonManager>.Instance.MoveFromX(button_collect, -800, 0.5f, 1f);

        button_game = GameObject.Find("ButtonGame");
        button_option = GameObject.Find("ButtonOption");
        button_ranking = GameObject.Find("ButtonRanking");
        button_tutorial = GameObject.Find("ButtonTutorial");

        // Staggered delays of 0.5, 0.6, 0.7 and 0.8 seconds make the four round buttons grow in
        // one after another, each over 0.2 seconds.
        SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(button_game, 0, 1, 0.2f, 0.5f);
        SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(button_option, 0, 1, 0.2f, 0.6f);
        SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(button_ranking, 0, 1, 0.2f, 0.7f);
        SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(button_tutorial, 0, 1, 0.2f, 0.8f);

        button_se_on = GameObject.Find("ButtonSEOn");
        button_se_off = GameObject.Find("ButtonSEOff");
        button_bgm_on = GameObject.Find("ButtonBGMOn");
        button_bgm_off = GameObject.Find("ButtonBGMOff");
        button_voice_on = GameObject.Find("ButtonVoiceOn");
        button_voice_off = GameObject.Find("ButtonVoiceOff");

        button_title = GameObject.Find("ButtonTitle");
        text_name = GameObject.Find("InputFieldName").GetComponent<InputField>();

        // A stored 0 dims the on button and any other value dims the off button, mirroring what
        // OnSe, OnBgm and OnVoice write when pressed.
        if (SingletonMonoBehaviour<DataBaseManager>.Instance.getData("SE") == 0)
        {
            button_se_on.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }
        else
        {
            button_se_off.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }

        if (SingletonMonoBehaviour<DataBaseManager>.Instance.getData("BGM") == 0)
        {
            button_bgm_on.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }
        else
        {
            button_bgm_off.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }

        if (SingletonMonoBehaviour<DataBaseManager>.Instance.getData("VOICE") == 0)
        {
            button_voice_on.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }
        else
        {
            button_voice_off.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }

        text_name.text = SingletonMonoBehaviour<DataBaseManager>.Instance.getString("NAME");

        image_alpha = GameObject.Find("ImageAlpha");

        //プレゼント
        button_present = GameObject.Find("ButtonPresent");

        int today = Int32.Parse(DateTime.Now.ToString("yyyyMMdd"));

        // A present is offered when the stored PLAYDATE is before today's yyyyMMdd value: the box
        // drops in from y 1200 with a bounce and then pulses. Otherwise the box is hidden and the
        // start button pulses instead.
        if (SingletonMonoBehaviour<DataBaseManager>.Instance.getData("PLAYDATE") < today)
        {
            iTween.MoveFrom(button_present, iTween.Hash("y", 1200, "islocal", true, "time", 1f, "delay", 1f, "EaseType", iTween.EaseType.easeOutBounce));
            SingletonMonoBehaviour<CommonManager>.Instance.ScaleLoop(button_present, 1.1f);
        }
        else
        {
            SingletonMonoBehaviour<CommonManager>.Instance.ScaleLoop(button_start, 1.05f);
            button_present.SetActive(false);

        }

        // The result panel is looked up while it is still active and only then hidden, since
        // GameObject.Find skips inactive objects.
        image_present = GameObject.Find("ImagePresent");
        image_charactor = GameObject.Find("ImageCharactor");
        text_get = GameObject.Find("TextGet").GetComponent<Text>();
        text_new = GameObject.Find("TextNew").GetComponent<Text>();

        image_present.SetActive(false);

        button_present = GameObject.Find("ButtonPresent");

        //チュートリアル
        image_tutorial = GameObject.Find("ImageTutorial");

        //キャラクター
        image_chara1 = GameObject.Find("ImageChara1");
        // Slides in from 500 units left of its placed x after a 0.7 second delay; image_chara2
        // below mirrors this from the right and spins the other way.
        SingletonMonoBehaviour<CommonManager>.Instance.MoveFromX(image_chara1, image_chara1.transform.localPosition.x - 500, 0.5f, 0.7f);
        SingletonMonoBehaviour<CommonManager>.Instance.RotateLoop(image_chara1, false);

        //前回選んだキャラを反映
        int no = SingletonMonoBehaviour<DataBaseManager>.Instance.getData("NO");

        //未選択の場合はランダム
        if (no == 0)
        {
            // A stored NO of 0 means no character has been chosen, so one is taken from
            // getCharaRandom(0).
            no = SingletonMonoBehaviour<DataBaseManager>.Instance.getCharaRandom(0);
        }

        image_chara1.GetComponent<Image>().sprite = SingletonMonoBehaviour<CommonManager>.Instance.GetSprite(no);

        image_chara2 = GameObject.Find("ImageChara2");
        SingletonMonoBehaviour<CommonManager>.Instance.MoveFromX(image_chara2, image_chara2.transform.localPosition.x + 500, 0.5f, 0.7f);
        SingletonMonoBehaviour<CommonManager>.Instance.RotateLoop(image_chara2, true);

        //別のキャラをランダムで反映
        no = SingletonMonoBehaviour<DataBaseManager>.Instance.getCharaRandom(no);

        //持っているキャラがいない場合
        if (no == 0)
        {
            // getCharaRandom is passed the first character's number here, and a result of 0 hides
            // the second character image.
            image_chara2.SetActive(false);
        }
        else
        {
            image_chara2.GetComponent<Image>().sprite = SingletonMonoBehaviour<CommonManager>.Instance.GetSprite(no);
        }

        //ランダムでボイスを流す           
        int rand = UnityEngine.Random.Range(0, 3);
        // UnityEngine.Random.Range with int arguments excludes the upper bound, so rand is 0, 1 or
        // 2, and each case plays one of the three title voices.
        switch (rand)
        {
            case 0:
                SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_TITLE);
                break;
            case 1:
                SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_TITLE2);
                break;
            case 2:
                SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_TITLE3);
                break;
        }



        SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM(SoundManager.TYPE_BGM_TITLE);
    }


    // Use this for initialization
    void Start () {
        Init();      
    }

    void Update()
    {
        // While IsButton returns true, the whole frame is skipped, including Escape and the Z and
        // X shortcuts.
        if (SingletonMonoBehaviour<CommonManager>.Instance.IsButton())
        {
            return;
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape closes the options panel if it is open and otherwise quits the application.
            if (is_option)
            {
                OnTitle();
            }
            else
            {
                Application.Quit();
            }
        }

        // Z and X are keyboard shortcuts for the start and collect buttons, and they pass through
        // the same IsButton gates inside those handlers.
        if (Input.GetKeyUp(KeyCode.Z))
        {
            OnPlay();
        }

        if (Input.GetKeyUp(KeyCode.X))
        {
            OnCollect();
        }

        // Touches on characters are ignored while the options panel, the first-play tutorial or
        // the present result is open.
        if (is_option || is_tutorial || is_get) return;

        for (int i = 0; i < Input.touchCount; ++i)
        {
            // Only touches in their Began phase are tested; when getTouchCollider2D returns null,
            // nothing was hit and that touch is skipped.
            if (Input.touches[i].phase == TouchPhase.Began)
            {
                float x = Input.touches[i].position.x;
                float y = Input.touches[i].position.y;
                Collider2D col = SingletonMonoBehaviour<CommonManager>.Instance.getTouchCollider2D(x, y);
                if (col == null)
                {
                    Debug.Log("null");
                    continue;
                }
                if (col.tag == "Player")
                {
                    // A true result here returns from Update, so any later touches in this frame
                    // are not examined.
                    if (SingletonMonoBehaviour<CommonManager>.Instance.IsButton(1f))
                    {
                        return;
                    }
                    SingletonMonoBehaviour<CommonManager>.Instance.Jump(col.gameObject);
                    SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_GET);


                    GameObject prefab = Resources.Load<GameObject>("Prefab/effect_select");
                    // The select effect spawns 0.5 units above the touched character and is
                    // destroyed after 3 seconds.
                    Destroy(Instantiate(prefab, new Vector2(col.gameObject.transform.position.x, col.gameObject.transform.position.y + 0.5f), Quaternion.identity), 3);
                }
            }
        }


    }
}
