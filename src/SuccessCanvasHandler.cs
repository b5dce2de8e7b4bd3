/*
 * Runs the mission-complete screen. The banner shows at once. Two seconds later the background,
 * score, stars and three buttons appear, and the level's ship is unlocked if it is not owned yet.
 * Then either the poster canvas shows or, half a second later, an interstitial ad, and finally
 * game data is saved. Stars depend on the score divided by the level's stored maximum.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class SuccessCanvasHandler : MonoBehaviour
{
	public GameObject background;
	public GameObject missionComplete;
	public GameObject score;
	public Text nextLevelText;

	public GameObject button1, button2, button3;
	public GameObject[] stars;

	public GameObject unlockedSpaceshipPanel;
	public Image unlockedSpaceshipImage;
	public Text unlockedSpaceshipText;

    //for unlocking bonus poster
    public GameObject posterCanvas;

    // Use this for initialization
    void Start()
    {
        missionComplete.SetActive(true);
        StartCoroutine(EnableUI());
    }

    private IEnumerator EnableUI()
    {
        yield return new WaitForSeconds(2.0f);
        background.SetActive(true);
        score.SetActive(true);
        SetStars();
        // An index of 30 or above relabels the next-level text as the epilogue.
        if (GameManager.Instance.SelectedLevelIndex >= 30)
        {
            nextLevelText.text = "Epilogue";
        }
        button1.SetActive(true);
        button2.SetActive(true);
        button3.SetActive(true);

        // The unlock runs only while the spaceships entry is false, so replaying the level does
        // not show the panel again.
        if(GameManager.Instance.SelectedLevel.IsUnlockingShip && !GameManager.Instance.spaceships[GameManager.Instance.SelectedLevel.UnlockedSpaceship])
        {
            UnlockSpaceship();
        }
        
        //Unlock poster
        if(GameManager.Instance.SelectedLevelIndex == 10 || GameManager.Instance.LevelUnlocked == 10)
        {
            posterCanvas.SetActive(true);
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            AdMobRequest.Instance.ShowInterstitial();
        }

        GameManager.Instance.SaveData();
    }

    private void UnlockSpaceship()
    {
        GameManager.Instance.spaceships[GameManager.Instance.SelectedLevel.UnlockedSpaceship] = true;
        SortedList<string, Sprite> spaceshipsGuiImages = new SortedList<string, Sprite>();
        // Sprite names must match SpaceshipType names or the indexer below throws
        // KeyNotFoundException; a repeated sprite name makes Add throw.
        Sprite[] images = Resources.LoadAll<Sprite>(@"Sprites/Player Spaceships/PlayerSpaceships");
        foreach (Sprite image in images)
        {
            spaceshipsGuiImages.Add(image.name, image);
        }
        unlockedSpaceshipImage.sprite = spaceshipsGuiImages[GameManager.Instance.SelectedLevel.UnlockedSpaceship.ToString()];
        unlockedSpaceshipText.text = GameManager.Instance.SelectedLevel.UnlockedSpaceship.ToString() + "  unlocked!";
        unlockedSpaceshipPanel.SetActive(true);
    }

    private void SetStars()
	{
		// SelectedLevelIndex is one-based here, hence the minus one into LevelMaxScore.
		float levelMaxScore = GameManager.Instance.LevelMaxScore[GameManager.Instance.SelectedLevelIndex - 1];
		// Example: 900 points over a maximum of 1000 gives 0.9, which falls in 0.85 to 1.1 and
		// shows three stars; 2000 points gives 2.0 and all six.
		float ratio = Singleton<LevelManager>.Instance.Points / levelMaxScore;
		// All six stars are cleared first, so stars must hold at least six objects.
		for (int i = 0; i < 6; i++)
		{
			stars[i].SetActive(false);
		}

		if (ratio < .1)
		{
			return;
		}
		if (ratio < .33)
		{
			for (int i = 0; i < 1; i++)
			{
				stars[i].SetActive(true);
			}	
		}
		else if (ratio < 0.85)
		{
			for (int i = 0; i < 2; i++)
			{
				stars[i].SetActive(true);
			}
		}
		else if (ratio < 1.1)
		{
			for (int i = 0; i < 3; i++)
			{
				stars[i].SetActive(true);
			}
		}
		else if (ratio < 1.33)
		{
			for (int i = 0; i < 4; i++)
			{
				stars[i].SetActive(true);
			}
		}
		else if (ratio < 1.85)
		{
			for (int i = 0; i < 5; i++)
			{
				stars[i].SetActive(true);
			}
		}
		else
		{
			for (int i = 0; i < 6; i++)
			{
				stars[i].SetActive(true);
			}
		}

	}
}
