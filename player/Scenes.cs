/*
 * Builds each scene's objects in code. Start hands the menu, loading-screen and match builders to
 * EngineHost as scenes 0, 1 and 2, then loads scene 0. The builders create named root objects with
 * components added in the listed order, attach children, and instantiate prefabs from Resources.
 * They also wire the fields the scripts read. The menu and the match share Common's data, save and
 * sound objects, and each ends with a UI Root carrying its window components.
 */
using System;
using UnityEngine;

/// <summary>
/// The scenes the engine would load: each builder makes the root objects that the scripts need.
/// 0 is the menu, 1 the loading screen, 2 the match.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These are added to the menu's UI Root in this order, after everything else in the menu scene
    /// exists.
    /// </summary>
    static readonly Type[] menuWindows =
    {
        typeof(MainWin), typeof(GarageWin), typeof(ShopWin), typeof(SaleWin), typeof(QuestWin), typeof(SettingWin), typeof(PlayerInfoWin),
        typeof(AchievementWin), typeof(SelectItem), typeof(SelectWeapon), typeof(ChampionShipWin), typeof(ChampionShipInfoWin),
        typeof(LeagueMenuWin), typeof(StoryModeLevelWin), typeof(StoryModeInfoWin)
    };

    /// <summary>Registers the builders and loads the menu, as the engine does on start.</summary>
    public static void Start()
    {
        EngineHost.SetScenes(Menu, LoadingScreen, Match);
        EngineHost.LoadScene(0);
    }

    static GameObject Root(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        foreach (Type t in components)
        {
            go.AddComponent(t);
        }
        return go;
    }

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject go = Root(name, components);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Names the copy after the last path segment. So Pitch/Pitch becomes a root named Pitch, and
    /// EngineHost.Find can then reach Pitch/BallCam.
    /// </summary>
    static GameObject Load(string path, GameObject parent)
    {
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load(path)) as GameObject;
        go.name = path.Substring(path.LastIndexOf('/') + 1);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    // The data, the save and the sound come first: the windows read them on Awake. The save keeper lasts the run.
    static void Common()
    {
        Root("CSVData", typeof(CSVData));
        // On a later scene load the existing manager is found, and no second one is made.
        if (!UnityEngine.Object.FindObjectOfType(typeof(GameDataManager)))
        {
            Root("GameDataManager", typeof(GameDataManager));
        }
        GameObject audio = Root("AudioManager");
        AudioManager am = audio.AddComponent<AudioManager>();
        // Music gets its own child with a looping source. Two more sources, sound and sound2, sit
        // on the AudioManager object itself.
        am.music = Child(audio, "Music");
        am.musicSource = am.music.AddComponent<AudioSource>();
        am.musicSource.loop = true;
        am.sound = audio.AddComponent<AudioSource>();
        am.sound2 = audio.AddComponent<AudioSource>();
        am.buttonClick = Resources.Load("Audio/button") as AudioClip;
        am.bgm = new AudioClip[] { Resources.Load("Audio/bgm0") as AudioClip, Resources.Load("Audio/bgm1") as AudioClip };
    }

    // In the menu UIScene enables the UICamera once the start routing is done.
    static Animation Camera(bool inputOn)
    {
        GameObject cam = Root("Camera", typeof(Camera), typeof(Animation));
        // The MainCamera tag lets Unity's main-camera lookup find this object.
        cam.tag = "MainCamera";
        cam.AddComponent<UICamera>().enabled = inputOn;
        return cam.GetComponent<Animation>();
    }

    static void Menu()
    {
        Common();
        Root("VideoAdsManager", typeof(VideoAdsManager));
        Animation cam = Camera(false);
        GameObject scene = Root("UIScene");
        GameObject carRoot = Child(scene, "CarRoot", typeof(CarRotation), typeof(BoxCollider));
        GameObject moodBox = Child(scene, "MoodBox", typeof(DragRotation), typeof(BoxCollider));
        Child(moodBox, "Weapon", typeof(Renderer), typeof(LoadWeaponTexture));
        moodBox.active = false;
        // UIScene is added only after the camera, car root, mood box and effect objects exist, and
        // its fields are set right after.
        UIScene ui = scene.AddComponent<UIScene>();
        ui.mainCamera = cam;
        ui.carRoot = carRoot.transform;
        ui.carRotation = carRoot.GetComponent<CarRotation>();
        ui.moodBox = moodBox;
        ui.buyCarEffect = Child(scene, "BuyCarEffect", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        GameObject root = UIRoot();
        Load("UI/VideoReward", Child(root, "VideoAds"));
        foreach (Type t in menuWindows)
        {
            root.AddComponent(t);
        }
    }

    static GameObject UIRoot()
    {
        return Root("UI Root", typeof(UIRoot), typeof(UIManager), typeof(UIInfo));
    }

    static void LoadingScreen()
    {
        GameObject go = Root("Loading");
        go.AddComponent<Loading>().loadingBar = Child(go, "Bar", typeof(UISprite)).GetComponent<UISprite>();
    }

    static void Match()
    {
        Common();
        // In the match, input is enabled from the start.
        Camera(true);
        // The pitch is loaded before the ball, so that the ball camera inside it can be found and
        // aimed at the ball.
        Load("Pitch/Pitch", null);
        Root("PropsSystem", typeof(PropsSystem));
        GameObject ball = Root("Ball", typeof(Rigidbody), typeof(SphereCollider), typeof(Ball));
        ball.tag = "Ball";
        EngineHost.Find("Pitch/BallCam").GetComponent<LookAtBall>().target = ball.transform;
        Root("CarManager", typeof(CarManager));
        Root("GameManager", typeof(GameManager));
        GameObject root = UIRoot();
        root.AddComponent<GameWin>();
        root.AddComponent<HalfTimeWin>();
    }
}
