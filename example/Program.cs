// Does the engine's part for the game's scene: builds it, runs its frames and hands on the player's
// input, read one event a line from standard input, and prints one line of state after each.
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Static so Step and State can reach objects BuildScene makes: Step hands the two ball panels
    /// to the canvas's click handlers and the slider to AudioButton, and State prints the ramp
    /// camera's position. Each build replaces all four.
    /// </summary>
    public static GameObject myBallsPanel, ballShopPanel;
    public static Slider slider;
    public static Transform rampCamera;

    /// <summary>
    /// The loop ends when ReadLine returns null at the end of standard input.
    /// </summary>
    public static void Main()
    {
        System.Console.WriteLine(Start());
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            System.Console.WriteLine(Step(line));
        }
    }

    /// <summary>
    /// Registers and loads the scene "Game" and runs its first frame.
    /// </summary>
    public static string Start()
    {
        // A second call stands for a new launch: LoadScene calls OnDestroy on every behaviour,
        // empties the object list and rebuilds, while PlayerPrefs keep their values. The frame
        // gives every behaviour its Start call.
        SceneManager.Register("Game", BuildScene);
        SceneManager.LoadScene("Game");
        Engine.Frame();
        return State();
    }

    /// <summary>
    /// What the Unity scene holds.
    /// </summary>
    public static void BuildScene()
    {
        // AddComponent runs Awake at once, so an Awake sees only objects made before it and none
        // of the fields set after it. Start calls wait for the first Engine.Frame, when the whole
        // scene exists.
        var game = new GameObject("Game");
        var scenario = game.AddComponent<GameScenario>();

        var ball = new GameObject("Ball");
        ball.transform.position = new Vector3(0, 1, 0);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<AudioSource>();
        var ballControl = ball.AddComponent<BallControlScript>();
        ballControl.isUse = true;
        ballControl.power = 10;
        // Left at the ball's starting point (0, 1, 0) for GameScenario.GameReset to move the ball
        // back to.
        ballControl.firstPosition = new GameObject("First Position").transform;
        ballControl.firstPosition.position = ball.transform.position;

        var mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
        mainCamera.transform.position = new Vector3(0, 3.2f, -10);
        var camera = mainCamera.AddComponent<Camera>();
        camera.orthographicSize = 5.6f;
        // With size 5.6 and 1920 pixels of height, ScreenPointToRay maps 2 × 5.6 / 1920 ≈ 0.00583
        // units to a pixel. So screen centre (540, 960) lands on the camera's (0, 3.2), and a
        // 600-pixel drag spans 3.5 units.
        camera.pixelWidth = 1080;
        camera.pixelHeight = 1920;
        var cameraController = mainCamera.AddComponent<CameraController2>();
        cameraController.ball = ball.transform;
        cameraController.gameScenario = scenario;
        cameraController.speed = 2;
        cameraController.y = 2;

        rampCamera = new GameObject("Ramp Camera").transform;
        var cameraMove = rampCamera.gameObject.AddComponent<CameraMove>();
        var fields = new Dictionary<string, object> { ["target"] = ball.transform, ["xMin"] = -2f, ["xMax"] = 2f, ["yMin"] = 0f, ["yMax"] = 8f, ["distance"] = -6f };
        foreach (var field in fields)
        {
            // The fields are private, so a renamed one makes GetField return null and this line
            // throw. SetValue does not convert numbers, so each value must have the field's own
            // type.
            typeof(CameraMove).GetField(field.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cameraMove, field.Value);
        }

        new GameObject("Target") { tag = "Trigger" }.AddComponent<Collider>();

        var canvas = new GameObject("Canvas");
        var canvasController = canvas.AddComponent<CanvasController>();
        canvasController.settingPanel = Panel("Setting Panel", false);
        canvasController.shopPanel = Panel("Shop Panel", false);
        canvasController.bottomButtons = Panel("Bottom Buttons", true);
        canvasController.Lifes = new[] { Panel("Life 1", true), Panel("Life 2", true), Panel("Life 3", true) };
        canvasController.lifeText = new GameObject("Life Text").AddComponent<Text>();
        canvasController.moneyText = new GameObject("Money Text").AddComponent<Text>();
        canvasController.ballControl = ballControl;
        myBallsPanel = Panel("MyBalls Panel", false);
        ballShopPanel = Panel("Ball Shop Panel", false);
        slider = new GameObject("Volume Slider").AddComponent<Slider>();
        canvas.AddComponent<Helper>();

        var ads = game.AddComponent<GoogleMobileAdsDemoScript>();
        ads.Shopss = game.AddComponent<Shop>();
        ads.testText = new GameObject("Test Text").AddComponent<Text>();
    }

    private static GameObject Panel(string name, bool active)
    {
        var panel = new GameObject(name);
        panel.SetActive(active);
        return panel;
    }

    /// <summary>
    /// Hands one event to the scripts as Unity would, runs one frame and tells the state.
    /// </summary>
    public static string Step(string line)
    {
        // Events are space-separated words; a missing word throws IndexOutOfRangeException and a
        // bad number throws FormatException.
        var words = line.Split(' ');
        // Looked up on every step because a home click reloads the scene and replaces every
        // object.
        var canvas = Object.FindObjectOfType<CanvasController>();
        var ball = Object.FindObjectOfType<BallControlScript>();
        var clicks = new Dictionary<string, System.Action>
        {
            ["start"] = canvas.GameStart,
            ["settings"] = canvas.OpenSettingPanel,
            ["shop"] = canvas.OpenShopPanel,
            ["myballs"] = () => canvas.OpenMyBallsPanel(myBallsPanel),
            ["ballshop"] = () => canvas.BallShopPanel(ballShopPanel),
            ["home"] = canvas.HomeButton,
            ["overview"] = Object.FindObjectOfType<CameraController2>().CameraSizeUpper,
            ["fulllife"] = Object.FindObjectOfType<Helper>().FullLife,
            ["ballreset"] = ball.BallReset,
            ["stopball"] = ball.StopTheBall,
            ["reward"] = Object.FindObjectOfType<GoogleMobileAdsDemoScript>().ShowRewardBasedVideo,
        };
        // Only recorded here: scripts read it in Update during the frame at the end of Step, after
        // which Input.Clear drops it, so it lasts one frame.
        if (words[0] == "press" || words[0] == "release")
        {
            Input.SetButton("Fire1", words[0] == "press", new Vector3(Number(words[1]), Number(words[2]), 0));
        }
        else if (words[0] == "frames")
        {
            // Starting at 1 makes frames n, together with the frame at the end of Step, run n
            // frames in all; frames 0 still runs one.
            for (int i = 1; i < Number(words[1]); i++)
            {
                Engine.Frame();
            }
        }
        else if (words[0] == "hit")
        {
            // Each hit adds a new tagged collider object that stays until the next load.
            // SendMessage reaches every ball behaviour that has an OnTriggerEnter.
            ball.gameObject.SendMessage("OnTriggerEnter", new GameObject("Collider") { tag = words[1] }.AddComponent<Collider>());
        }
        else if (words[0] == "bump")
        {
            ball.gameObject.SendMessage("OnCollisionEnter", new Collision());
        }
        else if (words[0] == "volume")
        {
            slider.value = Number(words[1]);
            canvas.AudioButton(slider);
        }
        else if (words[0] == "click" && clicks.ContainsKey(words[1]))
        {
            clicks[words[1]]();
        }
        else
        {
            // Also taken for a click name not in the table; no frame runs.
            return "unknown event: " + line;
        }
        Engine.Frame();
        return State();
    }

    private static float Number(string word)
    {
        // InvariantCulture keeps the dot as the decimal point on any locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A digit for each object: 1 when it shows, else 0.
    /// </summary>
    public static string Shown(params GameObject[] objects)
    {
        // Three markers with the last one hidden give 110.
        return string.Concat(System.Array.ConvertAll(objects, o => o.activeInHierarchy ? "1" : "0"));
    }

    private static string State()
    {
        var canvas = Object.FindObjectOfType<CanvasController>();
        var ball = Object.FindObjectOfType<BallControlScript>();
        var body = ball.GetComponent<Rigidbody>();
        var camera = Camera.main;
        return $"ball {ball.transform.position} velocity {body.velocity} kinematic {body.isKinematic} isUse {ball.isUse} throwOneTime {ball.throwOneTime}"
            + $" | markers {Shown(canvas.Lifes)} life {canvas.lifeText.text} money {canvas.moneyText.text}"
            + $" | panels setting,shop,bottom,myballs,ballshop {Shown(canvas.settingPanel, canvas.shopPanel, canvas.bottomButtons, myBallsPanel, ballShopPanel)}"
            + $" | camera {camera.transform.position} size {camera.orthographicSize:F2} ramp {rampCamera.position}"
            + $" | volume {AudioListener.volume} level {PlayerPrefs.GetInt("CurrentLevel")} sound {ball.GetComponent<AudioSource>().isPlaying}";
    }
}
