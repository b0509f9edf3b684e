using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Captures the screen into a photo and saves it
/// </summary>
public class ScreenShot : MonoBehaviour
{
    public static ScreenShot Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// A new UI image holding a capture of the screen
    /// </summary>
    public Image TakePhoto()
    {
        Texture2D capture = ScreenCapture.CaptureScreenshotAsTexture();
        GameObject photo = new GameObject("Photo", typeof(RectTransform), typeof(Image));
        Image image = photo.GetComponent<Image>();
        image.sprite = Sprite.Create(capture, new Rect(0, 0, capture.width, capture.height), new Vector2(0.5f, 0.5f));
        return image;
    }

    /// <summary>
    /// A new file path for a screenshot
    /// </summary>
    public string ScreenShotName()
    {
        return Path.Combine(Application.persistentDataPath, "screenshot_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".png");
    }

    public void SaveSpriteToDisk(Sprite sprite, string path)
    {
        File.WriteAllBytes(path, sprite.texture.EncodeToPNG());
    }
}
