// The seven scenes, built as their scene files would be: the game's scripts wired to each other,
// art and sounds as blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>
/// Build is what the host installs as Engine.Builder: it resets the lists, runs one scene's
/// builder, then fills placeholders and takes prefabs out of the scene. The static fields below
/// carry objects made early in a build to the helpers that wire them later, so Common has to run
/// before Turret, which reads bullet and parade, and before Props, which finds SEKHEM by name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set by the host before each load and handed to the scripts below that take an audio mixer.
    /// </summary>
    public static AudioMixer Mixer;
    /// <summary>
    /// Floors and walls go on Ground, SEKHEM on PlayerLayer and triggers on NoRaycast;
    /// PlayerController's ground mask is 1 &lt;&lt; Ground = 256.
    /// </summary>
    const int Ground = 8, PlayerLayer = 9, NoRaycast = 2;
    /// <summary>
    /// Sets how many placeholders Fill makes for a collection field, looked up by field name; any
    /// other collection field gets 4.
    /// </summary>
    static readonly Dictionary<string, int> counts = new Dictionary<string, int> { ["_textures"] = 122, ["_particles"] = 7, ["_explosion"] = 3 };
    /// <summary>
    /// Filled per build: Add records each script here, and the Bullet and Chunk helpers record
    /// prefab roots.
    /// </summary>
    static List<MonoBehaviour> scripts;
    static List<GameObject> prefabs;
    static PlayerController player;
    static ParadeBullet parade;
    static ScreenShake shake;
    static Score score;
    static CursorRotation cursor;
    static GameObject bullet;

    public static void Build(string scene)
    {
        // Fresh lists for each build, so nothing from the previous scene is filled again or turned
        // into a prefab again.
        scripts = new List<MonoBehaviour>();
        prefabs = new List<GameObject>();
        // A name not listed here builds an empty scene.
        switch (scene)
        {
            case "Loading_0": Intro(); break;
            case "Loading_1": Loading<Loading_1>(scene); break;
            case "Loading_2": Loading<Loading_2>(scene); break;
            case "Loading_3": Loading<Loading_3>(scene); break;
            case "Scene_Main_Menu": Menu(); break;
            case "Scene_Jeu": Game(); break;
            case "Tuto": Tuto(); break;
        }
        // Runs after every builder has wired its fields, so Fill sees only what is still null and
        // never overwrites a real reference.
        foreach (var script in scripts.ToList()) Fill(script);
        // This comes last, so placeholder children that Fill created under a prefab leave the
        // scene with it. Prefabs then get no messages and cannot be found by name.
        foreach (var prefab in prefabs) Engine.Prefab(prefab);
    }

    /// <summary>
    /// A null parent leaves the object at the root; x and y are local, with z at 0.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", int layer = 0)
    {
        var go = new GameObject(name) { tag = tag, layer = layer };
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// Only components that are MonoBehaviours are recorded, so only those get placeholders.
    /// </summary>
    static T Add<T>(GameObject go) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        if (c is MonoBehaviour script) scripts.Add(script);
        return c;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// The Canvas is what makes Host.Status list the panel as a screen while it is active; passing
    /// active false keeps it hidden until a script shows it.
    /// </summary>
    static GameObject Panel(string name, GameObject parent = null, bool active = true)
    {
        var go = Obj(name, parent);
        go.AddComponent<Canvas>();
        go.SetActive(active);
        return go;
    }

    static Button Button(string name, GameObject parent) => Add<Button>(Obj(name, parent));

    /// <summary>
    /// The box is centred at height / 2, so it stands on y 0: a height of 4 gives a centre at y 2
    /// and a span from 0 to 4.
    /// </summary>
    static T Trigger<T>(string name, GameObject parent, float x, float width, float height, string tag = "Untagged") where T : MonoBehaviour, new()
    {
        var go = Obj(name, parent, x, height / 2, tag, NoRaycast);
        Box(go, width, height, true);
        return Add<T>(go);
    }

    /// <summary>Gives every empty sound, clip, particle system, animator, light, filter, texture and
    /// material field of a script a blank placeholder named after the script's object and the field.</summary>
    static void Fill(MonoBehaviour script)
    {
        foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Only fields declared in the assembly that holds Score are considered, and any field
            // already set keeps its value.
            if (f.DeclaringType.Assembly != typeof(Score).Assembly || f.GetValue(script) is not null) continue;
            var type = f.FieldType;
            bool list = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
            // The element is the array's element type, the List<T> argument, or the field type
            // itself for a single value; any other generic type fails the type check below and is
            // skipped.
            var element = type.IsArray ? type.GetElementType() : list ? type.GetGenericArguments()[0] : type;
            if (!new[] { typeof(AudioSource), typeof(AudioClip), typeof(ParticleSystem), typeof(Animator), typeof(Light),
                    typeof(AudioLowPassFilter), typeof(Texture2D), typeof(Material) }.Contains(element)) continue;
            if (type == element)
            {
                f.SetValue(script, Placeholder(script, element, f.Name));
                continue;
            }
            // An array or list named _textures gets 122 placeholders, named Owner._textures[0] to
            // Owner._textures[121]; a collection whose name is not in counts gets 4.
            int n = counts.TryGetValue(f.Name, out var count) ? count : 4;
            var items = Array.CreateInstance(element, n);
            for (int i = 0; i < n; i++) items.SetValue(Placeholder(script, element, $"{f.Name}[{i}]"), i);
            // Arrays are assigned as built; a List<T> is made from the array through its
            // IEnumerable<T> constructor.
            f.SetValue(script, type.IsArray ? items : Activator.CreateInstance(type, items));
        }
    }

    /// <summary>
    /// Clips, 32 by 32 textures and materials are plain objects. Every other listed type is a
    /// component added to a new child of the owner named owner.field, through reflection because
    /// the type is known only at run time. Score on TxtScore, for one, leaves _hitParticle and
    /// _maxSpeedParticle null, so each gets a ParticleSystem on a child named TxtScore._hitParticle
    /// or TxtScore._maxSpeedParticle.
    /// </summary>
    static object Placeholder(MonoBehaviour owner, Type type, string field)
    {
        string name = owner.name + "." + field;
        if (type == typeof(AudioClip)) return new AudioClip(name);
        if (type == typeof(Texture2D)) return new Texture2D(32, 32) { name = name };
        if (type == typeof(Material)) return new Material(name);
        var go = Obj(name, owner.gameObject);
        return typeof(GameObject).GetMethod(nameof(GameObject.AddComponent)).MakeGenericMethod(type).Invoke(go, null);
    }

    static void Intro()
    {
        Add<Loading_0>(Obj("Loading_0"));
        Add<CinematiqueLoad>(Obj("CinematiqueLoad"));
        Panel("Canvas_Cinematique");
        Add<IntroSkip>(Obj("IntroSkip"))._audioMixer = Mixer;
        Add<PlayerPref>(Obj("PlayerPref"))._audioMixer = Mixer;
    }

    static void Loading<T>(string scene) where T : MonoBehaviour, new()
    {
        Add<T>(Obj(scene));
        var canvas = Panel("Canvas_Loading");
        // Three dot panels start hidden and reach DotAnimation as a list ordered Dot_1 to Dot_3.
        Add<DotAnimation>(canvas)._dots = Enumerable.Range(1, 3).Select(i => Panel("Dot_" + i, canvas, false)).ToList();
        Add<CursorBIS>(Obj("CursorBIS"));
    }

    static void Menu()
    {
        var camera = Obj("Main Camera", null, 0, 0, "MainCamera");
        Add<Camera>(camera);
        camera.transform.position = new Vector3(0, 0, -10);
        var menu = Add<MainMenu>(Obj("MainMenu"));
        var canvas = Panel("Canvas_Menu");
        menu._mainMenu = Panel("Menu_Principal", canvas);
        menu._startButton = Button("Start", menu._mainMenu);
        menu._optionButton = Button("Options", menu._mainMenu);
        menu._exitButton = Button("Exit", menu._mainMenu);
        menu._tutoButton = Button("Tutorial", menu._mainMenu);
        menu._creditButton = Button("Credits", menu._mainMenu);
        menu._optionMenu = Panel("Menu_Options", canvas);
        menu._imageOption = Panel("Image_Option", canvas);
        menu._retourButton = Button("Retour", menu._optionMenu);
        menu._buttonParametre = Button("Parametres", menu._optionMenu);
        menu._buttonCommandes = Button("Commandes", menu._optionMenu);
        menu._parametres = Panel("Panel_Parametres", menu._optionMenu);
        menu._commandes = Panel("Panel_Commandes", menu._optionMenu, false);
        foreach (var go in new[] { menu._buttonParametre.gameObject, menu._buttonCommandes.gameObject, menu._parametres, menu._commandes })
            go.AddComponent<Image>();
        menu._colorGrey = new Color(0.5f, 0.5f, 0.5f);
        menu._colorNormal = new Color(1, 1, 1);
        menu._audioMixer = Mixer;
        menu._sliderMusic = Add<Slider>(Obj("Slider_Musique", menu._parametres));
        menu._sliderSFX = Add<Slider>(Obj("Slider_SFX", menu._parametres));
        // Both volume sliders run from -80 to 0.
        foreach (var slider in new[] { menu._sliderMusic, menu._sliderSFX }) slider.minValue = -80;
        menu._sliderMusic.maxValue = menu._sliderSFX.maxValue = 0;
        menu._sliderMusic.onValueChanged.AddListener(menu.OnMusicChange);
        menu._sliderSFX.onValueChanged.AddListener(menu.OnSfxChange);
        menu._resolutionDropdown = Add<TMP_Dropdown>(Obj("Resolution", menu._parametres));
        menu._resolutionDropdown.onValueChanged.AddListener(menu.SetResolution);
        var fullScreen = Add<Toggle>(Obj("FullScreen", menu._parametres));
        // Set before the listener is added, so this starting value reaches no handler.
        fullScreen.isOn = true;
        fullScreen.onValueChanged.AddListener(menu.SetFullScreen);
        menu._creditsMenu = Panel("Menu_Credits", canvas);
        menu._retourCredit = Button("Retour_Credits", menu._creditsMenu);
        menu._cursorRotation = Add<CursorRotation>(Obj("CursorRotation"));
        Add<SaveSound>(Obj("SaveSound"));
        Add<FollowCursor>(Obj("FollowCursor"));
        Add<CustomCursor>(Obj("CustomCursor"));
    }

    /// <summary>What the game and the tutorial share: cameras, sounds, score, cursor and SEKHEM.</summary>
    static GameObject Common(bool tuto)
    {
        var camera = Obj("Main Camera", null, 0, 0, "MainCamera");
        // Orthographic size is half the view height, so 16 world units show from top to bottom.
        Add<Camera>(camera).orthographicSize = 8;
        // The starting position equals what Follow will set: SEKHEM at (0, 1) plus the offset (6,
        // 2, -10) gives (6, 3, -10).
        camera.transform.position = new Vector3(6, 3, -10);
        var cameras = Add<CameraController>(Obj("CameraController"));
        cameras._mainCam = Add<CinemachineVirtualCamera>(Obj("CM_Main"));
        cameras._frontCam = Add<CinemachineVirtualCamera>(Obj("CM_Front"));
        cameras._frontCam.Priority = 9;
        cameras._volume = Add<Volume>(Obj("Volume"));
        cameras._volume.profile.components.Add(new Vignette());
        shake = Add<ScreenShake>(Obj("ScreenShake"));
        shake._cam = cameras._mainCam;
        foreach (var name in new[] { "Collision", "CaisseAudioSource", "Shield", "TirTourelle", "SlowMow", "SlowMow2" })
            Obj(name).AddComponent<AudioSource>();
        var music = Add<MusicController>(Obj("MusicController"));
        music._musicNumber = 1;
        music._track1 = new[] { "Track_1_Intro", "Track_1_Loop" }.Select(name =>
        {
            var track = Obj(name);
            // Each track gets a low-pass filter that starts disabled; Game looks up Track_1_Loop's
            // filter by name for GameOverMenu, so that name must stay.
            track.AddComponent<AudioLowPassFilter>().enabled = false;
            return track.AddComponent<AudioSource>();
        }).ToList();
        Add<CustomCursor>(Obj("CustomCursor"));
        cursor = Add<CursorRotation>(Obj("CursorRotation"));
        var text = Obj("TxtScore");
        score = Add<Score>(text);
        score._txtScore = text.AddComponent<TextMeshProUGUI>();
        // Disabled in the tutorial, so Engine.Send skips its Update and the score does not climb
        // there.
        score.enabled = !tuto;
        // Player sets the static player field, which the next two lines rely on.
        var sekhem = Player(tuto);
        score._playerController = player;
        player._score = score;
        var follow = Add<Follow>(camera);
        follow._target = sekhem.transform;
        follow._offset = new Vector3(6, 2, -10);
        var fog = Add<DeathFog>(Obj("DeathFog"));
        fog._sekhem = sekhem.transform;
        fog._fog = Obj("Fog", null, 0, -8).transform;
        var fog1 = Add<DeathFog1>(Obj("DeathFog1"));
        fog1._sekhem = sekhem.transform;
        fog1._fog = Obj("Fog1", null, 0, -9).transform;
        // The turret bullet prefab is made here, after Player has made BalleParee, and Turret
        // later reads it from the static field.
        bullet = Bullet("Balle", "Bullet", 5);
        return sekhem;
    }

    /// <summary>
    /// Common passes its tutorial flag here, so SEKHEM starts alive in the tutorial and not alive
    /// in the game, as the status line after loading shows.
    /// </summary>
    static GameObject Player(bool alive)
    {
        var sekhem = Obj("SEKHEM", null, 0, 1, "Player", PlayerLayer);
        var body = sekhem.AddComponent<Rigidbody2D>();
        body.gravityScale = 3;
        // The 1 by 2 box is centred on SEKHEM at y 1, so its bottom is at y 0, the top of every
        // Floor built with the default top.
        Box(sekhem, 1, 2);
        player = Add<PlayerController>(sekhem);
        var animation = Add<AnimatorController>(sekhem);
        var steps = Add<FootStep>(sekhem);
        var core = Obj("CoreAnimator", sekhem);
        var coreAnimator = core.AddComponent<Animator>();
        coreAnimator.Events = new Dictionary<string, string[]>
        {
            ["_isAlive"] = new[] { "RunParticles" },
            ["_isRecepting"] = new[] { "ReceptionParticles", "RollAudio" },
            ["_isLightAttacking"] = new[] { "SlashParticle" },
            ["_isHeavyAttacking"] = new[] { "PunchParticle", "ImpulseParticule" },
        };
        // Lame and Punch share the same trigger box 1.2 in front of SEKHEM; Punch starts inactive.
        var blade = Obj("Lame", sekhem, 1.2f, 0, "Lame", NoRaycast);
        Box(blade, 1.4f, 2.4f, true);
        parade = Add<ParadeBullet>(blade);
        parade.PlayerPos = sekhem.transform;
        parade._bulletSpeed = 1500;
        parade._bullet = Bullet("BalleParee", "Untagged", 3);
        var destroyBullet = Add<DestroyBullet>(blade);
        destroyBullet.PlayerPos = sekhem.transform;
        Add<TimeScale>(blade);
        var punch = Obj("Punch", sekhem, 1.2f, 0, "Lame", NoRaycast);
        Box(punch, 1.4f, 2.4f, true);
        punch.SetActive(false);
        var hit = Obj("HitColliderRight", sekhem, 0.6f, -0.6f, "Untagged", NoRaycast);
        Box(hit, 0.2f, 0.6f, true);
        Box(Obj("ClimbCollider", sekhem, 0, -0.8f, "Untagged", NoRaycast), 0.4f, 0.4f, true);
        var sparks = Obj("HeavyAttackSparkes", sekhem);
        sparks.SetActive(false);

        var radarObject = Obj("Radar", sekhem);
        radarObject.AddComponent<Rigidbody2D>().simulated = false;
        var radar = Add<Radar>(radarObject);
        radar._playerController = player;
        radar._raycastOffset = new Vector2(40, 15);
        radar._raycastDistance = 20;
        radar._RadarTourelle = Obj("RadarTourelle", radarObject);
        radar._RadarRhino = Obj("RadarRhino", radarObject);
        radar._tourelleAnimator = radar._RadarTourelle.AddComponent<Animator>();
        radar._rhinoAnimator = radar._RadarRhino.AddComponent<Animator>();
        foreach (var animator in new[] { radar._tourelleAnimator, radar._rhinoAnimator })
        {
            Add<RadarParticle>(animator.gameObject);
            animator.Events["RadarTourelle"] = new[] { "RadarParticleExplode", "RadarSoundController" };
            animator.Events["RadarTourelleBack"] = new[] { "RadarSoundControllerBack" };
        }
        var probe = Add<Vector>(Obj("Vector", sekhem));
        probe._raycastOffset = new Vector3(0.55f, 0);
        probe._raycastDistance = 0.5f;
        probe.Sekhem = sekhem.transform;
        probe._screenShake = shake;

        player._isAlive = alive;
        player._paradeBullet = parade;
        player._destroyBullet = destroyBullet;
        player._colliderLame = blade;
        player._colliderPunch = punch;
        player._speed = 300;
        player._coefSpeed = 40;
        player._coreAnimator = coreAnimator;
        player._raycastOffset = new Vector2(0, -1);
        player._raycastDistance = 0.1f;
        // 256 selects only the Ground layer: floors, Batiment, Mur and Mur_2. DeathZone_Sol, the
        // crates and the triggers are on other layers.
        player._collisionLayer = 1 << Ground;
        player._impulse = 1.2f;
        player._jump = 0.6f;
        player._playerBody = body;
        player.hitColliderRight = hit;
        player._animatorController = animation;
        player._sekhemAnimator = core;
        player._screenShake = shake;
        animation._coreAnimator = coreAnimator;
        animation._playerController = player;
        animation._heavyAttackChargerSparkesGO = sparks;
        steps._playerController = player;
        steps._stepDistance = 3;
        return sekhem;
    }

    /// <summary>
    /// A bullet template listed as a prefab, so it leaves the scene at the end of Build and only
    /// its copies come into play. It has no gravity and a 0.4 trigger box, and dieTime comes from
    /// the caller: 5 for Balle, 3 for BalleParee.
    /// </summary>
    static GameObject Bullet(string name, string tag, float dieTime)
    {
        var go = Obj(name, null, 0, 0, tag, NoRaycast);
        prefabs.Add(go);
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(go, 0.4f, 0.4f, true);
        Add<Bullet>(go).dieTime = dieTime;
        return go;
    }

    static void Game()
    {
        var sekhem = Common(false);
        // The spawn point sits where SEKHEM starts, at (0, 1).
        var spawn = Obj("Spawn", null, 0, 1, "PlayerSpawn");
        Add<PlayerSpawn>(spawn);
        Trigger<Checkpoint>("Checkpoint", null, 20, 1, 4);
        var start = Obj("Start");
        // The starting floor runs from -30 to 30, and EndPosition marks its end at x 30, as each
        // chunk marks its own length.
        Floor(start, -30, 30);
        Obj("EndPosition", start, 30, 0);

        var generator = Add<LevelGenerator>(Obj("LevelGenerator"));
        generator._start = start.transform;
        generator._SEKHEM = sekhem;
        generator._score = score;
        // This chunk is 60 units long, with floors from 0 to 40 and from 44 to 60; Gap fills the
        // hole from 40 to 44.
        var crates = Chunk("Chunk_Caisses", 60, (0, 40), (44, 60));
        Crate(crates, 15);
        Glass(crates, 30);
        Gap(crates, 40, 44);
        var turret = Chunk("Chunk_Tourelle", 80, (0, 80));
        Turret(turret, 60);
        var props = Chunk("Chunk_Decor", 70, (0, 24), (30, 70));
        Props(props);
        var rhino = Chunk("Chunk_Rhino", 60, (0, 60));
        Rhino(rhino, 45);
        var hard = Chunk("Chunk_Tourelle_Rhino", 110, (0, 110));
        Turret(hard, 60);
        Rhino(hard, 100);
        // The lists hold chunk roots, which are prefabs by the end of Build; Chunk_Tourelle is in
        // both the easy and the medium list.
        generator._EasylevelList = new List<Transform> { crates.transform, turret.transform, props.transform };
        generator._MediumLevelList = new List<Transform> { rhino.transform, turret.transform };
        generator._HardLevelList = new List<Transform> { hard.transform };

        var countdown = Add<StartCoroutine>(Obj("StartCoroutine"));
        var numbers = Obj("Canvas_Countdown");
        // The countdown digits are hidden panels with disabled animators, so none of them shows as
        // a screen at load.
        var number = new[] { "3", "2", "1" }.Select(n => Panel(n, numbers, false)).ToArray();
        var animators = number.Select(n => n.AddComponent<Animator>()).ToArray();
        foreach (var animator in animators) animator.enabled = false;
        (countdown._3, countdown._2, countdown._1) = (number[0], number[1], number[2]);
        (countdown._animation3, countdown._animation2, countdown._animation1) = (animators[0], animators[1], animators[2]);
        countdown._playerController = player;
        countdown._sekhem = sekhem;
        countdown._playerSpawn = spawn;
        countdown._sekhemBody = sekhem.GetComponent<Rigidbody2D>();
        countdown._score = score;
        countdown._cursorRotation = cursor;

        var backgrounds = new List<BackgroundController>();
        var camera = GameObject.Find("Main Camera").transform;
        // Two layers, with parallax 0.5 and 0.8 along x only. Each sprite is 2048 by 1024 pixels
        // at 100 per unit, so 20.48 by 10.24 world units.
        foreach (var (name, parallax) in new[] { ("Background_1", 0.5f), ("Background_2", 0.8f) })
        {
            var layer = Obj(name, null, 6, 3);
            var sprite = layer.AddComponent<SpriteRenderer>();
            sprite.sprite = new Sprite { texture = new Texture2D(2048, 1024) { name = name }, pixelsPerUnit = 100 };
            var controller = Add<BackgroundController>(layer);
            controller._spriteRenderer1 = sprite;
            var infinite = Add<InfiniteBackground>(layer);
            infinite._cameraTransform = camera;
            // Recorded now, while the camera is still at (6, 3, -10).
            infinite._lastCameraPosition = camera.position;
            infinite._parallaxMultiplier = new Vector2(parallax, 0);
            infinite._backgroundController = controller;
            backgrounds.Add(controller);
        }

        // Canvas_GameOver and Canvas_Countdown are plain objects without a Canvas, so only their
        // panel children appear as screens in the status line.
        var over = Obj("Canvas_GameOver");
        var menu = Add<GameOverMenu>(over);
        menu._pauseMenu = Panel("PauseMenu", over);
        menu._rejouerButton = Button("Rejouer", menu._pauseMenu);
        menu._retourMenuButton = Button("RetourMenu", menu._pauseMenu);
        menu._cursorRotation = cursor;
        menu._playerController = player;
        menu._sekhem = sekhem;
        // Lookups by name work here because Common has already built these objects, and prefabs
        // are taken out only at the end of Build.
        menu._playerAnimator = GameObject.Find("CoreAnimator");
        menu._playerSpawn = spawn;
        menu._startCoroutine = countdown;
        menu._levelGenerator = generator;
        menu._score = score;
        menu._backgroundController = backgrounds;
        menu._lowPass = GameObject.Find("Track_1_Loop").GetComponent<AudioLowPassFilter>();
        cursor._gameOverMenu = menu;
        player._gameOverMenu = menu;

        var opening = Trigger<SoundsFirstLaunch>("SoundsFirstLaunch", null, 15, 1, 4);
        opening._firstCam = Add<CinemachineVirtualCamera>(Obj("CM_First"));
        // Priority 11 is above the front camera's 9.
        opening._firstCam.Priority = 11;
        opening._screenShake = Add<FirstScreenShake>(Obj("FirstScreenShake"));
        opening._screenShake._cam = opening._firstCam;
        opening._neon1 = Obj("Neon_1", null, 4, 6);
        opening._neon2 = Obj("Neon_2", null, 8, 6);
        opening._neon1.AddComponent<MeshRenderer>();
        opening._neon2.AddComponent<MeshRenderer>();
    }

    /// <summary>
    /// A chunk root is a prefab with a LevelDestroyer; each (from, to) pair becomes a floor, and
    /// EndPosition sits at the chunk's length.
    /// </summary>
    static GameObject Chunk(string name, float length, params (float from, float to)[] floors)
    {
        var root = Obj(name);
        prefabs.Add(root);
        Add<LevelDestroyer>(root);
        foreach (var (from, to) in floors) Floor(root, from, to);
        Obj("EndPosition", root, length, 0);
        return root;
    }

    static GameObject Floor(GameObject parent, float from, float to, float top = 0, string name = "Sol")
    {
        // Placed so the top surface is at top: Floor(start, -30, 30) is centred at (0, -0.5), 60
        // wide and 1 high, spanning y -1 to 0.
        var ground = Obj(name, parent, (from + to) / 2, top - 0.5f, "Ground", Ground);
        Box(ground, to - from, 1);
        return ground;
    }

    /// <summary>A pit: the DeathZone trigger inside, a solid floor tagged DeathZone at its bottom.</summary>
    static void Gap(GameObject parent, float from, float to, bool script = true)
    {
        // Gap(crates, 40, 44) makes a trigger centred at (42, -2), 4 wide, from y -3 to -1. Below
        // it is a solid floor at y -6, 6 wide from 39 to 45, on the default layer, so outside the
        // ground mask. The tutorial passes false, which leaves the trigger without its DeathZone
        // script.
        var zone = Obj("DeathZone", parent, (from + to) / 2, -2, "DeathZone", NoRaycast);
        Box(zone, to - from, 2, true);
        if (script) Add<DeathZone>(zone);
        Box(Obj("DeathZone_Sol", parent, (from + to) / 2, -6, "DeathZone"), to - from + 2, 1);
    }

    static void Crate(GameObject parent, float x)
    {
        // The holder stands at x, and the 1 by 1 crate trigger is centred 0.5 above it, so the
        // crate rests on the floor.
        var holder = Add<CaisseController>(Obj("Caisse_Holder", parent, x, 0));
        var crate = Obj("Caisse", holder.gameObject, 0, 0.5f, "Caisse");
        Box(crate, 1, 1, true);
        holder._caisse = Add<Caisse>(crate);
    }

    static void Glass(GameObject parent, float x) => Trigger<Glass>("Glass", parent, x, 0.3f, 3);

    static Tourelle Turret(GameObject parent, float x)
    {
        // Laid out backwards from x: Turret(turret, 60) puts the reset trigger at 15, the 6 by 5
        // detection zone tagged Reperage at 35 and the turret at 60.
        var reset = Trigger<ReinitialisationNbTirs>("ReinitialisationNbTirs", parent, x - 45, 1, 4);
        var zone = Trigger<ReperagePlayer>("ReperagePlayer", parent, x - 25, 6, 5, "Reperage");
        var go = Obj("Tourelle", parent, x, 1.5f, "Tourelle");
        var turret = Add<Tourelle>(go);
        // The 1.5 by 3 box is centred 1.5 up, so the turret stands on y 0.
        turret._tourelleCollider = Box(go, 1.5f, 3, true);
        turret._reperagePlayer = zone;
        turret._bulletSpeed = -20;
        turret.timeScale = 0.2f;
        turret._timeBTWShoot = 0.3f;
        turret._bullet = bullet;
        turret._tourelle = go;
        turret._tourelleAnimator = go.AddComponent<Animator>();
        turret._detonator = Obj("Detonator", go, -1, 0);
        turret._detonationAnimator = turret._detonator.AddComponent<Animator>();
        turret._detonationAnimator.Events["Detonation"] = new[] { "SparkParticles" };
        Add<Detonation>(turret._detonator);
        // ShootPos sits 1.5 to the left of the turret, the side the reset and detection triggers
        // are on.
        turret.shootPos = Obj("ShootPos", go, -1.5f, -0.2f).transform;
        reset._tourelle = turret;
        var death = Add<DeathTourelle>(Obj("DeathTourelle", parent, x, 1.5f));
        death._tourelle = go;
        // The debris is an inactive child of DeathTourelle, placed where the turret is.
        death._deathTourelle = Obj("Tourelle_Debris", death.gameObject);
        death._deathTourelle.SetActive(false);
        Add<SoundTimer>(Obj("SoundTimer", parent))._paradeBullet = parade;
        return turret;
    }

    static void Rhino(GameObject parent, float x)
    {
        var go = Obj("Rhino", parent, x, 1, "Rhino");
        Box(go, 2, 2);
        var controller = Add<RhinoAnimatorController>(go);
        // The detection zone is 25 units before the rhino: Rhino(rhino, 45) puts ReperageRhino at
        // 20.
        controller._reperagePlayer = Trigger<ReperagePlayer>("ReperageRhino", parent, x - 25, 6, 5, "Reperage");
        controller._rhinoController = go.AddComponent<Animator>();
        controller._rhinoController.Events["_activation"] = new[] { "Shield", "Lightning" };
        var death = Add<DeathRhino>(Obj("DeathRhino", parent, x, 1));
        death._rhino = go;
        death._deathRhino = Obj("Rhino_Debris", death.gameObject);
        death._death = death._deathRhino.AddComponent<Animator>();
        death._deathRhino.SetActive(false);
    }

    /// <summary>A chandelier, a gear, a floor that falls over a pit, a wall to climb and a climb zone.</summary>
    static void Props(GameObject parent)
    {
        var lustre = Trigger<Lustre>("Lustre", parent, 10, 1, 6);
        lustre._lustreAnimator = lustre.gameObject.AddComponent<Animator>();
        var gear = Add<Rotation>(Obj("Engrenage", parent, 14, 6));
        gear.speed = 90;
        gear.randDir = true;
        // Batiment bridges the 24 to 30 hole left by the chunk's floors, on the Ground layer with
        // gravity off; Fosse lies 4 lower, from 23 to 31.
        var fall = Floor(parent, 24, 30, 0, "Batiment");
        fall.AddComponent<Rigidbody2D>().gravityScale = 0;
        Add<ChuteBatiment>(fall).speed = 2;
        Floor(parent, 23, 31, -4, "Fosse");
        // Mur is a step 2 high, spanning x 40 to 41.
        Box(Obj("Mur", parent, 40.5f, 1, "Ground", Ground), 1, 2);
        var climb = Trigger<Climb>("Climb", parent, 48, 1, 2);
        // This SEKHEM reference points outside the prefab, so Instantiate's remapping leaves every
        // copy pointing at the scene's SEKHEM.
        climb._sekhem = GameObject.Find("SEKHEM");
        climb._sekhemCollider = climb._sekhem.GetComponent<Collider2D>();
        // ClimbZone, centred at (53, 5), sits just above Mur_2, whose 4 by 4 box spans x 51 to 55
        // and y 0 to 4.
        climb._climbZone = Box(Obj("ClimbZone", parent, 53, 5, "Untagged", NoRaycast), 1, 1, true);
        Box(Obj("Mur_2", parent, 53, 2, "Ground", Ground), 4, 4);
    }

    static void Tuto()
    {
        var sekhem = Common(true);
        var checkpoints = Add<CheckpointsTuto>(sekhem);
        checkpoints._playerController = player;
        var level = Obj("Niveau");
        // Two floors with a 4-unit pit between 100 and 104.
        Floor(level, -30, 100);
        Floor(level, 104, 250);
        Gap(level, 100, 104, false);

        var welcome = Trigger<TimeScaleTutoBienvenue>("TutoBienvenue", level, 5, 1, 4);
        welcome._playerController = player;
        welcome._cursorRotation = cursor;
        welcome._CanvasTutoBienvenue = Panel("Canvas_Bienvenue");
        var step1 = Trigger<TimeScaleTutoEtape1>("TutoEtape1", level, 20, 1, 4, "Tuto");
        step1._playerController = player;
        step1._CanvasTutoEtape1 = Panel("Canvas_Etape1");
        Crate(level, 35);
        var step2 = Trigger<TimeScaleTutoEtape2>("TutoEtape2", level, 50, 1, 4, "Tuto");
        step2._playerController = player;
        step2._CanvasTutoEtape2 = Panel("Canvas_Etape2");
        // Turret(level, 85) puts its reset trigger at 40 and its detection zone at 60, between
        // step 2 at 50 and step 3 at 92.
        checkpoints._tourelle = Turret(level, 85);
        var step3 = Trigger<TimeScaleTutoEtape3>("TutoEtape3", level, 92, 1, 4, "Tuto");
        step3._playerController = player;
        step3._CanvasTutoEtape3 = Panel("Canvas_Etape3");
        Rhino(level, 140);
        checkpoints._tourelle2 = Turret(level, 200);
        checkpoints._reperagePlayer = checkpoints._tourelle._reperagePlayer;
        checkpoints._reperagePlayer2 = checkpoints._tourelle2._reperagePlayer;
        checkpoints._ReperagePlayer = checkpoints._reperagePlayer.gameObject;
        checkpoints._ReperagePlayer2 = checkpoints._reperagePlayer2.gameObject;
        // The last checkpoint is the step 1 trigger's object.
        checkpoints._dernierCheckpoints = step1.gameObject;

        var end = Trigger<TutoFin>("TutoFin", level, 240, 2, 4);
        end._playerController = player;
        end._CanvasTutoEtape3 = Panel("Canvas_Fin");
        // The CoreAnimator child, found by name, goes into _sekhem here, not the SEKHEM root.
        end._sekhem = GameObject.Find("CoreAnimator");
    }
}
