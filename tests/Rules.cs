// The rules and branches that the jobs rest on.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test gets a fresh Play instance, so it starts with an empty save folder, and Dispose then
/// fails the test if the engine logged any error.
/// </summary>
public class Rules : Play
{
    [Fact]
    public void LeapCountIsHeldToThePanels()
    {
        var craft = StartGame();
        // The setter holds the count to three: 2 is kept as it is, but 10 reads back as 3.
        craft.CountLeap = 2;
        Assert.Equal(2, craft.CountLeap);
        craft.CountLeap = 10;
        Assert.Equal(3, craft.CountLeap);
        // A leap boost dropped where Crash drops its meteorite reaches the craft, yet the count
        // already at 3 stays there.
        Spawn("leapPlayerBoostPrefab", 0, -12);
        Do("wait 0.06");
        Assert.Equal(3, craft.CountLeap);
    }

    [Fact]
    public void BuyingWithoutCoinsOrAtTheMaxPlaysTheErrorAndChangesNothing()
    {
        // The save folder starts empty, so there are no coins; the first Buy must fail and leave
        // the item at 0/3.
        Do("click MenuManager.ShopButton", "wait 0.06", "show", "click BagOfLives.Buy");
        var shown = Show();
        Assert.Contains("sounds: Error", shown);
        Assert.Contains("BagOfLives count: 0/3", shown);
        Assert.Equal(0, SaveProgressManager.AddHealthStart);
        SaveProgressManager.Coins = 1000;
        // Three buys take 350 of the 1000 coins, and the fourth, at 3/3, is refused with the error
        // sound.
        Do("click BagOfLives.Buy", "click BagOfLives.Buy", "click BagOfLives.Buy", "show", "click BagOfLives.Buy");
        shown = Show();
        Assert.Contains("sounds: Error", shown);
        Assert.Contains("BagOfLives count: 3/3", shown);
        Assert.Contains("BagOfLives price: 400", shown);
        Assert.Equal(650, SaveProgressManager.Coins);
        Assert.Equal(3, SaveProgressManager.AddHealthStart);
    }

    [Fact]
    public void AnUnbeatenRecordIsKeptAndAnEndedGameDoesNotPause()
    {
        // A game that crashes at once scores below this preset record of 1000, so the record keeps
        // its value.
        SaveProgressManager.RecordScoreGameScene1 = 1000;
        var craft = StartGame();
        Crash(craft);
        Assert.Equal(1000, SaveProgressManager.RecordScoreGameScene1);
        Assert.Contains("ResultRecord: Рекорд: 1000", Show());
        // Escape after the game has ended must not set the time scale to zero.
        Do("key Escape", "wait 0.06");
        Assert.NotEqual(0, Time.timeScale);
    }

    [Fact]
    public void ASecondPickupRestartsATimedBoostAndItsBaseValueComesBack()
    {
        var craft = StartGame();
        Spawn("largeBulletsBoostPrefab", 0, -12);
        Spawn("cooldownPlayerBoostPrefab", 0, -12);
        // Each second pickup comes three seconds after the first one, so the boosted values still
        // holding after six seconds show that the timer restarted.
        Do("wait 3");
        Spawn("largeBulletsBoostPrefab", 0, -12);
        Spawn("cooldownPlayerBoostPrefab", 0, -12);
        Do("wait 3");
        Assert.Equal((2f, 0.25f), (craft.bulletsScale, craft.cooldownBullets));
        // The base values, 1 and 0.5, must come back within the three seconds that Until allows.
        Until(() => craft.bulletsScale == 1 && craft.cooldownBullets == 0.5f);
    }

    [Fact]
    public void ObstaclesSpawnOnlyPastTheirScoreThreshold()
    {
        StartGame();
        // The other obstacles are off, because the calm start set them to -1, so only MicroMoon
        // can appear, and only at this threshold.
        Prefab("MicroMoon").GetComponent<MicroMoon>().procientSpawn = 100;
        Do("wait 2.2");
        Assert.Empty(All<AbstractObstacles>());
        Until(() => All<MicroMoon>().Length == 1);
        Assert.True(One<GameManager>().score > 30);
    }

    [Fact]
    public void KamikazesDashOnceBelowTheirHeightTheSecondAtTheCraft()
    {
        var craft = StartGame();
        // Random scaling is turned off so that the speeds read back exactly.
        Prefab("Camicadse1").GetComponent<Camicadse1>().Set("randomScalePerProcient", 0);
        var first = Spawn("Camicadse1", 0, 3, 180).GetComponent<Camicadse1>();
        Do("wait 0.1");
        Assert.Equal(0.05f, Get(first, "speed"));
        // The kamikaze is spawned at height 3, facing down; its dash starts once it is below 2.
        Until(() => first.transform.position.y < 2);
        Do("wait 0.02");
        Assert.Equal(0.25f, Get(first, "speed"));
        var second = Spawn("Camicadse2", 8, 0).transform;
        var distance = (second.position - craft.transform.position).magnitude;
        Do("wait 0.2");
        // In 0.2 seconds the second kamikaze must close 1.5 to 2.6 units on the craft.
        Assert.InRange((second.position - craft.transform.position).magnitude, distance - 2.6f, distance - 1.5f);
    }

    [Fact]
    public void ThroughBulletsFlyOnAfterAHit()
    {
        var craft = StartGame();
        craft.throughBullets = true;
        var rock = Spawn("Meteorite", 0, -4);
        Do("key Space", "wait 0.6");
        // A single shot hits the rock and stays alive, leaving it at health 1.
        Assert.Equal(1, Get(rock.GetComponent<Meteorite>(), "health"));
        Assert.Single(All<BulletsController>());
    }

    [Fact]
    public void SettingsFromThePausePanelComeBackToIt()
    {
        StartGame();
        Do("key Escape", "wait 0.06", "click GameManager.SettingsButton", "wait 0.06");
        var shown = Show();
        // The settings scene loads on top of the game scene, and the pause panel's Continue is
        // hidden.
        Assert.Contains("scenes: GameScene1, _Settings ", shown);
        Assert.DoesNotContain("Continue", shown);
        Do("key Escape", "wait 0.06", "click SettingsMenuManager.ReturnButton", "wait 0.1");
        Assert.Contains("GameManager.PauseCuntinue: Continue", Show());
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void WithoutASaveFileTheDefaultsAreReadAndNothingIsWritten()
    {
        // Only defaults are read here, and the folder must stay empty, so reading writes no file.
        Assert.Equal((0, 0, 0.3f, 1, 1f), (SaveProgressManager.Coins, SaveProgressManager.RecordScoreGameScene1, SaveProgressManager.MainVolume,
            SaveProgressManager.AddScorePerSecond, SaveProgressManager.MaxFuelCountModifier));
        Assert.Equal(0, SaveProgressManager.OutSaveItem("BagOfLives").count);
        Assert.Empty(Directory.GetFiles(Saves));
    }
}
