/*
 * Fills a Unity UI panel describing one item, chosen by the index no, and animates its buttons on
 * press and release. setParam takes the item's name from the Util tables in the language set in
 * the BattleManager save data. It also takes the level, description, frame and icon sprite, and
 * fits the icon within 248 units. A value of -1 in no marks summon mode: no becomes 0 and the
 * button reads as a summon button rather than a dismantle check. One tap_flg is shared by the
 * button and kaitai press handlers, so a second press is ignored until a release clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemMenu : MonoBehaviour
{

	public int no;
	/// <summary>
	/// Indexed by no / 10, one frame per ten items; for example, no 27 uses item_waku[2].
	/// </summary>
	public Sprite[] item_waku;
	/// <summary>
	/// Set by a press and cleared by a release, for either button.
	/// </summary>
	private bool tap_flg;

	// Use this for initialization
	void Start()
	{

	}

	//パラメータを設定
	public void setParam()
	{
		// The -1 marker must be read before no is reset to 0, because every later lookup uses no.
		bool summon = no == -1;
		if (summon)
		{
			no = 0;
		}
		//アイテム名を表示
		if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)//日本語
		{
			gameObject.transform.FindChild("name").GetComponent<Text>().text = Util.ITEM_INFO_JP[no, 0];
		}
		else //英語
		{
			gameObject.transform.FindChild("name").GetComponent<Text>().text = Util.ITEM_INFO_ENG[no, 0];
		}
		//レベル
		gameObject.transform.FindChild("kaitai").FindChild("lv").GetComponent<Text>().text = "Lv." + BattleManager.getInstance().getItemLv(no);
		//説明
		gameObject.transform.FindChild("info1").GetComponent<Text>().text = BattleManager.getInstance().getItemInfo(no);
        //枠
        gameObject.transform.FindChild("icon").GetComponent<Image>().sprite = item_waku[no / 10];
        //アイテム
        gameObject.transform.FindChild("icon").FindChild("item").GetComponent<Image>().sprite = BattleManager.getInstance().item_sp[no];
        //大きさ最適化
        float a = BattleManager.getInstance().item_sp[no].textureRect.size.x;
        float b = BattleManager.getInstance().item_sp[no].textureRect.size.y;
        // The longer side is capped at 248 and the aspect ratio is kept: 496x124 gives rate 0.5
        // and 248x62, while smaller sprites keep their native size.
        if (a >= b)
        {
            if (a > 248) //最大値を超えてたら調整
            {
                float rate = 248 / a;
                a *= rate;
                b *= rate;
            }
        }
        else
        {
            if (b > 248) //最大値を超えてたら調整
            {
                float rate = 248 / b;
                a *= rate;
                b *= rate;
            }
        }
        gameObject.transform.FindChild("icon").FindChild("item").GetComponent<RectTransform>().sizeDelta = new Vector2(a, b);
		//使い道
		if(no == 27 || no == 28)
		{
			gameObject.transform.FindChild("info2").GetComponent<Text>().text = BattleManager.getInstance().getItemInfo2(no);		
		}
		else
		{
			gameObject.transform.FindChild("info2").GetComponent<Text>().text = "";		
		}

		//ボタンのテキストを設定
		if (summon)
		{
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)//日本語
			{
				transform.FindChild("button").FindChild("Text").GetComponent<Text>().text = "アイテム召喚";
			}
			else
			{
				transform.FindChild("button").FindChild("Text").GetComponent<Text>().text = "Item Summon";
			}
		}
		else
		{
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)//日本語
			{
				transform.FindChild("kaitai").FindChild("Text").GetComponent<Text>().text = "解体確認";
			}
			else
			{
				transform.FindChild("kaitai").FindChild("Text").GetComponent<Text>().text = "Dest Confirm";
			}
		}
	}

	//決定ボタン
	public void onButtonClick()
	{
		// A press counts only when BattleManager allows taps and no other press is active.
		if (BattleManager.getInstance().getTapFlg() && !tap_flg)
		{
			tap_flg = true;
			iTween.ScaleTo(gameObject.transform.FindChild("button").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
	//指を離した場合
	public void unButtonClick()
	{
		if (tap_flg)
		{
			tap_flg = false;
			iTween.ScaleTo(gameObject.transform.FindChild("button").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	//解体ボタン
	public void tapKaitai()
	{
		if (BattleManager.getInstance().getTapFlg())
		{
			//詳細画面
			GameObject obj2 = Instantiate(BattleManager.getInstance().item_kaitai_def);
			// Opens the detail prefab for this item.
			obj2.GetComponent<ItemInfo>().setParam(no);
		}
	}

	//指が触ったとき
	public void onKaitaiClick()
	{
		if (BattleManager.getInstance().getTapFlg() && !tap_flg)
		{
			tap_flg = true;
			iTween.ScaleTo(gameObject.transform.FindChild("kaitai").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
	//指を離した場合
	public void unKaitaiClick()
	{
		if (tap_flg)
		{
			tap_flg = false;
			iTween.ScaleTo(gameObject.transform.FindChild("kaitai").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
}
