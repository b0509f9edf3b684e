// Replacement for EMOpenCloseMotion, an outside UI-motion plug-in: the panel is shown when opened
// and hidden when closed, with no motion.
using UnityEngine;

public class EMOpenCloseMotion : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void SetStateToOpen()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SetStateToClose()
    {
        gameObject.SetActive(false);
    }
}
