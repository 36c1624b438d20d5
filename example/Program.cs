using System;
using UnityEngine;

/// <summary>
/// The host's part: builds the garage and the city, plays frames, and acts as the player through
/// every job, printing what each step changed.
/// </summary>
public static class Program
{
    static void Say(string line) => Console.WriteLine("> " + line);

    public static void Main()
    {
        Say("Garage");
        Garage garage = new Garage();
        // Two frames of 0.05 s; the first sends Start to every new active behaviour before the
        // labels are read.
        Scenes.Run(0.1f);
        Say("partner shown: " + garage.partnerName.text + ", " + garage.partnerAge.text);
        for (int i = 0; i < 3; i++)
        {
            // Invoking the event runs selection.Next, the listener Garage wired; the alpha is read
            // after 8 frames and again after 24 more.
            garage.next.onClick.Invoke();
            Scenes.Run(0.4f);
            Say("next, fading: name alpha " + garage.partnerName.color.a.ToString("0.00"));
            Scenes.Run(1.2f);
            Say("partner shown: " + garage.partnerName.text + ", " + garage.partnerAge.text + ", alpha " + garage.partnerName.color.a.ToString("0.00"));
        }
        garage.previous.onClick.Invoke();
        Scenes.Run(1.6f);
        Say("previous, partner shown: " + garage.partnerName.text);
        // Called directly, not through a button; GetInt gives 0 if the key was never written.
        garage.selection.SelectIt();
        Say("selected; saved index " + PlayerPrefs.GetInt(ConstantIdentifiers.Selected_Partner) + ", environment panel open: " + garage.environmentPanel.activeSelf);

        // The dock was built inactive, so its behaviours get Awake and OnEnable only now, and
        // Start in the next frame.
        garage.dockObject.SetActive(true);
        Scenes.Run(0.5f);
        Say("paint dock opens on " + garage.picker.color + ", picker shows " + garage.picker.GetComponent<UnityEngine.UI.Image>().color);
        // Body and oppositebody are read from materials, the renderer's own copies made on first
        // read, not from sharedMaterials.
        garage.dock.OnChangeCallBack(new Color(0.2f, 0.5f, 1f));
        Say("picked: body " + garage.body.materials[0].color + ", oppositebody " + garage.body.materials[1].color);

        garage.settings.SettingsbuttonClicked();
        Scenes.Run(0.1f);
        garage.settings.SetQualitySettings(2);
        garage.soundSlider.value = 0.4f;
        garage.settings.SoundVolume();
        Say("settings open: " + garage.settings.gameObject.activeSelf + ", quality " + QualitySettings.GetQualityLevel() + ", volume " + AudioListener.volume);
        garage.settings.backButtonClicked();
        Say("settings open: " + garage.settings.gameObject.activeSelf);

        Say("City");
        // Empties the object and pending lists and resets Time.timeScale to 1, so garage
        // behaviours get no more frames and Find no longer sees them; PlayerPrefs is kept.
        Host.Clear();
        City city = new City();
        city.props.ActivateSelectedPartner();
        Scenes.Run(1.2f);
        Say("car wears " + city.body.materials[0].color + ", oppositebody " + city.body.materials[1].color);
        Say("partner in the car: " + city.partner.activeSelf + ", IK left hand at " + city.partner.GetComponent<Animator>().GetIKPosition(AvatarIKGoal.LeftHand)
            + " weight " + city.partner.GetComponent<Animator>().GetIKPositionWeight(AvatarIKGoal.LeftHand));
        Say("tyre turned to " + city.tyre.transform.rotation.x.ToString("0.000") + " (quaternion x), rolling camera on: " + city.rollingCamera.GetComponent<Camera>().enabled
            + ", animator on: " + city.rollingCamera.GetComponent<Animator>().enabled + ", animation camera forward " + city.animationCam.transform.forward);
        city.statusHolder.SetActive(false);
        city.statusHolder.SetActive(true);

        Say("Job: pick & drop");
        city.Accept(city.pickDrop);
        Say("offer read: " + city.title.text + ": " + city.description.text + "; blackout " + city.blackout.activeSelf + ", open jobs: " + city.OpenJobs());
        Scenes.Run(1);
        Say("blackout " + city.blackout.activeSelf + ", help: " + city.help.text + ", arrow forward " + city.arrow.transform.forward);
        PassAll(city, city.pickDropPoints);

        Say("Job: timed checkpoints");
        city.Accept(city.timed);
        Say("offer read: " + city.title.text + ": " + city.description.text + "; car at " + city.car.transform.position + ", barrier " + city.barrier.activeSelf + ", timer shown " + city.time.activeSelf);
        Scenes.Run(1);
        Say("blackout " + city.blackout.activeSelf + ", timer " + city.timerText.text);
        // 200 frames; Timer takes 60 units a second, so unless stopped the display drops by 10
        // seconds, e.g. 03:20 to 03:10.
        Scenes.Run(10);
        Say("timer " + city.timerText.text);
        PassAll(city, city.timedCheckpoints);

        Say("Job: timeless checkpoints");
        city.Accept(city.timeless);
        Say("offer read: " + city.title.text + ": " + city.description.text);
        Scenes.Run(1);
        Say("blackout " + city.blackout.activeSelf + ", timer shown " + city.time.activeSelf);
        PassAll(city, city.timelessCheckpoints);

        Say("Job: car chase");
        city.Accept(city.chase);
        Say("offer read: " + city.title.text + ": " + city.description.text + "; blackout " + city.blackout.activeSelf);
        Scenes.Run(1);
        // Host.Frame scales each frame's delta by Time.timeScale, so Run(15) covers 15 s of game
        // time only at scale 1.
        Say("cut-scene: time scale " + Time.timeScale + ", chase animation " + city.chaseAnim.activeSelf + ", main camera " + city.mainCamera.activeSelf);
        Scenes.Run(15);
        Say("chase: time scale " + Time.timeScale + ", chased car " + city.intelligentCar.activeSelf + ", timer " + city.timerText.text + ", help: " + city.help.text);
        Scenes.Run(3);
        Say("chased car at " + city.intelligentCar.transform.position + ", timer " + city.timerText.text);
        // Stands in for physics contact: the collision names the player's collider.
        city.intelligentCar.SendMessage("OnCollisionEnter", new Collision { collider = city.playerCollider });
        Say("rammed: smoke " + city.smoke.activeSelf + ", mass " + city.intelligentCar.GetComponent<Rigidbody>().mass);
        Scenes.Run(2);
        Say("reward " + city.reward.activeSelf + ", timer shown " + city.time.activeSelf);
        Scenes.Run(2);
        // Find sees only active objects still in the scene, so true means destroyed or
        // deactivated.
        Say("reward " + city.reward.activeSelf + ", chased car gone: " + (GameObject.Find("IntelligentCar") == null) + ", open jobs: " + city.OpenJobs());
    }

    /// <summary>
    /// Passes each checkpoint in array order, 2 frames apart, then reads the reward after 16 and 50
    /// more frames; Pass reaches inactive checkpoints too.
    /// </summary>
    static void PassAll(City city, GameObject[] checkpoints)
    {
        foreach (GameObject checkpoint in checkpoints)
        {
            city.Pass(checkpoint);
            Scenes.Run(0.1f);
            Say("passed " + checkpoint.name + ", arrow forward " + city.arrow.transform.forward);
        }
        Scenes.Run(0.8f);
        Say("done: coins " + city.coins.text + ", reward " + city.reward.activeSelf + ", timer shown " + city.time.activeSelf + ", open jobs: " + city.OpenJobs());
        Scenes.Run(2.5f);
        Say("reward " + city.reward.activeSelf);
    }
}
