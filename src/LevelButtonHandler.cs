/*
 * Drives one level-select button. On Start it reads its level number from the GameObject's name
 * and enables or locks itself by comparing that number with GameManager's unlocked level. It then
 * lights stars from the saved score ratio. On click, OpenLevelPanel shows or hides the shared
 * level panel and plays a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButtonHandler : MonoBehaviour {
    // This class is used for handling the level select screen's buttons
    private int levelNumber;

    [SerializeField]
    public Button button;

    [SerializeField]
    public GameObject blocker;

    [SerializeField]
    public GameObject levelPanel;

    [SerializeField]
    public Text text;

    [SerializeField]
    public GameObject posterCanvas;

    [SerializeField]
    public GameObject[] stars = new GameObject[6];

    void Start() {
        // int.Parse throws if the object's name is not a plain integer, so each button object must
        // be named with its level number.
        levelNumber = int.Parse(this.gameObject.name);
        
        if (GameManager.Instance.LevelUnlocked > levelNumber) {
            // Level is unlocked, update accordingly
            button.interactable = true;
            blocker.SetActive(false);
        }
        else if (GameManager.Instance.LevelUnlocked == levelNumber) {
            // This branch does the same as the one above, so a level is open whenever its number
            // is at most LevelUnlocked.
            button.interactable = true;
            blocker.SetActive(false);
        }
        else {
            // Level is locked, update accordingly
            button.interactable = false;
            blocker.SetActive(true);
        }

        SetStars();
    }

    public void OpenLevelPanel() {
        // Runs before the lock check, so the poster canvas also appears for locked levels above
        // 10.
        if (levelNumber > 10) {
            posterCanvas.SetActive(true);
        }

        // A locked button only closes an already open panel; if the panel is hidden, the click
        // does nothing.
        if (!button.interactable && levelPanel.activeSelf) {
            levelPanel.SetActive(false);
            SoundManager.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
        }
        else if (button.interactable) {
            levelPanel.SetActive(true);
            levelPanel.GetComponent<LevelPanelManager>().EnableLevelPanel(levelNumber);
            SoundManager.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
        }
    }

    private void SetStars() {
        // The index is levelNumber - 1 because the score arrays are zero-based and levels start at
        // 1.
        float currentLevelScore = GameManager.Instance.LevelScore[levelNumber - 1];
        float maxLevelScore = GameManager.Instance.LevelMaxScore[levelNumber - 1];

        // For example, 900 out of 1000 gives 0.9, which falls in the three-star band (0.85 up to
        // 1.1).
        float percentScore = currentLevelScore / maxLevelScore;

        if (percentScore < 0.1) {
            // No stars
        }
        else if (percentScore < 0.33) {
            for (int i = 0; i < 1; i++) {
                stars[i].SetActive(true);
            }
        }
        else if (percentScore < 0.85) {
            for (int i = 0; i < 2; i++) {
                stars[i].SetActive(true);
            }
        }
        else if (percentScore < 1.1) {
            for (int i = 0; i < 3; i++) {
                stars[i].SetActive(true);
            }
        }
        else if (percentScore < 1.33) {
            for (int i = 0; i < 4; i++) {
                stars[i].SetActive(true);
            }
        }
        else if (percentScore < 1.85) {
            for (int i = 0; i < 5; i++) {
                stars[i].SetActive(true);
            }
        }
        else {
            for (int i = 0; i < 6; i++) {
                stars[i].SetActive(true);
            }
        }
    }
}
