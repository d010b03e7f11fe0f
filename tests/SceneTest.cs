using System;
using System.IO;
using AppodealAds.Unity.Api;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene, a fresh install and a captured console.</summary>
public abstract class SceneTest
{
    readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Engine.Unload();
        PlayerPrefs.DeleteAll();
        GameAnalytics.Events.Clear();
        Appodeal.HasFill = true;
        Console.SetOut(log);
    }

    protected string TakeLog()
    {
        string text = log.ToString();
        log.GetStringBuilder().Clear();
        return text;
    }

    protected static T Add<T>() where T : Component, new() => new GameObject(typeof(T).Name).AddComponent<T>();

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(0.25f);
    }
}
