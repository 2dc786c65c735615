/*
 * Holds one player's profile and stats and keeps them in step with PreviewLabs.PlayerPrefs under
 * the string keys declared at the top. The constructor runs initPlayer, which loads every saved
 * value with a default, counts one more start, and fills in a random name and head number when
 * none are stored. Each setter that persists writes the field, stores it under its key and flushes
 * at once. Coins, defense, deflevel and mixedLevel live in backing fields as the value minus a
 * fixed offset, and their properties add that offset back. Blood stays in memory only and is never
 * saved here.
 */
using UnityEngine;

public class PlayerR
{
    public const string PlayerRForce = "P.Force";
    public const string PlayerRForceProcess = "P.ForceProcess";
    public const string PlayerRSGKills = "P.SGKills";
    public const string PlayerRSZKills = "P.SZKills";
    public const string PlayerRSBKills = "P.SBKills";
    public const string PlayerRSHeadShots = "P.SHeadShots";
    public const string PlayerRGift1 = "P.Gift1";
    public const string PlayerRGift2 = "P.Gift2";
    public const string PlayerRGift3 = "P.Gift3";
    public const string PlayerRStartCount = "P.startCount";
    public const string PlayerRCoins = "P.coins";
    public const string PlayerRDefense = "P.defense";
    public const string PlayerRCurSelectedGun = "P.curSelectedGun";
    public const string PlayerRCurSelectedMainGun = "P.curSelectedMainGun";
    public const string PlayerRCurSelectedSubGun = "P.curSelectedSubGun";
    public const string PlayerRLevel = "P.level";
    public const string PlayerRLevelUpgrade = "P.levelUpgrade";
    public const string PlayerRHead = "P.head";
    public const string PlayerRName = "P.name";
    public const string PlayerRPid = "P.pid";
    public const string PlayerRDevn = "P.devn";
    public const string DATA = "p.bdata";

    /// <summary>
    /// Holds coins minus coinsjm, so read and write it through the coins property; for example
    /// coins = 200 stores -1034 here.
    /// </summary>
    public int coinssj;
    public float defensetmp;
    public float blood;
    public float fullBlood;
    public float bcf;
    public int curSelectedGun;
    public int curSelectedMainGun;
    public int curSelectedSubGun;
    public int shootCount;
    public int shoothited;
    public float moveSpeed;
    public int leveltmp;
    public float deflevelUpgrade;
    public int head;
    public int mixedLevelTmp;
    public float mixedLevelProcess;
    public string name;

    public string pid;
    public string devn;
    public int SGKills;
    public int SZKills;
    public int SBKills;
    public int SHeadShots;
    public bool bGift1;
    public bool bGift2;
    public bool bGift3;

    /// <summary>
    /// Starts true and is reloaded in initPlayer with true as the default, so it stays true until
    /// setData(false) is saved.
    /// </summary>
    public bool data = true;

    public GameObject playerController;
    public PlayerRManager playerManager;
    /// <summary>
    /// The offset touches only the in-memory field, because the setters save the real amount, so
    /// changing it does not upset values already stored.
    /// </summary>
    int coinsjm = 1234;
    public int startCount;
    public int gameid = 5;
    /// <summary>
    /// Building an instance reads storage and also writes the start counter, so every new PlayerR
    /// counts as one more start.
    /// </summary>
    public PlayerR()
    {
        initPlayer();
    }

    /// <summary>
    /// Setting 10 stores -3558 in defensetmp and reading gives 10 back; use this property rather
    /// than defensetmp.
    /// </summary>
    public float defense
    {
        get { return defensetmp + 3568; }
        set { defensetmp = value - 3568; }
    }

    public int deflevel
    {
        get { return leveltmp + 7890; }
        set { leveltmp = value - 7890; }
    }

    public int mixedLevel
    {
        get { return mixedLevelTmp + 7547; }
        set { mixedLevelTmp = value - 7547; }
    }
    public int coins
    {
        get { return coinssj + coinsjm; }
        set { coinssj = value - coinsjm; }
    }

    /// <summary>
    /// Saves under the PlayerRForce key, which is the key initPlayer reads mixedLevel from.
    /// </summary>
    public void setMixedLevel(int ff)
    {
        mixedLevel = ff;
        PreviewLabs.PlayerPrefs.SetInt(PlayerRForce, mixedLevel);
        PreviewLabs.PlayerPrefs.Flush();
    }

    public void setMixedLevelProcess(float fp)
    {
        mixedLevelProcess = fp;
        PreviewLabs.PlayerPrefs.SetFloat(PlayerRForceProcess, mixedLevelProcess);
        PreviewLabs.PlayerPrefs.Flush();
    }

