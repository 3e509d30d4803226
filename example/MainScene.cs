using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of the scene "main" in code, as the engine would load them: the hero, the
/// canvas, the camera, the kill floor, the first ground layout and the prefabs.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// The screen is 1280 x 720 and the camera shows 14 units of height, so the hero, 10 units
    /// left of the camera, is on screen.
    /// </summary>
    public static void Register()
    {
        Screen.width = 1280;
        Screen.height = 720;
        Engine.Register("main", Build);
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, 0f);
        if (parent != null)
            made.transform.parent = parent.transform;
        return made;
    }

    static void Build()
    {
        GameObject knife = Dagger("Knife", "Weapon", 0.5f);
        GameObject dagger = Dagger("Dagger", "Untagged", -0.5f);
        var layouts = new GameObject[5];
        for (int i = 0; i < layouts.Length; i++)
            layouts[i] = Layout(i, dagger, layouts);

        GameObject player = Make("Player", tag: "Player");
        player.AddComponent<Rigidbody2D>().gravityScale = 10f;
        player.AddComponent<Collider2D>();
        Make("Sprite", player).AddComponent<Animator>();
        PlayerStats stats = player.AddComponent<PlayerStats>();
        CharacterControllerScript hero = player.AddComponent<CharacterControllerScript>();
        hero.powerUp = "empty";
        hero.audioSource = player.AddComponent<AudioSource>();
        hero.playerStats = stats;
        hero.knife = knife;
        // The six suits and six knives, each under the PlayerStats field of its name.
        foreach (string item in new[] { "earth", "green", "air", "cutthroat", "samurai", "overlord", "slicer", "bonescraper", "silence", "phantomsteel", "theend", "bloodrush" })
        {
            GameObject shown = Make(item, player);
            shown.SetActive(false);
            typeof(PlayerStats).GetField(item).SetValue(stats, shown);
        }

        GameObject canvas = Make("Canvas");
        PauseScript pause = canvas.AddComponent<PauseScript>();
        pause.playerStats = stats;
        stats.pauseScript = pause;
        hero.pauseScript = pause;
        stats.scoreTxt = Label("Score", canvas);
        stats.healthTxt = Label("Health", canvas);
        stats.distanceTxt = Label("Distance", canvas);
        stats.highScore = pause.highScore = Label("HighScore", canvas);
        pause.coinsText = Label("Coins", canvas);
        pause.coinsShop = Label("ShopCoins", canvas);
        pause.healthText = Label("ShopHealth", canvas);
        pause.damageText = Label("ShopDamage", canvas);
        pause.staminaText = Label("ShopStamina", canvas);
        pause.questText = Label("Quest", canvas);
        pause.shareText = Label("Share", canvas);
        pause.powerUpText = Label("PowerUpInfo", canvas);
        pause.pausePanel = Make("PausePanel", canvas);
        pause.slider = Make("StaminaSlider", canvas);
        hero.staminaSlider = pause.slider.AddComponent<Slider>();
        pause.shopPanel = Panel("ShopPanel", canvas);
        pause.buyPanel = Panel("BuyPanel", canvas);
        pause.suitsPanel = Panel("SuitsPanel", canvas);
        pause.knivesPanel = Panel("KnivesPanel", canvas);
        pause.quitPanel = Panel("QuitPanel", canvas);
        pause.sharePanel = Panel("SharePanel", canvas);

        GameObject camera = Make("Main Camera", x: 10f, y: 3f, tag: "MainCamera");
        camera.AddComponent<Camera>().orthographicSize = 7f;
        camera.AddComponent<FollowScript>().player = player.transform;

        GameObject floor = Make("Floor", y: -10f);
        floor.AddComponent<Collider2D>();
        floor.AddComponent<FloorCheck>().playerStats = stats;

        Object.Instantiate(layouts[0], new Vector3(10f, 0f, 0f), Quaternion.identity);
    }

    static Text Label(string name, GameObject canvas)
    {
        return Make(name, canvas).AddComponent<Text>();
    }

    static GameObject Panel(string name, GameObject canvas)
    {
        GameObject panel = Make(name, canvas);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// A thrown blade: the hero's knife, tagged Weapon, or an enemy's dagger.
    /// </summary>
    static GameObject Dagger(string name, string tag, float direction)
    {
        GameObject blade = Engine.Asset(Make(name, tag: tag));
        blade.AddComponent<Collider2D>();
        ThrowDagger throwDagger = blade.AddComponent<ThrowDagger>();
        throwDagger.direction = direction;
        throwDagger.duration = 2f;
        throwDagger.slashClip = blade.AddComponent<AudioSource>();
        return blade;
    }

    /// <summary>
    /// A ground layout, 62 units long: the Spawner of the next one at its start, a runner, a
    /// power-up box, a jumper and an enemy that throws daggers. The boxes float above the line of
    /// the quickdraw's ray.
    /// </summary>
    static GameObject Layout(int number, GameObject dagger, GameObject[] layouts)
    {
        GameObject layout = Engine.Asset(Make("Layout" + number));
        GameObject spawner = Make("Spawner", layout, 0f, 3f);
        spawner.AddComponent<Collider2D>();
        spawner.AddComponent<Spawner>().listGrounds = layouts;
        Enemy("Runner", "runner", layout, 14f + number);
        GameObject box = Make("PowerUp", layout, 22f, 3f);
        box.AddComponent<Collider2D>();
        box.AddComponent<RandomPowerup>();
        Enemy("Jumper", "jumper", layout, 32f - number);
        Enemy("Thrower", number % 2 == 0 ? "runner" : "jumper", layout, 46f).AddComponent<EnemyThrow>().knife = dagger;
        return layout;
    }

    static GameObject Enemy(string name, string type, GameObject layout, float x)
    {
        GameObject enemy = Make(name, layout, x, tag: "Enemy");
        enemy.AddComponent<Animator>();
        enemy.AddComponent<Collider2D>();
        if (type == "jumper")
            enemy.AddComponent<Rigidbody2D>().gravityScale = 10f;
        EnemyScript script = enemy.AddComponent<EnemyScript>();
        script.type = type;
        script.jumpTimer = 1f;
        script.smackSound = enemy.AddComponent<AudioSource>();
        script.slashSound = enemy.AddComponent<AudioSource>();
        return enemy;
    }
}
