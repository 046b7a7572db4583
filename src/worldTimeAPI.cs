/*
 * Blocks play once the date in dateTimeString is reached and quits if the system date is earlier
 * than the last date saved in PlayerPrefs. Start runs the backward-clock check, then the expiry
 * check, then records today's UTC date for the next launch.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WorldTimeAPI : MonoBehaviour
{
    public string dateTimeString;
    public Text realtime;
    public GameObject Scripts2;
    private const string LastKnownDateKey = "LastKnownDate";

    // Start is called before the first frame update
    void Start()
    {
        CheckForTampering();
        // DateTime.Parse throws if dateTimeString cannot be parsed, so it must be set in the
        // Inspector.
        DateTime dateTime = DateTime.Parse(dateTimeString);
       // On or after that date the message appears, Scripts2 is deactivated and timeScale 0 halts
       // time-scaled updates.
       if(DateTime.UtcNow.Date >= dateTime){
            realtime.text = "Renew Subscription";
            realtime.gameObject.SetActive(true);
            Scripts2.SetActive(false);
            Time.timeScale = 0;
        }
        UpdatePersistentTimeTracking();
    }


    void CheckForTampering()
    {
        DateTime storedDate = DateTime.UtcNow.Date;

        if (PlayerPrefs.HasKey(LastKnownDateKey))
        {
            DateTime lastKnownDate = DateTime.Parse(PlayerPrefs.GetString(LastKnownDateKey));

            if (storedDate < lastKnownDate)
            {
                Debug.LogError("Time tampering detected! System clock has been set backward.");
                HandleTampering();
            }
        }
    }

    void UpdatePersistentTimeTracking()
    {
        // Saved after both checks, so the next launch compares against today's UTC date in
        // yyyy-MM-dd form.
        PlayerPrefs.SetString(LastKnownDateKey, DateTime.UtcNow.Date.ToString("yyyy-MM-dd"));
        PlayerPrefs.Save();
    }

    void HandleTampering()
    {
        Debug.LogError("Game locked due to detected tampering.");
        Application.Quit(); // Exit the application
    }
}
