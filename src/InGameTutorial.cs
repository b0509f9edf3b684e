/*
 * Shows the tutorial tips one at a time. Each Play call activates its tip and sets the matching
 * shown flag, while StopAll hides every tip but leaves the flags set, so the flags keep a record
 * of which tips have appeared. After the kick tip is played, Update accumulates scaled frame time
 * and sets kickTipFinished once kickTipDuration seconds have passed.
 */
using UnityEngine;

/// <summary>
/// The in-game tutorial tips, played one at a time by MenuFlow
/// </summary>
public class InGameTutorial : MonoBehaviour
{
    public GameObject moveTip;
    public GameObject stopTip;
    public GameObject dropBombTip;
    public GameObject jumpTip;
    public GameObject kickTip;

    /// <summary>
    /// How long the kick tip is shown before the tutorial is finished
    /// </summary>
    public float kickTipDuration = 3;

    public bool shownMoveTutorial;
    public bool shownStopTutorial;
    public bool shownDropBombTutorial;
    public bool shownJumpTutorial;
    public bool shownKickTipTutorial;
    public bool kickTipFinished;

    /// <summary>
    /// Built from Time.deltaTime, so time while Time.timeScale is 0 does not count.
    /// </summary>
    float kickTipTime;

    void Update()
    {
        if (shownKickTipTutorial && !kickTipFinished)
        {
            kickTipTime += Time.deltaTime;
            // At 60 frames a second with a 3 second duration, this becomes true after about 180
            // frames. It stays true afterwards, because PlayKickTipTutorial resets the timer but
            // not this flag.
            kickTipFinished = kickTipTime >= kickTipDuration;
        }
    }

    public void PlayMoveTutorial()
    {
        moveTip.SetActive(true);
        shownMoveTutorial = true;
    }

    public void PlayStopTutorial()
    {
        stopTip.SetActive(true);
        shownStopTutorial = true;
    }

    public void PlayDropBombTutorial()
    {
        dropBombTip.SetActive(true);
        shownDropBombTutorial = true;
    }

    public void PlayJumpTutorial()
    {
        jumpTip.SetActive(true);
        shownJumpTutorial = true;
    }

    public void PlayKickTipTutorial()
    {
        kickTip.SetActive(true);
        shownKickTipTutorial = true;
        kickTipTime = 0;
    }

    /// <summary>
    /// Only the tips' objects are hidden; the shown flags and the kick tip timer are kept.
    /// </summary>
    public void StopAll()
    {
        moveTip.SetActive(false);
        stopTip.SetActive(false);
        dropBombTip.SetActive(false);
        jumpTip.SetActive(false);
        kickTip.SetActive(false);
    }
}
