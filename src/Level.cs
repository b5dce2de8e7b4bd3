/// <summary>
/// Builds the fixed settings of one numbered stage from a hard-coded table. The constructor
/// switches on the id and fills in the enemy mix, wave size, spawn and wave timing, starting ship,
/// and flags for late dialogue, ship unlocking and bosses. The get-only properties at the bottom
/// return those fields unchanged. Ids 1 through 30 each have a case. Any other id leaves every
/// field except the id at its C# default: the enemy array is null and all counts and timings are
/// zero. Nothing is reassigned after construction, so a Level keeps describing the same stage for
/// its whole lifetime.
/// </summary>
public class Level {
    /// <summary>
    /// Holds the value passed to the constructor, even when that value matches no case.
    /// </summary>
    private int _id;
    private int _levelDuration;
    /// <summary>
    /// Wave interval in seconds. It is 0.0 in most cases; the nonzero values are 1.0 (levels 5 and
    /// 30), 2.0 (level 1), 3.0 (level 19), 4.0 (levels 6 and 22) and 5.0 (level 21).
    /// </summary>
    private float _secondsBetweenWaves;
    /// <summary>
    /// Spawn interval in seconds, ranging from 0.25 (level 30) up to 2.0 (levels 4 and 11). It
    /// tends to shrink as the id rises but not steadily; for example, level 10 uses 1.4 after level
    /// 9's 1.0.
    /// </summary>
    private float _secondsBetweenSpawns;
    /// <summary>
    /// Ranges from 7 (levels 1 and 4) to 16 (levels 26, 29 and 30) across the table.
    /// </summary>
    private int _waveSize;

    /// <summary>
    /// Holds one entry per EnemyType in the level, each pairing an integer with a type. No case
    /// lists the same type twice, and lengths run from 2 (level 30) to 5.
    /// </summary>
    private Enemies[] _enemiesOfType;

    /// <summary>
    /// Every case from 1 to 30 assigns this, so it stays at the enum's default only for an unknown
    /// id.
    /// </summary>
    private SpaceshipType _defaultSpaceship;
    
    /// <summary>
    /// Is switched on only by levels 5, 6, 8, 9, 11, 15, 18, 20, 22 through 25, and 27 through 30.
    /// </summary>
    private bool _lateDialogue;
    
    /// <summary>
    /// Is true only for levels 3, 9, 17, 25 and 30. In each of those cases the unlocked ship equals
    /// the default ship set in the same case.
    /// </summary>
    private bool _isUnlockingShip;
    /// <summary>
    /// Is assigned only alongside _isUnlockingShip; other levels leave it at the enum's default
    /// value, so read it together with that flag.
    /// </summary>
    private SpaceshipType _unlockedSpaceship;

    /// <summary>
    /// Is set by ten cases: 4, 7, 10, 16, 20, 23, 24, 27, 28 and 29.
    /// </summary>
    private bool _isBoss;
    /// <summary>
    /// Is 1 for most boss levels and 2 for levels 20, 23 and 24. It is 0 on every other level
    /// because nothing assigns it there.
    /// </summary>
    private int _bossCount;
    /// <summary>
    /// Hades, Pluto and Nova each appear twice, first with a count of 1 and later with 2. Titan,
    /// Venom, Ragnarok and Ultima appear once each.
    /// </summary>
    private BossType _bossType;

