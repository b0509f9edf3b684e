/*
 * Swaps the record button's icon to follow screen-recording state: the stop sprite in white while
 * a recording is starting, in red once it has started, and the camera sprite in white when
 * stopped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.iOS;

public class RecordButton : MonoBehaviour
{


    public Sprite camSprite;
    public Sprite stopSprite;

    public Image icon;

    // Use this for initialization
    void Start()
    {
        // If Replay kit is not supported on the device hide this button from the ui.
        if (!ReplayKit.supported)
        {
            // Without ReplayKit support, the button is deactivated and never subscribes, so it
            // never reacts to recording events.
            this.gameObject.SetActive(false);
        }
        else
        {
            ShowStoppedRecordImage();

            // From here on, each Recording notification restyles the icon.
            Recording.Instance.Notified += OnRecordingEvent;
        }
    }

    public void ShowTryingToRecordImage()
    {
        icon.sprite = stopSprite;
        icon.color = Color.white;
    }

    public void ShowStartedRecordImage()
    {
        icon.sprite = stopSprite;
        icon.color = Color.red;
    }

    public void ShowStoppedRecordImage()
    {
        icon.sprite = camSprite;
        icon.color = Color.white;
    }

    /// <summary>
    /// A notification other than these three leaves the icon as it was.
    /// </summary>
    void OnRecordingEvent(Recording.RecordingNotification message)
    {
        if (message == Recording.RecordingNotification.STARTED)
        {
            ShowStartedRecordImage();
        }
        else if (message == Recording.RecordingNotification.STOPPED)
        {
            ShowStoppedRecordImage();
        }
        else if (message == Recording.RecordingNotification.TRYING_TO_START)
        {
            ShowTryingToRecordImage();
        }
    }
}
