/*
 * Gives scene tests a base that starts a Host on a named scene and turns clicks, taps and drags
 * into the host's text commands: click, press, move and release. Other helpers seed stored item
 * levels, rewrite a customer's order, and look objects up by type, by name or by their printed
 * output. Start must run before any helper that uses Game, since Run and Wait go through it.
 */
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

    /// <summary>
    /// Each call replaces Game with a new host, so a test can restart on another scene partway
    /// through.
    /// </summary>
    protected void Start(string scene = "menu_scene") => Game = new Host(scene);

    /// <summary>Store items at these levels; the king clock kept away from 0 unless asked.</summary>
    protected static void Own(params (Equipment_Name name, int level)[] items)
    {
        // An item name absent from the save list makes Find return null, so only stored items can
        // be passed.
        foreach (var (name, level) in items) Save.get_item_list().Find(i => i.name == name).itemLevel = level;
        // The SaveTests show next_day counting the clock down by one, so adding 5 keeps it above 0
        // for several days.
        Save.add_zombieking_clock(5);
    }
    protected void Run(string command) => Game.Run(command);
    protected void Wait(float seconds) => Game.Wait(seconds);
    protected void Click(string name) => Run("click " + name);

    /// <summary>
    /// Formats x and y with the invariant culture so the parser always gets a decimal point, and
    /// drops z; for example, (1.5, -2, 0) becomes "1.5 -2".
    /// </summary>
    protected static string P(Vector3 p) => p.x.ToString(CultureInfo.InvariantCulture) + " " + p.y.ToString(CultureInfo.InvariantCulture);
    protected void Tap(Vector3 p) { Run("press " + P(p)); Run("release"); }
    protected void Tap(string name) => Tap(Engine.Find(name).transform.position);
    protected void Drag(Vector3 from, params Vector3[] to)
    {
        Run("press " + P(from));
        foreach (var p in to) Run("move " + P(p));
        Run("release");
    }

    protected com_shawema MakeWrap(params string[] slots)
    {
        var before = All<com_shawema>();
        Tap("WrapMaker");
        Wait(0.5f);
        var wrap = Find<Shawema_Manager>().On_Creat_Shawema;
        foreach (var slot in slots)
        {
            Tap(slot);
            Wait(0.6f);
        }
        Tap(wrap.transform.position);
        Wait(0.6f);
        // Single throws unless exactly one com_shawema is present now that was not in before.
        return All<com_shawema>().Except(before).Single();
    }

    /// <summary>The customer's order becomes exactly these dishes.</summary>
    protected static void Order(Zombie_Base customer, params food_type[] dishes)
    {
        // Old entries are blanked to NUll rather than removed, then one food_Item with its spawned
        // image is added per dish.
        customer.order_menu.ForEach(i => i.food_name = food_type.NUll);
        foreach (var dish in dishes)
            customer.order_menu.Add(new food_Item(dish, Find<Spawn_Manager>().spawn_Food_image(dish, customer.get_food_parent(dish))));
    }

    protected static T Find<T>() where T : Object => (T)Object.FindAnyObjectByType(typeof(T));
    protected static T[] All<T>() => Engine.All<T>();
    protected static GameObject Named(string name) => Engine.Find(name);
    protected static string TextOf(string name) => Named(name).GetComponent<Text>().text;
    /// <summary>
    /// Trims each line of Output before comparing, so padding and a trailing carriage return do not
    /// stop a match.
    /// </summary>
    protected int Times(string line) => Output.ToString().Split('\n').Count(l => l.Trim() == line);
    protected bool Printed(string line) => Times(line) > 0;
}
