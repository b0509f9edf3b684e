/*
 * Makes the game name reachable through a static instance that Start assigns.
 */
using UnityEngine;

public class ConfigureSocial : MonoBehaviour 
{
	public string gameName;
	public static ConfigureSocial Instance;

	void Start () 
	{
		Instance = this;
	}
}
