/*
 * Base for the xUnit test classes. The constructor restarts the host before every test, and
 * Dispose sets the billing answer back to false so a test that approves payments cannot affect the
 * next. Parallel runs are turned off because the host and the singletons are static.
 */
using System;
using System.IO;
using PayBuild;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host afresh in UIScene with an empty profile kept in memory.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        GameHost.Start(null);
    }

    public void Dispose()
    {
        PayBuildPayManage.Instance.SetAnswerForTest(false);
    }

    /// <summary>Runs host commands; returns what they printed.</summary>
    protected static string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        foreach (string line in lines)
        {
            GameHost.Exec(line, output);
        }
        // The output is checked only after every line has run, so a failing command still lets the
        // later ones execute before the test fails.
        Assert.DoesNotContain("error:", output.ToString());
        return output.ToString();
    }

    protected static GameObject Find(string path)
    {
        return GameHost.Find(path);
    }

    protected static T Find<T>(string path) where T : Component
    {
        return GameHost.Find(path).GetComponent<T>();
    }

    protected static PlayerData Profile
    {
        get { return SingletonBase<PlayerData>.Instance; }
    }

    protected static string Text(string path)
    {
        GameObject go = GameHost.Find(path);
        EasyFontTextMesh easy = go.GetComponent<EasyFontTextMesh>();
        // Prefers an EasyFontTextMesh and falls back to tk2dTextMesh.
        return easy != null ? easy.text : go.GetComponent<tk2dTextMesh>().text;
    }
}
