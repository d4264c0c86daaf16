// The start: does the engine's part and no more. It builds the three build-index scenes in code from blank
// placeholder objects, with only the components and fields that the scripts use, and plays them frame by frame
// from typed commands, one a line (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    /// <summary>
    /// One frame lasts 1/60 s, so the timed commands turn seconds into whole frames: "wait 0.5"
    /// runs Math.Round(0.5 / Step) = 30 frames.
    /// </summary>
    const float Step = 1f / 60f;

    // The UI buttons of the loaded scene and what a click on each runs.
    static readonly Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();

    /// <summary>
    /// Runs the command loop until input ends or a script's Application.Quit sets Engine.quit.
    /// </summary>
    public static void Main()
    {
        // Register must come first, because the scene builder is looked up in Engine.scenes at the
        // end of the next frame.
        Register();
        // LoadScene only records the index. The zero-length frame below builds scene 0 at its end,
        // after that frame's Start and Update have run, so the new scripts start in the first
        // command's frame.
        SceneManager.LoadScene(0);
        Engine.Frame(0);
        Print();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Register()
    {
        // Each builder runs only after the engine has destroyed every object of the scene before
        // it, so a builder creates its scene from nothing.
        Engine.scenes[0] = MenuScene;
        Engine.scenes[1] = Cutscene;
        Engine.scenes[2] = RepairScene;
    }

    public static void Command(string line)
    {
        // The words are split on spaces with empties dropped, so extra spaces between words do no
        // harm.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Each word after the command becomes a KeyCode, or null. Enum.IsDefined is needed because
        // Enum.TryParse also accepts a plain number such as "5" as a KeyCode.
        var keys = words.Skip(1).Select(w => Enum.TryParse(w, out KeyCode key) && Enum.IsDefined(key) ? key : (KeyCode?)null).ToArray();
        float seconds = 0;
        // The last word is read with the invariant culture, so "0.5" parses whatever the machine's
        // locale. "wait 0.5" gives seconds = 0.5.
        bool timed = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
        // A target is looked up only for exactly two words. It is the first active object with
        // that name, so inactive objects can't be clicked.
        var target = words.Length == 2 ? Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == words[1]) : null;

        switch (words.FirstOrDefault())
        {
            // Holds the keys for one frame, then releases them for one frame, so GetKeyDown fires
            // once and a repeated press counts as a new press. "press Q E" holds both keys in the
            // same frame.
            case "press" when keys.Length > 0 && keys.All(k => k != null):
                Engine.Frame(Step, keys.Cast<KeyCode>().ToArray());
                Engine.Frame(Step);
                break;
            // Needs the form "hold KEY SECONDS": keys[0] is null when the key is unknown, and
            // timed is false when the last word is not a number.
            case "hold" when words.Length == 3 && keys[0] != null && timed:
                Frames(seconds, keys[0].Value);
                break;
            case "wait" when words.Length == 2 && timed:
                Frames(seconds);
                break;
            // A registered UI button runs its action directly and needs no collider. Any other
            // object goes through Engine.Click, which reaches only objects with a collider. Either
            // way, one frame then runs, so Update and coroutines see the click.
            case "click" when target != null:
                if (buttons.TryGetValue(target, out var action))
                {
                    action();
                }
                else
                {
                    Engine.Click(target);
                }
                Engine.Frame(Step);
                break;
            // Sends OnDrawGizmos without running a frame, so no time passes.
            case "gizmos" when words.Length == 1:
                Engine.Broadcast("OnDrawGizmos");
                break;
            default:
                Console.WriteLine("unknown command or name: " + line);
                // Returns before Print, so a rejected line only prints its error.
                return;
        }
        Print();
    }

    static void Frames(float seconds, params KeyCode[] keys)
    {
        // The frame count is Math.Round(seconds / Step): 27.4 s gives 1644 frames and 0.1 s gives
        // 6. A value below half a frame gives none.
        for (int i = 0; i < (int)Math.Round(seconds / Step); i++)
        {
            Engine.Frame(Step, keys);
        }
    }

    // The screen: the scene's build index, each active object and each enabled laser.
    static void Print()
    {
        Console.WriteLine("scene " + Engine.scene);
        foreach (var o in Engine.objects.Where(o => o.activeSelf))
        {
            Console.WriteLine($"  {o.name} at {o.transform.position} turned {o.transform.eulerAngles} scale {o.transform.localScale}");
            var laser = o.GetComponent<LineRenderer>();
            if (laser != null && laser.enabled)
            {
                Console.WriteLine($"    laser {laser.GetPosition(0)} to {laser.GetPosition(1)}");
            }
        }
    }

    static GameObject New(string name, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        // The GameObject constructor adds the object to Engine.objects, so creating it is enough
        // to put it into the scene.
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        // An inactive object's scripts get neither Start nor Update until it is shown.
        gameObject.SetActive(active);
        return gameObject;
    }

    static T New<T>(string name, float x = 0, float y = 0, float z = 0) where T : Component, new() =>
        New(name, x, y, z).AddComponent<T>();

    static MenuManager Menu()
    {
        // Clears the previous scene's buttons, since each builder that calls Menu starts a new
        // scene.
        buttons.Clear();
        var menu = New<MenuManager>("MenuManager");
        menu.levelFade = New<LevelFade>("LevelFade");
        // The Animator sits on LevelFade's own object, so its trigger lines name "LevelFade".
        menu.levelFade.animator = menu.levelFade.gameObject.AddComponent<Animator>();
        return menu;
    }

    static void MenuScene()
    {
        var menu = Menu();
        // Play and Quit are blank objects with no collider, so they are reached only through this
        // map.
        buttons[New("Play")] = menu.Play;
        buttons[New("Quit")] = menu.Quit;
    }

    static void Cutscene()
    {
        // The cutscene gets the same MenuManager and LevelFade as the menu. Its button map ends up
        // empty, because Menu cleared it.
        New<WaitLoad>("WaitLoad").menuManager = Menu();
    }

    static void RepairScene()
    {
        buttons.Clear();
        var keys = New<KeyActivate>("KeyActivate");
        var runes = New<RuneManager>("RuneManager");
        // Each rune's ButtonActivate is shared by KeyActivate and RuneManager, so a key and a
        // click toggle the same object.
        keys.lift = runes.liftButton = RuneButton("Lift");
        keys.place = runes.placeButton = RuneButton("Place");
        keys.turn = runes.turnButton = RuneButton("Turn");
        keys.revert = runes.revertButton = RuneButton("Revert");
        New<Rotator>("sword", 2, 3, 2);

        var repair = New<RepairManager>("RepairManager");
        // Next starts inactive. Command looks targets up only among active objects, so it can't be
        // clicked until RepairManager shows it.
        repair.button = New("Next", active: false);
        buttons[repair.button] = repair.button.AddComponent<NextLevel>().Level;

        // One inactive marker is shared by both pieces' lasers. The tests find the copies of it
        // under the name "point(Clone)".
        var point = New("point", active: false);
        // The gem's slot is 4 units toward -x and 2 above its spawn. The hilt's slot below is 1
        // above its spawn, so holding W raises each piece to its slot's height.
        Piece("gem", new Vector3(4, 1, -3), new Vector3(6, 2, 0), new Vector3(2, 4, 0), runes, repair, point);
        Piece("hiltPiece", new Vector3(6, 1, -3), new Vector3(6, 2, 4), new Vector3(2, 3, 4), runes, repair, point);

        var turn = New<Turn>("screw", 2, 5, -3);
        // The collider lets Engine.Click send OnMouseDown to the screw's scripts.
        turn.gameObject.AddComponent<SphereCollider>();
        turn.arrow = New("arrow", 2, 5, -3, active: false);
        turn.runeManager = runes;
        turn.repairManager = repair;

        var revert = New<Revert>("nick", 2, 2, -3);
        revert.gameObject.AddComponent<SphereCollider>();
        revert.runeManager = runes;
        revert.repairManager = repair;
    }

    static ButtonActivate RuneButton(string name)
    {
        var button = New<ButtonActivate>(name);
        // A click on a rune runs SetActive directly, so the rune needs no collider.
        buttons[button.gameObject] = button.SetActive;
        return button;
    }

    // A loose piece: lifted to spawn, it faces -x, and its slot lies on that line.
    static void Piece(string name, Vector3 ground, Vector3 spawn, Vector3 slot, RuneManager runes, RepairManager repair, GameObject point)
    {
        // Components are added in this order, and the engine sends Start, Update and OnMouseDown
        // in list order. Reordering these lines changes which script acts first.
        var lift = New<Lift>(name, ground.x, ground.y, ground.z);
        var piece = lift.gameObject;
        piece.AddComponent<SphereCollider>();
        lift.runeManager = runes;
        lift.spawnPoint = New(name + "Spawn", spawn.x, spawn.y, spawn.z).transform;
        lift.parent = piece;

        lift.laserScript = piece.AddComponent<LaserScript>();
        lift.laserScript.laserLineRenderer = piece.AddComponent<LineRenderer>();
        // The laser starts disabled, so Print shows no laser line until the piece is lifted.
        lift.laserScript.laserLineRenderer.enabled = false;
        lift.laserScript.point = point;
        lift.laserScript.lift = lift;

        var connector = piece.AddComponent<ModuleConnector>();
        connector.placement = New(name + "Slot", slot.x, slot.y, slot.z);
        // The slot gets a collider so that rays from the piece can hit it.
        connector.placement.AddComponent<SphereCollider>();

        var place = piece.AddComponent<Place>();
        place.moduleConnector = connector;
        place.runeManager = runes;
        // The finished part waits, hidden, at the slot position.
        place.placeObject = New(name + "Part", slot.x, slot.y, slot.z, active: false);
        place.repairManager = repair;
        place.audioSource = piece.AddComponent<AudioSource>();
        place.lift = lift;
    }
}
