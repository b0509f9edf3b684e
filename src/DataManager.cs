/*
 * Saves and restores player progress with BinaryFormatter in one file under
 * Application.persistentDataPath. Save copies values out of Bank, GameAnalytics and ShopInventory
 * into a new SavedData, writes it and caches it; Load reads the file and pushes the values back.
 * The cached SavedData answers IsUnlocked and supplies the shop flags that SaveToCloud and
 * LoadFromCloud exchange with NPBinding.CloudServices. GameAnalytics.GetInstance calls Load on
 * first use, after storing its instance, so Load's own GetInstance calls reuse it instead of
 * recursing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using PolyandCode.UI;
using UnityEngine;
using VoxelBusters.NativePlugins;

//Data we want to save

[Serializable]
public class SavedData {
    /// <summary>
    /// BinaryFormatter stores these fields by name and type, so adding, renaming or retyping one
    /// can make existing save files fail to deserialize, which Load treats as having no save.
    /// </summary>
    public int freeSpinCount;

    public bool audioOn;
    public bool fxOn;

    public bool hasRated;

    public int coins;
    public int highscore;
    public bool hasSpun;
    public DateTime lastFreeSpinDate;
    /// <summary>
    /// Keyed by each shop item's ProductID; IsUnlocked and both cloud methods read the unlocked
    /// flags from here.
    /// </summary>
    public DictionaryOfStringAndShopMemento shopMementos;
    public string selectedCharacterProductID;
    public bool showTutorial;

    /// <summary>
    /// LanguageCode kept as its int value; Save casts it down and Load casts it back.
    /// </summary>
    public int lastLanguage;

    // Achieved
    public bool achieved150tiles;
    public bool achieved300tiles;
    public bool achieved500tiles;
    public bool achieved1000tiles;
    public bool destroyed30zombies;
    public bool destoryed50canons;
    public bool wallsDestroyed300;

    // Destruction
    public int zombiesDestroyed;
    public int turrentDestoryed;
    public int blockerDestoryed;
    public int blackKickerDestoryed;
    public int yellowKickerDestoryed;
    public int orangeKickerDestroyed;
    public int redKickerDestroyed;
    public int wallsDestroyed;
}

public class DataManager
{
    static DataManager instance;
    /// <summary>
    /// Null until a Save or a successful Load; while null, IsUnlocked answers false and cloud sync
    /// sends and applies no shop flags.
    /// </summary>
    SavedData savedData;
    /// <summary>
    /// Appended directly to persistentDataPath, so the leading slash acts as the path separator.
    /// </summary>
    const string savePath = "/general.blastblitz";

    /// <summary>
    /// Raised with SAVED after Save, and with LOADED after a successful Load or any LoadFromCloud.
    /// </summary>
    public event DataEventHandler DispatchEvent;

    public static DataManager GetInstance()
    {
        if (instance == null) {
            instance = new DataManager();
        }

        return instance;
    }

    /// <summary>
    /// Reads the flag from the snapshot cached by the last Save or Load; unknown IDs and a missing
    /// snapshot give false.
    /// </summary>
    public bool IsUnlocked(string productID)
    {
        if (savedData == null) {
            return false;
        }

        ShopMemento memento;

        if (savedData.shopMementos.TryGetValue(productID, out memento)) {
            return memento.unlocked;
        }

        return false;
    }

    /// <summary>
    /// Builds a fresh snapshot rather than updating the cached one, writes it, and only then makes
    /// it the cache and raises SAVED.
    /// </summary>
    public void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream saveFile = File.Create(Application.persistentDataPath + savePath);
        SavedData data = new SavedData();

        data.coins = Bank.GetInstance().GetCoinBalance();
        data.highscore = GameAnalytics.GetInstance().bestScore;

        data.lastFreeSpinDate = GameAnalytics.GetInstance().lastFreeSpin;
        data.hasSpun = GameAnalytics.GetInstance().hasSpun;

        data.hasRated = GameAnalytics.GetInstance().hasRated;

        data.selectedCharacterProductID = GameAnalytics.GetInstance().selectedCharacter;
        data.fxOn = GameAnalytics.GetInstance().fxOn;
        data.audioOn = GameAnalytics.GetInstance().audioOn;

        data.showTutorial = GameAnalytics.GetInstance().shownTutorial;
        data.freeSpinCount = GameAnalytics.GetInstance().freeSpinCount;

        data.lastLanguage = (int) GameAnalytics.GetInstance().lastLanguage;

        // Achieved
        data.achieved1000tiles = GameAnalytics.GetInstance().achieved1000tiles;
        data.achieved150tiles = GameAnalytics.GetInstance().achieved150tiles;
        data.achieved300tiles = GameAnalytics.GetInstance().achieved300tiles;
        data.achieved500tiles = GameAnalytics.GetInstance().achieved500tiles;
        data.destroyed30zombies = GameAnalytics.GetInstance().destroyed30zombies;
        data.destoryed50canons = GameAnalytics.GetInstance().destoryed50canons;
        data.wallsDestroyed300 = GameAnalytics.GetInstance().wallsDestroyed300;

        // Destruction
        data.blackKickerDestoryed = GameAnalytics.GetInstance().blackKickerDestoryed;
        data.yellowKickerDestoryed = GameAnalytics.GetInstance().yellowKickerDestoryed;
        data.orangeKickerDestroyed = GameAnalytics.GetInstance().orangeKickerDestroyed;
        data.redKickerDestroyed = GameAnalytics.GetInstance().redKickerDestroyed;
        data.turrentDestoryed = GameAnalytics.GetInstance().turrentDestoryed;
        data.blockerDestoryed = GameAnalytics.GetInstance().blockerDestoryed;
        data.zombiesDestroyed = GameAnalytics.GetInstance().zombiesDestroyed;
        data.wallsDestroyed = GameAnalytics.GetInstance().wallsDestroyed;

        List<ShopItem> shopItems = ShopInventory.GetInstance().ShopItems;

        data.shopMementos = new DictionaryOfStringAndShopMemento();

        // One memento per shop item, keyed by its ProductID, so the cache covers every item
        // ShopInventory held at save time.
        foreach (ShopItem item in shopItems) {
            data.shopMementos.Add(item.ProductID, item.GetMemento());
        }

        bf.Serialize(saveFile, data);
        // The stream is closed before savedData and listeners are updated, so a SAVED handler sees
        // the finished file.
        saveFile.Close();
        savedData = data;

        if (DispatchEvent != null) {
            DispatchEvent(DataManagerNotification.SAVED);
        }
    }

    /// <summary>
    /// Does nothing when no save file exists or it fails to deserialize; then no LOADED event fires
    /// and current values stay.
    /// </summary>
    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + savePath)) {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream saveFile = File.Open(Application.persistentDataPath + savePath, FileMode.Open);
            SavedData data;
            // A corrupt or outdated save file is left as if there were none.
            try {
                data = (SavedData) bf.Deserialize(saveFile);
            } catch (SerializationException) {
                return;
            } finally {
                // Runs on the early return too, so the file is closed whether or not
                // deserialization succeeded.
                saveFile.Close();
            }

            savedData = data;

            // Each scalar field that Save writes is restored here; shop mementos are kept in
            // savedData and are not handed back to ShopInventory by this method.
            Bank.GetInstance().SetBankBalance(data.coins);
            GameAnalytics.GetInstance().bestScore = data.highscore;
            GameAnalytics.GetInstance().hasSpun = data.hasSpun;
            GameAnalytics.GetInstance().lastFreeSpin = data.lastFreeSpinDate;
            GameAnalytics.GetInstance().hasRated = data.hasRated;
            GameAnalytics.GetInstance().selectedCharacter = data.selectedCharacterProductID;
            GameAnalytics.GetInstance().fxOn = data.fxOn;
            GameAnalytics.GetInstance().audioOn = data.audioOn;
            GameAnalytics.GetInstance().shownTutorial = data.showTutorial;
            GameAnalytics.GetInstance().freeSpinCount = data.freeSpinCount;

            GameAnalytics.GetInstance().lastLanguage = (LanguageCode) data.lastLanguage;

            // Achieved
            GameAnalytics.GetInstance().achieved150tiles = data.achieved150tiles;
            GameAnalytics.GetInstance().achieved300tiles = data.achieved300tiles;
            GameAnalytics.GetInstance().achieved500tiles = data.achieved500tiles;
            GameAnalytics.GetInstance().achieved1000tiles = data.achieved1000tiles;
            GameAnalytics.GetInstance().destroyed30zombies = data.destroyed30zombies;
            GameAnalytics.GetInstance().destoryed50canons = data.destoryed50canons;
            GameAnalytics.GetInstance().wallsDestroyed300 = data.wallsDestroyed300;
            GameAnalytics.GetInstance().blackKickerDestoryed = data.blackKickerDestoryed;
            GameAnalytics.GetInstance().yellowKickerDestoryed = data.yellowKickerDestoryed;
            GameAnalytics.GetInstance().orangeKickerDestroyed = data.orangeKickerDestroyed;
            GameAnalytics.GetInstance().redKickerDestroyed = data.redKickerDestroyed;
            GameAnalytics.GetInstance().turrentDestoryed = data.turrentDestoryed;
            GameAnalytics.GetInstance().blockerDestoryed = data.blockerDestoryed;
            GameAnalytics.GetInstance().zombiesDestroyed = data.zombiesDestroyed;
            GameAnalytics.GetInstance().wallsDestroyed = data.wallsDestroyed;

            if (DispatchEvent != null) {
                DispatchEvent(DataManagerNotification.LOADED);
            }
        }
    }

    /// <summary>
    /// Uploads best score, spin flag, spin date and rated flag, plus a map of ProductID to unlocked
    /// flag built from the cached snapshot.
    /// </summary>
    public void SaveToCloud()
    {
        NPBinding.CloudServices.SetLong("highscore", GameAnalytics.GetInstance().bestScore);
        NPBinding.CloudServices.SetBool("hasSpun", GameAnalytics.GetInstance().hasSpun);
        // Only the date survives ToShortDateString, in the current culture's format; a spin at
        // 18:30 comes back from LoadFromCloud as midnight of that day.
        NPBinding.CloudServices.SetString("lastFreeSpinDate", GameAnalytics.GetInstance().lastFreeSpin.ToShortDateString());
        NPBinding.CloudServices.SetBool("hasRated", GameAnalytics.GetInstance().hasRated);

        IDictionary dictionary = new Dictionary<string, bool>();

        // With no snapshot the map stays empty, and an empty PrizeCharacters dictionary is still
        // uploaded.
        if ((savedData != null) && (savedData.shopMementos != null)) {
            foreach (KeyValuePair<string, ShopMemento> kvp in savedData.shopMementos) {
                ShopMemento memento = kvp.Value;
                dictionary.Add(memento.productID, memento.unlocked);
            }
        }

        NPBinding.CloudServices.SetDictionary("PrizeCharacters", dictionary);
    }

    /// <summary>
    /// Changes land in GameAnalytics and the cached mementos only; nothing here writes the save
    /// file.
    /// </summary>
    public void LoadFromCloud()
    {
        long highscore = NPBinding.CloudServices.GetLong("highscore");
        bool hasSpun = NPBinding.CloudServices.GetBool("hasSpun");
        string lastFreeSpinString = NPBinding.CloudServices.GetString("lastFreeSpinDate");
        bool hasRated = NPBinding.CloudServices.GetBool("hasRated");
        long selectedCharacter = NPBinding.CloudServices.GetLong("selectedCharacterProductID");

        // The spin date is stored with every cloud save, so without it the cloud holds none.
        if (lastFreeSpinString != null) {
            // The cloud score is a long; the cast keeps only the low 32 bits of larger values.
            GameAnalytics.GetInstance().bestScore = (int) highscore;
            GameAnalytics.GetInstance().hasSpun = hasSpun;
            // DateTime.Parse reads with the current culture, matching how SaveToCloud formatted
            // the date.
            GameAnalytics.GetInstance().lastFreeSpin = DateTime.Parse(lastFreeSpinString);
            GameAnalytics.GetInstance().hasRated = hasRated;
        }

        // Only keys already in the cached snapshot are updated; cloud entries for other products
        // are ignored.
        IDictionary dictionary = NPBinding.CloudServices.GetDictionary("PrizeCharacters");

        if (dictionary != null && savedData != null && savedData.shopMementos != null) {
            foreach (string key in dictionary.Keys) {
                ShopMemento memento = null;

                if (savedData.shopMementos.TryGetValue(key, out memento) && memento != null) {
                    memento.unlocked = (bool) dictionary[key];
                }
            }
        }


        // LOADED fires even when the cloud held no data.
        if (DispatchEvent != null) {
            DispatchEvent(DataManagerNotification.LOADED);
        }
    }
}
