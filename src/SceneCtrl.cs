/*
 * Base class for UI scenes: it fades the CanvasGroup in on open, hides the object on close, and
 * accepts UI raycasts only at full opacity.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(CanvasGroup))]
public class SceneCtrl : MonoBehaviour, ICanvasRaycastFilter
{
	[HideInInspector]
	public CanvasGroup cg;
	public CanvasGroup CG
	{
		get
		{
			if (cg == null)
			{
				cg = GetComponent<CanvasGroup>();
				if(cg==null)
				{
					cg = gameObject.AddComponent<CanvasGroup>();
				}
			}
			return cg;
		}
	}


	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
	{
		// Blocks clicks until the 0.2 s fade-in completes.
		return CG.alpha == 1;
	}

	public virtual void OpenScene()
	{
		CG.DOKill();
		CG.alpha = 0;
		gameObject.SetActive(true);
		CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
	}
	public virtual void CloseScene()
	{
		gameObject.SetActive(false);
	}
}
