// One test for each job of shared/JOBS.md, in its order.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Menu tests issue their commands at once, while tests that need play call StartGame, which hands
/// back the craft. The short waits of 0.02 to 0.06 after an input give the frames in which that
/// input takes effect before the checks.
/// </summary>
public class Jobs : Play
{
    [Fact]
    public void MainMenuOpensWithItsMusicAndButtons()
    {
        var shown = Show();
        // The space after the scene name shows that the menu scene is the only one loaded. In the
        // settings test a second name follows at that point.
        Assert.Contains("scenes: _MainMenu1 ", shown);
        Assert.Contains("music: MenuMusic", shown);
        foreach (var button in new[] { "StartGame: Start", "SettingsButton: Settings", "ShopButton: Shop", "GameExitButton: Exit" })
            Assert.Contains("MenuManager." + button, shown);
    }

    [Fact]
    public void GameClockScoresFollowsTheRecordAndSpeedsUp()
    {
        // This record is above the score expected after 1.1 seconds, so the first check shows the
        // saved record and the last shows it overtaken.
        SaveProgressManager.RecordScoreGameScene1 = 20;
        StartGame();
        Do("wait 1.1");
        var shown = Show();
        Assert.Equal(15, One<GameManager>().score); // a tick at once and one each half second, (9 + 1) / 2 each
        Assert.Contains("Score: Счет:15", shown);
        Assert.Contains("Record: Рекорд:20", shown);
        // The game speed has risen from 1 to 1.02 in those 1.1 seconds.
        Assert.Equal(1.02, Time.timeScale, 3);
        Assert.Contains("music: GameMusic", shown);
        Assert.Contains("Coins: 0", shown);
        Do("wait 1");
        // Two more half-second ticks of 5 take the score from 15 to 25, past the old record of 20,
        // so the shown record now follows the score.
        Assert.Contains("Record: Рекорд:25", Show());
    }

    [Fact]
    public void CraftFliesAndLeapsOverObstacles()
    {
        var craft = StartGame();
        // With one leap stored exactly one panel is lit, and none is lit once the leap is used.
        var panels = (GameObject[])Get(craft, "leapCountPannels");
        Until(() => craft.CountLeap == 1);
        Assert.Single(panels, p => p.activeInHierarchy);
        Do("key LeftControl", "wait 0.02");
        // The obstacle appears in the craft's column just after the leap starts. The health check
        // below then shows that the leap carried the craft over it unharmed.
        Spawn("Meteorite", 0, -10, 90);
        Assert.Equal(0, craft.CountLeap);
        Assert.DoesNotContain(panels, p => p.activeInHierarchy);
        var peak = -12f;
        // This samples the height every 0.02 seconds for 1.4 seconds. The leap rises 4 units, from
        // -12 to -8, and lands back at -12.
        for (var i = 0; i < 70; i++, Do("wait 0.02")) peak = System.Math.Max(peak, craft.transform.position.y);
        Assert.Equal(-8, peak);
        Assert.Equal(-12, craft.transform.position.y);
        Assert.Equal(5, craft.health);
        Until(() => craft.CountLeap == 1, 4);
        // Steering works between leaps: a full axis held for 0.2 seconds moves the craft 2.9 to
        // 3.7 units to the right.
        Do("axis Horizontal 1", "wait 0.2", "axis Horizontal 0");
        Assert.InRange(craft.transform.position.x, 2.9f, 3.7f);
        // A leap started off the centre line still ends at the start height of -12.
        Do("key LeftControl", "wait 1.4");
        Assert.Equal(-12, craft.transform.position.y);
    }

