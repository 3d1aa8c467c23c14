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
		Move(to, Ease.OutBack);
	}
	
	public void ReverseTweenX () {
		Move(from, Ease.InBack);
	}
	
	protected virtual void Move (float value, Ease ease) {
		transform.DOMoveX(value, duration).SetEase(ease);
	}
}
