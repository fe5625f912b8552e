/*
 * Tests the scene-building components one at a time: Applycar's car assembly,
 * AnimationClipOverrides' controller swap, MagicFix's snap to the ground, OnDead's physics, and
 * the boss turning toward the player. Each test except the last clears the engine scene and builds
 * its objects by hand with Node, Garage or Fix. The last test builds a fight instead.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in engine keeps its scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTests
{
    /// <summary>
    /// Compares by straight-line distance under 0.001, so float rounding from rotations and scales
    /// does not fail a test.
    /// </summary>
    internal static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"expected {expected}, got {actual}");

    /// <summary>
    /// Setting the parent before the position makes the given offset relative to the parent; a null
    /// parent leaves the object at the root.
    /// </summary>
    static GameObject Node(string name, GameObject parent, float x, float y, float z)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    // The car prefab's suspensions end in tires; each body has its four wheels.
    static Applycar Garage(params string[] bodies)
    {
        // Clearing first keeps objects from earlier tests, such as tagged cars, out of the counts.
        Engine.Clear();
        Applycar a = new GameObject("Garage").AddComponent<Applycar>();
        a.car = Node("Car", null, 9f, 0f, 0f);
        a.car.tag = "Car";
        Node("body", a.car, 0f, 1f, 0f);
        foreach (string s in new[] { "FL", "RR", "FR", "RL" })
            Node("tire", Node("rim", Node("wheel", Node("suspension" + s, a.car, 0f, 0f, 0f), 0f, 0f, 0f), 0f, 0f, 0f), 0f, 0.5f, 0f);
        // Bodies sit at z = 20, away from the car at x = 9, so a wrong placement shows up in the
        // positions.
        a.bodys = System.Array.ConvertAll(bodies, b => Node(b, null, 0f, 0f, 20f));
        foreach (GameObject b in a.bodys)
        {
            // The wheel markers sit at the body's four corners, under the names the sroue_ fields
            // look up.
            Node("wFL", b, -1f, 0f, 1f);
            Node("wRR", b, 1f, 0f, -1f);
            Node("wFR", b, 1f, 0f, 1f);
            Node("wRL", b, -1f, 0f, -1f);
        }
        a.body = a.bodys[0];
        a.sroue_Bd = "wFL"; a.sroue_Bg = "wRR"; a.sroue_Ad = "wFR"; a.sroue_Ag = "wRL";
        // The offset, turn and scale applied to the body and its wheels, plus the wheel turn vA,
        // are what the assertions below check.
        a.vv = new Vector3(0f, 0.5f, 0f); a.vr = new Vector3(0f, 90f, 0f); a.vs = new Vector3(2f, 2f, 2f);
        a.vA = new Vector3(0f, 0f, 90f);
        return a;
    }

    [Fact]
    public void Applycar_builds_the_car_around_the_body()
    {
        Applycar a = Garage("Truck");
        a.one();
        Transform car = a.roue_Bd.transform.root;
        Assert.Equal("Truck", car.name);
        Near(a.vv, car.Find("body/Truck").localPosition);
        // The body's wheels, turned by vr and scaled by vs, stood at (2, 1.5, 2) and (-2, 1.5, 2) from the car.
        Near(new Vector3(11f, 1.5f, 2f), car.Find("suspensionFL").position);
        Near(new Vector3(7f, 1.5f, 2f), car.Find("suspensionRL").position);
        Transform wheel = a.roue_Bd.transform.Find("wFL");
        Near(a.roue_Bd.transform.position, wheel.position);
        // vA's 90 degree turn about z takes the default up (0, 1, 0) to (-1, 0, 0).
        Near(new Vector3(-1f, 0f, 0f), wheel.up);
        // Each marker is moved under the tire chain of its matching suspension.
        Assert.NotNull(car.Find("suspensionRR/wheel/rim/tire/wRR"));

        a = Garage("Truck", "Van");
        // Two bodies leave three Car-tagged objects, the garage's own car included, and roue_Bd
        // ends on the car built for the last body.
        a.all();
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Car").Length);
        Assert.Equal("Van", a.roue_Bd.transform.root.name);
        // A wheel name with no matching child makes one throw.
        a.sroue_Ag = "wXX";
        Assert.Throws<System.NullReferenceException>(() => a.one());
    }

    [Fact]
    public void ClipOverrides_put_an_override_controller_over_the_old_one()
    {
        Engine.Clear();
        GameObject g = new GameObject("Mech");
        Animator animator = g.AddComponent<Animator>();
        RuntimeAnimatorController old = new RuntimeAnimatorController();
        animator.runtimeAnimatorController = old;
        AnimationClipOverrides o = g.AddComponent<AnimationClipOverrides>();
        // The clip list as the inspector fills it.
        System.Type t = typeof(AnimationClipOverrides).GetNestedType("AnimationClipOverride", BindingFlags.NonPublic);
        object entry = System.Activator.CreateInstance(t);
        AnimationClip clip = new AnimationClip();
        t.GetField("clipNamed").SetValue(entry, "atk");
        t.GetField("overrideWith").SetValue(entry, clip);
        System.Array list = System.Array.CreateInstance(t, 1);
        list.SetValue(entry, 0);
        typeof(AnimationClipOverrides).GetField("clipOverrides", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, list);

        o.Init(animator);

        // Init puts in an override controller that keeps the old controller as its base and
        // returns the new clip for atk.
        AnimatorOverrideController c = Assert.IsType<AnimatorOverrideController>(animator.runtimeAnimatorController);
        Assert.Same(old, c.runtimeAnimatorController);
        Assert.Same(clip, c["atk"]);
    }

    [Fact]
    public void MagicFix_rests_on_the_masked_surface_below_by_off()
    {
        Engine.Clear();
        GameObject ground = new GameObject("Ground") { layer = 8 };
        ground.transform.rotation = Quaternion.Euler(0f, 0f, 30f);
        BoxCollider box = ground.AddComponent<BoxCollider>();
        box.size = new Vector3(10f, 1f, 10f);
        // The roof lies between the tower and the ground, but layer 9 is outside the build mask,
        // so it is passed over.
        GameObject roof = new GameObject("Roof") { layer = 9 };
        roof.transform.position = new Vector3(0f, 3f, 0f);
        roof.AddComponent<BoxCollider>();

        MagicFix on = Fix(new Vector3(0f, 5f, 0f));
        // At x = 20 the tower is beyond the 10-wide ground, finds nothing below, and keeps its
        // position.
        MagicFix off = Fix(new Vector3(20f, 5f, 0f));

        // The top face, tilted 30 degrees, meets the vertical through the origin at 0.5 / cos 30.
        Vector3 normal = new Vector3(-0.5f, 0.8660254f, 0f);
        Near(normal, on.transform.up);
        // The tower is moved off units back along the surface normal from the hit point.
        Near(new Vector3(0f, 0.5773503f, 0f) - normal * on.off, on.transform.position);
        Near(new Vector3(20f, 5f, 0f), off.transform.position);
    }

    static MagicFix Fix(Vector3 at)
    {
        GameObject g = new GameObject("Tower");
        g.transform.position = at;
        // Adding the component while the object is inactive lets the mask be set before its
        // activation callbacks run.
        g.SetActive(false);
        MagicFix f = g.AddComponent<MagicFix>();
        f.canBuildLayers = new LayerMask { value = 1 << 8 };
        g.SetActive(true);
        return f;
    }

    [Fact]
    public void OnDead_gives_the_part_physics()
    {
        Engine.Clear();
        OnDead d = new GameObject("Arm").AddComponent<OnDead>();
        d.Set_dead();
        Assert.NotNull(d.GetComponent<Rigidbody>());
        Assert.NotNull(d.GetComponent<BoxCollider>());
    }

    [Fact]
    public void LookAt_turns_the_boss_about_the_vertical_toward_the_player()
    {
        Fight f = Fight.Build();
        f.player.transform.position = new Vector3(5f, 3f, 5f);
        Fight.Run(0.1f);
        // The player is 3 units higher, yet the boss's forward stays level, so it turns only about
        // the vertical.
        Near(new Vector3(1f, 0f, 0f), f.boss.transform.forward);
    }
}
