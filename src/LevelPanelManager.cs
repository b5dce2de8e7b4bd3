/*
 * Drives the mission detail panel. EnableLevelPanel writes the chosen level into GameManager,
 * resets dialogue and difficulty to their defaults, and fills in the title, stars, best score,
 * background and spaceship. The ship arrows and the hard toggle are enabled only for cleared
 * levels, where LevelUnlocked is above the index. The state lives on GameManager, which
 * LevelManager and LoadingManager read when the level loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelPanelManager : MonoBehaviour {

	public Text
		title,
		score;
	
	public Image
		spaceshipImage;

	/// <summary>
	/// Six star objects, switched on from the first one according to the score ratio in SetStars.
	/// </summary>
	public GameObject[]
		stars = new GameObject[6];
	
	public Text
		spaceshipName;
	
	public Image
		background;

	public Toggle
		hardToggle;

	public Toggle
		normalToggle;

	public GameObject
		hardLock;

	public GameObject
		lockText;

	public Toggle
		dialogueToggle;

	public Image
		fader;

	// Locked spaceship elements
	public GameObject
		spaceshipLockImage;
	public GameObject
		spaceshipLockText;
	public Button 
		nextShip;
	public Image 
		nextArrow;
	public Button
		previousShip;
	public Image
		previousArrow;

	// Description panel elements
	public GameObject
		descriptionPanel;
	public Text
		descriptionStats;
	public Text
		descriptionText;

	// Private vars
	private SortedList<string, Sprite>
		spaceshipsSprites;

	// Dialogue getter/setter
	public bool ShowDialogues
	{ 
		// The flag is stored on GameManager, where LoadingManager and LevelManager use it to
		// decide whether to play dialogue.
		get 
		{
			return Singleton<GameManager>.Instance.showDialogue;
		}
		set
		{
			Singleton<GameManager>.Instance.showDialogue = value;
		}
	}


	// Toggle sound
	public void ToggleSound()
	{
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickTick.ToString()].Play();
	}
	// Difficulty getter/setter
	public bool DifficultyToggle
	{
		// True means Normal, and setting false selects Hard.
		get
		{
			if(Singleton<GameManager>.Instance.selectedDifficulty == Difficulty.Normal)
			{
				return true;
			}
			else return false;
		}
		set
		{
			if(value)
			{
				Singleton<GameManager>.Instance.selectedDifficulty = Difficulty.Normal;
			}
			else
			{
				Singleton<GameManager>.Instance.selectedDifficulty = Difficulty.Hard;
			}
		}
	}

	void Awake()
	{
		spaceshipsSprites = new SortedList<string, Sprite>();
		// Sprites are keyed by name so DisplaySpaceship can find them by the spaceship enum's
		// name. A duplicate name makes Add throw.
		Sprite[] spaceships = Resources.LoadAll<Sprite>("Sprites/Player Spaceships/PlayerSpaceships");
		foreach(Sprite spaceship in spaceships)
		{
			spaceshipsSprites.Add(spaceship.name, spaceship);
		}

	}
	
	public void EnableLevelPanel(int level)
	{
		// Hiding the description first keeps DisplaySpaceship from refreshing it. The index must
		// be set before SetStars and the score lookup, which both read it.
		descriptionPanel.SetActive (false);
		Singleton<GameManager>.Instance.SelectedLevelIndex = level;
		Singleton<GameManager>.Instance.showDialogue = true;
		dialogueToggle.isOn = true;
		title.text = "Mission " + Singleton<GameManager>.Instance.SelectedLevelIndex;
		SetStars ();
		score.text = Singleton<GameManager>.Instance.LevelScore [Singleton<GameManager>.Instance.SelectedLevelIndex - 1].ToString ();
		Singleton<GameManager>.Instance.selectedSpaceship = Singleton<GameManager>.Instance.SelectedLevel.DefaultSpaceship;
		// Runs before SelectDefaultSpaceship so that method can override the lock visuals on
		// uncleared levels.
		DisplaySpaceship ();
		background.sprite = Resources.Load<Sprite> ("Backgrounds/Levels/Miniatures/Chapter " + Singleton<GameManager>.Instance.SelectedLevelIndex);
		normalToggle.isOn = true;
		Singleton<GameManager>.Instance.selectedDifficulty = Difficulty.Normal;
		SetDifficultyButtons ();
		SelectDefaultSpaceship ();

	}
	
	public void SelectNextShip ()
	{
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		int nextShip = 0;

		// Wraps past the last entry of GameManager.spaceships to 0, so with 6 ships index 5 goes
		// to 0.
		if((int)Singleton<GameManager>.Instance.selectedSpaceship + 1 < Singleton<GameManager>.Instance.spaceships.Count)
		{
			nextShip = (int)Singleton<GameManager>.Instance.selectedSpaceship + 1;
		}

		Singleton<GameManager>.Instance.selectedSpaceship = (SpaceshipType) nextShip;
		DisplaySpaceship ();
	}
	
	public void SelectPreviousShip ()
	{
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		// Wraps from index 0 to 5, and every other index steps down by one.
		int nextShip = 5;

		if((int)Singleton<GameManager>.Instance.selectedSpaceship - 1 > -1)
		{
			nextShip = (int)Singleton<GameManager>.Instance.selectedSpaceship - 1;
		}

		Singleton<GameManager>.Instance.selectedSpaceship = (SpaceshipType) nextShip;
		DisplaySpaceship ();
	}

	private void DisplaySpaceship()
	{
		if(descriptionPanel.activeSelf)
		{
			SpaceshipDescription sd = new SpaceshipDescription(Singleton<GameManager>.Instance.selectedSpaceship);
			descriptionStats.text = sd.Stats;
			descriptionText.text = sd.Description;
		}
		// A ship is shown as available if GameManager marks it unlocked or it is the level's
		// default. Otherwise it is drawn black under the lock overlay.
		if(Singleton<GameManager>.Instance.spaceships[Singleton<GameManager>.Instance.selectedSpaceship] || Singleton<GameManager>.Instance.selectedSpaceship == Singleton<GameManager>.Instance.SelectedLevel.DefaultSpaceship)
		{
			spaceshipImage.color = Color.white;
			spaceshipLockImage.SetActive(false);
			spaceshipLockText.SetActive(false);
		}
		else
		{
			spaceshipImage.color = Color.black;
			spaceshipLockImage.SetActive(true);
			spaceshipLockText.SetActive(true);
		}
		// The lookup throws KeyNotFoundException if no sprite has the enum's name.
		spaceshipImage.sprite = spaceshipsSprites [Singleton<GameManager>.Instance.selectedSpaceship.ToString()];
		spaceshipName.text = Singleton<GameManager>.Instance.selectedSpaceship.ToString();
	}

	private void SetStars () {
		float userScore = Singleton<GameManager>.Instance.LevelScore[Singleton<GameManager>.Instance.SelectedLevelIndex - 1];
		float maxScore = Singleton<GameManager>.Instance.LevelMaxScore[Singleton<GameManager>.Instance.SelectedLevelIndex - 1];
		// The star count comes from score over max score. 900 of 1000 gives 0.9, which is below
		// 1.1, so three stars show. Below 0.1 shows none, and 1.85 or more shows all six.
		float ratio = userScore / maxScore;

		// Hides all stars first so a previously shown count does not remain.
		for (int i = 0; i < 6; i++)
			stars[i].SetActive(false);

		if (ratio < 0.1) {
			
		} else if (ratio < 0.33) {
			for(int i = 0; i < 1; i++)
				stars[i].SetActive(true);
		} else if (ratio < 0.85) {
			for(int i = 0; i < 2; i++)
				stars[i].SetActive(true);
		} else if (ratio < 1.1) {
			for(int i = 0; i < 3; i++)
				stars[i].SetActive(true);
		} else if (ratio < 1.33) {
			for(int i = 0; i < 4; i++)
				stars[i].SetActive(true);
		} else if (ratio < 1.85) {
			for(int i = 0; i < 5; i++)
				stars[i].SetActive(true);
		} else {
			for(int i = 0; i < 6; i++)
				stars[i].SetActive(true);
		}
	}
	
	public void DisableLevelPanelClick()
	{
		if (gameObject.activeSelf)
		{
			Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
			gameObject.SetActive (false);
		}
	}
	
	private void SelectDefaultSpaceship()
	{
		// Ship choice is free only on cleared levels. Otherwise the arrows are disabled and dimmed
		// to half alpha, and the lock overlay is cleared, because the default ship is shown.
		if(Singleton<GameManager>.Instance.LevelUnlocked > Singleton<GameManager>.Instance.SelectedLevelIndex)
		{
			nextShip.interactable = true;
			nextArrow.canvasRenderer.SetAlpha(1);
			previousShip.interactable = true;
			previousArrow.canvasRenderer.SetAlpha(1);
		}
		else
		{
			nextShip.interactable = false;
			nextArrow.canvasRenderer.SetAlpha(0.5f);
			previousShip.interactable = false;
			previousArrow.canvasRenderer.SetAlpha(0.5f);
			spaceshipImage.color = Color.white;
			spaceshipLockImage.SetActive(false);
			spaceshipLockText.SetActive(false);
		}
	}
	
	private void SetDifficultyButtons()
	{
		// Hard difficulty unlocks under the same rule as ship choice.
		if(Singleton<GameManager>.Instance.LevelUnlocked > Singleton<GameManager>.Instance.SelectedLevelIndex)
		{
			hardToggle.interactable = true;
			hardLock.SetActive(false);
			lockText.SetActive(false);
		}
		else
		{
			hardToggle.interactable = false;
			hardLock.SetActive(true);
			lockText.SetActive(true);
		}
	}
	
	public void OpenDescriptionPanel()
	{
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		SpaceshipDescription sd = new SpaceshipDescription(Singleton<GameManager>.Instance.selectedSpaceship);
		descriptionStats.text = sd.Stats;
		descriptionText.text = sd.Description;
		descriptionPanel.SetActive(true);
	}
	
	public void CloseDescriptionPanel()
	{
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
		descriptionPanel.SetActive(false);
	}
}
