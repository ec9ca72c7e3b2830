/*
 * Elapsed-time display. While the timer is started, Update adds frame time and writes whole
 * minutes and seconds as mm:ss. StartTimer shows the board and restarts from zero, StopTimer
 * pauses and returns whole seconds, ResumeTimer continues from the kept value, and HideTimer hides
 * the board.
 */
using System;
using TMPro;
using UnityEngine;

public class Timer : MonoBehaviour
{
    [SerializeField] private GameObject TimerBoard;
    [SerializeField] private TextMeshProUGUI text;
    
    private bool started;

    private float elapsedTime;

    private void Start()
    {
        HideTimer();
    }

    // Update is called once per frame
    private void Update()
    {
        if (!started)
            return;
        
        elapsedTime += Time.deltaTime;
        
        // Works in whole seconds; for example, 125.7 s floors to 125, which gives 2 minutes and 5
        // seconds, shown as 02:05.
        float temp = Mathf.Floor(elapsedTime);
        
        
        float minutes = Mathf.Floor(temp / 60);
        float seconds = temp % 60;

        String min;
        String sec;
        // The padding only adds a leading zero below 10, so minutes past 99 print all their
        // digits.
        if (minutes == 0)
            min = "00";
        else if (minutes < 10)
            min = "0" + minutes;
        else
            min = "" + minutes;
        
        if (seconds == 0)
            sec = "00";
        else if (seconds < 10)
            sec = "0" + seconds;
        else
            sec = "" + seconds;

        text.text = min + ":" + sec;


    }

    public void StartTimer()
    {
        TimerBoard.SetActive(true);
        started = true;
        elapsedTime = 0;
    }

    public int StopTimer()
    {
        started = false;
        
        // Rounds down, matching the seconds shown on the board.
        return Mathf.FloorToInt(elapsedTime);
    }

    public void ResumeTimer()
    {
        started = true;
    }

    public void HideTimer()
    {
        TimerBoard.SetActive(false);
    }
}
