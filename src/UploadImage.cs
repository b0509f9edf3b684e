/*
 * Captures a screenshot as a photo Image, saves it to disk, places it tilted and centred on the
 * canvas, and opens the native share sheet with a score message and that file. HidePhoto and
 * ShowPhoto start hideTimer and set state; Update then moves the photo between its enlarged pose
 * and a small upright target, and the timer's Notified callback runs a final step and returns to
 * IDLE. Start must run first, since it creates the timer and message buffer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UploadImage : MonoBehaviour
{
    public GameObject canvas;
    public GameObject screenshotbutton;

    /// <summary>
    /// Read once in Start to build hideTimer; changing it later does not alter animation length.
    /// </summary>
    public float hideDuration = 1;

    /// <summary>
    /// Shared by both animations; its completion fraction drives every lerp in UpdatePhotoShow and
    /// UpdatePhotoHide.
    /// </summary>
    Timer hideTimer;

    UploadImageState state;

    public Vector3 photoScale = new Vector3(0.6f,0.6f,0.6f);
    Vector3 enlargedScale = new Vector3(0.6f, 0.6f, 0.6f);

    public Vector3 shrunkScale = new Vector3(0.1f, 0.1f, 0.1f);

    RectTransform photoRect;

    public float rotation = 353.0f;
    Quaternion enlargedRotation = Quaternion.Euler(0,0,353f);

    Vector2 enlargedAnchorMin = new Vector2(0.5f, 0.0f);
    Vector2 enlargedAnchorMax = new Vector2(0.5f, 0.0f);

    Vector2 enlargedPivot = new Vector2(0.5f, 0.5f);

    /// <summary>
    /// Replaced in TakePhoto by half the parent canvas height, so the photo starts vertically
    /// centred.
    /// </summary>
    Vector2 enlargedPosition = new Vector3( 0.0f, 30.0f, 0.0f);

    string filename;

    RectTransform localRect;


    enum UploadImageState
    {
        IDLE,
        SHRINKING,
        ENLARGING,
    }

    /// <summary>
    /// Null until the first TakePhoto; after ResetAndClear destroys its object, Unity's null check
    /// reports it as null again, so the next TakePhoto captures a new photo.
    /// </summary>
    [NonSerialized]
    private Image polaroid;

    static System.Text.StringBuilder message;

    void Start()
    {
        message = new System.Text.StringBuilder();
        localRect = GetComponent<RectTransform>();
        state = UploadImageState.IDLE;
        hideTimer = new Timer(hideDuration, false);
        hideTimer.Notified += OnTimerComplete;
        screenshotbutton.SetActive(false);
    }

    void Update()
    {
        switch (state)
        {
            case UploadImageState.SHRINKING:
                UpdatePhotoHide();
                break;
            case UploadImageState.ENLARGING:
                UpdatePhotoShow();
                break;
        }
    }

    /// <summary>
    /// Gives the active animation one last step, then switches to IDLE so Update stops moving the
    /// photo.
    /// </summary>
    void OnTimerComplete(TimerNotification notification)
    {
        if (state == UploadImageState.ENLARGING)
        {

            UpdatePhotoShow();

        }
        else if (state == UploadImageState.SHRINKING)
        {

            UpdatePhotoHide();

        }

        state = UploadImageState.IDLE;
    }

    void UpdatePhotoShow()
    {
        float completion = hideTimer.GetCompletion();
        // Inverting completion plays the hide path backwards: at completion 0.25 the factor is
        // 0.75, giving scale 0.6 + (0.1 - 0.6) × 0.75 = 0.225.
        completion = 1.0f - completion;

        photoRect.localScale = Vector3.Lerp(enlargedScale, shrunkScale, completion);

        photoRect.localRotation = Quaternion.Lerp(enlargedRotation, Quaternion.identity, completion);

        Vector2 targetAnchoredPosition = localRect.anchoredPosition;

        // The shrunk target is this object's anchored position raised by its height minus 100,
        // e.g. y 0 and height 400 give y 300.
        targetAnchoredPosition.y += localRect.rect.height;
        targetAnchoredPosition.y -= 100;

        photoRect.anchoredPosition = Vector3.Lerp(enlargedPosition, targetAnchoredPosition, completion);
    }

    void UpdatePhotoHide()
    {
        float completion = hideTimer.GetCompletion();
        photoRect.localScale = Vector3.Lerp(enlargedScale, shrunkScale, completion);

        photoRect.localRotation = Quaternion.Lerp(enlargedRotation, Quaternion.identity, completion);

        Vector2 targetAnchoredPosition = localRect.anchoredPosition;

        targetAnchoredPosition.y += localRect.rect.height;
        targetAnchoredPosition.y -= 100;

        photoRect.anchoredPosition = Vector3.Lerp(enlargedPosition, targetAnchoredPosition, completion);
           
    }

	private string GetMessage()
	{
		// A beaten best leads with the distance as a new top score; otherwise the text gives the
		// distance and then the best score, e.g. 120 then 300.
		if (InGameUI.Instance.BeatenBest)
		{
		    message.Length = 0; message.Capacity = 0; message.Capacity = 30;
		    message.Append(Player.Instance.GetDistanceReached());
            message.Append("! New top score on #blastblitz. http://nortalio.example");
		    return message.ToString();
		}
		else
		{
		    message.Length = 0; message.Capacity = 0; message.Capacity = 30;
		    message.Append(Player.Instance.GetDistanceReached());
            message.Append(" on #blastblitz. My top is ");
            message.Append(GameAnalytics.GetInstance().bestScore);
            message.Append(". http://nortalio.example");
		    return message.ToString();
		}
	}

    public void ResetAndClear()
    {
        if (polaroid != null)
        {
            Destroy(polaroid.gameObject);
        }
    }

    public void TakePhoto()
    {
        if (polaroid == null)
        {
            polaroid = ScreenShot.Instance.TakePhoto();

            filename = ScreenShot.Instance.ScreenShotName();

            // The file on disk is what the share sheet attaches, by the name kept in filename.
            ScreenShot.Instance.SaveSpriteToDisk(polaroid.sprite, filename);

            polaroid.gameObject.transform.parent = canvas.transform;
            polaroid.transform.SetAsLastSibling();

            photoRect = polaroid.GetComponent<RectTransform>();
            photoRect.localScale = enlargedScale;
            photoRect.localRotation = enlargedRotation;
            // Bottom-centre anchors with a centred pivot, so anchoredPosition measures from the
            // canvas's bottom middle.
            photoRect.anchorMin = enlargedAnchorMin;
            photoRect.anchorMax = enlargedAnchorMax;
            photoRect.pivot = enlargedPivot;

            RectTransform parentRect = polaroid.gameObject.transform.parent.GetComponent<RectTransform>();
            // Half the parent height above the bottom anchor, e.g. 960 on a 1920-high canvas,
            // centres the photo vertically.
            enlargedPosition = new Vector2(0, parentRect.rect.height / 2);

            photoRect.anchoredPosition = enlargedPosition;

            ShareScreenShotUsingShareSheet();

            screenshotbutton.SetActive(true);
        }
        else
        {
            // Reuses the earlier photo: animates it back to the enlarged pose and shares the same
            // file again.
            ShowPhoto();
            ShareScreenShotUsingShareSheet();
            screenshotbutton.SetActive(true);

        }
    }

    public void HideScreenshotButton()
    {
        screenshotbutton.SetActive(false);
    }

    public void SharePhoto()
    {
        ShareScreenShotUsingShareSheet();
    }

    void ShareScreenShotUsingShareSheet()
    {
        VoxelBusters.NativePlugins.ShareSheet _shareSheet = new VoxelBusters.NativePlugins.ShareSheet();
        _shareSheet.Text = GetMessage();

        _shareSheet.AttachImageAtPath(filename);

        NPBinding.UI.SetPopoverPointAtLastTouchPosition();

        // show view
        NPBinding.Sharing.ShowView(_shareSheet, OnShareCompletion);
    }

    void OnShareCompletion(VoxelBusters.NativePlugins.eShareResult _result)
    {
    }

    /// <summary>
    /// Requires an earlier TakePhoto, since the animation it starts writes to photoRect.
    /// </summary>
    public void HidePhoto()
    {
        HideScreenshotButton();
        hideTimer.Start(false);
        state = UploadImageState.SHRINKING;
    }

    public void ShowPhoto()
    {
        HideScreenshotButton();
        hideTimer.Start(false);
        state = UploadImageState.ENLARGING;
    }

}
