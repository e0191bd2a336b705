/*
 * Runs the coin shop: on enable it refreshes the coin display and decides whether the remove-ads
 * button appears. Pay builds a TJIap purchase whose success callbacks credit coins or clear
 * TJAds.freeAd, and whose failure callback shows a toast. Close refreshes the main scene's coin
 * display before closing, so purchases made here show there.
 */
using UnityEngine;
using UnityEngine.UI;
using VELMENEX.DevKit;

public class ShopScene : SceneCtrl
{
	public CoinUnit coinUnit;
    public CoinUnit mainScenecoinUnit;
    public GameObject RemoveAdBtn;

	static System.Action it;

	void OnEnable()
	{
		coinUnit.SyncCoin();
		// The button appears only on the tianzi and tianzi1 channels while TJAds.freeAd is true.
		if (TJApp.channel.Equals("tianzi") || TJApp.channel.Equals("tianzi1"))
		{
			if (!TJAds.freeAd)
			{
				RemoveAdBtn.SetActive(false);
			}
			else
			{
				RemoveAdBtn.SetActive(true);
			}
		}
		else
		{
			RemoveAdBtn.SetActive(false);
		}
    }

	public void Pay(int index)
	{
		TJIap.Param param = new TJIap.Param();
		// Indexes 0 to 3 are coin packs: prices 3, 6, 18 and 33 give 300, 600, 1800 and 3300
		// coins. Index 4 removes ads. Any other index sets no product and registers only the
		// failure callback.
		switch (index)
		{
			case 0:
				{
					param.product.price = 3;
					param.product.name = "金币300";
					param.product.description = "金币300";
					param.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, () =>
					{
						coinUnit.AddCoin(300, Vector3.zero, 0);
					});
				}
				break;
			case 1:
				{
					param.product.price = 6;
					param.product.name = "金币600";
					param.product.description = "金币600";
					param.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, () =>
					{
						coinUnit.AddCoin(600, Vector3.zero, 0);
					});
				}
				break;
			case 2:
				{
					param.product.price = 18;
					param.product.name = "金币1800";
					param.product.description = "金币1800";
					param.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, () =>
					{
						coinUnit.AddCoin(1800, Vector3.zero, 0);
					});
				}
				break;
			case 3:
				{
					param.product.price = 33;
					param.product.name = "金币3300";
					param.product.description = "金币3300";
					param.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, () =>
					{
						coinUnit.AddCoin(3300, Vector3.zero, 0);
					});
				}
				break;
			case 4:
				{
					param.product.price = 6;
					param.product.name = "去除广告";
					param.product.description = "去除广告";
					param.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, () =>
					{
						TJAds.freeAd = false;
						RemoveAdBtn.SetActive(false);
					});
				}
				break;
			default:
				break;
		}
		param.cbi.Add(VELMENEX.DevKit.EventType.不发奖励, () => { TJSDKBase.Instance.ShowToast("支付失败"); });
		TJIap.Purchase(param);
	}
	public void Close()
	{
        mainScenecoinUnit.SyncCoin();
        SceneManager.instance.CloseScene(SceneManager.SceneName.Shop);
    }
}