    [Fact]
    public void SpaceFiresLoadedShotsThatHurtWhatTheyHitAndLeaveTheView()
    {
        StartGame();
        var rock = Spawn("Meteorite", 0, -4).GetComponent<Meteorite>();
        // The first shot takes the rock's health down to 1 and is used up on the hit. The second
        // shot destroys the rock.
        Do("key Space", "wait 0.6");
        Assert.Equal(1, Get(rock, "health"));
        Assert.Empty(All<BulletsController>());
        Do("key Space", "wait 0.6");
        Assert.True(rock == null);
        // Four presses 0.02 seconds apart leave only three shots in flight. After 1.5 more seconds
        // all three have left the view and are gone.
        Do("key Space", "wait 0.02", "key Space", "wait 0.02", "key Space", "wait 0.02", "key Space", "wait 0.02");
        Assert.Equal(3, All<BulletsController>().Length);
        Do("wait 1.5");
        Assert.Empty(All<BulletsController>());
    }

    [Fact]
    public void LeftShiftChargesASphereThatSpaceReleases()
    {
        StartGame();
        // LeftShift switches the mode text to the sphere and creates a sphere of scale 0, which
        // grows without further input.
        Do("key LeftShift", "wait 0.1");
        Assert.Contains("AttackMode: Сфера", Show());
        var sphere = One<SphereBullets>();
        Assert.Equal(0, sphere.transform.localScale.x);
        Until(() => sphere.transform.localScale.x == 0.25f);
        // Space at scale 0.25 does not release the sphere. At 0.5 it does, and a second sphere
        // appears while the released one moves up from the craft's height of -12.
        Do("key Space", "wait 0.1");
        Assert.False(sphere.attack);
        Until(() => sphere.transform.localScale.x == 0.5f);
        Do("key Space", "wait 0.1");
        Assert.True(sphere.attack);
        Assert.Equal(2, All<SphereBullets>().Length);
        Assert.True(sphere.transform.position.y > -10);
        // Switching back to bullets removes the unreleased sphere and keeps the released one.
        Do("key LeftShift", "wait 0.1");
        Assert.Equal(new[] { sphere }, All<SphereBullets>());
        Assert.Contains("AttackMode: Пули", Show());
    }

    [Fact]
    public void ObstaclesAppearAtTheTopFlyOnAndBurstWhenKilled()
    {
        StartGame();
        // With procientSpawn at 100 on the prefab, the obstacle that appears is expected to be a
        // meteorite.
        Prefab("Meteorite").GetComponent<Meteorite>().procientSpawn = 100;
        Until(() => All<AbstractObstacles>().Length > 0);
        var rock = One<Meteorite>();
        Assert.Equal(ObstaclesManager.spawnPosY, rock.transform.position.y, 1);
        Do("wait 1");
        // After a second the meteorite is below 14, so it has flown downward from the spawn
        // height.
        Assert.True(rock.transform.position.y < 14);
        One<LootsManager>().Set("chanceDropPerProcient_Coin", 100);
        var score = One<GameManager>().score;
        // AtTouch(2) is a fatal hit here. The score grows by scoreAtDestroy at once, while the
        // rock goes only a frame later, leaving one particle burst and, with the coin chance at
        // 100, one coin.
        rock.AtTouch(2);
        Assert.Equal(score + rock.scoreAtDestroy, One<GameManager>().score);
        Do("wait 0.02");
        Assert.True(rock == null);
        Assert.Single(All<ParticleSystem>());
        Assert.Contains("pickups: Coins 1", Show());
    }

