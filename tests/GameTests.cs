/*
 * Plays the game through Program.Run with scripted input lines and checks the printed state. Each
 * input line gives one output line, so lines[i] is the state after input i. Get pulls one
 * key=value field out of such a line. Some tests instead query the engine's objects after Run
 * returns, since the last scene stays loaded in static state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

//エンジンの状態は一つなので順に走らせる
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each part of the game played through the example program with input lines, as a user would.</summary>
public class GameTests
{
    static string[] Play(string scene, params string[] lines)
    {
        var output = new StringWriter();
        Program.Run(scene, new StringReader(string.Join("\n", lines)), output);
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    static string Get(string line, string key) => line.Split(' ').First(w => w.StartsWith(key + "=")).Substring(key.Length + 1);

    static tamaMove[] Shots() => UnityEngine.Object.FindObjectsOfType<tamaMove>();

    [Fact]
    public void Flying()
    {
        // Each x32 line plays one second at 1/32 second a frame, and state carries across lines,
        // so lines[3] shows the rotation left after all four.
        var lines = Play("Myway00", "W x32", "D x32", "S x32", "A D x32");
        Assert.Equal("(0,3,0)", Get(lines[0], "vel"));
        Assert.Equal("(0,1.5469,0)", Get(lines[0], "pos"));
        Assert.Equal("357", Get(lines[1], "rot"));
        Assert.Equal("(-0.157,0.0041,0)", Get(lines[2], "vel"));
        //Aが先
        Assert.Equal("0", Get(lines[3], "rot"));
    }

    [Fact]
    public void Dash()
    {
        // The first click lands on frame 17. The second comes 9 frames (about 0.28 s) later and is
        // expected to change nothing. The third comes 18 frames (0.5625 s) after the first, and
        // fill drops by a second 0.125 step.
        var lines = Play("Myway00", "x16", "L", "x8", "L", "x8", "S L");
        Assert.Equal("(0,30,0)", Get(lines[1], "vel"));
        Assert.Equal("0.875", Get(lines[1], "fill"));
        //0.5秒たっていない
        Assert.Equal("(0,30,0)", Get(lines[3], "vel"));
        Assert.Equal("0.875", Get(lines[3], "fill"));
        Assert.Equal("(0,-0.0938,0)", Get(lines[5], "vel"));
        Assert.Equal("0.75", Get(lines[5], "fill"));
    }

    [Fact]
    public void Intangible()
    {
        // R lines hold the right button through all their frames, and the next line without R
        // releases it, so the x1 lines here are one-frame releases.
        var lines = Play("Myway00", "R x8", "R x8", "x1", "R exit flore", "x1", "enter flore", "stay flore");
        Assert.Equal("11890", Get(lines[0], "cutoff"));
        Assert.Equal("False 1780 ship1", $"{Get(lines[1], "solid")} {Get(lines[1], "cutoff")} {Get(lines[1], "sprite")}");
        Assert.Equal("True 22000 ship0", $"{Get(lines[2], "solid")} {Get(lines[2], "cutoff")} {Get(lines[2], "sprite")}");
        Assert.Equal("False ship2", $"{Get(lines[3], "solid")} {Get(lines[3], "sprite")}");
        //floreの外で離すとすり抜けたまま
        Assert.Equal("False 20736.25 ship2", $"{Get(lines[4], "solid")} {Get(lines[4], "cutoff")} {Get(lines[4], "sprite")}");
        Assert.Equal("True ship1", $"{Get(lines[5], "solid")} {Get(lines[5], "sprite")}");
        Assert.Equal("ship0", Get(lines[6], "sprite"));
    }

    [Fact]
    public void GoalAndWall()
    {
        Assert.StartsWith("ClearScene ", Play("Myway00", "enter goal")[0]);
        Assert.StartsWith("Myway Clear ", Play("Myway09", "enter goal")[0]);
        // Holding R first makes the hit on the wall do nothing, because Contact skips hit while
        // the player's collider is off. After the release frame the same hit leads to
        // GameOverScene.
        var lines = Play("Myway00", "R", "R hit wall", "x1", "hit wall");
        Assert.StartsWith("Myway00 ", lines[1]);
        Assert.StartsWith("GameOverScene ", lines[3]);
    }

    [Fact]
    public void StageFlow()
    {
        // The scene changes at the end of the frame that requests it and time restarts, so a line
        // whose press loads a scene already prints the new name with t=0.
        var lines = Play("Myway00", "press ScenePlus", "x7", "press ScenePlus", "x1", "press ReStart", "press Quit", "press Return", "x1");
        Assert.StartsWith("Myway00 ", lines[0]);
        Assert.StartsWith("Myway01 t=0 ", lines[2]);
        Assert.StartsWith("Myway01 t=0 ", lines[4]);
        Assert.StartsWith("Myway00 ", lines[5]);
        Assert.Equal("off", Get(lines[6], "stars"));
        Assert.Equal("on", Get(lines[7], "stars"));
        lines = Play("Myway03", "press ReStartPlus", "x1");
        Assert.StartsWith("Myway00 ", lines[0]);
        Assert.Equal("on", Get(lines[1], "stars"));
    }

    [Fact]
    public void NitroGauge()
    {
        // After 15 frames come eight clicks, each 16 frames apart, and lines[8] is the state after
        // the eighth. On Myway00, fill is then 8 × 0.125 below full, which prints 0.
        var dashes = new[] { "x15" }.Concat(Enumerable.Repeat("L x16", 8)).ToArray();
        var lines = Play("Myway05", dashes);
        Assert.Equal("True", Get(lines[0], "gauge"));
        Assert.StartsWith("Myway05 ", lines[7]);
        Assert.StartsWith("GameOverScene ", lines[8]);
        lines = Play("Myway00", dashes);
        Assert.Equal("Myway00 0 False", $"{lines[8].Split(' ')[0]} {Get(lines[8], "fill")} {Get(lines[8], "gauge")}");
    }

    [Fact]
    public void TurretsAndProjectiles()
    {
        //ボックスの弾は270度に向く
        Play("Myway00", "x32");
        Assert.Equal(0, GameObject.Find("turret").transform.rotation.eulerAngles.z);
        Assert.DoesNotContain(Shots(), s => s.transform.rotation.eulerAngles.z != 270);
        // FindObjectsOfType lists shots in the order they joined the scene, so the first entry is
        // the older turret shot.
        Play("Myway00", "show turret x32", "x32");
        var shots = Shots().Where(s => s.transform.rotation.eulerAngles.z != 270).ToArray();
        Assert.Equal(new[] { 38f, 10f }, shots.Select(s => s.transform.position.x));
        Assert.Equal(new[] { 5f, 5f }, shots.Select(s => s.transform.position.y));
        Assert.Equal(new[] { 0f, 90f }, shots.Select(s => s.transform.rotation.eulerAngles.z));
        Play("Myway00", "show turret x32", "x32", "hide turret x64");
        Assert.Equal(new[] { 90f }, Shots().Where(s => s.transform.rotation.eulerAngles.z != 270).Select(s => s.transform.rotation.eulerAngles.z));
        // The hit goes to the first active tama(Clone) in scene order, and one fewer shot is
        // expected afterwards.
        var lines = Play("Myway00", "show turret x33", "hit tama(Clone)");
        Assert.Equal(int.Parse(Get(lines[0], "tama")) - 1, int.Parse(Get(lines[1], "tama")));
    }

    [Fact]
    public void BoxSpawner()
    {
        // The lines end after 3, 4, 27, 99 and 100 frames in total, at which boxes reads 0, 1, 1,
        // 2 and 1.
        var lines = Play("Myway00", "x3", "x1", "x23", "x72", "x1");
        Assert.Equal(new[] { "0", "1", "1", "2", "1" }, lines.Select(l => Get(l, "boxes")));
        Assert.Equal(new[] { "0", "0", "1" }, lines.Take(3).Select(l => Get(l, "tama")));
        var box = UnityEngine.Object.FindObjectsOfType<CopyBoxMove>().Single().transform;
        Assert.Equal("spawner", box.parent.gameObject.name);
        Assert.Equal(24, box.position.x);
    }

    [Fact]
    public void Traps()
    {
        var lines = Play("Myway00", "enter trap", "enter untrap");
        Assert.Equal("on,on", Get(lines[0], "trap"));
        Assert.Equal("off,off", Get(lines[1], "untrap"));
    }

    [Fact]
    public void EndingCamera()
    {
        // After entering the ending, x255 then x1 make 256 frames, eight seconds. Size is expected
        // to reach 100 and the camera its end point only on that last frame.
        var lines = Play("Myway00", "W x32", "x1", "R exit flore x8", "x1", "enter ending x255", "x1");
        Assert.Equal(Get(lines[0], "pos").Replace(",0)", ",-10)"), Get(lines[1], "cam"));
        Assert.Equal("11890", Get(lines[3], "cutoff"));
        Assert.Equal("22000 off", $"{Get(lines[4], "cutoff")} {Get(lines[4], "button")}");
        Assert.NotEqual("100", Get(lines[4], "size"));
        Assert.Equal("100 on (40,20,-10)", $"{Get(lines[5], "size")} {Get(lines[5], "button")} {Get(lines[5], "cam")}");
    }

    [Fact]
    public void UnreadableLinesAreReportedAndSkipped()
    {
        // Q is not a key, x0 is not positive and has no name after it, and nothing names no
        // object. press Update is refused as a button, and hit lacks a name. None of these plays a
        // frame, so x2 reaches t=0.0625, two frames of 1/32.
        var lines = Play("Myway00", "Q", "x0", "enter nothing", "press Update", "hit", "x2");
        Assert.All(lines.Take(5), l => Assert.StartsWith("cannot read: ", l));
        Assert.StartsWith("Myway00 t=0.0625 ", lines[5]);
        Assert.StartsWith("no scene Myway10", Play("Myway10")[0]);
    }
}
