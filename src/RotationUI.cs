using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rotate User Interface element
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class RotationUI : MonoBehaviour {

    RectTransform rectTransform;

    public float speedRot = 0.3f;
    /// <summary>
    /// The anchor where the rectTransform is anchored to
    /// </summary>
    Vector2 anchor = new Vector2();

    Vector3 rotVec = new Vector3();

	// Use this for initialization
	void Start ()
    {
        rectTransform = GetComponent<RectTransform>();
        // Re-centres only when both pivot components differ from 0.5. Example: anchoredPosition
        // (100,50) and size (40,20) becomes (80,40).
        if (rectTransform.pivot.x != 0.5f)
        {
            if (rectTransform.pivot.y != 0.5f)
            {
                rectTransform.pivot = new Vector2(0.5f, 0.5f);
                anchor.x = rectTransform.anchoredPosition.x - rectTransform.sizeDelta.x / 2;
                anchor.y = rectTransform.anchoredPosition.y - rectTransform.sizeDelta.y / 2;
                rectTransform.anchoredPosition = anchor;
            }
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Unscaled time keeps the spin going while Time.timeScale is 0. speedRot is degrees per
        // second.
        float rotate = Time.unscaledDeltaTime * speedRot;
        rotVec.z = rotate;
        rectTransform.Rotate(rotVec);
	}
}
