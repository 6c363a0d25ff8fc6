/*
 * Drives the game only through Program.Run commands, then reads its state back from the static
 * singletons, the live scene and the captured console output. Counting printed lines stands in for
 * checking sounds, ads and sign-ins. The constructor gives each test its own empty PlayerPrefs
 * file, turns sign-in failure off, captures the console and launches. Calling Launch again inside
 * a test acts as a restart that keeps the same prefs file. Tests run one at a time because the
 * engine's scene, the console and the environment variable are shared statics.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test lays out the scene through the example, with its own PlayerPrefs file and a fixed seed.
public class GameTests
{
    /// <summary>
    /// Collects everything the game and the stubs print during one test, across relaunches.
    /// </summary>
    readonly StringWriter output = new();

    public GameTests()
    {
        // GetTempFileName creates an empty file, which reads as no keys, so every total starts at
        // zero.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
        PlayGamesPlatform.SignInFails = false;
        Console.SetOut(output);
        Launch();
    }

    static void Launch()
    {
        // A fixed seed makes the colours and tags repeat, and a relaunch starts the same sequence
        // again.
        UnityEngine.Random.InitState(7);
        Program.Layout();
        Engine.Frame();
    }

    /// <summary>
    /// Fails the test when the command is rejected.
    /// </summary>
    static void Run(string command) => Assert.True(Program.Run(command.Split(' ')));
    static bool Playing => PortadaManager.estado == PortadaManager.Estado.Playing;
    static PelotaController[] Spinners => Object.FindObjectsOfType<PelotaController>();
    /// <summary>
    /// Child 0 of the most recently made ball, the one waiting to drop.
    /// </summary>
    static Transform Waiting => CreadorPelotas.CP.ultPelota.transform.GetChild(0);
    static string Score => Object.FindObjectOfType<UnityEngine.UI.Text>().text;
    static string Sprite => Object.FindObjectOfType<UnityEngine.UI.Image>().sprite.name;
    static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    /// <summary>
    /// Split gives one more part than there are matches: "a x b x" split on "x" gives 3 parts, so 2
    /// matches.
    /// </summary>
    int Count(string text) => output.ToString().Split(text).Length - 1;

    static void Land(bool own)
    {
        // Read before the tap, because the tap detaches the ball and Waiting would no longer point
        // at it.
        string tag = Waiting.tag;
        Run("tap");
        // A wrong landing uses the first tag in GameManager's list that differs from the ball's.
        Run("hit " + (own ? tag : GameManager.GM.Tag.First(t => t != tag)));
    }

    [Fact]
    public void CoverShowsFirstAndPlayStartsOneBall()
    {
        Assert.False(Playing);
        Run("play");
        Assert.True(Playing);
        // The cover is switched off, so its Transform is no longer among the live components.
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "Portada");
        Assert.Single(Spinners);
        Assert.Equal(1, Count("startPlaying"));
    }

    [Fact]
    public void NewBallTakesMaterialTagAndTrailOfOneIndex()
    {
        Run("play");
        int i = Array.IndexOf(GameManager.GM.Tag, Waiting.tag);
        // At level 0 the new ball must take one of the first two tags.
        Assert.InRange(i, 0, 1);
        Assert.Same(GameManager.GM.Mat[i], Waiting.GetComponent<Renderer>().material);
        Gradient trail = Waiting.GetComponent<TrailRenderer>().colorGradient;
        Assert.Equal(new[] { 0.4f, 0.05f }, trail.alphaKeys.Select(k => k.alpha));
        Assert.All(trail.colorKeys, k => Assert.Equal(GameManager.GM.Mat[i].color, k.color));
    }

    [Fact]
    public void SpinnersTurnOppositeWaysEachFixedStep()
    {
        Run("play");
        GameManager.GM.Velocidad = 1;
        Transform molinete = GameManager.GM.Mol[0].transform, pelota = Spinners[0].transform;
        float m = molinete.rotation.eulerAngles.y, p = pelota.rotation.eulerAngles.y;
        // One frame at speed 1: the spinner's y angle gains 2.5 and the ball's loses 3.
        Run("wait 0.02");
        Assert.Equal(m + 2.5f, molinete.rotation.eulerAngles.y, 3);
        Assert.Equal(p - 3f, pelota.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void TapReleasesTheWaitingBall()
    {
        Run("play");
        Transform bola = Waiting;
        Run("tap");
        Rigidbody rb = bola.GetComponent<Rigidbody>();
        Assert.True(rb.useGravity && !rb.isKinematic);
        Assert.True(bola.GetComponent<BolaManager>().JoysActivo);
        Assert.Null(bola.parent);
        Assert.Empty(Spinners);
        Assert.False(GameManager.GM.SigBola);
    }

    [Fact]
    public void NoSecondDropWhileABallFallsAndNoPlayOffTheCover()
    {
        Run("play");
        // A second play while already playing must start no second ball and play no second sound.
        Run("play");
        Assert.Single(Spinners);
        Assert.Equal(1, Count("startPlaying"));
        Run("tap");
        Run("tap");
        Assert.Single(Object.FindObjectsOfType<BolaManager>());
    }

    [Fact]
    public void JoystickPushesTheFallingBall()
    {
        Run("play");
        Run("tap");
        // With the stub's radius of 100, this gives Horizontal 1 and Vertical 0; 25 frames later
        // the ball must be past x = 0.5.
        Run("joystick 100 0");
        Run("wait 0.5");
        Assert.True(Program.FallingBall().transform.position.x > 0.5f);
    }

    [Fact]
    public void LandingScoresOnItsOwnTagLosesOnAnotherAndTheFloorOnlyReplaces()
    {
        Run("play");
        Run("tap");
        Run("bounce");
        Assert.Equal(1, Count("rebotarPelota"));
        // The floor neither scores nor costs a level; the ball goes and a new one waits.
        Run("hit Untagged");
        Assert.Null(Program.FallingBall());
        Assert.True(GameManager.GM.SigBola);
        Assert.Single(Spinners);
        Assert.Equal("0", Score);
        Land(true);
        Assert.Equal("1", Score);
        Land(false);
        // A wrong landing at level 0 ends the game.
        Assert.Equal(1, Count("gameOver"));
    }

    [Fact]
    public void LevelsEveryFiveUpToTheTagsAndALossAtLevelZeroEndsTheGame()
    {
        Run("play");
        for (int i = 0; i < 5; i++) Land(true);
        // Five points and a fresh prefs file give a stored total of exactly 5.
        Assert.Equal(5, PlayerPrefs.GetInt("puntuaciontotal", 0));
        Assert.Equal(1, ScoreManager.Nivel);
        Assert.Equal(0.5f, GameManager.GM.Velocidad);
        Assert.Equal(2, Count("CAMBIAR FONDO"));
        for (int i = 0; i < 10; i++) Land(true);
        Assert.Equal("15", Score);
        // With four tags the level rises while 2 + Nivel < 4: at 10 points level 1 becomes 2, and
        // at 15 points 2 + 2 < 4 fails, so it stays 2.
        Assert.Equal(2, ScoreManager.Nivel);
        Land(false);
        Assert.Equal(1, ScoreManager.Nivel);
        Assert.Equal(0.5f, GameManager.GM.Velocidad);
        Land(false);
        // Level 2 drops to 1 and then to 0, and the third loss ends the game.
        Land(false);
        Assert.False(Playing);
        Assert.Equal("0", Score);
        Assert.Empty(Spinners);
        Run("play");
        Assert.Single(Spinners);
    }

    [Fact]
    public void SoundButtonMutesAndTheChoiceSurvivesANewLaunch()
    {
        Run("sound");
        Assert.Equal(0f, AudioController.AC.AudioS.volume);
        Assert.Equal("SonidoOff", Sprite);
        // The relaunch keeps the same prefs file, so the mute must come back from it.
        Launch();
        Assert.Equal(0f, AudioController.AC.AudioS.volume);
        Assert.Equal("SonidoOff", Sprite);
    }

    [Fact]
    public void BackgroundTakesItsColoursFromBothHalvesOfThePalette()
    {
        Color[] paleta = Field<Color[]>(FondoController.Inst, "coloresFondo");
        Color[] malla = FondoController.Inst.GetComponent<MeshFilter>().mesh.colors;
        // The bottom colour must come from the last three palette entries and the top colour from
        // the first three.
        Assert.Contains(malla[0], paleta.Skip(3));
        Assert.Contains(malla[2], paleta.Take(3));
        Assert.Same(FondoController.Inst.GetComponent<GradientBackground>().Gradient, Object.FindObjectOfType<ParticleSystem>().main.startColor);
    }

    [Fact]
    public void ColourShuffleMovesEveryColourOntoTheMaterials()
    {
        Color[] colores = Field<Color[]>(GameManager.GM, "colores"), antes = colores.ToArray();
        GameManager.GM.ReiniciarColorGM();
        // Every slot must hold a new colour, and the first four must sit on the materials.
        Assert.All(Enumerable.Range(0, colores.Length), i => Assert.NotEqual(antes[i], colores[i]));
        Assert.Equal(colores.Take(4), GameManager.GM.Mat.Select(m => m.color));
    }

    [Fact]
    public void BannerShowsAndTheBackKeyShowsAFreshInterstitialEachTimeOnlyOverTwenty()
    {
        PlayerPrefs.SetInt("puntuaciontotal", 20);
        // A total of 20 brings the banner but no interstitial.
        Run("back");
        Assert.Equal(1, Count("BannerView"));
        Assert.Equal(0, Count("InterstitialAd"));
        PlayerPrefs.SetInt("puntuaciontotal", 21);
        // Above 20, each back press must show an interstitial, which the stub can do only after
        // reloading one for the next press.
        for (int i = 0; i < 3; i++) Run("back");
        Assert.Equal(3, Count("InterstitialAd"));
    }

    [Fact]
    public void RankingShowsTheLeaderboardWhenSignedInElseSignsIn()
    {
        Run("ranking");
        Assert.Equal(1, Count("sign-in succeeded"));
        Assert.Equal(1, Count("leaderboard shows"));
        PlayGamesPlatform.SignInFails = true;
        Launch();
        Run("ranking");
        // The counts cover the whole test's output, so the leaderboard count staying at 1 means
        // the second ranking showed nothing.
        Assert.Equal(2, Count("sign-in failed"));
        Assert.Equal(1, Count("leaderboard shows"));
    }
}
