// Does the engine's part for the game's scripts: lays out the scenes in build order, runs the
// frames, passes on the player's keys, clicks and contacts, and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's side of the game as a text console. Start fills the table of scene builders,
/// queues scene 0 and runs one frame. Main then hands each input line to Run until the input ends
/// or a script calls Application.Quit. Run turns a command into an input change, a message to an
/// object or a report, then advances one frame, except when the command is unknown or throws.
/// Display lists the active objects under the object named Canvas. Menu, Quiz, Level and TestScene
/// build their scenes from scratch each time the engine loads them.
/// </summary>
public static class Program
{
    /// <summary>
    /// The quit flag is checked before each read, so a command that makes a script quit ends the
    /// loop without consuming the next input line.
    /// </summary>
    public static void Main()
    {
        Console.Write(Start());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    /// <summary>Loads scene 0 and runs its first frame.</summary>
    public static string Start()
    {
        // With the invariant culture, float.Parse on commands and the number formats in Display
        // and Describe use a dot as the decimal point on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Time, the quit flag and the held axes are static and outlive an earlier game in the same
        // process. For example, the timeScale of 0 left by reaching the goal would otherwise
        // freeze the new game.
        Time.timeScale = 1;
        Application.quitRequested = false;
        Input.axes.Clear();
        // An entry's array position is the build index that LoadSceneAsync takes: 0 menu, 1 quiz,
        // 2 level, 3 test scene.
        SceneManager.buildScenes = new Action[] { Menu, Quiz, Level, TestScene };
        // This only records the index. The scene is built at the start of the next Engine.Frame,
        // which also runs Awake and Start, so the first screen already reflects them.
        SceneManager.LoadSceneAsync(0);
        Engine.Frame();
        return Display();
    }

    /// <summary>Carries out one command, runs one frame and returns what is printed.</summary>
    public static string Run(string line)
    {
        // An empty or all-space line gives no words, so words[0] throws and the catch reports
        // "cannot do".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string output = "";
        try
        {
            // The target is looked up among active objects only. An unknown or hidden name gives
            // null, and the verbs that use it throw into the catch.
            GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
            switch (words[0])
            {
                case "wait":
                    // "wait s" runs round(s / 0.02) frames in total: this loop runs one fewer, and
                    // the end of Run adds the last. "wait 1" gives 49 + 1 = 50 frames, and "wait
                    // 12.5" gives 625. A value below 0.03 still runs the final frame.
                    for (int i = 1; i < Math.Round(float.Parse(words[1]) / 0.02f); i++)
                    {
                        Engine.Frame();
                    }
                    break;
                case "key":
                    // Engine.Frame clears keysDown at its end, so GetKeyDown sees the key only
                    // during this command's frame. A name that is not a KeyCode throws.
                    Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "axis":
                    // An axis keeps its value until another "axis" command changes it, so it keeps
                    // acting through later waits.
                    Input.axes[words[1]] = float.Parse(words[2]);
                    break;
                case "type":
                    // Everything after the object name is rejoined with single spaces.
                    target.GetComponent<Text>().text = string.Join(" ", words.Skip(2));
                    break;
                case "click":
                    // The optional fourth word is passed as an int, otherwise null. Each
                    // behaviour's method gets the value only if it declares a parameter. For
                    // example, "click menu loadlevel 2" passes 2.
                    target.SendMessage(words[2], words.Length > 3 ? int.Parse(words[3]) : null);
                    break;
                case "toggle":
                    // Only the field flips and no callback runs, so scripts notice the change when
                    // they next read isOn.
                    target.GetComponent<Toggle>().isOn ^= true;
                    break;
                case "hit":
                    // The Collision is empty, so scripts can react to the event but read no
                    // details from it.
                    target.SendMessage("OnCollisionEnter", new Collision());
                    break;
                case "enter":
                    // The object named car must be active, so this command works only in the level
                    // scene.
                    target.SendMessage("OnTriggerEnter", GameObject.Find("car").GetComponent<Collider>());
                    break;
                case "move":
                    // For a child object, the world position is converted into its parent's space.
                    // Moving the car also carries its wheels.
                    target.transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
                    break;
                case "show":
                    // The report is taken before this command's frame runs, so it shows the values
                    // from before the frame.
                    output = Describe(target);
                    break;
                default:
                    return "unknown command: " + line + "\n";
            }
        }
        catch (Exception)
        {
            // A failure returns before the frame, so the game does not advance. Any change made
            // before the throw stays.
            return "cannot do: " + line + "\n";
        }
        Engine.Frame();
        return output + Display();
    }

    /// <summary>One line for each active object on the canvas, then an empty line.</summary>
    static string Display()
    {
        // GetComponentsInChildren puts the Canvas's own Transform first, then its children
        // depth-first, so Skip(1) drops the Canvas itself.
        Transform[] items = GameObject.Find("Canvas")?.transform.GetComponentsInChildren<Transform>() ?? Array.Empty<Transform>();
        // The suffixes follow a fixed order: text, slider value/max, toggle state, image colour.
        // For example, a full fuel bar prints "fuel 100/100".
        return string.Concat(items.Skip(1).Select(t => t.gameObject).Where(o => o.activeInHierarchy).Select(o => o.name
            + (o.GetComponent<Text>() is Text text ? $" \"{text.text}\"" : "")
            + (o.GetComponent<Slider>() is Slider slider ? $" {slider.value:0.##}/{slider.maxValue:0.##}" : "")
            + (o.GetComponent<Toggle>() is Toggle toggle ? (toggle.isOn ? " on" : " off") : "")
            + (o.GetComponent<Image>() is Image image ? " " + image.color : "") + "\n")) + "\n";
    }

    /// <summary>
    /// Lists world position and rotation, then every public value-type or string field of each
    /// non-Transform component. Properties and reference fields are left out, and floats show up to
    /// three decimals.
    /// </summary>
    static string Describe(GameObject o)
    {
        string text = $"{o.name} position {o.transform.position} rotation {o.transform.rotation}\n";
        foreach (Component component in o.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            foreach (var field in component.GetType().GetFields().Where(f => f.FieldType.IsValueType || f.FieldType == typeof(string)))
            {
                object value = field.GetValue(component);
                text += $"  {component.GetType().Name}.{field.Name} = {(value is float f ? f.ToString("0.###") : value)}\n";
            }
        }
        return text;
    }

    /// <summary>
    /// The parent is set before the position, so x, y and z are world coordinates converted into
    /// the parent's space.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// Places the new object at (0, 0, z) and returns the added component rather than the object.
    /// </summary>
    static T Make<T>(string name, Transform parent = null, float z = 0) where T : Component, new() => Make(name, parent, 0, 0, z).AddComponent<T>();

    /// <summary>
    /// The value starts at 0 and is clamped to 0..100 whenever it is set.
    /// </summary>
    static Slider Bar(GameObject o)
    {
        Slider bar = o.AddComponent<Slider>();
        bar.maxValue = 100;
        return bar;
    }

    static void Menu()
    {
        GameObject menu = Make("menu");
        menu.AddComponent<back>();
        menu.AddComponent<levelloader>();
        Make<Text>("play", Make("Canvas").transform).text = "Play";
    }

    /// <summary>
    /// Retry is a child of the fail panel, so it shows and hides with it.
    /// </summary>
    static void Quiz()
    {
        Transform canvas = Make("Canvas").transform;
        qScript quiz = Make<qScript>("quiz");
        quiz.mText = Make<Text>("product", canvas);
        quiz.userText = Make<Text>("productAnswer", canvas);
        quiz.pText = Make<Text>("sum", canvas);
        quiz.userText1 = Make<Text>("sumAnswer", canvas);
        quiz.time = Bar(Make("time", canvas));
        quiz.mpanel = Make("fail", canvas);
        Make<Text>("retry", quiz.mpanel.transform).text = "Retry";
    }

    /// <summary>
    /// All objects and fields are wired before the first frame runs Awake and Start on the scripts.
    /// </summary>
    static void Level()
    {
        GameObject car = Make("car");
        car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        carcontrol control = car.AddComponent<carcontrol>();
        car.AddComponent<collisionScript>();
        car.AddComponent<EasySuspension>();
        string[] names = { "wheelFL", "wheelFR", "wheelRL", "wheelRR" };
        WheelCollider[] wheels = new WheelCollider[4];
        for (int i = 0; i < 4; i++)
        {
            // Order is FL, FR, RL, RR. Even indices go left (x -0.8) and the first two go front (z
            // 1.3); for example, i = 3 gives wheelRR at (0.8, 0.3, -1.3).
            wheels[i] = Make(names[i], car.transform, i % 2 == 0 ? -0.8f : 0.8f, 0.3f, i < 2 ? 1.3f : -1.3f).AddComponent<WheelCollider>();
            wheels[i].sprungMass = 375;
            // The meshes are root objects rather than children of the car, so their pose comes
            // only from their script.
            Make<targetwheels>(names[i] + "Mesh").TargetWheels = wheels[i];
        }
        control.fl = wheels[0];
        control.fr = wheels[1];
        control.rl = wheels[2];
        control.rr = wheels[3];
        control.speed = 1000;
        control.steer = 30;
        control.charater = car.transform;
        // The camera starts at the car's offset (0, 7.28, -6.66).
        control.cameraV = Make("camera", null, 0, 7.28f, -6.66f).transform;
        Make<coinProcess>("coin1", null, 20);
        Make<coinProcess>("coin2", null, 40);
        GameObject goal = Make("goal", null, 0, 0, 100);
        goal.AddComponent<Collider>();
        winbox win = goal.AddComponent<winbox>();
        // This object is outside the Canvas, so only copies placed under the Canvas reach the
        // screen.
        control.flaseText = Make<Text>("answerMessage").gameObject;

        Transform canvas = Make("Canvas").transform;
        control.fuel = Bar(Make("fuel", canvas));
        Make("Background", control.fuel.transform);
        // The screen reports the Fill image's colour, which starts yellow.
        Make<Image>("Fill", Make("Fill Area", control.fuel.transform).transform).color = Color.yellow;
        control.time = Bar(Make("time", canvas));
        control.panel = Make("question", canvas);
        control.mathsTest = Make<Text>("questionText", control.panel.transform);
        control.userAnswer = Make<Text>("answer", control.panel.transform);
        control.falsepos = Make("messages", canvas);
        control.life = Make<Text>("lives", canvas);
        control.currencyText = Make<Text>("coins", canvas);
        control.gameOver = Make("gameOver", canvas);
        control.pause = Make("pause", canvas);
        control.buttoN = Make<Toggle>("toggle", canvas);
        control.buttons = Make("buttons", canvas);
        win.winpanel = Make("win", canvas);
        uicontrol distance = Make<uicontrol>("distance", canvas);
        distance.distance = Bar(distance.gameObject);
        distance.charater = car.transform;
        distance.target = goal.transform;
        Make<levelloader>("loader", canvas);
    }

    static void TestScene()
    {
        // The follower object is also the camera it moves, and it starts 7 units behind the cube.
        test follow = Make<test>("camera", null, -7);
        follow.camera1 = follow.transform;
        follow.cube = Make("cube").transform;
        follow.speed = 10;
    }
}
