/*
 * Shows the rating board, and when the player rates, opens the rating flow that matches the
 * build's TJApp.channel. Half a second later it adds 2 to the saved hudunCount and closes the Rate
 * scene through SceneManager.
 */
using UnityEngine;
using System.Collections.Generic;
using BelviNia.Rate;
public class RateScene : SceneCtrl
{
	public Transform Tran_Board;
	private static Dictionary<string,int> iq;
	void OnEnable()
	{
        Tran_Board.gameObject.SetActive(true);
        Tran_Board.localScale = Vector3.one;
		this.gameObject.SetActive(true);
	}
	public void RateUS()
	{
		AudioManager.PlaySound(5,false);
		// baidu2 reuses the baidu entry and wandoujia the jiuyou entry; an unlisted channel makes
		// no rating call but still gets the reward below.
		switch(TJApp.channel)
		{
		case "taptap":TJSDKBase.Instance.RateGame(RateApp.Channel.taptap);break;
		case "haoyou":TJSDKBase.Instance.RateGame(RateApp.Channel.haoyou);break;
		case "baidu":TJSDKBase.Instance.RateGame(RateApp.Channel.baidu);break;
		case "baidu2":TJSDKBase.Instance.RateGame(RateApp.Channel.baidu);break;
		case "oppo":TJSDKBase.Instance.RateGame(RateApp.Channel.oppo);break;
		case "vivo":TJSDKBase.Instance.RateGame(RateApp.Channel.vivo);break;
		case "lenovo":TJSDKBase.Instance.RateGame(RateApp.Channel.lenovo);break;
		case "xiaomi":TJSDKBase.Instance.RateGame(RateApp.Channel.xiaomi);break;
		case "qihoo":TJSDKBase.Instance.RateGame(RateApp.Channel.qihoo);break;
		case "4399":TJSDKBase.Instance.RateGame(RateApp.Channel.m4399);break;
		case "meizu":TJSDKBase.Instance.RateGame(RateApp.Channel.meizu);break;
		case "huawei":TJSDKBase.Instance.RateGame(RateApp.Channel.huawei);break;
		case "jiuyou":TJSDKBase.Instance.RateGame(RateApp.Channel.jiuyou);break;
		case "wandoujia":TJSDKBase.Instance.RateGame(RateApp.Channel.jiuyou);break;
		case "yyb":TJSDKBase.Instance.RateGame(RateApp.Channel.yyb);break;
		}
        TimerManager.AddDelayTimer("delayGet", 0.5f, (args) => {
            // The count is kept in PlayerPrefs, so it persists between sessions; for example, 5
            // stored becomes 7.
            int count = PlayerPrefs.GetInt("hudunCount", 0);
            count += 2;
            PlayerPrefs.SetInt("hudunCount", count);
            Close();
        });
    }
	public void Close()
	{
		SceneManager.instance.CloseScene(SceneManager.SceneName.Rate);
	}
}
