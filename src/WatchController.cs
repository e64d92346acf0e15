/*
 * Radial timer for the time challenge. While it runs, the fill grows from 0 to 1 and the animator
 * warns past 70 percent. When the fill is full, the watch resets itself and raises
 * WatchFinishEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WatchController : MonoBehaviour
{
    public Image WatchImage;

    private bool Loop;
    private bool IsStarter;
    private float StartTime;

    public event WatchFinishEventHandler WatchFinishEvent;

    private void Awake()
    {
        Loop = false;
        IsStarter = false;
    }

    private void Update()
    {
        if (Loop)
        {
            StartTime += Time.deltaTime;
            // Because Time.timeScale is Parameters.TimeScale, the fill takes TimeToTimeChallenge
            // real seconds. Image clamps the fill at 1, so the full check fires on the frame it
            // overshoots.
            WatchImage.fillAmount = 1 / (Parameters.TimeToTimeChallenge * Parameters.TimeScale) * StartTime;
        }

        if (WatchImage.fillAmount > 0.7f)
        {
            GetComponent<Animator>().SetBool("EndTime", true);
        }

        if (WatchImage.fillAmount == 1f && Loop)
        {
            ResetWatch();
            WatchFinishEvent(null, EventArgs.Empty);
            GetComponent<Animator>().SetBool("EndTime", false);
        }
    }

    public void StartWatch()
    {
        StartTime = 0;
        Loop = true;
        IsStarter = true;
    }

    public void PauseWatch()
    {
        Loop = false;
    }

    public void ContinueWatch()
    {
        // Resumes only if StartWatch has run at least once.
        Loop = IsStarter;
    }

    public void ResetWatch()
    {
        WatchImage.fillAmount = 0;
        Loop = false;
        GetComponent<Animator>().SetBool("EndTime", false);
    }

    public void SetVisible(bool visible)
    {
        var aColor = gameObject.GetComponent<Image>().color;
        aColor.a = visible ? 1 : 0;
        gameObject.GetComponent<Image>().color = aColor;
        // WatchImage takes this object's whole Image color, not only its alpha.
        WatchImage.color = aColor;
    }
}
