// The host's part of the four scenes: the objects that the editor's scenes would hold, made from the scripts of
// src/ with placeholder art (named blank clips and sprites) and the values that the game plays with.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder runs when its scene is loaded by name. Script fields are filled by name through
/// Inspector.Set, so a name that does not match the script's own spelling (such as "increasBy")
/// throws MissingFieldException while the scene is being built.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer 9 goes to the craft as numberLayersForInvulnerable; obstacles sit on layer 8.
    /// </summary>
    const int ObstacleLayer = 8, InvulnerableLayer = 9;

    /// <summary>What each slider of the settings scene calls when it is moved, as the scene wires it.</summary>
    public static readonly Dictionary<Slider, Action> Wired = new Dictionary<Slider, Action>();

    /// <summary>The build order, the project's physics settings and the camera's view.</summary>
    public static void Register()
    {
        SceneManager.AddToBuild("_MainMenu1", MainMenu);
        SceneManager.AddToBuild("_Settings", Settings);
        SceneManager.AddToBuild("_ShopMenu", Shop);
        SceneManager.AddToBuild("GameScene1", Game);
        // With this rule, a craft on the invulnerable layer passes through obstacles without
        // colliding.
        Physics2D.IgnoreLayerCollision(InvulnerableLayer, ObstacleLayer);
        // The view is a 32-unit square centred on the origin (x and y from -16 to 16), so the
        // craft at y = -12 is visible.
        Engine.view = new Rect(-16, -16, 32, 32);
    }

    static void MainMenu()
    {
        Audio();
        var menu = Make("Menu");
        Button("MenuManager.StartGame", "Start", menu);
        Button("MenuManager.SettingsButton", "Settings", menu);
        Button("MenuManager.ShopButton", "Shop", menu);
        Button("MenuManager.GameExitButton", "Exit", menu);
        // Set returns the component it was called on, which lets the calls be chained.
        Make("MenuManager").AddComponent<MenuManager>().Set("menu", menu);
        var camera = Make("MenuCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        // The menu camera turns about the Planet object, which is created just for this purpose.
        camera.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = Make("Planet").transform;
    }

    static void Settings()
    {
        var menu = Make("SettingsMenu");
        var settings = menu.AddComponent<SettingsMenuManager>();
        // This drops the sliders of an earlier load of the scene before the new ones are added.
        Wired.Clear();
        // Each string names both the slider's object and the SettingsMenuManager field it fills,
        // and is paired with the update method that Slide calls for it.
        foreach (var (field, changed) in new (string, Action)[] { ("mainVolumeSlider", settings.MainVolumeUpdate),
            ("backgroundMusicVolumeSlider", settings.BackgroundMusicVolumeUpdate), ("soundVolumeSlider", settings.SoundVolumeUpdate) })
        {
            var slider = Bar(field, menu);
            settings.Set(field, slider);
            // The handler is bound to this scene's settings instance.
            Wired[slider] = changed;
        }
        Button("SettingsMenuManager.ReturnButton", "Return", menu);
        Button("SettingsMenuManager.ResetRecordButton", "Reset progress", menu);
    }

    static void Shop()
    {
        var shop = Make("Shop");
        shop.AddComponent<ShopManager>().Set("coinsText", Label("Coins", shop));
        // The arguments are the maximum count, the starting price and the step. BagOfLives, for
        // example, can be bought at most 3 times, starts at 50 and has a step of 1.
        Item<BagOfLives>(shop, 3, 50, 1);
        Item<EnhancedAmplification>(shop, 5, 30, 0.2f);
        Item<ExperiencedMechanic>(shop, 4, 40, 0.15f);
        Item<ExperiencedPilot>(shop, 4, 40, 0.15f);
        Item<ImprovedCounters>(shop, 5, 30, 2);
        Item<LargeFuelTank>(shop, 5, 30, 0.25f);
        Item<NewBatteries>(shop, 4, 40, 0.15f);
        Item<PocketRetarders>(shop, 4, 40, 0.2f);
        Item<ThickenedGun>(shop, 4, 40, 0.2f);
        Button("ShopManager.ReturnMainMenu", "Return", shop);
    }

    /// <summary>
    /// The script sits on its own button, named "&lt;Type&gt;.Buy", so "click BagOfLives.Buy"
    /// passes Click's label check. Member then finds the single component of that type. Price and
    /// count labels are named "&lt;Type&gt; price" and "&lt;Type&gt; count".
    /// </summary>
    static void Item<T>(GameObject shop, int max, int price, float step) where T : AbstractItems, new()
    {
        var name = typeof(T).Name;
        var button = Button(name + ".Buy", name, shop);
        button.AddComponent<T>().Set("countMax", max).Set("startPrice", price).Set("increasBy", step).Set("buttonImage", button.AddComponent<Image>())
            .Set("priceText", Label(name + " price", shop)).Set("countText", Label(name + " count", shop));
    }

    static void Game()
    {
        Audio();
        var hud = Make("GameMenu");
        // The pause and game-over menus start inactive, and the GameManager receives them as
        // fields.
        var pause = Make("PauseMenu", active: false);
        var over = Make("GameOverMenu", active: false);
        Button("GameManager.PauseCuntinue", "Pause", hud);
        // Pause on the HUD and Continue in the pause menu are two labels with the same name, and
        // both call PauseCuntinue.
        Button("GameManager.PauseCuntinue", "Continue", pause);
        Button("GameManager.SettingsButton", "Settings", pause);
        Button("GameManager.ReturnMainMenu", "Main menu", pause);
        Button("GameManager.RestartGame", "Restart", over);
        Button("GameManager.ReturnMainMenu", "Main menu", over);
        Make("GameManager").AddComponent<GameManager>().Set("gameOverMenu", over).Set("pauseMenu", pause).Set("gameMenu", hud)
            .Set("scoreText", Label("Score", hud)).Set("recordScoreText_1", Label("Record", hud))
            .Set("HPText", Label("HP", hud)).Set("coinsText", Label("Coins", hud))
            .Set("resultScoreText", Label("ResultScore", over)).Set("recordScoreText_2", Label("ResultRecord", over))
            .Set("backgroundMusic", new AudioClip("GameMusic")).Set("scorePerSecond", 9).Set("reloadScorePerSecond", 2)
            .Set("speedingGamePerSecond", 0.01f).Set("mutingMusicPerProcientAtPause", 50);

        // The fuel slider is made first so that the craft can hold it and FuelBackground can be
        // parented under it.
        var fuel = Bar("FuelSlider", hud);
        var craft = Make("Craft");
        craft.tag = "Player";
        craft.transform.position = new Vector3(0, -12, 0);
        craft.AddComponent<SpriteRenderer>();
        craft.AddComponent<Collider2D>().radius = 0.8f;
        // Bullet and sphere templates come from Engine.Prefab and run nothing until cloned. Each
        // Sound call also sets a matching volume field, so "shotPlayer" sets "volumeShotPlayer" to
        // 1. The three leap panels start inactive.
        craft.AddComponent<Player1>().Set("health", 5).Set("speedX", 0.3f).Set("speedY", 0.125f)
            .Set("rangeLeap", 4).Set("timeLeap", 0.64f).Set("cooldownLeap", 2).Set("maxBulletLoaded", 3).Set("cooldownBullets", 0.5f)
            .Set("costsFuelPerSecond", 0.04f).Set("timeLifeRegeneration", 15).Set("countLifeReheneration", 1)
            .Set("numberLayersForInvulnerable", InvulnerableLayer).Set("timeInvulneruble", 2)
            .Set("bulletPrefab", Bullet<BulletsController>("Bullet", 0.5f, 0.3f, Effect("BulletHit", 0.3f).Also<ParticleDestroy>()).gameObject)
            .Set("sphereBulletPtefab", Bullet<SphereBullets>("Sphere", 0.3f, 1, Effect("SphereHit", 0.5f).Also<CFX_AutoDestructShuriken>(d => d.OnlyDeactivate = true))
                .Set("offsetTransformForPlayer", new Vector3(0, 1.5f, 0)).gameObject)
            .Sound("shotPlayer", "Shot").Sound("deadPlayer", "CraftExplosion").Sound("hitPlayer", "Hit")
            .Sound("leapPlayer", "Leap").Sound("fewFuel", "FewFuel").Sound("addHealth", "Repair").Set("particleDead", Wreck())
            .Set("fuelSlider", fuel).Set("backgroundFuelSlider", Make("FuelBackground", fuel.gameObject).AddComponent<Image>())
            .Set("fewFuelIndicatorColor", new Color(1, 0, 0)).Set("procientFuelCountForIndicatorActivated", 25)
            .Set("invulnerubleSlider", Bar("InvulnerabilitySlider", hud, false))
            .Set("leapCountPannels", Enumerable.Range(1, 3).Select(i => Make("LeapPanel" + i, hud, false)).ToArray())
            .Set("attackModeText", Label("AttackMode", hud)).Set("attackModeNames", new[] { "Пули", "Сфера" });

        // One explosion template is shared by all four obstacle kinds.
        var explosion = Explosion();
        var obstacles = Make("ObstaclesManager").AddComponent<ObstaclesManager>().Set("countRandomLayers", 10);
        // The arguments run: sprite-on-child, health, contact damage, score, speed, spawn chance,
        // scoreSpawning. Meteorite is therefore 2 health, 1 damage, 10 score, speed 0.08, chance
        // 60 and threshold 0.
        obstacles.obstaclePrefabs = new[] {
            Obstacle<Meteorite>("Meteorite", false, 2, 1, 10, 0.08f, 60, 0, explosion).gameObject,
            Obstacle<MicroMoon>("MicroMoon", true, 4, 2, 20, 0.06f, 30, 30, explosion).Set("rotateSpeed", 2).Set("increasingChanceCoins", 1).gameObject,
            Obstacle<Camicadse1>("Camicadse1", false, 1, 2, 15, 0.05f, 20, 60, explosion)
                .Set("speedDash", 0.25f).Set("posYForActivatedDash", 2).Set("increasingChanceCoins", 2).gameObject,
            Obstacle<Camicadse2>("Camicadse2", true, 2, 3, 25, 0.05f, 10, 100, explosion).Set("speedDash", 0.2f).Set("posYForActivatedDash", 4)
                .Set("increasingChanceCoins", 2).Set("rotateSpeedStart", 2).Set("rotateSpeedDash", 10).gameObject };

        var loots = Make("LootsManager").AddComponent<LootsManager>().Set("spawnSpread", 1);
        // Each tuple fills a prefab field and a chance field named "chanceDropPerProcient_" plus
        // its kind. The coin, for example, sets "chanceDropPerProcient_Coin" to 30.
        foreach (var (prefab, kind, percent, pickup) in new (string, string, float, AbstractBoosts)[] {
            ("burrelFuelPrefab", "BurrelFuel", 20, Pickup<BurrelFuel>("FuelBarrel").Set("refillFuelCount", 0.5f)),
            ("throughBulletsBoostPrefab", "ThroughBullets", 5, Pickup<ThroughBullets>("ThroughBulletsBoost")),
            ("healthBoostPrefab", "HealthBoost", 5, Pickup<Health>("HealthBoost").Set("healthBonus", 1)),
            ("largeBulletsBoostPrefab", "LargeBullets", 5, Pickup<LargeBulletsBoosts>("LargeBulletsBoost").Set("largeMod", 2)),
            ("invulnerublePlayerBoostPrefab", "InvulnerublePlayer", 5, Pickup<InvulnerubleBoosts>("InvulnerableBoost")),
            ("leapPlayerBoostPrefab", "LeapPlayer", 5, Pickup<LeapBoost>("LeapBoost")),
            ("cooldownPlayerBoostPrefab", "CooldownBoostPlayer", 5, Pickup<CooldownBoost>("CooldownBoost").Set("cooldownDecreasePerProcient", 50)),
            ("slowdownTimeBoostPrefab", "SlowdownTimeBoostPrefab", 5, Pickup<SlowdownTime>("SlowdownTimeBoost").Set("slowCount", 0.2f)),
            ("coinPrefab", "Coin", 30, Pickup<Coins>("Coin").Sound("onReceipt", "CoinSound")) })
            loots.Set(prefab, pickup.gameObject).Set("chanceDropPerProcient_" + kind, percent);

        // The three boost-effect sliders start inactive on the HUD.
        Make("BoostsManager").AddComponent<BoostsManager>().Set("throughBulletsEffectSlider", Bar("ThroughBulletsSlider", hud, false))
            .Set("largeBulletsEffectSlider", Bar("LargeBulletsSlider", hud, false))
            .Set("boostCooldownBulletsEffectSlider", Bar("CooldownBulletsSlider", hud, false));

        var background = Make("Background");
        background.AddComponent<SpriteRenderer>();
        var scroll = background.AddComponent<MoveBackGround>();
        scroll.rad = 20;
        scroll.speed = 2;
    }

    static void Audio()
    {
        // MainMenu and Game both call this, so each of those scenes builds its own AudioManager.
        var audio = Make("AudioManager");
        AudioSource Source(string clip)
        {
            var source = audio.AddComponent<AudioSource>();
            // A null name leaves the source without a clip; the sound and background-music sources
            // start this way.
            source.clip = clip == null ? null : new AudioClip(clip);
            return source;
        }
        audio.AddComponent<AudioManager>().Set("soundSource", Source(null)).Set("backgroundMusicSource", Source(null))
            .Set("menuMusic", Source("MenuMusic")).Sound("buttonOnClick", "Click").Sound("gettingBoost", "Boost")
            .Sound("onBuy", "Buy").Sound("errorBuy", "Error");
    }

    /// <summary>
    /// Builds an obstacle template on the obstacle layer with tag "Obstacle". When spriteChild is
    /// set, the renderer goes on a child "&lt;name&gt;Sprite", which is also given to the script's
    /// sprite field; otherwise the renderer is on the body itself.
    /// </summary>
    static T Obstacle<T>(string name, bool spriteChild, int health, int damage, int score, float speed, float chance, float threshold,
        GameObject explosion) where T : AbstractObstacles, new()
    {
        var body = Body(name, 1, tag: "Obstacle", layer: ObstacleLayer);
        var sprite = spriteChild ? Make(name + "Sprite", body) : body;
        sprite.AddComponent<SpriteRenderer>();
        var obstacle = body.AddComponent<T>().Set("health", health).Set("standartSpeed", speed).Set("randomScalePerProcient", 20)
            .Set("particleDead", explosion).Sound("deadObstacle", "Explosion");
        // These four fields are assigned directly; every other field goes through Inspector.Set.
        obstacle.damageAtTouch = damage;
        obstacle.scoreAtDestroy = score;
        obstacle.procientSpawn = chance;
        obstacle.scoreSpawning = threshold;
        return spriteChild ? obstacle.Set("sprite", sprite) : obstacle;
    }

    static T Bullet<T>(string name, float speed, float radius, ParticleSystem hit) where T : BulletsController, new()
    {
        var body = Body(name, radius);
        body.AddComponent<SpriteRenderer>();
        // Bullets get a collider that is not a trigger, of the given radius.
        return body.AddComponent<T>().Set("speed", speed).Set("destroyPartocle", hit);
    }

    static T Pickup<T>(string name) where T : AbstractBoosts, new()
    {
        var body = Body(name, 0.7f, trigger: true);
        body.AddComponent<SpriteRenderer>();
        // Every pickup is a trigger of radius 0.7, with timeEffect 5 and speed 0.05.
        return body.AddComponent<T>().Set("timeEffect", 5).Set("speed", 0.05f);
    }

    /// <summary>
    /// A template object from Engine.Prefab with a tag, a layer and a circle collider. It defaults
    /// to untagged, layer 0 and solid.
    /// </summary>
    static GameObject Body(string name, float radius, bool trigger = false, string tag = "Untagged", int layer = 0)
    {
        var body = Engine.Prefab(name);
        body.tag = tag;
        body.layer = layer;
        var collider = body.AddComponent<Collider2D>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        return body;
    }

    static ParticleSystem Effect(string name, float duration)
    {
        var effect = Engine.Prefab(name).AddComponent<ParticleSystem>();
        effect.duration = duration;
        return effect;
    }

    /// <summary>Adds a script beside the effect and hands the effect on.</summary>
    static ParticleSystem Also<T>(this ParticleSystem effect, Action<T> setUp = null) where T : MonoBehaviour, new()
    {
        // Returning the effect lets Also calls be chained on one object, as Explosion and Wreck
        // do.
        var script = effect.gameObject.AddComponent<T>();
        setUp?.Invoke(script);
        return effect;
    }

    /// <summary>Removed once played, turning as it goes, with debris that flies off in a random direction.</summary>
    static GameObject Explosion()
    {
        var explosion = Effect("Explosion", 1).Also<CFX_AutoDestructShuriken>().Also<CFX_AutoRotate>(r => r.rotation = new Vector3(0, 0, 90)).gameObject;
        // The debris is a child of the template, so it is copied along with each explosion.
        var debris = Make("Debris", explosion);
        debris.AddComponent<CFX_Demo_RandomDir>().max = new Vector3(0, 0, 360);
        var flight = debris.AddComponent<CFX_Demo_RandomDirectionTranslate>();
        flight.speed = 3;
        flight.axis = new Vector3(1, 1, 0);
        return explosion;
    }

    /// <summary>The craft's wreck: a looped effect that drifts until it is stopped, and is then removed.</summary>
    static ParticleSystem Wreck()
    {
        var wreck = Effect("Wreck", 1);
        wreck.loop = true;
        // The wreck loops until CFX_AutoStopLoopedEffect stops it after its effectDuration of 2.
        // It drifts along Vector3.up and is then destroyed.
        return wreck.Also<CFX_AutoStopLoopedEffect>(s => s.effectDuration = 2).Also<CFX_Demo_Translate>(t => { t.speed = 1; t.axis = Vector3.up; })
            .Also<CFX_AutoDestructShuriken>();
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name);
        // The parent is set before activation, so an inactive object made under a parent is
        // inactive from the start.
        if (parent != null) made.transform.parent = parent.transform;
        made.SetActive(active);
        return made;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A button is its label, named for the Type.Method that it calls.</summary>
    static GameObject Button(string method, string text, GameObject parent) => Label(method, parent, text).gameObject;

    static Slider Bar(string name, GameObject parent, bool active = true) => Make(name, parent, active).AddComponent<Slider>();

    /// <summary>
    /// The volume field is "volume" plus the field name with its first letter raised: "deadPlayer"
    /// gives "volumeDeadPlayer", set to 1. An empty field name throws on field[0].
    /// </summary>
    static T Sound<T>(this T script, string field, string clip) where T : MonoBehaviour =>
        script.Set(field, new AudioClip(clip)).Set("volume" + char.ToUpper(field[0]) + field.Substring(1), 1);
}
