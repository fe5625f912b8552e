using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class GameTests
{
    [Fact]
    public void AutoEvent_spawns_at_tagged_points_after_its_wait_until_the_game_ends()
    {
        Engine.Clear();
        easy e = new GameObject("Game").AddComponent<easy>();
        GameObject point = new GameObject("Point") { tag = "Respawn" };
        point.transform.position = new Vector3(3f, 0f, 0f);
        GameObject enemy = new GameObject("Enemy") { tag = "Enemy" };
        int events = 0;
        UnityEvent eve = new UnityEvent();
        eve.AddListener(() => events++);
        AutoEvent a = new GameObject("Spawner").AddComponent<AutoEvent>();
        a.op = new List<AutoEvent.Option> { new AutoEvent.Option { wait = 2f, tt = Tagg.Respawn, obj = new[] { enemy }, eve = eve } };

        // Sixty frames bring no event yet and four more bring the first, so the first event comes
        // between 3 and 3.2 seconds.
        Fight.Run(3f);
        Assert.Equal(0, events);
        Fight.Run(0.2f);
        Assert.Equal(1, events);
        GameObject[] spawned = GameObject.FindGameObjectsWithTag("Enemy");
        // The original enemy plus one copy; index 1 is taken as the copy, which is made after the
        // original.
        Assert.Equal(2, spawned.Length);
        SceneTests.Near(point.transform.position, spawned[1].transform.position);

        // With no point tagged, the next event still fires but adds no enemy.
        point.tag = "Untagged";
        Fight.Run(1.1f);
        Assert.Equal(2, events);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);

        e.isfinish = true;
        Fight.Run(3f);
        Assert.Equal(2, events);
    }

    [Fact]
    public void AutoHide_follows_the_menu_and_hides_itself_after_its_delay()
    {
        Engine.Clear();
        AutoHide h = new GameObject("Tabs").AddComponent<AutoHide>();
        AutoHide never = new GameObject("Bar").AddComponent<AutoHide>();
        h.obj = never.obj = new GameObject("Tab");
        h.after = 1f;
        Fight.Run(0.2f);
        Assert.True(h.obj.activeSelf);
        // Before any Menu exists the tab stays shown; the new Menu wakes at once, and with igot
        // false the next frames hide the tab.
        Menu m = new GameObject("Menu").AddComponent<Menu>();
        Fight.Run(0.1f);
        Assert.False(h.obj.activeSelf);
        m.igot = true;
        Fight.Run(0.1f);
        Assert.True(h.obj.activeSelf);
        m.isloading = true;
        Fight.Run(0.1f);
        Assert.False(h.obj.activeSelf);
        Assert.True(h.gameObject.activeSelf);
        // Time reaches 1.1 s, past h's 1 s delay, so h hides its own object.
        Fight.Run(0.6f);
        Assert.False(h.gameObject.activeSelf);
        Assert.True(never.gameObject.activeSelf);
    }

    [Fact]
    public void LinkUi_hides_every_panel_or_shows_one_group()
    {
        Fight f = Fight.Build();
        Fight.Run(0.1f);
        LinkUi.me.mask_this(3);
        Assert.Equal(new[] { false, false, false, true, false }, System.Array.ConvertAll(f.panels, p => p.activeSelf));
        LinkUi.me.mask_all();
        Assert.Equal(-1, f.shown);
    }

    [Fact]
    public void Touching_the_boss_starts_the_fight()
    {
        Fight f = Fight.Build();
        f.player.transform.position = new Vector3(0f, 2f, 0f);
        Fight.Run(0.2f);
        MecaBot bot = f.boss.GetComponent<MecaBot>();
        // The bot is disabled again after the first frames, so the later assert shows that the
        // touch itself turns it on.
        bot.enabled = false;

        Engine.Collide(f.player, f.boss, Vector3.zero, Vector3.zero);

        Assert.Equal(0, f.shown);
        Assert.True(bot.enabled);
        Assert.True(f.player.GetComponent<MyPlayer>().incombat);
        Assert.Same(f.boss, easy.me.boss);
        Assert.Same(f.boss.GetComponent<info>(), easy.me.scriptboss);
        Assert.Equal("FIGHT", easy.me.info);
        // The boss faces the player, so the player steps back along the boss's forward, then faces it.
        SceneTests.Near(new Vector3(0f, 2f, -1.5f), f.player.transform.position);
        SceneTests.Near(Vector3.forward, f.player.transform.forward);
    }

    [Fact]
    public void Loot_Special_and_CallMount_bring_their_panels_and_the_car()
    {
        Fight f = Fight.Build();
        Fight.Run(0.1f);
        GameObject loot = new GameObject("Chest") { tag = "Loot" };
        Engine.Collide(f.player, loot, Vector3.zero, Vector3.zero);
        Assert.Equal("Untagged", loot.tag);
        Assert.Equal(3, f.shown);

        Engine.Collide(f.player, new GameObject("Ramp") { tag = "Special" }, Vector3.zero, Vector3.zero);
        Assert.Equal(4, f.shown);
        // Touching a Special object puts the car two units behind the player, along the player's
        // forward.
        SceneTests.Near(f.player.transform.position - f.player.transform.forward * 2f, f.car.transform.position);

        f.car.transform.position = new Vector3(10f, 0f, 0f);
        // Press marks the button down for the next frame only, which the two frames of Run(0.1f)
        // cover.
        ETCInput.Press("CallMount");
        Fight.Run(0.1f);
        SceneTests.Near(new Vector3(10f, 0f, 0f), f.car.transform.position);
        // The same press that left the car at 10 units brings it to the player from 20 units.
        f.car.transform.position = new Vector3(20f, 0f, 0f);
        ETCInput.Press("CallMount");
        Fight.Run(0.1f);
        SceneTests.Near(f.player.transform.position, f.car.transform.position);
    }

    [Fact]
    public void The_boss_gone_or_the_game_finished_shows_panel_2()
    {
        Fight f = Fight.Build();
        Fight.Run(0.1f);
        Engine.Collide(f.player, f.boss, Vector3.zero, Vector3.zero);
        // Destroy takes effect at the start of the next frame, inside the run below.
        Object.Destroy(f.boss);
        Fight.Run(0.1f);
        Assert.False(f.player.GetComponent<MyPlayer>().incombat);
        Assert.Equal(2, f.shown);

        LinkUi.me.mask_this(0);
        easy.me.isfinish = true;
        Fight.Run(0.1f);
        Assert.Equal(2, f.shown);
    }
}
