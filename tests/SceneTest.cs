using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's part in a test: a fresh scene, frames, and what the run logs.
public abstract class SceneTest : IDisposable
{
    private readonly TextWriter output = Console.Out, errorOutput = Console.Error;
    protected readonly StringWriter log = new StringWriter(), errors = new StringWriter();

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        ProgressController.levelProgress = null;
        VRModeEvent.currentId = 0;
        Console.SetOut(log);
        Console.SetError(errors);
    }

    public void Dispose()
    {
        LoadScene(0);
        Console.SetOut(output);
        Console.SetError(errorOutput);
    }

    protected static void LoadScene(int index)
    {
        Application.LoadLevel(index);
        Application.RunFrame(0f);
    }

    protected static void RunFrames(float seconds)
    {
        for (int frame = 0; frame < seconds * 60; frame++)
            Application.RunFrame(1f / 60);
    }

    protected string[] TakeLog()
    {
        string[] lines = log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray();
        log.GetStringBuilder().Clear();
        return lines;
    }
}

// A script of the scene's that keeps the messages its object gets.
public class Receiver : MonoBehaviour
{
    public readonly List<string> got = new List<string>();

    void DemoExpired() { got.Add("DemoExpired"); }
    void LevelButtonSelected() { got.Add("LevelButtonSelected"); }
    void CameraModeChanged() { got.Add("CameraModeChanged"); }
}
