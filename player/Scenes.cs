// The scenes the scripts load, built in code (there are no Unity scene or prefab files here).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static partial class Scenes
{
    public static void Build(string name)
    {
        switch (name)
        {
            case "TitleScene": TitleScene(); break;
            case "GazeTestScene": GazeTestScene(); break;
            case "WordPadScene": WordPadScene(); break;
            case "MainScene": MainScene(); break;
            default: throw new ArgumentException("scene not built: " + name);
        }
    }

    /// <summary>The active objects of a name, in the order they were made.</summary>
    public static IEnumerable<GameObject> ActiveObjects(string name)
    {
        return Host.AllObjects().Where(g => g.name == name && g.activeInHierarchy);
    }
}
