using DG.Tweening;

/// <summary>
/// Slides its object along y between from and to, as TweenX does along x.
/// </summary>
public class TweenY : TweenX {
	
	public void ReverseTweenY () {
		ReverseTweenX();
	}
	
	protected override void Move (float value, Ease ease) {
		transform.DOMoveY(value, duration).SetEase(ease);
	}
}
