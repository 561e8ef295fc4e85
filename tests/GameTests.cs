using System;
using System.Collections.Generic;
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

    static Material Material(string name) => Game.Find(name).GetComponent<Renderer>().material;

    int Count(string text) => log.ToString().Split(text).Length - 1;

    string Clips() => string.Concat(log.ToString().Split('\n').Where(l => l.Contains(" plays ") && !l.StartsWith("BGM")).Select(l => "," + l.Split(' ').Last()));

    static void Select(int x, int y) => Play($"touch 0 Began {x} {y}", $"touch 0 Ended {x} {y}");

    static void Drag(int x, int y, int toX, int toY)
    {
        Play($"touch 0 Began {x} {y}", $"touch 0 Moved {toX} {toY - 100}", $"touch 0 Ended {toX} {toY - 100}");
        Select(100, 300);
    }

    static void Pinch(int steps, bool spread, int finger = 0)
    {
        float distance = spread ? 50 : 400;
        Play($"touch {finger} Began 100 300 {finger + 1} Began {100 + distance} 300");
        for (int i = 0; i < steps; i++)
        {
            distance = spread ? distance * 2 : distance / 2;
            Play($"touch {finger} Stationary 100 300 {finger + 1} Moved {100 + distance} 300");
        }
        Play($"touch {finger} Ended 100 300 {finger + 1} Ended {100 + distance} 300");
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
        Pinch(3, true, 1);
        Assert.True(Shown("Page2"));
        Pinch(3, false);
        Play("touch 0 Began 100 300", "touch 0 Moved 300 300", "touch 0 Ended 300 300");
        Assert.True(Shown("Page0"));
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.False(Shown("Page2"));
        Assert.Equal(",ZoomIn,ZoomIn,Error2,Shrink,Shrink,Error2", Clips());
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

    [Fact]
    public void TapPicksAnObjectItFollowsTheFingerAndATapReleasesIt()
    {
        Game.Start(1);
        Select(100, 300);
        Assert.DoesNotContain("Pickup", log.ToString());
        Play("touch 0 Began 50 550", "touch 0 Moved 400 200");
        var tree = Game.Find("Tree");
        Assert.Contains("Pickup plays Pickup", log.ToString());
        Assert.NotEqual(0, tree.transform.localRotation.eulerAngles.y);
        Assert.False(tree.GetComponent<Collider>().enabled);
        Assert.Equal("(0, 2, 0)", tree.transform.position.ToString());
        Assert.Equal("(0, 0.1, 0)", Find("TargetCirkle(Clone)").position.ToString());
        Assert.True(Shown("TargetCirkle(Clone)"));
        Play("touch 0 Ended 400 200");
        Select(100, 300);
        Assert.Contains("Drop plays Drop", log.ToString());
        Assert.True(tree.GetComponent<Collider>().enabled);
        Assert.False(Shown("TargetCirkle(Clone)"));
    }

    [Fact]
    public void PinchingTheSelectedTreeStepsBetweenThreeSizes()
    {
        Game.Start(1);
        Select(50, 550);
        Pinch(2, true, 1);
        Play("wait 0.2");
        Assert.Equal(1.5f, Find("Tree").localScale.x);
        Pinch(3, false);
        Play("wait 0.2");
        Assert.Equal(0.5f, Find("Tree").localScale.x);
        Assert.Equal(",Pickup,ZoomIn,Error2,Shrink,Shrink,Error2", Clips());
    }

    [Fact]
    public void FingersOnBareGroundTurnAndZoomTheCamera()
    {
        Game.Start(1);
        Play("touch 0 Began 100 300", "touch 0 Moved 130 300", "touch 0 Moved 140 300");
        Assert.Equal(2, Find("CameraPivot").localRotation.eulerAngles.y);
        Play("touch 0 Moved 90 300", "touch 0 Moved 60 300");
        Assert.Equal(358, Find("CameraPivot").localRotation.eulerAngles.y);
        var camera = Game.Find("MainCamera").GetComponent<Camera>();
        Pinch(12, false);
        Assert.InRange(camera.orthographicSize, 7f, 7.1f);
        Pinch(12, true);
        Assert.Equal(6, camera.orthographicSize, 3);
    }

    [Fact]
    public void CloudWindFollowsItsSizeAndTheLargestFlattensTheSand()
    {
        Game.Start(1);
        Select(250, 550);
        Pinch(1, true);
        var wind = Game.Find("Wind").GetComponent<ParticleSystem>();
        Assert.Equal((7f, 7f), (wind.startSpeed, wind.rateOverTime));
        Play("wait 8");
        Assert.Equal(0, Find("SandHeap1").localScale.y, 3);
        Pinch(1, false);
        Assert.Equal((5f, 4f), (wind.startSpeed, wind.rateOverTime));
    }

    [Fact]
    public void GeneratorLidOpensAtTheLargestSizeAndClosesBelowIt()
    {
        Game.Start(1);
        Select(650, 550);
        Pinch(1, true);
        Assert.True(Shown("GeneratorOpenLid"));
        Assert.False(Shown("GeneratorCloseLid"));
        Pinch(1, false);
        Assert.False(Shown("GeneratorOpenLid"));
        Assert.True(Shown("GeneratorCloseLid"));
        Assert.Equal(",Pickup,ChestOpen,ZoomIn,ChestClose,Shrink", Clips());
    }

    [Fact]
    public void MoonScalesSeaAndShipAndItsLargestSizeShowsTheCharge()
    {
        Game.Start(1);
        Select(350, 550);
        Pinch(1, true);
        Play("wait 0.2");
        Assert.Equal(1.2f, Find("Sea").localScale.x, 3);
        Assert.Equal(1.5f, Find("Ship").localScale.x, 3);
        Assert.True(Shown("Charge1"));
    }

    [Fact]
    public void PalmtreeShrunkToTheSmallestDriesTheWaterOnce()
    {
        Game.Start(1);
        Select(450, 550);
        Pinch(1, false);
        Play("wait 4");
        Assert.Equal(0.6f, Find("PalmLeaves").localScale.x, 3);
        Assert.Equal(1.7f, Find("Water").position.y, 3);
        Pinch(1, true);
        Pinch(1, false);
        Assert.Equal(1, Count("Vapour plays"));
        Assert.Equal(1, Count("SizzlingWater plays"));
    }

    [Fact]
    public void ChestOpensOnceAndShowsItsTreasureAboveIt()
    {
        Game.Start(1);
        Select(550, 550);
        Pinch(1, true);
        Assert.True(Shown("ChestOpenLid"));
        Assert.True(Shown("Treasure"));
        Assert.Equal("(3, 3, 5)", Find("Treasure").position.ToString());
        Pinch(1, false);
        Pinch(1, true);
        Assert.False(Shown("ChestOpenLid"));
        Assert.True(Shown("ChestCloseLid"));
    }

    [Fact]
    public void SunSizesChangeTheSeasonAndWinterBesideALargeTreeShowsTheNest()
    {
        string Season() => string.Join(" ", new[] { "Spring", "Autumn", "Winter", "Petals", "FallingLeaves", "Snowfall", "Leaves", "BirdNest", "Charge2" }.Where(Shown))
            + $" {Material("Terrain").mainTexture.name} {Material("Floor").colors["_Color"]} {Material("LeavesMesh").colors.GetValueOrDefault("_Color")} {Find("GroundCube").position.y:0.#}";
        Game.Start(1);
        Select(50, 550);
        Pinch(1, true);
        Select(100, 300);
        Select(150, 550);
        Pinch(1, true);
        Play("wait 2");
        Assert.Equal("Autumn FallingLeaves Leaves FallenLeaves (0.45, 0.34, 0.22) (0, 0, 0) -1.7", Season());
        Pinch(1, true);
        Play("wait 2");
        Assert.Equal("Spring Petals Leaves Grass (0.4, 0.4, 0.31) (1, 1, 1) 0", Season());
        Pinch(1, false);
        Play("wait 2");
        Assert.Equal("Autumn FallingLeaves Leaves FallenLeaves (0.45, 0.34, 0.22) (1, 0.42, 0) -1.7", Season());
        Pinch(1, false);
        Play("wait 2");
        Assert.Equal("Winter Snowfall BirdNest Charge2 Snow (0.57, 0.57, 0.57) (1, 0.42, 0) 0", Season());
    }

    [Fact]
    public void StoneRaisesThePyramidOnlyAtTheTakenSize()
    {
        Game.Start(1);
        Drag(350, 450, 350, 350);
        Assert.Null(Find("Stone").parent);
        Select(350, 350);
        Pinch(1, true);
        Select(100, 300);
        Play("wait 1");
        Assert.Equal(Find("PyramidSite"), Find("Stone").parent);
        Assert.Equal("(-1, 1, 1)", Find("Stone").position.ToString());
        Assert.Null(Game.Find("Stone").GetComponent<Operation>());
        Assert.Null(Game.Find("PyramidSite").GetComponent<Trigger>());
        Assert.Equal(2.3f, Find("Pyramid").position.y, 3);
        Assert.Equal(1, Count("Correct plays CorrectSound"));
    }

    [Fact]
    public void ThreeBatteriesStartTheGeneratorWhichThenNoLongerResizes()
    {
        Game.Start(1);
        Drag(50, 450, 50, 350);
        Drag(150, 450, 150, 350);
        Assert.DoesNotContain("Generator plays", log.ToString());
        Drag(250, 450, 250, 350);
        Assert.Equal(3, Count("Correct plays CorrectSound"));
        Assert.Contains("Generator plays Generator", log.ToString());
        Play("wait 2");
        Assert.Equal(-2, Find("StoneCube").position.y, 3);
        Assert.NotEqual(1, Find("GeneratorBattery").localScale.x);
        Select(650, 550);
        Pinch(1, true);
        Assert.DoesNotContain("ZoomIn", log.ToString());
        Assert.False(Shown("GeneratorOpenLid"));
    }

    [Fact]
    public void SheepOnTheMeadowShowsTheFlowers()
    {
        Game.Start(1);
        Drag(750, 550, 550, 350);
        Assert.True(Shown("Flowers"));
        Assert.Contains("CorrectSound plays CorrectSound", log.ToString());
    }

    [Fact]
    public void SnowballMeltsInTheFireAndLeavesTheCharge()
    {
        Game.Start(1);
        Drag(450, 450, 450, 350);
        var snowball = Game.Find("Snowball");
        Assert.True(Shown("Charge3"));
        Assert.Equal("(1, 2, 1)", Find("Charge3").position.ToString());
        Assert.Null(snowball.GetComponent<Collider>());
        Assert.Null(snowball.GetComponent<Rigidbody>());
        Assert.Null(snowball.GetComponent<Operation>());
        Assert.Contains("SizzlingWater plays SizzlingWater", log.ToString());
        Play("wait 5");
        Assert.Equal(0, snowball.transform.localScale.x, 3);
    }
}
