using System;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// PlayerPrefs, EventSystem.current and the console are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared prefs, with the console captured.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        IAP.androidPurchasedItems.Clear();
        Console.SetOut(this.output);
    }

    protected int Count(string line) => this.output.ToString().Split('\n').Count(l => l.TrimEnd() == line);

    protected static string TextOf(Scene scene, string name) => scene.Find(name).GetComponent<Text>().text;
}
