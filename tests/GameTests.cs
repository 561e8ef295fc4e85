using System;
using System.IO;
using System.Linq;
using Together;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    readonly StringWriter log = new StringWriter();

    public GameTests() => Console.SetOut(log);

    static void Play(params string[] lines) => Array.ForEach(lines, Game.Run);

    static Transform Find(string name) => Game.Find(name).transform;

    static bool Shown(string name) => Game.Find(name).activeSelf;

    int Count(string text) => log.ToString().Split(text).Length - 1;

    static void Drag(int x, int y, int toX, int toY) => Play($"touch 0 Began {x} {y}", $"touch 0 Moved {toX} {toY - 100}", $"touch 0 Ended {toX} {toY - 100}", "touch 0 Began 100 300", "touch 0 Ended 100 300");

    static void Pinch(int steps, bool spread)
    {
        float distance = spread ? 50 : 400;
        Play($"touch 0 Began 100 300 1 Began {100 + distance} 300");
        for (int i = 0; i < steps; i++)
        {
            distance = spread ? distance * 2 : distance / 2;
            Play($"touch 0 Stationary 100 300 1 Moved {100 + distance} 300");
        }
        Play($"touch 0 Ended 100 300 1 Ended {100 + distance} 300");
    }

    [Fact]
    public void SoundsRestartOnTheirOwnSourceAndMusicIsReplaced()
    {
        Engine.Reset();
        var audio = MonoSingleton<AudioController>.Instance;
        audio.AudioPlay("Error", "Error2");
        audio.AudioPlay("Error", "Error2");
        audio.BGMPlay("BGM1");
        audio.BGMPlay("BGM2");
        Assert.Equal(new[] { "Error", "BGM" }, audio.transform.Cast<Transform>().Select(t => t.name));
        Assert.Equal("Error plays Error2\nError plays Error2\nBGM plays BGM1 (loop)\nBGM plays BGM2 (loop)\n", log.ToString());
    }

    [Fact]
    public void ZoomStepsBetweenThreeSizesAndTweensTheScale()
    {
        Engine.Reset();
        var box = new GameObject("Box").AddComponent<CommonOperation>();
        box.scaleVec3 = new[] { Vector3.one * 0.5f, Vector3.one, Vector3.one * 2 };
        box.currentSize = 1;
        box.OnZoom(ZoomType.In);
        box.OnZoom(ZoomType.In);
        Play("wait 0.2");
        Assert.Equal(2, box.transform.localScale.x);
        box.OnZoom(ZoomType.Out);
        box.OnZoom(ZoomType.Out);
        box.OnZoom(ZoomType.Out);
        Play("wait 0.2");
        Assert.Equal(0.5f, box.transform.localScale.x);
        Assert.Equal("ZoomIn plays ZoomIn,Error plays Error2,ZoomOut plays Shrink,ZoomOut plays Shrink,Error plays Error2,", log.ToString().Replace("\n", ","));
    }

    [Fact]
    public void StartButtonCoversTheLobbyShowsTheAdAndLoadsTheLevel()
    {
        Game.Start(0);
        Assert.EndsWith("BGM plays BGM0 (loop)\nTGSDK ad loaded True\n", log.ToString());
        Play("click start", "wait 2");
        Assert.Matches("ButtonClick plays ButtonClick\nBGM plays BGM[012] \\(loop\\)\n$", log.ToString());
        Assert.Equal(6, Find("BlackCircle").localScale.x, 2);
        Play("wait 0.6");
        Assert.EndsWith("TGSDK ad shown YOUR_AD_SCENE_ID\nTGSDK ad closed YOUR_AD_SCENE_ID\nscene 1\n", log.ToString());
        Play("wait 2");
        Assert.Equal(0, Find("BlackCircle").localScale.x);
        Assert.True(Shown("Tree"));
    }

    [Fact]
    public void QuitButtonQuits()
    {
        Game.Start(0);
        Play("click quit");
        Assert.EndsWith("ButtonClick plays ButtonClick\nApplication.Quit\n", log.ToString());
        Assert.True(Application.quit);
    }

    [Fact]
    public void LobbyPinchFlipsPagesOnlyForItsOwnIdentifier()
    {
        Game.Start(0);
        Pinch(3, true);
        Assert.True(Shown("Page2"));
        Pinch(3, false);
        Assert.True(Shown("Page0"));
        Assert.False(Shown("Page2"));
        Assert.Equal(",ZoomIn,ZoomIn,Error2,Shrink,Shrink,Error2", string.Concat(log.ToString().Split('\n').Where(l => l.Contains("plays") && !l.Contains("BGM")).Select(l => "," + l.Split(' ').Last())));
        Application.identifier = "other";
        SceneManager.LoadScene(0);
        Play("wait 0.1");
        Pinch(1, true);
        Assert.True(Shown("Page0"));
        Assert.False(Shown("Page1"));
    }

    [Fact]
    public void AdControlSetsUpTheSdkAndAClickLoadsTheNextScene()
    {
        Game.Start(0);
        Assert.Contains("TGSDK paying user TGMediumPaymentUser", log.ToString());
        Assert.Equal("yes", TGSDK.GetUserGDPRConsentStatus());
        Assert.Equal("no", TGSDK.GetIsAgeRestrictedUser());
        Assert.Equal("ShowAd", MonoSingleton<GameManager>.Instance.LoadMackCallBack.Method.Name);
        Play("click ad", "wait 0.02");
        Assert.EndsWith("scene 1\n", log.ToString());
    }

    [Fact]
    public void ThreeChargedPillarsEndTheLevelAndTheLastSceneLeadsBackToTheLobby()
    {
        Game.Start(0);
        Play("click start", "wait 3");
        Array.ForEach(new[] { "Charge1", "Charge2", "Charge3" }, name => Game.Find(name).SetActive(true));
        Drag(50, 150, 550, 150);
        Drag(150, 150, 650, 150);
        Assert.Equal(2, Count("PillarCorrect plays PillarCorrect"));
        Drag(400, 300, 750, 150);
        Assert.Equal(3, Count("PillarCorrect plays PillarCorrect"));
        Assert.Equal(Find("Pillar3"), Find("Charge3").parent);
        Play("wait 2");
        Assert.Equal(6, Find("BlackCircle").localScale.x, 2);
        Play("wait 0.6");
        Assert.Equal(2, Count("scene 0"));
        Assert.True(Shown("Page0"));
    }
}