    [Fact]
    public void HitsHurtBothBlinkAndShieldAndAFatalOneEndsTheGame()
    {
        var craft = StartGame();
        Do("wait 1");
        // The craft sits at y -12, so a rock placed there hits it within 0.06 seconds: health
        // drops from 5 to 4 and the rock is gone.
        var rock = Spawn("Meteorite", 0, -12);
        Do("wait 0.06");
        Assert.Equal(4, craft.health);
        Assert.True(rock == null);
        // While the craft is on layer 9 the InvulnerabilitySlider is shown. The sprite blinks off
        // within 0.2 seconds, and layer 0 returns within 2.5 seconds.
        Assert.Equal(9, craft.gameObject.layer);
        Assert.Contains("InvulnerabilitySlider", Show());
        Until(() => !craft.GetComponent<SpriteRenderer>().enabled, 0.2f);
        Until(() => craft.gameObject.layer == 0, 2.5f);
        Assert.DoesNotContain("InvulnerabilitySlider", Show());
        // After a second hit, the boost taken one second later keeps layer 9 for 3.5 seconds after
        // that hit. That is longer than the 2.5 seconds a hit alone gave.
        Spawn("Meteorite", 0, -12);
        Do("wait 1");
        Spawn("invulnerublePlayerBoostPrefab", 0, -12);
        Do("wait 2.5");
        Assert.Equal(9, craft.gameObject.layer);
        Assert.Contains("InvulnerabilitySlider", Show());
        Until(() => craft.gameObject.layer == 0, 5);
        // A fatal crash destroys the craft and saves a score above 0 as the record. The result
        // panel shows that record as both the score and the record.
        Crash(craft);
        Assert.True(craft == null);
        var record = SaveProgressManager.RecordScoreGameScene1;
        Assert.True(record > 0);
        var shown = Show();
        Assert.Contains("ResultScore: Счет: " + record, shown);
        Assert.Contains("ResultRecord: Рекорд: " + record, shown);
    }

    [Fact]
    public void FuelDrainsWarnsWhenLowCostsHealthWhenDryAndRefills()
    {
        var craft = StartGame();
        var (fuel, background) = ((Slider)Get(craft, "fuelSlider"), (Image)Get(craft, "backgroundFuelSlider"));
        // The first drop takes the gauge from 1 to 0.98.
        Until(() => fuel.value < 1);
        Assert.Equal(0.98f, fuel.value, 3);
        Assert.Equal(new Color(1, 1, 1), background.color);
        // Just under 0.22 the gauge background turns red and FewFuel is shown. Below 0.2 the test
        // expects white again.
        craft.Set("fuelCount", 0.22f);
        Until(() => fuel.value < 0.22f);
        Assert.Equal(new Color(1, 0, 0), background.color);
        Assert.Contains("FewFuel", Show());
        Until(() => fuel.value < 0.2f);
        Assert.Equal(new Color(1, 1, 1), background.color);
        // Running dry costs one health and puts the tank back at 0.5.
        craft.Set("fuelCount", 0.01f);
        Until(() => craft.health == 4);
        Assert.Equal(0.5f, Get(craft, "fuelCount"));
        // A barrel taken at 0.9 gives exactly 1, so the refill stops at a full tank.
        craft.Set("fuelCount", 0.9f);
        Spawn("burrelFuelPrefab", 0, -12);
        Do("wait 0.06");
        Assert.Equal(1f, Get(craft, "fuelCount"));
    }

    [Fact]
    public void HealthRegeneratesAndAPickupAddsToIt()
    {
        var craft = StartGame();
        // At 12 seconds no health has come back yet. The first point arrives within the next 3
        // seconds, and the HP text follows.
        Do("wait 12");
        Assert.Equal(5, craft.health);
        Until(() => craft.health == 6, 3);
        Do("wait 0.06");
        Assert.Contains("HP: 6", Show());
        Spawn("healthBoostPrefab", 0, -12);
        Do("wait 0.06");
        // The pickup adds one more point above the regenerated 6, giving 7.
        Assert.Equal(7, craft.health);
    }

