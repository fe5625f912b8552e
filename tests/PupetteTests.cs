/*
 * Checks the fighting-mech component, using a new two-mech fight for each test. Each test moves
 * simulated time forward with Fight.Run and makes hits through Engine.Collide or direct calls. It
 * then checks life, energy, animator parameters, puppet weights and the static scorekeeper
 * easy.me. The accessor properties fetch the component from the fight's player or boss on every
 * use, so they always read the live objects. Steps within a test depend on the state left by
 * earlier steps, so reordering them changes the results.
 */
using RootMotion.Demos;
using RootMotion.Dynamics;
using UnityEngine;
using Xunit;

public class PupetteTests
{
    /// <summary>
    /// xUnit creates a new class instance for each Fact, so each test gets a fight of its own.
    /// </summary>
    readonly Fight f = Fight.Build();
    info player => f.player.GetComponent<info>();
    info boss => f.boss.GetComponent<info>();
    Pupette pupette => f.player.GetComponent<Pupette>();
    PuppetMaster master => f.player.GetComponent<PuppetMaster>();

    /// <summary>
    /// Resetting fast.onetime first lets each call count as a new attack; the bare Engine.Collide
    /// in the second test skips this reset.
    /// </summary>
    void Strike(GameObject attacker, GameObject target)
    {
        attacker.GetComponent<info>().fast.onetime = false;
        Engine.Collide(f.hand(attacker), target, new Vector3(0f, 0f, 3f), Vector3.zero);
    }

    [Fact]
    public void Start_sets_up_the_mech_then_regen_slows_and_stops()
    {
        // Life is still 0 after 0.1 s; the setup values appear only after the longer run that
        // follows.
        Fight.Run(0.1f);
        Assert.Equal(0f, player.life);
        Fight.Run(1.1f);
        Assert.Equal(new[] { 1000f, 1000f, 100f, 1f }, new[] { player.life, player.max_life, player.Energie, player.pow_atk });
        Assert.Same(boss, pupette.target);
        Assert.Same(player, f.boss.GetComponent<Pupette>().target);
        Assert.True(f.boss.GetComponent<Pupette>().bot && !pupette.bot && f.boss.GetComponent<MecaBot>().enabled);
        Assert.NotEqual(0f, boss.meca.GetFloat("Horizontal"));
        // Ticks of +1 life: every 0.25 s, then 0.5 s, then 0.75 s, none after 30 s.
        foreach ((float from, float to, float ticks) in new[] { (2f, 4f, 8f), (12f, 14f, 4f), (22f, 25f, 4f), (31f, 34f, 0f) })
        {
            // Run takes a duration, so subtracting Engine.time moves the clock to each window's
            // absolute start; pinning life to 100 keeps earlier regen out of the count. For
            // example, 2 s at one tick per 0.25 s gives 8, and 3 s at one tick per 0.75 s gives 4.
            Fight.Run(from - Engine.time);
            player.life = 100f;
            Fight.Run(to - from);
            Assert.Equal(100f + ticks, player.life);
        }
    }

    [Fact]
    public void Hits_score_once_an_attack_on_an_open_opponent_and_the_fifth_knocks_down()
    {
        Fight.Run(0.5f);
        // Without fast.atk set, a hit scores nothing, as checked further down.
        player.fast.atk = true;
        int knockdowns = 0;
        for (int i = 0; i < 5; i++)
        {
            // Clearing dead each round means the knockdown count sees only this round's hit.
            boss.meca.SetBool("dead", false);
            float life = boss.life;
            Strike(f.player, f.boss);
            Assert.InRange(life - boss.life, 18f, 33f);
            knockdowns += boss.meca.GetBool("dead") ? 1 : 0;
            life = boss.life;
            // Scored already, then still invulnerable: no more damage.
            Engine.Collide(f.hand(f.player), f.boss, new Vector3(0f, 0f, 3f), Vector3.zero);
            Strike(f.player, f.boss);
            Assert.True(boss.invu);
            Assert.Equal(life, boss.life);
            // Waiting 0.35 s lets the last hit's invulnerability run out before the next round
            // lands.
            Fight.Run(0.35f);
        }
        Assert.Equal(1, knockdowns);
        // Five scoring hits give combo 5; the score is the total damage with its fraction cut off
        // by the int cast.
        Assert.Equal(5, easy.me.combo);
        Assert.Equal((int)easy.me.dmg, easy.me.score);

        // Touching its own mech, or not attacking: nothing.
        Strike(f.player, f.player);
        player.fast.atk = false;
        Strike(f.player, f.boss);
        Assert.Equal(5, easy.me.combo);
        boss.fast.atk = true;
        // A hit taken by the player resets its combo to 0 and costs it life.
        Strike(f.boss, f.player);
        Assert.Equal(0, easy.me.combo);
        Assert.True(player.life < 1000f);

        player.fast.atk = true;
        // With 1 life left, the next scoring hit kills the boss and finishes the match; youwin is
        // set only after a further 0.05 s.
        boss.life = 1f;
        Fight.Run(0.35f);
        Strike(f.player, f.boss);
        Assert.True(boss.dead && easy.me.isfinish);
        Fight.Run(0.05f);
        Assert.True(easy.me.youwin);
    }

