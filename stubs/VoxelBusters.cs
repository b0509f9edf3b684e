// Replacement for the VoxelBusters Native Plugins (an outside plug-in): the cloud key-value store,
// native alerts and the share sheet. Cloud values are kept in a file of their own under
// Application.persistentDataPath, so a value set in one run is read in the next; the alert and the
// share sheet print what they would show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.UI;

public static class NPBinding
{
    public static CloudServices CloudServices = new CloudServices();
    public static UIService UI = new UIService();
    public static Sharing Sharing = new Sharing();
}

namespace VoxelBusters.NativePlugins
{
    public enum eShareResult
    {
        CLOSED
    }

    public delegate void SharingCompletion(eShareResult result);

    public class ShareSheet
    {
        public string Text;
        public string ImagePath;

        public void AttachImageAtPath(string path)
        {
            ImagePath = path;
        }
    }

    public class Sharing
    {
        public void ShowView(ShareSheet sheet, SharingCompletion completion)
        {
            Console.WriteLine("Share sheet: " + sheet.Text + " [" + sheet.ImagePath + "]");
            completion(eShareResult.CLOSED);
        }
    }

    public class UIService
    {
        public void ShowAlertDialogWithSingleButton(string title, string message, string button, AlertDialogCompletion completion)
        {
            Console.WriteLine("Alert: " + title + " - " + message + " [" + button + "]");
            // The completion runs at once with the single button, as if it were tapped; the
            // plug-in's native dialog reports only after the user presses it.
            completion(button);
        }

        public void SetPopoverPointAtLastTouchPosition()
        {
        }
    }

    public class CloudServices
    {
        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "cloud.json"); }
        }

        static Dictionary<string, JsonElement> Read()
        {
            return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
        }

        static void Set(string key, object value)
        {
            Dictionary<string, JsonElement> store = Read();
            store[key] = JsonSerializer.SerializeToElement(value);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        }

        static object Value(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return e.GetBoolean();
                case JsonValueKind.Number:
                    return e.GetInt64();
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Object:
                    Hashtable table = new Hashtable();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        table[p.Name] = Value(p.Value);
                    }
                    return table;
            }
            return null;
        }

        static object Get(string key)
        {
            return Read().TryGetValue(key, out JsonElement e) ? Value(e) : null;
        }

        public void SetLong(string key, long value) { Set(key, value); }
        public void SetBool(string key, bool value) { Set(key, value); }
        public void SetString(string key, string value) { Set(key, value); }
        public void SetDictionary(string key, IDictionary value) { Set(key, value); }
        public long GetLong(string key) { return Get(key) is long v ? v : 0; }
        public bool GetBool(string key) { return Get(key) is bool v && v; }
        public string GetString(string key) { return Get(key) as string; }
        public IDictionary GetDictionary(string key) { return Get(key) as IDictionary; }
    }
}

namespace VoxelBusters.NativePlugins.UI
{
    public delegate void AlertDialogCompletion(string buttonPressed);
}
