/*
 * Builds the game's whole scene in code, registering every object it makes in objects, which Find
 * and the command host search in creation order. Build runs in a fixed order: an inactive prefab
 * root, the world with the map, the player and power-ups on the map's tiles, then the camera and
 * its effects, then a canvas of menu views wired into MenuFlow's fields, the game over panels, the
 * tutorial tips and the services. One engine frame then wakes the components, and only after that
 * are obstacles placed, because the map's tiles exist only once it has woken. Objects given extra
 * components through AddComponent keep their single entry in the list.
 */
using System.Collections.Generic;
using Jupiter;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code and wires the public fields as the Unity scene would.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Ordered by creation, so any search over it returns the earliest-made match.
    /// </summary>
    public static List<GameObject> objects = new List<GameObject>();

    static GameObject Make(string name, GameObject parent = null, params System.Type[] components)
    {
        GameObject g = new GameObject(name, components);
        if (parent != null)
        {
            // Parenting makes a child follow its parent's active state, so deactivating Prefabs or
            // the world also deactivates everything under it.
            g.transform.parent = parent.transform;
        }
        objects.Add(g);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    public static T Find<T>() where T : Component
    {
        // Returns null when no registered object has the component.
        GameObject g = objects.Find(o => o.GetComponent<T>() != null);
        return g == null ? null : g.GetComponent<T>();
    }

    static T PowerUpAt<T>(GameObject world, int x, int z) where T : PowerUp
    {
        // Each power-up is named after its type, so the two speed power-ups share one name.
        T powerUp = Add<T>(typeof(T).Name, world);
        powerUp.gameObject.AddComponent<MeshRenderer>();
        // Placed at (x, 0, z), which is the map tile (x, z) since tiles are one unit wide and
        // start at the origin.
        powerUp.transform.position = new Vector3(x, 0, z);
        return powerUp;
    }

    static GameObject Panel(string name, GameObject parent)
    {
        return Make(name, parent, typeof(RectTransform));
    }

    static T View<T>(string name, GameObject canvas) where T : Component
    {
        return Make(name, canvas, typeof(RectTransform), typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// Builds the scene and runs its first frame.
    /// </summary>
    public static void Build()
    {
        // Clearing first lets Build run again without Find returning objects from an earlier
        // build.
        objects.Clear();

        // Prefabs stay under an inactive root, out of the scene, as in a Unity project.
        GameObject prefabs = Make("Prefabs");
        // Deactivating the root keeps the prefabs' components from waking and updating.
        prefabs.SetActive(false);
        GameObject effectPrefab = Make("Effect", prefabs, typeof(MeshRenderer));
        GameObject creaturePrefab = Make("Creature", prefabs, typeof(Animator), typeof(FlightMotion));

        // The world: the map, the player and what lies ahead of it
        GameObject world = Make("World");
        // The length is set before the first frame wakes the map, so its grid is built as 5 by 200
        // tiles with the default width.
        Add<MapGeneration>("Map", world).length = 200;
        Player player = Add<Player>("Player", world);
        player.gameObject.AddComponent<PlayerCollide>();
        // The position is set before the player wakes and records it as its start, so
        // GetDistanceReached counts from z = 0 in lane x = 2.
        player.transform.position = new Vector3(2, 0, 0);
        // The shield lies at tile (2, 5), in the player's lane.
        PowerUpAt<ShieldPowerUp>(world, 2, 5).shieldEffectPrefab = effectPrefab;
        // Both speed power-ups share a type, so taking the one at z = 20 while the one from z = 10
        // is still held extends the held one through Player.AddPowerUp instead of applying a
        // second.
        foreach (int z in new[] { 10, 20 })
        {
            SpeedPowerUp speed = PowerUpAt<SpeedPowerUp>(world, 2, z);
            speed.TrailPrefab = effectPrefab;
            // Sets a speed of 6 for the speed power-up, where the player's default run speed is 3.
            speed.powerUpSpeed = 6;
        }
        SuperSizePowerUp superSize = PowerUpAt<SuperSizePowerUp>(world, 2, 80);
        superSize.shieldEffectPrefab = effectPrefab;
        superSize.scales.AddRange(new[] { 1f, 1.5f, 2f, 2.5f, 3f });

        // The camera and its effects
        GameObject cameraObject = Make("Main Camera", null, typeof(Camera), typeof(AudioSource));
        Camera mainCamera = cameraObject.GetComponent<Camera>();
        // The camera shake plays its rumble through the AudioSource on the camera object.
        cameraObject.AddComponent<CameraShake>().rumbleAudio = cameraObject.GetComponent<AudioSource>();
        cameraObject.AddComponent<BWEffect>();
        cameraObject.AddComponent<FPSDisplay>();
        PostProcessFilter postProcess = cameraObject.AddComponent<PostProcessFilter>();

        // The menus
        GameObject canvas = Make("Canvas", null, typeof(RectTransform));
        ((RectTransform) canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        // MenuFlow has its own root object, outside the canvas.
        MenuFlow flow = Add<MenuFlow>("MenuFlow");
        flow.gameMusic = Add<AudioSource>("GameMusic");
        flow.menuMusic = Add<AudioSource>("MenuMusic");
        flow.mainCamera = mainCamera;
        flow.postProcess = postProcess;
        flow.background = View<EMOpenCloseMotion>("Background", canvas);
        flow.background.gameObject.AddComponent<CanvasGroup>();
        flow.startScreenUI = View<StartScreenUI>("StartScreen", canvas);
        flow.languageScreenUI = View<LanguageScreenUI>("LanguageScreen", canvas);
        flow.creditScreenUI = View<CreditsScreenUI>("CreditScreen", canvas);
        flow.characterSelectionUI = View<CharacterSelectionUI>("CharacterSelection", canvas);
        flow.bombSelectionUI = View<BombSelectionUI>("BombSelection", canvas);
        flow.continueScreen = View<ContinueScreen>("ContinueScreen", canvas);
        flow.continueResumeScreen = View<ContinueResumeScreenUI>("ContinueResumeScreen", canvas);
        flow.coinGiftUI = View<CoinGiftUI>("CoinGiftScreen", canvas);
        flow.characterPrizeUI = View<TeleporterPrizeUI>("CharacterPrizeScreen", canvas);
        flow.inGameUI = View<InGameUI>("InGame", canvas);
        flow.pauseScreenUI = View<PauseScreenUI>("PauseScreen", canvas);
        flow.settingsScreenUI = View<SettingsScreenUI>("SettingsScreen", canvas);
        // The back button is parented to the canvas rather than to the settings screen, so hiding
        // the settings screen does not hide it.
        flow.settingsScreenUI.backButton = View<SettingsBackButton>("BackButton", canvas);

        GameOverUI gameOver = View<GameOverUI>("GameOver", canvas);
        flow.gameOverUI = gameOver;
        // Every game over panel is a child of the GameOver object, so deactivating that object
        // hides them all.
        gameOver.taskBar = Panel("TaskBar", gameOver.gameObject);
        gameOver.freeGiftPanel = Panel("FreeGift", gameOver.gameObject);
        gameOver.timeUntilFreeGiftPanel = Panel("TimeUntilFreeGift", gameOver.gameObject);
        gameOver.timeUntilFreeGiftText = gameOver.timeUntilFreeGiftPanel.AddComponent<Text>();
        gameOver.rateUsPanel = Panel("RateUs", gameOver.gameObject);
        gameOver.coinsRemainingPanel = Panel("CoinsRemaining", gameOver.gameObject);
        gameOver.coinsRemainingText = gameOver.coinsRemainingPanel.AddComponent<Text>();
        gameOver.winAPrizePanel = Panel("WinAPrize", gameOver.gameObject);
        gameOver.adPanel = Panel("Ad", gameOver.gameObject);
        gameOver.coinsEarntPanel = Panel("CoinsEarnt", gameOver.gameObject);
        gameOver.coinsEarntText = gameOver.coinsEarntPanel.AddComponent<Text>();

        InGameTutorial tutorial = Add<InGameTutorial>("Tutorial");
        flow.tutorial = tutorial;
        // The tips hang directly from the canvas, so each is shown and hidden on its own.
        tutorial.moveTip = Panel("MoveTip", canvas);
        tutorial.stopTip = Panel("StopTip", canvas);
        tutorial.dropBombTip = Panel("DropBombTip", canvas);
        tutorial.jumpTip = Panel("JumpTip", canvas);
        tutorial.kickTip = Panel("KickTip", canvas);

        // Photo share and recording on the canvas
        UploadImage upload = View<UploadImage>("UploadImage", canvas);
        upload.canvas = canvas;
        upload.screenshotbutton = Panel("ScreenshotButton", canvas);
        gameOver.uploadImage = upload;
        canvas.AddComponent<ScreenShot>();
        RecordButton recordButton = View<RecordButton>("RecordButton", canvas);
        // The record button's icon is an Image on its own object, and it switches between the two
        // sprites set below.
        recordButton.icon = recordButton.gameObject.AddComponent<Image>();
        recordButton.camSprite = new Sprite();
        recordButton.stopSprite = new Sprite();
        View<RotationUI>("Spinner", canvas);
        View<ScrollingUI>("ScrollingBackground", canvas);

        // The game's services
        Add<Main>("Main").world = world;
        Add<WarningIndicator>("WarningIndicator");
        Add<Gestures>("Gestures");
        Add<PlayerInputHistory>("PlayerInputHistory");
        Add<VideoAds>("VideoAds");
        Add<IAP>("IAP");
        Add<Leaderboard>("Leaderboard");
        Add<ConfigureSocial>("ConfigureSocial").gameName = "com.example.arcade";
        Add<RateUs>("RateUs");
        Add<Recording>("Recording").recButton = recordButton;
        // The creature prefab lives under the inactive root, so the scene holds no creature until
        // the CreatureFlight component makes one.
        Add<QuetzBackPaddock>("CreatureFlight").QuetzPrefab = creaturePrefab;
        Make("BombParticle", null, typeof(ParticleSystem), typeof(AutoReturnBombParticle));
        Add<WorldUI>("WorldUI");
        Add<AnimationService>("AnimationService");
        Add<GiftBoxParticles>("GiftBox");
        Add<MuteToggle>("MuteToggle");
        Add<RestorePurchasesScreenUI>("RestorePurchases");

        // The first frame wakes the scene; the map is built, so obstacles can lie on its tiles.
        EngineHost.Step();
        // The obstacles go to (1, 0, 90) and (3, 0, 92), beside the player's lane. Adding them to
        // their tiles' item lists means a later MapGeneration.Build destroys them; PlayerCollide
        // passes over them because they carry no PowerUp.
        foreach (int x in new[] { 1, 3 })
        {
            GameObject obstacle = Make("Obstacle", world);
            obstacle.transform.position = new Vector3(x, 0, 89 + x);
            MapGeneration.Instance.GetTileFromPosition(x, 89 + x).AddItem(obstacle);
        }
    }
}

/// <summary>
/// Placeholder for the creature's flying animation, whose root motion moves it forward at the
/// Animator's MoveSpeed.
/// </summary>
public class FlightMotion : MonoBehaviour
{
    /// <summary>
    /// Units per second per unit of the Animator's MoveSpeed; at a MoveSpeed of 0.5 the creature
    /// moves 5 units a second.
    /// </summary>
    public float speed = 10;

    void Update()
    {
        // This needs an Animator on the same object, which the creature prefab supplies.
        transform.position = transform.position + transform.forward * (GetComponent<Animator>().GetFloat("MoveSpeed") * speed * Time.deltaTime);
    }
}
