/*
 * Tests play the example's garage and city through the Garage and City helpers, advance time with
 * Scenes.Run, and assert on UI text, active flags, timers and PlayerPrefs. Each test starts from a
 * cleared host and empty PlayerPrefs, so values a test saves are only seen again when that test
 * rebuilds a scene itself. Showing, Accepted and PassAll chain the common steps: open a scene,
 * enter a zone and accept its job, then pass every checkpoint and check the payout. Parallel runs
 * are off because PlayerPrefs, QualitySettings, AudioListener.volume, Time.timeScale and Console
 * output are global.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test loads the example's scenes into an empty stand-in scene and plays a job as the player.</summary>
public class JobTests
{
    /// <summary>
    /// The value OpenJobs() should return when all four zones are offered again, in this order;
    /// while a job runs it returns "".
    /// </summary>
    const string AllJobs = "PickDropZone, TimedZone, TimelessZone, ChaseZone";

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test.
    /// </summary>
    public JobTests()
    {
        Host.Clear();
        // Without this a saved partner, coin total or quality level would leak from one test into
        // the next.
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Runs 0.1 s so the garage's start-up code can load the saved partner before its name is
    /// checked.
    /// </summary>
    static Garage Showing(string partner)
    {
        Garage garage = new Garage();
        Scenes.Run(0.1f);
        Assert.Equal(partner, garage.partnerName.text);
        return garage;
    }

    [Fact]
    public void PartnerChoiceWrapsBothWaysAndComesBackOnTheNextStart()
    {
        Garage garage = Showing("Ava");
        // Previous from Ava wraps to Cleo, the last partner; two nexts from Cleo then wrap to Ava
        // and land on Ben.
        garage.previous.onClick.Invoke();
        Scenes.Run(0.3f);
        // At 0.3 s the switch is still fading, so the name is partly transparent.
        Assert.True(garage.partnerName.color.a < 0.6f);
        Scenes.Run(1.3f);
        Assert.Equal(("Cleo", "31", "Cleo", 1f), (garage.partnerName.text, garage.partnerAge.text, garage.partnerImage.sprite.name, garage.partnerImage.color.a));
        garage.next.onClick.Invoke();
        garage.next.onClick.Invoke();
        Scenes.Run(1.6f);
        Assert.Equal("Ben", garage.partnerName.text);
        garage.selection.SelectIt();
        Assert.True(garage.environmentPanel.activeSelf);
        // The rebuilt garage showing Ben proves the selection was saved, not just held in the old
        // objects.
        Host.Clear();
        Showing("Ben");
    }

    [Fact]
    public void PaintDockOpensOnTheLiveColourAndTheCityCarWearsThePick()
    {
        Garage garage = new Garage();
        // Activating the dock runs its start-up code, which sets the picker to the body's current
        // red.
        garage.dockObject.SetActive(true);
        Scenes.Run(0.3f);
        Assert.Equal(new Color(0.8f, 0.1f, 0.1f), garage.picker.GetComponent<Image>().color);
        garage.dock.OnChangeCallBack(new Color(0.2f, 0.5f, 1f));
        // Only the first material takes the pick; the second and third keep their colours, as the
        // string comparison shows.
        Material[] materials = garage.body.materials;
        Assert.Equal("RGBA(0.200, 0.500, 1.000, 1.000) RGBA(0.800, 0.500, 0.000, 1.000) RGBA(1.000, 1.000, 1.000, 1.000)",
            materials[0].color + " " + materials[1].color + " " + materials[2].color);
        Host.Clear();
        City city = new City();
        Scenes.Run(0.1f);
        // The city car's first two materials match the garage's, so the paint survives the scene
        // change.
        Assert.Equal(materials[0].color + " " + materials[1].color, city.body.materials[0].color + " " + city.body.materials[1].color);
    }

    [Fact]
    public void SettingsKeepTheQualitySetTheVolumeAndOpenAndClose()
    {
        Garage garage = new Garage();
        garage.settings.SettingsbuttonClicked();
        Scenes.Run(0.1f);
        garage.settings.SetQualitySettings(3);
        garage.soundSlider.value = 0.25f;
        // SoundVolume copies the slider's 0.25 into the global listener volume.
        garage.settings.SoundVolume();
        Assert.Equal(0.25f, AudioListener.volume);
        garage.settings.backButtonClicked();
        Assert.False(garage.settings.gameObject.activeSelf);
        // Quality is reset by hand so the later check of 3 proves it was restored from the save,
        // not left over.
        QualitySettings.SetQualityLevel(0, false);
        Host.Clear();
        garage = new Garage();
        garage.settings.SettingsbuttonClicked();
        Assert.True(garage.settings.gameObject.activeSelf);
        Scenes.Run(0.1f);
        Assert.Equal(3, QualitySettings.GetQualityLevel());
    }

    /// <summary>
    /// The zone is passed as a function because the city it belongs to is only built inside this
    /// helper.
    /// </summary>
    static City Accepted(Func<City, GameObject> zone, string title)
    {
        City city = new City();
        Scenes.Run(0.1f);
        zone(city).SendMessage("OnTriggerEnter", city.playerCollider);
        Assert.Equal((title, true), (city.title.text, city.offer.activeSelf));
        city.accept.onClick.Invoke();
        // Accepting hides the offer and the zone, starts the blackout and leaves no job open.
        Assert.Equal((true, false, false, ""), (city.blackout.activeSelf, city.offer.activeSelf, zone(city).activeSelf, city.OpenJobs()));
        Scenes.Run(1);
        Assert.False(city.blackout.activeSelf);
        return city;
    }

    static void PassAll(City city, GameObject[] points)
    {
        // Checkpoints must be passed in array order; each is active only until it is passed.
        for (int i = 0; i < points.Length; i++)
        {
            Assert.True(points[i].activeSelf);
            city.Pass(points[i]);
            Assert.False(points[i].activeSelf);
        }
        Scenes.Run(0.8f);
        // With PlayerPrefs emptied the total starts at 0, so one job's 30000 reward shows as
        // "30000".
        Assert.Equal(("30000", true, false, AllJobs), (city.coins.text, city.reward.activeSelf, city.barrier.activeSelf, city.OpenJobs()));
        Scenes.Run(2.5f);
        Assert.False(city.reward.activeSelf);
        // The zone closed with the player inside, so accepting another job must not restart this one.
        city.Accept(city.pickDrop);
        // The barrier stays down, so the pick-and-drop job did not start again.
        Assert.False(city.barrier.activeSelf);
    }

    [Fact]
    public void PickAndDropShowsTheHelpAndPaysAtTheDrop()
    {
        City city = Accepted(c => c.pickDrop, "Pick N Drop");
        Assert.Equal("Go to The Pickup Point Shown in the Map", city.help.text);
        Assert.True(city.helpPanel.activeSelf);
        PassAll(city, city.pickDropPoints);
    }

    [Fact]
    public void TimedCheckpointsStartTheTimerAfterTheBlackoutAndStopItAtTheEnd()
    {
        City city = new City();
        // Accepting directly skips the zone trigger; the car is moved at once and the timer stays
        // hidden during the blackout.
        city.Accept(city.timed);
        Assert.Equal((new Vector3(100, 0, 50), true, false), (city.car.transform.position, city.barrier.activeSelf, city.time.activeSelf));
        Scenes.Run(1);
        // 150 seconds show as 02:30; two more seconds give 02:28.
        Assert.Equal("02:30", city.timerText.text);
        Scenes.Run(2);
        Assert.Equal("02:28", city.timerText.text);
        PassAll(city, city.timedCheckpoints);
        Assert.False(city.time.activeSelf);
        city.time.SetActive(true);
        Scenes.Run(2);
        // Showing the timer again and waiting leaves 02:28, so finishing stopped the countdown
        // rather than just hiding it.
        Assert.Equal("02:28", city.timerText.text);
    }

    [Fact]
    public void TimelessCheckpointsRunWithNoTimer()
    {
        // The timeless zone's offer carries this title.
        City city = Accepted(c => c.timeless, "Timed CheckPoints");
        Assert.Equal((new Vector3(100, 0, 50), true, false), (city.car.transform.position, city.barrier.activeSelf, city.time.activeSelf));
        PassAll(city, city.timelessCheckpoints);
    }

    [Fact]
    public void CarChasePlaysTheSlowMotionCutSceneThenRammingEndsIt()
    {
        City city = new City();
        city.Accept(city.chase);
        Scenes.Run(1);
        // During the cut-scene time runs at a fifth of normal speed and the main camera is off.
        Assert.Equal((0.2f, true, false, false), (Time.timeScale, city.chaseAnim.activeSelf, city.mainCamera.activeSelf, city.blackout.activeSelf));
        Scenes.Run(14.9f);
        // After 15.9 s of Scenes.Run the chased car is still hidden; 0.1 s later the chase proper
        // begins with a 200-second timer.
        Assert.False(city.intelligentCar.activeSelf);
        Scenes.Run(0.1f);
        Assert.Equal((1f, false, true, true, true, "03:20"), (Time.timeScale, city.chaseAnim.activeSelf, city.mainCamera.activeSelf, city.intelligentCar.activeSelf, city.barrier.activeSelf, city.timerText.text));
        Assert.Equal("Chase and Stop the car before it causes any Damage.", city.help.text);
        Scenes.Run(2);
        Assert.Equal("03:18", city.timerText.text);
        // Ramming is a collision whose collider is the player's.
        city.intelligentCar.SendMessage("OnCollisionEnter", new Collision { collider = city.playerCollider });
        Vector3 stoppedAt = city.intelligentCar.transform.position;
        Assert.Equal((true, 900f), (city.smoke.activeSelf, city.intelligentCar.GetComponent<Rigidbody>().mass));
        Scenes.Run(1);
        // The rammed car stays where it stopped, and the timer and barrier are gone during the
        // blackout.
        Assert.Equal((stoppedAt, true, false, false), (city.intelligentCar.transform.position, city.blackout.activeSelf, city.time.activeSelf, city.barrier.activeSelf));
        Scenes.Run(1);
        Assert.Equal((false, true), (city.blackout.activeSelf, city.reward.activeSelf));
        Scenes.Run(2);
        // After the reward the chased car can no longer be found by name.
        Assert.Equal((false, AllJobs, null), (city.reward.activeSelf, city.OpenJobs(), GameObject.Find("IntelligentCar")));
        city.Accept(city.timeless);
        Scenes.Run(1);
        // A later job does not replay the slow-motion cut-scene.
        Assert.Equal((1f, false), (Time.timeScale, city.chaseAnim.activeSelf));
    }

    [Fact]
    public void CamerasAndArrowLookAtTheirTargetsAndTheRollingCameraWakesOnlyOnAnotherDisplay()
    {
        // The test name ties the rolling camera's wake-up to the value passed to City; with 0 it
        // stays off.
        City city = new City(0);
        city.car.transform.position = new Vector3(10, 5, -10);
        Scenes.Run(1.1f);
        // Directions are compared as strings, so only the digits ToString prints must match.
        Assert.Equal(new Vector3(1, 0, 0).ToString(), city.animationCam.transform.forward.ToString());
        Assert.Equal((false, false), (city.rollingCamera.GetComponent<Camera>().enabled, city.rollingCamera.GetComponent<Animator>().enabled));
        Quaternion still = city.arrow.transform.rotation;
        city.Accept(city.timeless);
        Scenes.Run(0.05f);
        // The arrow does not turn for the first 0.05 s after accepting, then faces the first
        // checkpoint.
        Assert.Equal(still, city.arrow.transform.rotation);
        Scenes.Run(0.1f);
        Assert.Equal(new Vector3(1, 0, 0).ToString(), city.arrow.transform.forward.ToString());
        city.Pass(city.timelessCheckpoints[0]);
        Scenes.Run(0.1f);
        // After the first checkpoint the arrow turns to the next one, a direction whose x is about
        // twice its z.
        Assert.Equal(new Vector3(0.89f, 0, 0.45f).ToString(), city.arrow.transform.forward.ToString());

        Host.Clear();
        city = new City(1);
        Scenes.Run(0.5f);
        // With 1 the camera is on by 0.5 s but its animator only starts between 0.5 s and 1 s.
        Assert.Equal((true, false), (city.rollingCamera.GetComponent<Camera>().enabled, city.rollingCamera.GetComponent<Animator>().enabled));
        Scenes.Run(0.5f);
        Assert.True(city.rollingCamera.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void TyresSpinAndThePartnersIKReachesTheAnimatorUntilSwitchedOff()
    {
        City city = new City();
        Scenes.Run(1);
        Animator animator = city.partner.GetComponent<Animator>();
        Assert.Equal(0, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
        // A quaternion's x equal to sin 25° means a 50-degree turn if the tyre rotates about x
        // alone; three decimals are checked.
        Assert.Equal(MathF.Sin(25 * MathF.PI / 180), city.tyre.transform.rotation.x, 3);
        city.props.ActivateSelectedPartner();
        Scenes.Run(0.05f);
        // With the partner active the IK goals get full position weight but zero rotation weight,
        // and the goals copy the IK target transforms.
        Assert.Equal((1f, 0f, city.ik.leftHandIKPos.position, city.ik.rightFootIKPos.rotation),
            (animator.GetIKPositionWeight(AvatarIKGoal.LeftHand), animator.GetIKRotationWeight(AvatarIKGoal.LeftHand), animator.GetIKPosition(AvatarIKGoal.LeftHand), animator.GetIKRotation(AvatarIKGoal.RightFoot)));
        // Turning IK off drops every position weight back to 0 on the next update.
        city.ik.IK_ON = false;
        Scenes.Run(0.05f);
        Assert.Equal((0f, 0f), (animator.GetIKPositionWeight(AvatarIKGoal.LeftHand), animator.GetIKPositionWeight(AvatarIKGoal.RightFoot)));
        city.props.DeActivateSelectedPartner();
        Assert.False(city.partner.activeSelf);
    }

    [Fact]
    public void StatusLogsItsGreatGrandparentOnDisableAndEnable()
    {
        StringWriter log = new StringWriter();
        // Console output is redirected so the enable and disable messages can be read back.
        Console.SetOut(log);
        City city = new City();
        city.statusHolder.SetActive(false);
        city.statusHolder.SetActive(true);
        // Three entries: one when the city is built, then one for each SetActive call, each naming
        // the same City transform.
        Assert.Equal("EnabledCity (UnityEngine.Transform)|DisabledCity (UnityEngine.Transform)|EnabledCity (UnityEngine.Transform)|", log.ToString().Replace(Environment.NewLine, "|"));
    }

    [Fact]
    public void ZonesOfferOnlyToThePlayerAndOnlyWhileItIsInside()
    {
        City city = new City();
        // A collider that is not the player's must not trigger an offer.
        Collider traffic = Scenes.Add<Collider>("Traffic");
        foreach (GameObject zone in new[] { city.pickDrop, city.timed, city.timeless, city.chase })
        {
            zone.SendMessage("OnTriggerEnter", traffic);
            Assert.False(city.offer.activeSelf);
            // Accept with no offer showing must do nothing.
            city.accept.onClick.Invoke();
            zone.SendMessage("OnTriggerEnter", city.playerCollider);
            Assert.True(city.offer.activeSelf);
            zone.SendMessage("OnTriggerExit", city.playerCollider);
            Assert.False(city.offer.activeSelf);
            city.accept.onClick.Invoke();
            // After the player leaves, Accept starts no blackout and every job stays open.
            Assert.Equal((false, AllJobs), (city.blackout.activeSelf, city.OpenJobs()));
        }
    }

    [Fact]
    public void OnlyTheLastCheckpointPaysOntoTheSavedTotal()
    {
        PlayerPrefs.SetInt("TotalCoins", 5000);
        City city = new City();
        city.Accept(city.timeless);
        // A non-player collider does not pass a checkpoint.
        city.timelessCheckpoints[0].SendMessage("OnTriggerEnter", Scenes.Add<Collider>("Traffic"));
        Assert.True(city.timelessCheckpoints[0].activeSelf);
        city.Pass(city.timelessCheckpoints[0]);
        city.Pass(city.timelessCheckpoints[1]);
        Scenes.Run(2);
        // Passing the first two of three checkpoints pays nothing and shows no reward.
        Assert.Equal((5000, false), (PlayerPrefs.GetInt("TotalCoins"), city.reward.activeSelf));
        city.Pass(city.timelessCheckpoints[2]);
        Scenes.Run(0.8f);
        // The last checkpoint adds 30000 to the saved 5000, giving 35000 both saved and shown.
        Assert.Equal((35000, "35000"), (PlayerPrefs.GetInt("TotalCoins"), city.coins.text));
    }

    [Fact]
    public void AnOutOfRangeSavedPartnerIsIgnored()
    {
        // With three partners, index 3 is one past the last, so no name is shown.
        PlayerPrefs.SetInt(ConstantIdentifiers.Selected_Partner, 3);
        Showing("");
    }
}
