/*
 * Drives one alarm row of a settings list. The row index no picks a slot in the save data's
 * parallel alarm arrays: hour, minute, repeat kind, voice and memo. setParam(int) binds the row
 * and sets the fixed labels to Japanese or English by gengo_kbn, then calls the parameterless
 * setParam, which copies the slot onto child objects found by name. setAlerm and delAlerm write
 * the slot and then call that same refresh, and buttonTap switches between them by whether the
 * slot is unset (alerm_kbn -2). voiceTap opens the voice menu for this slot, and the press and
 * release handlers of both buttons animate scale through iTween using the one shared tap_flg.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every lookup here is by child name, so the prefab needs children named Text, Text1 to Text4,
/// Dropdown1 to Dropdown3, Body, Button, voice_button and Voice, with Label and Text grandchildren
/// where they are read.
/// </summary>
public class Alerm : MonoBehaviour
{
    /// <summary>
    /// Slot index used for every alerm_* array access in this class; assigned only by
    /// setParam(int).
    /// </summary>
    public int no = 0;
    /// <summary>
    /// Pressed state shared by Button and voice_button: while one button's press has set it, the
    /// other press handler does nothing, and either release handler clears it.
    /// </summary>
    private bool tap_flg = false;
    /// <summary>
    /// Prefab that voiceTap instantiates to choose this slot's voice.
    /// </summary>
    public GameObject voice_all_def;
    /// <summary>
    /// Display text for alarm voices, indexed by the slot's alerm_alerm value; setParam shows
    /// voice_str[voice_no] in the Voice child when voice_no is zero or more.
    /// </summary>
    private string[] voice_str = { "超ダメージプリンセス!", "君のハートに超ダメージ!","超ダメージプリンセス",
                                    "ナウローディング",
                                    "えい！","やぁ！","とぉ！","それっ！","たぁ！","ほいっ！",
                                    "ここからが勝負！\nさあ、行くわよ！！","これで決める！\n覚悟しなさい！", "アタシは守られるだけの\n姫じゃないわ！", "アタシの力、見せてあげる！","気高き姫たちの誇りにかけて！",
                                    "姫は勇者よりも強いんだから！", "ノーブルスラッシュ！", "メテオレイン！","攻撃あるのみ！","みんな、力を貸して","覚醒モード！",
                                    "アタシは運も良いんだから♪", "やったぁ！お宝いっぱい♪","一撃！必殺！","アタシの本気を見せてあげるわ","みんな、お願い","一気に決めるわ","フィーバータイム突入ね♪",
                                    "気高き姫たちの誇りにかけて、\nこの世界に約束されし平和を！", "勝負はこれからよ","あたしはあきらめない","やったぁ！","チャンスよ！",
                                    "おはよう。\n今日も頑張りましょ♪", "そろそろお昼の時間ね。\nお腹すいたー。", "まだまだ行くわよ！\nついてこられる？","今日も１日お疲れ様。\nムリしないでね。","ふぁ～…。\nまだ起きてるの？\nそれじゃあ私も頑張ろっかな。","ん～……むにゃむにゃ……\nおふぁよ～","んーっ、よく寝た。\nほら、起きる時間よ。",
                                    "時間ね。\nさあっ、はりきっていくわよ！！", "ん～…後５分だけ……\nおやすみ～……","おはよう。\nもう朝よ。ほら起きて♪",
                                    "プリンセスチャンス！", "どやっ！","うーん…","ええ！？","とーぜんっ！",
                                    "お掃除いたしますわ","いきますわよ！","戦いのマナー、\n教えて差し上げますわ",
                                    "アイディール・ストライク","ナウローディング","超ダメージプリンセス",
                                    "おはようございます","そろそろお掃除の時間ですわ","姫さま♪","うふふ……","ですわ♪",
                                    "戦いならまかせな","私にまかせな！","残念だが、逃げ場は無いぞ！",
                                    "ヴォルカニックゲイザー","ナウローディング","超ダメージプリンセス",
                                    "おい朝だぞ","そろそろ時間じゃねえのか？","しょうがねーなー、\n手伝ってやるよ","いくぜ！",
                                    "魔力集中！そして開放！！", "チェインブラスト","ナウローディング","超ダメージプリンセス",
                                    "起きないのか？\nもう朝だぜ","ほら、時間だぜ",
                                    "自分の出番っスね","覚悟するっス！","これが自分の全力全開っす！",
                                    "龍神連撃！","ナウローディング","超ダメージプリンセス",
                                    "朝っスよ","鍛錬の時間っス",
                                    "私がみんなを守ってみせる",
                                    "私が守ります",
                                    "もう逃げ場はないわ","ファントムアロー","ナウローディング","超ダメージプリンセス",
                                    "おはようございます、\n準備はいいですか？","さあ、時間です。\n一緒に頑張りましょう",
                                    "いざ尋常に！勝負！",
                                    "勝負でござる",
                                    "拙者の忍術、見切れるか！",
                                    "千脚万雷","ナウローディング","超ダメージプリンセス",
                                    "朝でござるよ","時間でござる、\nそろそろ参ろうか",
                                    "うむ",
                                    "さよう",
                                    "ござる",
                                    "我が信念、その身に刻め！",
                                    "私が相手だ！",
                                    "これが私の覚悟だ！",
                                    "一刀両断！", "ナウローディング","超ダメージプリンセス",
                                    "朝だ、グズグズするな","……時間だ、来るなら来い",
                                    "わたし登場～♪", "私におまかせ♪","さあさあ、\n派手に踊っちゃおう♪","リベレーションダンス", "ナウローディング","超ダメージプリンセス",
                                    "あさだよー起きてー♪","はいはーい時間でーす♪",
                                    "この世界に聖なる祝福を",
                                    "あらあら",
                                    "神より下される裁きの光",
                                    "ホーリーレイ","ナウローディング","超ダメージプリンセス",
                                    "あらあら、もう朝なんですね","もうちょっと\nゆっくりしませんか？",
                                    "うふふ",
                                    "あらあらうふふ",
                                    "私にも守りたいものがあるの……",
                                    "覚悟を決めます",
                                    "ここは私の領域です",
                                    "カーステリトリー","ナウローディング","超ダメージプリンセス",
                                    "あの…おはよう…\nございます……","えっと……その、\n時間……です",
                                    "死にたいやつからかかってきな","終わりだ","絶望に震えて眠れ！", "レイド・オブ・ディスペア","ナウローディング","超ダメージプリンセス",
                                    "いつまで寝ている、起きろ","時間だ、さっさと支度しろ",
                                    "さあ、実験開始です", "が、がんばります", "実験の成果を見せてあげます",
                                    "イノセントエクスペリメント","ナウローディング","超ダメージプリンセス",
                                    "お、おはようございま…\nわぁー！？","わあっ！？もうこんな時間！？",
                                    "狙いは外さない！","逃さねー","狙いをさだめて……っと。\nそこだ！！",
                                    "ラピッドショット","ナウローディング","超ダメージプリンセス",
                                    "起きないと撃つぞ？","ほらほら、さっさと準備しろ","これが私に与えられた\n使命だから……","がんばる……","古より封じられし\n魔力をここに……",
                                    "ディスティニーヘリックス……","ナウローディング","超ダメージプリンセス",
                                    "おはよう……起きた？","そろそろ時間……かな……"
                };
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Binds this row to slot wno; it must run before the parameterless setParam, which reads no
    /// for every lookup.
    /// </summary>
    public void setParam(int wno)
    {
        no = wno;
        // Gives each of the three dropdowns the slot number and its own column index 0, 1 or 2.
        for (int i = 0; i < 3; i++)
        {
            this.transform.FindChild("Dropdown" + (i + 1)).GetComponent<DropDownManager>().setParam(no, i);
        }
        // gengo_kbn 1 selects Japanese captions; any other value falls through to English.
        if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
        {
            this.transform.FindChild("Text1").GetComponent<Text>().text = "時";
            this.transform.FindChild("Text2").GetComponent<Text>().text = "分";
            this.transform.FindChild("Text3").GetComponent<Text>().text = "回数";
            this.transform.FindChild("Text4").GetComponent<Text>().text = "メモ";
            this.transform.FindChild("Text").GetComponent<Text>().text = "未設定";
            this.transform.FindChild("voice_button").FindChild("Text").GetComponent<Text>().text = "音設定";
        }
        else
        {
            this.transform.FindChild("Text1").GetComponent<Text>().text = "hour";
            this.transform.FindChild("Text2").GetComponent<Text>().text = "minutes";
            this.transform.FindChild("Text3").GetComponent<Text>().text = "times";
            this.transform.FindChild("Text4").GetComponent<Text>().text = "Notes";
            this.transform.FindChild("Text").GetComponent<Text>().text = "Not set";
            this.transform.FindChild("voice_button").FindChild("Text").GetComponent<Text>().text = "voice";
        }
        // Fills in the slot values only after no and the static captions are set.
        setParam();
    }
    /// <summary>
    /// Redraws the row from the save data for slot no; called again after every write by setAlerm
    /// and delAlerm, so the UI always reflects the stored values.
    /// </summary>
    public void setParam()
    {
        int time_1 = BattleManager.getInstance().getSaveData().alerm_time_1[no];
        // PadLeft(2) right-aligns single digits: hour 7 shows as " 7", while 12 stays "12".
        this.transform.FindChild("Dropdown1").FindChild("Label").GetComponent<Text>().text = time_1.ToString().PadLeft(2);
        int time_2 = BattleManager.getInstance().getSaveData().alerm_time_2[no];
        this.transform.FindChild("Dropdown2").FindChild("Label").GetComponent<Text>().text = time_2.ToString().PadLeft(2);
        int alerm_kbn = BattleManager.getInstance().getSaveData().alerm_kbn[no];
        int voice_no = BattleManager.getInstance().getSaveData().alerm_alerm[no];
        string str = BattleManager.getInstance().getSaveData().alerm_str[no];
        // Kind -2 marks an unset slot: the time, repeat, memo and voice controls are hidden,
        // leaving the placeholder Text and the Button relabelled to set.
        if (alerm_kbn == -2)
        {
            this.transform.FindChild("Text").gameObject.SetActive(true);
            this.transform.FindChild("Dropdown1").gameObject.SetActive(false);
            this.transform.FindChild("Dropdown2").gameObject.SetActive(false);
            this.transform.FindChild("Dropdown3").gameObject.SetActive(false);
            this.transform.FindChild("Text1").gameObject.SetActive(false);
            this.transform.FindChild("Text2").gameObject.SetActive(false);
            this.transform.FindChild("Text3").gameObject.SetActive(false);
            this.transform.FindChild("Text4").gameObject.SetActive(false);
            this.transform.FindChild("Body").gameObject.SetActive(false);
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                this.transform.FindChild("Button").FindChild("Text").GetComponent<Text>().text = "設定";
            }
            else
            {
                this.transform.FindChild("Button").FindChild("Text").GetComponent<Text>().text = "Set";
            }
            this.transform.FindChild("voice_button").gameObject.SetActive(false);
            this.transform.FindChild("Voice").gameObject.SetActive(false);
        }
        else
        {
            this.transform.FindChild("Text").gameObject.SetActive(false);
            this.transform.FindChild("Dropdown1").gameObject.SetActive(true);
            // The stored hour is used directly as the option index, so the dropdown's options must
            // run in numeric order from 0; the same holds for minutes below.
            this.transform.FindChild("Dropdown1").GetComponent<Dropdown>().value = time_1;
            this.transform.FindChild("Dropdown2").gameObject.SetActive(true);
            this.transform.FindChild("Dropdown2").GetComponent<Dropdown>().value = time_2;
            this.transform.FindChild("Dropdown3").gameObject.SetActive(true);
            this.transform.FindChild("Body").gameObject.SetActive(true);
            // The memo string from alerm_str is shown in the Body child's text.
            this.transform.FindChild("Body").FindChild("Text").GetComponent<Text>().text = str;
            this.transform.FindChild("Text1").gameObject.SetActive(true);
            this.transform.FindChild("Text2").gameObject.SetActive(true);
            this.transform.FindChild("Text3").gameObject.SetActive(true);
            this.transform.FindChild("Text4").gameObject.SetActive(true);
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                this.transform.FindChild("Button").FindChild("Text").GetComponent<Text>().text = "削除";
            }
            else
            {
                this.transform.FindChild("Button").FindChild("Text").GetComponent<Text>().text = "Del";
            }
            // Reset to option 0 first, so kind -1, and any kind other than 0 or 1, leave Dropdown3
            // on its first option.
            this.transform.FindChild("Dropdown3").GetComponent<Dropdown>().value = 0;
            // Kind -1 keeps option 0 but gets its own caption, End, instead of the option's.
            if (alerm_kbn == -1)
            {
                if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
                {
                    this.transform.FindChild("Dropdown3").FindChild("Label").GetComponent<Text>().text = "終了";
                }
                else
                {
                    this.transform.FindChild("Dropdown3").FindChild("Label").GetComponent<Text>().text = "End";
                }

            }
            else if (alerm_kbn == 0)
            {
                if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
                {
                    this.transform.FindChild("Dropdown3").FindChild("Label").GetComponent<Text>().text = "1回";
                }
                else
                {
                    this.transform.FindChild("Dropdown3").FindChild("Label").GetComponent<Text>().text = "Once";
                }
                // Kind 0 maps to option 0, captioned Once.
                this.transform.FindChild("Dropdown3").GetComponent<Dropdown>().value = alerm_kbn;
            }
            else if (alerm_kbn == 1)
            {
                // Example: alerm_kbn 1 with gengo_kbn 0 gives Dropdown3 value 1 and the caption
                // every day.
                this.transform.FindChild("Dropdown3").GetComponent<Dropdown>().value = alerm_kbn;
                if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
                {
                    this.transform.FindChild("Dropdown3").FindChild("Label").GetComponent<Text>().text = "毎日";
                }
                else
                {
                    this.transform.FindChild("Dropdown3").FindChild("Label").GetComponent<Text>().text = "every day";
                }
            }

            //音の設定
            this.transform.FindChild("voice_button").gameObject.SetActive(true);
            this.transform.FindChild("Voice").gameObject.SetActive(true);
            // -1 means no voice is chosen, the value both setAlerm and delAlerm store; a
            // non-negative value must be a valid index into voice_str.
            if (voice_no >= 0)
            {
                this.transform.FindChild("Voice").GetComponent<Text>().text = voice_str[voice_no];
            }
            else
            {
                this.transform.FindChild("Voice").GetComponent<Text>().text = string.Empty;
            }
        }
    }
    /// <summary>
    /// Turns the slot into a new alarm: time 0:00, kind 0 (once), no voice (-1), one-time value 0
    /// and an empty memo, then redraws the row.
    /// </summary>
    public void setAlerm()
    {
        BattleManager.getInstance().getSaveData().alerm_time_1[no] = 0;
        BattleManager.getInstance().getSaveData().alerm_time_2[no] = 0;
        BattleManager.getInstance().getSaveData().alerm_alerm[no] = -1;
        BattleManager.getInstance().getSaveData().alerm_kbn[no] = 0;
        BattleManager.getInstance().getSaveData().alerm_time_one_time[no] = 0;
        BattleManager.getInstance().getSaveData().alerm_str[no] = string.Empty;
        setParam();

    }
    /// <summary>
    /// Returns the slot to the unset kind -2 and clears its times, voice and memo, then redraws;
    /// alerm_time_one_time is not written here.
    /// </summary>
    public void delAlerm()
    {
        BattleManager.getInstance().getSaveData().alerm_time_1[no] = 0;
        BattleManager.getInstance().getSaveData().alerm_time_2[no] = 0;
        BattleManager.getInstance().getSaveData().alerm_alerm[no] = -1;
        BattleManager.getInstance().getSaveData().alerm_kbn[no] = -2;
        BattleManager.getInstance().getSaveData().alerm_str[no] = string.Empty;
        setParam();
    }

    /// <summary>
    /// Main button action; it does nothing while BattleManager's tap flag is false.
    /// </summary>
    public void buttonTap()
    {
        if(BattleManager.getInstance().getTapFlg())
        {
            // Restores the button's scale from the press animation and clears tap_flg before the
            // slot changes.
            buttonUnClick();
            BattleManager.getInstance().playSe(0);

            // Toggle: an unset slot becomes a default alarm, and a slot of any other kind is
            // deleted.
            if (BattleManager.getInstance().getSaveData().alerm_kbn[no] == -2)
            {
                setAlerm();
            }
            else
            {
                delAlerm();
            }
        }
    }
    /// <summary>
    /// Press feedback for Button: it scales to 1.1 over 0.2 seconds, and only when no press is
    /// already recorded in tap_flg.
    /// </summary>
    public void buttonOnClick()
    {
        if (BattleManager.getInstance().getTapFlg())
        {
            if (!tap_flg)
            {
                tap_flg = true;
                // Stopping running tweens on the button first keeps an unfinished release tween
                // from competing with the new scale tween.
                iTween.Stop(this.gameObject.transform.FindChild("Button").gameObject);
                iTween.ScaleTo(this.gameObject.transform.FindChild("Button").gameObject,
                iTween.Hash(
                "time", 0.2f,
                "x", 1.1f,
                "y", 1.1f,
                "easeType", iTween.EaseType.easeOutBack
                ));
            }
        }
    }
    /// <summary>
    /// Release feedback: it scales Button back to 1.0, but only if a press had set tap_flg, so a
    /// release without a press leaves the scale alone.
    /// </summary>
    public void buttonUnClick()
    {
        if (tap_flg)
        {
            tap_flg = false;
            iTween.Stop(this.gameObject.transform.FindChild("Button").gameObject);
            iTween.ScaleTo(this.gameObject.transform.FindChild("Button").gameObject,
            iTween.Hash(
            "time", 0.2f,
            "x", 1.0f,
            "y", 1.0f,
            "easeType", iTween.EaseType.easeOutBack
            ));
        }
    }
    /// <summary>
    /// Unlike buttonTap, this does not check BattleManager's tap flag. It plays sound 0, stores
    /// this row's slot in BattleManager and then creates a new voice menu from voice_all_def.
    /// </summary>
    public void voiceTap()
    {
        BattleManager.getInstance().playSe(0);
        BattleManager.getInstance().setAlermSettingNo(no);
        Instantiate(voice_all_def).GetComponent<VoiceMenu>();
    }
    /// <summary>
    /// Same press animation as buttonOnClick, applied to voice_button.
    /// </summary>
    public void voiceButtonOnClick()
    {
        if (BattleManager.getInstance().getTapFlg())
        {
            if (!tap_flg)
            {
                tap_flg = true;
                // Halts voice_button's running tweens first, so an unfinished release tween
                // doesn't compete with this one.
                iTween.Stop(this.gameObject.transform.FindChild("voice_button").gameObject);
                iTween.ScaleTo(this.gameObject.transform.FindChild("voice_button").gameObject,
                iTween.Hash(
                "time", 0.2f,
                "x", 1.1f,
                "y", 1.1f,
                "easeType", iTween.EaseType.easeOutBack
                ));
            }
        }
    }
    /// <summary>
    /// Same release animation as buttonUnClick, applied to voice_button. Because tap_flg is shared,
    /// this can also clear a flag set by Button's press, and then Button's own release handler
    /// skips its shrink.
    /// </summary>
    public void voiceButtonUnClick()
    {
        if (tap_flg)
        {
            tap_flg = false;
            iTween.Stop(this.gameObject.transform.FindChild("voice_button").gameObject);
            iTween.ScaleTo(this.gameObject.transform.FindChild("voice_button").gameObject,
            iTween.Hash(
            "time", 0.2f,
            "x", 1.0f,
            "y", 1.0f,
            "easeType", iTween.EaseType.easeOutBack
            ));
        }
    }
}
