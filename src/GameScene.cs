/*
 * Runs the match HUD: on enable it calls SJGameCtrl.ins.GameReady, plays a start countdown and
 * then calls GameStart. It also shows kill and size-up pop-ups, a kill counter, a gauge fill and
 * edge arrows for off-screen targets. Awake stores the component in the static instance. Timed
 * hiding uses TimerManager named timers, and SetUpdate(true) lets DOTween animate regardless of
 * Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class GameScene : SceneCtrl
{
	public static GameScene instance;

	public Text killCount;

	public Text TextTime;

	public Text[] TextScore;

	public CanvasGroup TeachCG;

	public Transform HatTran;

	public GameObject SizeUp;

	private static int GameTime;
	public Text myScore;
	public GameObject[] startCount;
	public GameObject startCroot;
	public GameObject leftCroot;
	public GameObject left60;
	public GameObject left30;
	public GameObject left10;
	public GameObject left3;
	public GameObject left2;
	public GameObject left1;

	public GameObject killRoot;
	public Text aName;
	public Text bName;

	private float cd = 0.0f;


	public static System.Collections.Generic.List<SJPlayer> ListPlayers = new System.Collections.Generic.List<SJPlayer>();

	public Camera uicam;
	public Canvas canvas;

	private Vector3 tempPos;
	private Vector3 targetPos;
	private Vector3 temprotate;
	public RectTransform[] ArrayArrow;

	public RectTransform canvasRect;
	private Vector3 tempdis;

	public GameObject qiliRoot;
	public Image qiliImage;

	void Awake()
	{
		instance = this;
	}
	public void ShowKillInfo(Text a,Text b)
	{
		aName.text = a.text;
		aName.color = a.color;
		bName.text = b.text;
		bName.color = b.color;
		killRoot.transform.localScale = Vector3.zero;
		killRoot.SetActive(true);
		killRoot.transform.DOScale(Vector3.one, 0.4f).SetUpdate(true).SetEase(Ease.OutBack);
		// Destroying the pending timer first means a second kill within 3 seconds restarts the
		// window, so the earlier timer cannot shrink the new pop-up early.
		TimerManager.Destroy("waitShowKillInfo");
		TimerManager.AddDelayTimer("waitShowKillInfo", 3f, (args) =>
		{
			killRoot.transform.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
		});
	}
	public void ShowSizeUp()
	{
		SizeUp.SetActive(true);
		TimerManager.Destroy("waitShowSizeUp");
		TimerManager.AddDelayTimer("waitShowSizeUp", 1f, (args) =>
		{
			SizeUp.SetActive(false);
		});
	}
	void OnEnable()
	{
		TJAds.ShowBanner(new TJAds.Param() { place = TJAds.Place.BOTTOM });
		SJGameCtrl.ins.GameReady();
		TeachCG.gameObject.SetActive(true);
		TeachCG.alpha = 1.0f;
		leftCroot.SetActive(false);
		startCroot.SetActive(true);
		// Only entry 2 shows at first; the repeat timer below steps down to 1 and then 0.
		for (int i = 0; i < startCount.Length; i++)
			startCount[i].SetActive(i == 2);
		SJPlayer.mainPlayerKillcount = 0;
		SyncKillCount();
		// After the 0.5 s delay, the 1 s repeat shows index 1, then 0. On the third tick, about
		// 3.5 s after enable, countindex hits -1, GameStart runs and the repeat timer destroys
		// itself.
		TimerManager.AddDelayTimer("delay", 0.5f, (args) =>
		{
			int countindex = 2;
			TimerManager.AddTimerRepeat("countindex", 1f, (args2) =>
			{
				countindex--;
				if (countindex >= 0)
				{
					for (int i = 0; i < startCount.Length; i++)
						startCount[i].SetActive(countindex == i);
				}
				else
				{
					SJGameCtrl.ins.GameStart();
					startCroot.SetActive(false);
					TimerManager.Destroy("countindex");
				}
			});
		});

	}

	void OnDisable()
	{
		CancelInvoke();
	}
	void Start()
	{
	}
	System.Collections.IEnumerator showLeft(int second)
	{
		leftCroot.SetActive(true);
		yield return 0;
		left60.SetActive(second == 60);   
		left30.SetActive(second == 30);
		left10.SetActive(second == 10);
		left3.SetActive(second == 3);   
		left2.SetActive(second == 2);
		left1.SetActive(second == 1);
		// The 60, 30 and 10 markers hide after 2 s, while 3, 2 and 1 leave the root visible.
		if (second > 3)
		{
			yield return new WaitForSeconds(2);
			leftCroot.SetActive(false);
		}
	}

	public void FadeOutTeach()
	{
		TeachCG.DOFade(0.0f, 1.5f).OnComplete(() =>
		 {
			 TeachCG.gameObject.SetActive(false);
		 });
	}

	void ReduceTime()
	{
	}


	void Update()
	{
	}

	public void SyncPos(RectTransform Tip, GameObject target)
	{
		if (!target.activeSelf)
		{
			Tip.gameObject.SetActive(false);
			return;
		}
		// Uses the human fighter, players[0], as the origin for the offset.
		tempdis = target.transform.position - SJGameCtrl.ins.players[0].transform.position;
		// A target beyond 40 units is replaced by the point 40 units along its direction, which
		// keeps the bearing but bounds the projected point.
		if (tempdis.magnitude > 40)
		{
			tempdis = SJGameCtrl.ins.players[0].transform.position + tempdis.normalized * 40;
		}
		else
		{
			tempdis = target.transform.position;
		}
		tempPos = GetCGameObjPosOnCanvas(Camera.main.WorldToScreenPoint(tempdis), Vector3.zero, false);
		// targetPos stays zero, and the arrow is hidden, when the point lies inside the canvas
		// half-extents; otherwise it is moved onto the border along the line from the canvas
		// origin. Example with an 800x600 canvas and tempPos (800, 100): only x is outside, so x =
		// 400 and y = 400/800*100 = 50.
		targetPos = Vector3.zero;
		if (Mathf.Abs(tempPos.x) > canvasRect.rect.width / 2f)
		{
			if (Mathf.Abs(tempPos.y) > canvasRect.rect.height / 2f)
			{
				if (tempPos.y > 0)
					targetPos.y = Mathf.Min((canvasRect.rect.height - 4) / 2f * (tempPos.y / Mathf.Abs(tempPos.y)), canvasRect.rect.width / 2f / Mathf.Abs(tempPos.x) * tempPos.y);
				else
					targetPos.y = Mathf.Max((canvasRect.rect.height - 4) / 2f * (tempPos.y / Mathf.Abs(tempPos.y)), canvasRect.rect.width / 2f / Mathf.Abs(tempPos.x) * tempPos.y);

				if (tempPos.x > 0)
					targetPos.x = Mathf.Min(canvasRect.rect.width / 2f * (tempPos.x / Mathf.Abs(tempPos.x)),
						 canvasRect.rect.height / 2f / Mathf.Abs(tempPos.y) * tempPos.x);
				else
					targetPos.x = Mathf.Max(canvasRect.rect.width / 2f * (tempPos.x / Mathf.Abs(tempPos.x)),
					canvasRect.rect.height / 2f / Mathf.Abs(tempPos.y) * tempPos.x);
			}
			else
			{
				targetPos.y = canvasRect.rect.width / 2f / Mathf.Abs(tempPos.x) * tempPos.y;
				targetPos.x = canvasRect.rect.width / 2f * (tempPos.x / Mathf.Abs(tempPos.x));
			}
		}
		else if (Mathf.Abs(tempPos.y) > canvasRect.rect.height / 2f)
		{
			targetPos.x = (canvasRect.rect.height - 4) / 2f / Mathf.Abs(tempPos.y) * tempPos.x;
			targetPos.y = (canvasRect.rect.height - 4) / 2f * (tempPos.y / Mathf.Abs(tempPos.y));
		}
		if (targetPos.Equals(Vector3.zero) || !target.activeSelf)
		{
			Tip.gameObject.SetActive(false);
		}
		else
		{
			Tip.anchoredPosition3D = targetPos;
			// Atan only spans -90 to 90 degrees, so the ±90 chosen by the sign of x picks the
			// half-plane; (400, 50) gives about 7.1 - 90 = -82.9 degrees.
			temprotate = Vector3.zero;
			if (targetPos.x > 0)
				temprotate.z = Mathf.Atan(targetPos.y / targetPos.x) * Mathf.Rad2Deg - 90;
			else
				temprotate.z = Mathf.Atan(targetPos.y / targetPos.x) * Mathf.Rad2Deg + 90;
			Tip.eulerAngles = temprotate;
			Tip.gameObject.SetActive(true);
		}
	}
	public Vector3 GetCGameObjPosOnCanvas(Vector3 objpos, Vector2 offset, bool fitScreen)
	{
		Vector2 uipos;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(this.canvas.transform as RectTransform, objpos, uicam, out uipos);
		return uipos;
	}

	public void SetQilivalue(int value)
	{
		// Killing the running tween keeps quick updates from overlapping; value is a percentage,
		// so 45 fills to 0.45 over 0.2 s.
		qiliImage.DOKill();
		qiliImage.DOFillAmount(value / 100f, 0.2f);
	}

	public void SyncKillCount()
	{
		killCount.text = "X" + SJPlayer.mainPlayerKillcount;
	}
}
