// The game's two scenes, MainScreen and Maze, built in code as the Unity scenes hold them, with
// the UI buttons' clicks and what the screen shows.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Builds each scene in code and keeps static handles to its key objects, so that Click and Show
/// can reach them between frames.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A destroyed object compares equal to null, so once a scene load destroys the object behind a
    /// handle, that handle reads as null in Click and Show.
    /// </summary>
    public static MainScreenController menu;
    public static MazeGenerator maze;
    public static GameController gameController;
    public static PlayerFlag playerFlag;

    public static void Register()
    {
        // These keys are the names that Engine.Load and Application.LoadLevel look up. Load
        // destroys the old scene's objects before it calls the builder.
        Engine.scenes["MainScreen"] = MainScreen;
        Engine.scenes["Maze"] = Maze;
    }

    static void MainScreen()
    {
        // Each scene builds its own Music object. Show reads the one that MusicManager.Instance
        // gives.
        Music();
        // Fields are wired right after AddComponent. Engine.Load runs Awake and Start only after
        // the builder returns, so the controller sees them already set.
        menu = new GameObject("Canvas").AddComponent<MainScreenController>();
        menu.bestText = Add<Text>("BestText", null);
        menu.playText = Add<Text>("PlayText", null);
        menu.musicButton = AddButton("MusicButton", null);
        menu.musicSongButton = AddButton("MusicSongButton", null);
        menu.loadingText = Add<Text>("LoadingText", null);
        // LoadingText starts hidden, as does ContinuePanel below. Click accepts "new" and
        // "continue" only while the panel's own activeSelf is true.
        menu.loadingText.gameObject.SetActive(false);

        menu.continuePanel = Add<Image>("ContinuePanel", null);
        menu.continuePanel.gameObject.SetActive(false);
        // These three sit under the panel, so their activeInHierarchy is false while it is off,
        // and Show's FindObjectsOfType skips their texts.
        menu.continueText = Add<Text>("ContinueText", menu.continuePanel.transform);
        menu.continueButton = AddButton("ContinueButton", menu.continuePanel.transform);
        menu.playNewGame = Add<Text>("NewGameText", menu.continuePanel.transform);
    }

    static void Maze()
    {
        Music();
        // GameController and MazeGenerator share this one object tagged "GM".
        GameObject gm = new GameObject("GM") { tag = "GM" };
        gameController = gm.AddComponent<GameController>();
        maze = gm.AddComponent<MazeGenerator>();
        // The materials only get names here. Show prints the mainTexture names that the game
        // assigns to them later.
        maze.brick = new Material { name = "Brick" };
        maze.daySky = new Material { name = "DaySky" };
        maze.nightSky = new Material { name = "NightSky" };
        maze.directionalLight = new GameObject("Directional Light").AddComponent<Light>();
        // The prefabs are inactive, so RedBallMove gets no Awake, Start or Update on the prefab
        // itself, only on active copies. Show's ball count also leaves both prefabs out.
        maze.redBall = Prefab(GameObject.CreatePrimitive(PrimitiveType.Sphere), "RedBall", "Ball");
        maze.redBall.gameObject.AddComponent<RedBallMove>();
        maze.spikedBall = Prefab(GameObject.CreatePrimitive(PrimitiveType.Sphere), "SpikedBall", "Ball");

        GameObject ground = new GameObject("Ground");
        // Ground is not a primitive, so it has no box. Neither CharacterController.Move nor the
        // collision pass ever tests against it.
        ground.AddComponent<Renderer>().sharedMaterial = new Material { name = "Ground" };
        maze.ground = ground.transform;
        maze.finish = new GameObject("Finish").transform;

        GameObject player = new GameObject("Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<FirstPersonController>();
        playerFlag = player.AddComponent<PlayerFlag>();
        playerFlag.flag = Prefab(new GameObject("Flag"), "Flag", "Flag");
        maze.player = player.transform;
        // The "MainCamera" tag lets Camera.main find this camera. Because it is parented to the
        // player, its rotation follows the player's turns, while its position stays in world
        // space.
        GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.parent = player.transform;
        maze.torch = new GameObject("Torch").transform;
        maze.torch.gameObject.AddComponent<Light>();
        maze.torch.parent = camera.transform;
        // The torch is parented to the camera and starts off. Show reports whether it is on or
        // off.
        maze.torch.gameObject.SetActive(false);

        // On the 1920x1080 screen, Left covers x 0-300 and Right covers x 300-600 along the
        // bottom. MoveBack covers x 1620-1920, y 0-300, and Move sits just above it at y 300-600.
        TouchButton<LeftButton>(0, 0);
        TouchButton<RightButton>(300, 0);
        TouchButton<MoveButton>(1620, 300);
        TouchButton<MoveBackButton>(1620, 0);
    }

    static void Music()
    {
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("music/Doctor_Turtle-Know_No_No-Nos_converted");
        music.AddComponent<MusicManager>();
    }

    static T Add<T>(string name, Transform parent) where T : Component, new()
    {
        // The new GameObject registers itself in Engine.objects. A null parent leaves it at the
        // root.
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    static Button AddButton(string name, Transform parent)
    {
        Button button = Add<Button>(name, parent);
        // Show prints this image's overrideSprite name, so a sprite must be set on it before a
        // show on the main screen.
        button.image = button.gameObject.AddComponent<Image>();
        return button;
    }

    // A prefab is an inactive object that Instantiate copies.
    static Transform Prefab(GameObject go, string name, string tag)
    {
        go.name = name;
        go.tag = tag;
        // The tag is set before deactivation. Tag searches and behaviour calls skip the inactive
        // original, while copies made by Instantiate come out active.
        go.SetActive(false);
        return go.transform;
    }

    // A touch button covers a 300x300 square of the screen; the origin is its bottom left corner.
    static void TouchButton<T>(float x, float y) where T : MonoBehaviour, new()
    {
        // The object keeps its plain Transform at components[0], so its transform property is not
        // this RectTransform. GetComponent<RectTransform> finds it, and the object is named after
        // the button type, for example "LeftButton".
        RectTransform rect = Add<RectTransform>(typeof(T).Name, null);
        rect.rect = new Rect(x, y, 300, 300);
        rect.gameObject.AddComponent<T>();
    }

    public static void Click(string name)
    {
        // panel is false whenever the menu is gone. For example, in the maze "new" and "continue"
        // fall through to the "no button" message, while "flag" works only once playerFlag exists.
        bool panel = menu != null && menu.continuePanel.gameObject.activeSelf;
        if (name == "play" && menu != null)
            menu.Play();
        else if (name == "new" && panel)
            menu.PlayNewGame();
        else if (name == "continue" && panel)
            menu.ContinueGame();
        else if (name == "music" && menu != null)
            menu.ToggleMusic();
        else if (name == "song" && menu != null)
            menu.ToggleMusicSong();
        else if (name == "flag" && playerFlag != null)
            playerFlag.SetFlag();
        else
            Console.WriteLine("no " + name + " button on this screen");
    }

    public static void Show()
    {
        // Only texts on objects active in the hierarchy are printed, so the hidden LoadingText and
        // the panel's texts are left out.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine("text: " + text.text);
        if (menu != null)
            Console.WriteLine("sprites: " + menu.musicButton.image.overrideSprite.name + ", " + menu.musicSongButton.image.overrideSprite.name);
        AudioSource music = MusicManager.Instance.GetComponent<AudioSource>();
        Console.WriteLine("music: " + music.clip.name + (music.isPlaying ? ", playing" : ", not playing"));
        // On the main screen maze is null, so only texts, sprites and music are printed.
        if (maze == null)
            return;
        Console.WriteLine("level " + MazeInfo.level + ", size " + maze.width + "x" + maze.height + ", flags left " + gameController.GetFlagNumber());
        Console.WriteLine("ground " + maze.ground.GetComponent<Renderer>().sharedMaterial.mainTexture.name + ", walls " + maze.brick.mainTexture.name
            + ", skybox " + RenderSettings.skybox.name + ", light " + OnOff(maze.directionalLight.gameObject) + ", torch " + OnOff(maze.torch.gameObject));
        // localEulerAngles.y lies in 0-360, and rounding can reach 360. For example, 359.7 rounds
        // to 360, and % 360 turns that into 0.
        Console.WriteLine("player " + maze.player.position + " facing " + Math.Round(maze.player.localEulerAngles.y) % 360
            + ", exit " + maze.finish.position + ", balls " + GameObject.FindGameObjectsWithTag("Ball").Length);
    }

    static string OnOff(GameObject go)
    {
        return go.activeSelf ? "on" : "off";
    }
}
