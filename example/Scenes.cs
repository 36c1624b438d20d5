/*
 * Builds the garage and the city from the game's components and plays frames with Run. It sets
 * serialized fields by name with Host.Set, and Garage and City keep public references to what
 * Program presses and reads. Components added to an active object wake at once, before Set gives
 * them their fields, while those on objects built inactive sleep until activated. Either way Start
 * waits for the first frame, so all fields are in place by then. A field name that does not exist
 * makes GetField give null and the set throw.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using uCPf;

/// <summary>
/// Builds the garage and the city in code from the game's own classes, their serialized fields set
/// as the scene files would, and plays frames of the stand-in engine.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Shared by DataHelper in the garage and ApplyVehicleProps in the city; DataHelper stores the
    /// colour under VehicleR, VehicleG and VehicleB.
    /// </summary>
    public const string ColorPrefix = "Vehicle";

    /// <summary>
    /// A new object starts active, so active false turns it off before any component exists and
    /// sends nothing; components added later do not wake until it is activated.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.SetParent(parent?.transform);
        obj.SetActive(active);
        return obj;
    }

    public static T Add<T>(string name, GameObject parent = null, bool active = true, string tag = "Untagged") where T : Component
        => Obj(name, parent, active, tag).AddComponent<T>();

    /// <summary>Plays frames of 0.05 s for the given real seconds.</summary>
    public static void Run(float seconds)
    {
        // Round(seconds / 0.05): 0.1 gives 2 frames, 1.2 gives 24, and 0.01 rounds to none.
        for (int i = 0; i < Math.Round(seconds / 0.05f); i++)
            Host.Frame(0.05f);
    }

    public static MeshRenderer Body(GameObject vehicle)
    {
        // Three shared materials in a fixed order, body, oppositebody, glass; Program reads
        // indices 0 and 1.
        MeshRenderer body = Add<MeshRenderer>("Body", vehicle, true, "VehicleBody");
        body.sharedMaterials = new[] { new Material { name = "car_body" }, new Material { name = "car_oppositebody" }, new Material { name = "glass" } };
        return body;
    }
}

public class Garage
{
    public GameObject environmentPanel, dockObject;
    public PartnerSelection selection;
    public Text partnerName, partnerAge;
    public Image partnerImage;
    public Button next, previous;
    public MeshRenderer body;
    public VehicleColorDock dock;
    public ColorPicker picker;
    public Settings settings;
    public Slider soundSlider;

    public Garage()
    {
        environmentPanel = Scenes.Obj("EnvironmentPanel", null, false);
        // GarageController and DataHelper wake on AddComponent, before Set, which suits their
        // Awake that only stores Instance.
        Scenes.Add<GarageController>("Garage").Set(("enviromentSelPanel", environmentPanel));
        Scenes.Add<DataHelper>("DataHelper").Set(("colorPrefix", Scenes.ColorPrefix));

        GameObject panel = Scenes.Obj("PartnerPanel");
        partnerName = Scenes.Add<Text>("Name", panel);
        partnerAge = Scenes.Add<Text>("Age", panel);
        partnerImage = Scenes.Add<Image>("Picture", panel);
        next = Scenes.Add<Button>("Next", panel);
        previous = Scenes.Add<Button>("Previous", panel);
        // Its Awake and OnEnable run here, before the fields below are assigned; Start sees them
        // in the first frame.
        selection = panel.AddComponent<PartnerSelection>();
        selection.partners = new[] { Partner("Ava", 24), Partner("Ben", 27), Partner("Cleo", 31) };
        selection.partnerNameUI = partnerName;
        selection.partnerAgeUI = partnerAge;
        selection.partnerImageUI = partnerImage;
        selection.nextBtn = next;
        selection.prevBtn = previous;
        selection.playFadeAnim = true;
        next.onClick.AddListener(selection.Next);
        previous.onClick.AddListener(selection.Previous);

        GameObject vehicle = Scenes.Obj("Vehicle");
        body = Scenes.Body(vehicle);
        // Set before materials is first read, so the renderer's copies start at this red; changes
        // to sharedMaterials after that read do not reach the copies.
        body.sharedMaterials[0].color = new Color(0.8f, 0.1f, 0.1f);
        // Built inactive, so the ColorPicker and VehicleColorDock added under it wait for Program
        // to activate it, with _vehicle already set.
        dockObject = Scenes.Obj("PaintDock", null, false);
        picker = Scenes.Add<ColorPicker>("ColorPicker", dockObject);
        picker.gameObject.AddComponent<Image>();
        dock = dockObject.AddComponent<VehicleColorDock>();
        dock._vehicle = vehicle;

        settings = Scenes.Add<Settings>("SettingsPanel", null, false);
        soundSlider = Scenes.Add<Slider>("SoundSlider", settings.gameObject);
        settings.Set(("soundSlider", soundSlider));
    }

    static Partner Partner(string name, int age) => new Partner { name = name, age = age, spriteImage = new Sprite { name = name } };
}

public class City
{
    public GameObject car, barrier, partner, offer, blackout, helpPanel, reward, time, mobileControls, mainCamera, chaseAnim, intelligentCar, smoke, statusHolder;
    public GameObject pickDrop, timed, timeless, chase;
    public GameObject[] pickDropPoints, timedCheckpoints, timelessCheckpoints;
    public Collider playerCollider;
    public MeshRenderer body;
    public ApplyVehicleProps props;
    public SimpleIKControl ik;
    public TyreSpin tyre;
    public CarArrow arrow;
    public AnimationCam animationCam;
    public RollingCamera rollingCamera;
    public Text coins, title, description, help, timerText;
    public Button accept;
    public Timer timer;
    public Transform jobStart;

    public City(int rollingCanvasDisplay = 1)
    {
        GameObject root = Scenes.Obj("City");
        // Tagged Player; its child PlayerCollider, tagged PlayerCollider, is what Accept and Pass
        // send as the trigger argument.
        car = Scenes.Obj("PlayerCar", root, true, "Player");
        car.AddComponent<Rigidbody>();
        body = Scenes.Body(car);
        playerCollider = Scenes.Add<Collider>("PlayerCollider", car, true, "PlayerCollider");
        // Barrier and partner start inactive, so SimpleIKControl on the partner sleeps until
        // something activates it.
        barrier = Scenes.Obj("Barrier", car, false);
        partner = Scenes.Obj("Partner", car, false);
        ik = partner.AddComponent<SimpleIKControl>();
        ik.leftHandIKPos = Scenes.Obj("SteeringLeft", car).transform;
        ik.rightHandIKPos = Scenes.Obj("SteeringRight", car).transform;
        ik.leftFootIKPos = Scenes.Obj("Clutch", car).transform;
        ik.rightFootIKPos = Scenes.Obj("Throttle", car).transform;
        // Transforms do not follow their parent here, so the IK targets keep these values; the
        // other two stay at the origin.
        ik.leftHandIKPos.position = new Vector3(-0.3f, 1, 0.5f);
        ik.rightFootIKPos.rotation = Quaternion.Euler(new Vector3(30, 0, 0));
        props = car.AddComponent<ApplyVehicleProps>();
        props.partnerInVehicle = partner;
        props.ColorPrefix = Scenes.ColorPrefix;
        tyre = Scenes.Add<TyreSpin>("WheelFrontLeft", car);
        tyre.x = 1;
        arrow = Scenes.Add<CarArrow>("Arrow", car);

        animationCam = Scenes.Add<AnimationCam>("AnimationCamera", root).Set(("target", car));
        animationCam.transform.position = new Vector3(0, 5, -10);
        rollingCamera = Scenes.Add<RollingCamera>("RollingCamera", root);
        // Camera and Animator start disabled; Host.Frame sends OnAnimatorIK only to behaviours
        // beside an enabled Animator, so RollingCamera gets none yet.
        rollingCamera.gameObject.AddComponent<Camera>().enabled = false;
        rollingCamera.gameObject.AddComponent<Animator>().enabled = false;
        Scenes.Add<Canvas>("RCCCanvas", root).targetDisplay = rollingCanvasDisplay;
        statusHolder = Scenes.Obj("Hud", root);
        Scenes.Add<Status>("StatusIcon", Scenes.Obj("Panel", statusHolder));

        coins = Scenes.Add<Text>("Coins", root);
        Scenes.Add<GameplayManager>("GameplayManager", root).Set(("coinsText", coins));
        // Time starts inactive, so Timer gets no Update until a level activates it.
        time = Scenes.Obj("Time", root, false);
        timerText = time.AddComponent<Text>();
        timer = time.AddComponent<Timer>().Set(("timerText", timerText));
        offer = Scenes.Obj("JobOffer", root, false);
        title = Scenes.Add<Text>("Title", offer);
        description = Scenes.Add<Text>("Description", offer);
        accept = Scenes.Add<Button>("Accept", offer);
        blackout = Scenes.Obj("Blackout", root, false);
        helpPanel = Scenes.Obj("HelpPanel", root, false);
        help = Scenes.Add<Text>("HelpText", helpPanel);
        reward = Scenes.Obj("RewardUI", root, false);
        mobileControls = Scenes.Obj("MobileControls", root);
        mainCamera = Scenes.Obj("MainCamera", root);
        mainCamera.AddComponent<Camera>();
        jobStart = Scenes.Obj("JobStart", root).transform;
        jobStart.position = new Vector3(100, 0, 50);

        // The four zones start active and are assigned to the fields inside the initializer; the
        // four levels start inactive, each holding its checkpoints or the chased car.
        GameObject[] zones = { pickDrop = Scenes.Obj("PickDropZone", root), timed = Scenes.Obj("TimedZone", root), timeless = Scenes.Obj("TimelessZone", root), chase = Scenes.Obj("ChaseZone", root) };
        GameObject pickDropLevel = Scenes.Obj("PickDropLevel", root, false), timedLevel = Scenes.Obj("TimedLevel", root, false);
        GameObject timelessLevel = Scenes.Obj("TimelessLevel", root, false), chaseLevel = Scenes.Obj("ChaseLevel", root, false);
        pickDropPoints = Chain(pickDropLevel, 2, zones);
        timedCheckpoints = Chain(timedLevel, 3, zones);
        timelessCheckpoints = Chain(timelessLevel, 3, zones);

        // The pick-drop script names its offer field pickDropUI, the other three UI.
        Zone<StartPickDropLevel>(pickDrop, "pickDropUI", pickDropLevel, zones).Set(("helpText", help));
        Zone<TimedCheckpointLevel>(timed, "UI", timedLevel, zones).Set(("timer", timer), ("time", time));
        Zone<TimeLessCheckpointsLevel>(timeless, "UI", timelessLevel, zones);
        chaseAnim = Scenes.Obj("ChaseAnimation", root, false);
        // Inactive inside an active root under the inactive chase level; Program finds it by this
        // name.
        intelligentCar = Scenes.Obj("IntelligentCar", Scenes.Obj("IntelligentCarRoot", chaseLevel), false);
        smoke = Scenes.Obj("Smoke", intelligentCar, false);
        // Starts at the origin and, once updated, heads for (0, 0, 100) then (100, 0, 100) at 10
        // units a second until stopped.
        intelligentCar.AddComponent<SWS.splineMove>().waypoints = new[] { new Vector3(0, 0, 100), new Vector3(100, 0, 100) };
        intelligentCar.AddComponent<CollisionScript>().Set(("Smoke", smoke), ("rewardUI", reward), ("time", time), ("timer", timer), ("blackout", blackout), ("otherJobs", zones));
        Zone<StartCarChaseLevel>(chase, "UI", chaseLevel, zones).Set(("ChaseAnim", chaseAnim), ("intelligentCar", intelligentCar), ("timer", timer), ("time", time),
            ("mobileControls", mobileControls), ("helpText", help), ("MainCamera", mainCamera));
    }

    /// <summary>
    /// Adds the level script and sets the fields the zone scripts share; otherJobs leaves out the
    /// zone itself, and the component is returned for further Set calls.
    /// </summary>
    T Zone<T>(GameObject zone, string uiField, GameObject level, GameObject[] zones) where T : Component
        => zone.AddComponent<T>().Set((uiField, offer), ("title", title), ("description", description), ("playerPosition", jobStart), ("levelObject", level),
            ("blackout", blackout), ("acceptButton", accept), ("otherJobs", zones.Where(z => z != zone).ToArray()));

    // The first checkpoint is shown, each names the next, and the last one, with none, pays.
    GameObject[] Chain(GameObject level, int count, GameObject[] zones)
    {
        GameObject[] points = new GameObject[count];
        // Built last to first so points[i + 1] exists when point i gets it as nextChk; for 3,
        // Checkpoint3 gets null, 2 gets 3, 1 gets 2, at z 20, 10 and 0.
        for (int i = count - 1; i >= 0; i--)
        {
            points[i] = Scenes.Obj(level.name + "Checkpoint" + (i + 1), level, i == 0, "CarArrowTarget");
            points[i].transform.position = new Vector3(20, 0, 10 * i);
            points[i].AddComponent<CheckPointScript>().Set(("nextChk", i < count - 1 ? points[i + 1] : null), ("blackOut", blackout), ("coinsRewardUI", reward),
                ("time", time), ("timer", timer), ("otherJobs", zones));
        }
        return points;
    }

    /// <summary>Drives into a zone and presses accept; the zone closes with the player inside.</summary>
    public void Accept(GameObject zone)
    {
        // The trigger comes first, then the press; SendMessage reaches the zone's script even when
        // the zone is inactive.
        zone.SendMessage("OnTriggerEnter", playerCollider);
        accept.onClick.Invoke();
    }

    public void Pass(GameObject checkpoint) => checkpoint.SendMessage("OnTriggerEnter", playerCollider);

    /// <summary>
    /// Names of the zones still active, in fixed order, comma-separated; empty when none is.
    /// </summary>
    public string OpenJobs() => string.Join(", ", new[] { pickDrop, timed, timeless, chase }.Where(z => z.activeSelf).Select(z => z.name));
}
