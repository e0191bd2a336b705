using System.Collections.Generic;
using UnityEngine;

public class NameCreater : MonoBehaviour
{
    // The nicknames fighters are named from.
    static readonly string[] nicknames =
    {
        "小明", "阿强", "大壮", "小虎", "豆豆", "铁柱", "二狗", "胖墩", "小飞侠",
        "阿花", "石头", "小黑", "大白", "旺财", "闪电侠", "无敌小旋风", "推推王者归来"
    };
    static List<string> pool = new List<string>();

    public void Init()
    {
        pool = new List<string>(nicknames);
    }

    /// <summary>
    /// count different names from the pool, none longer than maxLength characters.
    /// </summary>
    public static List<string> GetName(int count, int maxLength)
    {
        List<string> fits = pool.FindAll(n => n.Length <= maxLength);
        List<string> names = new List<string>();
        while (names.Count < count && fits.Count > 0)
        {
            int index = Random.Range(0, fits.Count);
            names.Add(fits[index]);
            fits.RemoveAt(index);
        }
        return names;
    }

    /// <summary>
    /// The human's name: picked from the pool once, then kept in PlayerPrefs.
    /// </summary>
    public static string GetPlayerName()
    {
        string playerName = PlayerPrefs.GetString("playerName", "");
        if (playerName == "")
        {
            playerName = pool[Random.Range(0, pool.Count)];
            PlayerPrefs.SetString("playerName", playerName);
        }
        return playerName;
    }
}
