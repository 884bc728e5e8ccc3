using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Runs before every test: reseeding with 1 and rebuilding the scene give each test the same
    /// start, and one frame is stepped before the test body reads anything.
    /// </summary>
    public GameTests()
    {
        UnityEngine.Random.InitState(1);
        GameScene.Build();
        Host.Frame(0.02f);
    }

    /// <summary>
    /// Steps round(seconds × 50) frames of 0.02 s, so Run(1.1f) steps 55 frames; rounding stops
    /// float error from dropping a frame.
    /// </summary>
    static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 50); i++)
        {
            Host.Frame(0.02f);
        }
    }

    /// <summary>
    /// Checks done before each frame and gives up after 1000 frames (20 s of game time); the final
    /// assert fails the test if the condition never held.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Host.Frame(0.02f);
        }
        Assert.True(done());
    }

    static void Mouse(float x, float y, bool held)
    {
        // Puts the pointer x, y world units from the camera's position and steps one frame. The
        // stub camera shows 5 units above centre in 360 pixels, so one unit is 72 pixels.
        Host.SetMouse(new Vector2(640 + 72 * x, 360 + 72 * y), held);
        Host.Frame(0.02f);
    }

    // A full draw and release; the arrow in flight is put on the target, and the next one nocked.
    static void ShootAt(Transform target)
    {
        // Press at the centre, drag 4 units left and 1 down, then release on that spot.
        Mouse(0, 0, true);
        Mouse(-4, -1, true);
        Mouse(-4, -1, false);
        // Moving the released arrow onto the target makes the hit independent of its flight; the
        // 0.2 s of frames that follow let the stub physics report the overlap.
        Controil.instance.arrchy.transform.position = target.position;
        Run(0.2f);
    }

    static T[] All<T>() => UnityEngine.Object.FindObjectsOfType<T>();

    [Fact]
    public void RoundStartsAndItemPoolWraps()
    {
        Assert.Equal(new Vector3(-6, -2, 0), Controil.instance.transform.position);
        Assert.True(Uimanager.instance.isPlay);
        // After 1.1 s the pool holds 10 items; eleven requests show that the eleventh wraps back
        // to the first, which is handed out active.
        Run(1.1f);
        var handed = Enumerable.Range(0, 11).Select(_ => Manageritem.instance.GetAchy()).ToList();
        Assert.Equal(Manageritem.instance.archylist, handed.Take(10));
        Assert.Same(handed[0], handed[10]);
        Assert.True(handed[0].activeSelf);
    }

    [Fact]
    public void ArchersTakeFreePointsAndRunnersComeFromTheRight()
    {
        // After 10.1 s all three archer points are taken, each archer stands on its own point, no
        // point stays free, and exactly one runner exists.
        Run(10.1f);
        var points = ManagerEnamy.instance.enamyOnSceen.Select(a => a.GetComponent<EnamyShoot>().instantiatePositon).ToList();
        Assert.Equal(3, points.Distinct().Count());
        Assert.Equal(points.Select(p => p.position), ManagerEnamy.instance.enamyOnSceen.Select(a => a.transform.position));
        Assert.Empty(ManagerEnamy.instance.tranformEnamy);
        var runner = Assert.Single(All<Enmayrun>()).transform;
        float x = runner.position.x;
        Run(1);
        // The runner moves left about 2 units per second, checked to one decimal.
        Assert.Equal(x - 2, runner.position.x, 1);
    }

    [Fact]
    public void DragLeftAimsAndReleaseLaunchesWithinSpeedLimits()
    {
        Controil player = Controil.instance;
        Vector3 nocked = player.arrchy.transform.localPosition;
        Mouse(0, 0, true);
        // Dragging right leaves the bow unturned and the arrow holder at rest.
        Mouse(1, -1, true);
        Assert.Equal(Vector3.zero, player.ob.localPosition);
        Assert.Equal(0, player.parent.localEulerAngles.z, 3);
        Mouse(-1, -0.5f, true);
        Vector2 aim = player.taget.position - player.parent.position;
        Assert.True(player.ob.localPosition.z < 0);
        Mouse(-1, -0.5f, false);
        GameObject arrow = player.arrchy;
        Vector2 velocity = arrow.GetComponent<Rigidbody2D>().velocity;
        // The drag (-1, -0.5) has length sqrt(1² + 0.5²) = sqrt(1.25), so the launch velocity is
        // the aim vector times that length times 4.
        Assert.Equal(aim.x * Mathf.Sqrt(1.25f) * 4, velocity.x, 3);
        Assert.Equal(aim.y * Mathf.Sqrt(1.25f) * 4, velocity.y, 3);
        Assert.True(arrow.GetComponent<Arrow>().inshot);
        // Within 0.12 s a new arrow is nocked under parenachy at the same local position.
        Run(0.12f);
        Assert.NotSame(arrow, player.arrchy);
        Assert.Same(player.parenachy, player.arrchy.transform.parent);
        Assert.Equal(nocked, player.arrchy.transform.localPosition);
        // Launch speed is clamped: the long 4-unit drag gives 11 and the 0.1-unit drag gives 1.
        foreach (var (x, speed) in new[] { (-4f, 11f), (-0.1f, 1f) })
        {
            Mouse(0, 0, true);
            Mouse(x, 0, true);
            Mouse(x, 0, false);
            Assert.Equal(speed, player.arrchy.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
            Run(0.2f);
        }
    }

    [Fact]
    public void ArrowKillsArcherFreesItsPointAndDropsItsItem()
    {
        // Large health keeps the player alive through archer fire for the whole test.
        Controil.instance.checkDie = 1000;
        Run(3.5f);
        var archer = ManagerEnamy.instance.enamyOnSceen[0].GetComponent<EnamyShoot>();
        // Forcing haveitem makes this kill drop exactly one non-hp pickup.
        archer.haveitem = true;
        ShootAt(archer.AllBody[0].transform);
        Assert.Equal("1", Uimanager.instance.textScore.text);
        Assert.Contains(archer.instantiatePositon, ManagerEnamy.instance.tranformEnamy);
        Assert.Empty(ManagerEnamy.instance.enamyOnSceen);
        Assert.Single(All<FlyflowSin>(), f => !f.CompareTag("hp"));
        // Within 9 s the freed point is refilled and three archers stand again. The dead archer's
        // object still exists at that point and is gone after a further 3.5 s.
        Run(9);
        Assert.Equal(3, ManagerEnamy.instance.enamyOnSceen.Count);
        Assert.True(archer);
        Run(3.5f);
        Assert.False(archer);
    }

    [Fact]
    public void RunnerDiesAtItsHpMaxHits()
    {
        RunUntil(() => All<Enmayrun>().Length > 0);
        Enmayrun runner = All<Enmayrun>()[0];
        // The first hit only counts checkdie up to 1 and scores nothing; the second hit scores,
        // and the runner's object is gone 2 s later.
        ShootAt(runner.transform);
        Assert.Equal(1, runner.checkdie);
        Assert.Equal("0", Uimanager.instance.textScore.text);
        ShootAt(runner.transform);
        Assert.Equal("1", Uimanager.instance.textScore.text);
        Run(2);
        Assert.False(runner);
    }

    [Fact]
    public void EnemyArrowTakes30AndKillsAtZero()
    {
        RunUntil(() => ManagerEnamy.instance.enamyOnSceen.Count == 1);
        var archer = ManagerEnamy.instance.enamyOnSceen[0].GetComponent<EnamyShoot>();
        RunUntil(() => archer.GetShot);
        Run(0.5f);
        // 0.5 s after the archer shoots, the end of the aim line matches tagetkeocung in x to two
        // decimals.
        Assert.Equal(archer.tagetkeocung.position.x, archer.showarchy.GetComponent<LineRenderer>().GetPosition(1).x, 2);
        // One hit takes health from 100 to 70; within 1 s the slider eases to 70 and the hp pickup
        // appears. Set to 30, the next hit leaves 0 rather than a negative value and shows the
        // lost panel.
        RunUntil(() => Controil.instance.checkDie != 100);
        Assert.Equal(70, Controil.instance.checkDie);
        Run(1);
        Assert.Equal(70, Uimanager.instance.sliderHp.value);
        Assert.True(Manageritem.instance.Hp.activeSelf);
        Controil.instance.checkDie = 30;
        RunUntil(() => Controil.instance.isdie);
        Assert.Equal(0, Controil.instance.checkDie);
        Assert.True(Uimanager.instance.panelLost.activeSelf);
    }

    [Fact]
    public void RunnerHaltsAtThePlayerKillsHimOnceAndMovesOn()
    {
        // With no free archer points no archers spawn, so only the runner can kill the player.
        ManagerEnamy.instance.tranformEnamy.Clear();
        RunUntil(() => Controil.instance.isdie);
        Transform runner = All<Enmayrun>()[0].transform;
        Assert.Equal(0, Controil.instance.checkDie);
        // On death every body part is detached from its parent and made non-kinematic.
        Assert.All(Controil.instance.AllBody, b => Assert.False(b.transform.parent || b.GetComponent<Rigidbody2D>().isKinematic));
        Assert.True(Uimanager.instance.panelLost.activeSelf);
        Assert.False(Uimanager.instance.isPlay);
        // The runner stops near the player's x of -6, stays still for 3.9 s, then moves on within
        // 0.3 s. Health stays at 0, so the runner kills only once.
        RunUntil(() => runner.position.x <= -5.9f);
        float x = runner.position.x;
        Run(3.9f);
        Assert.Equal(x, runner.position.x);
        Run(0.3f);
        Assert.True(runner.position.x < x);
        Assert.Equal(0, Controil.instance.checkDie);
        Assert.Equal(0, Uimanager.instance.sliderHp.value);
    }

    [Fact]
    public void HpPickupShowsWhenHurtAndHealsWhenShot()
    {
        GameObject hp = Manageritem.instance.Hp;
        // The pickup shows only for partial health: not at a full 100, and not at 0.
        foreach (int health in new[] { 100, 0, 70 })
        {
            Controil.instance.checkDie = health;
            Manageritem.instance.CheckHp(Vector2.zero);
            Assert.Equal(health == 70, hp.activeSelf);
        }
        // The slider is first brought to 70 through its coroutine, so the heal can be seen raising
        // it.
        Uimanager.instance.StartCoroutine(Uimanager.instance.ChangeValueSlide(70));
        Run(1);
        Assert.Equal(70, Uimanager.instance.sliderHp.value);
        ShootAt(hp.transform);
        Assert.False(hp.activeSelf);
        RunUntil(() => Controil.instance.checkDie != 70);
        Assert.Equal(100, Controil.instance.checkDie);
        Run(1);
        Assert.Equal(100, Uimanager.instance.sliderHp.value);
    }

    [Fact]
    public void KillAllItemBringsArrowRain()
    {
        RunUntil(() => ManagerEnamy.instance.enamyOnSceen.Count == 3);
        var archers = ManagerEnamy.instance.enamyOnSceen.Select(a => a.GetComponent<EnamyShoot>()).ToList();
        Manageritem.instance.ShowItemKillAll(new Vector2(0, 2));
        Host.Frame(0.02f);
        FlyflowSin item = All<FlyflowSin>().Single(f => !f.CompareTag("hp"));
        Transform effect = item.transform.GetChild(2);
        ShootAt(item.transform);
        // Shooting the item shows its third child as a detached effect, destroys the item and
        // plays the kill-all sound. Within 3.5 s, 40 rain arrows fall and kill at least one
        // archer.
        Assert.True(effect.gameObject.activeSelf && !effect.parent && !item);
        Assert.True(SoundManager.Instance.killAll.isPlaying);
        Run(3.5f);
        Assert.Equal(40, All<Arrow>().Count(a => a.name == "RainArrow(Clone)"));
        Assert.Contains(archers, a => a.isdie);
    }

    [Fact]
    public void PickupWrapsAndHandTurnsSolidOffBody()
    {
        var pickup = Manageritem.instance.Hp.GetComponent<FlyflowSin>();
        pickup.gameObject.SetActive(true);
        pickup.ptvate = new Vector3(-4.9f, 0, 0);
        pickup.OnEnableHp();
        pickup.MoveSpeed = -10;
        Run(4);
        // At -10 units per second for 4 s the pickup would reach -44.9; the range expects it
        // wrapped 60 units ahead, near 15.1.
        Assert.InRange(pickup.transform.position.x, -4.9f - 40 + 60 - 1, -4.9f - 40 + 60 + 1);
        RunUntil(() => ManagerEnamy.instance.enamyOnSceen.Count == 1);
        Host.Frame(0.02f);
        Transform hand = ManagerEnamy.instance.enamyOnSceen[0].transform.Find("Hand");
        Assert.True(hand.GetComponent<Collider2D>().isTrigger);
        // Moving the hand 2 units left of the archer, off its body, makes its collider solid on
        // the next frame.
        hand.localPosition = new Vector3(-2, 0, 0);
        Host.Frame(0.02f);
        Assert.False(hand.GetComponent<Collider2D>().isTrigger);
    }
}
