/*
 * Drives one character slot in a selection screen: setNo fills it from CommonManager's sprite and
 * DataBaseManager's level, setSelect toggles the highlight and stores the chosen number, and Jump
 * animates the picture. A one-second jump_time cooldown, counted down in Update, blocks repeat
 * jumps and makes isEnable report false meanwhile. Awake must run first, since it finds the child
 * objects the other methods use.
 */
using System.Collections; using UnityEngine; using UnityEngine.UI; using System.Collections.Generic; public class PlayerScript : MonoBehaviour { private int chara_no; private bool is_enabled; private float jump_time; private GameObject effect_select; private Image image_chara; private GameObject image_star; private void Awake() { chara_no = 0; is_enabled = true; jump_time = 0.0f; effect_select = transform.FindChild("UI_Light_04_Loop (S=0.60)").gameObject; effect_select.SetActive(false); image_chara = transform.FindChild("ImageChara").GetComponent<Image>(); image_star = transform.FindChild("ImageStar").gameObject; image_star.SetActive(false); }
    public bool isEnable() { return (is_enabled == true && jump_time == 0.0f) ; }
    public void setSelect(bool select) {
        // This runs on deselect too, so after 0.8 s the slot's number is written under "NO" either
        // way.
        StartCoroutine(setDB(chara_no));
        if (select == true) { effect_select.SetActive(true); image_star.SetActive(true);
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(SoundManager.TYPE_SE_BUTTON);
        } else { effect_select.SetActive(false);image_star.SetActive(false); } }
    private IEnumerator setDB(int val){ yield return new WaitForSeconds(0.8f); SingletonMonoBehaviour<DataBaseManager>.Instance.setData("NO", val); }
    public int getCharaNo() { return chara_no; }
    public bool setNo(int no) {
        bool ret = false;
        chara_no = no;
        if (no == 0) { transform.FindChild("Text").GetComponent<Text>().text = "ランダム"; image_chara.color = new Color(0, 0, 0, 0); } else {
            image_chara.sprite = SingletonMonoBehaviour<CommonManager>.Instance.GetSprite(no);
            float level = SingletonMonoBehaviour<DataBaseManager>.Instance.getCharaLevel(no);
            // A level of -1 disables and dims the slot and keeps the return false; a level of 0 or
            // more shows truncated, so 2.7 reads "Lv.2".
            if (level == -1) { is_enabled = false; image_chara.color = new Color(0, 0, 0, 0.5f); } else { if (level >= 0) { transform.FindChild("TextLevel").GetComponent<Text>().text = "Lv." + ((int)level).ToString(); } ret = true; } transform.FindChild("TextNo").GetComponent<Text>().text = "No." + no.ToString(); }
        // Highlights the slot already stored as chosen, without the sound setSelect plays.
        if (SingletonMonoBehaviour<DataBaseManager>.Instance.getData("NO") == no) { effect_select.SetActive(true); image_star.SetActive(true); } return ret; }
    public void Jump() {
        // Slot 0 never jumps: setting the cooldown makes the check below return, and isEnable
        // reads false for about a second.
        if (chara_no == 0) { jump_time = 1.0f; }
        if (is_enabled == false || jump_time > 0.0f) { return; }
        SingletonMonoBehaviour<CommonManager>.Instance.Jump(image_chara.gameObject);
        jump_time = 1.0f;
    }
    // Update is called once per frame
    void Update ()
    {
        jump_time -= Time.deltaTime;
        // The clamp matters because isEnable tests for exactly zero.
        if (jump_time < 0) { jump_time = 0; }
	}
}