    [Fact]
    public void EachPickupGivesItsBoostAndTheTimedOnesEnd()
    {
        var craft = StartGame();
        // The low tank lets the barrel's refill show: 0.3 rises to between 0.77 and 0.8 after the
        // drain during the wait.
        craft.Set("fuelCount", 0.3f);
        var speed = Time.timeScale;
        foreach (var prefab in new[] { "invulnerublePlayerBoostPrefab", "cooldownPlayerBoostPrefab", "throughBulletsBoostPrefab", "largeBulletsBoostPrefab",
            "leapPlayerBoostPrefab", "slowdownTimeBoostPrefab", "burrelFuelPrefab", "healthBoostPrefab", "coinPrefab" })
            Spawn(prefab, 0, -12);
        Do("wait 0.06");
        Assert.Empty(All<AbstractBoosts>());
        Assert.Equal(9, craft.gameObject.layer);
        // Compared with the 0.5 that the final wait returns to, the cooldown boost halves the shot
        // cooldown to 0.25.
        Assert.Equal(0.25f, craft.cooldownBullets);
        Assert.True(craft.throughBullets);
        Assert.Equal(2, craft.bulletsScale);
        Assert.Equal(1, craft.CountLeap);
        // The slowdown takes about 0.2 off the game speed that held when the pickups were placed.
        Assert.InRange(Time.timeScale, speed - 0.201f, speed - 0.189f);
        Assert.InRange((float)Get(craft, "fuelCount"), 0.77f, 0.8f);
        Assert.Equal(6, craft.health);
        Assert.Equal(1, SaveProgressManager.Coins);
        var shown = Show();
        foreach (var slider in new[] { "InvulnerabilitySlider", "ThroughBulletsSlider", "LargeBulletsSlider", "CooldownBulletsSlider" })
            Assert.Contains(slider, shown);
        // All four timed boosts wear off within 8 seconds. After that the fuel gauge is the only
        // slider left.
        Until(() => !craft.throughBullets && craft.bulletsScale == 1 && craft.cooldownBullets == 0.5f && craft.gameObject.layer == 0, 8);
        Assert.Equal("FuelSlider", One<Slider>().gameObject.name);
    }

    [Fact]
    public void PickedCoinsAreSavedAndShownInTheGameAndTheShop()
    {
        StartGame();
        Spawn("coinPrefab", 0, -12);
        Do("wait 0.06");
        Assert.Equal(1, SaveProgressManager.Coins);
        Assert.Contains("Coins: 1", Show());
        // The coin count survives leaving the game: Escape pauses, the pause menu leads to the
        // main menu, and from there the test opens the shop.
        Do("key Escape", "wait 0.06", "click GameManager.ReturnMainMenu", "wait 0.06", "click MenuManager.ShopButton", "wait 0.06");
        Assert.Contains("Coins: 1", Show());
    }

    [Fact]
    public void EscapePausesTheGameAndGoesOnAtItsSpeed()
    {
        var craft = StartGame();
        var game = One<GameManager>();
        Do("wait 1", "key Escape", "wait 0.06");
        Assert.Equal(0, Time.timeScale);
        var shown = Show();
        Assert.Contains("GameManager.PauseCuntinue: Continue", shown);
        // Pausing sets the speed to 0 and lowers the music from 0.3 to 0.15. Fuel and score then
        // stay unchanged over two seconds.
        Assert.Contains("music 0.15", shown);
        var (fuel, score) = (Get(craft, "fuelCount"), game.score);
        Do("wait 2");
        Assert.Equal((fuel, score), (Get(craft, "fuelCount"), game.score));
        Do("key Escape", "wait 0.02");
        // On resuming, the speed is the one kept at the pause, plus at most 0.011.
        Assert.InRange(Time.timeScale, (float)Get(game, "beforePausedGameSpeed"), (float)Get(game, "beforePausedGameSpeed") + 0.011f);
        Assert.Contains("music 0.3", Show());
    }

    [Fact]
    public void SettingsChangeVolumesAtOnceSaveThemOnReturnAndResetDeletesTheSaves()
    {
        Do("click MenuManager.SettingsButton", "wait 0.06");
        var shown = Show();
        // Settings open on top of the menu, so both scenes are listed while the menu's buttons are
        // hidden.
        Assert.Contains("scenes: _MainMenu1, _Settings ", shown);
        Assert.DoesNotContain("MenuManager.StartGame", shown);
        Assert.Contains("mainVolumeSlider: 0.3 of 1", shown);
        Do("slide SettingsMenuManager.mainVolumeSlider 0.5", "slide SettingsMenuManager.backgroundMusicVolumeSlider 0.2",
            "slide SettingsMenuManager.soundVolumeSlider 0.7");
        Assert.Contains("volumes: main 0.5, music 0.2, sound 0.7", Show());
        // Moving a slider changes the volume at once, but the saved value stays 0.3 until Return
        // is clicked.
        Assert.Equal(0.3f, SaveProgressManager.MainVolume);
        Do("click SettingsMenuManager.ReturnButton", "wait 0.1");
        Assert.Equal((0.5f, 0.2f, 0.7f), (SaveProgressManager.MainVolume, SaveProgressManager.BackgroundVolume, SaveProgressManager.SoundVolume));
        Assert.Contains("scenes: _MainMenu1 ", Show());
        Assert.Contains("MenuManager.StartGame: Start", Show());
        SaveProgressManager.Coins = 50;
        Do("click MenuManager.ShopButton", "wait 0.06", "click BagOfLives.Buy", "click ShopManager.ReturnMainMenu", "wait 0.06");
        // After the purchase and the settings return there are two save files, and
        // ResetRecordButton removes all of them.
        Assert.Equal(2, Directory.GetFiles(Saves).Length);
        Do("click MenuManager.SettingsButton", "wait 0.06", "click SettingsMenuManager.ResetRecordButton");
        Assert.Empty(Directory.GetFiles(Saves));
    }

