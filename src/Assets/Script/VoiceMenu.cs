/*
 * Lists every voice in pages of ten. It works either as a gallery with per-category ON/OFF toggles
 * or, when alerm_flg is set, as a picker that assigns a voice to the alarm being edited. Start
 * fills the page, slides the panel in and keeps taps locked until startEnd. Taps on unlocked
 * voices play them, and in picker mode also store the choice and close. closeTap slides the panel
 * out, and closeEnd unlocks taps and destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

//*********************************
// ボイス一覧（ボイスギャラリー / ボイスアラーム選択）
//*********************************
public class VoiceMenu : MonoBehaviour
{
	public bool alerm_flg;		// ボイスアラーム用（voice_all_def）
	private const int PAGE_CNT = 10;
	/// <summary>
	/// Zero-based page index; nextTap and backTap wrap it at both ends.
	/// </summary>
	private int page;
	private bool tap_flg;

	/// <summary>
	/// Index 0 is unused because the settings loop runs over 1 to 6.
	/// </summary>
	private string[] setting_str_jp = { "", "挨拶", "タップ", "参戦", "カットイン", "ストーリー", "ガチャ" };
	private string[] setting_str_eng = { "", "Greeting", "Tap", "Join", "Cut-in", "Story", "Gacha" };

	void Start()
	{
		page = 0;
		bool jp = BattleManager.getInstance().getSaveData().gengo_kbn == 1;
		Transform bg = transform.FindChild("Canvas").FindChild("bg");
		if (alerm_flg)
		{
			bg.FindChild("title").GetComponent<Text>().text = jp ? "アラームのボイス" : "Alarm voice";
		}
		else
		{
			bg.FindChild("title").GetComponent<Text>().text = jp ? "ボイス一覧" : "Voice list";
		}
		setParam();
		if (!alerm_flg)
		{
			setSettingParam();
		}

		bg.GetComponent<CanvasGroup>().alpha = 0;
		BattleManager.getInstance().setTapFlg(false);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "onupdate", "fade"));
		iTween.MoveTo(bg.gameObject, iTween.Hash("time", 0.4f, "y", 50, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "startEnd", "oncompletetarget", gameObject));
	}

	// 通し番号のキャラクター
	private int getKyara(int voice_no)
	{
		// Scans from the highest character down and returns the first whose start number is at or
		// below voice_no. Anything below character 1's start belongs to the princess, 0.
		for (int k = 14; k > 0; k--)
		{
			if (voice_no >= Util.getKyaraVoiceStartNo(k))
			{
				return k;
			}
		}
		return 0;
	}

	// 1ページ分の表示
	public void setParam()
	{
		bool jp = BattleManager.getInstance().getSaveData().gengo_kbn == 1;
		Transform bg = transform.FindChild("Canvas").FindChild("bg");
		// Ceiling division: 95 voices would give (95 + 9) / 10 = 10 pages.
		int max_page = (Const.VOICE_CNT + PAGE_CNT - 1) / PAGE_CNT;
		bg.FindChild("page").GetComponent<Text>().text = (page + 1) + "/" + max_page;
		for (int i = 0; i < PAGE_CNT; i++)
		{
			int voice_no = page * PAGE_CNT + i;
			Transform row = bg.FindChild("voice" + i);
			// Rows past the last voice on the final page are hidden.
			if (voice_no >= Const.VOICE_CNT)
			{
				row.gameObject.SetActive(false);
				continue;
			}
			row.gameObject.SetActive(true);
			bool ok = BattleManager.getInstance().getSaveData().voice_kbn[voice_no] == 1;
			int kyara = getKyara(voice_no);
			// Character k above 0 maps to ally k - 1, and the number shown is one-based within
			// that character.
			string name = kyara == 0 ? (jp ? "イーリス" : "Iris") : BattleManager.getInstance().getNakamaName(kyara - 1);
			row.FindChild("Text").GetComponent<Text>().text = ok ? name + " No." + (voice_no - Util.getKyaraVoiceStartNo(kyara) + 1) : "？？？？？";
			row.FindChild("non").gameObject.SetActive(!ok);
		}
	}

	// ボイス設定(voice_setting[1..6])の表示
	public void setSettingParam()
	{
		bool jp = BattleManager.getInstance().getSaveData().gengo_kbn == 1;
		for (int i = 1; i < 7; i++)
		{
			bool on = BattleManager.getInstance().getSaveData().voice_setting[i] == 1;
			transform.FindChild("Canvas").FindChild("bg").FindChild("setting" + i).FindChild("Text").GetComponent<Text>().text = (jp ? setting_str_jp[i] : setting_str_eng[i]) + (on ? ":ON" : ":OFF");
		}
	}

	// ボイスを押した
	public void voiceTap(int row)
	{
		int voice_no = page * PAGE_CNT + row;
		// Locked voices, empty rows and taps during a slide are ignored.
		if (!BattleManager.getInstance().getTapFlg() || voice_no >= Const.VOICE_CNT || BattleManager.getInstance().getSaveData().voice_kbn[voice_no] != 1)
		{
			return;
		}
		int kyara = getKyara(voice_no);
		BattleManager.getInstance().playVoice(Const.VOICE_MODE_KAKUNIN, kyara, voice_no - Util.getKyaraVoiceStartNo(kyara), 0);
		if (alerm_flg)
		{
			// アラームにセットして閉じる
			int alerm_no = BattleManager.getInstance().getAlermSettingNo();
			BattleManager.getInstance().getSaveData().alerm_alerm[alerm_no] = voice_no;
			// Refreshes the matching alarm row on the settings screen; row names are one-based, so
			// alarm 0 is alerm1.
			BattleManager.getInstance().transform.root.FindChild("Setting").FindChild("Canvas").FindChild("setting").FindChild("alerm").FindChild("bg").FindChild("alerm" + (alerm_no + 1)).GetComponent<Alerm>().setParam();
			// Taps are still enabled here, so closeTap's own check passes and the panel closes.
			closeTap();
		}
	}

	// ボイス設定のON/OFF
	public void settingTap(int kbn)
	{
		if (BattleManager.getInstance().getTapFlg())
		{
			BattleManager.getInstance().playSe(0);
			int[] setting = BattleManager.getInstance().getSaveData().voice_setting;
			// Toggles between 1 and 0; any value other than 1 becomes 1.
			setting[kbn] = setting[kbn] == 1 ? 0 : 1;
			setSettingParam();
		}
	}

	public void nextTap()
	{
		if (BattleManager.getInstance().getTapFlg())
		{
			BattleManager.getInstance().playSe(0);
			page++;
			// Going past the last page wraps to the first.
			if (page * PAGE_CNT >= Const.VOICE_CNT)
			{
				page = 0;
			}
			setParam();
		}
	}

	public void backTap()
	{
		if (BattleManager.getInstance().getTapFlg())
		{
			BattleManager.getInstance().playSe(0);
			page--;
			if (page < 0)
			{
				// Wraps to the last page, the same index as max_page - 1.
				page = (Const.VOICE_CNT - 1) / PAGE_CNT;
			}
			setParam();
		}
	}

	public void closeTap()
	{
		if (BattleManager.getInstance().getTapFlg())
		{
			BattleManager.getInstance().playSe(0);
			BattleManager.getInstance().setTapFlg(false);
			// Fades out while sliding off to y 1040; closeEnd runs when the slide ends.
			iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fade"));
			iTween.MoveTo(transform.FindChild("Canvas").FindChild("bg").gameObject, iTween.Hash("time", 0.3f, "y", 1040, "easeType", iTween.EaseType.easeInBack, "oncomplete", "closeEnd", "oncompletetarget", gameObject));
		}
	}

	public void fade(float f)
	{
		transform.FindChild("Canvas").FindChild("bg").GetComponent<CanvasGroup>().alpha = f;
	}

	public void startEnd()
	{
		BattleManager.getInstance().setTapFlg(true);
	}

	public void closeEnd()
	{
		BattleManager.getInstance().setTapFlg(true);
		Destroy(gameObject);
	}

	public void onCloseClick()
	{
		Util.onButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("bg").FindChild("close").gameObject);
	}

	public void unCloseClick()
	{
		Util.unButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("bg").FindChild("close").gameObject);
	}
}