    /// <summary>
    /// Fills the fields for the given id from the switch below. An id outside 1 to 30 reaches the
    /// empty default branch and raises no exception.
    /// </summary>
    public Level(int id) {
        _id = id;
        // Is cleared explicitly before the switch, so only cases that enable it change it. The
        // other flags rely on the C# default of false instead.
        _lateDialogue = false;
        // Each case allocates a new array, so two Level objects built with the same id never share
        // one enemy list.
        switch (id) {
            // Level 1 sets only the core fields. Its 2.0-second wave interval is the only nonzero
            // one before level 5.
            case 1:
                _enemiesOfType = new [] {
                    new Enemies(25, EnemyType.SmallAsteroid),
                    new Enemies(25, EnemyType.LargeAsteroid),
                    new Enemies(15, EnemyType.SpaceJunk)
                };
                _waveSize = 7;
                _secondsBetweenSpawns = 1.5f;
                _secondsBetweenWaves = 2.0f;

                _defaultSpaceship = SpaceshipType.Skyhawk;
                
                break;
            case 2:
                _enemiesOfType = new [] {
                    new Enemies(40, EnemyType.SmallAsteroid), 
                    new Enemies(30, EnemyType.LargeAsteroid), 
                    new Enemies(10, EnemyType.Deluge),
                    new Enemies(3, EnemyType.Hurricane)
                };
                _waveSize = 8;
                _secondsBetweenSpawns = 1.5f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Skyhawk;
                
                break;
            case 3:
                _enemiesOfType = new [] {
                    new Enemies(15, EnemyType.SmallAsteroid), 
                    new Enemies(15, EnemyType.LargeAsteroid), 
                    new Enemies(15, EnemyType.SpaceJunk),
                    new Enemies(40, EnemyType.Deluge),
                    new Enemies(10, EnemyType.Hurricane)
                };
                _waveSize = 8;
                _secondsBetweenSpawns = 1.5f;
                _secondsBetweenWaves = 0.0f;
                
                // This is the first ship unlock: default and unlocked ship are both Viper. Levels
                // 9, 17, 25 and 30 repeat the pattern with the ship each one unlocks.
                _defaultSpaceship = SpaceshipType.Viper;
                _isUnlockingShip = true;
                _unlockedSpaceship = SpaceshipType.Viper;
                
                break;
            case 4:
                _enemiesOfType = new [] {
                    new Enemies(15, EnemyType.SpaceJunk), 
                    new Enemies(20, EnemyType.Deluge),
                    new Enemies(15, EnemyType.Hurricane),
                    new Enemies(20, EnemyType.Typhoon),
                };
                _waveSize = 7;
                _secondsBetweenSpawns = 2.0f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Viper;
                // This is the first boss level. A boss case sets _isBoss, _bossCount and _bossType
                // together; a boss case that left out the last two would keep a count of 0 and the
                // enum's default boss.
                _isBoss = true;
                _bossCount = 1;
                _bossType = BossType.Hades;
                
                break;
            case 5:
                _enemiesOfType = new [] {
                    new Enemies(40, EnemyType.SmallAsteroid), 
                    new Enemies(40, EnemyType.LargeAsteroid), 
                    new Enemies(20, EnemyType.Deluge),
                    new Enemies(30, EnemyType.Hurricane),
                };
                _waveSize = 10;
                _secondsBetweenSpawns = 1.0f;
                _secondsBetweenWaves = 1.0f;
                
                _defaultSpaceship = SpaceshipType.Viper;
                // Level 5 is the first case to turn on late dialogue. Cases without this line keep
                // it false because the constructor cleared it above.
                _lateDialogue = true;
                
                break;
            case 6:
                _enemiesOfType = new [] {
                    new Enemies(15, EnemyType.Deluge),
                    new Enemies(20, EnemyType.Hurricane),
                    new Enemies(40, EnemyType.Typhoon),
                    new Enemies(20, EnemyType.Cyclone)
                };
                _waveSize = 8;
                _secondsBetweenSpawns = 1.0f;
                // Pairs a 4.0-second wave interval with a 1.0-second spawn interval; most later
                // cases set the wave interval to 0.0.
                _secondsBetweenWaves = 4.0f;
                
                _defaultSpaceship = SpaceshipType.Viper;
                _lateDialogue = true;
                
                break;
            case 7:
                _enemiesOfType = new [] {
                    new Enemies(10, EnemyType.Deluge),
                    new Enemies(15, EnemyType.Hurricane),
                    new Enemies(20, EnemyType.Typhoon),
                    new Enemies(30, EnemyType.Cyclone)
                };
                _waveSize = 10;
                _secondsBetweenSpawns = 1.5f;
                _secondsBetweenWaves = 0.0f;
                
                _isBoss = true;
                _bossCount = 1;
                _bossType = BossType.Pluto;
                
                // Level 7 already defaults to Eagle, while case 9 is the one that marks Eagle as
                // unlocked. Here the boss fields come before the ship; order inside a case has no
                // effect because each line sets a different field.
                _defaultSpaceship = SpaceshipType.Eagle;
                
                break;
            case 8:
                _enemiesOfType = new [] {
                    new Enemies(20, EnemyType.SmallAsteroid), 
                    new Enemies(25, EnemyType.LargeAsteroid), 
                    new Enemies(50, EnemyType.SpaceJunk),
                    new Enemies(20, EnemyType.Cyclone),
                    new Enemies(20, EnemyType.Hurricane)
                };
                _waveSize = 12;
                _secondsBetweenSpawns = 1.0f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Eagle;
                _lateDialogue = true;
                
                break;
            case 9:
                _enemiesOfType = new [] {
                    new Enemies(65, EnemyType.SpaceJunk),
                    new Enemies(15, EnemyType.Hurricane),
                    new Enemies(15, EnemyType.Typhoon),
                    new Enemies(25, EnemyType.Cyclone), 
                    new Enemies(25, EnemyType.Firestorm)
                };
                _waveSize = 10;
                _secondsBetweenSpawns = 1.0f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Eagle;
                _isUnlockingShip = true;
                _unlockedSpaceship = SpaceshipType.Eagle;
                _lateDialogue = true;
                
                break;
            case 10:
                _enemiesOfType = new [] {
                    new Enemies(40, EnemyType.SmallAsteroid), 
                    new Enemies(40, EnemyType.LargeAsteroid), 
                    new Enemies(40, EnemyType.SpaceJunk)
                };
                _waveSize = 12;
                _secondsBetweenSpawns = 1.4f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Skyhawk;
                
                _isBoss = true;
                _bossCount = 1;
                _bossType = BossType.Nova;
                
                break;
            case 11:
                _enemiesOfType = new [] {
                    new Enemies(10, EnemyType.Deluge),
                    new Enemies(15, EnemyType.Hurricane),
                    new Enemies(15, EnemyType.Typhoon),
                    new Enemies(15, EnemyType.Cyclone), 
                    new Enemies(10, EnemyType.Firestorm)
                };
                _waveSize = 10;
                _secondsBetweenSpawns = 2.0f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Skyhawk;
                _lateDialogue = true;
                
                break;
            case 12:
                _enemiesOfType = new [] {
                    new Enemies(30, EnemyType.SmallAsteroid), 
                    new Enemies(30, EnemyType.LargeAsteroid), 
                    new Enemies(30, EnemyType.Deluge),
                    new Enemies(60, EnemyType.Hurricane)
                };
                _waveSize = 12;
                // The 0.85-second spawn interval is reused by levels 16, 17 and 25.
                _secondsBetweenSpawns = 0.85f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Eagle;
                
                break;
            case 13:
                // This is the first case to include Rapier. Dagger first appears at level 14,
                // Chakram at 15, Katana, Stilleto and Trebuchet at 23, and Maelstrom at 28.
                _enemiesOfType = new [] {
                    new Enemies(30, EnemyType.SmallAsteroid), 
                    new Enemies(50, EnemyType.LargeAsteroid), 
                    new Enemies(30, EnemyType.SpaceJunk),
                    new Enemies(50, EnemyType.Rapier)
                };
                _waveSize = 13;
                _secondsBetweenSpawns = 1.0f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Viper;
                
                break;
            case 14:
                _enemiesOfType = new [] {
                    new Enemies(30, EnemyType.SmallAsteroid), 
                    new Enemies(20, EnemyType.LargeAsteroid), 
                    new Enemies(10, EnemyType.SpaceJunk),
                    new Enemies(60, EnemyType.Dagger), 
                    new Enemies(40, EnemyType.Rapier)
                };
                _waveSize = 13;
                _secondsBetweenSpawns = 0.9f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Viper;
                
                break;
            case 15:
                _enemiesOfType = new [] {
                    new Enemies(30, EnemyType.SmallAsteroid), 
                    new Enemies(30, EnemyType.LargeAsteroid), 
                    new Enemies(30, EnemyType.Rapier),
                    new Enemies(50, EnemyType.Dagger), 
                    new Enemies(20, EnemyType.Chakram)
                };
                _waveSize = 12;
                _secondsBetweenSpawns = 0.9f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Viper;
                _lateDialogue = true;
                
                break;
            case 16:
                _enemiesOfType = new [] {
                    new Enemies(20, EnemyType.SmallAsteroid), 
                    new Enemies(20, EnemyType.Hurricane), 
                    new Enemies(20, EnemyType.Typhoon),
                    new Enemies(20, EnemyType.Cyclone),
                    new Enemies(20, EnemyType.Firestorm)
                };
                _waveSize = 12;
                _secondsBetweenSpawns = 0.85f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Eagle;
                
                _isBoss = true;
                _bossCount = 1;
                _bossType = BossType.Titan;
                
                break;
            case 17:
                _enemiesOfType = new [] {
                    new Enemies(30, EnemyType.SmallAsteroid), 
                    new Enemies(25, EnemyType.LargeAsteroid), 
                    new Enemies(20, EnemyType.SpaceJunk),
                    new Enemies(35, EnemyType.Dagger), 
                    new Enemies(40, EnemyType.Chakram)
                };
                _waveSize = 12;
                _secondsBetweenSpawns = 0.85f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Raptor;
                _isUnlockingShip = true;
                _unlockedSpaceship = SpaceshipType.Raptor;
                
                break;
            case 18:
                _enemiesOfType = new [] {
                    new Enemies(25, EnemyType.SmallAsteroid), 
                    new Enemies(15, EnemyType.LargeAsteroid), 
                    new Enemies(60, EnemyType.Dagger),
                    new Enemies(30, EnemyType.Chakram), 
                    new Enemies(40, EnemyType.Rapier)
                };
                _waveSize = 12;
                _secondsBetweenSpawns = 0.8f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Raptor;
                _lateDialogue = true;
                
                break;
            case 19:
                _enemiesOfType = new [] {
                    new Enemies(50, EnemyType.SmallAsteroid),
                    new Enemies(50, EnemyType.Hurricane),
                    new Enemies(50, EnemyType.Typhoon),
                    new Enemies(50, EnemyType.Cyclone)
                };
                _waveSize = 10;
                // Pairs a 0.3-second spawn interval with a 3.0-second wave interval. Levels 21 and
                // 22 use the same 0.3 with 5.0 and 4.0 seconds.
                _secondsBetweenSpawns = 0.3f;
                _secondsBetweenWaves = 3.0f;
                
                _defaultSpaceship = SpaceshipType.Raptor;
                
                break;
            case 20:
                _enemiesOfType = new [] {
                    new Enemies(25, EnemyType.SpaceJunk), 
                    new Enemies(25, EnemyType.Deluge), 
                    new Enemies(30, EnemyType.Hurricane),
                    new Enemies(30, EnemyType.Dagger), 
                    new Enemies(20, EnemyType.Chakram)
                };
                _waveSize = 14;
                _secondsBetweenSpawns = 0.9f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Raptor;
                
                _isBoss = true;
                // Level 20 brings Hades back with a count of 2, after a single Hades at level 4.
                _bossCount = 2;
                _bossType = BossType.Hades;
                _lateDialogue = true;
                
                break;
            case 21:
                _enemiesOfType = new [] {
                    new Enemies(35, EnemyType.SmallAsteroid), 
                    new Enemies(35, EnemyType.LargeAsteroid), 
                    new Enemies(45, EnemyType.Dagger),
                    new Enemies(45, EnemyType.Rapier)
                };
                _waveSize = 15;
                _secondsBetweenSpawns = 0.3f;
                _secondsBetweenWaves = 5.0f;
                
                // Levels 21 through 24 already default to Phoenix, which case 25 is the one to
                // unlock.
                _defaultSpaceship = SpaceshipType.Phoenix;
                
                break;
            case 22:
                _enemiesOfType = new [] {
                    new Enemies(70, EnemyType.Dagger),
                    new Enemies(50, EnemyType.Chakram), 
                    new Enemies(50, EnemyType.Rapier)
                };
                _waveSize = 11;
                _secondsBetweenSpawns = 0.3f;
                _secondsBetweenWaves = 4.0f;
                
                _defaultSpaceship = SpaceshipType.Phoenix;
                _lateDialogue = true;
                
                break;
            case 23:
                _enemiesOfType = new [] {
                    new Enemies(40, EnemyType.Rapier), 
                    new Enemies(30, EnemyType.Katana), 
                    new Enemies(20, EnemyType.Stilleto),
                    new Enemies(10, EnemyType.Trebuchet)
                };
                _waveSize = 10;
                _secondsBetweenSpawns = 1f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Phoenix;
                
                _isBoss = true;
                _bossCount = 2;
                _bossType = BossType.Nova;
                _lateDialogue = true;
                break;
            case 24:
                _enemiesOfType = new [] {
                    new Enemies(25, EnemyType.Hurricane), 
                    new Enemies(25, EnemyType.Typhoon), 
                    new Enemies(25, EnemyType.Cyclone),
                    new Enemies(25, EnemyType.Firestorm)
                };
                _waveSize = 10;
                _secondsBetweenSpawns = 1f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Phoenix;
                
                _isBoss = true;
                _bossCount = 2;
                _bossType = BossType.Pluto;
                _lateDialogue = true;
                
                break;
            case 25:
                _enemiesOfType = new [] {
                    new Enemies(40, EnemyType.Typhoon), 
                    new Enemies(35, EnemyType.Cyclone), 
                    new Enemies(45, EnemyType.Rapier),
                    new Enemies(45, EnemyType.Katana), 
                    new Enemies(40, EnemyType.Stilleto)
                };
                _waveSize = 12;
                _secondsBetweenSpawns = 0.85f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Phoenix;
                _isUnlockingShip = true;
                _unlockedSpaceship = SpaceshipType.Phoenix;
                _lateDialogue = true;
                
                break;
            case 26:
                _enemiesOfType = new [] {
                    new Enemies(100, EnemyType.SmallAsteroid),
                    new Enemies(100, EnemyType.LargeAsteroid),
                    new Enemies(25, EnemyType.Deluge),
                    new Enemies(50, EnemyType.SpaceJunk), 
                    new Enemies(25, EnemyType.Dagger)
                };
                // Level 26 first reaches the largest wave size of 16 and is the first case to
                // default to Battleship, four levels before case 30 unlocks it.
                _waveSize = 16;
                _secondsBetweenSpawns = 0.5f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Battleship;
                
                break;
            case 27:
                _enemiesOfType = new [] {
                    new Enemies(30, EnemyType.Typhoon),
                    new Enemies(30, EnemyType.Cyclone), 
                    new Enemies(30, EnemyType.Dagger),
                    new Enemies(30, EnemyType.Chakram), 
                    new Enemies(30, EnemyType.Rapier)
                };
                _waveSize = 14;
                _secondsBetweenSpawns = 0.8f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Battleship;
                _isBoss = true;
                _bossCount = 1;
                _bossType = BossType.Venom;
                _lateDialogue = true;
                
                break;
            case 28:
                _enemiesOfType = new [] {
                    new Enemies(30, EnemyType.Firestorm),
                    new Enemies(20, EnemyType.Maelstrom), 
                    new Enemies(30, EnemyType.Chakram),
                    new Enemies(30, EnemyType.Rapier), 
                    new Enemies(35, EnemyType.Katana)
                };
                _waveSize = 12;
                _secondsBetweenSpawns = 0.9f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Battleship;
                _isBoss = true;
                _bossCount = 1;
                _bossType = BossType.Ragnarok;
                _lateDialogue = true;
                
                break;
            case 29:
                _enemiesOfType = new [] {
                    new Enemies(30, EnemyType.Typhoon),
                    new Enemies(30, EnemyType.Maelstrom), 
                    new Enemies(30, EnemyType.Katana),
                    new Enemies(30, EnemyType.Stilleto), 
                    new Enemies(30, EnemyType.Trebuchet)
                };
                _waveSize = 16;
                _secondsBetweenSpawns = 1f;
                _secondsBetweenWaves = 0.0f;
                
                _defaultSpaceship = SpaceshipType.Battleship;
                _lateDialogue = true;
                
                _isBoss = true;
                _bossCount = 1;
                // Ultima is assigned only in this case.
                _bossType = BossType.Ultima;
                break;
            case 30:
                // Level 30 has just two enemy entries, 150 each.
                _enemiesOfType = new [] {
                    new Enemies(150, EnemyType.Deluge),
                    new Enemies(150, EnemyType.Dagger)
                };
                _waveSize = 16;
                // At 0.25 seconds, this is the shortest spawn interval in the table.
                _secondsBetweenSpawns = 0.25f;
                _secondsBetweenWaves = 1.0f;
                
                _defaultSpaceship = SpaceshipType.Battleship;
                _isUnlockingShip = true;
                _unlockedSpaceship = SpaceshipType.Battleship;
                _lateDialogue = true;
                
                break;
            // On an unknown id, iterating EnemiesOfType throws a NullReferenceException because
            // the array is never created.
            default:
                break;
        }
        
    }

