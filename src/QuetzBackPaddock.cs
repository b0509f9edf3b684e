/*
 * Flies a spawned prefab through a fixed path, driven by a state machine that Update steps
 * through: turn toward a start point, trigger flight, swoop toward a low point, spiral upward, and
 * head for an exit where both objects are destroyed. None of these methods set the flyer's
 * position. Each state only sets its rotation and the animator's MoveSpeed float, then waits until
 * a distance or height threshold is crossed.
 */
using UnityEngine;

public class QuetzBackPaddock : MonoBehaviour 
{
	enum QuetzState
	{
		PrepareLaunch,
		Launch,
		Swoop,
		Climb,
		Exit
	}

	public float radius;
	public float riseSpeed;

	/// <summary>
	/// Set from the spawned prefab in Start. AnimMoveSpeed reads and writes through it, so it must
	/// exist before Update runs.
	/// </summary>
	[System.NonSerialized]
	public Animator mechAnim;
		
	QuetzState state;

	[System.NonSerialized]
	public GameObject targetObject;

	/// <summary>
	/// These world positions and the height are kept out of serialization, so the inspector cannot
	/// change them and the code's values always apply.
	/// </summary>
	[System.NonSerialized]
	public Vector3 swoopTo = new Vector3(-1341, 71, -362);
	[System.NonSerialized]
	public float exitHeight = 114;
	[System.NonSerialized]
	public Vector3 exitTo = new Vector3 (-1145.1f, 130.6f, -529.3f);
	[System.NonSerialized]
	public Vector3 spawnAt = new Vector3 (-1184.396f, 145.487f, -374.104f);
	[System.NonSerialized]
	public Vector3 flyFrom = new Vector3 (-1206.09f, 145.982f, -366);
	public GameObject QuetzPrefab;

	float currentLaunchTime;
	/// <summary>
	/// Seconds that Launch waits after the flight trigger before the swoop begins.
	/// </summary>
	float launchTime = 3.5f;

	bool launched;

	void Start () 
	{
		targetObject = Instantiate (QuetzPrefab);
		targetObject.transform.position = spawnAt;
		targetObject.transform.rotation = Quaternion.Euler (0, 291, 0);
		mechAnim = targetObject.GetComponent<Animator> ();
		state = QuetzState.PrepareLaunch;
	}

	void Update ()
	{
		switch (state) 
		{
		case QuetzState.PrepareLaunch:
			{
				PrepareLaunch ();
				break;
			}
		case QuetzState.Launch:
			{
				Launch ();
				break;
			}
		case QuetzState.Swoop:
			{
				SwoopDown ();
				break;
			}
		case QuetzState.Climb:
			{
				SpiralUp ();
				break;
			}
		case QuetzState.Exit:
			{
				Exit ();
				break;
			}
		}
	}

	void Launch()
	{
		// The first Launch frame only fires the trigger and adds no time. Later frames accumulate
		// time until 3.5 seconds have passed.
		if (!launched) 
		{
			launched = true;
			mechAnim.SetTrigger ("Flying");
		} 
		else 
		{
			currentLaunchTime += Time.deltaTime;
			if (currentLaunchTime > launchTime) 
			{
				state = QuetzState.Swoop;
			}
		}
	}

	void PrepareLaunch()
	{
		AnimMoveSpeed = 1;
		// Snaps the facing straight at flyFrom every frame instead of easing, then waits until the
		// flyer is within 2 units of it.
		Quaternion target = Quaternion.LookRotation (flyFrom - targetObject.transform.position);
		targetObject.transform.rotation = target;
		if ((targetObject.transform.position - flyFrom).magnitude < 2) 
		{
			state = QuetzState.Launch;
			// MoveSpeed is zeroed here so the flight trigger in Launch starts from a stop.
			AnimMoveSpeed = 0;
		}
	}

	void Exit()
	{
		Quaternion from = targetObject.transform.rotation;
		Quaternion target = Quaternion.LookRotation (exitTo - targetObject.transform.position);

		// Slerp with deltaTime times 0.3 turns only a small fraction of the remaining angle per
		// frame, about 0.5 percent at 60 frames per second, so the heading bends gradually.
		targetObject.transform.rotation = Quaternion.Slerp (from, target, Time.deltaTime * 0.3f);

		if ((targetObject.transform.position - exitTo).magnitude < 10) 
		{
			// Ends the sequence by destroying the flyer and this controller's object.
			Destroy (targetObject);
			Destroy (gameObject);
		}

	}

	void SpiralUp()
	{
		Quaternion from = targetObject.transform.rotation;
		// The target yaw is always 50 degrees ahead of the current one, so the flyer keeps turning
		// in a spiral until its height passes exitHeight.
		Quaternion target = Quaternion.Euler (-10, from.eulerAngles.y + 50, -10);
		targetObject.transform.rotation = Quaternion.Slerp (from, target, Time.deltaTime * 0.3f);

		if (targetObject.transform.position.y > exitHeight) {
			state = QuetzState.Exit;
		}
	}

	void SwoopDown()
	{

		Quaternion from = targetObject.transform.rotation;
		Quaternion target = Quaternion.LookRotation (swoopTo - targetObject.transform.position);

		targetObject.transform.rotation = Quaternion.Slerp (from, target, Time.deltaTime * 0.3f);

		AnimMoveSpeed = 1;

		// Swoop and exit use a 10 unit radius, which is looser than the 2 units used before
		// launch.
		if ((targetObject.transform.position - swoopTo).magnitude < 10) 
		{
			state = QuetzState.Climb;
		}
	}

	public float AnimMoveSpeed
	{
		set 
		{
			mechAnim.SetFloat ("MoveSpeed", value);
		}
		get
		{
			return mechAnim.GetFloat ("MoveSpeed");
		}
	}
}
