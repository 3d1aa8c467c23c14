using UnityEngine;
using DG.Tweening;

public class SlideShow : MonoBehaviour
{

	public Sprite[] _sprites;
	private bool b_playForward = false;
	private int index;
	private int max;
	private bool b_delay;

	public GameObject currentObj;
	private GameObject nextObj;
	// Use this for initialization
	void Start()
	{
		max = _sprites.Length;
		currentObj = transform.GetChild(0).gameObject;

		ForwardTween();
	}

	public void SlideShowCompleted(GameObject currentObject)
	{
		currentObj = currentObject;
		

		if (b_playForward)
			Invoke("ReverseTween", 4);
		else
			Invoke("ForwardTween", 0);
	}

	/// <summary>
	/// Advances to the next sprite, wrapping to 0 at the end, so with three sprites the order is 1,
	/// 2, 0, 1. The first shown is index 1.
	/// </summary>
	void ForwardTween()
	{
		index++;
		if (index >= max)
			index = 0;

		currentObj.GetComponent<SpriteRenderer>().sprite = _sprites[index];
		// The flag flips here and again in ReverseTween, so after sliding in it is true and
		// SlideShowCompleted waits 4 seconds before sliding out.
		b_playForward = !b_playForward;

		currentObj.transform.DOMoveX(0, 0.5f).SetEase(Ease.Linear).OnComplete(delegate {
			
				SlideShowCompleted(currentObj);
		});
	}

	void ReverseTween()
	{
		b_playForward = !b_playForward;
		// Slides the picture out to x = 3; completion then calls ForwardTween at once with the
		// next sprite.
		currentObj.transform.DOMoveX(3, 0.5f).SetEase(Ease.Linear).OnComplete(delegate {
				
				SlideShowCompleted(currentObj);
			});

		
	}
}
