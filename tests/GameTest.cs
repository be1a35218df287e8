using System;
using System.IO;
using GameGlobalInfo;
using I2.Loc;
using UnityEngine;
using Xunit;

// The game's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh launch: nothing saved, the static state as the scripts declare
/// it, the example's scene builders registered. Commands go through the example's runner.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        GlobalInfo.soundFlag = true;
        GlobalInfo.selLevelNo = 0;
        GlobalInfo.groundFlag = false;
        Time.timeScale = 1;
        Engine.frameSeconds = 0.02f;
        AudioListener.volume = 1;
        LocalizationManager.CurrentLanguage = "English";
        Application.platform = RuntimePlatform.Android;
        Application.quitRequested = false;
        LorroFenSdkManager.ENABLE = true;
        Activity.calls.Clear();
        Activity.answers.Clear();
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Engine.sceneBuilder = Scenes.Build;
    }

    protected static void Load(string scene)
    {
        Engine.LoadScene(scene);
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    protected static GameObject Find(string name)
    {
        return Engine.objects.Find(delegate(GameObject go) { return go.name == name; });
    }

    protected static PlayerController Player
    {
        get { return Find("Player").GetComponent<PlayerController>(); }
    }

    protected static Vector3 Velocity
    {
        get { return Find("Player").GetComponent<Rigidbody>().velocity; }
    }
}
