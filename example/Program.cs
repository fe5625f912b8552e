// The host's part: builds the fight scene in code as the editor would hold it, runs frames through the
// stand-in loop, lets the player touch the boss and land a hit, and prints what came of it.
using System;
using System.Collections.Generic;
using RootMotion.Demos;
using RootMotion.Dynamics;
using UnityEngine;

public class Fight
{
    public GameObject game, car, player, boss;
    public GameObject[] panels = new GameObject[5];

    public static Fight Build()
    {
        Engine.Clear();
        Fight f = new Fight { game = new GameObject("Game"), car = new GameObject("Car") };
        easy e = f.game.AddComponent<easy>();
        f.game.AddComponent<Menu>();
        Sonman son = f.game.AddComponent<Sonman>();
        son.boost = f.game.AddComponent<AudioSource>();
        son.sons = new[] { new AudioClip { name = "sonhit" } };
        LinkUi ui = f.game.AddComponent<LinkUi>();
        ui.all = new List<GameObject>();
        ui.masque = new List<LinkUi.control>();
        for (int i = 0; i < f.panels.Length; i++)
            ui.masque.Add(new LinkUi.control { list = new List<GameObject> { (f.panels[i] = new GameObject("Panel" + i)) } });
        e.super_obj = new[] { new GameObject("HitFx") };
        e.PickObj = new GameObject("Pickup");
        f.player = Mech("Perso", "Player", Vector3.zero);
        f.player.AddComponent<MyPlayer>();
        f.boss = Mech("Boss", "GameController", new Vector3(0f, 0f, 5f));
        f.boss.AddComponent<MecaBot>().enabled = false;
        f.boss.AddComponent<LookAt>();
        e.iam = f.player;
        e.car = f.car;
        e.scriptplayer = f.player.GetComponent<info>();
        e.scriptboss = f.boss.GetComponent<info>();
        return f;
    }

    // A mech: its data, attack state, animator, puppet and Pupette, and a hand, the muscle that lands hits.
    static GameObject Mech(string name, string tag, Vector3 position)
    {
        GameObject m = new GameObject(name) { tag = tag };
        m.transform.position = position;
        m.AddComponent<BoxCollider>();
        info i = m.AddComponent<info>();
        i.fast = m.AddComponent<Basic_anim>();
        i.meca = m.AddComponent<Animator>();
        m.AddComponent<BehaviourPuppet>();
        m.AddComponent<PuppetMaster>();
        m.AddComponent<Pupette>();
        GameObject hand = new GameObject(name + "Hand");
        hand.transform.parent = m.transform;
        hand.AddComponent<BoxCollider>();
        hand.AddComponent<Rigidbody>();
        hand.AddComponent<MuscleCollisionBroadcaster>();
        return m;
    }

    public GameObject hand(GameObject mech) => mech.transform.Find(mech.name + "Hand").gameObject;
    public int shown => Array.FindIndex(panels, p => p.activeSelf);

    public static void Run(float seconds)
    {
        for (float t = 0f; t < seconds - 0.001f; t += 0.05f) Engine.Frame(0.05f);
    }

    static void Main()
    {
        Fight f = Build();
        Run(1f);
        info p = f.player.GetComponent<info>(), b = f.boss.GetComponent<info>();
        Console.WriteLine($"start: player life {p.life}, boss life {b.life}");
        Engine.Collide(f.player, f.boss, Vector3.zero, f.boss.transform.position);
        Run(0.1f);
        Console.WriteLine($"touch: {easy.me.info}, panel {f.shown}, player at {f.player.transform.position}");
        // The attack animation turns the attack on, then the hand meets the boss.
        f.player.GetComponent<Pupette>().use_by_name("atka");
        p.fast.atk = true;
        Engine.Collide(f.hand(f.player), f.boss, new Vector3(0f, 0f, 3f), f.boss.transform.position + Vector3.up);
        Console.WriteLine($"hit: boss life {b.life}, score {easy.me.score}, combo {easy.me.combo}, damage {easy.me.dmg}");
    }
}
