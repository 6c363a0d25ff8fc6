// The start: does the engine's part. Lays out the scene with its inspector fields set, then runs
// frames and hands in the commands read from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Maps each tag to the collider that "hit TAG" hands to the falling ball; the floor keeps the
    /// default tag "Untagged", so "hit Untagged" means landing on the floor.
    /// </summary>
    public static Dictionary<string, Collider> Triggers;

    public static void Main()
    {
        // Layout wakes each component as it is added, but Start runs only in the first frame, so
        // one frame runs before the first status line.
        Layout();
        Engine.Frame();
        Console.WriteLine(Status());
        // Reads until end of input; a blank line splits to an empty array, which Run rejects, so
        // the usage line is printed.
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) ? Status()
                : "usage: play | sound | ranking | tap | back | joystick X Y | hit TAG | bounce | wait S");
    }

    // The scene as the engine loads it: [SerializeField] fields set by reflection, as its loader does.
    public static void Layout()
    {
        // Wipes the scene, timers and pending actions so that Layout can run again; the tests do
        // this to relaunch.
        Engine.Clear();
        string[] tags = { "Rojo", "Azul", "Verde", "Amarillo" };
        Material[] materiales = tags.Select(t => new Material { name = t }).ToArray();
        var molinete = new GameObject("Molinete").AddComponent<MolineteController>();
        Triggers = new() { ["Untagged"] = new GameObject("Suelo").AddComponent<Collider>() };
        for (int i = 0; i < tags.Length; i++)
        {
            // Each target is a child of the spinner, and it gets the tag and the material of the
            // same index.
            var diana = Child(tags[i], molinete.transform);
            diana.tag = tags[i];
            diana.AddComponent<Renderer>().material = materiales[i];
            Triggers[tags[i]] = diana.AddComponent<Collider>();
        }
        var gm = new GameObject("GameManager");
        Add<GameManager>(gm, "molinetes", new[] { molinete }, "tags", tags, "materiales", materiales,
            "colores", new Color[] { new(1, 0, 0), new(0, 0, 1), new(0, 1, 0), new(1, 1, 0), new(1, 0, 1) });
        var score = new GameObject("Score").AddComponent<Text>();
        score.text = "0";
        // GetComponent gives null if GameManager brought no ScoreManager along, and Set then
        // throws on the null target.
        Set(gm.GetComponent<ScoreManager>(), "textoScore", score);

        var camara = new GameObject("Main Camera");
        // Added ahead of the controller so the source already exists when the controller wakes,
        // which happens inside AddComponent because the camera is active.
        camara.AddComponent<AudioSource>();
        var audio = camara.AddComponent<AudioController>();
        foreach (var clip in new[] { "boton", "embocarBola", "perderNivel", "gameOver", "startPlaying", "rebotarPelota" })
            Set(audio, clip, new AudioClip { name = clip });
        var boton = new GameObject("BtnSonido").AddComponent<Image>();
        boton.sprite = new Sprite { name = "SonidoOn" };
        Add<BotonesController>(camara, "SonidoOn", boton.sprite, "SonidoOff", new Sprite { name = "SonidoOff" }, "BtnSon", boton);

        var fondo = new GameObject("Fondo");
        // Must come before GradientBackground, whose Awake runs inside AddComponent and writes the
        // mesh into this MeshFilter.
        fondo.AddComponent<MeshFilter>();
        fondo.AddComponent<GradientBackground>();
        Add<FondoController>(fondo, "particulas", new GameObject("Particulas").AddComponent<ParticleSystem>(), "coloresFondo",
            new Color[] { new(0, 0, .2f), new(0, .2f, 0), new(.2f, 0, 0), new(.6f, .6f, 1), new(.6f, 1, .6f), new(1, .6f, .6f) });
        var joystick = new GameObject("Joystick");
        Add<JoystickManager>(joystick, "Joys", joystick.AddComponent<Joystick>());

        // The ball prefab stays dormant; only its clones wake.
        var prefab = new GameObject("Pelota");
        // Switched off before its child is added, so none of the ball's components wake, start or
        // count as live; only the copies that Instantiate switches on do.
        prefab.SetActive(false);
        var bola = Child("Bola", prefab.transform);
        bola.transform.position = new Vector3(0, 10, 2);
        bola.AddComponent<Renderer>();
        bola.AddComponent<TrailRenderer>();
        var cuerpo = bola.AddComponent<Rigidbody>();
        // The waiting ball neither falls nor drifts; the tests expect a tap to turn gravity on and
        // kinematic off.
        cuerpo.isKinematic = true;
        cuerpo.useGravity = false;
        bola.AddComponent<Collider>();
        bola.AddComponent<BolaManager>();
        var creador = new GameObject("CreadorPelotas");
        // Stays off until EstadoPlaying switches it on, which wakes its component and makes the
        // first ball.
        creador.SetActive(false);
        creador.transform.position = new Vector3(0, 10, 0);
        // The creator's field holds the PelotaController on the prefab root, the component that
        // Instantiate clones.
        Add<CreadorPelotas>(creador, "pelota", prefab.AddComponent<PelotaController>());

        Add<PortadaManager>(new GameObject("PortadaManager"), "portada", new GameObject("Portada"), "creadorPelotas", creador);
        new GameObject("Admob").AddComponent<AdmobController>();
        new GameObject("PlayGames").AddComponent<GooglePlayGamesController>();
    }

    // One command and at least one frame; false for an unknown command or a missing number.
    public static bool Run(params string[] w)
    {
        // The falling ball is found before the command runs. With none, "hit" and "bounce" do
        // nothing but still run a frame and return true.
        var bola = FallingBall()?.gameObject;
        float x = 0, y = 0;
        int frames = 1;
        switch (w.FirstOrDefault())
        {
            case "play": AudioController.AC.GetComponent<BotonesController>().BtnPlay(); break;
            case "sound": AudioController.AC.GetComponent<BotonesController>().BtnSonido(); break;
            case "ranking": Object.FindObjectOfType<GooglePlayGamesController>().MostrarRanking(); break;
            // Mouse button 0, which is down for the next frame only.
            case "tap": Input.Press(0); break;
            case "back": Input.Press(KeyCode.Escape); break;
            // A failed when clause falls through to default, so a bad or missing number gives
            // false and no frame runs.
            case "joystick" when w.Length == 3 && Number(w[1], out x) && Number(w[2], out y): JoystickManager.JM.joystick.Drag(x, y); break;
            case "hit" when w.Length == 2 && Triggers.ContainsKey(w[1]): bola?.SendMessage("OnTriggerEnter", Triggers[w[1]]); break;
            case "bounce": bola?.SendMessage("OnCollisionEnter", new Collision()); break;
            // Seconds become whole frames: "wait 0.5" gives 0.5 / 0.02 = 25 frames, and "wait
            // 0.001" rounds to 0 frames and is raised to 1.
            case "wait" when w.Length == 2 && Number(w[1], out x): frames = Math.Max(1, (int)Math.Round(x / Engine.step)); break;
            default: return false;
        }
        // Even an instant command needs a frame, so that Update sees the pressed input and any
        // Destroy takes effect.
        for (int i = 0; i < frames; i++) Engine.Frame();
        return true;
    }

    /// <summary>
    /// The first live ball whose joystick control is on; null before a tap or after it lands.
    /// </summary>
    public static BolaManager FallingBall() => Object.FindObjectsOfType<BolaManager>().FirstOrDefault(b => b.JoysActivo);

    public static string Status()
    {
        bool playing = PortadaManager.estado == PortadaManager.Estado.Playing;
        // GradientBackground writes bottom, bottom, top, top, so entry 0 is the bottom colour and
        // entry 2 the top.
        Color[] fondo = FondoController.Inst.GetComponent<MeshFilter>().mesh.colors;
        return $"{(playing ? "playing" : "cover")} score={Object.FindObjectOfType<Text>().text} nivel={ScoreManager.Nivel} " +
            $"velocidad={GameManager.GM.Velocidad} volumen={AudioController.AC.AudioS.volume} sprite={Object.FindObjectOfType<Image>().sprite.name} " +
            $"espera={(playing && GameManager.GM.SigBola ? CreadorPelotas.CP.ultPelota.transform.GetChild(0).tag : "-")} " +
            $"bola={FallingBall()?.transform.position.ToString() ?? "-"} fondo={fondo[0]}->{fondo[2]}";
    }

    static GameObject Child(string name, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        return go;
    }

    // Adds the script and sets its fields, given as name, value, name, value...
    static void Add<T>(GameObject go, params object[] fields) where T : Component
    {
        var c = go.AddComponent<T>();
        // Takes the arguments in pairs; an odd count throws on the missing value.
        for (int i = 0; i < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
    }

    /// <summary>
    /// Finds only non-public instance fields declared on the object's own type; a public,
    /// misspelled or base-class private name gives null and throws.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Invariant culture, so "0.5" parses on any locale and "0,5" fails.
    /// </summary>
    static bool Number(string s, out float value) => float.TryParse(s, CultureInfo.InvariantCulture, out value);
}
