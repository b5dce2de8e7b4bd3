/*
 * Runs one gameplay level from its start to its result. Start reads the chosen level, difficulty
 * and spaceship from GameManager and logs a start event. It then sizes the play area from the
 * camera, spawns the ship and background, starts the music and fade-in, and either opens the
 * dialogue or enables the enemy pool. Update watches the EnemyPool counts to spawn bosses and to
 * call Success, while GameOver is called from outside. Both endings log analytics and open a
 * canvas, and the button handlers fade out the music and screen before loading another scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class LevelManager : Singleton<LevelManager>
{
	/// <summary>
	/// Number of bosses the success check waits on. The spawn methods set it to 1 or 2, and Update
	/// only declares success when it is zero or below.
	/// </summary>
	[HideInInspector]
	public int
		bossCounter;

	/// <summary>
	/// lockMovement is raised during dialogue and after success. The success flag gates the boss
	/// spawn, the success check and the play timer in Update.
	/// </summary>
	[HideInInspector]
	public bool
		lockMovement,
		isSuccessCoruoutineActive;

	private int 
		_points;
	/// <summary>
	/// isAudioCoroutineActive stops Update from queuing another track during the delay before one
	/// starts, and isBossActive makes the boss spawn fire once.
	/// </summary>
	private bool 
		isAudioCoroutineActive,
		isBossActive;
	/// <summary>
	/// Seconds played, counted only while the success flag is false. It is reported, truncated to
	/// whole seconds, in the fail events.
	/// </summary>
	private float
		timeSinceStart;
	/// <summary>
	/// Progression name built in Start and reused by the complete and fail events.
	/// </summary>
	private string
		levelName;

	/// <summary>
	/// Movement limits for the player ship, filled in Start from the screen size.
	/// </summary>
	public Boundary
		boundary;
	public float 
		fadeOutTime,
		fadeInTime;
	public Image 
		fader;
	public Slider
		hpSlider;
	public Text 
		hpText,
		scoreText,
		missionText,
		finalScoreText;
	public BoxCollider2D
		boundaryCollider;
	/// <summary>
	/// World position of the top-right screen corner. The boundary and boss code use its x and y as
	/// the half extents of the view.
	/// </summary>
	public Vector2 
		screenSize;

	public GameObject 
		gameOverCanvas, 
		dialogueCanvas, 
		optionsCanvas, 
		successCanvas,
		restartConfirmation;

	public AudioSource 
		music;

	public EnemyPool 
		enemyPool;

	/// <summary>
	/// Setting the score also refreshes the HUD label and the final score label, so assign Points
	/// rather than _points to keep both labels in step.
	/// </summary>
	public int Points
	{
		get{ return _points; }
		set
		{
			_points = value;
			scoreText.text = value.ToString();
			finalScoreText.text = "Score: " + value.ToString();
		}
	}

	void Start ()
	{
		// GameAnalytics
		timeSinceStart = 0;
		// Builds a two-digit progression name: index 7 gives "Level07" and index 12 gives
		// "Level12".
		levelName = "Level";
		if (Singleton<GameManager>.Instance.SelectedLevelIndex < 10) {
			levelName = levelName + "0" + Singleton<GameManager>.Instance.SelectedLevelIndex;
		} else {
			levelName = levelName + Singleton<GameManager>.Instance.SelectedLevelIndex;
		}
		GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusStart, levelName, Singleton<GameManager>.Instance.selectedDifficulty.ToString(), Singleton<GameManager>.Instance.selectedSpaceship.ToString());

		// Unity Analytics
		UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("startLevel", new System.Collections.Generic.Dictionary<string, object>
		{
			{ "id", string.Format("{0:00}", Singleton<GameManager>.Instance.SelectedLevelIndex) },
			{ "difficulty", Singleton<GameManager>.Instance.selectedDifficulty.ToString() },
			{ "spaceship", Singleton<GameManager>.Instance.selectedSpaceship.ToString() }
		});

		// Set true here, which keeps Update from timing, spawning bosses or declaring success for
		// as long as the flag stays set.
		isSuccessCoruoutineActive = true;
		
		missionText.text = "Mission " + Singleton<GameManager>.Instance.SelectedLevelIndex;
		
		// Converting the pixel size of the screen gives the world point at the top-right corner.
		screenSize = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
		
		// Creates boundaries for the player spaceship
		boundaryCollider.size = screenSize * 2 ;
		// The collider is twice the half extents plus one unit of width, so a screenSize of (3, 5)
		// gives a 7 by 10 collider.
		boundaryCollider.size += new Vector2 (1f, 0f);
		// The horizontal limits stay 0.3 units inside each edge, so a screenSize.x of 3 gives -2.7
		// to 2.7. The vertical limits are fixed.
		boundary = new Boundary
		{
			yMin = -5f, 
			yMax =  2f, 
			xMin = -screenSize.x + 0.3f, 
			xMax =  screenSize.x - 0.3f
		};

		// Makes sure it is not possible to start a level with a spaceship not unlocked
		if(Singleton<GameManager>.Instance.LevelUnlocked <= Singleton<GameManager>.Instance.SelectedLevelIndex)
		{
			// When the level is not yet cleared (LevelUnlocked not above its index), the ship is
			// reset to the level's default. This matches the disabled ship arrows in the level
			// panel.
			Singleton<GameManager>.Instance.selectedSpaceship = Singleton<GameManager>.Instance.SelectedLevel.DefaultSpaceship;
		}
		// Creates the selected player spaceship
		Instantiate(Resources.Load("Prefabs/Player Spaceships/" + Singleton<GameManager>.Instance.selectedSpaceship));

		// Creates the background object
		if(Singleton<GameManager>.Instance.SelectedLevelIndex == 3 || Singleton<GameManager>.Instance.SelectedLevelIndex == 4 || Singleton<GameManager>.Instance.SelectedLevelIndex == 7 || Singleton<GameManager>.Instance.SelectedLevelIndex == 9)
		{		
			// Several levels share one background prefab. Any index not listed here loads a prefab
			// named after its own number.
			Instantiate(Resources.Load("Prefabs/Level Backgrounds/Level3,4,7,9"));
		}
		else if(Singleton<GameManager>.Instance.SelectedLevelIndex == 5 || Singleton<GameManager>.Instance.SelectedLevelIndex == 8)
		{		
			Instantiate(Resources.Load("Prefabs/Level Backgrounds/Level5,8"));
		}
		else if(Singleton<GameManager>.Instance.SelectedLevelIndex == 6 || Singleton<GameManager>.Instance.SelectedLevelIndex == 11 || Singleton<GameManager>.Instance.SelectedLevelIndex == 25)
		{		
			Instantiate(Resources.Load("Prefabs/Level Backgrounds/Level6,11,25"));
		}
		else if(Singleton<GameManager>.Instance.SelectedLevelIndex == 10 || Singleton<GameManager>.Instance.SelectedLevelIndex == 13 || Singleton<GameManager>.Instance.SelectedLevelIndex == 14)
		{		
			Instantiate(Resources.Load("Prefabs/Level Backgrounds/Level10,13,14"));
		}
		else
		{		
			Instantiate(Resources.Load("Prefabs/Level Backgrounds/Level" + Singleton<GameManager>.Instance.SelectedLevelIndex));
		}
		// Plays music
		StartCoroutine (PlayRandomTrack (1f));
		// Fade
		StartCoroutine (FadeIn ());

		// Enemy spawning waits for enemyPool.enabled. It is set below when no dialogue runs, or
		// later by SkipDialogue when one does.
		enemyPool.PreLoad();

		// Dialogue
		if(Singleton<GameManager>.Instance.SelectedLevel.LateDialogue) 
		{
			// Late-dialogue levels preload the dialogue even when dialogue display is turned off.
			dialogueCanvas.GetComponent<DialogueController>().PreLoad();
		}
		if(Singleton<GameManager>.Instance.SelectedLevel.LateDialogue && Singleton<GameManager>.Instance.showDialogue)
		{
			// Player input stays locked until SkipDialogue releases it.
			lockMovement = true;
			StartCoroutine(StartDialogue());
		}
		else
		{
			enemyPool.enabled = true;
		}

		// Boss techs
		if(Singleton<GameManager>.Instance.SelectedLevelIndex == 10)
		{
			// Level 10 gets its boss from a 30 second timer instead. Setting isBossActive first
			// stops the count-based spawn in Update.
			isBossActive = true;
			StartCoroutine(Spawn1BossInSeconds(30f));
		}

		// Hides the banner and requests a fresh interstitial, which OpenGameOverCanvas may later
		// show.
		Singleton<AdMobRequest>.Instance.HideBanner();
		Singleton<AdMobRequest>.Instance.StopInterstitialRequest();
		Singleton<AdMobRequest>.Instance.RequestInterstitial();
	}

	void Update ()
	{
		if(!Singleton<LevelManager>.Instance.isSuccessCoruoutineActive)
		{
			timeSinceStart += Time.deltaTime;
		}

		// Restart song if finished or not playing
		if(!music.isPlaying && !isAudioCoroutineActive)
		{
			// Starts a new random track 2 seconds after the music stops. The audio flag prevents a
			// new coroutine from starting on every frame during that wait.
			StartCoroutine(PlayRandomTrack(2f));
		}

		// Spawns boss
		if(Singleton<EnemyPool>.Instance.enemiesLeft <= 1 && Singleton<EnemyPool>.Instance.activeEnemies <= 2 && !isSuccessCoruoutineActive && !isBossActive && Singleton<GameManager>.Instance.SelectedLevel.IsBoss)
		{
			// The boss appears once, on levels marked IsBoss, when at most 1 enemy is left to
			// spawn and at most 2 are active.
			isBossActive = true;
			if(Singleton<GameManager>.Instance.SelectedLevel.BossCount == 2)
			{
				Spawn2Boss();
			}
			else
			{
				Spawn1Boss();
			}
		}

		// opens success canvas if array is clear
		if(Singleton<EnemyPool>.Instance.enemiesLeft <= 0 && Singleton<EnemyPool>.Instance.activeEnemies <= 0 && !isSuccessCoruoutineActive && hpSlider.value > 0 && bossCounter <= 0)
		{
			// Success needs the pool fully empty, the player above 0 HP and no bosses counted.
			// Raising the flag first makes this branch run only once.
			isSuccessCoruoutineActive = true;
			isBossActive = false;
			Success();
		}

		// Menu key opens options
		if (Input.GetKeyDown (KeyCode.Menu) && !optionsCanvas.activeSelf)
		{
			optionsCanvas.SetActive(true);
			Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
			// The menu key pauses the game by setting time scale to 0, which also halts any
			// WaitForSeconds coroutines.
			Time.timeScale = 0;
		}
	}

	IEnumerator Spawn1BossInSeconds(float time)
	{
		yield return new WaitForSeconds(time);
		Spawn1Boss();
	}

	IEnumerator Spawn2BossInSeconds(float time)
	{
		yield return new WaitForSeconds(time);
		Spawn2Boss();
	}

	private void Spawn2Boss()
	{
		bossCounter = 2;

		// Two bosses enter 3 units above the top edge, each a quarter of the view width left or
		// right of centre.
		Vector3 position1 = new Vector3(-Singleton<LevelManager>.Instance.screenSize.x / 2f, Singleton<LevelManager>.Instance.screenSize.y + 3f);
		GameObject boss1 = (GameObject)Instantiate(Resources.Load("Prefabs/Enemies/Boss_" + Singleton<GameManager>.Instance.SelectedLevel.BossType.ToString()), position1, Quaternion.identity);
		BossController bossController = boss1.GetComponent<BossController> ();
		// Each boss is confined to its own half. With screenSize.x 3 and xMax 1, the left boss
		// moves from -2 to -1 and the right boss from 1 to 2.
		bossController.boundary = new Boundary{xMin = -screenSize.x + bossController.xMax, xMax = -bossController.xMax};


		Vector3 position2 = new Vector3(Singleton<LevelManager>.Instance.screenSize.x / 2f, Singleton<LevelManager>.Instance.screenSize.y + 3f);
		GameObject boss2 = (GameObject)Instantiate(Resources.Load("Prefabs/Enemies/Boss_" + Singleton<GameManager>.Instance.SelectedLevel.BossType.ToString()), position2, Quaternion.identity);
		BossController bossController2 = boss2.GetComponent<BossController> ();
		bossController2.boundary = new Boundary{xMin = bossController2.xMax, xMax = screenSize.x - bossController2.xMax};

		// 650 HP Asteroid boss when there are 2 boss at the same time
		if(Singleton<GameManager>.Instance.SelectedLevelIndex == 23)
		{
			// Level 23 overrides maxHP for both bosses.
			bossController.maxHP = 650;
			bossController2.maxHP = 650;
		}
	}
	
	private void Spawn1Boss()
	{
		bossCounter = 1;
		
		// A single boss enters centred, 3 units above the top edge, and may move across the full
		// width minus its xMax margin on each side.
		Vector3 position = new Vector3(0, Singleton<LevelManager>.Instance.screenSize.y + 3f);
		GameObject boss = (GameObject)Instantiate(Resources.Load("Prefabs/Enemies/Boss_" + Singleton<GameManager>.Instance.SelectedLevel.BossType.ToString()), position, Quaternion.identity);
		BossController bossController = boss.GetComponent<BossController> ();
		bossController.boundary = new Boundary{xMin = -screenSize.x + bossController.xMax, xMax =  screenSize.x - bossController.xMax};
	}

	void Success()
	{
		// GameAnalytics
		GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusComplete, levelName, Singleton<GameManager>.Instance.selectedDifficulty.ToString(), Singleton<GameManager>.Instance.selectedSpaceship.ToString(), _points);

		// Unity Analytics
		UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("completeLevel", new System.Collections.Generic.Dictionary<string, object>
		{
			{ "id", string.Format("{0:00}", Singleton<GameManager>.Instance.SelectedLevelIndex) },
			{ "difficulty", Singleton<GameManager>.Instance.selectedDifficulty.ToString() },
			{ "spaceship", Singleton<GameManager>.Instance.selectedSpaceship.ToString() },
			{ "score", _points }
		});

		// Analytics are logged at once, while saving and the canvas wait in SuccessCoroutine.
		StartCoroutine(SuccessCoroutine());
	}

	// Starts dialogue after the stage starts
	IEnumerator StartDialogue()
	{
		yield return new WaitForSeconds(1);
		dialogueCanvas.SetActive(true);
	}

	// Fade-in effect
	IEnumerator FadeIn()
	{
		// Fades the fader to alpha 0 over fadeInTime, then deactivates it once a wait of the same
		// length ends.
		fader.gameObject.SetActive (true);
		fader.CrossFadeAlpha (0, fadeInTime, false);
		yield return new WaitForSeconds (fadeInTime);
		fader.gameObject.SetActive (false);
	}

	// Plays one of the songs
	IEnumerator PlayRandomTrack(float timeToStart)
	{
		// The flag is raised before the delay so Update queues no extra tracks. Random.Range with
		// ints excludes 9, so one of LevelMusicName values 0 to 8 is loaded by name.
		isAudioCoroutineActive = true;
		yield return new WaitForSeconds (timeToStart);
		music.clip = Resources.Load <AudioClip>("Music/" + (LevelMusicName)Random.Range(0,9));
		music.Play ();
		isAudioCoroutineActive = false;
	}

	/// <summary>
	/// Does the same as the menu key: plays a click, shows the options and sets time scale to 0.
	/// </summary>
	public void OpenOptions()
	{
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		optionsCanvas.SetActive(true);
		Time.timeScale = 0;
	}

	public void RestartButton()
	{
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		// Only shows the confirmation; RestartConfirm performs the restart.
		restartConfirmation.SetActive(true);
	}

	public void RestartCancel()
	{
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
		restartConfirmation.SetActive(false);
	}

	public void RestartConfirm()
	{
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		RestartLevel();
	}

	// Called by the HPController if the HP of the player spaceship is 0
	public void GameOver()
	{
		// GameAnalytics
		GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusFail, levelName, Singleton<GameManager>.Instance.selectedDifficulty.ToString(), Singleton<GameManager>.Instance.selectedSpaceship.ToString(), (int) timeSinceStart);

		// Unity Analytics
		UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("failLevel", new System.Collections.Generic.Dictionary<string, object>
		{
			{ "id", string.Format("{0:00}", Singleton<GameManager>.Instance.SelectedLevelIndex) },
			{ "difficulty", Singleton<GameManager>.Instance.selectedDifficulty.ToString() },
			{ "spaceship", Singleton<GameManager>.Instance.selectedSpaceship.ToString() },
			{ "levelDuration", (int) timeSinceStart }
		});

		// The game over canvas opens 2 seconds later and the interstitial half a second after
		// that. Both waits use scaled time.
		StartCoroutine (OpenGameOverCanvas());
	}

	// Activates the gameOver canvas and shows an interstitial
	IEnumerator OpenGameOverCanvas()
	{
		yield return new WaitForSeconds(2);
		gameOverCanvas.SetActive (true);
		yield return new WaitForSeconds(0.5f);
		Singleton<AdMobRequest>.Instance.ShowInterstitial();
	}

	IEnumerator SuccessCoroutine()
	{
		isSuccessCoruoutineActive = true;
		// Progress unlocks only when the cleared level is the newest one and below 10.
		// LevelUnlocked 4 on level 4 becomes 5, while replaying level 2 changes nothing.
		if(Singleton<GameManager>.Instance.LevelUnlocked <= Singleton<GameManager>.Instance.SelectedLevelIndex)
		{
			if(Singleton<GameManager>.Instance.SelectedLevelIndex < 10)
			{
				Singleton<GameManager>.Instance.LevelUnlocked++;
			}
		}
		// LevelScore is indexed from zero while levels start at 1. Only a higher score replaces
		// the stored best.
		if(Singleton<GameManager>.Instance.LevelScore[Singleton<GameManager>.Instance.SelectedLevelIndex - 1] < _points)
		{
			Singleton<GameManager>.Instance.LevelScore[Singleton<GameManager>.Instance.SelectedLevelIndex -1] = _points;
		}
		yield return new WaitForSeconds(2);
		// Movement is locked only after the 2 second delay, just before the success canvas
		// appears.
		lockMovement = true;

		OpenMissionComplete();
	}

	// Activates the missionComplete/Success canvas
	public void OpenMissionComplete ()
	{
		successCanvas.SetActive (true);
	}

	public void SkipDialogue()
	{
		// Ends the dialogue: enables enemy spawning, hides the canvas and releases the movement
		// lock set in Start.
		enemyPool.enabled = true;
		dialogueCanvas.SetActive (false);
		lockMovement = false;
	}

	// Restarts level with the next level index
	public void NextLevel()
	{
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		StartCoroutine(FadeOutToNextLevel());
	}

	public void LevelSelect()
	{
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		StartCoroutine(FadeOut(Scene.ProgressScreen));
	}

	public void MainMenu()
	{
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		StartCoroutine(FadeOut(Scene.MainMenu));
	}
	
	IEnumerator FadeOutToNextLevel()
	{
		// Starts the fader transparent and fades it to full over fadeOutTime, while the loop below
		// lowers the volume in steps.
		fader.canvasRenderer.SetAlpha(0);
		fader.gameObject.SetActive (true);
		fader.CrossFadeAlpha (1, fadeOutTime, false);
		
		float volume = music.volume;
		// Takes one step per 0.1 s. A fadeOutTime of 1.5 gives 15 steps of volume/15 each, while a
		// time below 0.1 s gives no steps and loads the scene at once.
		int iterations = (int) (fadeOutTime * 10);
		for(int i = 0; i < iterations; ++i)
		{
			music.volume -= (volume / iterations);
			yield return new WaitForSeconds(0.1f);
		}

		// Resets per-level choices for the next mission: dialogue is shown again and difficulty
		// returns to Normal.
		Singleton<GameManager>.Instance.isLoadingFromDialogue = false;
		Singleton<GameManager>.Instance.showDialogue = true;
		Singleton<GameManager>.Instance.selectedDifficulty = Difficulty.Normal;
		// Finishing level 10 leads to the campaign end scene. Any other level advances the index
		// and goes through the loading scene.
		if(Singleton<GameManager>.Instance.SelectedLevelIndex == 10)
		{
			Application.LoadLevel((int) Scene.CampaignCompleted);
		}
		else
		{
			Singleton<GameManager>.Instance.SelectedLevelIndex++;
			Application.LoadLevel((int) Scene.Loading);
		}
	}

	// Loads the given scene after fading out
	IEnumerator FadeOut(Scene scene)
	{
		// Restores time scale first, because the options pause sets it to 0 and the 0.1 s waits
		// below would not finish otherwise.
		Time.timeScale = 1;
		fader.canvasRenderer.SetAlpha(0);
		fader.gameObject.SetActive (true);
		fader.CrossFadeAlpha (1, fadeOutTime, false);

		float volume = music.volume;
		int iterations = (int) (fadeOutTime * 10);
		for(int i = 0; i < iterations; ++i)
		{
			music.volume -= (volume / iterations);
			yield return new WaitForSeconds(0.1f);
		}

		// Scene enum values are used as build indices.
		Application.LoadLevel ((int)scene);
	}

	// Restarts the level with current index
	public void RestartLevel()
	{
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		Singleton<GameManager>.Instance.SelectedLevelIndex = Singleton<GameManager>.Instance.SelectedLevelIndex;
		// Turns dialogue off so the restarted level goes straight to play.
		Singleton<GameManager>.Instance.showDialogue = false;
		StartCoroutine(FadeOut(Scene.Level));
	}

	// Opens the full game store page
	public void BuyFullGame()
	{
		Application.OpenURL("market://details?id=com.LordeDex.ValkyrieSkiesPro");
	}
}
