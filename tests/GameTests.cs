using System;
using System.IO;
using TikTokLiveUnity;
using TikTokLiveUnity.Manager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The scene as the start builds it, behind the subscription check: no WorldTimeAPI unless a test
/// adds one. Each test begins from an empty scene, with the scripts started.
/// </summary>
public class GameTests
{
    readonly StringWriter screen = new StringWriter();
    readonly StringWriter errors = new StringWriter();
    /// <summary>
    /// Static so that the nested Bridge writer can append to the same file.
    /// </summary>
    static readonly string giftFile = Application.dataPath + "/Gift.txt";
    /// <summary>
    /// The same path that PlayerPrefs reads and Save writes, so tests can seed or inspect the
    /// stored date.
    /// </summary>
    readonly string prefsFile = Application.dataPath + "/PlayerPrefs.txt";
    readonly GameObject scripts2;
    readonly GiftSystem gifts;
    readonly Elon elon;
    readonly Mark mark;

    public GameTests()
    {
        Player.Clear();
        // Instance is static, so a new manager drops the handlers that an earlier test's Manager
        // subscribed.
        TikTokLiveManager.Instance = new TikTokLiveManager();
        // Redirected before BuildScene and the first frame, so the text that scripts print on
        // Start (such as the Path label) is captured.
        Console.SetOut(screen);
        Console.SetError(errors);
        File.WriteAllText(giftFile, "");
        scripts2 = Program.BuildScene();
        gifts = scripts2.GetComponent<GiftSystem>();
        (elon, mark) = (gifts.elon, gifts.mark);
        // A zero-length frame runs every Start with deltaTime 0, so no timer has advanced when a
        // test begins.
        Player.Frame(0);
    }

    [Fact]
    public void MarksPunchLandsOnElonInTheNextFrame()
    {
        mark.Punch();
        Player.Frame(0.02f);
        // The punch collider switched on during this frame strikes in the same frame's physics
        // step: 1 - 0.02 = 0.98.
        Assert.Equal(0.98f, elon.health.fillAmount, 4);
        Assert.Equal(1f, mark.health.fillAmount);
    }

    [Fact]
    public void TestKeysPunchAndKnockOut()
    {
        Input.Press(KeyCode.Q);
        Player.Frame(0.02f);
        Assert.Equal(0.98f, mark.health.fillAmount, 4);
        Input.Press(KeyCode.P);
        Player.Frame(0.02f);
        Assert.Equal("1", mark.score.text);
    }

    [Fact]
    public void LiveGiftsFireMoves()
    {
        TikTokLiveManager.Instance.Receive("gift Rose");
        Player.Frame(0.02f);
        Assert.Equal(0.98f, mark.health.fillAmount, 4);
        TikTokLiveManager.Instance.Receive("gift Lion");
        Player.Frame(0.02f);
        Assert.Equal("1", mark.score.text);
    }

    [Fact]
    public void GiftFileIsReadAfterASecondAndEmptied()
    {
        Assert.Contains("Path: " + giftFile, screen.ToString());
        File.WriteAllText(giftFile, "Rose\n");
        // A single 1.5-second frame passes the one-second poll.
        Player.Frame(1.5f);
        Assert.Equal(0.98f, elon.health.fillAmount, 4);
        Assert.Equal("", File.ReadAllText(giftFile));
        // The bridge appends a gift while the poll is firing moves: it waits for the next poll.
        Console.SetOut(new Bridge());
        File.WriteAllText(giftFile, "Rose\n");
        Player.Frame(1.5f);
        Assert.Equal("Rose", File.ReadAllText(giftFile).Trim());
    }

    /// <summary>
    /// The bridge program's part: appends a gift line to Gift.txt when Mark's punch shows.
    /// </summary>
    class Bridge : StringWriter
    {
        public override void WriteLine(string value)
        {
            // Show builds one string and calls Console.WriteLine with it, so this overload
            // receives "Mark: Punch".
            if (value.StartsWith("Mark: Punch")) File.AppendAllText(giftFile, "Rose\n");
        }
    }

    [Fact]
    public void CountryColliderScoresOnItsLabel()
    {
        GameObject thrower = new GameObject("Thrower");
        GameObject country = new GameObject("Lebanon");
        country.transform.parent = thrower.transform;
        // The physics step sends OnTriggerEnter to whatever the parent faces: here GiftSystem and
        // Manager on scripts2, with the collider named "Lebanon".
        thrower.transform.LookAt(scripts2.transform);
        country.AddComponent<Collider>().enabled = true;
        Player.Frame(0.02f);
        Assert.Equal("1", gifts.LebScore.text);
        // Text starts as null and is printed only when set, so null means that label was never
        // touched.
        Assert.Null(gifts.UAEScore.text);
    }

