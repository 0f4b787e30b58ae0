/*
 * Keeps the player's save data as an in-memory table of XML strings and syncs it with an HTTP game
 * server. The Save methods serialize PlayerInfo fields into keyList under short keys, and SaveAll
 * then uploads the whole table as Base64 key/value pairs. The upload is zlib-compressed,
 * DES-encrypted in five passes with keys derived from the account name, and Base64-encoded.
 * LoadAllInfoFromServer reverses that chain, refills the table and calls LoadAll to rebuild
 * PlayerInfo. Every network call runs as a coroutine on the instance kept in PS, so Start must run
 * first; each request kind keeps a status string whose "WAIT" value makes later requests of that
 * kind queue behind it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Ionic.Zlib;
using UnityEngine;

public class PlayerSave : MonoBehaviour
{
    /// <summary>
    /// The single live instance, set in Start. Static methods start their coroutines on it, so they
    /// fail while it is still null.
    /// </summary>
    private static PlayerSave PS = null;

    /// <summary>
    /// Holds one 8-byte DES key produced by Des_GetKeys.
    /// </summary>
    private class DesPsw
    {
        public byte[] key;
    }

    /// <summary>
    /// The whole save store: each key maps to XML text. A successful server load replaces it
    /// entirely, and MakeWebSaveString uploads it.
    /// </summary>
    private static Dictionary<string, string> keyList = new Dictionary<string, string>();

    /// <summary>
    /// Meant to be passed as the SaveAll callback. It runs after the upload finishes, and any
    /// status other than "OK" shows a blocking message whose confirm button quits the application,
    /// over a dimmed background.
    /// </summary>
    public static Action DefaultSaveCallback = () =>
    {
        if (SaveStatus != "OK")
        {
            UITongyong.Instance.UIMsg.Show("网络连接出现问题，请重新开始游戏。", () =>
            {
                Application.Quit();
            });
            UITongyong.Instance.UIMsg.ShowBKGround(new Color(0.0f, 0.0f, 0.0f, 0.78125f));
        }
    };

    /// <summary>
    /// Each status field below holds "FIRST" before its first request, "WAIT" while one is in
    /// flight, and then "OK" or an "ERR..." text carrying the error or the server reply.
    /// </summary>
    public static string LoadStatus = "FIRST";

    public static string SaveStatus = "FIRST";

    public static string SaveCharBuyRecordStatus = "FIRST";

    public static string SaveCharPayRecordStatus = "FIRST";

    public static string UpdateRankingListStatus = "FIRST";

    void Start()
    {
        // Keeping the object alive across scene loads keeps its running coroutines and the PS
        // reference valid.
        DontDestroyOnLoad(gameObject);
        PS = this;
        PS.StartCoroutine(WaitToLoad());
    }

    IEnumerator WaitToLoad()
    {
        // Polls once per frame until the login SDK reports success, because the load URL and the
        // decryption keys both need PlayerInfo.Auth.Account.
        while (SDK163.isLogin == false)
        {
            yield return 1;
        }
        StartCoroutine(LoadAllInfoFromServer());
    }

    void Update()
    {
    }

    void OnApplicationQuit()
    {
        Debug.Log("OnApplicationQuit");
        // The logout request is created here, and its result is only logged by IESendGameLogout.
        SendGameLogout();
    }

    /// <summary>
    /// 对psw进行times次Des加密
    /// </summary>
    /// <returns>返回加密的KEY数组，长度为times</returns>
    static DesPsw[] Des_GetKeys(string psw, int times)
    {
        // The chain is deterministic, so the same psw always yields the same keys, which is what
        // lets DES_Decrypt rebuild the keys DES_Encrypt used. Each round feeds the previous
        // round's final hash forward.
        DesPsw[] ret = new DesPsw[times];
        string str1 = "SALT_PLACEHOLDER_1";
        string str2 = "SALT_PLACEHOLDER_2";
        string str3 = "SALT_PLACEHOLDER_3";
        byte[] strb = Encoding.UTF8.GetBytes(str1 + psw + str2);
        for (int i = 0; i < times; i++)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            strb = md5.ComputeHash(strb);
            // The second hash of each round runs over the Base64 text of the first hash plus the
            // third salt. Its result is both the next round's input and the source of this round's
            // key.
            strb = md5.ComputeHash(Encoding.UTF8.GetBytes(Convert.ToBase64String(strb) + str3));
            ret[i] = new DesPsw();
            ret[i].key = new byte[8];
            // Only the first 8 of the 16 MD5 bytes are used, matching the DES key size.
            Array.Copy(strb, ret[i].key, ret[i].key.Length);
        }
        return ret;
    }

    static byte[] DES_Encrypt(byte[] input, string psw)
    {
        // Six keys are derived: keys 0 to 4 drive the five passes, and key 5 is the IV for every
        // pass. Because each pass pads, the output grows; a 10-byte input becomes 16, 24, 32, 40
        // and then 48 bytes after the five passes.
        DesPsw[] password = Des_GetKeys(psw, 6);
        byte[] strb = input;
        for (int i = 0; i < 5; i++)
        {
            if (strb == null)
            {
                return null;
            }
            //输入->DES key1 CBC PKCS5Padding -> ... -> DES key5 CBC PKCS5Padding -> enc，key6作为IV
            // *每一步都自动进行PKCS5Padding，输出总是可以被8除尽的字节长度的。
            // *输入为null则一步都不进行操作，返回null
            DESCryptoServiceProvider descryption = new DESCryptoServiceProvider();
            descryption.Key = password[i].key;
            descryption.IV = password[5].key;	//特殊初始化向量
            descryption.Mode = CipherMode.CBC;
            MemoryStream stream = new MemoryStream();
            CryptoStream estream = new CryptoStream(stream, descryption.CreateEncryptor(), CryptoStreamMode.Write);
            estream.Write(strb, 0, strb.Length);
            // FlushFinalBlock writes the padded last block; without it the final block would be
            // missing from stream.
            estream.FlushFinalBlock();
            strb = stream.ToArray();
            if (strb == null)
            {
                return null;
            }
        }
        return strb;
    }

    static byte[] DES_Decrypt(byte[] input, string psw)
    {
        byte[] strb = input;
        DesPsw[] password = Des_GetKeys(psw, 6);

        for (int i = 0; i < 5; i++)
        {
            if (strb == null)
            {
                return null;
            }
            //与上一方法的操作正相反
            DESCryptoServiceProvider descryption = new DESCryptoServiceProvider();
            // Keys are applied in reverse order (4 down to 0), so the last encryption pass is
            // undone first, and each pass strips one layer of padding. If the account differs from
            // the one used to encrypt, the padding check throws, and the callers below turn that
            // into null.
            descryption.Key = password[4 - i].key;
            descryption.IV = password[5].key;	//特殊初始化向量
            descryption.Mode = CipherMode.CBC;
            MemoryStream stream = new MemoryStream();
            CryptoStream estream = new CryptoStream(stream, descryption.CreateDecryptor(), CryptoStreamMode.Write);
            estream.Write(strb, 0, strb.Length);
            estream.FlushFinalBlock();
            strb = stream.ToArray();
            if (strb == null)
            {
                return null;
            }
        }
        return strb;
    }

    /// <summary>
    /// Compression comes before encryption, and the account name is the password, so only the same
    /// account string can decode the result. Any exception along the way returns null instead of
    /// throwing.
    /// </summary>
    public static string ToZipAndEcryptString(byte[] byt)
    {
        try
        {
            byte[] ret = ZlibStream.CompressBuffer(byt);//先Zip压缩
            ret = DES_Encrypt(ret, PlayerInfo.Auth.Account);//再DES加密
            return Convert.ToBase64String(ret);//转为Base64编码
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// The text is taken as UTF-8 bytes, matching the UTF-8 decoding done on the receiving side in
    /// LoadAllInfoFromServer.
    /// </summary>
    public static string ToZipAndEcryptString(string str)
    {
        return ToZipAndEcryptString(Encoding.UTF8.GetBytes(str));
    }

    /// <summary>
    /// Exact inverse of ToZipAndEcryptString. Bad Base64, a wrong account (padding error) or
    /// corrupt zlib data all end in null.
    /// </summary>
    public static byte[] FromZipAndEcryptString(string EcryptStr)
    {
        try
        {
            byte[] ret = Convert.FromBase64String(EcryptStr);//解 Base64编码
            ret = DES_Decrypt(ret, PlayerInfo.Auth.Account);//解 DES加密
            return ZlibStream.UncompressBuffer(ret);//解压（Zip）
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// These helpers copy the PlayerPrefs method names but touch only keyList. Nothing here writes
    /// to device storage; data survives only through the server upload.
    /// </summary>
    static void PlayerPrefs_SetString(string key, string value)
    {
        // An existing key is overwritten, not duplicated.
        keyList[key] = value;
    }

    static string PlayerPrefs_GetString(string key)
    {
        string val;
        if (!keyList.TryGetValue(key, out val))
        {
            // A missing key gives null, which LoadFromString treats like an empty entry and
            // answers with the default.
            return null;
        }
        return val;
    }

    static void PlayerPrefs_DeleteKey(string key)
    {
        keyList.Remove(key);
    }

    static void PlayerPrefs_DeleteAll()
    {
        keyList.Clear();
    }

    public static bool PlayerPrefs_HasKey(string key)
    {
        return keyList.ContainsKey(key);
    }

    public static void Delete(string key)
    {
        PlayerPrefs_DeleteKey(key);
    }

    /// <summary>
    /// Serializes with the runtime type of val, so a null val throws here. Line endings are
    /// normalized first so the declaration, written with a trailing "\n", matches the removal text.
    /// The XML declaration and the standard xsi/xsd namespace attributes are then removed to
    /// shorten the stored string.
    /// </summary>
    public static void Save(string key, object val)
    {
        XmlSerializer serializer = new XmlSerializer(val.GetType());
        StringUTF8Writer sw = new StringUTF8Writer();
        serializer.Serialize(sw, val);
        string str = sw.ToString().Replace("\r\n", "\n")
                        .Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n", null)
                        .Replace(" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", null);
        PlayerPrefs_SetString(key, str);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs_HasKey(key);
    }

    /// <summary>
    /// def fixes the type to deserialize, and callers cast the result, so def must be boxed as that
    /// exact type; for example, a long needs 0L. Null or empty text returns def itself.
    /// </summary>
    public static object LoadFromString(string xmlstr, object def, string key = null)
    {
        if (string.IsNullOrEmpty(xmlstr))
        {
            return def;
        }
        object obj = null;
        try
        {
            XmlSerializer serializer = new XmlSerializer(def.GetType());
            XmlReader sr = XmlReader.Create(new MemoryStream(Encoding.UTF8.GetBytes(xmlstr)));
            obj = serializer.Deserialize(sr);
        }
        catch (Exception e)
        {
            // When key is given, parse failure also writes def back under that key so the
            // unreadable text is replaced. For example, Load("pp:vi", 10) on "<int>abc</int>"
            // returns 10 and stores "<int>10</int>".
            Debug.Log("#########\r\nxmlstr=" + xmlstr + "\r\n" + e.ToString());
            obj = def;
            if (!string.IsNullOrEmpty(key))
            {
                Save(key, def);
            }
        }
        return obj;
    }

    public static object Load(string key, object def)
    {
        // A missing key reaches LoadFromString as null and returns the default without writing
        // anything back.
        string str = PlayerPrefs_GetString(key);
        return LoadFromString(str, def, key);
    }

    public static void SaveCharacters()
    {
        // Each character gets "ch:<id>.lv" and "ch:<id>.lm" entries, and "ch" lists the ids.
        // LoadAllCharacters reads only the ids in that list, so entries for removed ids are
        // ignored.
        List<int> ch = new List<int>();
        foreach (var entry in PlayerInfo.Prop.charaList)
        {
            Save("ch:" + entry.Key + ".lv", entry.Value.Level);
            Save("ch:" + entry.Key + ".lm", entry.Value.LevelLimit);
            ch.Add(entry.Key);
        }
        Save("ch", ch);
    }

    public static void SaveQuestAndAchieve()
    {
        Save("pp:ac", PlayerInfo.Prop.AchievementGifted);
        Save("pp:acf", PlayerInfo.Prop.AchievementFinished);
        Save("pp:dq", PlayerInfo.Prop.DailyQuestGifted);
        Save("pp:dqf", PlayerInfo.Prop.DailyQuestFinished);
        Save("pp:dql", PlayerInfo.Prop.DailyQuestLastActive);
        Save("pp:dqd", PlayerInfo.Prop.DailyQuestDate);
        // Quest and achievement entries are keyed by their index: "qf:"/"qc:" for quests and
        // "af:"/"ac:" for achievements.
        for (int i = 0; i < QuestMain.datalist.Count; i++)
        {
            var obj = QuestMain.datalist[i];
            Save("qf:" + obj.index, obj.myfinished);
            Save("qc:" + obj.index, obj.condition);
        }

        for (int i = 0; i < AchievementMain.datalist.Count; i++)
        {
            var obj = AchievementMain.datalist[i];
            Save("af:" + obj.index, obj.myfinished);
            Save("ac:" + obj.index, obj.condition);
        }
    }

    public static void SaveProps()
    {
        // These keys must match the ones read back in LoadProps.
        Save("pp:hp", PlayerInfo.Prop.HeightistFlyPoint);
        Save("pp:hd", PlayerInfo.Prop.HeightistFlyDistance);
        Save("pp:bg", PlayerInfo.Prop.buyGoodList);
        Save("pp:mc", PlayerInfo.Prop.ModelChoice);
        Save("pp:tf", PlayerInfo.Prop.TrainingFlgs);
        Save("pp:lajf", PlayerInfo.Prop.LastAddLoginJF);
    }

    public static void SaveMoney()
    {
        // These keys must match the ones read back in LoadMoney, whose defaults apply when a key
        // is absent.
        Save("pp:gd", PlayerInfo.Prop.Gold);
        Save("pp:jw", PlayerInfo.Prop.Jewel);
        Save("pp:vi", PlayerInfo.Prop.VIT);
        Save("pp:vl", PlayerInfo.Prop.lastAddVIT);
        Save("pp:jf", PlayerInfo.Prop.JiFen);
    }

    public static void SaveSetting()
    {
        Save("st:mc", PlayerInfo.Setting.IsMusicON);
        Save("st:gy", PlayerInfo.Setting.IsGyroON);
    }

    public static void SaveAllPet()
    {
        int savecount = (int)Load("vi", 0);
        // The pet count under "pt" tells LoadAllPet how many "pt:<i>.*" slots to read.
        Save("pt", PlayerInfo.Prop.petList.Count);	//新的宠物总数存入

        // Taking a snapshot of the dictionary keys gives each pet a positional slot number i.
        List<Guid> newguidlist = new List<Guid>();//先列出现今宠物所拥有的GUID
        foreach (var obj in PlayerInfo.Prop.petList)
        {
            newguidlist.Add(obj.Key);
        }

        for (int i = 0; i < PlayerInfo.Prop.petList.Count; i++)	//从头到尾存入宠物资料
        {
            if (i < PlayerInfo.Prop.petList.Count)
            {
                PetSaveStruct obj = PlayerInfo.Prop.petList[newguidlist[i]];
                Save("pt:" + i + ".id", obj.petid);
                Save("pt:" + i + ".gu", obj.guid);
                Save("pt:" + i + ".lg", obj.lastAddGift);
            }
        }
        // Deletes leftover slots from a larger earlier save, starting at the new count. It stops
        // at the first slot with none of the three keys once the slot number exceeds MaxPet. For
        // example, with 3 pets, MaxPet 5 and old slots up to 7, slots 3 to 7 are deleted and the
        // loop breaks at 8.
        int cc = PlayerInfo.Prop.petList.Count;
        while (true)
        {
            if (HasKey("pt:" + cc + ".id") || HasKey("pt:" + cc + ".gu") || HasKey("pt:" + cc + ".lg"))
            {
                Delete("pt:" + cc + ".id");
                Delete("pt:" + cc + ".gu");
                Delete("pt:" + cc + ".lg");
            }
            else if (cc > PlayerInfo.MaxPet)
            {
                break;
            }
            cc++;
        }

        SavePetChoice();
        Save("pt:lt", PlayerInfo.Prop.lastAddPetObj);
        Save("pt:hd", PlayerInfo.Prop.HavedPet);
    }

    public static void SavePetChoice()
    {
        if (PlayerInfo.Prop.PetChoice != null)
        {
            // Only the GUID of the chosen pet is stored; LoadAllPet restores a PetSaveStruct
            // holding just that GUID.
            Save("pt:ch", PlayerInfo.Prop.PetChoice.guid);
        }
        else
        {
            // Removing the key makes a later load fall back to an empty Guid.
            Delete("pt:ch");
        }
    }

    public static void SaveOtherInfo()
    {
        Save("oi", PlayerInfo.OtherInfo);
    }

    public static void SaveAuth()
    {
        Save("name", PlayerInfo.Auth.Name);
    }

    /// <summary>
    /// Writes every section into keyList, then queues the upload. The callback runs after the
    /// upload finishes, whatever its result, so it must check SaveStatus itself.
    /// </summary>
    public static void SaveAll(Action callback = null)
    {
        SaveMoney();
        SaveProps();
        SaveCharacters();

        SaveQuestAndAchieve();
        SaveAllPet();

        SaveSetting();

        SaveOtherInfo();
        SaveAuth();

        SaveAllInfoToServer(callback);
    }

    public static void LoadAllCharacters()
    {
        //明确的载入收藏人物资料
        List<int> ch = (List<int>)Load("ch", new List<int>());
        // A missing or empty id list falls back to the default character list of a fresh
        // PlayerProp.
        if (ch.Count == 0)
        {
            PlayerInfo.Prop.charaList = new PlayerProp().charaList;
        }
        else
        {
            PlayerInfo.Prop.charaList.Clear();
            for (int i = 0; i < ch.Count; i++)
            {
                CharacterProp chp = new CharacterProp();
                // Any per-character key that is missing keeps the CharacterProp default.
                chp.Level = (int)Load("ch:" + ch[i] + ".lv", chp.Level);
                chp.LevelLimit = (int)Load("ch:" + ch[i] + ".lm", chp.LevelLimit);
                PlayerInfo.Prop.charaList[ch[i]] = chp;
            }
        }
        //纠正正在载入的人物
        if (PlayerInfo.Prop.charaList.Count == 0)
        {
            PlayerInfo.Prop.ModelChoice = 0;
        }
        else if (!PlayerInfo.Prop.charaList.ContainsKey(PlayerInfo.Prop.ModelChoice))
        {
            foreach (var c in PlayerInfo.Prop.charaList)
            {
                PlayerInfo.Prop.ModelChoice = c.Key;
                break;
            }
        }
    }

    public static void LoadQuestAndAchieve()
    {
        // The current flag values serve as defaults, so missing keys leave them unchanged. A
        // missing quest date becomes the current time.
        PlayerInfo.Prop.AchievementGifted = (PlayerFlags)Load("pp:ac", PlayerInfo.Prop.AchievementGifted);
        PlayerInfo.Prop.AchievementFinished = (PlayerFlags)Load("pp:acf", PlayerInfo.Prop.AchievementFinished);
        PlayerInfo.Prop.DailyQuestGifted = (PlayerFlags)Load("pp:dq", PlayerInfo.Prop.DailyQuestGifted);
        PlayerInfo.Prop.DailyQuestFinished = (PlayerFlags)Load("pp:dqf", PlayerInfo.Prop.DailyQuestFinished);
        PlayerInfo.Prop.DailyQuestDate = (DateTime)Load("pp:dqd", DateTime.Now);
        PlayerInfo.Prop.DailyQuestLastActive = (int)Load("pp:dql", 0);
        for (int i = 0; i < QuestMain.datalist.Count; i++)
        {
            AchievementData obj = QuestMain.datalist[i];
            // When no stored entry exists, a fresh condition from newCondition() replaces the
            // current one.
            obj.myfinished = (AchievementCondition)Load("qf:" + obj.index, obj.myfinished.newCondition());
            QuestMain.datalist[i] = obj;
        }
        for (int i = 0; i < AchievementMain.datalist.Count; i++)
        {
            AchievementData obj = AchievementMain.datalist[i];
            obj.myfinished = (AchievementCondition)Load("af:" + obj.index, obj.myfinished.newCondition());
            AchievementMain.datalist[i] = obj;
        }
    }

    public static void LoadAllPet()
    {
        // An empty list is replaced by the default list of a fresh PlayerProp; otherwise it is
        // cleared before slots 0 to "pt"-1 are read.
        if (PlayerInfo.Prop.petList.Count == 0)
        {
            PlayerInfo.Prop.petList = new PlayerProp().petList;
        }
        else
        {
            PlayerInfo.Prop.petList.Clear();
        }
        int c = (int)Load("pt", 0);
        for (int i = 0; i < c; i++)
        {
            PetSaveStruct pet = new PetSaveStruct();
            pet.petid = (int)Load("pt:" + i + ".id", pet.petid);
            pet.guid = (Guid)Load("pt:" + i + ".gu", pet.guid);
            pet.lastAddGift = (long)Load("pt:" + i + ".lg", pet.lastAddGift);
            //先保存，如果有重复KEY的，才被放弃
            if (!PlayerInfo.Prop.petList.ContainsKey(pet.guid))
            {
                PlayerInfo.Prop.petList.Add(pet.guid, pet);
            }
            else
            {
                Debug.LogError("宠物资料很奇怪，拥有重复的GUID!!");
            }
        }
        //Load PetChoice
        PetSaveStruct pc = new PetSaveStruct();
        // PetChoice gets only its GUID set; other fields stay at their PetSaveStruct defaults, and
        // a missing key gives an empty Guid.
        pc.guid = (Guid)Load("pt:ch", new System.Guid());
        PlayerInfo.Prop.PetChoice = pc;
        PlayerInfo.Prop.lastAddPetObj = (long)Load("pt:lt", 0L);
        PlayerInfo.Prop.HavedPet = (PlayerFlags)Load("pt:hd", PlayerInfo.Prop.HavedPet);
    }

    public static void LoadMoney()
    {
        PlayerInfo.Prop.Gold = (double)Load("pp:gd", 0d);
        PlayerInfo.Prop.Jewel = (double)Load("pp:jw", 0d);
        // VIT defaults to 10 when no value is stored; the other values default to zero.
        PlayerInfo.Prop.VIT = (int)Load("pp:vi", 10);
        PlayerInfo.Prop.lastAddVIT = (long)Load("pp:vl", 0L);
        PlayerInfo.Prop.JiFen = (int)Load("pp:jf", 0);
    }

    public static void LoadProps()
    {
        PlayerInfo.Prop.HeightistFlyPoint = (float)Load("pp:hp", 0f);
        PlayerInfo.Prop.HeightistFlyDistance = (float)Load("pp:hd", 0f);
        PlayerInfo.Prop.buyGoodList = (List<PlayerBuyGoodST>)Load("pp:bg", new List<PlayerBuyGoodST>());
        // When no choice is stored, ModelChoice defaults to 1, and LoadAllCharacters then corrects
        // it if that character is absent.
        PlayerInfo.Prop.ModelChoice = (int)Load("pp:mc", 1);
        PlayerInfo.Prop.TrainingFlgs = (PlayerFlags)Load("pp:tf", new PlayerFlags(32));
        PlayerInfo.Prop.LastAddLoginJF = (DateTime)Load("pp:lajf", DateTime.Now);
    }

    public static void LoadSetting()
    {
        PlayerInfo.Setting.IsMusicON = (bool)Load("st:mc", true);
        PlayerInfo.Setting.IsGyroON = (bool)Load("st:gy", false);
    }

    public static void LoadOtherInfo()
    {
        // The current object is the fallback; the four fields below are then overwritten with
        // runtime values, so stored values for them never take effect.
        PlayerInfo.OtherInfo = (PlayerOtherInfo)Load("oi", PlayerInfo.OtherInfo);
        //Force set
        PlayerInfo.OtherInfo.Version = PlayerInfo.Version;
        PlayerInfo.OtherInfo.Platform = PlayerInfo.Auth.Platform;
        PlayerInfo.OtherInfo.UnitType = PlayerInfo.UnitType;
        PlayerInfo.OtherInfo.Channel = PlayerInfo.ChannelID;
    }

    public static void LoadAuth()
    {
        PlayerInfo.Auth.Name = (string)Load("name", string.Empty);
    }

    /// <summary>
    /// LoadAll runs only after a successful server load, and PlayerLoaded marks that PlayerInfo now
    /// reflects the server data.
    /// </summary>
    public static void LoadAll()
    {
        LoadMoney();
        LoadProps();
        LoadAllCharacters();
        LoadQuestAndAchieve();
        LoadAllPet();
        LoadSetting();

        LoadOtherInfo();
        LoadAuth();
        PlayerInfo.PlayerLoaded = true;
    }

    public static string SERVER_PATH
    {
        get
        {
            // The GAME_SERVER_URL environment variable, when set, replaces the default base and
            // must end with "/" because "GameData/" is appended directly.
            return (Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://203.0.113.10/") + "GameData/";
        }
    }

    /// <summary>
    /// Each non-empty entry becomes "Base64(key):Base64(value)," in the buffer. The Base64 alphabet
    /// contains no ':' or ',', so the separators stay unambiguous. The whole text is then
    /// compressed and encrypted, which gives null on failure.
    /// </summary>
    public static string MakeWebSaveString()
    {
        StringBuilder sb = new StringBuilder(65536);
        foreach (var val in keyList)
        {
            string value = PlayerPrefs_GetString(val.Key);
            if (string.IsNullOrEmpty(value))
            {
                continue;
            }
            //Save to sb
            sb.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(val.Key)));
            sb.Append(":");
            sb.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
            sb.Append(",");
        }
        return ToZipAndEcryptString(sb.ToString());
    }

    public static IEnumerator LoadAllInfoFromServer()
    {
        Debug.Log("account=" + PlayerInfo.Auth.Account);
        Debug.Log("Start load all info to server...");
        // Time is measured in seconds and logged as milliseconds.
        LoadStatus = "WAIT";
        double tm = SelviNix.GetNowSecDouble();
        string url = SERVER_PATH + "LoadData.php?acc=" + WWW.EscapeURL(PlayerInfo.Auth.Account) + "&ver=" + WWW.EscapeURL(PlayerInfo.Version) + "&can=" + WWW.EscapeURL(PlayerInfo.Auth.Channel) + "&plat=" + WWW.EscapeURL(PlayerInfo.Auth.Platform);
        Debug.Log("url=" + url);
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("GetAllInfoFromServer ERROR!! " + www.error);
        }
        else if (!www.text.StartsWith("OK@"))
        {
            Debug.Log(www.text);
        }
        if (www.error != null)
        {
            LoadStatus = "ERR(WWW):" + www.error;
        }
        else
        {
            bool IsDone = false;
            // The expected reply is "OK@<payload>". The payload's Base64 alphabet has no '@', so a
            // well-formed reply splits into exactly two parts.
            string dstr = www.text.Trim();
            if (!string.IsNullOrEmpty(dstr))
            {
                string[] props = dstr.Split('@');
                if ((props != null) && (props.Length == 2) && (props[0] == "OK"))
                {
                    // The store is cleared before the payload is decoded, so a payload that fails
                    // to decode leaves the store empty and LoadAll is not called.
                    PlayerPrefs_DeleteAll();
                    if (props[1] != string.Empty)
                    {
                        byte[] b = FromZipAndEcryptString(props[1]);
                        if (b != null)
                        {
                            dstr = Encoding.UTF8.GetString(b);
                            if (!string.IsNullOrEmpty(dstr))
                            {
                                props = dstr.Split(',');
                                if (props != null)
                                {
                                    for (int i = 0; i < props.Length; i++)
                                    {
                                        if (string.IsNullOrEmpty(props[i]))
                                        {
                                            continue;
                                        }
                                        string[] v = props[i].Split(':');
                                        if (v == null)
                                        {
                                            continue;
                                        }
                                        v[0] = Encoding.UTF8.GetString(Convert.FromBase64String(v[0]));
                                        v[1] = Encoding.UTF8.GetString(Convert.FromBase64String(v[1]));
                                        PlayerPrefs_SetString(v[0], v[1]);
                                    }
                                    IsDone = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // "OK@" with an empty payload counts as success, as for a new account;
                        // LoadAll then fills every field from its defaults.
                        IsDone = true;
                    }
                }
            }
            if (!IsDone)
            {
                // On error, the status carries the raw server text for the caller to inspect.
                LoadStatus = "ERR:" + www.text;
            }
            else
            {
                LoadStatus = "OK";
                LoadAll();
            }
        }
        Debug.Log("LoadStatus=" + LoadStatus);
        Debug.Log("Done. Load data use " + ((SelviNix.GetNowSecDouble() - tm) * 1000) + "ms.");
    }

    /// <summary>
    /// Posts the packed store as form field "data" together with the device identifier. Only a
    /// reply starting with "OK@" sets the status to "OK".
    /// </summary>
    static IEnumerator SaveAllInfoToServer()
    {
        Debug.Log("Start save all info to server...");
        double tm = SelviNix.GetNowSecDouble();
        string url = SERVER_PATH + "SaveData.php?acc=" + WWW.EscapeURL(PlayerInfo.Auth.Account) + "&dui=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier) + "&can=" + WWW.EscapeURL(PlayerInfo.Auth.Channel) + "&plat=" + WWW.EscapeURL(PlayerInfo.Auth.Platform);
        Debug.Log("url=" + url);
        WWWForm wwwform = new WWWForm();
        // The store is packed here, when the request actually starts after any queued save, so the
        // upload reflects keyList at that moment rather than when SaveAll was called.
        wwwform.AddField("data", MakeWebSaveString());
        WWW www = new WWW(url, wwwform);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("SaveAllInfoToServer ERROR!! " + www.error);
            SaveStatus = "ERR(WWW):" + www.error;
        }
        else if (!www.text.StartsWith("OK@"))
        {
            Debug.LogError(www.text);
            SaveStatus = "ERR:" + www.text;
        }
        else
        {
            SaveStatus = "OK";
        }
        Debug.Log("Done. Save data use " + ((SelviNix.GetNowSecDouble() - tm) * 1000) + "ms.");
    }

    static IEnumerator _SaveAllInfoToServer(Action callback)
    {
        // Waits while another save is in flight, then takes the "WAIT" status itself, so uploads
        // go out one at a time.
        while (true)
        {
            if (SaveStatus != "WAIT")
            {
                break;
            }
            yield return 1;
        }
        SaveStatus = "WAIT";
        yield return PS.StartCoroutine(SaveAllInfoToServer());
        if (callback != null)
        {
            callback();
        }
    }

    public static void SaveAllInfoToServer(Action callback)
    {
        // Public entry point; the private overload without a callback does the actual request.
        PS.StartCoroutine(_SaveAllInfoToServer(callback));
    }

    public static IEnumerator ServerPing()
    {
        Debug.Log("Start server ping...");
        double tm = SelviNix.GetNowSecDouble();
        // A random value is sent as the cksum query parameter. The reply is not checked, and only
        // a transport error is logged.
        int n = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
        string url = SERVER_PATH + "Ping.php?cksum=" + n;
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("SaveAllInfoToServer ERROR!! " + www.error);
        }
    }

    /// <summary>
    /// The request is already created by SendGameLogout; this coroutine only waits for it and logs
    /// a failure or any reply that does not start with "OK@".
    /// </summary>
    public static IEnumerator IESendGameLogout(WWW www)
    {
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("IESendGameLogout ERROR!! " + www.error);
        }
        else if (!www.text.StartsWith("OK@"))
        {
            Debug.Log(www.text);
        }
    }

    public static void SendGameLogout()
    {
        string url = SERVER_PATH + "Logout.php?acc=" + WWW.EscapeURL(PlayerInfo.Auth.Account);
        WWW www = new WWW(url);
        PS.StartCoroutine(IESendGameLogout(www));
    }

    public static IEnumerator IEClearServerData(WWW www)
    {
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("IESendGameLogout ERROR!! " + www.error);
        }
        else if (!www.text.StartsWith("OK@"))
        {
            Debug.LogError(www.text);
        }
    }

    public static void ClearServerData()
    {
        string url = SERVER_PATH + "ClearData.php?acc=" + WWW.EscapeURL(PlayerInfo.Auth.Account);
        WWW www = new WWW(url);
        // Like SendGameLogout, the request starts as soon as the WWW is created, and the coroutine
        // only reports the result.
        PS.StartCoroutine(IEClearServerData(www));
    }

    /// <summary>
    /// Queues behind any buy record in flight, then posts "BUY@" plus the comma-separated fields,
    /// encrypted, as form field "record".
    /// </summary>
    static IEnumerator IESaveCharBuyRecord(string send)
    {
        Debug.Log("Will start save char buy record to server...");
        while (true)
        {
            if (SaveCharBuyRecordStatus != "WAIT")
            {
                break;
            }
            yield return 1;
        }
        SaveCharBuyRecordStatus = "WAIT";
        Debug.Log("Start save char buy record to server...");
        double tm = SelviNix.GetNowSecDouble();
        send = ToZipAndEcryptString("BUY@" + send);
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("record", send);
        string url = SERVER_PATH + "ActionRecord.php?acc=" + WWW.EscapeURL(PlayerInfo.Auth.Account) + "&can=" + WWW.EscapeURL(PlayerInfo.Auth.Channel) + "&plat=" + WWW.EscapeURL(PlayerInfo.Auth.Platform);
        WWW www = new WWW(url, wwwf);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("IESaveCharBuyRecord ERROR!! " + www.error);
            SaveCharBuyRecordStatus = "ERR(WWW):" + www.error;
        }
        else if (!www.text.StartsWith("OK@"))
        {
            Debug.LogError(www.text);
            SaveCharBuyRecordStatus = "ERR:" + www.text;
        }
        else
        {
            SaveCharBuyRecordStatus = "OK";
        }
        Debug.Log("Done. Save char buy record use " + ((SelviNix.GetNowSecDouble() - tm) * 1000) + "ms.");
    }

    public static void SaveCharBuyRecord(GoodList.GoodOne good)
    {
        //[index],[name],[priceGold],[priceJewel]
        string str = good.index + "," + good.name + "," + good.priceGold + "," + good.priceJewel;
        PS.StartCoroutine(IESaveCharBuyRecord(str));
    }

    /// <summary>
    /// Same flow as IESaveCharBuyRecord, but with the "PAY@" prefix and its own status field.
    /// </summary>
    static IEnumerator IESaveCharPayRecord(string send)
    {
        Debug.Log("Will start save char pay record to server...");
        while (true)
        {
            if (SaveCharPayRecordStatus != "WAIT")
            {
                break;
            }
            yield return 1;
        }
        SaveCharPayRecordStatus = "WAIT";
        Debug.Log("Start save char buy record to server...");
        double tm = SelviNix.GetNowSecDouble();
        send = ToZipAndEcryptString("PAY@" + send);
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("record", send);
        string url = SERVER_PATH + "ActionRecord.php?acc=" + WWW.EscapeURL(PlayerInfo.Auth.Account) + "&can=" + WWW.EscapeURL(PlayerInfo.Auth.Channel) + "&plat=" + WWW.EscapeURL(PlayerInfo.Auth.Platform);
        WWW www = new WWW(url, wwwf);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("IESaveCharBuyRecord ERROR!! " + www.error);
            SaveCharPayRecordStatus = "ERR(WWW):" + www.error;
        }
        else if (!www.text.StartsWith("OK@"))
        {
            Debug.LogError(www.text);
            // A rejected reply is also written to AAA.TXT in the persistent data folder, replacing
            // any earlier file.
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "AAA.TXT"), Encoding.UTF8.GetBytes(www.text));
            SaveCharPayRecordStatus = "ERR:" + www.text;
        }
        else
        {
            SaveCharPayRecordStatus = "OK";
        }
        Debug.Log("Done. Save char pay record use " + ((SelviNix.GetNowSecDouble() - tm) * 1000) + "ms.");
    }

    public static void SaveCharPayRecord(double jewelcount, double rmbcount, double jewelnowcount)
    {
        // The fields are the jewel amount, the money amount, the jewels now held, the channel and
        // the platform.
        string str = jewelcount + "," + rmbcount + "," + jewelnowcount + "," + PlayerInfo.Auth.Channel + "," + PlayerInfo.Auth.Platform;
        PS.StartCoroutine(IESaveCharPayRecord(str));
    }

    /// <summary>
    /// Parses one section shaped "HEADER;myPos:entry&amp;entry...", where each entry is
    /// "pos,Base64(XML name),data,chara". Sections with another header are ignored, so each one can
    /// be offered to all three lists. Positions arrive zero-based and are stored one-based:
    /// "GETJF;4:0,&lt;name&gt;,120.5,2" gives MyRanking 5 and RankingList[1] with data 120.5 and
    /// usechara 2.
    /// </summary>
    static void MakeUpdateRankingList(string header, string strin, ref PlayerRankingsOne rankingone)
    {
        if (string.IsNullOrEmpty(strin))
        {
            return;
        }
        string[] phds = strin.Split(';');
        if (phds[0] != header)
        {
            return;
        }
        phds = phds[1].Split(':');
        rankingone.MyRanking = Convert.ToInt32(phds[0]) + 1;
        phds = phds[1].Split('&');
        // The old list is cleared only once the header matches.
        rankingone.RankingList.Clear();

        foreach (var phd in phds)
        {
            if (string.IsNullOrEmpty(phd))
            {
                continue;
            }
            string[] phs = phd.Split(',');
            if ((phs == null) || (phs.Length != 4))
            {
                continue;
            }
            SelviNix.KVPair<string, PlayerRankingData> pd = new SelviNix.KVPair<string, PlayerRankingData>();
            // The name is stored as serialized XML; text that fails to parse yields "NONAME".
            pd.Key = (string)LoadFromString(Encoding.UTF8.GetString(Convert.FromBase64String(phs[1])), "NONAME");
            pd.Value = new PlayerRankingData();
            pd.Value.data = Convert.ToDouble(phs[2]);
            pd.Value.usechara = Convert.ToInt32(phs[3]);
            rankingone.RankingList[Convert.ToInt32(phs[0]) + 1] = pd;
        }
    }

    /// <summary>
    /// Queues behind any ranking update in flight, then posts the encrypted text as "data".
    /// </summary>
    static IEnumerator IEUpdateRankingList(string send)
    {
        Debug.Log("Will update ranking list to server...");
        while (true)
        {
            if (UpdateRankingListStatus != "WAIT")
            {
                break;
            }
            yield return 1;
        }
        UpdateRankingListStatus = "WAIT";
        Debug.Log("Start update ranking list to server...");
        double tm = SelviNix.GetNowSecDouble();
        send = ToZipAndEcryptString(send);
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("data", send);
        string url = SERVER_PATH + "UpdateRankingList.php?acc=" + WWW.EscapeURL(PlayerInfo.Auth.Account);
        WWW www = new WWW(url, wwwf);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("UpdateRankingList ERROR!! " + www.error);
            Debug.LogError(www.text);
            UpdateRankingListStatus = "ERR(WWW):" + www.error;
        }
        else if (!www.text.StartsWith("OK@"))
        {
            Debug.LogError(www.text);
            UpdateRankingListStatus = "ERR:" + www.text;
        }
        else
        {
            // The text after "OK@" is split on '|' into sections, and each section is offered to
            // all three lists.
            string[] ss = www.text.Split('@')[1].Split('|');
            foreach (var s in ss)
            {
                MakeUpdateRankingList("GETJF", s, ref PlayerInfo.RankingLists.JiFen);
                MakeUpdateRankingList("GETDIS", s, ref PlayerInfo.RankingLists.FlyDistance);
                MakeUpdateRankingList("GETPTS", s, ref PlayerInfo.RankingLists.FlyPoint);
            }
            UpdateRankingListStatus = "OK";
        }
        Debug.Log("Done. Update ranking list use " + ((SelviNix.GetNowSecDouble() - tm) * 1000) + "ms.");
    }

    public static void UpdateRankingList(string send)
    {
        PS.StartCoroutine(IEUpdateRankingList(send));
    }
}
