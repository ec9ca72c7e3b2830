/*
 * Radio whose music is paused at random intervals while a static clip plays at the same volume; it
 * then resumes and schedules the next burst through Invoke. Interacting steps a shared volume
 * level through the volumes array for both sources.
 */
using UnityEngine;

public class Radio : MonoBehaviour, IInteractable
{
    [SerializeField] private AudioSource sourceRadio;
    [SerializeField] private AudioSource sourceStatic;

    [SerializeField] private float[] volumes = {0.01f, 0.3f, 1.0f};
    [SerializeField] private float randomStaticMin = 40;
    [SerializeField] private float randomStaticMax = 150;
    
    private int volumeLevel;
    
    // Start is called before the first frame update
    private void Start()
    {
        sourceRadio.Play();
        volumeLevel = 0;

        sourceRadio.volume = volumes[volumeLevel];
        sourceStatic.volume = volumes[volumeLevel];

        Invoke(nameof(PlayRandomStatic), Random.Range(randomStaticMin, randomStaticMax));
    }

    public void Interact()
    {
        volumeLevel--;
        // Mathf.Repeat wraps the decrement: from level 0 with three volumes it goes to 2, so
        // presses cycle 0, 2, 1, 0 and jump from quietest to loudest.
        volumeLevel = (int)Mathf.Repeat(volumeLevel, volumes.Length);
        Debug.Log(volumeLevel);
        sourceRadio.volume = volumes[volumeLevel];
        sourceStatic.volume = volumes[volumeLevel];
    }
    
    private void PlayRandomStatic()
    {
        sourceStatic.Play();
        sourceStatic.volume = sourceRadio.volume;
        sourceRadio.Pause();
        // The radio resumes after one play of the static clip, and UnPauseRadio schedules the next
        // burst, so the two methods keep alternating.
        Invoke(nameof(UnPauseRadio), sourceStatic.clip.length);
    }

    private void UnPauseRadio()
    {
        sourceStatic.Stop();
        sourceRadio.UnPause();
        Invoke(nameof(PlayRandomStatic), Random.Range(randomStaticMin, randomStaticMax));
    }
}
