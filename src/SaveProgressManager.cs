/*
 * Persists progress as JSON under the platform's persistent data folder, using one main file plus
 * a separate file per shop item. The main file holds coins, the record score, volumes and upgrade
 * modifiers. Each property getter reads and parses the main file again, and each setter reads it,
 * changes one field and rewrites the whole file. Nothing is cached, and a missing file yields the
 * defaults set in SavesFile. Item files are registered in the main file so ResetProgress can
 * delete them together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[Serializable]
internal class SavesFile
{
    /// <summary>
    /// Full paths of the item save files written so far, used by ResetProgress.
    /// </summary>
    public List<string> itemsPath;
    
    public int coins;
    public int recordScoreGameScene1;
    /// <summary>
    /// These initializers are the values read whenever the main file does not exist yet: volumes
    /// 0.3, multipliers 1 and one score per second.
    /// </summary>
    public float mainVolume = 0.3f;
    public float backgroundVolume = 0.3f;
    public float soundVolume = 0.3f;
    public int addHealthStart;

    public float speedingGamePerSecondModifier = 1;
    public int addScorePerSecond = 1;
    public float bulletsScaleModifier = 1;
    public float cooldownBulletsModifier = 1;
    public float cooldownLeapsModifier = 1;
    public float timeLifeRegenerationModifier = 1;
    public float maxFuelCountModifier = 1;
    public float timeEffectsModifier = 1;

}

internal static class SaveProgressManager
{
    private static readonly string PathToSaves;

    static SaveProgressManager()
    {
        // Only the main file name is joined here; item files reuse this path as a prefix.
        PathToSaves = Path.Combine(Application.persistentDataPath, "SaveProgressFile");
    }

    /// <summary>
    /// Does nothing when the main file is absent. Otherwise it deletes each registered item file
    /// that still exists, then the main file, so every value falls back to its default on the next
    /// read.
    /// </summary>
    public static void ResetProgress()
    {
        if (File.Exists(PathToSaves))
        {
            foreach (var path in OutSaveFile().itemsPath.ToArray())
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            
            File.Delete(PathToSaves);
        }
    }

    /// <summary>
    /// Each access is a full file read, and a compound update such as Coins -= price reads twice
    /// and writes once.
    /// </summary>
    public static int Coins
    {
        get => OutSaveFile().coins;
        set
        {
            var s = OutSaveFile();
            s.coins = value;
            SaveFile(s);
        }
    }

    public static int RecordScoreGameScene1
    {
        get => OutSaveFile().recordScoreGameScene1;
        set
        {
            var s = OutSaveFile();
            s.recordScoreGameScene1 = value;
            SaveFile(s);
        }
    }
    
    public static float MainVolume
    {
        get => OutSaveFile().mainVolume;
        set
        {
            var s = OutSaveFile();
            s.mainVolume = value;
            SaveFile(s);
        }
    }
    public static float BackgroundVolume
    {
        get => OutSaveFile().backgroundVolume;
        set
        {
            var s = OutSaveFile();
            s.backgroundVolume = value;
            SaveFile(s);
        }
    }
    public static float SoundVolume
    {
        get => OutSaveFile().soundVolume;
        set
        {
            var s = OutSaveFile();
            s.soundVolume = value;
            SaveFile(s);
        }
    }
    
    public static float SpeedingGamePerSecondModifier
    {
        get => OutSaveFile().speedingGamePerSecondModifier;
        set
        {
            var s = OutSaveFile();
            s.speedingGamePerSecondModifier = value;
            SaveFile(s);
        }
    }
    public static int AddScorePerSecond
    {
        get => OutSaveFile().addScorePerSecond;
        set
        {
            var s = OutSaveFile();
            s.addScorePerSecond = value;
            SaveFile(s);
        }
    }
    public static int AddHealthStart
    {
        get => OutSaveFile().addHealthStart;
        set
        {
            var s = OutSaveFile();
            s.addHealthStart = value;
            SaveFile(s);
        }
    }
    public static float BulletsScaleModifier
    {
        get => OutSaveFile().bulletsScaleModifier;
        set
        {
            var s = OutSaveFile();
            s.bulletsScaleModifier = value;
            SaveFile(s);
        }
    }
    public static float CooldownBulletsModifier
    {
        get => OutSaveFile().cooldownBulletsModifier;
        set
        {
            var s = OutSaveFile();
            s.cooldownBulletsModifier = value;
            SaveFile(s);
        }
    }
    public static float CooldownLeapsModifier
    {
        get => OutSaveFile().cooldownLeapsModifier;
        set
        {
            var s = OutSaveFile();
            s.cooldownLeapsModifier = value;
            SaveFile(s);
        }
    }
    public static float TimeLifeRegenerationModifier
    {
        get => OutSaveFile().timeLifeRegenerationModifier;
        set
        {
            var s = OutSaveFile();
            s.timeLifeRegenerationModifier = value;
            SaveFile(s);
        }
    }
    public static float MaxFuelCountModifier
    {
        get => OutSaveFile().maxFuelCountModifier;
        set
        {
            var s = OutSaveFile();
            s.maxFuelCountModifier = value;
            SaveFile(s);
        }
    }
    public static float TimeEffectsModifier
    {
        get => OutSaveFile().timeEffectsModifier;
        set
        {
            var s = OutSaveFile();
            s.timeEffectsModifier = value;
            SaveFile(s);
        }
    }

    /// <summary>
    /// The item path is the main path with the item name appended as plain text, so BagOfLives is
    /// stored beside the main file as SaveProgressFileBagOfLives. A new path is registered in the
    /// main file before the item is first written.
    /// </summary>
    public static void SaveItemShop(Item item, string pathToSaveThisItem)
    {
        var itemInJson = JsonUtility.ToJson(item);
        string path = PathToSaves + pathToSaveThisItem;

        if (!File.Exists(path))
        {
            var s = OutSaveFile();
            s.itemsPath.Add(path);
            SaveFile(s);
        }

        File.WriteAllText(path, itemInJson);
    }

    /// <summary>
    /// A missing item file yields an Item with count and price zero, which the AbstractItems Price
    /// setter turns into startPrice.
    /// </summary>
    public static Item OutSaveItem(string pathToSaveThisItem)
    {
        if (File.Exists(PathToSaves + pathToSaveThisItem))
        {
            return JsonUtility.FromJson<Item>(File.ReadAllText(PathToSaves + pathToSaveThisItem));
        }
        return new Item();
    }
    
    /// <summary>
    /// Returns a fresh SavesFile with its defaults when no main file exists.
    /// </summary>
    private static SavesFile OutSaveFile()
    {
        if (File.Exists(PathToSaves))
        {
            return JsonUtility.FromJson<SavesFile>(File.ReadAllText(PathToSaves));
        }
        return new SavesFile();
    }

    /// <summary>
    /// Overwrites the whole main file with the serialized object.
    /// </summary>
    private static void SaveFile(SavesFile save)
    {
        var savesInJson = JsonUtility.ToJson(save);
        File.WriteAllText(PathToSaves, savesInJson);
    }

}
