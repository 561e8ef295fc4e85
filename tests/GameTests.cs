using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        Console.SetOut(log);
        Engine.Reset();
    }

    void Wait(float seconds)
    {
        for (int i = 0; i < seconds * 50; i++)
        {
            Engine.Frame(0.02f);
        }
    }

    [Fact]
    public void SoundsRestartOnTheirOwnSourceAndMusicIsReplaced()
    {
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
        var box = new GameObject("Box").AddComponent<CommonOperation>();
        box.scaleVec3 = new[] { Vector3.one * 0.5f, Vector3.one, Vector3.one * 2 };
        box.currentSize = 1;
        box.OnZoom(ZoomType.In);
        box.OnZoom(ZoomType.In);
        Wait(0.2f);
        Assert.Equal(2, box.transform.localScale.x);
        box.OnZoom(ZoomType.Out);
        box.OnZoom(ZoomType.Out);
        box.OnZoom(ZoomType.Out);
        Wait(0.2f);
        Assert.Equal(0.5f, box.transform.localScale.x);
        Assert.Equal("ZoomIn plays ZoomIn,Error plays Error2,ZoomOut plays Shrink,ZoomOut plays Shrink,Error plays Error2,", log.ToString().Replace("\n", ","));
    }
}
