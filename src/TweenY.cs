using UnityEngine;
using DG.Tweening;

/// <summary>
/// Slides its object along y between from and to: forward when enabled or on PlayForward, back on
/// ReverseTweenY.
/// </summary>
public class TweenY : MonoBehaviour {
	
	public float from;
	public float to;
	public float duration = 0.5f;
	
	void OnEnable () {
		PlayForward();
	}
	
	public void PlayForward () {
		transform.DOMoveY(to, duration).SetEase(Ease.OutBack);
	}
	
	public void ReverseTweenY () {
		transform.DOMoveY(from, duration).SetEase(Ease.InBack);
	}
}
