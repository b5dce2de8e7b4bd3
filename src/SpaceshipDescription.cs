/*
 * Supplies the display text for one spaceship type: a stats table and a longer description, both
 * chosen by the constructor's switch and read back through getters. The stats string has two
 * lines: a header naming HP, Cannons and DPS, and a row of values lined up with spaces. Each
 * SpaceshipType member has a case; a value outside the enum matches none and leaves both strings
 * null.
 */
using UnityEngine;

public class SpaceshipDescription
{
    private string _description;
    private string _stats;

    public SpaceshipDescription(SpaceshipType spaceship)
    {
        switch (spaceship)
        {
            // Cases follow the declaration order of SpaceshipType, from Skyhawk to Battleship.
            case SpaceshipType.Skyhawk:
                // The newline splits the header from the values; alignment relies on spaces, so
                // the columns line up best in a monospaced font.
                _stats = "HP     Cannons     DPS \n30            3             24";
                _description = "The Skyhawk is a lightweight and lightly armed scout. This highly maneuverable ship is good for short-range reconnaissance missions. It is very similar to fly as Liberterran training spaceships. Skyhawks are often used in large numbers to swarm the enemy.";
                break;

            case SpaceshipType.Viper:
                _stats = "HP     Cannons     DPS \n50            3             30";
                _description = "Fast and lightly armored, the Viper is good for medium-range reconnaissance missions. It first saw use during the Second Mineral War and was highly regarded by Liberterran pilots. What it lacks in firepower it makes up in maneuverability.";
                break;

            case SpaceshipType.Eagle:
                _stats = "HP     Cannons     DPS \n70            4             42";
                _description = "Armed with a broader range of weapons, the Eagle was the standard Liberterran fighter for space combat for two decades. The Eagle is best suited for escort missions and multi-role space combat.";
                break;

            case SpaceshipType.Raptor:
                _stats = "HP     Cannons     DPS \n90            4             53";
                _description = "A long-range fighter, the Raptor is able to concentrate a large amount of firepower directly in front of the ship. It first saw use during the opening stages of the Third Mineral War. It also performs well as a scout.";
                break;

            case SpaceshipType.Phoenix:
                _stats = " HP     Cannons     DPS \n120            5             74";
                _description = "Named the Phoenix because this ship's research and development program was initially cancelled after the First Mineral War ended, but was resurrected halfway through the Second Mineral War. This fighter-bomber is best for deep strike and interdiction missions.";
                break;

            case SpaceshipType.Battleship:
                _stats = " HP     Cannons     DPS \n150            5             85";
                _description = "Developed by VEIL during the latter half of the Third Mineral War, the Battleship was designed to deliver massive firepower in multiple directions while being able to absorb large amounts of damage. What it lacks in maneuverability it makes up in firepower and armor. Designed for deep strike missions.";
                break;
        }
    }

    public string Description { get { return _description; } }

    /// <summary>
    /// Stats are literal text here, independent of Spaceship, so changing hit points in Spaceship
    /// does not change what this shows.
    /// </summary>
    public string Stats { get { return _stats; } }
}