    [Fact]
    public void PassedSubscriptionLocksTheGame()
    {
        // No stored date: the check must write today's UTC date.
        File.Delete(prefsFile);
        WorldTimeAPI lockCheck = new GameObject("Scripts").AddComponent<WorldTimeAPI>();
        lockCheck.dateTimeString = "2026-08-01";
        lockCheck.realtime = new GameObject("Realtime").AddComponent<Text>();
        lockCheck.Scripts2 = scripts2;
        Player.Frame(0.02f);
        Assert.Equal("Renew Subscription", lockCheck.realtime.text);
        // With timeScale 0, Frame sets deltaTime to 0, and the pressed Q below must not hurt Mark.
        Assert.Equal(0f, Time.timeScale);
        Input.Press(KeyCode.Q);
        Player.Frame(0.02f);
        Assert.Equal(1f, mark.health.fillAmount);
        Assert.Equal("LastKnownDate=" + DateTime.UtcNow.ToString("yyyy-MM-dd"), File.ReadAllText(prefsFile).Trim());
    }

    [Fact]
    public void ClockSetBackLogsTamperingAndQuits()
    {
        // A stored date two days ahead of today's clock.
        File.WriteAllText(prefsFile, "LastKnownDate=" + DateTime.UtcNow.AddDays(2).ToString("yyyy-MM-dd"));
        WorldTimeAPI lockCheck = new GameObject("Scripts").AddComponent<WorldTimeAPI>();
        lockCheck.dateTimeString = "2026-08-01";
        lockCheck.realtime = new GameObject("Realtime").AddComponent<Text>();
        lockCheck.Scripts2 = scripts2;
        Player.Frame(0.02f);
        Assert.Contains("Time tampering detected!", errors.ToString());
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void KnockOutComesOnTheHitAfterTheBarIsEmptyAndFillsIt()
    {
        // Trace: 1 → 0.5 → 0. The third hit finds the bar empty, scores, refills and plays Mark's
        // Victory. The fourth starts again at 0.5.
        elon.IncreaseDamage = 0.5f;
        elon.Damage();
        elon.Damage();
        Assert.Equal(0f, elon.health.fillAmount);
        Assert.Null(elon.score.text);
        elon.Damage();
        Assert.Equal("1", elon.score.text);
        Assert.Equal(1f, elon.health.fillAmount);
        Assert.Contains("Mark: Victory", screen.ToString());
        elon.Damage();
        Assert.Equal(0.5f, elon.health.fillAmount);
    }

    [Fact]
    public void FinisherKnocksOutOnceThenHitsArePlainDamage()
    {
        mark.Finisher();
        Player.Frame(0.02f);
        Assert.Equal("1", elon.score.text);
        Assert.False(mark.Finishers);
        mark.Punch();
        Player.Frame(0.02f);
        Assert.Equal(0.98f, elon.health.fillAmount, 4);
        Assert.Equal("1", elon.score.text);
    }

    [Fact]
    public void GiftFileIgnoresEmptyAndUnknownLinesAndCarriesLikesOver()
    {
        DateTime written = File.GetLastWriteTimeUtc(giftFile);
        // An empty file must not be rewritten, so its write time stays the same.
        Player.Frame(1.5f);
        Assert.Equal(written, File.GetLastWriteTimeUtc(giftFile));
        // Four likes land no hit and "banana" is skipped. The fifth like, sent in the next poll,
        // is the first to hurt Elon.
        File.WriteAllText(giftFile, "like\nlike\nbanana\nlike\nlike\n");
        Player.Frame(1.5f);
        Assert.Equal(1f, elon.health.fillAmount);
        Assert.Equal(1f, mark.health.fillAmount);
        Assert.Equal("", File.ReadAllText(giftFile));
        File.WriteAllText(giftFile, "like\n");
        Player.Frame(1.5f);
        Assert.Equal(0.98f, elon.health.fillAmount, 4);
    }

    [Fact]
    public void LikesAndCommentsTakeTurnsBetweenTheFighters()
    {
        // Trace: the second like hurts Elon, and the fourth hurts Mark. Two comments make Mark
        // taunt. A follow and then a comment make Elon taunt.
        TikTokLiveManager.Instance.Receive("like ann");
        Player.Frame(0.02f);
        Assert.Equal(1f, elon.health.fillAmount);
        TikTokLiveManager.Instance.Receive("like bob");
        Player.Frame(0.02f);
        Assert.Equal(0.98f, elon.health.fillAmount, 4);
        TikTokLiveManager.Instance.Receive("like cy");
        TikTokLiveManager.Instance.Receive("like di");
        Player.Frame(0.02f);
        Assert.Equal(0.98f, mark.health.fillAmount, 4);
        TikTokLiveManager.Instance.Receive("comment ed");
        TikTokLiveManager.Instance.Receive("comment fay");
        Assert.Contains("Mark: Taunt", screen.ToString());
        TikTokLiveManager.Instance.Receive("follow gus");
        TikTokLiveManager.Instance.Receive("comment hal");
        Assert.Contains("Elon: Taunt", screen.ToString());
    }
}
