using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the Unity scene and its prefabs hold: the camera, the UI, the sounds, the
/// player, the pickups and the enemies. The start and the tests both play on it.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        Host.Reset();
        Part("Main Camera", null, 0, 0).AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

        var ui = Part("Uimanager", null, 0, 0).AddComponent<Uimanager>();
        ui.positionplayer = Part("positionplayer", null, -6, -2).transform;
        ui.textScore = Part("Score", ui.transform, 0, 0).AddComponent<Text>();
        ui.textScore.text = "0";
        ui.sliderHp = Part("HP", ui.transform, 0, 0).AddComponent<Slider>();
        ui.sliderHp.maxValue = 100;
        ui.sliderHp.value = 100;
        ui.panelLost = Part("Lost", ui.transform, 0, 0);
        ui.panelLost.SetActive(false);

        var sound = Part("SoundManager", null, 0, 0).AddComponent<SoundManager>();
        sound.archiShoot = Part("Shot", sound.transform, 0, 0).AddComponent<AudioSource>();
        sound.HP = Part("HP", sound.transform, 0, 0).AddComponent<AudioSource>();
        sound.killAll = Part("KillAll", sound.transform, 0, 0).AddComponent<AudioSource>();

        var player = Part("Player", null, -6, -2).AddComponent<Controil>();
        player.AllBody = new List<GameObject> { Limb("Body", player.transform, 0, 0, 0.6f, 1.6f, false, false), Limb("Head", player.transform, 0, 1.05f, 0.4f, 0.4f, true), Limb("Legs", player.transform, 0, -1.1f, 0.5f, 0.6f, true) };
        player.AllBody.ForEach(limb => limb.tag = "playerbody");
        player.parent = Part("Bow", player.transform, 0.1f, 0.5f).transform;
        player.taget = Part("Taget", player.parent, 1, 0).transform;
        player.cung = Part("Cung", player.parent, 0.2f, 0);
        player.cung.AddComponent<EdgeCollider2D>().enabled = false;
        player.ob = Part("Ob", player.parent, 0, 0).transform;
        player.parenachy = Part("Arrows", player.ob, 0, 0).transform;
        player.arrchy = PlayerArrow(player.parenachy);
        player.arrchypreabfab = Host.Prefab(PlayerArrow(null));
        player.PointCheck = Part("PointCheck", player.transform, 0, 0).transform;

        var items = Part("Manageritem", null, 0, 0).AddComponent<Manageritem>();
        items.Hp = Part("Hp", null, 8, 3, 0.6f, 0.6f, true);
        items.Hp.tag = "hp";
        var hp = items.Hp.AddComponent<FlyflowSin>();
        hp.MoveSpeed = -1;
        var heal = Part("HpPaticcal", null, 0, 0);
        heal.AddComponent<PaticalHp>().speed = 8;
        heal.AddComponent<ParticleSystem>();
        Part("Healed", heal.transform, 0, 0).SetActive(false);
        hp.hpPaticcal = Host.Prefab(heal);
        var killall = Part("KillAll", null, 0, 0, 0.6f, 0.6f, true);
        killall.AddComponent<FlyflowSin>().MoveSpeed = -1;
        Part("Icon", killall.transform, 0, 0);
        Part("Glow", killall.transform, 0, 0);
        var effect = Part("Effect", killall.transform, 0, 0);
        effect.AddComponent<Paticcalldieall>();
        effect.SetActive(false);
        items.killall = Host.Prefab(killall);
        var rain = Part("RainArrow", null, 0, 0, 0.6f, 0.1f, true);
        rain.AddComponent<Arrow>().enabled = false;
        items.archy = Host.Prefab(rain);
        items.achybow = Host.Prefab(Part("BowArrow", null, 0, 0));
        items.p1 = Part("p1", null, -3, 5).transform;
        items.p2 = Part("p2", null, 8, 5).transform;

        var enemies = Part("ManagerEnamy", null, 0, 0).AddComponent<ManagerEnamy>();
        enemies.tranformEnamy = new List<Transform> { Part("Spawn", null, 2, -2).transform, Part("Spawn", null, 4, -1).transform, Part("Spawn", null, 6, -2).transform };
        enemies.runPosition = Part("RunSpawn", null, 10, -2).transform;
        enemies.enamyPrefab = Host.Prefab(Archer());
        enemies.runPrefab = Host.Prefab(Runner());
    }

    static GameObject Archer()
    {
        var archer = Part("Archer", null, 0, 0).AddComponent<EnamyShoot>();
        archer.recoveryRate = 60;
        archer.gameObject.AddComponent<Animator>().enabled = false;
        Part("Canvas", archer.transform, 0, 1.6f);
        var hand = Limb("Hand", archer.transform, -0.3f, 0.4f, 0.3f, 0.3f, true);
        hand.AddComponent<EnamyHandCheck>();
        archer.AllBody = new List<GameObject> { Limb("Body", archer.transform, 0, 0, 0.6f, 1.6f, false, false), Limb("Head", archer.transform, 0, 1.05f, 0.4f, 0.4f, false), Limb("Legs", archer.transform, 0, -1.1f, 0.5f, 0.6f, false), hand };
        archer.parent = Part("Bow", archer.transform, -0.35f, 0.4f);
        archer.archy = EnemyArrow(archer.parent.transform);
        archer.tagetkeocung = Part("String", archer.parent.transform, 0.235f, 0.026f).transform;
        archer.showarchy = Part("ShowBow", archer.parent.transform, 0, 0);
        archer.showarchy.AddComponent<LineRenderer>();
        var bow = archer.showarchy.AddComponent<Canhcung>();
        bow.enabled = false;
        bow.top = Part("Top", archer.showarchy.transform, 0.235f, 0.5f).transform;
        bow.tagetkeocung = archer.tagetkeocung;
        bow.bottom = Part("Bottom", archer.showarchy.transform, 0.235f, -0.5f).transform;
        archer.cung = Part("Cung", archer.parent.transform, 0, 0);
        archer.cung.AddComponent<EdgeCollider2D>().enabled = false;
        archer.groud = Part("Groud", archer.transform, 0, -1.5f);
        archer.preab = Host.Prefab(EnemyArrow(null));
        return archer.gameObject;
    }

    static GameObject Runner()
    {
        var runner = Part("Runner", null, 0, 0, 0.6f, 1.6f, false);
        var run = runner.AddComponent<Enmayrun>();
        run.speed = -2;
        run.hPmax = 2;
        run.ax = Part("Ax", runner.transform, -0.4f, 0.3f);
        runner.AddComponent<EnamyrunAcyack>().instanceefct = Host.Prefab(Part("HitEffect", null, 0, 0));
        return runner;
    }

    static GameObject PlayerArrow(Transform parent)
    {
        var arrow = Part("Arrow", parent, 0.3f, 0, 0.6f, 0.1f, true);
        arrow.transform.localPosition = new Vector3(0.3f, 0, 0.385f);
        arrow.AddComponent<Arrow>();
        return arrow;
    }

    static GameObject EnemyArrow(Transform parent)
    {
        var arrow = Part("EnemyArrow", parent, -0.2f, 0);
        arrow.transform.localEulerAngles = new Vector3(0, -90, 0);
        arrow.AddComponent<BallLauncher>().enabled = false;
        arrow.AddComponent<Rigidbody2D>().gravityScale = 0;
        Part("Tip", arrow.transform, 0, 0, 0.5f, 0.1f, true).GetComponent<BoxCollider2D>().enabled = false;
        return arrow;
    }

    // A part of a body: a box and a kinematic Rigidbody2D, with its HingeJoint2D off.
    static GameObject Limb(string name, Transform parent, float x, float y, float w, float h, bool trigger, bool joint = true)
    {
        var limb = Part(name, parent, x, y, w, h, trigger);
        limb.AddComponent<Rigidbody2D>().isKinematic = true;
        if (joint)
        {
            limb.AddComponent<HingeJoint2D>().enabled = false;
        }
        return limb;
    }

    // An object at (x, y) under parent, with a box of w x h when w is given.
    static GameObject Part(string name, Transform parent, float x, float y, float w = 0, float h = 0, bool trigger = false)
    {
        var part = new GameObject(name);
        part.transform.SetParent(parent);
        part.transform.localPosition = new Vector3(x, y, 0);
        if (w > 0)
        {
            var box = part.AddComponent<BoxCollider2D>();
            box.size = new Vector2(w, h);
            box.isTrigger = trigger;
        }
        return part;
    }
}