    /// <summary>
    /// Adds to the running totals instead of replacing them, so callers pass the counts gained
    /// since the last call; all four are saved with one flush.
    /// </summary>
    public void setSMode(int gkills, int zkills, int bkills, int headshots)
    {
        SGKills += gkills;
        SZKills += zkills;
        SBKills += bkills;
        SHeadShots += headshots;
        PreviewLabs.PlayerPrefs.SetInt(PlayerRSGKills, SGKills);
        PreviewLabs.PlayerPrefs.SetInt(PlayerRSZKills, SZKills);
        PreviewLabs.PlayerPrefs.SetInt(PlayerRSBKills, SBKills);
        PreviewLabs.PlayerPrefs.SetInt(PlayerRSHeadShots, SHeadShots);
        PreviewLabs.PlayerPrefs.Flush();
    }

    public void setGift1(bool bG)
    {
        bGift1 = bG;
        PreviewLabs.PlayerPrefs.SetBool(PlayerRGift1, bG);
        PreviewLabs.PlayerPrefs.Flush();
    }

    public void setGift2(bool bG)
    {
        bGift2 = bG;
        PreviewLabs.PlayerPrefs.SetBool(PlayerRGift2, bG);
        PreviewLabs.PlayerPrefs.Flush();
    }

    public void setGift3(bool bG)
    {
        bGift3 = bG;
        PreviewLabs.PlayerPrefs.SetBool(PlayerRGift3, bG);
        PreviewLabs.PlayerPrefs.Flush();
    }

    /// <summary>
    /// Saves the argument, which equals deflevel once the offset round trip is done, so the stored
    /// level is the real one.
    /// </summary>
    public void setDefLevel(int level)
    {
        deflevel = level;
        PreviewLabs.PlayerPrefs.SetInt(PlayerRLevel, level);
        PreviewLabs.PlayerPrefs.Flush();
    }
    public int getCoins()
    {
        return coins;
    }

    /// <summary>
    /// The parameter hides the property, hence this.coins; the value saved is the argument, the
    /// real amount.
    /// </summary>
    public void setCoins(int coins)
    {
        this.coins = coins;
        PreviewLabs.PlayerPrefs.SetInt(PlayerRCoins, coins);
        PreviewLabs.PlayerPrefs.Flush();
    }

    /// <summary>
    /// Saves the new total after adding, so a negative addcoins lowers the stored balance.
    /// </summary>
    public void addCoins(int addcoins) {
        coins += addcoins;
        PreviewLabs.PlayerPrefs.SetInt(PlayerRCoins, coins);
        PreviewLabs.PlayerPrefs.Flush();
    }

    public float getDefense()
    {
        return defense;
    }

    public void setDefense(float defense)
    {
        this.defense = defense;
        PreviewLabs.PlayerPrefs.SetFloat(PlayerRDefense, defense);
        PreviewLabs.PlayerPrefs.Flush();
    }

    public int getCurSelectedGun()
    {
        return curSelectedGun;
    }

    public void setCurSelectedGun(int curSelectedGun)
    {
        this.curSelectedGun = curSelectedGun;
        PreviewLabs.PlayerPrefs.SetInt(PlayerRCurSelectedGun, curSelectedGun);
        PreviewLabs.PlayerPrefs.Flush();
    }

    public int getCurSelectedMainGun()
    {
        return curSelectedMainGun;
    }

    public void setCurSelectedMainGun(int curSelectedMainGun)
    {
        this.curSelectedMainGun = curSelectedMainGun;
        PreviewLabs.PlayerPrefs.SetInt(PlayerRCurSelectedMainGun, curSelectedMainGun);
        PreviewLabs.PlayerPrefs.Flush();
    }
    public int getCurSelectedSubGun()
    {
        return curSelectedSubGun;
    }

    public void setCurSelectedSubGun(int curSelectedSubGun)
    {
        this.curSelectedSubGun = curSelectedSubGun;
        PreviewLabs.PlayerPrefs.SetInt(PlayerRCurSelectedSubGun, curSelectedSubGun);
        PreviewLabs.PlayerPrefs.Flush();
    }

    /// <summary>
    /// Unlike deflevel, deflevelUpgrade is kept with no offset.
    /// </summary>
    public void setLevelUpgrade(float lu)
    {
        deflevelUpgrade = lu;
        PreviewLabs.PlayerPrefs.SetFloat(PlayerRLevelUpgrade, lu);
        PreviewLabs.PlayerPrefs.Flush();
    }
    public float getBlood()
    {
        return blood;
    }

    /// <summary>
    /// Not persisted; a new instance starts with blood at 0 because initPlayer never sets it.
    /// </summary>
    public void setBlood(float blood)
    {
        this.blood = blood;
    }
    /// <summary>
    /// Returns what is left after the cut, with no clamping, so the result can go below zero.
    /// </summary>
    public float ReduceBlood(float rblood)
    {
        blood -= rblood;
        return blood;
    }

    public void AddBlood(float ablood)
    {
        blood += ablood;
    }

    public void SetPlayerManager(PlayerRManager pm)
    {
        playerManager = pm;
    }

    public void setHead(int head) {
        this.head = head;
        PreviewLabs.PlayerPrefs.SetInt(PlayerRHead, head);
        PreviewLabs.PlayerPrefs.Flush();
    }

