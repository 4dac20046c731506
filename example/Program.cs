// The host's part: makes the objects of the level selection and level 6 as their scenes would, presses
// the buttons, plays frames and reports the contacts that physics would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public class Level
    {
        public ExcavatorControls Controls;
        public ExcavatorModules Modules;
        public StoneCollision[] Stones;
        public TruckInventory Bed;
        public ParkingCollision Parking;
        public PlayerSwitcher Switcher;
    }

    /// <summary>
    /// Hangs the object under parent, or at the root when parent is null. The stub stamps each
    /// object with the active scene, so objects made after a LoadScene go when the next scene
    /// loads.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, int layer = 0, string tag = "Untagged")
    {
        var made = new GameObject(name) { layer = layer, tag = tag };
        made.transform.SetParent(parent?.transform);
        return made;
    }

    public static T Add<T>(string name, GameObject parent = null, int layer = 0) where T : Component, new() =>
        Make(name, parent, layer).AddComponent<T>();

    /// <summary>
    /// Loads the scene first, which removes the previous scene's objects and makes the menu's own
    /// objects belong to LevelSelection.
    /// </summary>
    public static GSF_LevelSelection LevelSelection()
    {
        SceneManager.LoadScene(Scenes.LevelSelection.ToString());
        var menu = Add<GSF_LevelSelection>("Level Selection");
        menu.firstLevels = Make("Levels 1 to 4");
        menu.secondLevels = Make("Levels 5 to 8");
        // Only the first page shows at start; the tests expect NextBtn to swap the pages.
        menu.secondLevels.SetActive(false);
        menu.btnPrevious = Add<Button>("Previous").gameObject;
        menu.btnNext = Add<Button>("Next").gameObject;
        menu.LoadingScreen = Make("Loading Screen");
        menu.FillBar = Add<Slider>("Fill Bar");
        for (int i = 1; i <= 8; i++)
            menu.LevelButtons.Add(Add<Button>("Level " + i));
        menu.Locked = true;
        menu.PreviousScene = Scenes.MainMenu;
        menu.NextScene = Scenes.Gameplay;
        return menu;
    }

    /// <summary>
    /// Transforms chain Excavator, Body, Arm, Elbow, so a joint carries the parts below it; each
    /// tuple sets a joint's minimum, maximum and speed.
    /// </summary>
    public static Level Level6()
    {
        var level = new Level();
        var excavator = Add<RCC_CarControllerV3>("Excavator");
        excavator.canControl = true;
        var controls = level.Controls = Add<ExcavatorControls>("Excavator Controls");
        controls.Body_T = Make("Body", excavator.gameObject).transform;
        controls.Arm_T = Make("Arm", controls.Body_T.gameObject).transform;
        controls.Elbow_T = Make("Elbow", controls.Arm_T.gameObject).transform;
        (controls.minBody, controls.maxBody, controls.Body_Speed) = (-90, 90, 1);
        (controls.minArm, controls.maxArm, controls.Arm_Speed) = (-20, 40, 2);
        (controls.minElbow, controls.maxElbow, controls.Elbow_Speed) = (-30, 30, 2);
        controls.Body_Slider = Add<Slider>("Body Slider", controls.gameObject);
        controls.Arm_Slider = Add<Slider>("Arm Slider", controls.gameObject);
        controls.Elbow_Slider = Add<Slider>("Elbow Slider", controls.gameObject);
        // The tests expect slider 0 on Body to turn it by -1 a frame at speed 1, and slider 1 on
        // Arm by +2 a frame at speed 2.
        controls.Body_Slider.value = controls.Arm_Slider.value = controls.Elbow_Slider.value = 0.5f;
        controls.MechanicalMove = controls.gameObject.AddComponent<AudioSource>();

        var modules = level.Modules = excavator.gameObject.AddComponent<ExcavatorModules>();
        (modules.Hand, modules.HandControls) = (Make("Hand", excavator.gameObject), Make("Hand Controls"));
        (modules.Claw, modules.ClawControls) = (Make("Claw", excavator.gameObject), Make("Claw Controls"));
        (modules.Cutter, modules.CutterControls) = (Make("Cutter", excavator.gameObject), Make("Cutter Controls"));
        (modules.Drill, modules.DrillControls) = (Make("Drill", excavator.gameObject), Make("Drill Controls"));

        var switcher = level.Switcher = Add<PlayerSwitcher>("Player Switcher");
        switcher.Excavator = excavator;
        switcher.ExcavatorControls = controls.gameObject;
        switcher.Trucks = new RCC_CarControllerV3[2];
        switcher.TruckObj = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            switcher.Trucks[i] = Add<RCC_CarControllerV3>("Truck " + i);
            switcher.TruckObj[i] = switcher.Trucks[i].gameObject;
            switcher.TruckObj[i].AddComponent<Rigidbody>().isKinematic = true;
            // The collider sits on a child on layer 20, so callers reach it with
            // GetComponentInChildren.
            Add<Collider>("Truck " + i + " Body", switcher.TruckObj[i], 20);
        }
        // Tagged for FindGameObjectWithTag; the tests expect SwitchPlayer to enable the follow
        // camera and disable the orbit one.
        var camera = Make("Main Camera", null, 0, "Camera");
        camera.AddComponent<RCC_Camera>().enabled = false;
        camera.AddComponent<RCC_CameraOrbit>().target = excavator.transform;
        Make("MiniMap", null, 0, "MiniMap").AddComponent<bl_MiniMap>().m_Target = excavator.gameObject;

        level.Bed = Add<TruckInventory>("Truck Bed", null, 18);
        level.Parking = Add<ParkingCollision>("Parking");
        // The tests expect each zone's HUD marker and minimap icon to be hidden once its task is
        // done.
        foreach (var zone in new Component[] { level.Bed, level.Parking })
        {
            zone.gameObject.AddComponent<Collider>();
            zone.gameObject.AddComponent<bl_Hud>();
            zone.gameObject.AddComponent<bl_MiniMapItem>();
        }
        level.Parking.player = switcher;
        level.Stones = new StoneCollision[2];
        for (int i = 0; i < 2; i++)
        {
            // The child SpriteRenderer is what the tests read back as the stone's Icon.
            level.Stones[i] = Add<StoneCollision>("Stone " + i);
            level.Stones[i].gameObject.tag = "Stone";
            level.Stones[i].player = switcher;
            Add<SpriteRenderer>("Stone " + i + " Icon", level.Stones[i].gameObject);
        }
        return level;
    }

    // Reports the body staying in the zone every frame for that much game time.
    public static void Stay(Component body, Component zone, float seconds)
    {
        // end is fixed once, and each pass sends the message before playing a frame: at 0.02 s a
        // frame, 3.6 s gives about 180 messages. Time advances only while timeScale is above 0.
        for (float end = Time.time + seconds; Time.time < end; Engine.Frame())
            body.gameObject.SendMessage("OnTriggerStay", zone);
    }

    // What each vehicle that can be driven is called.
    static string Driven(PlayerSwitcher switcher) =>
        string.Join(", ", switcher.Trucks.Append(switcher.Excavator).Where(v => v.canControl).Select(v => v.gameObject.name));

    static void Main()
    {
        // Saved before the menu's first frame; the tests expect the saved count to set how many
        // level buttons are usable, here six.
        PlayerPrefs.SetInt("Level", 6);
        var menu = LevelSelection();
        Engine.Frame();
        Console.WriteLine("Usable level buttons: " + string.Join(" ", menu.LevelButtons.Where(b => b.interactable).Select(b => b.gameObject.name)));

        menu.NextBtn();
        menu.PlayLevel(6);
        // The stub raises load progress by 0.3 a frame up to 0.9 and activates Gameplay one frame
        // later; this loop prints the bar until then.
        while (SceneManager.GetActiveScene().name != Scenes.Gameplay.ToString())
        {
            Engine.Frame();
            Console.WriteLine("Loading bar: " + menu.FillBar.value);
        }

        // Built once Gameplay is active, so these objects belong to it and the menu's objects are
        // gone.
        var level = Level6();
        // This frame lets the modules turn on the level's tool, as the tests expect after one
        // frame.
        Engine.Frame();
        Console.WriteLine("Tool on: " + string.Join(", ", new[] { level.Modules.Hand, level.Modules.Claw, level.Modules.Cutter, level.Modules.Drill }.Where(t => t.activeSelf).Select(t => t.name)));

        // At the Arm rate the tests expect, 2 a frame, 10 frames give 20 degrees, inside the 40
        // maximum.
        level.Controls.Arm_Slider.value = 1;
        for (int i = 0; i < 10; i++) Engine.Frame();
        Console.WriteLine($"Arm angle: {level.Controls.Arm_T.localEulerAngles.x}, sound playing: {level.Controls.MechanicalMove.isPlaying}");
        level.Controls.Arm_Slider.value = 0.5f;

        var bed = level.Bed.gameObject.GetComponent<Collider>();
        // Each stone is retagged StoneDone and held in the bed; in the tests 3.4 s left the task
        // count at 0 and 3.6 s completed it.
        foreach (var stone in level.Stones)
        {
            stone.gameObject.tag = "StoneDone";
            Stay(stone, bed, 3.6f);
        }
        var camera = GameObject.FindGameObjectWithTag("Camera").GetComponent<RCC_Camera>();
        Console.WriteLine($"Tasks: {GameManager.Instance.Objectives}, truck bed hidden: {!level.Bed.gameObject.activeSelf}, driven: {Driven(level.Switcher)}, camera follows: {camera.playerCar?.name}");

        // The child collider is reported, as physics would report the truck's body; the tests
        // expect this to finish the task and pass control to truck 1.
        level.Parking.gameObject.SendMessage("OnTriggerEnter", level.Switcher.Trucks[0].gameObject.GetComponentInChildren<Collider>());
        Console.WriteLine($"Tasks: {GameManager.Instance.Objectives}, truck 0 drivable: {level.Switcher.Trucks[0].canControl}, driven: {Driven(level.Switcher)}, parking on: {level.Parking.gameObject.activeSelf}");
    }
}
