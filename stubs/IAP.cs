// Stand-in for the in-app purchase store (billing, not rebuilt): nothing was bought on this
// device, so a restore finds nothing.
using UnityEngine;

public class IAP : MonoBehaviour
{
    public static IAP Instance;

    void Awake()
    {
        Instance = this;
    }

    public void RestorePurchases()
    {
        Debug.Log("IAP.RestorePurchases: nothing to restore");
    }
}
