using UnityEngine;

public class WorldUI : MonoBehaviour
{
    public static WorldUI Instance;

    void Awake()
    {
        Instance = this;
    }

    // Update is called once per frame
	void Update ()
    {
	}
}
