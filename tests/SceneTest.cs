using System;
using System.IO;
using UnityEngine;

// The engine stand-in holds one scene and one clock, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts on an empty scene, with the console captured.
public abstract class SceneTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    protected readonly StringWriter Log = new StringWriter();

    protected SceneTest()
    {
        EngineLoop.ClearScene();
        Console.SetOut(Log);
    }

    public void Dispose() => Console.SetOut(console);

    protected static void RunFrames(int count, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++) EngineLoop.RunFrame(deltaTime);
    }
}
