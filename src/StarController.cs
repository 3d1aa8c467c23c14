/*
 * Shows five stars for either a saved score or the score just played, chosen by b_animatedStars,
 * measured against GameManager's thresholds for 1, 3 or 5 wickets. Start counts the stars earned,
 * activates that many leading children and gives the rest the empty sprite.
 */
using UnityEngine;
using UnityEngine.UI;


public class StarController : MonoBehaviour
{
    public int num_wickets;
    int stars_achieved;

    int[] starThresholds;

    public Sprite emptyStarSprite;

    public bool b_animatedStars;

    // Use this for initialization
    void Start()
    {
        if (b_animatedStars)
            num_wickets = GameManager._obj.WICKETS_SELECTED;

        starThresholds = new int[5];

        stars_achieved = GetStarCount();
        for (int i = 0; i < 5; i++)
        {
            // With 3 stars earned, children 0 to 2 are activated.
            if (i <= stars_achieved - 1)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                Image[] images = transform.GetChild(i).gameObject.GetComponentsInChildren<Image>();
                foreach (Image img in images)
                {
                    img.sprite = emptyStarSprite;
                }
            }
        }
    }

    int GetStarCount()
    {
        int scorePlayed = 0;
        if (!b_animatedStars)
            scorePlayed = PlayerPrefs.GetInt("wickets_" + num_wickets);
        else
            scorePlayed = GameManager._obj.GAME_SCORE;

        if (num_wickets == 1)
        {
            starThresholds = GameManager._obj.WICKET_STAR_1;
        }
        else if (num_wickets == 3)
        {
            starThresholds = GameManager._obj.WICKET_STAR_3;
        }
        else if (num_wickets == 5)
        {
            starThresholds = GameManager._obj.WICKET_STAR_5;
        }

        // A positive score below every threshold still earns one star; the loop keeps the highest
        // index met, so thresholds 10, 20, 30, 40, 50 and a score of 25 give 2 stars, and a score
        // of 0 is set to 0 stars below.
        int numberOfStars = 1;

        for (int i = 0; i < 5; i++)
        {
            if (scorePlayed >= starThresholds[i])
            {
                numberOfStars = i + 1;
            }
        }
        if (numberOfStars > 5)
            numberOfStars = 5;

        if (scorePlayed == 0)
            numberOfStars = 0;

        print("num_wickets  :  " + num_wickets + "   stars   :  " + numberOfStars);
        return numberOfStars;


    }

}
