/*
 * Shows a pulsing cross-promotion icon. Each Start advances ThirdParties' shared showYoyoCounter,
 * so successive loads cycle through yoyoGamesList. After a delay the chosen game's texture becomes
 * the sprite and the rope slides in. A click logs analytics and opens that game's link.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class YoYoController : MonoBehaviour
{
	private float counter;
	private float scaleX, scaleY, posY;
	public static YoYoController _obj;
	public GameObject rope;
	private float _size;

	void Start()
    {
        _size = 1.0f;
        _obj = this;
        ThirdParties.i.showYoyoCounter++;

        // With totalYoyoGames 3, loads show indices 1, 2, 0, 1 and so on.
        if (ThirdParties.i.showYoyoCounter == ThirdParties.i.totalYoyoGames)
		{
            ThirdParties.i.showYoyoCounter = 0;
		}
        if (Application.loadedLevelName == "MenuScene" && !GameManager._obj.b_IsLoaderShown)
            Invoke("GetTextureForYoYo", 4f);
        else
            Invoke("GetTextureForYoYo", 0.5f);
	}

	public void GetTextureForYoYo()
	{
		if (ThirdParties.i.yoyoGamesList.Count == 0)
			return;
		if (ThirdParties.i.YoYoActive == 1)
		{
           
            if (ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].image != null)
            {
                Texture2D texture = ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].image;
				
                Sprite sprite = Sprite.Create(texture,new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                transform.GetComponent<Image>().sprite = sprite;
                rope.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-55,-190),1f,false).SetEase(Ease.OutElastic);
            }
           
		}
	}

/* Yo yo effect*/
	void Update()
    {
        counter += .01f;
		// With _size 1, each axis stays between 1.0 and 1.1. Sine and cosine keep the axes a
		// quarter cycle apart, so the icon squashes and stretches.
		scaleX = (Mathf.Sin(counter * 10.0f) + _size) / 2.0f * 0.1f + _size;
        scaleY = (Mathf.Cos (counter * 10.0f) + _size) / 2.0f * 0.1f + _size;

		transform.localScale = new Vector3(scaleX, scaleY, 1);
		// At 10π, counter*10 is a multiple of 2π, so the reset causes no jump. The counter grows
		// by 0.01 per frame, not per second.
		if (counter > ((2 * Mathf.PI) * 5))
			counter = 0;
    }
    public void OnYoyoClicked()
	{
		string link = ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].game_Link;
        ThirdParties.i.FlurryEvents("Yoyo Click: " + ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].game_Name);
        ThirdParties.i.GA_LogScreen("Yoyo Click: " + ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].game_Name);
		Application.OpenURL(link);

    }
}
