/*
 * Runs the player through the scene's fixed world and checks each power-up's pickup, timing and
 * return to its pool, plus camera shake and bomb particles. Frame counts read as 60 a second, so
 * 60 frames move the runner three tiles at base speed. A pickup is checked by the tile an item is
 * registered on, and expiry by the pool it returns to.
 */
using System.Linq;
using Jupiter;
using UnityEngine;
using Xunit;

/// <summary>
/// The scene's world: the player runs from z 0 at 3 tiles a second, a shield lies at z 5, speed
/// boosts at z 10 and 20, a super size at z 80 and obstacles at z 90 and 92.
/// </summary>
public class GameplayTests : GameTest
{
    Player player;

    /// <summary>
    /// The scene must be built before Player.Instance and flow exist, and StartGame must run before
    /// frames advance the runner.
    /// </summary>
    void Play(int frames)
    {
        LoadScene();
        player = Player.Instance;
        flow.StartGame();
        Frames(frames);
    }

    [Fact]
    public void ShieldIsTakenOnItsTileLastsTenSecondsAndGoesBackToThePool()
    {
        Play(60);
        ShieldPowerUp shield = Find<ShieldPowerUp>();
        Assert.Contains(shield.gameObject, MapGeneration.Instance.GetTileFromPosition(2, 5).items);
        Assert.Equal(10, shield.GetRemainingTime());
        Frames(60);
        Assert.Empty(MapGeneration.Instance.GetTileFromPosition(2, 5).items);
        Assert.False(shield.GetComponent<MeshRenderer>().enabled);
        // At frame 60 the runner was at z 3, short of the shield. The range allows for pickup
        // about half a second before frame 120.
        Assert.InRange(shield.GetRemainingTime(), 9.4f, 9.6f);
        MeshRenderer effect = player.transform.children[0].GetComponent<MeshRenderer>();
        Frames(360);
        Assert.Equal(0, effect.material.GetFloat("_Intensity"));
        Frames(60);
        Assert.NotEqual(0, effect.material.GetFloat("_Intensity"));
        // The shield is still alive at frame 680 and gone by 700, about ten seconds after pickup.
        Frames(140);
        Assert.True(shield.IsAlive());
        Frames(20);
        Assert.False(shield.gameObject.activeSelf);
        Assert.Contains(shield, MapGeneration.Instance.shieldPool.items);
        Assert.Equal(10, shield.GetRemainingTime());
        Assert.True(shield.GetComponent<MeshRenderer>().enabled);
        // Unity objects test false once destroyed, so this shows the player's effect was removed
        // when the shield ended.
        Assert.False(effect);
    }

    [Fact]
    public void ShieldIgnoresDamageWhileItLasts()
    {
        Play(120);
        player.Damage(1, Direction.Up);
        Assert.Equal(1, Time.timeScale);
        // By frame 720 the shield has run out, so the same hit stops time and opens the continue
        // screen.
        Frames(600);
        player.Damage(1, Direction.Up);
        Assert.Equal(0, Time.timeScale);
        Assert.True(flow.continueScreen.gameObject.activeSelf);
    }

    [Fact]
    public void SpeedIsForcedWithATrailAndASecondBoostExtendsIt()
    {
        Play(240);
        SpeedPowerUp[] boosts = Scene.objects.Select(o => o.GetComponent<SpeedPowerUp>()).Where(s => s != null).ToArray();
        Assert.Equal(6, player.GetComponent<Moveable>().moveSpeed);
        Assert.Equal(2, player.transform.children.Count);
        Frames(60);
        // Boosted to 6 tiles a second, the runner reaches the z 20 boost near frame 300. About 18
        // seconds left shows that pickup extended the first boost.
        Assert.InRange(boosts[0].GetRemainingTime(), 18, 18.5f);
        Assert.True(boosts[1].IsAlive());
        Frames(1080);
        Assert.Equal(6, player.GetComponent<Moveable>().moveSpeed);
        // Frames 1380 and 1400 bracket the end of the extended boost.
        Frames(20);
        Assert.Equal(3, player.GetComponent<Moveable>().moveSpeed);
        Assert.Contains(boosts[0], MapGeneration.Instance.speedBoostPool.items);
    }

    [Fact]
    public void SuperSizeGrowsSmashesTilesRefusesShieldsAndShrinks()
    {
        Play(930);
        GameObject obstacle = Scene.objects.Find(o => o.name == "Obstacle");
        PlayerCollide collide = player.GetComponent<PlayerCollide>();
        Assert.Equal(3, player.transform.localScale.x);
        Assert.True(collide.ignoreBombs);
        // Super size refuses shields but still accepts speed boosts.
        Assert.False(player.assignedPickUpDelegate(ShieldPowerUp.TypeName));
        Assert.True(player.assignedPickUpDelegate(SpeedPowerUp.TypeName));
        Assert.True(obstacle);
        Frames(120);
        // The obstacle is destroyed on contact while time keeps running, so the run goes on.
        Assert.False(obstacle);
        Assert.Equal(1, Time.timeScale);
        Frames(480);
        Assert.Equal(1, player.transform.localScale.x);
        Assert.False(collide.ignoreBombs);
        Assert.True(player.assignedPickUpDelegate(ShieldPowerUp.TypeName));
        Assert.Contains(Find<SuperSizePowerUp>(), MapGeneration.Instance.superSizePool.items);
    }

    [Fact]
    public void RefusedPickupsStayOnTheirTile()
    {
        Play(1);
        player.assignedPickUpDelegate = type => type != ShieldPowerUp.TypeName;
        Frames(120);
        Assert.True(Find<ShieldPowerUp>().GetComponent<MeshRenderer>().enabled);
        Assert.Contains(Find<ShieldPowerUp>().gameObject, MapGeneration.Instance.GetTileFromPosition(2, 5).items);
        Find<ShieldPowerUp>().transform.position = new Vector3(3, 0, 5);
        // Tick re-registers the item by its current position, moving it from tile (2, 5) to (3,
        // 5).
        Find<ShieldPowerUp>().Tick();
        Assert.Empty(MapGeneration.Instance.GetTileFromPosition(2, 5).items);
        Assert.Contains(Find<ShieldPowerUp>().gameObject, MapGeneration.Instance.GetTileFromPosition(3, 5).items);
    }

    [Fact]
    public void CameraShakesAndRumblesByWarningLevel()
    {
        LoadScene();
        CameraShake shake = Find<CameraShake>();
        WarningIndicator.Instance.warningLevel = 1;
        Frames(1);
        Assert.Equal(1, shake.rumbleAudio.volume);
        Assert.NotEqual(Vector3.zero, shake.transform.localPosition);
        shake.rumbleAudio.Play();
        // Disabling the component stops the rumble, and enabling it again restarts it at zero
        // volume.
        shake.enabled = false;
        Assert.False(shake.rumbleAudio.isPlaying);
        shake.enabled = true;
        Assert.Equal(0, shake.rumbleAudio.volume);
        WarningIndicator.Instance.warningLevel = 0;
        Vector3 position = shake.transform.localPosition;
        Frames(1);
        Assert.Equal(position, shake.transform.localPosition);
    }

    [Fact]
    public void BombParticleGoesBackToThePoolWhenFinished()
    {
        LoadScene();
        AutoReturnBombParticle particle = Find<AutoReturnBombParticle>();
        Frames(58);
        Assert.True(particle.gameObject.activeSelf);
        // The particle returns to its pool between frames 58 and 60.
        Frames(2);
        Assert.False(particle.gameObject.activeSelf);
        Assert.Contains(particle, Bomb.particlePool.items);
    }
}
