// Stand-in for the vendor kit's rating channels and Android tools (BelviNia.*).
namespace BelviNia.Rate
{
    public class RateApp
    {
        public enum Channel { taptap, haoyou, baidu, oppo, vivo, lenovo, xiaomi, qihoo, m4399, meizu, huawei, jiuyou, yyb }
    }
}

namespace BelviNia.TJAndroid.Tools
{
    public class TJTools
    {
        public static readonly TJTools Instance = new TJTools();

        public void QuitGame()
        {
            UnityEngine.Application.Quit();
        }
    }
}
