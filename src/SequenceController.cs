using UnityEngine;
using System.Collections;

/// <summary>
/// Runs two enemy fire sequences independently, each waiting its own delay and then flipping its
/// enabled state every fixed interval.
/// </summary>
public class SequenceController : MonoBehaviour
{
    /// <summary>
    /// First sequence
    /// </summary>
    public EnemyFireAsync seq1;
    public float seq1Timer;
    public float seq1Delay;

    /// <summary>
    /// Second sequence
    /// </summary>
    public EnemyFireAsync seq2;
    public float seq2Timer;
    public float seq2Delay;

    // Use this for initialization
    void Start()
    {
        /// First sequence
        StartCoroutine(SequenceSwitcher(seq1, seq1Timer, seq1Delay));

        /// Second sequence
        StartCoroutine(SequenceSwitcher(seq2, seq2Timer, seq2Delay));
    }

    /// <summary>
    /// Switches sequences on and off
    /// </summary>
    /// <param name="seq">Sequence to be switched on</param>
    /// <param name="time">Time running the sequence on/off</param>
    /// <param name="delay">Delay before first sequence start</param>
    private IEnumerator SequenceSwitcher(EnemyFireAsync seq, float time, float delay)
    {
        // The first toggle happens at delay + time, not at delay; e.g. delay 2 and time 5 flips
        // first at 7 seconds, then at 12, 17 and so on.
        yield return new WaitForSeconds(delay);
        while (true)
        {
            yield return new WaitForSeconds(time);
            // This flips the current state, so a sequence enabled in the scene goes off first and
            // one disabled goes on first.
            seq.enabled = !seq.enabled;
        }
    }
}