    [Fact]
    public void RestartLoadsAFreshGameAndMainMenuStopsTheGameMusic()
    {
        var craft = StartGame();
        Do("wait 1");
        Crash(craft);
        // Restart gives a new game whose score starts at one tick of 5 and whose craft has its
        // full health of 5.
        Do("click GameManager.RestartGame", "wait 0.06");
        Assert.True(One<GameManager>().gameIsActive);
        Assert.Equal(5, One<GameManager>().score);
        Assert.Equal(5, One<Player1>().health);
        Do("key Escape", "wait 0.06", "click GameManager.ReturnMainMenu", "wait 0.06");
        var shown = Show();
        Assert.Contains("scenes: _MainMenu1 ", shown);
        // The line ending right after MenuMusic shows that no game track is listed with it. The
        // music is back at 0.3 and the speed at 1.
        Assert.Contains("music: MenuMusic\n", shown);
        Assert.Contains("music 0.3", shown);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void UpgradesTakeTheirPriceDoubleItAreSavedAndApplyInTheNextGame()
    {
        SaveProgressManager.Coins = 1000;
        // Coins fall from 1000 to 960, so ThickenedGun cost 40, and its price then doubles to 80.
        Do("click MenuManager.ShopButton", "wait 0.06", "click ThickenedGun.Buy");
        var shown = Show();
        Assert.Contains("ThickenedGun price: 80", shown);
        Assert.Contains("ThickenedGun count: 1/4", shown);
        Assert.Contains("Coins: 960", shown);
        Assert.Equal((1, 80), (SaveProgressManager.OutSaveItem("ThickenedGun").count, SaveProgressManager.OutSaveItem("ThickenedGun").price));
        foreach (var item in new[] { "BagOfLives", "EnhancedAmplification", "ExperiencedMechanic", "ExperiencedPilot", "ImprovedCounters", "LargeFuelTank", "NewBatteries", "PocketRetarders" })
            Do($"click {item}.Buy");
        // The other eight first purchases cost 300 together, taking the coins from 960 to 660.
        Assert.Equal(660, SaveProgressManager.Coins);
        Do("click ShopManager.ReturnMainMenu", "wait 0.06");
        var craft = StartGame();
        // Every value here differs from a game without upgrades. For example, the shot cooldown of
        // 0.425 is 85 percent of the plain 0.5, and the first score tick is 6 instead of 5.
        Assert.Equal((6, 1.2f, 0.425f, 1.25f), (craft.health, craft.bulletsScale, craft.cooldownBullets, ((Slider)Get(craft, "fuelSlider")).maxValue));
        Assert.Equal(1.7f, (float)Get(craft, "cooldownLeap"), 3);
        Assert.Equal(12.75f, (float)Get(craft, "timeLifeRegeneration"), 3);
        Assert.Equal(6, One<GameManager>().score);
        Assert.Equal(0.008f, (float)Get(One<GameManager>(), "speedingGamePerSecond"), 4);
        Assert.Equal(6, (float)Get(Spawn("coinPrefab", 0, 0).GetComponent<Coins>(), "timeEffect"), 4);
    }

    [Fact]
    public void ProgressComesBackAfterTheProgramRestarts()
    {
        SaveProgressManager.Coins = 100;
        SaveProgressManager.RecordScoreGameScene1 = 40;
        // BagOfLives takes 50 of the 100 coins and its price doubles to 100. After Restart these
        // values come back together with the sound volume of 0.6.
        Do("click MenuManager.ShopButton", "wait 0.06", "click BagOfLives.Buy", "click ShopManager.ReturnMainMenu", "wait 0.06",
            "click MenuManager.SettingsButton", "wait 0.06", "slide SettingsMenuManager.soundVolumeSlider 0.6", "click SettingsMenuManager.ReturnButton");
        Restart();
        Assert.Contains("sound 0.6", Show());
        Do("click MenuManager.ShopButton", "wait 0.06");
        var shown = Show();
        Assert.Contains("Coins: 50", shown);
        Assert.Contains("BagOfLives count: 1/3", shown);
        Assert.Contains("BagOfLives price: 100", shown);
        Do("click ShopManager.ReturnMainMenu", "wait 0.06");
        // The bought life shows as a starting health of 6, and the record of 40 is shown as it was
        // set.
        Assert.Equal(6, StartGame().health);
        Assert.Contains("Record: Рекорд:40", Show());
    }

    [Fact]
    public void ExitEndsTheProgram()
    {
        Do("click MenuManager.GameExitButton");
        Assert.True(host.Quit);
    }

    [Fact]
    public void EffectsRemoveThemselvesAndThingsMoveOrTurn()
    {
        // The menu camera moves without input, so its x changes within half a second.
        var camera = One<CFX_Demo_RotateCamera>().transform;
        var start = camera.position;
        Do("wait 0.5");
        Assert.NotEqual(start.x, camera.position.x);
        var craft = StartGame();
        var background = One<MoveBackGround>().transform;
        Do("wait 1");
        Assert.InRange(background.position.y, -2.2f, -1.8f);
        // The background scrolls down, reaching about -2 after one second. Once it passes -20 it
        // jumps up by about 20, to between -0.2 and 0.
        background.position = new Vector3(0, -19.99f, 0);
        Do("wait 0.06");
        Assert.InRange(background.position.y, -0.2f, 0);

        // A meteorite killed away from the craft leaves an explosion with a turned rotation and
        // debris moved from its starting point. The explosion later destroys itself.
        Spawn("Meteorite", 0, 5).GetComponent<Meteorite>().AtTouch(100);
        Do("wait 0.1");
        var explosion = One<CFX_AutoDestructShuriken>();
        var debris = One<CFX_Demo_RandomDirectionTranslate>().transform;
        Assert.NotEqual(0, explosion.transform.rotation.z);
        Assert.NotEqual(0, debris.localPosition.magnitude);
        Until(() => explosion == null);

        // A shot that hits the rock makes one ParticleDestroy object, which later removes itself.
        Spawn("Meteorite", 0, -6);
        Do("key Space");
        Until(() => All<ParticleDestroy>().Length == 1);
        Until(() => All<ParticleDestroy>().Length == 0);
        // The sphere's destroy particles, created directly here, end by deactivating their object
        // rather than destroying it.
        var spark = Object.Instantiate((ParticleSystem)Get(((GameObject)Get(craft, "sphereBulletPtefab")).GetComponent<SphereBullets>(), "destroyPartocle"),
            Vector3.zero, Quaternion.identity);
        Until(() => !spark.gameObject.activeInHierarchy);
        Assert.True(spark != null);

        // The crash leaves a wreck that moves more than a unit, then disables itself with its
        // particles stopped, and is later destroyed.
        Crash(craft);
        var wreck = One<CFX_Demo_Translate>();
        var wreckStart = wreck.transform.position;
        Until(() => !wreck.enabled);
        Assert.True((wreck.transform.position - wreckStart).magnitude > 1);
        Assert.False(wreck.GetComponent<ParticleSystem>().isPlaying);
        Until(() => wreck == null);
    }
}
