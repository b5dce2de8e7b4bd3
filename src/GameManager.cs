/*
 * Holds the game's persistent state and saves it in two places. Settings (sound volume, music
 * volume and vibrations) go to PlayerPrefs, while the unlocked level, unlocked spaceships and
 * per-level scores go to a binary file in the persistent data folder. On Start the manager sets
 * defaults and marks six spaceship types locked, then lets saved prefs and a valid save file
 * overwrite them. PlayerData is the go-between: it copies data from or into the GameManager
 * singleton and reads or writes the file format, refusing files it cannot parse.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System;

[Serializable]
public class LevelScore
{
    /// <summary>
    /// Holds a fixed 30 entries; the indexer throws a UnityException for any index outside 0 to 29.
    /// </summary>
    private static int size = 30;
    public int[] scores = new int[size];
    public int this[int index] {
        get
        {
            if (index >= 0 && index < size)
                return this.scores[index];
            throw new UnityException("Index out of range exception!");
        }
        set
        {
            if (index >= 0 && index < size)
                this.scores[index] = value;
            else
                throw new UnityException("Index out of range exception!");
        }
    }
}
public class GameManager :  Singleton<GameManager> {

    public int LevelUnlocked;
    public Level SelectedLevel;
    public int _selectedLevelIndex;
    public int SelectedLevelIndex {
        get {
            return _selectedLevelIndex;
        }
        // Setting the index also builds a fresh Level, which EnemyPool.PreLoad later reads as
        // SelectedLevel.
        set {
            _selectedLevelIndex = value;
            SelectedLevel = new Level(value);
        }
    }
    bool _vibrations;
    public bool Vibrations {
        get {
            return _vibrations;
        }
        set {
            _vibrations = value;
        }
    }
    public bool showDialogue = false;
    public bool isLoadingFromDialogue = false;
    public bool loadEpilogue = false;

    public Difficulty selectedDifficulty;
    public SpaceshipType selectedSpaceship;
    public SortedList<SpaceshipType, bool> spaceships = new SortedList<SpaceshipType, bool>();
    public LevelScore LevelScore = new LevelScore();

   /// <summary>
   /// Thirty entries, one per level, the same count that LevelScore holds.
   /// </summary>
   private int[] _levelMaxScore = { 2375, 2570, 3125, 3150, 4300, 4375, 4050, 6000, 8100, 5200, 3300, 5100, 6250, 4850, 4850, 5800, 4850, 5075, 8750, 4975, 4975, 5150, 6050, 6550, 10325, 10125, 7150, 9725, 11750, 6750 };
    public int[] LevelMaxScore {
       get {
           return _levelMaxScore;
       }
    }

    void Start() {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        SoundManager.Instance.SoundVolume = .5f;
        this._vibrations = true;
        // Ship types 0 to 5 start locked; PlayerData later indexes ships by these same integer
        // keys.
        for (int i = 0; i < 6; i++) {
            spaceships.Add((SpaceshipType)i, false);
        }
        // Defaults are set first, so only keys and data that were actually saved replace them.
        LoadPlayerPrefs();
        LoadData();
    }
    private void LoadPlayerPrefs() {
        if (PlayerPrefs.HasKey("SoundVolume")) {
            SoundManager.Instance.SoundVolume = PlayerPrefs.GetFloat("SoundVolume");
        }
        if (PlayerPrefs.HasKey("MusicVolume")) {
            SoundManager.Instance.MusicVolume = PlayerPrefs.GetFloat("MusicVolume");
        }
        if (PlayerPrefs.HasKey("Vibrations")) {
            // Vibrations is stored as an int, 0 for off and any other value for on.
            if (PlayerPrefs.GetInt("Vibrations") == 0) {
                _vibrations = false;
            }
            else {
                _vibrations = true;
            }
        }
    }

    public void SavePlayerPrefs() {
        PlayerPrefs.SetFloat("SoundVolume", SoundManager.Instance.SoundVolume);
        PlayerPrefs.SetFloat("MusicVolume", SoundManager.Instance.MusicVolume);
        if (_vibrations) {
            PlayerPrefs.SetInt("Vibrations", 1);
        }
        else {
            PlayerPrefs.SetInt("Vibrations", 0);
        }
        PlayerPrefs.Save();
    }

    private void LoadData() {
        // A missing or unreadable file leaves the defaults in place; only data that Read accepts
        // is copied into the manager.
        if (File.Exists(Application.persistentDataPath + "/playerData.dat")) {
            PlayerData data = new PlayerData();
            bool loaded;
            using (BinaryReader reader = new BinaryReader(File.Open(Application.persistentDataPath + "/playerData.dat", FileMode.Open))) {
                loaded = data.Read(reader);
            }
            if (loaded) {
                data.LoadDataToGameManager();
            }
        }
    }
    public void SaveData() {
        // File.Create truncates any existing save, and closing the writer also closes the file
        // stream.
        FileStream file = File.Create(Application.persistentDataPath + "/playerData.dat");

        PlayerData data = new PlayerData();
        data.GetDataFromGameManager();

        BinaryWriter writer = new BinaryWriter(file);
        data.Write(writer);
        writer.Close();
    }
}
[Serializable]
class PlayerData
{
    /// <summary>
    /// Written first and checked first on read, so a file that doesn't begin with it is refused.
    /// </summary>
    private const string FileHeader = "playerData";

    public int LevelUnlocked;
    public bool[] SpaceshipUnlocked;
    public int[] LevelScore;
    public PlayerData() { }

    public void GetDataFromGameManager() {
        int SpaceshipCount = GameManager.Instance.spaceships.Count;
        SpaceshipUnlocked = new bool[SpaceshipCount];
        for (int i = 0; i < SpaceshipCount; i++) {
            // Assumes the ship keys are exactly 0 to Count-1, as Start creates them.
            SpaceshipUnlocked[i] = GameManager.Instance.spaceships[(SpaceshipType)i];
        }
        LevelUnlocked = GameManager.Instance.LevelUnlocked;
        this.LevelScore = new int[GameManager.Instance.LevelScore.scores.Length];
        for (int i = 0; i < GameManager.Instance.LevelScore.scores.Length; i++) {
            this.LevelScore[i] = GameManager.Instance.LevelScore[i];
        }
    }
    public void LoadDataToGameManager() {
        GameManager.Instance.LevelUnlocked = LevelUnlocked;
        for (int i = 0; i < GameManager.Instance.LevelScore.scores.Length; i++) {
            GameManager.Instance.LevelScore[i] = LevelScore[i];
        }
        // The SortedList indexer adds a key that is absent, so a file listing more than six ships
        // adds entries instead of failing.
        for (int i = 0; i < SpaceshipUnlocked.Length; i++) {
            GameManager.Instance.spaceships[(SpaceshipType)i] = SpaceshipUnlocked[i];
        }
    }

    public void Write(BinaryWriter writer) {
        // Layout: a length-prefixed header string, LevelUnlocked, the ship count followed by one
        // bool each, then the score count followed by one int each.
        writer.Write(FileHeader);
        writer.Write(LevelUnlocked);
        writer.Write(SpaceshipUnlocked.Length);
        for (int i = 0; i < SpaceshipUnlocked.Length; i++) {
            writer.Write(SpaceshipUnlocked[i]);
        }
        writer.Write(LevelScore.Length);
        for (int i = 0; i < LevelScore.Length; i++) {
            writer.Write(LevelScore[i]);
        }
    }
    public bool Read(BinaryReader reader) {
        try {
            if (reader.ReadString() != FileHeader) {
                return false;
            }
            LevelUnlocked = reader.ReadInt32();
            int spaceshipCount = reader.ReadInt32();
            // A negative count is refused before it could reach the array allocation.
            if (spaceshipCount < 0) {
                return false;
            }
            SpaceshipUnlocked = new bool[spaceshipCount];
            for (int i = 0; i < spaceshipCount; i++) {
                SpaceshipUnlocked[i] = reader.ReadBoolean();
            }
            int scoreCount = reader.ReadInt32();
            // Any score count other than LevelScore's 30 is refused, since LoadDataToGameManager
            // copies exactly that many.
            if (scoreCount != GameManager.Instance.LevelScore.scores.Length) {
                return false;
            }
            LevelScore = new int[scoreCount];
            for (int i = 0; i < scoreCount; i++) {
                LevelScore[i] = reader.ReadInt32();
            }
            return true;
        }
        catch (IOException) {
            return false;
        }
        catch (FormatException) {
            return false;
        }
    }
}
