/*
 * Runs one round of a rock-paper-scissors tapping game on a Unity UI canvas. Init gathers scene
 * objects, picks the character and starts Ready, which after an intro fills enemy_list and
 * switches game_type to play. From then on Update drains the life bar and the per-hit score value
 * each frame, and turns new touches on the three hand colliders into Janken calls. JankenCoroutine
 * tests the front enemy; on a hit it removes it, raises experience, score and bar, and refills the
 * list as a new stage when it empties. When UpdateBar sees the bar reach zero, GameOver stores the
 * results, may ask for a name, sends the ranking and loads the result scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shared services are reached through SingletonMonoBehaviour instances, while round state lives in
/// the fields below, which Init resets.
/// </summary>
public class PlayGUI : MonoBehaviour
{
    /// <summary>
    /// Round state: Init sets READY, Ready moves to PLAY after the intro, OnStop toggles between
    /// PLAY and STOP, and GameOver sets CLEAR. Update does work only in PLAY, so the bar, the score
    /// timer and the cooldowns freeze in every other state. TYPE_NONE is not assigned in this
    /// class.
    /// </summary>
    private enum eGameType
    {
        TYPE_NONE,
        TYPE_READY,
        TYPE_PLAY,
        TYPE_STOP,
        TYPE_CLEAR,
    }

    /// <summary>
    /// Size of every list CreateList builds, and the cap on present, so ten presents display as
    /// 100%.
    /// </summary>
    private const int MAX_COUNT = 10;
    private eGameType game_type;

    /// <summary>
    /// Top per-hit score value: 500 after Init, plus 100 each time a list is cleared. AddScore
    /// grades plain hits against fractions of it.
    /// </summary>
    private float score_limit_time = 0;
    /// <summary>
    /// Current per-hit score value: reset to score_limit_time by each AddScore and each new stage,
    /// lowered in Update and floored at 100.
    /// </summary>
    private float score_time = 0;
    /// <summary>
    /// Jump cooldown in seconds: set to 1 when a level-up or stage clear makes the character jump,
    /// counted down by Update while playing.
    /// </summary>
    private float jump_time = 0;
    /// <summary>
    /// Miss penalty cooldown in seconds, set by a penalised miss and cleared by a hit.
    /// </summary>
    private float miss_time = 0;

    private int score = 0;
    /// <summary>
    /// Count of defeated enemies whose Delete returned -1; each adds 10% to the displayed
    /// percentage.
    /// </summary>
    private int present = 0;
    private GameObject canvas;

    //============================================================
    //背景
    //============================================================
    private GameObject button_title;
    private GameObject button_retry;
    private GameObject button_stop;
    private GameObject image_gu;
    private GameObject image_tyoki;
    private GameObject image_pa;
    private GameObject image_chara;
    private GameObject image_mode;
    private GameObject image_life;
    private GameObject image_bar;
    /// <summary>
    /// Width and colour of the life bar; UpdateBar changes both and ends the round when the width
    /// reaches 0.
    /// </summary>
    private RectTransform transform_bar;
    private UnityEngine.UI.Image color_bar;
    private GameObject image_cutin;
    private GameObject text_jan;
    private GameObject text_ken;

    private GameObject image_name;
    private GameObject image_present;
    private GameObject image_level;
    private RectTransform transform_exp;

    //============================================================
    //オブジェクト
    //============================================================
    private GameObject enemy_prefab;
    private Sprite sprite_gu;
    private Sprite sprite_tyoki;
    private Sprite sprite_pa;
    private UnityEngine.UI.Text text_score;
    private UnityEngine.UI.Text text_mode;
    private UnityEngine.UI.Text text_present;
    private UnityEngine.UI.Text text_level;
    private GameObject text_timeup;
    /// <summary>
    /// Enemies in queue order; index 0 is the one every hand attacks, and Sort lays out the first
    /// four.
    /// </summary>
    private List<GameObject> enemy_list = new List<GameObject>();

    /// <summary>
    /// Bar colours: BAR1 at full width, BAR2 at half width, BAR3 at empty; UpdateBar blends between
    /// neighbours.
    /// </summary>
    private Color BAR1 = new Color(0.5f, 0.8f, 0.5f);
    private Color BAR2 = new Color(0.8f, 0.8f, 0f);
    private Color BAR3 = new Color(0.8f, 0f, 0f);

    /// <summary>
    /// count tallies successful hits; stage counts cleared lists and speeds up the bar drain in
    /// Update.
    /// </summary>
    private int count = 0;
    private int stage  = 0;
    /// <summary>
    /// exp is the character's experience, loaded in Init, raised by UpdateExp and written back in
    /// GameOver; level is its whole level and scales both level bonuses.
    /// </summary>
    private int exp;
    private int level;

    //============================================================
    //ボタンコールバック
    //============================================================
    public void OnPlay()
    {
        // Each button handler first calls CommonManager.IsButton with a time argument and does
        // nothing when it returns true.
        if(SingletonMonoBehaviour<CommonManager>.Instance.IsButton(0.2f))
            return;

        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("play",0.2f);
    }

    public void OnTitle()
    {
        if(SingletonMonoBehaviour<CommonManager>.Instance.IsButton(0.2f))
            return;

        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_CLOSE);
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("title",0.2f);
    }

    /// <summary>
    /// Acts only in PLAY or STOP, so it does nothing during the intro or after game over. Pausing
    /// hides every enemy, and because Update returns early in STOP, the bar drain, the score timer
    /// and the cooldowns stop too. Resuming shows the enemies again and restores the mode text and
    /// voice for the current win type.
    /// </summary>
    public void OnStop()
    {
        if(SingletonMonoBehaviour<CommonManager>.Instance.IsButton(0.5f))
            return;

        if(game_type == eGameType.TYPE_PLAY)
        {
            game_type = eGameType.TYPE_STOP;

            for(int i = 0;i < enemy_list.Count;i++)
            {
                enemy_list[i].SetActive(false);
            }

            text_mode.text = "お休み";
            // The button shows the play sprite while paused and the stop sprite again on resume.
            button_stop.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Image/play");
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_CLOSE);
            SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_OYASUMI);
        }
        else if(game_type == eGameType.TYPE_STOP)
        {
            game_type = eGameType.TYPE_PLAY;

            for(int i = 0;i < enemy_list.Count;i++)
            {
                enemy_list[i].SetActive(true);
            }

            // The current win type is held by CommonManager, which Init and every list refill set.
            int type = SingletonMonoBehaviour<CommonManager>.Instance.getWinType();

            switch(type)
            {
            case CommonManager.WIN:
                text_mode.text = "勝って";
                SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_WIN);
                break;
            case CommonManager.DRAW:
                text_mode.text = "あいこ";
                SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_DRAW);
                break;
            case CommonManager.LOSE:
                text_mode.text = "負けて";
                SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_LOSE);
                break;
            }

            button_stop.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Image/stop");
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);
        }
    }

    /// <summary>
    /// Confirms the name dialog through CommonManager.InputOk; GameOver waits on
    /// CommonManager.WaitInputOk while that dialog is open.
    /// </summary>
    public void OnNameOk()
    {
        if(SingletonMonoBehaviour<CommonManager>.Instance.IsButton(0))
            return;

        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);
        SingletonMonoBehaviour<CommonManager>.Instance.InputOk();
    }

    void Start()
    {
        Init();
    }

    /// <summary>
    /// Resets round state and wires the scene: hides banner ads, stops music, finds UI objects by
    /// name, picks the character, slides panels in and starts Ready. It resets score, present,
    /// count and stage itself, but leaves enemy_list to Ready, which destroys any leftovers and
    /// refills it.
    /// </summary>
    public void Init()
    {
        SingletonMonoBehaviour<ImobileManager>.Instance.HideBannerAd();
        SingletonMonoBehaviour<AdmobManager>.Instance.HideBannerAd();
        SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();

        game_type = eGameType.TYPE_READY;
        // The first list of each round plays with the WIN type, matching the mode text set further
        // down.
        SingletonMonoBehaviour<CommonManager>.Instance.setWinType(CommonManager.WIN);
        count = 0;
        stage = 0;

        score = 0;
        present = 0;

        //============================================================
        //背景
        //============================================================
        button_title = GameObject.Find("ButtonTitle");
        SingletonMonoBehaviour<CommonManager>.Instance.MoveFromX(button_title,-820,0.3f,1.5f);
        button_retry = GameObject.Find("ButtonRetry");
        SingletonMonoBehaviour<CommonManager>.Instance.MoveFromX(button_retry,820,0.3f,1.5f);
        button_stop = GameObject.Find("ButtonStop");
        sprite_gu = Resources.Load<Sprite>("Image/button_gu");
        sprite_tyoki = Resources.Load<Sprite>("Image/button_tyoki");
        sprite_pa = Resources.Load<Sprite>("Image/button_pa");

        image_chara = GameObject.Find("ImageChara");
        // A stored number of 0 means no character is chosen, so one is drawn with
        // getCharaRandom(0). The number kept here goes to CommonManager, selects the sprite and
        // the experience, and is read back in GameOver to save that experience.
        int chara_no = SingletonMonoBehaviour<DataBaseManager>.Instance.getData("NO");

        //抽選
        if(chara_no == 0)
        {
            chara_no = SingletonMonoBehaviour<DataBaseManager>.Instance.getCharaRandom(0);
        }

        score_limit_time = 500;
        SingletonMonoBehaviour<CommonManager>.Instance.setCharaNo(chara_no);
        image_chara.GetComponent<UnityEngine.UI.Image>().sprite = SingletonMonoBehaviour<CommonManager>.Instance.GetSprite(chara_no);
        SingletonMonoBehaviour<CommonManager>.Instance.RotateLoop(image_chara,false);
        SingletonMonoBehaviour<CommonManager>.Instance.MoveFromToX(image_chara,-800,-380,0.3f,1.5f);

        image_mode = GameObject.Find("ImageMode");
        SingletonMonoBehaviour<CommonManager>.Instance.MoveFromToX(image_mode,-800,-380,0.3f,1.5f);

        image_life = GameObject.Find("ImageLife");
        SingletonMonoBehaviour<CommonManager>.Instance.MoveFromToX(image_life,800,400,0.3f,1.5f);

        image_bar = GameObject.Find("ImageBar");
        color_bar = image_bar.GetComponent<UnityEngine.UI.Image>();
        transform_bar = image_bar.GetComponent<RectTransform>();

        image_cutin = GameObject.Find("ImageCutin");
        // The cut-in copies the character's sprite, so this line must follow the sprite assignment
        // above.
        image_cutin.transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().sprite = image_chara.GetComponent<UnityEngine.UI.Image>().sprite;

        text_jan = GameObject.Find("TextJan");
        text_ken = GameObject.Find("TextKen");

        image_name = GameObject.Find("ImageName");
        // The name dialog stays hidden until GameOver may show it on a first play.
        image_name.SetActive(false);

        //============================================================
        //オブジェクト
        //============================================================
        canvas = GameObject.Find("Canvas");
        image_gu = GameObject.Find("ImageGu");
        image_tyoki = GameObject.Find("ImageTyoki");
        image_pa = GameObject.Find("ImagePa");
        text_timeup = GameObject.Find("TextTimeup");
        // Hidden until GameOver shows and slides it across.
        text_timeup.SetActive(false);

        enemy_prefab = Resources.Load<GameObject>("Prefab/Enemy");
        text_score = GameObject.Find("TextScore").GetComponent<UnityEngine.UI.Text>();
        text_score.text = "0";
        text_mode = GameObject.Find("TextMode").GetComponent<UnityEngine.UI.Text>();
        text_mode.text = "勝って";
        text_mode.color = new Color(0.8f, 0.4f, 0.4f);
        text_present = GameObject.Find("TextPresent").GetComponent<UnityEngine.UI.Text>();
        text_present.text = "0%";
        image_level = GameObject.Find("ImageLevel");
        transform_exp = GameObject.Find("ImageExp").GetComponent<RectTransform>();
        exp = SingletonMonoBehaviour<DataBaseManager>.Instance.getCharaExp(chara_no);
        float level_val = SingletonMonoBehaviour<CommonManager>.Instance.getLevel(exp);
        level = (int)level_val;

        // From MAX_LEVEL up the bar is shown full. Below that, the fractional part of the
        // level sets the fill, for example 3.4 gives 40%.
        if (level >= CommonManager.MAX_LEVEL)
        {
            SingletonMonoBehaviour<CommonManager>.Instance.setBarPercent(transform_exp, 220, 1.0f);
        }
        else
        {
            SingletonMonoBehaviour<CommonManager>.Instance.setBarPercent(transform_exp,220,level_val - (int)level_val);
        }

        SingletonMonoBehaviour<CommonManager>.Instance.MoveFromToX(image_level,-800,-380,0.3f,1.5f);
        text_level = GameObject.Find("TextLevel").GetComponent<UnityEngine.UI.Text>();
        text_level.text = "Lv." + level.ToString();

        image_present = GameObject.Find("ImagePresent");
        SingletonMonoBehaviour<CommonManager>.Instance.MoveFromToX(image_present,-910,-450,0.3f,1.5f);
        SingletonMonoBehaviour<CommonManager>.Instance.MoveFromToX(text_present.gameObject,-800,-340,0.3f,1.5f);

        //============================================================
        //開始
        //============================================================
        SingletonMonoBehaviour<CommonManager>.Instance.CharaReset();
        // Ready runs as a coroutine, so Init returns before any enemy exists; game_type stays
        // READY and Update does nothing until Ready ends.
        StartCoroutine(Ready());

        SingletonMonoBehaviour<TextManager>.Instance.Init();           
    }

    /// <summary>
    /// Called once per successful hit. Nothing is added once the level has reached MAX_LEVEL.
    /// Otherwise exp rises by 1 and the level is recomputed, and a rise in the whole part, such as
    /// 3.9 to 4.0, counts as a level-up. The jump and voice only play while the current list still
    /// has enemies, because the empty-list path in JankenCoroutine plays its own jump and voice.
    /// </summary>
    private void UpdateExp()
    {
        float level_val = SingletonMonoBehaviour<CommonManager>.Instance.getLevel(exp);

        if(level_val >= CommonManager.MAX_LEVEL)
            return;

        exp += 1;
        float level_new = SingletonMonoBehaviour<CommonManager>.Instance.getLevel(exp);

        if((int)level_val < (int)level_new)
        {
            // The whole level, as Init shows it; level feeds the stage and end bonuses.
            level = (int)level_new;
            text_level.text = "Lv." + level.ToString();
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_GET);

            if(enemy_list.Count > 0)
            {
                if(jump_time <= 0)
                {
                    SingletonMonoBehaviour<CommonManager>.Instance.Jump(image_chara);
                    jump_time = 1;
                }

                SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_LEVELUP);
            }

            // The level-up effect appears 0.5 units above the character image.
            SingletonMonoBehaviour<CommonManager>.Instance.GetPrefab("Prefab/effect_levelup", new Vector2(image_chara.transform.position.x,image_chara.transform.position.y + 0.5f),1.2f);
        }

        if (level_new >= CommonManager.MAX_LEVEL)
        {
            SingletonMonoBehaviour<CommonManager>.Instance.setBarPercent(transform_exp, 220, 1.0f);
        }
        else
        {
            SingletonMonoBehaviour<CommonManager>.Instance.setBarPercent(transform_exp, 220, level_new - (int)level_new);
        }
    }

    /// <summary>
    /// Starts the cut-in, scales in the two texts 0.6 seconds apart, then after 1.5 seconds
    /// destroys leftover enemies, builds a fresh list and enters PLAY with score_time full and both
    /// cooldowns cleared.
    /// </summary>
    private IEnumerator Ready()
    {
        StartCoroutine(CutIn());

        SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(text_jan,0.0f,1.0f,0.5f,0.1f);
        SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(text_ken,0.0f,1.0f,0.5f,0.7f);
        SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_JANKEN);

        yield return new WaitForSeconds(1.5f);

        for(int i = 0;i < enemy_list.Count;i++)
        {
            Destroy(enemy_list[i]);
        }

        enemy_list.Clear();
        CreateList();

        game_type = eGameType.TYPE_PLAY;
        score_time = score_limit_time;
        jump_time = 0;
        miss_time = 0;
        SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM(SoundManager.TYPE_BGM_PLAY);
        SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_WIN);

        button_title.SetActive(true);
        button_retry.SetActive(true);
    }

    /// <summary>
    /// Fills enemy_list up to MAX_COUNT, plays the appearance effect and lays the list out with
    /// Sort. At most one slot, create_idx between 0 and 9, gets a special type: OMIKUJI is tried
    /// first while present is below MAX_COUNT, then CHARA when getCharaCount is above zero, each
    /// through CommonManager.GetRandom. If neither is picked, create_idx stays -1 and no slot
    /// matches it.
    /// </summary>
    private void CreateList()
    {
        int create_type = 0;
        int create_idx = -1;

        if(present < MAX_COUNT && SingletonMonoBehaviour<CommonManager>.Instance.GetRandom(1, 1 + present))
        {
            create_type = CommonManager.OMIKUJI;
            create_idx = UnityEngine.Random.Range(0,MAX_COUNT);
        }
        else if(SingletonMonoBehaviour<CommonManager>.Instance.getCharaCount() > 0 && SingletonMonoBehaviour<CommonManager>.Instance.GetRandom(SingletonMonoBehaviour<CommonManager>.Instance.getCharaCount() + 63, 189))
        {
            create_type = CommonManager.CHARA;
            create_idx = UnityEngine.Random.Range(0,MAX_COUNT);
        }

        // i counts only enemies created in this call; create_idx matches list positions because
        // both callers pass an empty list.
        int i = 0;
        while (enemy_list.Count < MAX_COUNT)
        {
            GameObject ins = Instantiate(enemy_prefab);

            if(i == create_idx)
            {
                ins.GetComponent<EnemyScript>().setType(create_type);
            }
            else
            {
                // Random.Range with int arguments excludes the upper bound, so ordinary enemies
                // get type 0, 1 or 2.
                ins.GetComponent<EnemyScript>().setType(UnityEngine.Random.Range(0,3));
            }

            ins.transform.SetParent(canvas.transform,false);
            // New enemies start at y 1150, and Sort's tweens then move the first four to their
            // slots.
            SingletonMonoBehaviour<CommonManager>.Instance.SetY(ins,1150);

            enemy_list.Add(ins);
            i++;
        }

        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_COOL);
        SingletonMonoBehaviour<CommonManager>.Instance.GetPrefab("Prefab/effect_cool", new Vector2(0,-3),2.0f);       

        Sort();
    }

    public float getScore()
    {
        return score;
    }

    public int getPresent()
    {
        return present;
    }
    /// <summary>
    /// Counts one present; the label shows present times 10 as a percent, and the tenth present
    /// plays TYPE_SE_GET instead of the usual sound.
    /// </summary>
    public void Present()
    {
        present += 1;

        text_present.text = (present * 10).ToString() + "%";
        SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(text_present.gameObject, 0.2f, 1f, 0.2f);

        if(present >= MAX_COUNT)
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_GET);
        }
        else
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_OMIKUJI);
        }
    }



    /// <summary>
    /// Shows and schedules a score gain, then resets score_time so the next hit starts from full.
    /// type 0 is a plain hit graded against score_limit_time, type 1 or more starts that many
    /// delayed bonus popups that each add val, and negative types show a Bonus popup. With
    /// score_limit_time at 500, val 480 is over 475 and rates Perfect, 460 Excellent, 420 Great,
    /// 320 Good, and 300 or below shows only the number.
    /// </summary>
    public void AddScore(int val,int score_x,int score_y,int type = 0)
    {
        if(type == 0)
        {
            string type_str = string.Empty;
            Color color = new Color(0.6f,0.7f,0.7f);

            if(score_limit_time * 0.95f < val)
            {
                type_str = "<size=50>Perfect!</size>\n";
                color = new Color(1f,0.7f,0.3f);
            }
            else if(score_limit_time * 0.9f < val)
            {
                type_str = "<size=50>Excellent!</size>\n";
                color = new Color(0.5f,0.8f,0.9f);
            }
            else if(score_limit_time * 0.8f < val)
            {
                type_str = "<size=50>Great!</size>\n";
                color = new Color(0.8f,0.6f,0.8f);
            }
            else if(score_limit_time * 0.6f < val)
            {
                type_str = "<size=50>Good</size>\n";
                color = new Color(0.3f,0.8f,0.3f);
            }
            else
            {
                type_str = string.Empty;
            }

            SingletonMonoBehaviour<TextManager>.Instance.setText(new Vector2(score_x,score_y),type_str + val.ToString("0"),100,color,0.5f,0.8f,1.0f,true);
            StartCoroutine(ScoreCoroutine(val,type));
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_SCOREUP);
        }
        else if(type >= 1)
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_CHARA_BONUS);

            // With type 3, i runs from 1 to 3, giving delays of 0.1, 0.2 and 0.3 and adding val
            // three times.
            for(int i = 1;i < (type+1);i++)
            {
                StartCoroutine(ScoreCoroutine(val,type,i * 0.1f));
            }
        }
        else
        {
            SingletonMonoBehaviour<TextManager>.Instance.setText(new Vector2(score_x,score_y),"<size=50>Bonus</size>\n+" + val.ToString("0"),90,new Color(1f,0.6f,0.6f),0.5f,0.8f,1.0f,true,TextManager.eTextType.TYPE_UP2);
            StartCoroutine(ScoreCoroutine(val,type));
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BONUS);
        }

        // This reset also applies to the level bonuses that JankenCoroutine and GameOver pass with
        // type -1.
        score_time = score_limit_time;
    }

    /// <summary>
    /// Adds val to score and refreshes the label. A positive delay first waits delay minus 0.1, so
    /// 0.1 starts at once and 0.2 after 0.1 seconds, then shows a popup on a side chosen by
    /// (int)(delay * 10): 1 is odd and goes left, 2 is even and goes right.
    /// </summary>
    private IEnumerator ScoreCoroutine(int val,int type,float delay = -1)
    {
        if(delay > 0)
        {
            yield return new WaitForSeconds(delay-0.1f);

            int score_x = Random.Range(-240,-160);

            if((int)(delay * 10) % 2 == 0)
            {
                score_x = Random.Range(160,240);
            }

            int score_y = Random.Range(-200,-100);
            Debug.Log("delay=" + delay);

            SingletonMonoBehaviour<TextManager>.Instance.setText(new Vector2(score_x,score_y),"<size=50>Bonus</size>\n" + val.ToString("0"),100,Color.yellow,0.5f,0.8f,1.0f,true);
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_POWER);
        }

        // type -1 is added before the wait, so a level bonus is already in score when GameOver
        // reads it 0.1 seconds later; other types are added after the 0.9 second wait.
        if(type == -1)
        {
            score += val;
        }

        yield return new WaitForSeconds(0.9f);

        if(type != -1)
        {
            score += val;
        }

        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_SCORE);
        SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(text_score.gameObject,0.5f,1f,0.2f);
        text_score.text = score.ToString();
    }

    /// <summary>
    /// Each touch starts its own coroutine, so several hands can be in flight at the same time.
    /// </summary>
    public void Janken(int val)
    {
        StartCoroutine(JankenCoroutine(val));
    }

    /// <summary>
    /// Plays one hand against the front enemy. It flies the hand sprite from its button, waits 0.1
    /// seconds and stops there if the round has ended. On a hit the front enemy is deleted and
    /// removed, experience, score and bar rise, and an emptied list becomes the next stage; on a
    /// miss the bar may lose 450.
    /// </summary>
    private IEnumerator JankenCoroutine(int val)
    {
        GameObject ins = SingletonMonoBehaviour<CommonManager>.Instance.GetPrefab("Prefab/Janken", Vector3.zero, 0.2f);
        ins.transform.SetParent(canvas.transform, false);
        ins.transform.localScale = new Vector2(1,1);

        switch (val)
        {
        case CommonManager.GU:
            ins.GetComponent<UnityEngine.UI.Image>().sprite = sprite_gu;
            SingletonMonoBehaviour<CommonManager>.Instance.SetXY(ins,image_gu.transform.localPosition.x,image_gu.transform.localPosition.y);
            SingletonMonoBehaviour<CommonManager>.Instance.MoveToXY(ins, -100, -150, 0.2f);
            SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(image_gu,0.8f,1f,0.15f);
            break;

        case CommonManager.TYOKI:
            ins.GetComponent<UnityEngine.UI.Image>().sprite = sprite_tyoki;
            SingletonMonoBehaviour<CommonManager>.Instance.SetXY(ins,image_tyoki.transform.localPosition.x,image_tyoki.transform.localPosition.y);
            SingletonMonoBehaviour<CommonManager>.Instance.MoveToY(ins, -150, 0.2f);
            SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(image_tyoki,0.8f,1f,0.15f);
            break;

        case CommonManager.PA:
            ins.GetComponent<UnityEngine.UI.Image>().sprite = sprite_pa;
            SingletonMonoBehaviour<CommonManager>.Instance.SetXY(ins,image_pa.transform.localPosition.x,image_pa.transform.localPosition.y);
            SingletonMonoBehaviour<CommonManager>.Instance.MoveToXY(ins, 100, -150, 0.2f);
            SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(image_pa,0.8f,1f,0.15f);
            break;
        }

        yield return new WaitForSeconds(0.1f);

        Vector2 effect_pos = ins.transform.position;
        // The effect lands up to 0.3 world units off on each axis from where the hand sprite is
        // after the wait.
        effect_pos = new Vector2(Random.Range(effect_pos.x - 0.3f, effect_pos.x + 0.3f), Random.Range(effect_pos.y - 0.3f, effect_pos.y + 0.3f));

        // The check comes after the wait because GameOver may set CLEAR during it, so a hand
        // arriving after game over changes neither the list nor the score.
        if (game_type == eGameType.TYPE_CLEAR)
            yield break;

        // EnemyScript.Attack decides whether this hand counts as a hit on the front enemy.
        if(enemy_list[0].GetComponent<EnemyScript>().Attack(val))
        {
            int score_x = 0;
            int score_y = 0;

            // Score popups appear on the hand's side: left for GU, right for PA, and a random side
            // for TYOKI.
            switch (val)
            {
            case CommonManager.GU:
                SingletonMonoBehaviour<CommonManager>.Instance.GetPrefab("Prefab/effect_gu", effect_pos, 2.0f);
                score_x = UnityEngine.Random.Range(-240, -160);
                score_y = UnityEngine.Random.Range(-150, -60);
                break;

            case CommonManager.TYOKI:
                SingletonMonoBehaviour<CommonManager>.Instance.GetPrefab("Prefab/effect_tyoki", effect_pos, 2.0f);
                score_x = Random.Range(-240, -160);

                if(SingletonMonoBehaviour<CommonManager>.Instance.GetRandom(1,2))
                {
                    score_x = Random.Range(160, 240);
                }

                score_y = UnityEngine.Random.Range(-200, -170);
                break;

            case CommonManager.PA:
                SingletonMonoBehaviour<CommonManager>.Instance.GetPrefab("Prefab/effect_pa", effect_pos, 2.0f);
                score_x = Random.Range(160, 240);
                score_y = UnityEngine.Random.Range(-150, 60);
                break;
            }

            SingletonMonoBehaviour<CommonManager>.Instance.Shake(Camera.main.gameObject,0.1f,0.2f);

            // Delete's result picks the reward: -1 counts a present, 1 or more is the bonus count
            // passed to AddScore, and anything below 1 scores as a plain hit.
            int del_type = enemy_list[0].GetComponent<EnemyScript>().Delete(val);

            if(del_type == -1)
            {
                Present();
            }

            // Removal comes after Delete and before the empty-list check below, which chooses
            // between a refill and Sort.
            enemy_list.RemoveAt(0);

            UpdateExp();

            if(del_type >= 1)
            {
                // score_time at this moment is the hit's value, so faster hits score more: with
                // score_limit_time at 500, a hit 1 second after the last reset is worth 400.
                AddScore((int)score_time, score_x, score_y, del_type);
            }
            else
            {
                AddScore((int)score_time, score_x, score_y);
            }

            count += 1;
            // Each hit adds 40 to the bar; a cleared list adds another 100 below.
            UpdateBar(40);

            // An empty list means the stage is cleared: a new list is built, stage rises, a win
            // type from 0 to 2 is drawn and announced, and a level bonus of score_limit_time *
            // level / 10 is paid, such as 500 * 3 / 10 = 150, before the limit grows by 100.
            if(enemy_list.Count <= 0)
            {
                CreateList();

                stage = stage + 1;
                int win_type = Random.Range(0,3);

                SingletonMonoBehaviour<CommonManager>.Instance.setWinType(win_type);

                switch(win_type)
                {
                case CommonManager.WIN:
                    image_mode.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Image/comment_win");
                    text_mode.text = "勝って";
                    text_mode.color = new Color(0.8f, 0.4f, 0.4f);
                    SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_WIN);
                    break;
                case CommonManager.DRAW:
                    image_mode.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Image/comment_draw");
                    text_mode.text = "あいこ";
                    text_mode.color = new Color(0.7f, 0.7f, 0f);
                    SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_DRAW);
                    break;
                case CommonManager.LOSE:
                    image_mode.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Image/comment_lose");
                    text_mode.text = "負けて";
                    text_mode.color = new Color(0.3f, 0.6f, 0.3f);
                    SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_LOSE);
                    break;
                }

                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_SPEEDUP);
                SingletonMonoBehaviour<CommonManager>.Instance.ScaleFromTo(image_mode,0.2f,1f,0.2f);

                if(jump_time <= 0)
                {
                    SingletonMonoBehaviour<CommonManager>.Instance.Jump(image_chara);
                    jump_time = 1;
                }

                UpdateBar(100);
                AddScore((int)(score_limit_time * level / 10), (int)image_chara.transform.localPosition.x, (int)image_chara.transform.localPosition.y + 50 ,-1);
            
                //次回ステージ延長加算
                score_limit_time += 100;
                // Set again because the AddScore call above reset score_time to the old limit.
                score_time = score_limit_time;

            }
            else
            {
                Sort();
            }

            // A hit clears the miss cooldown, so the next miss is penalised at once.
            miss_time = 0;
        }
        else
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_MISS);

            // Only the first miss in each one-second window costs 450 and spawns the effect; later
            // misses in that window only play the sound.
            if(miss_time <= 0)
            {
                UpdateBar(-450);
                SingletonMonoBehaviour<CommonManager>.Instance.GetPrefab("Prefab/effect_miss", new Vector2(0,-0.3f),3.0f);
                miss_time = 1;
            }
        }
    }

    /// <summary>
    /// Ends the round once: the CLEAR check and the switch to CLEAR both run before the first
    /// yield, so any later call stops at the check. It freezes play, throws out up to four enemies
    /// behind the front one, pays an end bonus of score * level / 100 (2000 at level 5 gives 100),
    /// saves the results, may ask for a name, sends the ranking, writes experience back and loads
    /// the result scene.
    /// </summary>
    private IEnumerator GameOver()
    {
        if(game_type == eGameType.TYPE_CLEAR)
            yield break;

        //=================================================
        //ランキング送信
        //=================================================
        SingletonMonoBehaviour<RankingManager>.Instance.SignUp(SingletonMonoBehaviour<DataBaseManager>.Instance.getString("NAME"));

        // Title and retry stay disabled for the rest of the sequence.
        button_title.GetComponent<UnityEngine.UI.Button>().interactable = false;
        button_retry.GetComponent<UnityEngine.UI.Button>().interactable = false;

        SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
        iTween.Stop(image_chara);

        if(enemy_list.Count > 0)
        {
            iTween.Stop(enemy_list[0]);
        }

        // This jump does not set jump_time, which no longer counts down outside PLAY anyway.
        if(jump_time <= 0)
        {
            SingletonMonoBehaviour<CommonManager>.Instance.Jump(image_chara);
        }

        game_type = eGameType.TYPE_CLEAR;
        SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(SoundManager.TYPE_VOICE_SOKOMADE);
        text_timeup.SetActive(true);
        SingletonMonoBehaviour<CommonManager>.Instance.MoveRightToLeft(text_timeup,3,0);

        int move_x = 0;
        int move_y = 0;
        // Indexes 1 to 4 fly to the corners at x ±5 and y ±6 while spinning to 900 degrees on z
        // over 2 seconds; index 0 was stopped above and stays put.
        for(int i = 1;i < enemy_list.Count;i++)
        {
            if(i > 4)
                break;

            move_x = 0;
            move_y = 0;

            switch(i)
            {
            case 1:
                move_x = -5;
                move_y = 6;
                break;
            case 2:
                move_x = 5;
                move_y = 6;
                break;
            case 3:
                move_x = -5;
                move_y = -6;
                break;
            case 4:
                move_x = 5;
                move_y = -6;
                break;
            }

            iTween.MoveTo(enemy_list[i], iTween.Hash("position", new Vector3(move_x,move_y,0), "time", 2f));
            iTween.RotateTo(enemy_list[i], iTween.Hash("z", 900, "time", 2f));
        }

        yield return new WaitForSeconds(1.0f);

        // No end bonus at a score of 0; otherwise AddScore with type -1 adds it to score before
        // the 0.1 second wait that comes before setScore.
        if(score > 0)
        {
            AddScore(score * level / 100, (int)image_chara.transform.localPosition.x, (int)image_chara.transform.localPosition.y + 50 ,-1);
        }

        yield return new WaitForSeconds(0.1f);

        SingletonMonoBehaviour<CommonManager>.Instance.setScore(score);
        SingletonMonoBehaviour<CommonManager>.Instance.setPresent(present);
        SingletonMonoBehaviour<CommonManager>.Instance.setCount(count);

        //1プレイ目はネーム入力
        if(SingletonMonoBehaviour<DataBaseManager>.Instance.getData("PLAYCOUNT") <= 1 && SingletonMonoBehaviour<DataBaseManager>.Instance.getString("NAME") == "名無し")
        {
            // Reached only when PLAYCOUNT is at most 1 and the stored name still equals the
            // default literal; the dialog slides in and the coroutine waits on WaitInputOk.
            yield return new WaitForSeconds(1.5f);

            image_name.SetActive(true);
            image_name.transform.SetAsLastSibling();
            SingletonMonoBehaviour<CommonManager>.Instance.MoveToY(image_name,0,0.8f);

            yield return StartCoroutine(SingletonMonoBehaviour<CommonManager>.Instance.WaitInputOk());

            SingletonMonoBehaviour<CommonManager>.Instance.MoveToY(image_name,1920,0.8f);

            string name = GameObject.Find("InputFieldName").GetComponent<UnityEngine.UI.InputField>().text;

            // An empty entry falls back to the default name, so this path never stores an empty
            // NAME.
            if(name == string.Empty)
            {
                name = "名無し";
            }

            SingletonMonoBehaviour<DataBaseManager>.Instance.setData("NAME",name);

            yield return new WaitForSeconds(0.1f);

            SingletonMonoBehaviour<RankingManager>.Instance.ChangeName(name);
            yield return new WaitForSeconds(0.3f);
        }

        // Sent after any name change, with the final score including the end bonus.
        SingletonMonoBehaviour<RankingManager>.Instance.SendRanking(RankingManager.RankingType.Ranking,score);

        // After this pause, the experience gained this round is written back for the character
        // number kept by Init.
        yield return new WaitForSeconds(2.0f);

        //経験値書き換え
        SingletonMonoBehaviour<DataBaseManager>.Instance.setCharaExpOverWrite(SingletonMonoBehaviour<CommonManager>.Instance.getCharaNo(),exp);

        yield return new WaitForSeconds(0.5f);

        // Switches straight to the result scene, without the FadeManager fade that the buttons
        // use.
        Application.LoadLevel("result");
    }

    /// <summary>
    /// Tweens the first four enemies over 0.2 seconds to local y -50, 250, 550 and 850, 300 apart,
    /// and starts a looping scale on the front one. Shorter lists stop early, and an empty list is
    /// left alone.
    /// </summary>
    private void Sort()
    {
        for(int i = 0;i < 4;i++)
        {
            if(enemy_list.Count <= i)
                break;

            iTween.MoveTo(enemy_list[i], iTween.Hash("y", (-50 + (i * 300)), "isLocal", true, "time", 0.2f));
        }

        if(enemy_list.Count >= 1)
            SingletonMonoBehaviour<CommonManager>.Instance.ScaleLoop(enemy_list[0], 1.1f);
    }

    /// <summary>
    /// Changes the bar by val through CommonManager.setBar, passing 760, twice the 380 midpoint
    /// used below. It then recolours the bar from the new width and starts GameOver once the width
    /// reaches 0. Above 380 the colour runs from BAR1 at 760 to BAR2 at 380, so a width of 570
    /// gives (570 - 380) / 380 = 0.5 and sits halfway; below that it runs from BAR2 at 380 to BAR3
    /// at 0.
    /// </summary>
    private void UpdateBar(float val)
    {
        SingletonMonoBehaviour<CommonManager>.Instance.setBar(transform_bar, 760, val);

        if(transform_bar.sizeDelta.x > 380)
        {
            color_bar.color = BAR1 + (BAR2 - BAR1) * (1 - ((transform_bar.sizeDelta.x - 380) / (380)));
        }
        else
        {
            color_bar.color = BAR2 + (BAR3 - BAR2) * (1 - ((transform_bar.sizeDelta.x) / (380)));
        }

        if(transform_bar.sizeDelta.x <= 0)
        {
            StartCoroutine(GameOver());
        }
    }

    /// <summary>
    /// Brings the cut-in to the front, slides it to x 0 over 0.5 seconds, holds it, slides it to
    /// -1200 over 0.4 seconds and hides it; the 1.5 second hold matches Ready's 1.5 second wait.
    /// </summary>
    private IEnumerator CutIn()
    {
        image_cutin.transform.SetAsLastSibling();
        SingletonMonoBehaviour<CommonManager>.Instance.MoveToX(image_cutin,0,0.5f);

        yield return new WaitForSeconds(1.5f);

        SingletonMonoBehaviour<CommonManager>.Instance.MoveToX(image_cutin,-1200,0.4f);
        yield return new WaitForSeconds(0.4f);

        image_cutin.SetActive(false);
    }

    void Update()
    {
        if(game_type == eGameType.TYPE_STOP)
            return;

        // While playing, the bar drains by (50 + 2 * stage) * (0.8 + width / 1000) per second, so
        // a fuller bar drains faster: at stage 0 a width of 760 loses 78 per second and a width of
        // 0 loses 40.
        if(game_type == eGameType.TYPE_PLAY)
        {
            //ゲージ更新
            UpdateBar(-Time.deltaTime * (50 + stage * 2 ) * (0.8f + transform_bar.sizeDelta.x / 1000f));

            //スコア更新
            score_time -= Time.deltaTime * score_limit_time / 5f;
            // score_time falls by a fifth of score_limit_time each second, so from 500 it reaches
            // the floor of 100 after 4 seconds.
            score_time = Mathf.Max(score_time, 100);

            //ジャンプタイマー
            if(jump_time > 0)
            {
                jump_time -= Time.deltaTime;
                jump_time = Mathf.Max(jump_time,0);
            }

            //エフェクトタイマー
            if(miss_time > 0)
            {
                miss_time -= Time.deltaTime;
                miss_time = Mathf.Max(miss_time,0);
            }
        }
        else
        {
            return;
        }

        //-------------------------------------
        //タッチ
        //-------------------------------------
        for(int i = 0;i < Input.touchCount; i++)
        {
            // Only touches that begin this frame count, so a held finger plays a single hand; the
            // collider under each one is matched by tag to a hand.
            if(Input.touches[i].phase == TouchPhase.Began)
            {
                //タッチしたポジション
                float pos_x = Input.touches[i].position.x;
                float pos_y = Input.touches[i].position.y;
                Collider2D col = SingletonMonoBehaviour<CommonManager>.Instance.getTouchCollider2D(pos_x, pos_y);

                if(col == null)
                {
                    Debug.Log("null");
                }
                else
                if(col.tag == "Gu")
                {
                    Janken(CommonManager.GU);
                }
                else
                if(col.tag == "Tyoki")
                {
                    Janken(CommonManager.TYOKI);
                }
                else
                if(col.tag == "Pa")
                {
                    Janken(CommonManager.PA);
                }
                else
                if(col.tag == "Player")
                {
                }
            }
        }
    }
}
