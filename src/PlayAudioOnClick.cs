/*
 * Plays the assigned AudioSource whenever the Button on the same GameObject is clicked, and does
 * nothing when no AudioSource is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayAudioOnClick : MonoBehaviour
{
    public AudioSource audioSource;

    void Start()
    {
        // Привязываем метод PlayAudio к событию нажатия кнопки
        GetComponent<Button>().onClick.AddListener(PlayAudio);
    }

    void PlayAudio()
    {
        if (audioSource != null)
        {
            audioSource.Play();
        }
    }
}
