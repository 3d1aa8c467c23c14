using UnityEngine;
using DG.Tweening;

/// <summary>
/// Slides its object along x between from and to: forward when enabled or on PlayForward, back on
/// ReverseTweenX.
/// </summary>
public class TweenX : MonoBehaviour {
	
	public float from;
	public float to;
	public float duration = 0.5f;
	
	void OnEnable () {
		PlayForward();
	}
	
	public void PlayForward () {
		transform.DOMoveX(to, duration).SetEase(Ease.OutBack);
	}
	
	public void ReverseTweenX () {
		transform.DOMoveX(from, duration).SetEase(Ease.InBack);
	}
}
