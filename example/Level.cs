using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level
{
    public UIScript ui;
    public RCC_CameraConfig config;
    public RCC_Camera camera;

    static void Main(string[] args)
    {
        // Invariant culture makes float.Parse and the printed floats use a dot as the decimal
        // point on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Sizes are read from args[1] onward only when there are at least four arguments; with one
        // to three, args[0] still picks the scene but the default 2 x 1.5 x 4.5 vehicle is used.
        float[] size = args.Length > 3 ? args.Skip(1).Select(s => float.Parse(s)).ToArray() : new[] { 2, 1.5f, 4.5f };
        Level level = Load(args.Length > 0 ? int.Parse(args[0]) : 4, size[0], size[1], size[2]);
        Engine.Frame(0);
        Console.WriteLine(level.State());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            level.Do(line);
            Console.WriteLine(level.State());
        }
    }

    public static void LoadScene(int buildIndex)
    {
        AsyncOperation load = SceneManager.LoadSceneAsync(buildIndex);
        while (!load.isDone)
            Engine.Frame(0);
    }

    public static Level Load(int buildIndex, float x, float y, float z)
    {
        // The scene switch comes first because it starts a new object list, so objects made before
        // it would be dropped.
        LoadScene(buildIndex);
        Level level = new Level();
        GameObject vehicle = new GameObject();
        GameObject body = new GameObject();
        body.transform.parent = vehicle.transform;
        // The body box measures x by y by z and sits with its base at height 0, since its center
        // is at y/2.
        body.AddComponent<Renderer>().bounds = new Bounds(new Vector3(0, y / 2, 0), new Vector3(x, y, z));
        // A long trail box behind the vehicle, from -19z to -z along z, which the camera sizing
        // must not count.
        vehicle.AddComponent<TrailRenderer>().bounds = new Bounds(new Vector3(0, 0, -10 * z), new Vector3(1, 1, 18 * z));
        level.config = vehicle.AddComponent<RCC_CameraConfig>();
        level.camera = new GameObject().AddComponent<RCC_Camera>();
        UIScript ui = level.ui = new GameObject().AddComponent<UIScript>();
        ui.btn_pause = new GameObject();
        // These dialogs and the fill image start inactive, while the pause button and loading
        // background start active.
        ui.objective = Hidden();
        ui.dia_pause = Hidden();
        ui.dia_success = Hidden();
        ui.dia_failed = Hidden();
        ui.objText = new GameObject().AddComponent<Text>();
        ui.timeText = new GameObject().AddComponent<Text>();
        ui.loadingScreenBG = new GameObject();
        ui.fillImage = Hidden().AddComponent<Image>();
        return level;
    }

    static GameObject Hidden()
    {
        GameObject hidden = new GameObject();
        hidden.SetActive(false);
        return hidden;
    }

    public void Do(string line)
    {
        string[] words = line.Split(' ');
        if (words[0] == "frame")
            Engine.Frame(float.Parse(words[1]));
        else
            foreach (MonoBehaviour script in new MonoBehaviour[] { ui, config, camera })
                script.GetType().GetMethod(words[0], Type.EmptyTypes)?.Invoke(script, null);
    }

    public string State()
    {
        // Each field ends in a space so tests can match it as a substring; the objective text
        // comes last, after the bar, because it holds spaces.
        return $"scene={SceneManager.GetActiveScene().buildIndex} timeScale={Time.timeScale} volume={AudioListener.volume} time={ui.timeText.text}"
            + $" objective={ui.objective.activeSelf} pauseButton={ui.btn_pause.activeSelf} paused={ui.dia_pause.activeSelf}"
            + $" success={ui.dia_success.activeSelf} failed={ui.dia_failed.activeSelf} loading={ui.loadingScreenBG.activeSelf}"
            + $" fill={ui.fillImage.fillAmount} LockLevels={PlayerPrefs.GetInt("LockLevels")} TotalScore={PlayerPrefs.GetInt("TotalScore")}"
            + $" camera={camera.TPSDistance}/{camera.TPSHeight} steeringWheel={RCC_Settings.instance.useSteeringWheelForSteering}"
            + $" accelerometer={RCC_Settings.instance.useAccelerometerForSteering} | {ui.objText.text}";
    }
}
