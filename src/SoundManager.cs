/*
 * Keeps one audio player that survives scene loads and loads every BGM, SE and voice clip from
 * Resources once in Awake. Clips are played by using the integer TYPE_ constants as array indexes.
 * Volume and mute live in the shared volume object: Init fills it from DataBaseManager flags, and
 * Update copies it onto every AudioSource each frame, so callers change levels through volume
 * rather than through the sources. BGM uses one looping source, while SE and voice each use a pool
 * of sources and take the first idle one for each request.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
	//---------------------------------------------------------
	//Define
	//---------------------------------------------------------
	public class SoundVolume
	{
		/// <summary>
		/// Update reads these values every frame; a value of 0 silences that channel without muting
		/// it, and SoundManager.Init replaces BGM, Voice and SE during Awake, leaving Mute as it
		/// is.
		/// </summary>
		public bool		Mute	= false;
		public float	BGM		= 0.8f;
		public float	Voice	= 1.0f;
		public float	SE		= 1.0f;

		/// <summary>
		/// Zeroes all three channels and clears Mute; unlike SoundManager.Init, it ignores the
		/// saved flags.
		/// </summary>
		public void Init()
		{
			BGM = 0.0f;
			Voice = 0.0f;
			SE = 0.0f;
			Mute = false;
		}
	}

	//BGMの種類
	public const int TYPE_BGM_PLAY = 0;
	/// <summary>
	/// Each BGM constant is an index into BGM, and PlayBGM accepts any index below BGM.Length, so
	/// new constants must stay under 8 and need a matching load in Awake.
	/// </summary>
	public const int TYPE_BGM_TITLE = 1;
	public const int TYPE_BGM_TUTORIAL = 2;
	public const int TYPE_BGM_RESULT = 3;

	//SEの種類
	public const int TYPE_SE_GU = 0;
	/// <summary>
	/// SE constants index the SE array and its loads in Awake; the array holds 32, so new values
	/// must stay below 32.
	/// </summary>
	public const int TYPE_SE_TYOKI = 1;
	public const int TYPE_SE_PA = 2;
	public const int TYPE_SE_SPEEDUP = 3;
	public const int TYPE_SE_SCORE = 4;
	public const int TYPE_SE_MISS = 5;
	public const int TYPE_SE_GET = 6;
	public const int TYPE_SE_PRESENT = 7;
	public const int TYPE_SE_START = 8;
	public const int TYPE_SE_CLOSE = 9;
	public const int TYPE_SE_BUTTON = 10;
	public const int TYPE_SE_SYAKA = 11;
	public const int TYPE_SE_FON = 12;
	public const int TYPE_SE_GET_NEW = 13;
	public const int TYPE_SE_POWER = 14;
	public const int TYPE_SE_SCOREUP = 15;
	public const int TYPE_SE_BONUS = 16;
	public const int TYPE_SE_BUTTON2 = 17;
	public const int TYPE_SE_OMIKUJI = 18;
	public const int TYPE_SE_CHARA_BONUS = 19;
	public const int TYPE_SE_NOGET = 20;
	public const int TYPE_SE_COOL = 21;



	//ボイスの種類
	public const int TYPE_VOICE_TITLE = 0;
	/// <summary>
	/// Voice constants index the Voice array, which holds 16, so new values must stay below 16.
	/// </summary>
	public const int TYPE_VOICE_JANKEN = 1;
	public const int TYPE_VOICE_WIN = 2;
	public const int TYPE_VOICE_DRAW = 3;
	public const int TYPE_VOICE_LOSE = 4;
	public const int TYPE_VOICE_SOKOMADE = 5;
	public const int TYPE_VOICE_RESULT = 6;
	public const int TYPE_VOICE_BEST = 7;
	public const int TYPE_VOICE_LEVELUP = 8;
	public const int TYPE_VOICE_OYASUMI = 9;
	public const int TYPE_VOICE_CHARA_GET = 10;
	public const int TYPE_VOICE_GEKIRARE_GET = 11;
	public const int TYPE_VOICE_TITLE2 = 12;
	public const int TYPE_VOICE_TITLE3 = 13;
	//---------------------------------------------------------
	//Value
	//---------------------------------------------------------
	private AudioSource		BGMsource;
	/// <summary>
	/// Public so other code can change levels; Update reapplies it to the sources every frame.
	/// </summary>
	public SoundVolume		volume = new SoundVolume();
	/// <summary>
	/// Pool of 32 SE sources, so up to 32 effects can overlap; a request made while all 32 are
	/// playing is dropped by PlaySE.
	/// </summary>
	private AudioSource[]	SEsources = new AudioSource[32];
	/// <summary>
	/// Voice pool of 16 sources, used the same way by PlayVoiceCoroutine.
	/// </summary>
	private AudioSource[]	VoiceSources = new AudioSource[16];

	//サウンドファイルの格納場所
	private AudioClip[] BGM = new AudioClip[8];
	private AudioClip[] SE = new AudioClip[32];
	private AudioClip[] Voice = new AudioClip[16];
	//---------------------------------------------------------
	//Method
	//---------------------------------------------------------
	void Awake()
	{
		Debug.Log("soundmanager");

		// A second SoundManager in a later scene destroys only its own component and returns
		// before loading clips or adding sources, leaving the first instance in charge.
		if (this != SingletonMonoBehaviour<SoundManager>.Instance) {
			Destroy(this);
			return;
		}

		DontDestroyOnLoad(gameObject);
		// Init can run before the sources exist because it only sets volume values; Update applies
		// them to the sources later.
		Init();

		//BGMの読み込み
		BGM[TYPE_BGM_PLAY] = Resources.Load("Sound/bgm_play") as AudioClip;
		BGM[TYPE_BGM_TITLE] = Resources.Load("Sound/bgm_title") as AudioClip;
		BGM[TYPE_BGM_TUTORIAL] = Resources.Load("Sound/bgm_tutorial") as AudioClip;
		BGM[TYPE_BGM_RESULT] = Resources.Load("Sound/bgm_result") as AudioClip;

		//SEの読み込み
		SE[TYPE_SE_GU] = Resources.Load("Sound/se_gu") as AudioClip;
		SE[TYPE_SE_TYOKI] = Resources.Load("Sound/se_tyoki") as AudioClip;
		SE[TYPE_SE_PA] = Resources.Load("Sound/se_pa") as AudioClip;
		SE[TYPE_SE_SPEEDUP] = Resources.Load("Sound/se_speedup") as AudioClip;
		SE[TYPE_SE_SCORE] = Resources.Load("Sound/se_score") as AudioClip;
		SE[TYPE_SE_MISS] = Resources.Load("Sound/se_miss") as AudioClip;
		SE[TYPE_SE_GET] = Resources.Load("Sound/se_get") as AudioClip;
		SE[TYPE_SE_PRESENT] = Resources.Load("Sound/se_present") as AudioClip;
		SE[TYPE_SE_START] = Resources.Load("Sound/se_start") as AudioClip;
		SE[TYPE_SE_CLOSE] = Resources.Load("Sound/se_close") as AudioClip;
		SE[TYPE_SE_BUTTON] = Resources.Load("Sound/se_button") as AudioClip;
		SE[TYPE_SE_SYAKA] = Resources.Load("Sound/se_syaka") as AudioClip;
		SE[TYPE_SE_FON] = Resources.Load("Sound/se_fon") as AudioClip;
		SE[TYPE_SE_GET_NEW] = Resources.Load("Sound/se_get_new") as AudioClip;
		SE[TYPE_SE_POWER] = Resources.Load("Sound/se_power") as AudioClip;
		SE[TYPE_SE_SCOREUP] = Resources.Load("Sound/se_scoreup") as AudioClip;
		SE[TYPE_SE_BONUS] = Resources.Load("Sound/se_bonus") as AudioClip;
		SE[TYPE_SE_BUTTON2] = Resources.Load("Sound/se_button2") as AudioClip;
		SE[TYPE_SE_OMIKUJI] = Resources.Load("Sound/se_omikuji") as AudioClip;
		SE[TYPE_SE_CHARA_BONUS] = Resources.Load("Sound/se_chara_bonus") as AudioClip;
		SE[TYPE_SE_NOGET] = Resources.Load("Sound/se_noget") as AudioClip;
		SE[TYPE_SE_COOL] = Resources.Load("Sound/se_cool") as AudioClip;


		//ボイスの読み込み
		Voice[TYPE_VOICE_TITLE] = Resources.Load("Sound/voice_title") as AudioClip;
		Voice[TYPE_VOICE_JANKEN] = Resources.Load("Sound/voice_janken") as AudioClip;
		Voice[TYPE_VOICE_WIN] = Resources.Load("Sound/voice_win") as AudioClip;
		Voice[TYPE_VOICE_DRAW] = Resources.Load("Sound/voice_draw") as AudioClip;
		Voice[TYPE_VOICE_LOSE] = Resources.Load("Sound/voice_lose") as AudioClip;
		Voice[TYPE_VOICE_SOKOMADE] = Resources.Load("Sound/voice_sokomade") as AudioClip;
		Voice[TYPE_VOICE_RESULT] = Resources.Load("Sound/voice_result") as AudioClip;
		Voice[TYPE_VOICE_BEST] = Resources.Load("Sound/voice_best") as AudioClip;
		Voice[TYPE_VOICE_LEVELUP] = Resources.Load("Sound/voice_levelup") as AudioClip;
		Voice[TYPE_VOICE_OYASUMI] = Resources.Load("Sound/voice_oyasumi") as AudioClip;
		Voice[TYPE_VOICE_CHARA_GET] = Resources.Load("Sound/voice_chara_get") as AudioClip;
		Voice[TYPE_VOICE_GEKIRARE_GET] = Resources.Load("Sound/voice_gekirare_get") as AudioClip;
		Voice[TYPE_VOICE_TITLE2] = Resources.Load("Sound/voice_title2") as AudioClip;
		Voice[TYPE_VOICE_TITLE3] = Resources.Load("Sound/voice_title3") as AudioClip;

		//BGM用AudioSourceを生成
		BGMsource = gameObject.AddComponent<AudioSource>();

		//ループ再生
		BGMsource.loop = true;

		// Adds the SE pool as extra AudioSource components on this same GameObject, one per array
		// slot.
		for (int i = 0; i < SEsources.Length; i++) {
			SEsources[i] = gameObject.AddComponent<AudioSource>();
		}

		//Voice用AudioSourceを生成
		for (int i = 0; i < VoiceSources.Length; i++) {
			VoiceSources[i] = gameObject.AddComponent<AudioSource>();
		}
	}

	/// <summary>
	/// Sets each channel from its saved flag: a stored 1 turns the channel on (SE 1.0, BGM 0.8,
	/// voice 1.0), and any other value sets it to 0. Mute is not touched.
	/// </summary>
	public void Init()
	{
		//SEのオンオフ設定
		if (DataBaseManager.Instance.getData("SE") == 1)
		{
			volume.SE = 1.0f;
		}
		else
		{
			volume.SE = 0.0f;
		}
		//bgmのオンオフ設定
		if (DataBaseManager.Instance.getData("BGM") == 1)
		{
			volume.BGM = 0.8f;
		}
		else
		{
			volume.BGM = 0.0f;
		}
		//ボイスのオンオフ設定
		if (DataBaseManager.Instance.getData("VOICE") == 1)
		{
			volume.Voice = 1.0f;
		}
		else
		{
			volume.Voice = 0.0f;
		}
	}
	/// <summary>
	/// Because every source gets its volume and mute from volume on each frame, any value set
	/// directly on an AudioSource is overwritten on the next frame.
	/// </summary>
	void Update()
	{
		//個別のAudioSourceにVolume設定を反映
		BGMsource.mute = volume.Mute;
		foreach (AudioSource source in SEsources) {
			source.mute = volume.Mute;
		}
		foreach (AudioSource source in VoiceSources) {
			source.mute = volume.Mute;
		}

		BGMsource.volume = volume.BGM;

		foreach (AudioSource source in SEsources) {
			source.volume = volume.SE;
		}
		foreach (AudioSource source in VoiceSources) {
			source.volume = volume.Voice;
		}
	}

	//BGM再生
	public void PlayBGM(int index)
	{
		//不正な値
		if (0 > index || BGM.Length <= index) {
			// Out-of-range indexes are ignored without any message.
			return;
		}

		//同じ曲が流れている場合はなにもしない
		if(BGMsource.clip == BGM[index]){
			// Asking for the track that is already assigned leaves it running instead of
			// restarting it from the beginning.
			Debug.Log("clip=" + BGMsource.clip +" index=" + index);
			return;
		}

		//今のBGMを停止
		BGMsource.Stop();

		//新しいBGMを設定&再生
		BGMsource.clip = BGM[index];
		// BGMsource.loop was set in Awake, so the new track repeats until StopBGM or another
		// PlayBGM.
		BGMsource.Play();
	}

	//BGM停止
	public void StopBGM()
	{
		BGMsource.Stop();
		// Clearing clip lets a later PlayBGM with the same index start that track again, which the
		// same-clip check would otherwise skip.
		BGMsource.clip = null;
	}

	//SE再生
	public void PlaySE(int index)
	{
		// Indexes that are inside the array but have no loaded clip still pass this check.
		if (0 > index || SE.Length <= index) {
			return;
		}

		//空いているAudioSourceを探してSEを再生
		foreach (AudioSource source in SEsources) {
			// Takes the first idle source in array order; if all 32 are busy, the request is
			// dropped.
			if (!source.isPlaying) {
				source.clip = SE[index];
				source.Play();

				return;
			}
		}
	}

	//SE停止
	public void StopSE()
	{
		// Stops and clears every pooled source, including idle ones.
		foreach (AudioSource source in SEsources) {
			source.Stop();
			source.clip = null;
		}
	}

	//ボイス再生
	public void PlayVoice(int index, float time = 0.0f)
	{

		// Returns at once; the range check, the optional wait of time seconds and the playback all
		// happen in the coroutine.
		StartCoroutine (PlayVoiceCoroutine (index, time));
	}

	IEnumerator PlayVoiceCoroutine(int index, float time)
	{
		if (0 > index || Voice.Length <= index) {
			yield break;
		}

		// A free source is searched for only after the wait, so the state of the pool at play time
		// decides whether the voice plays.
		if (time > 0.0f) {
			yield return new WaitForSeconds (time);
		}

		// As with SE, the first idle source of the 16 is used, and the voice is dropped when all
		// are busy.
		foreach (AudioSource source in VoiceSources) {
			if (!source.isPlaying) {
				source.clip = Voice [index];
				source.Play ();
				yield break;
			}
		}

	}

	//ボイス停止
	public void StopVoice()
	{
		// Only the sources are stopped; a PlayVoice call still in its delay is not cancelled and
		// plays afterwards.
		foreach (AudioSource source in VoiceSources) {
			source.Stop();
			source.clip = null;
		}
	}
}
