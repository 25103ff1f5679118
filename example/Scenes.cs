/*
 * Builds each scene's objects when Engine.Load passes its name; an unknown name builds nothing.
 * Make creates objects, and Wire then fills every public field still null with a new object,
 * component or blank texture. Because of this, fields given values before Wire keep them, and code
 * that needs a wired field must run after Wire. BuildMain sets up the driving scene around the
 * camera's playarea. It builds four cars through Car, each with its own debris prefabs made
 * outside the scene.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the scene files would hold: each scene's objects, the inspector links between them, blank
/// textures named after their field, and prefabs kept out of the scene.
/// </summary>
public static class Scenes
{
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Splash":
                Wire(Make("forSound").AddComponent<BGSound>());
                Make("Add").AddComponent<GoogleMobileAdsDemoScript>();
                Splash menu = Make("Menu").AddComponent<Splash>();
                // Set before Wire, which fills only null fields.
                menu.MusicT = new[] { Blank("MusicT0"), Blank("MusicT1") };
                Wire(menu);
                // control exists only once Wire has made it, so this must follow Wire.
                menu.control.gameObject.AddComponent<S_Controller>();
                break;
            case "ChooseLevel":
                choosecar chooser = Make("ChooseCar").AddComponent<choosecar>();
                // Four objects, Truck0 to Truck3, each with a CarRotation; set before Wire so it
                // leaves them.
                chooser.GOList = Enumerable.Range(0, 4).Select(i => Make("Truck" + i).AddComponent<CarRotation>().gameObject).ToArray();
                Wire(chooser);
                break;
            case "Loading":
                Wire(Make("Loading").AddComponent<Loading>());
                break;
            case "Main":
                BuildMain();
                break;
        }
    }

    static void BuildMain()
    {
        // BTScale's parentsize casts this transform, which needs the RectTransform that rect
        // gives.
        GameObject hud = Make("HUD", null, true);
        ((RectTransform)hud.transform).sizeDelta = new Vector2(1280, 720);
        GameObject camera = Make("MainCamera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        CamHandle chase = camera.AddComponent<CamHandle>();
        playarea play = camera.AddComponent<playarea>();
        play.TimeS = 120;
        // Passing the HUD puts play's wired UI objects (steer, the buttons, Joystick) under it.
        Wire(play, hud.transform);
        camera.AddComponent<SteeringWheel>();
        // SteeringWheel counts a press as holding the wheel within 100 of (200, 150) on each axis:
        // (250, 200) holds it, (350, 150) does not.
        play.steer.transform.position = new Vector3(200, 150, 0);
        play.steer.rectTransform.sizeDelta = new Vector2(200, 200);
        foreach (Button button in new[] { play.pause123, play.gas123, play.brack123, play.setting123, play.gearing123 })
        {
            BTScale scale = button.gameObject.AddComponent<BTScale>();
            scale.parentsize = (RectTransform)hud.transform;
            scale.realwidth = scale.realheight = 100;
        }
        // One knob, shared by all four cars as their JoyObject.
        Transform knob = Make("Knob", play.Joystick.transform, true).transform;
        RawImage planeButton = Make("PlaneButton", hud.transform, true).AddComponent<RawImage>();
        chase.UserCar = Enumerable.Range(0, 4).Select(i => Car("Car" + i, knob, planeButton)).ToArray();

        FolowCam follow = Make("FollowCamera").AddComponent<FolowCam>();
        follow.gameObject.AddComponent<Camera>();
        // The follow camera tracks only the first car.
        follow.car = chase.UserCar[0].transform;
        follow.distance = new Vector3(0, 3, -8);
        follow.positiondamping = follow.rotationdamping = 2;
        for (int i = 0; i < 4; i++)
        {
            GameObject tile = Make("Tile" + i, null, false, "CITY");
            // Tiles lie on a two-by-two grid: i=1 is at x 312, i=2 at z 333, and i=3 at (312, 0,
            // 333).
            tile.transform.position = new Vector3(i % 2 * 312, 0, i / 2 * 333);
            tile.AddComponent<MapSet>().CAR = chase.UserCar[0];
        }
        // Make checks the tag only for null, so "Untagged" still gives this object a collider.
        GameObject point = Make("CheckPoint", null, false, "Untagged");
        point.transform.position = new Vector3(0, 0, 50);
        point.AddComponent<CheckPointScript>();
        Make("SkidMark").AddComponent<destroytimeskid>().destryAfter = 5;
        Make("Bomb").AddComponent<DestroyBom>();
    }

    static GameObject Car(string name, Transform knob, RawImage planeButton)
    {
        // The UserCar tag gives the car a collider, and the Rigidbody makes Host.Body route hits
        // on its doors, hood and wings to the car's scripts.
        GameObject car = Make(name, null, false, "UserCar");
        car.AddComponent<Rigidbody>();
        // The default clip, which Animation.Play() with no name plays.
        car.AddComponent<Animation>().clip = "Take 001";
        DriveMe drive = car.AddComponent<DriveMe>();
        drive.JoyObject = knob;
        drive.planeimg = planeButton;
        drive.particle = new[] { Make("Particles", car.transform) };
        // Wire makes the four wheel colliders as children named after their fields, so the meshes
        // become, for example, FrontLeftWheelMesh.
        Wire(drive);
        foreach (WheelCollider wheel in new[] { drive.FrontLeftWheel, drive.FrontRightWheel, drive.RearLeftWheel, drive.RearRightWheel })
        {
            Make(wheel.name + "Mesh", car.transform).AddComponent<WheelAlignment>().correspondingCollider = wheel;
        }

        HeadParent head = car.AddComponent<HeadParent>();
        head.DoorLeft = Make("DoorLeft", car.transform).AddComponent<ConfigurableJoint>().gameObject;
        head.DoorRight = Make("DoorRight", car.transform).AddComponent<ConfigurableJoint>().gameObject;
        // Each car gets its own prefab outside the scene; its Rigidbody is kinematic and
        // gravity-free.
        GameObject hoodDebris = Engine.Prefab("HoodDebris");
        Rigidbody fall = hoodDebris.AddComponent<Rigidbody>();
        fall.useGravity = false;
        fall.isKinematic = true;
        hoodDebris.AddComponent<Anim>();
        Make("Hood", car.transform, false, "Untagged").AddComponent<ChildDestroy>().MyPrefab = hoodDebris;

        GameObject wingDebris = Engine.Prefab("WingDebris");
        // MainWing gets Imain 1 and SideWing 0; both share one wing prefab, and the FAN tag gives
        // each a collider.
        car.AddComponent<CarDamage2>().Wings = new[] { "MainWing", "SideWing" }.Select((wingName, i) =>
        {
            Fan wing = Make(wingName, car.transform, false, "FAN").AddComponent<Fan>();
            wing.DM = drive;
            wing.Imain = i == 0 ? 1 : 0;
            wing.Wings = wingDebris;
            return wing.gameObject;
        }).ToArray();
        return car;
    }

    /// <summary>
    /// An object in the scene; a tag other than Untagged gives it a collider too.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool rect = false, string tag = null)
    {
        GameObject o = new GameObject(name);
        if (rect)
        {
            // Added before parenting so the object is a UI object from the start.
            o.AddComponent<RectTransform>();
        }
        o.transform.SetParent(parent);
        if (tag != null)
        {
            o.tag = tag;
            // Any non-null tag adds a collider.
            o.AddComponent<Collider>();
        }
        return o;
    }

    static Texture Blank(string name) => new Texture { name = name };

    /// <summary>
    /// Fills each unset public field as the scene file would: a blank texture for a texture, a new
    /// object named after the field for an object or an engine component (under the given parent,
    /// else under the component's own object).
    /// </summary>
    static void Wire(Component component, Transform parent = null)
    {
        // Only instance fields still null are filled, so value types and fields set earlier are
        // skipped.
        foreach (FieldInfo field in component.GetType().GetFields().Where(f => !f.IsStatic && f.GetValue(component) is null))
        {
            Type type = field.FieldType;
            // UI types get RectTransform objects.
            bool ui = type.Namespace == "UnityEngine.UI" || type == typeof(Canvas);
            if (type == typeof(Texture))
            {
                field.SetValue(component, Blank(field.Name));
            }
            else if (type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !typeof(MonoBehaviour).IsAssignableFrom(type)))
            {
                GameObject o = Make(field.Name, parent ?? component.transform, ui);
                // Calls AddComponent for the field's type, so the field holds the new component
                // rather than the object.
                field.SetValue(component, type == typeof(GameObject) ? o : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(o, null));
                if (type == typeof(Button))
                {
                    // A wired button also gets an Image on the same object.
                    o.AddComponent<Image>();
                }
            }
        }
    }
}
