using UnityEngine;

/// <summary>
/// Base of the objects that are kept in a Pool for reuse
/// </summary>
public class Poolable : MonoBehaviour
{
    protected virtual void Clean()
    {
    }

    /// <summary>
    /// Cleans and hides the object as it goes back to its pool
    /// </summary>
    internal void Release()
    {
        Clean();
        gameObject.SetActive(false);
    }
}
