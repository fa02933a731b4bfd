using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A test that starts the host and drives it with the host's own commands.
/// </summary>
public abstract class Play : Fresh
{
    protected Host Game;

    protected void Start(string scene = "menu_scene") => Game = new Host(scene);
    protected void Run(string command) => Game.Run(command);
    protected void Wait(float seconds) => Game.Wait(seconds);
    protected void Click(string name) => Run("click " + name);

    protected static string P(Vector3 p) => p.x.ToString(CultureInfo.InvariantCulture) + " " + p.y.ToString(CultureInfo.InvariantCulture);
    protected void Tap(Vector3 p) { Run("press " + P(p)); Run("release"); }
    protected void Tap(string name) => Tap(Engine.Find(name).transform.position);
    protected void Drag(Vector3 from, Vector3 to)
    {
        Run("press " + P(from));
        Run("move " + P(to));
        Run("release");
    }

    protected static T Find<T>() where T : Object => (T)Object.FindAnyObjectByType(typeof(T));
    protected static T[] All<T>() => Engine.All<T>();
    protected static GameObject Named(string name) => Engine.Find(name);
    protected static string TextOf(string name) => Named(name).GetComponent<Text>().text;
    protected bool Printed(string line) => Output.ToString().Split('\n').Any(l => l.Trim() == line);
}
