// The host's part at run time: it loads the main menu, steps frames and takes the player's typed commands,
// one a line, and prints the screen as text.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the game from text. The constructor loads the main menu; Run turns each typed line into
/// engine input, a reflected call on a script or a run of frames; Show prints what the loaded
/// scenes hold. Setting Quit ends the read loop in Main.
/// </summary>
public class Commands
{
    /// <summary>
    /// This equals Engine.FixedStep, so at a timeScale of 1 each stepped frame also runs exactly
    /// one FixedUpdate.
    /// </summary>
    const float FrameTime = 0.02f;
    readonly TextWriter screen;
    public bool Quit { get; private set; }

    public static void Main()
    {
        // Printed numbers such as timeScale and positions then use a dot on any machine, matching
        // what Number parses.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The builders must be registered before the constructor loads "_MainMenu1" by name.
        Scenes.Register();
        var commands = new Commands(Console.Out);
        Console.WriteLine("commands: key NAME | axis NAME VALUE | click Type.Method | slide Type.field VALUE | wait SECONDS | show | quit");
        // Stops on quit or at the end of input, when ReadLine gives null.
        for (string line; !commands.Quit && (line = Console.ReadLine()) != null;) commands.Run(line);
    }

    /// <summary>Loads the first scene of the build order, and starts it in a second frame.</summary>
    public Commands(TextWriter screen)
    {
        this.screen = screen;
        // An exit button that calls Application.Quit raises quitting, which stops both Main's loop
        // and a wait in progress.
        Application.quitting += () => Quit = true;
        SceneManager.LoadScene("_MainMenu1");
        // SceneManager.ApplyPending runs at the end of each Step, so the load takes effect after
        // this frame and the scene's scripts start in the next one.
        Engine.Step(FrameTime);
        Engine.Step(FrameTime);
    }

    public void Run(string line)
    {
        // Repeated spaces are dropped, and a blank line gives no words, so FirstOrDefault returns
        // null and nothing happens.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing word, a bad number, an unknown key name or a script's own exception is printed
        // here instead of ending the program.
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: break;
                case "key": Engine.Press(Enum.Parse<KeyCode>(words[1])); break;
                case "axis": Engine.SetAxis(words[1], Number(words[2])); break;
                case "click": Click(words[1]); break;
                case "slide": Slide(words[1], Number(words[2])); break;
                case "wait":
                    // Seconds are rounded to whole frames: "wait 1" steps 1 / 0.02 = 50 frames and
                    // "wait 0.1" steps 5. The loop stops early if the game quits.
                    for (var frames = Math.Round(Number(words[1]) / FrameTime); frames > 0 && !Quit; frames--) Engine.Step(FrameTime);
                    break;
                case "show": Show(); break;
                case "quit": Quit = true; break;
                default: screen.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e)
        {
            // Invoke in Click wraps the script's exception in a TargetInvocationException, so the
            // inner message is the useful one.
            screen.WriteLine($"cannot do '{line}': {e.InnerException?.Message ?? e.Message}");
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>Only a button on screen can be clicked; it calls that method of the component, as the scene wires it.</summary>
    void Click(string button)
    {
        // A button is a Text whose GameObject is named "Type.Method" (see Scenes.Button), so a
        // label with that name must exist before the method is looked up.
        if (!Object.FindObjectsOfType<Text>().Any(t => t.gameObject.name == button)) throw new InvalidOperationException("no such button on screen");
        var (component, method) = Member(button);
        // GetMethod(string) finds only public methods, and Invoke passes no arguments, so the
        // method must take none.
        component.GetType().GetMethod(method).Invoke(component, null);
    }

    void Slide(string path, float value)
    {
        var (component, field) = Member(path);
        // Inspector.Get searches base classes and private fields too; the cast throws if the field
        // is not a Slider.
        var slider = (Slider)Inspector.Get(component, field);
        slider.value = value;
        // Only sliders in Scenes.Wired have a handler, and those are the settings sliders. Any
        // other slider just takes the new value.
        if (Scenes.Wired.TryGetValue(slider, out var changed)) changed();
    }

    /// <summary>
    /// Splits "Type.member", for example "MenuManager.StartGame", and returns the first live
    /// instance of that script with "StartGame". A path without a dot throws on parts[1].
    /// </summary>
    static (Object component, string member) Member(string path)
    {
        var parts = path.Split('.');
        // Assembly.GetType needs the full type name; the scripts are in the global namespace, so a
        // bare class name is enough.
        var type = typeof(GameManager).Assembly.GetType(parts[0]) ?? throw new ArgumentException("no script " + parts[0]);
        var component = Object.FindObjectsOfType(type).FirstOrDefault() ?? throw new InvalidOperationException("no " + parts[0] + " in the loaded scenes");
        return (component, parts[1]);
    }

    void Show()
    {
        var scenes = Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name);
        screen.WriteLine($"scenes: {string.Join(", ", scenes)}   timeScale: {Time.timeScale:0.###}");
        foreach (var text in Object.FindObjectsOfType<Text>()) screen.WriteLine($"  {text.gameObject.name}: {text.text}");
        foreach (var slider in Object.FindObjectsOfType<Slider>()) screen.WriteLine($"  {slider.gameObject.name}: {slider.value:0.##} of {slider.maxValue:0.##}");
        var craft = AbstractPlayers.Player;
        // AbstractPlayers.Player is null outside the game scene, and the craft line is then
        // skipped.
        if (craft != null)
            screen.WriteLine($"craft: at ({craft.transform.position.x:0.##}, {craft.transform.position.y:0.##}), health {craft.health}, leaps {craft.CountLeap}");
        screen.WriteLine("obstacles: " + Count<AbstractObstacles>());
        screen.WriteLine("pickups: " + Count<AbstractBoosts>());
        screen.WriteLine("bullets: " + Count<BulletsController>());
        var music = Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name);
        screen.WriteLine("music: " + string.Join(", ", music.DefaultIfEmpty("none")));
        if (AudioManager.Manager != null)
            screen.WriteLine($"volumes: main {AudioListener.volume:0.##}, music {AudioManager.Manager.BackgroundMusicVolume:0.##}, sound {AudioManager.Manager.SoundVolume:0.##}");
        screen.WriteLine("sounds: " + string.Join(", ", AudioSource.oneShots.Select(s => s.clip.name).DefaultIfEmpty("none")));
        // Clearing this list means the next show lists only the sounds played since this one.
        AudioSource.oneShots.Clear();
    }

    /// <summary>
    /// Groups by runtime type, so two Meteorites and one MicroMoon print "Meteorite 2, MicroMoon
    /// 1", and an empty scene prints "none".
    /// </summary>
    static string Count<T>() where T : Object =>
        string.Join(", ", Object.FindObjectsOfType<T>().GroupBy(o => o.GetType().Name).Select(g => g.Key + " " + g.Count()).DefaultIfEmpty("none"));
}
