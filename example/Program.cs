// The start: it does the engine's part. It builds what the Unity scene held and runs its frames at
// about 50 a second. A console line q to p presses that key; any other line goes to the TikTok
// LIVE stand-in ("gift Rose", "like ann", "comment bob", "follow cy", "share di").
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using TikTokLiveUnity;
using TikTokLiveUnity.Manager;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Made first, so that its Start runs first. The subscription ran out on this date.
        WorldTimeAPI worldTime = new GameObject("Scripts").AddComponent<WorldTimeAPI>();
        worldTime.dateTimeString = "2026-08-01";
        worldTime.realtime = Label("Realtime");
        worldTime.realtime.gameObject.SetActive(false);
        worldTime.Scripts2 = BuildScene();

        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Stopwatch clock = Stopwatch.StartNew();
        do
        {
            if (lines.TryTake(out string line))
            {
                line = line.Trim();
                if (line.Length == 1 && "qwertyuiop".Contains(line.ToLower()))
                    Input.Press(Enum.Parse<KeyCode>(line, true));
                else
                    TikTokLiveManager.Instance.Receive(line);
            }
            Player.Frame((float)clock.Elapsed.TotalSeconds);
            clock.Restart();
            Thread.Sleep(20);
        }
        while (!Application.quitRequested && !lines.IsCompleted);
    }

    /// <summary>
    /// Elon and Mark with their hit colliders, and Scripts2 (GiftSystem and Manager) wired to both.
    /// Returns Scripts2.
    /// </summary>
    public static GameObject BuildScene()
    {
        Elon elon = Fighter<Elon>("Elon");
        Mark mark = Fighter<Mark>("Mark");
        elon.Mark = mark.gameObject;
        mark.Elon = elon.gameObject;
        (elon.health, elon.score) = (Bar("Elon Health"), Label("Elon Score"));
        (mark.health, mark.score) = (Bar("Mark Health"), Label("Mark Score"));
        (elon.Hand1, elon.Hand2, elon.Hand3, elon.Hand4) = (Hit(elon, "Hand1"), Hit(elon, "Hand2"), Hit(elon, "Hand3"), Hit(elon, "Hand4"));
        (elon.Foot1, elon.Foot2, elon.Foot3, elon.Foot4) = (Hit(elon, "Foot1"), Hit(elon, "Foot2"), Hit(elon, "Foot3"), Hit(elon, "Foot4"));
        (mark.Hand1, mark.Hand2, mark.Hand3, mark.Hand4) = (Hit(mark, "Hand1"), Hit(mark, "Hand2"), Hit(mark, "Hand3"), Hit(mark, "Hand4"));
        (mark.Foot1, mark.Foot2, mark.Foot3, mark.Foot4) = (Hit(mark, "Foot1"), Hit(mark, "Foot2"), Hit(mark, "Foot3"), Hit(mark, "Foot4"));

        GameObject scripts2 = new GameObject("Scripts2");
        GiftSystem gifts = scripts2.AddComponent<GiftSystem>();
        (gifts.mark, gifts.elon, gifts.path) = (mark, elon, Label("Path"));
        gifts.LebScore = Label("Lebanon Score");
        gifts.KuwaitScore = Label("Kuwait Score");
        gifts.SaudiScore = Label("Saudi Score");
        gifts.QatarScore = Label("Qatar Score");
        gifts.UAEScore = Label("UAE Score");
        Manager manager = scripts2.AddComponent<Manager>();
        (manager.mark, manager.elon) = (mark, elon);
        // Empty, as the scene's serializer leaves them.
        manager.Likes = new List<string>();
        manager.Comments = new List<string>();
        manager.Shares = new List<string>();
        manager.Follows = new List<string>();
        manager.Gifts = new List<string>();
        return scripts2;
    }

    static T Fighter<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject fighter = new GameObject(name);
        fighter.AddComponent<Animator>();
        return fighter.AddComponent<T>();
    }

    /// <summary>
    /// A hit collider on a child GameObject tagged with its fighter's name.
    /// </summary>
    static Collider Hit(Component fighter, string name)
    {
        GameObject part = new GameObject(fighter.gameObject.name + " " + name) { tag = fighter.gameObject.name };
        part.transform.parent = fighter.transform;
        return part.AddComponent<Collider>();
    }

    static Text Label(string name) => new GameObject(name).AddComponent<Text>();

    static Image Bar(string name) => new GameObject(name).AddComponent<Image>();
}