    public void setName(string name) {
        this.name = name;
        PreviewLabs.PlayerPrefs.SetString(PlayerRName, name);
        PreviewLabs.PlayerPrefs.Flush();
    }
    public void setPid(string pid)
    {
        this.pid = pid;
        PreviewLabs.PlayerPrefs.SetString(PlayerRPid, pid);
        PreviewLabs.PlayerPrefs.Flush();
    }
    public void setDevn(string devn)
    {
        this.devn = devn;
        PreviewLabs.PlayerPrefs.SetString(PlayerRDevn, devn);
        PreviewLabs.PlayerPrefs.Flush();
    }

    public void setData(bool bd) {
        data = bd;
        PreviewLabs.PlayerPrefs.SetBool(DATA, bd);
        PreviewLabs.PlayerPrefs.Flush();
    }

    /// <summary>
    /// Loads go through the properties, so the offset backing fields are filled correctly. The
    /// counter is read, incremented and flushed on each call, so calling initPlayer again on the
    /// same object counts another start.
    /// </summary>
    public void initPlayer()
    {
        data = PreviewLabs.PlayerPrefs.GetBool(DATA, true);
        coins = PreviewLabs.PlayerPrefs.GetInt(PlayerRCoins, 200);
        defense = PreviewLabs.PlayerPrefs.GetFloat(PlayerRDefense, 0);
        curSelectedGun = PreviewLabs.PlayerPrefs.GetInt(PlayerRCurSelectedGun, 3);
        curSelectedMainGun = PreviewLabs.PlayerPrefs.GetInt(PlayerRCurSelectedMainGun, 3);
        curSelectedSubGun = PreviewLabs.PlayerPrefs.GetInt(PlayerRCurSelectedSubGun, 6);
        deflevel = PreviewLabs.PlayerPrefs.GetInt(PlayerRLevel, 0);
        deflevelUpgrade = PreviewLabs.PlayerPrefs.GetFloat(PlayerRLevelUpgrade, 0);
        mixedLevel = PreviewLabs.PlayerPrefs.GetInt(PlayerRForce, 0);
        mixedLevelProcess = PreviewLabs.PlayerPrefs.GetFloat(PlayerRForceProcess, 0);
        head = PreviewLabs.PlayerPrefs.GetInt(PlayerRHead, 0);
        name = PreviewLabs.PlayerPrefs.GetString(PlayerRName, string.Empty);
        devn = PreviewLabs.PlayerPrefs.GetString(PlayerRDevn, string.Empty);
        pid = PreviewLabs.PlayerPrefs.GetString(PlayerRPid, "pid");
        bGift1 = PreviewLabs.PlayerPrefs.GetBool(PlayerRGift1, false);
        bGift2 = PreviewLabs.PlayerPrefs.GetBool(PlayerRGift2, false);
        bGift3 = PreviewLabs.PlayerPrefs.GetBool(PlayerRGift3, false);
        SGKills = PreviewLabs.PlayerPrefs.GetInt(PlayerRSGKills, 0);
        SZKills = PreviewLabs.PlayerPrefs.GetInt(PlayerRSZKills, 0);
        SBKills = PreviewLabs.PlayerPrefs.GetInt(PlayerRSBKills, 0);
        SHeadShots = PreviewLabs.PlayerPrefs.GetInt(PlayerRSHeadShots, 0);
        startCount = PreviewLabs.PlayerPrefs.GetInt(PlayerRStartCount, 0);
        startCount++;
        PreviewLabs.PlayerPrefs.SetInt(PlayerRStartCount, startCount);
        PreviewLabs.PlayerPrefs.Flush();

        // An empty devn is only logged; nothing is generated or saved for it.
        if (devn.Equals(string.Empty)) {
            Debug.Log("devn:" + devn);
        }
        // An empty name gets an eight-character random string, saved through setName so later
        // loads keep it instead of making a new one.
        if (name.Equals(string.Empty))
        {
            setName(genRandomNum(8));
            Debug.Log("name:" + name);
        }
        // A head of 0 means none is stored; the integer Random.Range excludes its upper bound, so
        // the pick is 1 to 5, and setHead saves it.
        if (head == 0)
        {
            head = Random.Range(1, 6);
            setHead(head);
        }
    }

    /// <summary>
    /// Builds a string of pwd_len characters, each drawn from the 36 lowercase letters and digits;
    /// a length of zero or less returns an empty string.
    /// </summary>
    public string genRandomNum(int pwd_len)
    {
        //字符数组
        string[] aryCode = new string[] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z", "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
        int numLen = aryCode.Length;

        int rand;
        string pwd = string.Empty;

        for (int i = 0; i < pwd_len; i++)
        {
            // The integer Random.Range excludes numLen, so the index stays within 0 to 35.
            rand = Random.Range(0, numLen);
            // Inserting at the current length appends the character to the end.
            pwd = pwd.Insert(pwd.Length, aryCode[rand]);
        }

        return pwd;
    }
}
