// The start: does the plug-in loader's and the host game's part, printing one line after each event.
// Arguments: the box's first value, then the level's id (0 where none is given).
using System;
using System.Reflection;
using BepInEx;
using GameNetcodeStuff;
using SigurdsScrap.Content.Items.BoxOfStamps;
using UnityEngine;
using volatileEmployees;

int value = int.Parse(args[0]);
int level = args.Length > 1 ? int.Parse(args[1]) : 0;

var plugin = typeof(Plugin).GetCustomAttribute<BepInPlugin>();
Console.WriteLine($"loader: {plugin.GUID} {plugin.Name} {plugin.Version}");
new GameObject().AddComponent<Plugin>();
Console.WriteLine("loader: Plugin added, Awake ran NetcodePatcher");

StartOfRound.Instance = new StartOfRound { currentLevelID = level };
var player = new GameObject().AddComponent<PlayerControllerB>();
var box = Program.Spawn(value);
box.playerHeldBy = player;
Show($"level {level}: box spawned, held by the player", box);

player.isSprinting = true;
box.JiggleItemEffect(1f);
Show("jiggle while sprinting", box);
player.isSprinting = false;
box.JiggleItemEffect(1f);
Show("jiggle while walking", box);

for (int drop = 1; drop <= 4; drop++)
{
    box.transform.position = new Vector3(5f * drop, 0f, 0f);
    box.PlayDropSFX();
    Time.deltaTime = 0.02f;
    for (int frame = 0; frame < 50; frame++)
    {
        box.Update();
    }
    Show($"drop {drop} at x {5 * drop}, then one second", box);
}

int saved = box.GetItemDataToSave();
var loaded = Program.Spawn(box.scrapValue);
loaded.LoadItemSaveData(saved);
Show($"saved {saved}, loaded into a fresh box", loaded);

static void Show(string what, BoxOfStamps box)
{
    var (value, step, sounds) = Program.State(box);
    Console.WriteLine($"{what}: value {value}, step {step}, fall sounds {sounds}");
}

public partial class Program
{
    /// <summary>As the game spawns the item: the prefab's components and serialized fields, then Start.</summary>
    public static BoxOfStamps Spawn(int value)
    {
        var gameObject = new GameObject();
        gameObject.AddComponent<AudioSource>();
        var box = gameObject.AddComponent<BoxOfStamps>();
        Serialize(box, "anim", gameObject.AddComponent<Animator>());
        Serialize(box, "fallAudios", new[] { new AudioClip() });
        box.IsOwner = box.IsServer = true;
        box.SetScrapValue(value);
        box.OnNetworkSpawn();
        box.Start();
        return box;
    }

    /// <summary>Fills a serialized private field, as the engine does from the prefab.</summary>
    public static void Serialize(BoxOfStamps box, string field, object value) =>
        typeof(BoxOfStamps).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(box, value);

    public static (int value, int step, int sounds) State(BoxOfStamps box) =>
        (box.scrapValue, box.GetComponent<Animator>().GetInteger("Progress"), box.GetComponent<AudioSource>().played.Count);
}
