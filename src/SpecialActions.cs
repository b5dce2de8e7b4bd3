/// <summary>
/// Dialogue script commands; the enter names carry the speaker, so each new speaker needs its own
/// value.
/// </summary>
public enum SpecialActions
{
    /// <summary>
    /// Prefix for the scene title
    /// First: scene.title text
    /// </summary>
	title,

    /// <summary>
    /// Hardcoded pretext for the entire chapter, if any
    /// First Line: scene.pretext text           
    /// </summary>
    pretext,

    /// <summary>
    /// Switches the dialogue to a new location.
    /// </summary>
    newlocation,

    /// <summary>
    /// Triggered when speaker enters the scene 
    /// First: speaker's name           
    /// </summary>
    enter_Cyllis,

    /// <summary>
    /// Triggered when speaker enters the scene 
    /// First: speaker's name           
    /// </summary>
    enter_Kiera,

    /// <summary>
    /// Triggered when speaker enters the scene 
    /// First: speaker's name           
    /// </summary>
    enter_Calumnio,

    /// <summary>
    /// Triggered when speaker leaves the scene 
    /// First: speaker's name           
    /// </summary>
    exit
}
