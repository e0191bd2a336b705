using UnityEngine;
using UnityEngine.UI;

public class CoinUnit : MonoBehaviour
{
    public Text coinText;

    public void SyncCoin()
    {
        coinText.text = PlayerPrefs.GetInt("coin", 0).ToString();
    }

    // from and delay place a coin fly-in, which nothing draws here.
    public void AddCoin(int amount, Vector3 from, float delay)
    {
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + amount);
        SyncCoin();
    }
}
