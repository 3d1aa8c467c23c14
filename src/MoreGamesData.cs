/*
 * Builds a scrolling list of strips, one for each entry in the ThirdParties game list, each
 * opening that game's link when tapped. Start records the instance, finds the MoreGamesGrid parent
 * and builds the strips once when at least one game is known. Icons and names are copied from the
 * list when the strips are built. SetMoreGamesImage can be called later to apply icons that were
 * not yet loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MoreGamesData : MonoBehaviour
{
	public static MoreGamesData _obj;
	public GameObject m_strip;
	List<GameObject> MoreGamesStripArray;
	private GameObject _mgView;
	private GameObject _parentMoreGames;

	void Start()
	{
		_obj = this;

		_parentMoreGames = GameObject.Find("MoreGamesGrid");
		MoreGamesStripArray = new List<GameObject>();

		if (ThirdParties.i.TotalNumberOfGames > 0)
		{
			InitGrid();
		}
	}


	/// <summary>
	/// Each game beyond five adds 63 to the height: 8 games give 3 × 63 = 189.
	/// </summary>
	void SetGridSize()
	{
		RectTransform gridRect = transform.GetComponent<RectTransform>();

		if (ThirdParties.i.TotalNumberOfGames > 5)
		{
			int count = (ThirdParties.i.TotalNumberOfGames - 5);
			gridRect.sizeDelta = new Vector2(0, (63 * count));
		}
	}


	public void InitGrid()
	{
		SetGridSize();
	
		// The strips are built only once; later calls just resize the grid.
		if (MoreGamesStripArray.Count == 0)
		{
			for (int i = 0; i < ThirdParties.i.TotalNumberOfGames; i++)
			{
				GameObject tempmenuStrip = Instantiate(m_strip, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				tempmenuStrip.transform.SetParent(_parentMoreGames.transform);
				tempmenuStrip.name = i.ToString();
				tempmenuStrip.transform.localScale = new Vector3(1, 1, 1);
				Button button = tempmenuStrip.GetComponent<Button>();
				// button is declared inside the loop body, so each closure keeps its own strip's
				// button.
				button.onClick.AddListener(() => { OpenGameLink(button); });
				
				MoreGamesStripArray.Add(tempmenuStrip);
			}

			SetMoreGamesData();
		}
	}

	/// <summary>
	/// Button.ToString yields the object name plus " (UnityEngine.UI.Button)". Removing that suffix
	/// leaves the game_no that SetMoreGamesData gave the strip, and game_no minus one indexes the
	/// list, so "3" opens entry 2. int.Parse throws for a name that is not an integer.
	/// </summary>
	void OpenGameLink(Button strip)
	{
		string stripName = strip.ToString().Replace(" (UnityEngine.UI.Button)", string.Empty);
		int gameNo =int.Parse(stripName);

		Debug.Log("1111111111     :  " + stripName);

		string m_url = ThirdParties.i.moreGamesList[gameNo-1].game_link;
		
		ThirdParties.i.FlurryEvents("More Games");
		ThirdParties.i.GA_LogScreen("More Games");
		
		Application.OpenURL(m_url);
	}

	void SetMoreGamesData()
	{
		for (int i = 0; i < MoreGamesStripArray.Count; i++)
		{
			// Strips beyond the length of the list keep their index name and empty content.
			if (ThirdParties.i.moreGamesList.Count >= i + 1)
			{
				MoreGamesStripArray[i].transform.name = ThirdParties.i.moreGamesList[i].game_no;

				if (ThirdParties.i.moreGamesList[i].image != null)
				{

					// Icons are found through this object's i-th child, not through
					// MoreGamesStripArray[i].
					Image[] _mgICON = transform.GetChild(i).transform.GetChild(0).GetComponentsInChildren<Image>();

					foreach (Image _icon in _mgICON)
					{
						 Texture2D m_icon = ThirdParties.i.moreGamesList[i].image;
						Sprite m_sprite = Sprite.Create(m_icon, new Rect(0, 0, m_icon.width, m_icon.height), new Vector2(0.5f, 0.5f));
						_icon.sprite = m_sprite;
					}
				}

				if (ThirdParties.i.moreGamesList[i].game_name != null)
				{
					MoreGamesStripArray[i].transform.GetChild(1).GetComponent<Text>().text = ThirdParties.i.moreGamesList[i].game_name;
				}
			}
		}
	}

	
		/// <summary>
		/// Rebuilds the icon sprites for every game that now has an image, using the same child
		/// lookup as SetMoreGamesData.
		/// </summary>
		public void SetMoreGamesImage()
		{
		
			for (int i = 0; i < ThirdParties.i.TotalNumberOfGames; i++)
			{
				if (ThirdParties.i.moreGamesList[i].image != null && MoreGamesStripArray[i] != null)
				{
					Image[] _mgICON = transform.GetChild(i).transform.GetChild(0).GetComponentsInChildren<Image>();
					
					foreach (Image _icon in _mgICON)
					{
						Texture2D m_icon = ThirdParties.i.moreGamesList[i].image;
						Sprite m_sprite = Sprite.Create(m_icon, new Rect(0, 0, m_icon.width, m_icon.height), new Vector2(0.5f, 0.5f));
						_icon.sprite = m_sprite;
					}
				}
			}
		}
	
}
