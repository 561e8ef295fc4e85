// Hosts MiniWorld as the Unity player would: it builds the lobby and the level in code, as their
// scenes hold them, runs the frames and feeds them the touches read from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using Together;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Game
{
    /// <summary>
    /// Stored in Application.identifier by Start and copied into the lobby's LabbyUIManager by
    /// Lobby, so both places see the same string.
    /// </summary>
    public const string Identifier = "com.miniworld.game";
    /// <summary>
    /// Every frame advances the engine by 0.02 s, and "wait" turns seconds into a count of these
    /// frames.
    /// </summary>
    const float Step = 0.02f;

    /// <summary>
    /// Starts at scene 0, the lobby, then runs one command per input line until the input ends or
    /// Application.quit is set.
    /// </summary>
    public static void Main()
    {
        Start(0);
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // Only the message is printed and the loop goes on, so one bad line (an unknown
                // touch phase, a missing argument, an unknown object name) does not end the run.
                Console.WriteLine(e.Message);
            }
        }
    }

    /// <summary>
    /// Builders are indexed by the order they are added, so scene 0 is Lobby and scene 1 is Level.
    /// </summary>
    public static void Start(int scene)
    {
        Engine.Reset();
        Application.identifier = Identifier;
        SceneManager.builders.Add(Lobby);
        SceneManager.builders.Add(Level);
        // LoadScene only records a pending index. SceneManager.Load destroys the old root objects
        // and calls the builder, and the two frames after it give the engine the chance to do so.
        SceneManager.LoadScene(scene);
        Engine.Frame(Step);
        Engine.Frame(Step);
    }

    public static void Run(string line)
    {
        // Empty or unknown commands match no case and do nothing, because FirstOrDefault gives
        // null on an empty line.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.FirstOrDefault())
        {
            case "touch":
                // After the command word, each touch takes four words: finger id, phase name, x
                // and y. word.Length / 4 counts whole groups because the command word is the one
                // extra. For example, "touch 0 Began 100 200" has 5 words, which gives 1 touch,
                // and a trailing incomplete group is dropped.
                Input.touches = Enumerable.Range(0, word.Length / 4).Select(i => new Touch
                {
                    fingerId = int.Parse(word[4 * i + 1]),
                    phase = Enum.Parse<TouchPhase>(word[4 * i + 2]),
                    position = new Vector2(float.Parse(word[4 * i + 3]), float.Parse(word[4 * i + 4]))
                }).ToArray();
                Engine.Frame(Step);
                // The touches last for exactly one frame, so a following "wait" does not feed them
                // again.
                Input.touches = new Touch[0];
                break;
            case "wait":
                // The frame count rounds up: "wait 1" runs 50 frames, and "wait 0.03" gives 1.5,
                // so it runs 2.
                for (int i = 0; i < float.Parse(word[1]) / Step; i++)
                {
                    Engine.Frame(Step);
                }
                break;
            case "click":
                // If no active LabbyUIManager exists, lobby is null, and "start" or "quit" throws.
                // Main then prints the message.
                var lobby = UnityEngine.Object.FindObjectOfType<LabbyUIManager>();
                if (word[1] == "start")
                {
                    lobby.OnStartGame();
                }
                else if (word[1] == "quit")
                {
                    lobby.OnQuitGame();
                }
                else
                {
                    // Any other word after "click" is passed on as an ad click, with two empty
                    // strings as the callback's arguments.
                    TGSDK.AdClickCallback("", "");
                }
                break;
            case "show":
                Console.WriteLine(Show(Find(word[1])));
                break;
        }
    }

    /// <summary>
    /// Searches every registered object, inactive ones included, unlike FindObjectOfType. It throws
    /// when the name is absent, which includes objects already destroyed, since Destroy removes
    /// them from Engine.objects.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    /// <summary>
    /// Builds a single line of text. Each optional part appears only when the object has that
    /// component, and it uses the first component of that type.
    /// </summary>
    static string Show(GameObject o)
    {
        var t = o.transform;
        return $"{o.name} active={o.activeInHierarchy} position={t.position} scale={t.localScale} rotationY={t.localRotation.eulerAngles.y:0.##}"
            + (t.parent == null ? "" : " parent=" + t.parent.name)
            + (o.GetComponent<Operation>() is Operation operation ? " size=" + operation.currentSize : "")
            + (o.GetComponent<Collider>() is Collider collider ? " collider=" + collider.enabled : "")
            + (o.GetComponent<Rigidbody>() != null ? " rigidbody" : "")
            + (o.GetComponent<Camera>() is Camera camera ? $" orthographicSize={camera.orthographicSize:0.##}" : "")
            + (o.GetComponent<ParticleSystem>() is ParticleSystem particles ? $" speed={particles.startSpeed} rate={particles.rateOverTime}" : "")
            + (o.GetComponent<Renderer>() is Renderer renderer ? $" color={renderer.material.colors.GetValueOrDefault("_Color")} texture={renderer.material.mainTexture?.name}" : "");
    }

    /// <summary>
    /// The position is set before the parent. Since Transform.position is a plain field here, the
    /// given coordinates are kept whether or not there is a parent.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        o.transform.SetParent(parent);
        return o;
    }

    /// <summary>
    /// Deactivated straight after creation, so any behaviour added to it later gets no Awake:
    /// AddComponent sends Awake only while the object is active in the hierarchy.
    /// </summary>
    static GameObject Hidden(string name, Transform parent = null)
    {
        var o = Make(name, parent);
        o.SetActive(false);
        return o;
    }

    /// <summary>
    /// Index 0, 1 and 2 give the small, normal and large scales, and Prop uses its size as this
    /// index.
    /// </summary>
    static Vector3[] Sizes(float small, float normal, float large) => new[] { Vector3.one * small, Vector3.one * normal, Vector3.one * large };

    /// <summary>
    /// Props sit at height 0.5. The collider and rigidbody are added before T, so they already
    /// exist when T's Awake runs. For example, the Sun with size 0 starts at localScale 0.5.
    /// </summary>
    static T Prop<T>(string name, float x, float z, int size = 1) where T : Operation
    {
        var prop = Make(name, null, x, 0.5f, z);
        prop.AddComponent<Collider>();
        prop.AddComponent<Rigidbody>();
        var operation = prop.AddComponent<T>();
        operation.scaleVec3 = Sizes(0.5f, 1, 1.5f);
        operation.currentSize = size;
        prop.transform.localScale = operation.scaleVec3[size];
        return operation;
    }

    static GameObject Charge(string name, float x, float z)
    {
        var charge = Prop<CommonOperation>(name, x, z).gameObject;
        // The prop's Awake has already run while it was active. Only afterwards is it hidden.
        charge.SetActive(false);
        return charge;
    }

    static GameObject Zone(string name, float x, float z)
    {
        // Each zone is a trigger box 1.5 wide, 4 high and 1.5 deep, centred at height 1, so it
        // reaches from the ground up past the props.
        var zone = Make(name, null, x, 1, z);
        var box = zone.AddComponent<Collider>();
        box.isTrigger = true;
        box.size = new Vector3(1.5f, 4, 1.5f);
        return zone;
    }

    /// <summary>
    /// TriggerName and TakeSize are set after AddComponent, which means after the trigger's Awake.
    /// </summary>
    static T Zone<T>(string name, float x, float z, string takes, int size) where T : Trigger
    {
        var trigger = Zone(name, x, z).AddComponent<T>();
        trigger.TriggerName = takes;
        trigger.TakeSize = size;
        return trigger;
    }

    static void Lobby()
    {
        var manager = Make("GameManager").AddComponent<GameManager>();
        manager.BlackCircle = Make("BlackCircle", manager.transform).transform;
        // The circle starts at zero scale, and only Page0 of the three pages starts active.
        manager.BlackCircle.localScale = Vector3.zero;
        Make("ADControl").AddComponent<ADControl>();
        var ui = Make("LabbyUIManager").AddComponent<LabbyUIManager>();
        ui.identifier = Identifier;
        for (int i = 0; i < 3; i++)
        {
            Make("Page" + i, ui.transform).SetActive(i == 0);
        }
    }

    /// <summary>
    /// The props stand in a row at z = 5, from x = -7 to 7 in steps of 2. Items and their target
    /// zones sit in the rows z = 3 and z = 1 below them.
    /// </summary>
    static void Level()
    {
        var pivot = Make("CameraPivot");
        Make("MainCamera", pivot.transform, 0, 20, 0).AddComponent<Camera>().orthographicSize = 6;
        var touchControl = Make("TouchControl").AddComponent<TouchControl>();
        touchControl.rotateY = pivot.transform;
        touchControl.dragXSpeed = 2;
        Make("EventSystem").AddComponent<EventSystem>();
        Make("Ground", null, 0, -0.5f, 0).AddComponent<Collider>().size = new Vector3(16, 1, 12);

        var tree = Prop<CommonOperation>("Tree", -7, 5);
        var sun = Prop<SunOperation>("Sun", -5, 5, 0);
        // The seasonal objects, particles and textures are each listed in the same three-season
        // order. Of the objects and particles, only the third entry starts active.
        sun.spring = Hidden("Spring");
        sun.autumn = Hidden("Autumn");
        sun.winter = Make("Winter");
        sun.groundCubeTra = Make("GroundCube").transform;
        sun.terrains = new Renderer[] { Make("Terrain").AddComponent<MeshRenderer>() };
        // The leaves are a hidden child of the tree, so they appear only when activated, and only
        // while the tree is active.
        var leaves = Hidden("Leaves", tree.transform);
        Make("LeavesMesh", leaves.transform).AddComponent<MeshRenderer>();
        sun.Leafes = new[] { leaves };
        sun.terrainTexture = new[] { new Texture2D { name = "Grass" }, new Texture2D { name = "FallenLeaves" }, new Texture2D { name = "Snow" } };
        sun.floorMesh = Make("Floor").AddComponent<MeshRenderer>();
        sun.particleSystems = new[] { Hidden("Petals"), Hidden("FallingLeaves"), Make("Snowfall") };
        sun.treeOperation = tree;
        sun.birdNest = Hidden("BirdNest");
        sun.charge = Charge("Charge2", -5, -3);

        var cloud = Prop<CloudOperation>("Cloud", -3, 5);
        cloud.wind = Make("Wind").AddComponent<ParticleSystem>();
        cloud.sandHeaps = new[] { Make("SandHeap1").transform, Make("SandHeap2").transform };

        var moon = Prop<MoonOperation>("Moon", -1, 5);
        moon.seaTra = Make("Sea").transform;
        moon.shipTra = Make("Ship").transform;
        moon.seaScaleVec3 = Sizes(0.8f, 1, 1.2f);
        moon.shipScaleVec3 = Sizes(0.5f, 1, 1.5f);
        moon.chargeObj = Charge("Charge1", -7, -3);

        var palmtree = Prop<PalmtreeOperation>("Palmtree", 1, 5);
        palmtree.water = Make("Water", null, 0, 1).transform;
        palmtree.leafes = Make("PalmLeaves").transform;
        palmtree.vapour = Make("Vapour").AddComponent<ParticleSystem>();

        var chest = Prop<ShowOperation>("Chest", 3, 5);
        chest.openLid = Hidden("ChestOpenLid");
        chest.closeLid = Make("ChestCloseLid");
        chest.showObj = Hidden("Treasure");

        var generator = Prop<GeneratorOperation>("Generator", 5, 5);
        generator.OpenLid = Hidden("GeneratorOpenLid");
        generator.CloseLid = Make("GeneratorCloseLid");
        generator.generatorBatteryTra = Make("GeneratorBattery").transform;
        generator.stoneCubeTra = Make("StoneCube").transform;
        generator.gameObject.AddComponent<AudioSource>().clip = Resources.Load("Audio/Generator") as AudioClip;
        for (int i = 0; i < 3; i++)
        {
            // For i = 0 to 2, Battery1 to Battery3 stand at x = -7, -5 and -3 with z = 3. Each
            // one's slot is directly below it at z = 1, and the pillars stand at x = 3, 5 and 7
            // with z = -3.
            Prop<CommonOperation>("Battery" + (i + 1), -7 + 2 * i, 3);
            Zone<GeneratorTrigger>("Slot" + (i + 1), -7 + 2 * i, 1, "Battery", 1).generatorOperation = generator;
            Zone<PillarTrigger>("Pillar" + (i + 1), 3 + 2 * i, -3, "Charge", 1);
        }

        Prop<CommonOperation>("Stone", -1, 3);
        // The site takes the Stone only at size 2, while the Stone starts at the default size 1.
        Zone<PiramideTrigger>("PyramidSite", -1, 1, "Stone", 2).piramideTra = Make("Pyramid").transform;

        Prop<CommonOperation>("Sheep", 7, 5);
        var meadow = Zone<ShowTrigger>("Meadow", 3, 1, "Sheep", 1);
        meadow.showObj = new[] { Hidden("Flowers") };
        meadow.audioName = "CorrectSound";

        Prop<CommonOperation>("Snowball", 1, 3);
        // The plain Zone is used here, and the trigger's fields are filled in by hand so its
        // charge can be set too. Charge3 waits hidden at the origin.
        var fire = Zone("Fire", 1, 1).AddComponent<SnowballTrigger>();
        fire.TriggerName = "Snowball";
        fire.TakeSize = 1;
        fire.charge = Charge("Charge3", 0, 0);
    }
}
