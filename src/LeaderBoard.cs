/*
 * Keeps a best-times table in PlayerPrefs under the keys "N Time" and "N Name" for ranks 1 to
 * maxTimes, sorted so that rank 1 has the lowest time. ProcessTime opens the name panel with a
 * finished run's time. ConfirmName stores that time through AddTime, which inserts or appends it,
 * and then redraws the text with UpdateBoard.
 */
using UnityEngine;
using TMPro;

public class LeaderBoard : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI lbText;

    [Space]
    [SerializeField] GameObject nameBoard;
    [SerializeField] TextMeshProUGUI timeText;
    [SerializeField] TMP_InputField inputField;

    [SerializeField] int maxTimes = 8;

    int lastTime;

    // Start is called before the first frame update
    void Start()
    {
        nameBoard.SetActive(false);

        // Two seed entries are written only when rank 1 is missing, which is the case on a fresh
        // save.
        if(!PlayerPrefs.HasKey("1 Time"))
        {
            AddTime("Alex", 155);
            AddTime("Dana", 180);
        }
        PlayerPrefs.Save();
        UpdateBoard();
    }

    public void UpdateBoard()
    {
        string times = "";
        for (int i = 1; i <= maxTimes; i++)
        {
            // Ranks are filled without gaps, so the listing stops at the first missing one.
            if(!PlayerPrefs.HasKey(i.ToString() + " Time"))
            {
                break;
            }
            times += "\n" + i.ToString() + ". " 
                + PlayerPrefs.GetString(i.ToString() + " Name")
                + " " + FormatTime(PlayerPrefs.GetInt(i.ToString() + " Time"));
        }

        lbText.text = times;

    }

    public void ProcessTime(int time)
    {
        nameBoard.SetActive(true);
        inputField.text = "";
        timeText.text = "You got a time of " + FormatTime(time);
        lastTime = time;
    }

    public void ConfirmName()
    {
        // store time
        string guyName = inputField.text;
        AddTime(guyName, lastTime);

        // Update lb
        UpdateBoard();

        // Close timer board
        nameBoard.SetActive(false);
        FindObjectOfType<Timer>().HideTimer();
    }

    /// <summary>
    /// Pads both parts to two digits; e.g. 155 seconds gives 2 minutes and 35 seconds, shown as
    /// "02:35", and 65 gives "01:05".
    /// </summary>
    string FormatTime(float time)
    {
        float minutes = Mathf.Floor(time / 60);
        float seconds = time % 60;

        
        string minutesInTime;
        if (minutes == 0)
        {
            minutesInTime = "00";
        }
        else if (minutes < 10)
        {
            minutesInTime = "0" + minutes.ToString();
        }
        else
        {
            minutesInTime = minutes.ToString();
        }

        string secondsInTime;
        if (seconds == 0)
        {
            secondsInTime = "00";
        }
        else if (seconds < 10)
        {
            secondsInTime = "0" + seconds.ToString();
        }
        else
        {
            secondsInTime = seconds.ToString();
        }

        return minutesInTime + ":" + secondsInTime;
    }

    public void AddTime(string name, int time)
    {
        // The first rank that holds a larger time takes the new entry and pushes the rest down;
        // equal times stay ahead of the new one, and a time no better than any entry in a full
        // table is not stored. E.g. with 155 and 180 stored, 170 goes to rank 2 and 180 moves to
        // rank 3.
        for (int i = 1; i <= maxTimes; i++)
        {
            if (PlayerPrefs.HasKey(i.ToString() + " Time"))
            {
                if (PlayerPrefs.GetInt(i.ToString() + " Time") > time)
                {
                    ReplaceInList(name, time, i);
                    return;
                }
            }
            else
            {
                PlayerPrefs.SetInt(i.ToString() + " Time", time);
                PlayerPrefs.SetString(i.ToString() + " Name", name);
                return;
            }
        }
    }

    void ReplaceInList(string name, int time, int index)
    {
        // Copies each rank from the one above it, working from the bottom so nothing is
        // overwritten before it has moved; the entry at maxTimes is lost.
        for (int i = maxTimes; i > index; i--)
        {
            if (PlayerPrefs.HasKey((i - 1).ToString() + " Time"))
            {
                PlayerPrefs.SetInt(i.ToString() + " Time", PlayerPrefs.GetInt((i - 1).ToString() + " Time"));
                PlayerPrefs.SetString(i.ToString() + " Name", PlayerPrefs.GetString((i - 1).ToString() + " Name"));
            }

        }
        PlayerPrefs.SetInt(index.ToString() + " Time", time);
        PlayerPrefs.SetString(index.ToString() + " Name", name);
    }
}