    /// <summary>
    /// The properties below are get-only and return the fields directly, so a Level cannot be
    /// reconfigured through them.
    /// </summary>
    public int Id => _id;

    public int LevelDuration => _levelDuration;

    public float SecondsBetweenWaves => _secondsBetweenWaves;

    public float SecondsBetweenSpawns => _secondsBetweenSpawns;

    public int WaveSize => _waveSize;

    /// <summary>
    /// Returns the internal array itself rather than a copy. Assigning into an element of the
    /// result changes this Level's data for every later reader.
    /// </summary>
    public Enemies[] EnemiesOfType => _enemiesOfType;

    public SpaceshipType DefaultSpaceship => _defaultSpaceship;

    public bool LateDialogue => _lateDialogue;

    public bool IsUnlockingShip => _isUnlockingShip;

    /// <summary>
    /// Read this together with IsUnlockingShip; on levels that unlock nothing it holds the enum's
    /// default value.
    /// </summary>
    public SpaceshipType UnlockedSpaceship => _unlockedSpaceship;

    public bool IsBoss => _isBoss;

    /// <summary>
    /// Is zero whenever IsBoss is false.
    /// </summary>
    public int BossCount => _bossCount;

    /// <summary>
    /// Holds the enum's default value on non-boss levels.
    /// </summary>
    public BossType BossType => _bossType;
}
