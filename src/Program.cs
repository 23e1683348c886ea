// The start: plays the Unity player's part for the game's scripts. It registers the two scenes, loads "Load", and
// hands the player's typed commands (taps, button presses, text input, waiting) to the scripts. See README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Program
{
    public static void Main(string[] args)
    {
        string data_dir = Environment.GetEnvironmentVariable("SDP_DATA_DIR");
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data") data_dir = args[i + 1];
        }
        Console.OutputEncoding = Encoding.UTF8;
        start(string.IsNullOrEmpty(data_dir) ? Path.Combine(Directory.GetCurrentDirectory(), "data") : data_dir);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!command(line)) return;
        }
        command("quit");
    }

    // Registers the scenes and loads "Load", with the program's files in data_dir.
    public static void start(string data_dir)
    {
        Host.Reset();
        Host.DataPath = Path.GetFullPath(data_dir);
        Host.PrefabMade = setupPrefab;
        Host.RegisterScene("Load", setupLoad);
        Host.RegisterScene("Main", setupMain);
        Host.LoadScene("Load");
        Host.Frame();
    }

    static void setupLoad()
    {
        new GameObject("Load").AddComponent<LoadGamen>();
    }

    static void setupMain()
    {
        GameObject root = new GameObject("Main");
        BattleManager bm = root.AddComponent<BattleManager>();
        bm.boss_alert.SetActive(false);
        bm.shop_info.SetActive(false);
        root.transform.FindChild("Gatya").gameObject.AddComponent<Gatya>();
        // The settings panel (setting_obj) is Main/Setting/Canvas/setting with its Setting script (3 slider flags), closed.
        bm.setting_obj.name = "setting";
        bm.setting_obj.transform.SetParent(root.transform.FindChild("Setting/Canvas"));
        bm.setting_obj.AddComponent<Setting>().tap_vol_flg = new bool[3];
        bm.setting_obj.SetActive(false);
        // The statistics panel (data_obj, DataObj) is the settings panel's child "data", closed.
        bm.data_obj.name = "data";
        bm.data_obj.transform.SetParent(bm.setting_obj.transform);
        bm.data_obj.SetActive(false);
        // The user-name dialog (first run and rename) takes 12 letters at most.
        bm.user_name.transform.FindChild("Canvas/Image/InputField").GetComponent<InputField>().characterLimit = 12;
    }

    // What the scene's prefabs hold that a blank placeholder can't give: the script a prefab carries where the code
    // only instantiates it ("Class.field" where one field name serves several scripts), and the tag and collider that
    // the battle's touch test looks for.
    static readonly Dictionary<string, Type> prefab_scripts = new Dictionary<string, Type>
    {
        { "terop_def", typeof(Terop) },
        { "login_bonus_def", typeof(LoginBonus) },
        { "tyutori_kakunin_def", typeof(TyutoriKakunin) },
        { "tyutori_no_def", typeof(TyutoriKekka) },
        { "review_def", typeof(Review) },
        { "ranking_def", typeof(Ranking) },
        { "dougaKakunin_def", typeof(DougaKakunin) },
        { "takara_kakunin_def", typeof(TakaraKakunin) },
        { "traver_def", typeof(PetTakara) },
        { "tap_effect_def2", typeof(TapEffect2) },
        { "save_load_def", typeof(SaveLoad) },
        { "Setting.db_kekka_def", typeof(DbKekka) },
        { "SaveKakunin.db_kekka_def", typeof(DbKekka) },
        { "LoadKakunin.db_kekka_def", typeof(DbKekka) },
        { "db_fukki_def", typeof(DbFukkiKakunin) },
        { "etc_setting_def", typeof(UiEtc) },
        { "credit_def", typeof(UiCredit) },
        { "policy_def", typeof(UiPolicy) },
        { "tokutei_def", typeof(UiTokutei) },
        { "kiyaku_def", typeof(Ui_Kiyaku) },
        { "voice_def", typeof(VoiceMenu) },
        { "voice_all_def", typeof(VoiceMenu) },
        { "voice_setting_def", typeof(VoiceMenu) },
        { "gatya_main_def", typeof(GatyaMain) },
        { "gatya_starat_def", typeof(GatyaStart) },
        { "gatya_chance_def", typeof(GatyaTobira) },
        { "zenryoku_kakunin_def", typeof(ZenryokuKakunin) },
        { "tensei_obj_def", typeof(Tensei) },
        { "ending_def", typeof(Ending) },
        { "ShopInfo.itigeki_def", typeof(ItigekiHissatu) },
        { "coin_def", typeof(Coin) },
        { "damage_text_def", typeof(DamagePro) },
    };

    static readonly Dictionary<string, string> prefab_tags = new Dictionary<string, string>
    {
        { "coin_def", "coin" },
        { "takara_def", "takara" },
        { "takara_tujo_def", "takara_tujo" },
    };

    // The script each prefab of a row carries, by its index k (companion k: in battle, and in the deadly combo).
    static readonly Dictionary<string, Type[]> prefab_rows = new Dictionary<string, Type[]>
    {
        { "BattleManager.nakama_def", new[] { typeof(Meido), typeof(Sensi), typeof(Mahou), typeof(Kakutou), typeof(Archer), typeof(Ninja), typeof(Kensi), typeof(Makensi), typeof(Sikan), typeof(Jujutu), typeof(Asasin), typeof(Renkin), typeof(Gunner), typeof(Madousi) } },
        { "Deadly.nakama_def", new[] { typeof(DeadlyMeido), typeof(DeadlySensi), typeof(DeadlyMahou), typeof(DeadlyKakutou), typeof(DeadlyArcher), typeof(DeadlyNinja), typeof(DeadlyKensi), typeof(DeadlyDuncer), typeof(DeadlySinkan), typeof(DeadlyJujutu), typeof(DeadlyAsasin), typeof(DeadlyRenkin), typeof(DeadlyGunner), typeof(DeadlyMadou) } },
    };

    // The battle's short effects, which go when their animation has played.
    static readonly string[] effects = { "BattleManager.effect_def", "BattleManager.lv_effect_def", "BattleManager.e_hime0_def", "BattleManager.e_hime0_2_def", "BattleManager.e_hime0_3_def", "BattleManager.e_hime0_4_def" };

    // Buttons whose binding calls a script on another object: the button's path, the path of the object called.
    static readonly Dictionary<string, string> button_targets = new Dictionary<string, string>
    {
        { "Main/ui_up_obj/Canvas/setting", "Main/Setting/Canvas/setting" },
        { "Main/menu_bg[2]/ScrollView/Content/item_buy_gatya/button", "Main/Gatya" },
    };

    static void setupPrefab(Component owner, string field, GameObject prefab)
    {
        Type script;
        if (prefab_scripts.TryGetValue(owner.GetType().Name + "." + field, out script) || prefab_scripts.TryGetValue(field, out script))
        {
            prefab.GetComponent(script);
        }
        Type[] row;
        if (prefab_rows.TryGetValue(owner.GetType().Name + "." + field, out row))
        {
            int k = int.Parse(prefab.name.Substring(field.Length + 1).TrimEnd(']'));
            if (k < row.Length) prefab.GetComponent(row[k]);
        }
        string tag;
        if (prefab_tags.TryGetValue(field, out tag))
        {
            prefab.tag = tag;
            prefab.AddComponent<Collider2D>();
        }
        if (field == "voice_all_def") prefab.GetComponent<VoiceMenu>().alerm_flg = true;
        if (Array.IndexOf(effects, owner.GetType().Name + "." + field) >= 0) prefab.AddComponent<EffectDestroy>().d_time = 0.5f;
    }

    // Runs one typed command; false when the program ends.
    public static bool command(string line)
    {
        List<string> words = split(line);
        if (words.Count == 0) return true;
        Host.Log("> " + line.Trim());
        try
        {
            switch (words[0])
            {
                case "tap":
                    Input.Tap(parseFloat(words[1]), parseFloat(words[2]));
                    Host.Frame();
                    break;
                case "send":
                    send(find(words[1]), words[2], words.Count > 3 ? words[3] : null);
                    break;
                case "type":
                {
                    // The field may be one the code has not touched yet (a blank placeholder); its text shows in its child "Text".
                    string typed = words.Count > 2 ? string.Join(" ", words.GetRange(2, words.Count - 2)) : "";
                    int cut = words[1].LastIndexOf('/');
                    Transform field = cut < 0 ? find(words[1]).transform : find(words[1].Substring(0, cut)).transform.FindChild(words[1].Substring(cut + 1));
                    // The field stops taking letters at its limit, as the phone's does.
                    InputField input = field.GetComponent<InputField>();
                    if (input.characterLimit > 0 && typed.Length > input.characterLimit) typed = typed.Substring(0, input.characterLimit);
                    input.text = typed;
                    field.FindChild("Text").GetComponent<Text>().text = typed;
                    break;
                }
                case "wait":
                    Host.Run(parseFloat(words[1]));
                    break;
                case "show":
                    show(words.Count > 1 ? words[1] : null);
                    break;
                case "pause":
                    Host.SendPause(true);
                    break;
                case "resume":
                    Host.SendPause(false);
                    break;
                case "quit":
                    Host.SendPause(true);
                    return false;
                default:
                    Host.Log("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            Host.Log("error: " + e.Message);
        }
        Host.FlushDestroys();
        return true;
    }

    static float parseFloat(string s)
    {
        return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
    }

    static List<string> split(string line)
    {
        List<string> words = new List<string>();
        StringBuilder w = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char c in line.Trim())
        {
            if (c == '"') { quoted = !quoted; any = true; }
            else if (c == ' ' && !quoted)
            {
                if (any) words.Add(w.ToString());
                w.Clear();
                any = false;
            }
            else { w.Append(c); any = true; }
        }
        if (any) words.Add(w.ToString());
        return words;
    }

    // A button press: calls the method on the first of the object's components that has it, as a button binding does.
    static void send(GameObject obj, string method, string arg)
    {
        if (!obj.activeInHierarchy) throw new Exception(path(obj) + " is hidden");
        Button button = (Button)obj.FindComponent(typeof(Button));
        if (button != null && !button.interactable) throw new Exception(path(obj) + " can't be pressed now");
        // A shown lock overlay over the row ("Lv.Nでアンロック") takes the touch.
        for (Transform t = obj.transform; t != null; t = t.parent)
        {
            foreach (Transform c in t.GetChildren())
                if (c.gameObject.name == "mada_bg" && c.gameObject.activeSelf) throw new Exception(path(obj) + " is locked");
        }
        string bound;
        if (button_targets.TryGetValue(path(obj), out bound)) obj = find(bound);
        // A button's binding calls the script on the button or on the object that holds it.
        for (GameObject o = obj; o != null; o = o.transform.parent == null ? null : o.transform.parent.gameObject)
        {
            if (call(o, method, arg)) return;
        }
        Host.Log("no component of " + path(obj) + " has " + method);
    }

    static bool call(GameObject obj, string method, string arg)
    {
        foreach (MonoBehaviour c in obj.GetComponents())
        {
            int count = arg == null ? 0 : 1;
            MethodInfo m = Host.FindMethod(c.GetType(), method, count) ?? Host.FindMethod(c.GetType(), method, 1 - count);
            if (m == null) continue;
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                Type type = m.GetParameters()[0].ParameterType;
                object value = Host.Convert(arg, type);
                if (typeof(Component).IsAssignableFrom(type))
                {
                    Component target = obj.GetComponent(type);
                    FieldInfo f = type.GetField("value");
                    if (arg != null && f != null) f.SetValue(target, int.Parse(arg));
                    value = target;
                }
                args = new object[] { value };
            }
            Host.Call(c, m, args);
            return true;
        }
        return false;
    }

    // An object by the path that `show` prints ("name#2" is the third sibling of that name).
    static GameObject find(string p)
    {
        IEnumerable<GameObject> level = Host.Roots;
        GameObject found = null;
        foreach (string part in p.Split('/'))
        {
            found = null;
            Dictionary<string, int> seen = new Dictionary<string, int>();
            foreach (GameObject g in level)
            {
                if (label(g, seen) == part) { found = g; break; }
            }
            if (found == null) throw new Exception("no object " + p);
            List<GameObject> next = new List<GameObject>();
            foreach (Transform t in found.transform.GetChildren()) next.Add(t.gameObject);
            level = next;
        }
        return found;
    }

    static string label(GameObject g, Dictionary<string, int> seen)
    {
        int n;
        seen.TryGetValue(g.name, out n);
        seen[g.name] = n + 1;
        return n == 0 ? g.name : g.name + "#" + n;
    }

    static string path(GameObject g)
    {
        return g.transform.parent == null ? g.name : path(g.transform.parent.gameObject) + "/" + g.name;
    }

    // Prints the objects under p (every scene root by default) with what the screen would show of them; a hidden
    // object is one line, without what it holds.
    static void show(string p)
    {
        if (p == null)
        {
            Dictionary<string, int> seen = new Dictionary<string, int>();
            foreach (GameObject g in Host.Roots)
            {
                show(g, label(g, seen));
            }
        }
        else
        {
            show(find(p), p);
        }
    }

    static void show(GameObject g, string p)
    {
        StringBuilder s = new StringBuilder(p);
        if (!g.activeSelf) s.Append(" hidden");
        Vector3 pos = g.transform.position;
        s.Append(" (" + pos.x.ToString("0.#") + ", " + pos.y.ToString("0.#") + ")");
        List<string> scripts = new List<string>();
        foreach (MonoBehaviour c in g.GetComponents()) scripts.Add(c.GetType().Name);
        if (scripts.Count > 0) s.Append(" [" + string.Join(",", scripts) + "]");
        Text text = (Text)g.FindComponent(typeof(Text));
        if (text != null && !string.IsNullOrEmpty(text.text)) s.Append(" text=\"" + text.text.Replace("\n", "\\n") + "\"");
        TextMeshProUGUI tmp = (TextMeshProUGUI)g.FindComponent(typeof(TextMeshProUGUI));
        if (tmp != null && !string.IsNullOrEmpty(tmp.text)) s.Append(" text=\"" + tmp.text.Replace("\n", "\\n") + "\"");
        InputField input = (InputField)g.FindComponent(typeof(InputField));
        if (input != null && input.text != "") s.Append(" input=\"" + input.text + "\"");
        SpriteRenderer sr = (SpriteRenderer)g.FindComponent(typeof(SpriteRenderer));
        if (sr != null && sr.sprite != null && sr.enabled) s.Append(" sprite=" + sr.sprite.name);
        Image image = (Image)g.FindComponent(typeof(Image));
        if (image != null && image.sprite != null) s.Append(" image=" + image.sprite.name);
        if (image != null && image.fillAmount != 1f) s.Append(" fill=" + image.fillAmount.ToString("0.###"));
        RectTransform rt = (RectTransform)g.transform;
        if (rt.sizeDelta.x != 100f || rt.sizeDelta.y != 100f) s.Append(" size=" + rt.sizeDelta);
        CanvasGroup group = (CanvasGroup)g.FindComponent(typeof(CanvasGroup));
        if (group != null && group.alpha != 1f) s.Append(" alpha=" + group.alpha.ToString("0.##"));
        AudioSource audio = (AudioSource)g.FindComponent(typeof(AudioSource));
        if (audio != null && audio.last_played != null) s.Append(" clip=" + audio.last_played.name);
        Host.Log(s.ToString());
        if (!g.activeSelf) return;
        Dictionary<string, int> seen = new Dictionary<string, int>();
        foreach (Transform t in g.transform.GetChildren())
        {
            show(t.gameObject, p + "/" + label(t.gameObject, seen));
        }
    }
}
