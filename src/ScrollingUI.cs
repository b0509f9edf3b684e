using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
[RequireComponent(typeof(CanvasGroup))]
/// <summary>
/// Meant to be attached to raw images. Will scroll the main texture, and have the color set by the material. No tinting is done, so the entire material color is used
/// </summary>
public class ScrollingUI : MonoBehaviour
{
    public Vector2 scrolling = new Vector2(0.05f, 0.05f);
    Vector2 offset;

    RawImage image;
    CanvasGroup canvasGroup;

    void Start()
    {
        image = GetComponent<RawImage>();
        canvasGroup = GetComponent<CanvasGroup>();
    }

    void Update()
    {
        // Unscaled time keeps the scroll moving while Time.timeScale is 0.
        offset += scrolling * Time.unscaledDeltaTime;
        image.material.SetTextureOffset("_MainTex", offset);
        Color color = image.color;
        // The material colour replaces any tint, so the CanvasGroup fade is folded into _Color
        // here. Example: group 0.5 and image alpha 0.8 give 0.4.
        color.a = canvasGroup.alpha * color.a;
        image.material.SetColor("_Color", color);
    }
}
