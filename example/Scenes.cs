// The game's scenes and prefabs, built in code as the engine's scene files would hold them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Prefabs assigns these numbers to bodies and bullets and also reads them for the collision
    /// rules, so changing one moves both together. Asteroids and bosses share EnemyLayer with enemy
    /// ships.
    /// </summary>
    const int PlayerLayer = 8, PlayerBulletLayer = 9, EnemyLayer = 10, EnemyBulletLayer = 11;
    /// <summary>
    /// Filled by Prefabs and handed to EnemyManager in SplashScene. Prefabs therefore has to run
    /// before the splash scene is built.
    /// </summary>
    static GameObject[] enemyPrefabs;

    /// <summary>Registers the prefabs and one builder per scene, in build order.</summary>
    public static void Register()
    {
        // Prefabs must run first, since it fills enemyPrefabs for SplashScene. Each scene is
        // registered with its Scene enum value as index, a name and its builder. Only the builder
        // delegate is passed; no scene is built here.
        Prefabs();
        EngineHost.RegisterScene((int)Scene.SplashScreen, "SplashScreen", SplashScene);
        EngineHost.RegisterScene((int)Scene.MainMenu, "MainMenu", MainMenuScene);
        EngineHost.RegisterScene((int)Scene.ProgressScreen, "ProgressScreen", ProgressScene);
        EngineHost.RegisterScene((int)Scene.Dialogue, "Dialogue", DialogueScene);
        EngineHost.RegisterScene((int)Scene.Level, "Level", LevelScene);
        EngineHost.RegisterScene((int)Scene.Loading, "Loading", LoadingScene);
        EngineHost.RegisterScene((int)Scene.Prologue, "Prologue", PrologueScene);
        EngineHost.RegisterScene((int)Scene.Epilogue, "Epilogue", EpilogueScene);
    }

    #region Helpers
    /// <summary>
    /// Parenting happens before deactivation. Window and the hidden controls rely on active=false
    /// to start out hidden.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Each component gets its own GameObject carrying the given name. That name is what Program's
    /// lookups and Show match against.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text NewText(string name, string text, GameObject parent, bool active = true)
    {
        Text label = Add<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    static Image NewImage(string name, string sprite, GameObject parent, bool active = true)
    {
        Image image = Add<Image>(name, parent, active);
        // A null sprite leaves the image empty, which keeps it out of Show until something assigns
        // a sprite. Otherwise a new Sprite is made whose name is the given string, and Show prints
        // that name.
        if (sprite != null) image.sprite = new Sprite { name = sprite };
        return image;
    }

    static Button NewButton(string name, UnityAction onClick, GameObject parent, bool active = true)
    {
        Button button = Add<Button>(name, parent, active);
        // A null onClick leaves the button without a listener here. ProgressScene uses this to add
        // its listener after the handler exists.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static Toggle NewToggle(string name, bool on, UnityAction<bool> onChange, GameObject parent)
    {
        Toggle toggle = Add<Toggle>(name, parent);
        // isOn is set before the listener is attached, so the starting value doesn't reach
        // onChange.
        toggle.isOn = on;
        if (onChange != null) toggle.onValueChanged.AddListener(onChange);
        return toggle;
    }

    static Slider NewSlider(string name, UnityAction<float> onChange, GameObject parent)
    {
        Slider slider = Add<Slider>(name, parent);
        // The listener is attached last, so nothing set before it here reaches onChange.
        if (onChange != null) slider.onValueChanged.AddListener(onChange);
        return slider;
    }

    /// <summary>An inactive panel with a message, for the buttons added to it.</summary>
    static GameObject Window(string name, string message, GameObject parent)
    {
        // The panel starts inactive; buttons passed this window as parent become its children. The
        // message text is named after the window plus "Message", e.g. "ConfirmQuitMessage".
        GameObject window = Obj(name, parent, false);
        NewText(name + "Message", message, window);
        return window;
    }

    static AudioSource Music(GameObject parent)
    {
        AudioSource music = Add<AudioSource>("Music", parent);
        // The volume setter sits on the same object as the AudioSource it goes with.
        music.gameObject.AddComponent<MusicVolumeSetter>();
        return music;
    }

    static GameObject[] Stars(GameObject parent)
    {
        // Six inactive images, all named "Star", so Program's name lookups can't tell them apart.
        return Enumerable.Range(0, 6).Select(i => NewImage("Star", "Star", parent, false).gameObject).ToArray();
    }
    #endregion

    #region Shared panels
    /// <summary>
    /// Built once for the main menu, with its particle objects, and once in every options overlay,
    /// with nulls. Each slider's listener writes the volume into the manager, and the handler
    /// components added beside the sliders, texts and icons go with them. Each icon handler's image
    /// is the Image that NewImage put on that same object.
    /// </summary>
    static GameObject SettingsPanel(GameObject parent, GameObject particles, GameObject particlesBackground)
    {
        GameObject panel = Obj("Settings", parent, false);
        SettingsManager settings = panel.AddComponent<SettingsManager>();
        settings.particles = particles;
        settings.particlesBackground = particlesBackground;
        NewButton("MusicToggle", settings.ToggleMusic, panel);
        NewSlider("MusicSlider", v => settings.MusicVolume = v, panel).gameObject.AddComponent<MusicSliderHandler>();
        NewText("MusicPercent", "", panel).gameObject.AddComponent<MusicTextHandler>();
        MusicIconHandler musicIcon = NewImage("MusicIcon", null, panel).gameObject.AddComponent<MusicIconHandler>();
        musicIcon.image = musicIcon.GetComponent<Image>();
        musicIcon.musicOnImage = new Sprite { name = "MusicOn" };
        musicIcon.musicOffImage = new Sprite { name = "MusicOff" };
        NewButton("SoundToggle", settings.ToggleSound, panel);
        NewSlider("SoundSlider", v => settings.SoundVolume = v, panel).gameObject.AddComponent<SoundSliderHandler>();
        NewText("SoundPercent", "", panel).gameObject.AddComponent<SoundTextHandler>();
        SoundIconHandler soundIcon = NewImage("SoundIcon", null, panel).gameObject.AddComponent<SoundIconHandler>();
        soundIcon.image = soundIcon.GetComponent<Image>();
        soundIcon.soundOnImage = new Sprite { name = "SoundOn" };
        soundIcon.soundOffImage = new Sprite { name = "SoundOff" };
        // The toggle is also kept in settings.vibrations. Its listener stores the new value on the
        // manager before calling ToggleVibrations.
        settings.vibrations = NewToggle("Vibrations", true, v => { settings.Vibrations = v; settings.ToggleVibrations(); }, panel);
        NewButton("Back", settings.Back, panel);
        return panel;
    }

    /// <summary>The pause overlay; a mission passes its LevelManager for the restart confirmation.</summary>
    static GameObject OptionsCanvas(GameObject parent, AudioSource music, LevelManager level)
    {
        // Starts inactive. Its button names carry an "Options" prefix, keeping them apart from the
        // menu's own Settings, LevelSelect, MainMenu and Quit buttons in Program's lookups. Each
        // confirmation window gets a confirm and a cancel button wired to the manager.
        GameObject canvas = Obj("Options", parent, false);
        OptionsManager options = canvas.AddComponent<OptionsManager>();
        options.fadeOutTime = 1;
        options.music = music;
        NewButton("Resume", options.Resume, canvas);
        NewButton("OptionsSettings", options.OpenSettings, canvas);
        NewButton("OptionsLevelSelect", options.LevelSelect, canvas);
        NewButton("OptionsMainMenu", options.MainMenu, canvas);
        NewButton("OptionsQuit", options.Quit, canvas);
        options.settings = SettingsPanel(canvas, null, null);
        options.confirmLevelSelect = Window("ConfirmLevelSelect", "Leave for the level select?", canvas);
        NewButton("LevelSelectConfirm", options.ConfirmLevelSelect, options.confirmLevelSelect);
        NewButton("LevelSelectCancel", options.CancelLevelSelect, options.confirmLevelSelect);
        options.confirmMainMenu = Window("ConfirmMainMenu", "Leave for the main menu?", canvas);
        NewButton("MainMenuConfirm", options.ConfirmMainMenu, options.confirmMainMenu);
        NewButton("MainMenuCancel", options.CancelMainMenu, options.confirmMainMenu);
        options.confirmQuit = Window("ConfirmQuit", "Quit the game?", canvas);
        NewButton("QuitConfirm", options.ConfirmQuit, options.confirmQuit);
        NewButton("QuitCancel", options.CancelQuit, options.confirmQuit);
        // ProgressScene and DialogueScene pass null, so only a mission has Restart. There, one
        // window object is stored both as options.confirmRestart and as level.restartConfirmation.
        if (level != null)
        {
            NewButton("Restart", level.RestartButton, canvas);
            options.confirmRestart = level.restartConfirmation = Window("ConfirmRestart", "Restart the mission?", canvas);
            NewButton("RestartConfirm", level.RestartConfirm, options.confirmRestart);
            NewButton("RestartCancel", level.RestartCancel, options.confirmRestart);
        }
        // The fader image is created last and inactive.
        options.fader = NewImage("OptionsFader", null, canvas, false);
        return canvas;
    }

    /// <summary>A dialogue player on the given canvas; skipConfirm is what the skip confirmation does.</summary>
    static DialogueController Dialogue(GameObject canvas, GameObject optionsCanvas, Func<DialogueController, UnityAction> skipConfirm)
    {
        DialogueController dialogue = canvas.AddComponent<DialogueController>();
        dialogue.textTypingSpeed = 0.02f;
        // One chained assignment sets all three fade times to 0.3.
        dialogue.foreTextFadeInTime = dialogue.foregroundFadeOutTime = dialogue.foregroundFadeInTime = 0.3f;
        dialogue.optionsCanvas = optionsCanvas;
        // The dialogue makes its own music source. DialogueScene reads it back from the returned
        // controller for the options overlay.
        dialogue.music = Music(canvas);
        dialogue.background = NewImage("DialogueBackground", null, canvas);
        dialogue.characterLeft = NewImage("CharacterLeft", null, canvas, false);
        dialogue.characterLeftSprite = NewImage("CharacterLeftSprite", null, dialogue.characterLeft.gameObject);
        dialogue.characterRight = NewImage("CharacterRight", null, canvas, false);
        dialogue.characterRightSprite = NewImage("CharacterRightSprite", null, dialogue.characterRight.gameObject);
        // The right-hand character's handler is given both the right and the left character rect
        // transforms.
        CharacterRightHandler right = dialogue.characterRight.gameObject.AddComponent<CharacterRightHandler>();
        right.rect = dialogue.characterRight.rectTransform;
        right.charLeft = dialogue.characterLeft.rectTransform;
        GameObject panel = Obj("DialoguePanel", canvas);
        dialogue.dialogue = panel.AddComponent<RectTransform>();
        dialogue.dialogueText = NewText("DialogueText", "", panel);
        dialogue.dialogueScrollbar = Obj("Scrollbar", panel);
        // "Tap" calls ProgressDialogue on each press.
        NewButton("Tap", dialogue.ProgressDialogue, canvas);
        dialogue.skipButton = NewButton("Skip", dialogue.Skip, canvas).gameObject;
        dialogue.optionsButton = NewButton("DialogueOptions", dialogue.Options, canvas).gameObject;
        dialogue.confirmationSkip = Window("ConfirmSkip", "Skip the dialogue?", canvas);
        // The factory is called once, here, with the new controller.
        NewButton("SkipConfirm", skipConfirm(dialogue), dialogue.confirmationSkip);
        NewButton("SkipCancel", dialogue.SkipCancel, dialogue.confirmationSkip);
        dialogue.blackFront = NewImage("BlackFront", null, canvas);
        dialogue.headerText = NewText("Header", "", canvas, false);
        dialogue.frontText = NewText("TitleCard", "", canvas, false);
        return dialogue;
    }
    #endregion

    #region Scenes
    static void SplashScene()
    {
        // Only this scene builds the sound, game, ad and enemy managers, each marked isPersistant.
        SplashScreen splash = Add<SplashScreen>("SplashScreen");
        splash.faderTime = 2;
        splash.splashTime = 3;
        splash.fader = NewImage("Fader", null, splash.gameObject);
        Add<UnityAnalyticsIntegration>("Analytics");
        SoundManager sound = Add<SoundManager>("SoundManager");
        sound.isPersistant = true;
        // Enum.GetNames lists the names in the order of their underlying values, so each array
        // holds one AudioSource per enum member in that order. Each source is named after its
        // member.
        sound.explosionSounds = Enum.GetNames(typeof(ExplosionSound)).Select(n => Add<AudioSource>(n, sound.gameObject)).ToArray();
        sound.weaponSounds = Enum.GetNames(typeof(WeaponSound)).Select(n => Add<AudioSource>(n, sound.gameObject)).ToArray();
        sound.clickSounds = Enum.GetNames(typeof(ClickSound)).Select(n => Add<AudioSource>(n, sound.gameObject)).ToArray();
        sound.gameObject.AddComponent<SoundVolumeSetter>();
        Add<GameManager>("GameManager").isPersistant = true;
        AdMobRequest ads = Add<AdMobRequest>("AdMobRequest");
        ads.isPersistant = true;
        ads.bannerAdUnitId = "banner-ad-unit";
        ads.interstitialAdUnitId = "interstitial-ad-unit";
        EnemyManager enemies = Add<EnemyManager>("EnemyManager");
        enemies.isPersistant = true;
        // enemyPrefabs is in EnemyType value order, from Enum.GetValues in Prefabs.
        enemies.enemiesPrefab = enemyPrefabs;
    }

    static void MainMenuScene()
    {
        GameObject canvas = Obj("MainMenu");
        MenuStarter starter = canvas.AddComponent<MenuStarter>();
        MenuManager menu = canvas.AddComponent<MenuManager>();
        // One chained assignment gives the starter's fade-in and the menu's fade-out the same
        // time, 1.
        starter.fadeInTime = menu.fadeOutTime = 1;
        menu.music = Music(canvas);
        starter.background = NewImage("Background", "MenuBackground", canvas);
        starter.characters = NewImage("Characters", "Characters", canvas);
        starter.spaceships = NewImage("Spaceships", "Spaceships", canvas);
        starter.titleLogo = NewImage("TitleLogo", "TitleLogo", canvas);
        // These three images are disabled, so Show skips them until they are enabled again.
        starter.characters.enabled = starter.spaceships.enabled = starter.titleLogo.enabled = false;
        starter.buttons = Obj("Buttons", canvas, false);
        NewButton("NewGame", menu.NewGame, starter.buttons);
        menu.continueGame = NewButton("Continue", menu.Continue, starter.buttons);
        // Continue starts locked, so "click Continue" reports it as locked until something makes
        // it interactable.
        menu.continueGame.interactable = false;
        NewButton("Settings", menu.Settings, starter.buttons);
        NewButton("Credits", menu.Credits, starter.buttons);
        NewButton("Quit", menu.Quit, starter.buttons);
        // Rate and AdFree start inactive and are stored on the starter, not the menu.
        starter.rateButton = NewButton("Rate", menu.RateMe, canvas, false).gameObject;
        starter.adfreeButton = NewButton("AdFree", menu.GoAdFree, canvas, false).gameObject;
        menu.particles = Add<ParticleSystem>("Particles", canvas, false).gameObject;
        menu.particlesBackground = Add<ParticleSystem>("ParticlesBackground", canvas, false).gameObject;
        // The menu's particle objects are passed on to the settings panel.
        menu.settings = SettingsPanel(canvas, menu.particles, menu.particlesBackground);
        menu.canvasCredits = Window("CreditsPanel", "Credits", canvas);
        starter.creditsText = NewText("CreditsText", "Design, code and art: the game's team", menu.canvasCredits);
        NewButton("CreditsClose", menu.CreditsClose, menu.canvasCredits);
        menu.resetProgressWindow = Window("ResetProgress", "Start a new game? Your progress will be lost.", canvas);
        NewButton("ResetConfirm", menu.ResetProgressConfirm, menu.resetProgressWindow);
        NewButton("ResetCancel", menu.ResetProgressCancel, menu.resetProgressWindow);
        menu.quitWindow = Window("QuitWindow", "Quit the game?", canvas);
        NewButton("QuitConfirm", menu.QuitConfirm, menu.quitWindow);
        NewButton("QuitCancel", menu.QuitCancel, menu.quitWindow);
        // Starter and menu share the same fader and black fader images.
        starter.fader = menu.fader = NewImage("Fader", null, canvas);
        starter.blackFader = menu.blackFader = NewImage("BlackFader", null, canvas);
    }

    static void ProgressScene()
    {
        GameObject canvas = Obj("LevelSelect");
        ProgressScreenController progress = canvas.AddComponent<ProgressScreenController>();
        progress.fadeInTime = 0.5f;
        progress.fadeOutTime = 1;
        progress.music = Music(canvas);
        // Both pages start active; Up starts inactive while Down is active.
        GameObject top = Obj("PageTop", canvas), bottom = Obj("PageBottom", canvas);
        progress.buttonsTop = top.AddComponent<RectTransform>();
        progress.buttonsTopGrid = top.AddComponent<GridLayoutGroup>();
        progress.buttonsBot = bottom.AddComponent<RectTransform>();
        progress.buttonsBotGrid = bottom.AddComponent<GridLayoutGroup>();
        progress.buttonDown = NewButton("Down", progress.ScrollButtonsDown, canvas);
        progress.buttonUp = NewButton("Up", progress.ScrollButtonsUp, canvas, false);
        NewButton("Options", progress.OpenOptions, canvas);
        GameObject poster = Window("Poster", "Missions 11 to 30 come with the full game.", canvas);
        NewButton("BuyFullGame", progress.BuyFullGame, poster);
        progress.levelPanel = LevelPanel(canvas, progress);
        // Buttons 1 to 15 go on the top page and 16 to 30 on the bottom page. Each button is named
        // by its number, so "click 7" reaches mission 7.
        for (int i = 1; i <= 30; i++)
        {
            Button button = NewButton(i.ToString(), null, i <= 15 ? top : bottom);
            LevelButtonHandler handler = button.gameObject.AddComponent<LevelButtonHandler>();
            // The listener is added only after the handler component exists, which is why the
            // button was created without one.
            button.onClick.AddListener(handler.OpenLevelPanel);
            handler.button = button;
            handler.text = NewText("Number", i.ToString(), button.gameObject);
            // The lock lies over a locked button and takes its tap.
            handler.blocker = NewImage("Lock", "Lock", button.gameObject).gameObject;
            // The Button added here makes the lock a direct child button of the numbered button.
            // That is what Program.Click falls back to when the numbered button isn't
            // interactable.
            handler.blocker.AddComponent<Button>().onClick.AddListener(handler.OpenLevelPanel);
            handler.stars = Stars(button.gameObject);
            handler.levelPanel = progress.levelPanel;
            handler.posterCanvas = poster;
        }
        // Built after the level buttons, with no LevelManager, so this overlay has no Restart.
        progress.options = OptionsCanvas(canvas, progress.music, null);
        progress.fader = NewImage("Fader", null, canvas);
        // Outside the level select canvas, which StartLevel hides while the travel plays.
        SpaceTravelHandler travel = Add<SpaceTravelHandler>("Travel");
        travel.music = progress.music;
        travel.animator = travel.gameObject.AddComponent<Animator>();
        travel.particleSystem = travel.gameObject.AddComponent<ParticleSystem>();
        // progress.particleSystem gets the travel GameObject, not its ParticleSystem component.
        progress.particleSystem = travel.gameObject;
    }

    static GameObject LevelPanel(GameObject parent, ProgressScreenController progress)
    {
        GameObject go = Obj("LevelPanel", parent, false);
        LevelPanelManager panel = go.AddComponent<LevelPanelManager>();
        panel.title = NewText("Title", "", go);
        panel.score = NewText("BestScore", "", go);
        panel.stars = Stars(go);
        panel.background = NewImage("Miniature", null, go);
        panel.previousShip = NewButton("PreviousShip", panel.SelectPreviousShip, go);
        panel.previousArrow = NewImage("PreviousArrow", null, go);
        panel.spaceshipImage = NewImage("Spaceship", null, go);
        panel.spaceshipName = NewText("SpaceshipName", "", go);
        panel.spaceshipLockImage = NewImage("SpaceshipLock", "Lock", go, false).gameObject;
        panel.spaceshipLockText = NewText("SpaceshipLockText", "Not unlocked yet", go, false).gameObject;
        panel.nextShip = NewButton("NextShip", panel.SelectNextShip, go);
        panel.nextArrow = NewImage("NextArrow", null, go);
        NewButton("Description", panel.OpenDescriptionPanel, go);
        panel.descriptionPanel = Obj("DescriptionPanel", go, false);
        panel.descriptionStats = NewText("Stats", "", panel.descriptionPanel);
        panel.descriptionText = NewText("About", "", panel.descriptionPanel);
        NewButton("CloseDescription", panel.CloseDescriptionPanel, panel.descriptionPanel);
        // The two difficulty toggles act as one group: turning one on turns the other off.
        Toggle normal = panel.normalToggle = NewToggle("Normal", true, null, go);
        Toggle hard = panel.hardToggle = NewToggle("Hard", false, null, go);
        // The two listeners set each other, so a chain stops only at a set that leaves the value
        // unchanged. Example: Hard turned on sets Normal off; Normal's listener stores false and
        // sets Hard on again, which is already on.
        normal.onValueChanged.AddListener(v => { panel.DifficultyToggle = v; hard.isOn = !v; });
        // ToggleSound listens on Normal only. Every switch changes Normal exactly once, so it is
        // called once per switch whichever toggle was clicked.
        normal.onValueChanged.AddListener(v => panel.ToggleSound());
        hard.onValueChanged.AddListener(v => normal.isOn = !v);
        panel.hardLock = NewImage("HardLock", "Lock", go, false).gameObject;
        panel.lockText = NewText("HardLockText", "Clear the mission to unlock Hard", go, false).gameObject;
        panel.dialogueToggle = NewToggle("Dialogue", true, v => { panel.ShowDialogues = v; panel.ToggleSound(); }, go);
        panel.fader = NewImage("PanelFader", null, go, false);
        // Start goes to the progress screen controller, not to the panel.
        NewButton("Start", progress.StartLevel, go);
        NewButton("Close", panel.DisableLevelPanelClick, go);
        return go;
    }

    static void DialogueScene()
    {
        GameObject canvas = Obj("Dialogue");
        // The overlay is built first with no music because Dialogue needs it and only Dialogue
        // makes the music source. The music is filled in from the returned controller afterwards.
        GameObject options = OptionsCanvas(canvas, null, null);
        options.GetComponent<OptionsManager>().music = Dialogue(canvas, options, dialogue => dialogue.SkipConfirm).music;
    }

    static void LevelScene()
    {
        GameObject canvas = Obj("Mission");
        LevelManager level = canvas.AddComponent<LevelManager>();
        // One chained assignment gives fade-out and fade-in the same time, 1.
        level.fadeOutTime = level.fadeInTime = 1;
        level.music = Music(canvas);
        GameObject hud = Obj("HUD", canvas);
        level.hpSlider = NewSlider("HP", null, hud);
        level.hpText = NewText("HPText", "", hud);
        level.scoreText = NewText("Score", "0", hud);
        level.missionText = NewText("MissionText", "", hud);
        NewText("LevelTimer", "", hud).gameObject.AddComponent<LevelTimer>();
        Text fps = NewText("FPS", "", hud);
        // FPS gets a reference to the Text on its own object.
        fps.gameObject.AddComponent<FPS>().text = fps;
        NewButton("Options", level.OpenOptions, hud);
        // The boundary sits outside the mission canvas, tagged "Boundary", and its collider is
        // kept on the level.
        GameObject boundary = Obj("Boundary");
        boundary.tag = "Boundary";
        level.boundaryCollider = boundary.AddComponent<BoxCollider2D>();
        // Built before the late dialogue, which receives level.optionsCanvas. The Restart button
        // and its confirmation come from passing the level.
        level.optionsCanvas = OptionsCanvas(canvas, level.music, level);
        level.gameOverCanvas = Window("GameOver", "Game over", canvas);
        NewButton("GameOverRestart", level.RestartLevel, level.gameOverCanvas);
        NewButton("GameOverLevelSelect", level.LevelSelect, level.gameOverCanvas);
        NewButton("GameOverMainMenu", level.MainMenu, level.gameOverCanvas);
        level.successCanvas = SuccessCanvas(canvas, level);
        level.dialogueCanvas = Obj("LateDialogue", canvas, false);
        // The late dialogue lives in an inactive canvas. Its skip confirmation goes to
        // level.SkipDialogue rather than to the controller.
        Dialogue(level.dialogueCanvas, level.optionsCanvas, dialogue => level.SkipDialogue);
        level.enemyPool = Add<EnemyPool>("EnemyPool");
        level.enemyPool.startSpawnTimer = 2;
        // The pool starts disabled, with a start spawn timer of 2.
        level.enemyPool.enabled = false;
        level.fader = NewImage("Fader", null, canvas);
    }

    static GameObject SuccessCanvas(GameObject parent, LevelManager level)
    {
        GameObject go = Obj("Success", parent, false);
        SuccessCanvasHandler success = go.AddComponent<SuccessCanvasHandler>();
        // Every part starts inactive except the unlocked-ship image and text, whose panel is
        // itself inactive.
        success.missionComplete = NewText("MissionComplete", "Mission complete", go, false).gameObject;
        success.background = NewImage("SuccessBackground", null, go, false).gameObject;
        success.score = Obj("FinalScore", go, false);
        // The final score text belongs to the level but sits inside the success canvas's score
        // object.
        level.finalScoreText = NewText("FinalScoreText", "", success.score);
        success.stars = Stars(go);
        Button next = NewButton("Next", level.NextLevel, go, false);
        success.nextLevelText = NewText("NextText", "Next mission", next.gameObject);
        // button1 to button3 are Next, LevelSelect and MainMenu, all starting inactive.
        success.button1 = next.gameObject;
        success.button2 = NewButton("LevelSelect", level.LevelSelect, go, false).gameObject;
        success.button3 = NewButton("MainMenu", level.MainMenu, go, false).gameObject;
        success.unlockedSpaceshipPanel = Obj("UnlockedSpaceship", go, false);
        success.unlockedSpaceshipImage = NewImage("UnlockedSpaceshipImage", null, success.unlockedSpaceshipPanel);
        success.unlockedSpaceshipText = NewText("UnlockedSpaceshipText", "", success.unlockedSpaceshipPanel);
        // The poster window is a child of the success canvas, so it stays hidden while that canvas
        // is inactive.
        success.posterCanvas = Window("Poster", "Poster unlocked! Missions 11 to 30 come with the full game.", go);
        NewButton("BuyFullGame", level.BuyFullGame, success.posterCanvas);
        return go;
    }

    static void LoadingScene()
    {
        GameObject canvas = Obj("Loading");
        LoadingManager loading = canvas.AddComponent<LoadingManager>();
        loading.numberOfQuotes = 29;
        loading.numberOfBackgrounds = 3;
        loading.fadeInTime = 1;
        loading.lockTime = 3;
        loading.background = NewImage("Background", null, canvas);
        GameObject area = Obj("QuoteArea", canvas);
        loading.quoteArea = area.AddComponent<RectTransform>();
        loading.quoteText = NewText("Quote", "", area);
        loading.authorText = NewText("Author", "", area);
        loading.clickText = NewText("TapText", "Tap the screen", canvas);
        loading.clickText2 = NewText("TapText2", "to continue", canvas);
        // Both tap texts start disabled while the Tap button is active from the start.
        loading.clickText.enabled = loading.clickText2.enabled = false;
        NewButton("Tap", loading.StartLevel, canvas);
        loading.fader = NewImage("Fader", null, canvas);
    }

    static void PrologueScene()
    {
        GameObject canvas = Obj("Prologue");
        PrologueController prologue = canvas.AddComponent<PrologueController>();
        prologue.fadeInTime = prologue.fadeOutTime = 1;
        prologue.scrollingSpeed = 150;
        prologue.music = Music(canvas);
        // Show prints the story's line breaks as " / ".
        prologue.text = NewText("Story", "The belt between the colonies has gone quiet.\nRaiders hide among its rocks.\nThe station needs new pilots.\nYou are one of them.", canvas);
        // The Continue button starts inactive.
        prologue.button = NewButton("Continue", prologue.StartLevel, canvas, false).gameObject;
        prologue.fader = NewImage("Fader", null, canvas);
    }

    static void EpilogueScene()
    {
        GameObject canvas = Obj("Epilogue");
        canvas.AddComponent<Canvas>();
        EpilogueController epilogue = canvas.AddComponent<EpilogueController>();
        epilogue.fadeInTime = epilogue.fadeOutTime = 1;
        epilogue.scrollingSpeed = 150;
        epilogue.music = Music(canvas);
        epilogue.text = NewText("Story", "The last flagship is gone.\nThe lanes are open again.\nFor now.", canvas);
        // epilogue.button holds an inactive group with two buttons, not a Button component.
        epilogue.button = Obj("Buttons", canvas, false);
        NewButton("Credits", epilogue.OpenCredits, epilogue.button);
        NewButton("MainMenu", epilogue.OpenMainMenu, epilogue.button);
        epilogue.credits = Obj("CreditsPanel", canvas, false);
        epilogue.creditsText = NewText("CreditsText", "Design, code and art: the game's team", epilogue.credits);
        epilogue.particles = Add<ParticleSystem>("Particles", canvas, false).gameObject;
        epilogue.particlesBackground = Add<ParticleSystem>("ParticlesBackground", canvas, false).gameObject;
        epilogue.fader = NewImage("Fader", null, canvas);
    }
    #endregion

    #region Prefabs
    static GameObject Prefab(string path, string name, bool active)
    {
        GameObject prefab = new GameObject(name);
        // The prefab is registered first and its active state set after. A null path is passed for
        // prefabs that are referenced directly, such as bullets and hit effects.
        EngineHost.RegisterPrefab(path, prefab);
        prefab.SetActive(active);
        return prefab;
    }

    static GameObject Explosion(string path, string name, bool random, ExplosionSound sound)
    {
        // Explosions start inactive and carry an Animator.
        GameObject explosion = Prefab(path, name, false);
        ExplosionHandler handler = explosion.AddComponent<ExplosionHandler>();
        handler.randomExplosionSound = random;
        handler.explosionSound = sound;
        explosion.AddComponent<Animator>();
        return explosion;
    }

    static GameObject Bullet(string name, int layer, float speed, GameObject hit)
    {
        // Bullets are active prefabs on their own layer with a 0.1 by 0.3 box, and both kinds deal
        // 10 damage.
        GameObject bullet = Prefab(null, name, true);
        bullet.layer = layer;
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.3f);
        BulletHandler handler = bullet.AddComponent<BulletHandler>();
        handler.speed = speed;
        handler.dmg = 10;
        handler.explosion = hit;
        return bullet;
    }

    /// <summary>A ship's body: tag, layer, rigidbody and a box collider of the given size.</summary>
    static GameObject Body(string path, string name, string tag, int layer, float width, float height, bool active)
    {
        GameObject body = Prefab(path, name, active);
        body.tag = tag;
        body.layer = layer;
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return body;
    }

    /// <summary>Cannons side by side, facing up (0 degrees) or down (180), fanned out 15 degrees apart.</summary>
    static Cannon[] Cannons(GameObject ship, int count, GameObject bullet, float angle, WeaponSound sound, float timeToFire)
    {
        return Enumerable.Range(0, count).Select(i =>
        {
            // side centres the row on zero. With count 3 it is -1, 0, 1: x offsets -0.3, 0, 0.3,
            // and for angle 0 rotations 15, 0, -15 with spread 15, 0, -15. With count 2 it is
            // -0.5, 0.5: x -0.15, 0.15, and for angle 180 rotations 187.5 and 172.5.
            float side = i - (count - 1) / 2f;
            GameObject cannon = Obj("Cannon", ship);
            // Only angle 0 puts cannons above the centre, at 0.6. Any other angle puts them below,
            // at -0.6.
            cannon.transform.localPosition = new Vector3(side * 0.3f, angle == 0 ? 0.6f : -0.6f);
            cannon.transform.rotation = Quaternion.Euler(0, 0, angle - side * 15);
            return new Cannon { transform = cannon.transform, bullet = bullet, spread = -side * 15, timeToFire = timeToFire, firstFireDelay = 0.5f, weaponSound = sound, burst = new Burst { number = 1, time = 0.1f } };
        }).ToArray();
    }

    static void Prefabs()
    {
        // A player doesn't collide with its own bullets, enemies don't collide with enemy bullets,
        // and bullets don't collide with each other. Enemies don't collide with each other either.
        // Because asteroids and bosses share EnemyLayer, these rules cover them too.
        Physics2D.IgnoreLayerCollision(PlayerLayer, PlayerBulletLayer);
        Physics2D.IgnoreLayerCollision(EnemyLayer, EnemyBulletLayer);
        Physics2D.IgnoreLayerCollision(PlayerBulletLayer, EnemyBulletLayer);
        Physics2D.IgnoreLayerCollision(EnemyLayer, EnemyLayer);
        // The hit effect is shared by both bullet kinds, is registered without a path and has
        // sound off.
        GameObject hit = Prefab(null, "HitExplosion", true);
        hit.AddComponent<ExplosionHandler>().noSound = true;
        hit.AddComponent<Animator>();
        GameObject playerBullet = Bullet("PlayerBullet", PlayerBulletLayer, 10, hit);
        GameObject enemyBullet = Bullet("EnemyBullet", EnemyBulletLayer, 5, hit);
        // Six explosion prefabs, Explosion1 to Explosion6, are registered by path and share the
        // same sound.
        for (int i = 1; i <= 6; i++) Explosion("Prefabs/Explosions/Explosion" + i, "Explosion" + i, true, ExplosionSound.Explosion0);
        GameObject playerExplosion = Explosion(null, "PlayerExplosion", false, ExplosionSound.ExplosionPlayer);

        foreach (SpaceshipType type in Enum.GetValues(typeof(SpaceshipType)))
        {
            // One active player ship per SpaceshipType, registered under a path built from the
            // type's name and placed at y -3.5.
            GameObject ship = Body("Prefabs/Player Spaceships/" + type, type.ToString(), "Player", PlayerLayer, 0.6f, 0.8f, true);
            ship.transform.position = new Vector3(0, -3.5f);
            Spaceship stats = new Spaceship(type);
            SpaceshipController controller = ship.AddComponent<SpaceshipController>();
            controller.MaxHP = (int)stats.HitPoints;
            controller.movementSpeed = stats.MovementSpeed;
            controller.explosion = playerExplosion;
            Cannon[] cannons = Cannons(ship, 3, playerBullet, 0, WeaponSound.WeaponPlayerPawn, 0.3f);
            // The enum value picks the fire component: even values (0, 2, ...) get one
            // synchronized sequence of all three cannons, odd values (1, 3, ...) fire the cannons
            // independently.
            if ((int)type % 2 == 0) ship.AddComponent<PlayerFireSync>().sequences = new[] { new Sequence { cannons = cannons, timeToFire = 0.3f, weaponSound = WeaponSound.WeaponPlayerPawn } };
            else ship.AddComponent<PlayerFireAsync>().cannons = cannons;
        }

        enemyPrefabs = Enum.GetValues(typeof(EnemyType)).Cast<EnemyType>().Select(type =>
        {
            Enemy stats = new Enemy(type);
            // Every type at or below SpaceJunk in the enum becomes an asteroid, so this depends on
            // the enum's order. SmallAsteroid and LargeAsteroid get their own sounds; anything
            // else in that range gets the junk sound.
            if (type <= EnemyType.SpaceJunk)
            {
                GameObject rock = Body(null, type.ToString(), "Asteroid", EnemyLayer, 0.8f, 0.8f, false);
                AsteroidController asteroid = rock.AddComponent<AsteroidController>();
                asteroid.enemyType = type;
                asteroid.movementSpeedRange = new Vector2(1.5f, 2.5f);
                asteroid.maxHP = stats.HitPoints;
                asteroid.points = stats.Points;
                asteroid.dmgOnContact = stats.DmgOnContact;
                asteroid.animator = rock.AddComponent<Animator>();
                ExplosionSound sound = type == EnemyType.SmallAsteroid ? ExplosionSound.ExplosionSmallAsteroid : type == EnemyType.LargeAsteroid ? ExplosionSound.ExplosionLargeAsteroid : ExplosionSound.ExplosionJunk;
                // Each asteroid type gets its own inactive explosion prefab, not registered by
                // path.
                asteroid.explosionPrefab = Explosion(null, type + "Explosion", false, sound);
                return rock;
            }
            GameObject ship = Body(null, type.ToString(), "Enemy", EnemyLayer, 1, 1, false);
            EnemyController enemy = ship.AddComponent<EnemyController>();
            enemy.enemyType = type;
            // The stat is divided by ten: a MovementSpeed of 20 gives 2.
            enemy.movementSpeed = stats.MovementSpeed / 10f;
            enemy.maxHP = stats.HitPoints;
            enemy.points = stats.Points;
            enemy.dmgOnContact = stats.DmgOnContact;
            enemy.movementDispersion = 0.5f;
            enemy.changeDirectionInterval = 1;
            enemy.explosionScale = 1;
            Cannon[] cannons = Cannons(ship, stats.NumberOfCannons, enemyBullet, 180, WeaponSound.WeaponSolyanPawn, 2);
            // Types at or above Dagger in the enum fire all their cannons as one sequence every 2;
            // the others fire each cannon separately.
            if (type >= EnemyType.Dagger) ship.AddComponent<EnemyFireSync>().sequences = new[] { new Sequence { cannons = cannons, timeToFire = 2, weaponSound = WeaponSound.WeaponEAHPawn } };
            else ship.AddComponent<EnemyFireAsync>().cannons = cannons;
            return ship;
        }).ToArray();

        foreach (BossType type in Enum.GetValues(typeof(BossType)))
        {
            // One active prefab per BossType; every boss gets the same stats and a 2.4 by 1.6 box.
            GameObject body = Body("Prefabs/Enemies/Boss_" + type, "Boss_" + type, "Boss", EnemyLayer, 2.4f, 1.6f, true);
            BossController boss = body.AddComponent<BossController>();
            boss.movementSpeed = 1;
            boss.maxHP = 300;
            boss.points = 1000;
            boss.yMin = 2.5f;
            boss.xMax = 1.2f;
            boss.movementDispersion = 1;
            boss.dispersionRange = new Vector2(0.3f, 0.8f);
            boss.changeDirectionInterval = 2;
            boss.explosionScale = 2;
            SequenceController sequences = body.AddComponent<SequenceController>();
            // The boss carries two EnemyFireAsync components, told apart only by the seq1 and seq2
            // fields. seq2 starts disabled. Both sets of cannons are children of the same body,
            // five "Cannon" objects in all.
            sequences.seq1 = body.AddComponent<EnemyFireAsync>();
            sequences.seq1.cannons = Cannons(body, 3, enemyBullet, 180, WeaponSound.WeaponSolyanBoss, 1);
            sequences.seq2 = body.AddComponent<EnemyFireAsync>();
            sequences.seq2.cannons = Cannons(body, 2, enemyBullet, 180, WeaponSound.WeaponSolyanTactical, 0.5f);
            sequences.seq2.enabled = false;
            sequences.seq1Timer = sequences.seq2Timer = 4;
        }

        foreach (string name in new[] { "Level1", "Level2", "Level3,4,7,9", "Level5,8", "Level6,11,25", "Level10,13,14" })
        {
            // The names are used as they stand, both in the registered path and as the object
            // name.
            GameObject background = Prefab("Prefabs/Level Backgrounds/" + name, name, true);
            BackgroundElementMovementHandler movement = background.AddComponent<BackgroundElementMovementHandler>();
            // The background drifts down 0.05 per second for 60 seconds, 3 units in all.
            movement.transformPerSecond = new Vector2(0, -0.05f);
            movement.transformDuration = 60;
            // The "Stars" child carries both the change-over-time component and its
            // ParticleSystem.
            ParticleSystemChangeOverTime particles = Add<ParticleSystemChangeOverTime>("Stars", background);
            particles.gameObject.AddComponent<ParticleSystem>();
            particles.emissionIncDuration = 10;
            particles.emissionIncAmount = 1;
        }
    }
    #endregion
}