    [Fact]
    public void Hithere_costs_life_and_raises_the_weights_half_a_second_later()
    {
        Fight.Run(0.5f);
        master.pinWeight = master.muscleWeight = 0.5f;
        // Calls hithere directly with a hand-made collision against the boss, rising at speed 4,
        // instead of going through Engine.Collide.
        Collision c = new Collision { gameObject = f.boss, relativeVelocity = new Vector3(0f, 4f, 0f), contacts = new[] { new ContactPoint() } };
        pupette.hithere(c, f.hand(f.player).GetComponent<MuscleCollisionBroadcaster>());
        // The impact speed of 4 is the life lost (1000 to 996), the damage and the score, and it
        // starts a combo of 1.
        Assert.Equal(new[] { 996f, 4f, 4f, 1f }, new[] { player.life, easy.me.dmg, easy.me.score, easy.me.combo });
        Fight.Run(0.6f);
        // After 0.6 s both weights have risen from 0.5 to 0.515, checked to four decimal places.
        Assert.Equal(0.515f, master.pinWeight, 4);
        Assert.Equal(0.515f, master.muscleWeight, 4);
        f.boss.GetComponent<Pupette>().hithere(c, f.hand(f.boss).GetComponent<MuscleCollisionBroadcaster>());
        Assert.Equal(0, easy.me.combo);
    }

    [Fact]
    public void Attacks_set_ido_spend_energy_and_pick_an_action()
    {
        Fight.Run(0.5f);
        // send_int(4) costs 5 energy (100 to 95) and sets the animator's action to one of 0 to 3.
        pupette.send_int(4);
        Assert.Equal(4, pupette.ido);
        Assert.Equal(95f, player.Energie);
        Assert.Contains(player.meca.GetFloat("action"), new[] { 0f, 1f, 2f, 3f });
        string[] names = { "atka", "atkb", "atkc", "atkd", "atke", "atkf", "atkg", "atkh", "atkz" };
        // atka to atkc give 1 to 3, and atkd to atkh skip 4 and give 5 to 9; after atkz, ido is
        // still 9.
        int[] ido = { 1, 2, 3, 5, 6, 7, 8, 9, 9 };
        for (int i = 0; i < names.Length; i++)
        {
            pupette.use_by_name(names[i]);
            Assert.Equal(ido[i], pupette.ido);
        }
    }

    [Fact]
    public void The_players_keyboard_and_touch_axes_drive_its_animator()
    {
        Input.axes["Horizontal"] = 0.5f;
        ETCInput.axes["Horizontal"] = 0.25f;
        ETCInput.axes["Vertical"] = -1f;
        Fight.Run(0.1f);
        // Keyboard and touch Horizontal add up, 0.5 + 0.25 = 0.75; Vertical is -1 from touch
        // alone, since no keyboard Vertical is set.
        Assert.Equal(0.75f, player.meca.GetFloat("Horizontal"));
        Assert.Equal(-1f, player.meca.GetFloat("Vertical"));
    }

    [Fact]
    public void Balance_events_and_master_setup()
    {
        Fight.Run(0.5f);
        BehaviourPuppet puppet = f.player.GetComponent<BehaviourPuppet>();
        master.pinWeight = master.muscleWeight = 0.2f;
        // Losing balance drives both weights from 0.2 up to 1.
        puppet.onLoseBalance.unityEvent.Invoke();
        Assert.Equal(new[] { 1f, 1f }, new[] { master.pinWeight, master.muscleWeight });
        // Regaining balance and getting up from prone each clear the animator's dead flag.
        foreach (PuppetEvent up in new[] { puppet.onRegainBalance, puppet.onGetUpProne })
        {
            player.meca.SetBool("dead", true);
            up.unityEvent.Invoke();
            Assert.False(player.meca.GetBool("dead"));
        }
        master.pinWeight = master.muscleWeight = 0.2f;
        // Push_Here restores both weights from 0.2 to 1, and Setup_Master sets tt and the master's
        // spring, damper, falloff, blend time and solver iterations.
        pupette.Push_Here();
        pupette.Setup_Master();
        Assert.Equal(new[] { 1f, 1f, 0.88f, 75f, 50f, 5f, 0.3f, 12f },
            new[] { master.pinWeight, master.muscleWeight, pupette.tt, master.muscleSpring, master.muscleDamper, master.pinDistanceFalloff, master.blendTime, master.solverIterationCount });
    }

    [Fact]
    public void Check_drops_a_new_pickup_only_without_a_melee_prop()
    {
        Fight.Run(0.5f);
        f.player.transform.position = new Vector3(1f, 0f, 2f);
        pupette.check();
        GameObject first = pupette.gg;
        // The second check removes the first pickup and drops a new one at the player. The
        // overloaded == reports the removed object as null once the 0.05 s run has passed.
        pupette.check();
        Fight.Run(0.05f);
        Assert.True(first == null);
        SceneTests.Near(f.player.transform.position, pupette.gg.transform.position);
        first = pupette.gg;
        // Once the player's hand holds a PropMelee, check leaves the current pickup in place.
        f.hand(f.player).AddComponent<PropMelee>();
        pupette.check();
        Assert.Same(first, pupette.gg);
    }

    [Fact]
    public void A_strong_impulse_from_a_mech_holds_iswaiting_for_wait_seconds()
    {
        Fight.Run(0.5f);
        // An impulse of 50 along x does not start waiting but 150 does, and the wait is over
        // within 0.15 s.
        Engine.Collide(f.hand(f.player), f.hand(f.boss), new Vector3(50f, 0f, 0f), Vector3.zero);
        Assert.False(pupette.iswaiting);
        Engine.Collide(f.hand(f.player), f.hand(f.boss), new Vector3(150f, 0f, 0f), Vector3.zero);
        Assert.True(pupette.iswaiting);
        Fight.Run(0.15f);
        Assert.False(pupette.iswaiting);
    }
}
