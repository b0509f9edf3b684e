using System.Collections.Generic;
using Jupiter;
using UnityEngine;

/// <summary>
/// The running player. Damage, speed and pickups go through delegates that power-ups replace
/// while they last.
/// </summary>
[RequireComponent(typeof(Moveable))]
public class Player : MonoBehaviour
{
    public static Player Instance;

    public delegate void PlayerDamageDelegate(int amount, Direction direction);
    public delegate void PlayerSpeedDelegate(float speed, Moveable moveable);
    public delegate bool PlayerPickUpDelegate(string powerUpType);

    public PlayerDamageDelegate assignedDamageDelegate;
    public PlayerSpeedDelegate assignedPlayerSpeedDelegate;
    public PlayerPickUpDelegate assignedPickUpDelegate;

    public float runSpeed = 3;

    /// <summary>
    /// A power-up shows its warning when less than this many seconds are left
    /// </summary>
    public float warningTime = 3;

    Moveable moveable;
    Vector3 startPosition;
    List<PowerUp> powerUps = new List<PowerUp>();

    void Awake()
    {
        Instance = this;
        moveable = GetComponent<Moveable>();
        startPosition = transform.position;
        assignedDamageDelegate = DefaultDamage;
        assignedPlayerSpeedDelegate = DefaultSpeed;
        assignedPickUpDelegate = DefaultPickup;
    }

    void Update()
    {
        assignedPlayerSpeedDelegate(runSpeed, moveable);

        foreach (PowerUp powerUp in powerUps.ToArray())
        {
            powerUp.Tick();
            if (powerUp.GetRemainingTime() < warningTime)
            {
                powerUp.ShowWarning();
            }
            if (!powerUp.IsAlive())
            {
                powerUps.Remove(powerUp);
                powerUp.RemovePowerUp(this);
            }
        }
    }

    public void DefaultDamage(int amount, Direction direction)
    {
        Main.Instance.Pause();
        MenuFlow.Instance.ShowContinueScreen();
    }

    public void DefaultSpeed(float speed, Moveable moveable)
    {
        moveable.moveSpeed = speed;
    }

    public bool DefaultPickup(string powerUpType)
    {
        return true;
    }

    public void Damage(int amount, Direction direction)
    {
        assignedDamageDelegate(amount, direction);
    }

    /// <summary>
    /// Whole tiles moved forward from the start
    /// </summary>
    public int GetDistanceReached()
    {
        return Mathf.FloorToInt(transform.position.z - startPosition.z);
    }

    /// <summary>
    /// A power-up of a type already held extends the held one, any other is applied
    /// </summary>
    public void AddPowerUp(PowerUp powerUp)
    {
        PowerUp held = powerUps.Find(p => p.GetPowerUpType() == powerUp.GetPowerUpType());
        if (held != null)
        {
            held.Add(powerUp);
            held.HideWarning();
        }
        else
        {
            powerUps.Add(powerUp);
            powerUp.Apply(this);
        }
    }

    /// <summary>
    /// Back at the start with no power-ups
    /// </summary>
    public void ResetToStart()
    {
        foreach (PowerUp powerUp in powerUps)
        {
            powerUp.RemovePowerUp(this);
        }
        powerUps.Clear();
        transform.position = startPosition;
    }
}
