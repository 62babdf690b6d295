// Starts the game through the host's own scene and commands, with PlayerPrefs in a file of the test's own.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each Play owns a new Host. All state goes through the shared PlayerPrefs file.
/// </summary>
public class Play
{
    public readonly Host Host = new Host();

    // A first start on a new device.
    public static Play Fresh(int seed = 1)
    {
        // Every test shares one fixed prefs file, which is why parallel test runs are disabled.
        // Deleting it keeps any save from carrying over.
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "gantz-test-prefs.json");
        File.Delete(PlayerPrefs.FilePath);
        // The seed is set before the Host starts, so random draws repeat.
        UnityEngine.Random.InitState(seed);
        var play = new Play();
        play.Host.Start();
        return play;
    }

    // The next start, with what the last one saved.
    public Play Restart()
    {
        // Neither deletes the prefs file nor reseeds, so the new Host loads the last save.
        var play = new Play();
        play.Host.Start();
        return play;
    }

    public Play Do(params string[] commands)
    {
        foreach (string c in commands) Host.Run(c);
        // Any engine error raised by the commands fails the test.
        Assert.Empty(Engine.Errors);
        return this;
    }

    public Play FinishTutorial()
    {
        Do("click KiyakuWindow YesTap", "click HelpManager TapNext", "click HelpManager TapNext");
        // State 2 is the tutorial's tap step. The cap of 10 taps keeps a stuck tutorial from
        // hanging the run.
        for (int i = 0; i < 10 && GameObject.Find("HelpManager").GetComponent<HelpManager>().GetStateNum() == 2; i++) Do("tap");
        return Do("wait 1", "click HelpManager TapNext", "wait 1");
    }

    // Taps until the enemy on screen falls, then waits for the coins and the next enemy; declines a share window.
    public Play Defeat()
    {
        GameObject enemy = ScriptManager.enemyManagerScript.GetEnemyPrefabData();
        // The 200-tap cap lets the assertion below report an enemy that never falls.
        for (int i = 0; i < 200 && !enemy.GetComponent<Enemy>().GetIsDelete(); i++) Do("tap");
        Assert.True(enemy.GetComponent<Enemy>().GetIsDelete());
        Do("wait 1.5");
        // These windows can follow a boss defeat and would cover the screen.
        if (GameObject.Find("TwitterBossWindow(Clone)") != null || GameObject.Find("reviewBossWindow(Clone)") != null) Do("click No TapNo");
        return this;
    }

    public Play DefeatUntil(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++) Defeat();
        Assert.True(done());
        return this;
    }

    // A slow drag: the finger moves a little each frame, from x1 to x2 at height y.
    public Play Drag(float x1, float x2, float y, int frames)
    {
        // One frame pressed at x1, then frames held, then a release frame at x2. For x1=0, x2=100,
        // frames=4 the finger passes 25, 50, 75, 100.
        Engine.Mouse(new Vector2(x1, y), true, true, false);
        Host.Frame();
        for (int i = 1; i <= frames; i++)
        {
            Engine.Mouse(new Vector2(x1 + (x2 - x1) * i / frames, y), false, true, false);
            Host.Frame();
        }
        Engine.Mouse(new Vector2(x2, y), false, false, true);
        Host.Frame();
        // This leaves the mouse at rest for whatever frame runs next.
        Engine.Mouse(new Vector2(x2, y), false, false, false);
        Assert.Empty(Engine.Errors);
        return this;
    }

    // The wall-clock timers need the frames in real time.
    public Play RealWait(float seconds)
    {
        Host.RealTime = true;
        Host.Wait(seconds);
        Host.RealTime = false;
        Assert.Empty(Engine.Errors);
        return this;
    }

    public T Get<T>(string name)
    {
        // The instance field named Host hides the type, so global:: is needed to reach the static
        // Find.
        return global::Host.Find(name).GetComponent<T>();
    }

    public bool Logged(string text)
    {
        return Host.Screen().Any(l => l.Contains("LogNode(Clone): ") && l.Contains(text));
    }

    public string Screen(string path)
    {
        // Screen lines read "path: text". This returns the text of the first match, or null if
        // nothing is shown at that path.
        return Host.Screen().Where(l => l.StartsWith(path + ": ")).Select(l => l.Substring(path.Length + 2)).FirstOrDefault();
    }
}
