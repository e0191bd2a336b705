/*
 * Wraps app-level SDK calls: channel reads the DevKit app manager's value, and Quit uses an IQuit
 * component on TJDK.GO if one exists, otherwise Android QuitGame.
 */
using UnityEngine;

public static class TJApp
{
    public interface IQuit { void Quit(); }

    public static string channel
    {
        get { return VELMENEX.DevKit.KBI<VELMENEX.DevKit.APP.Manager>.instance.channel; }
    }

    public static void Quit()
    {
        IQuit q = VELMENEX.DevKit.TJDK.GO.GetComponent<IQuit>();
        if(q != null)
        {
            q.Quit();
        }
        else
        {
            BelviNia.TJAndroid.Tools.TJTools.Instance.QuitGame();
        }
    }
}
