/*
 * Gives each test a fresh menu scene with a zeroed stored best, runs text commands through
 * Example, and exposes the status line, parsed after the last Run, as strings, floats and found
 * components.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's commands on a fresh menu scene and reads its status line.</summary>
public abstract class Session
{
    protected Dictionary<string, string> status;

    protected Session()
    {
        // Zeroed before Begin so the menu loads a known best.
        PlayerPrefs.SetInt("Highscore", 0);
        Example.Begin();
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.True(Example.Run(command), command);
        }
        // Refreshed only here, so reads reflect the state after the latest Run; each
        // space-separated pair splits at '=' into key and value.
        status = Example.Status().Split(' ').Select(pair => pair.Split('=')).ToDictionary(kv => kv[0], kv => kv[1]);
    }

    protected string this[string key]
    {
        get { return status[key]; }
    }

    protected float Number(string key)
    {
        return float.Parse(status[key], CultureInfo.InvariantCulture);
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
