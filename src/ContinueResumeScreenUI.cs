using UnityEngine;

/// <summary>
/// The transition from the continue screen back into play
/// </summary>
public class ContinueResumeScreenUI : BasicScreenUI
{
    /// <summary>
    /// How long the transition lasts, in real seconds, since the game is paused meanwhile
    /// </summary>
    public float transitionDuration = 0.5f;

    float transitionTime;

    public override void Show()
    {
        MenuFlow.Instance.continueScreen.Hide();
        transitionTime = 0;
        base.Show();
    }

    void Update()
    {
        transitionTime += Time.unscaledDeltaTime;
        if (transitionTime >= transitionDuration)
        {
            Hide();
            MenuFlow.Instance.HideContinueResumeScreen();
        }
    }
}
