/*
 * Plays a random ambient clip at quarter volume every 2 to 7 seconds by default, and stays silent
 * while a minigame runs.
 */
using UnityEngine;

public class AmbientAudioManager : MonoBehaviour
{
    public float ambientBlipMinTime = 2.0f;
    public float ambientBlipMaxTime = 7.0f;
    public AudioClip[] ambientBlips;
    private float nextBlipTime;
    private AudioSource source;

    void Awake()
    {
        source = GetComponent<AudioSource>();
        nextBlipTime = Time.time + Random.Range(this.ambientBlipMinTime, this.ambientBlipMaxTime);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time >= nextBlipTime)
        {
            if (!MinigameController.inst.isRunning)
            {
                source.PlayOneShot(ambientBlips[Random.Range(0, ambientBlips.Length)], 0.25f);
            }
            // The next blip is rescheduled even when this one is skipped, so a minigame drops
            // blips instead of saving one for afterwards.
            nextBlipTime = Time.time + Random.Range(ambientBlipMinTime, ambientBlipMaxTime);
        }
    }
}
