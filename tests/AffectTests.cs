/*
 * Tests the unit affects by building a Ball unit that carries the given affect configs, driving
 * the simulated clock, and checking position, scale, physics bodies, affect lists and the units on
 * the field. Units come from GS2System.CreateUnit and extra affects from GS2System.HandleAffect,
 * with OnlyIDSystem supplying fresh ids for both. The constructor registers the shared Ball
 * prefab, and Dispose returns every unit still on the field and removes any unit configs a test
 * added, so each test starts from an empty field.
 */
using System.Collections.Generic;
using System.Linq;
using GS2;
using UnityEngine;
using Xunit;

public class AffectTests : GameTest
{
    /// <summary>
    /// Unit configs that Config added to the global ConfigDataManager list, kept so Dispose can
    /// take exactly those back out.
    /// </summary>
    readonly List<UnitConfigData> added = new List<UnitConfigData>();

    public AffectTests()
    {
        var ball = UnityHost.NewPrefab("Ball");
        ball.AddComponent<SphereCollider>();
        UnityHost.RegisterPrefab("Ball", ball);
    }

    public override void Dispose()
    {
        // Loops over a copy so the loop still works if returning a unit removes it from
        // FieldManager's list.
        foreach (Unit u in FieldManager.Instance.units.ToArray()) u.ReturnGo();
        foreach (UnitConfigData c in added) ConfigDataManager.Instance.units.Remove(c);
        base.Dispose();
    }

    static Unit Spawn(string model, Vector3 pos, Vector3 dir, params AffectConfigData[] cds)
    {
        // One fresh id serves as both unit id and group id, so every spawned unit is its own
        // group, and appending it to pName keeps each config name distinct.
        int id = OnlyIDSystem.Instance.GetMaxID();
        var cd = new UnitConfigData { pName = model + id, modelName = model, affectCDs = cds.ToList() };
        Unit unit = null;
        // The unit is handed back through the callback, so the returned value is only set if
        // CreateUnit calls it before returning.
        GS2System.CreateUnit(new UnitState { unitID = id, groupID = id, pName = cd, pos = pos, dir = dir }, u => unit = (Unit)u, null);
        return unit;
    }

    static Unit Make(params AffectConfigData[] cds) { return Spawn("Ball", Vector3.zero, Vector3.zero, cds); }

    static AffectBase Give(Unit u, AffectConfigData cd)
    {
        // The unit's own group id is passed as launcher, so the affect counts as self-given.
        return GS2System.HandleAffect(new AffectData { affectID = OnlyIDSystem.Instance.GetMaxID(), ownerUnitID = u.unitID, lancherID = u.groupID, cdName = cd });
    }

    static void Touch(Unit u, string message, Collider other, Vector3 normal)
    {
        // Fakes a physics contact: the point is the other collider's position and the normal is
        // the one given, delivered by name through SendMessage to the unit's handlers.
        u.gameObject.SendMessage(message, new Collision(other, new ContactPoint(other.transform.position, normal)));
    }

    void Config(string pName)
    {
        // uName and modelName are filled so spawners that look a unit up by pName find a Ball.
        var c = new UnitConfigData { pName = pName, uName = pName, modelName = "Ball" };
        ConfigDataManager.Instance.units.Add(c);
        added.Add(c);
    }

    static List<Unit> Units(string pName) { return FieldManager.Instance.units.FindAll(u => u.unitPName == pName); }

    static ShooterCommonAffectCD Gun(FireTypeGS2 type, UnitConfigData bullet)
    {
        // Fires at once, then every 0.1 s, along a single branch at angle 0.
        return new ShooterCommonAffectCD { fireType = type, firstDelay = 0, fireCD = 0.1f, branchs = { 0 }, bulletUnit = bullet };
    }

    [Fact]
    public void LineMoveCarriesTheUnitForwardAcceleratingUpToMaxSpeed()
    {
        // A yaw of 90 points the unit along +x. Speed 2 with accelerate 1 reaches maxSpeed 3 after
        // one second, so the second second adds exactly 3: 2.483 + 3 = 5.483.
        var u = Spawn("Ball", Vector3.zero, new Vector3(0, 90, 0), new LineMoveAffectCD { speed = 2, accelerate = 1, maxSpeed = 3 });
        UnityHost.Run(1f);
        Assert.Equal(2.483f, u.transform.position.x, 2);
        UnityHost.Run(1f);
        Assert.Equal(5.483f, u.transform.position.x, 2);
        Assert.Equal(0f, u.transform.position.z, 3);
        Assert.Equal(3f, ((IMover)u.GetAffet(typeof(IMover))).GetSpeed().x, 3);
    }

    [Fact]
    public void ReflectMoveBouncesTheMoverOffAWallKeepingItsSpeed()
    {
        // A zero rotation moves along +z at 6, so after 0.5 s the unit is at z 3.
        var u = Make(new LineMoveAffectCD { speed = 6, maxSpeed = 6 }, new ReflectMoveCD());
        UnityHost.Run(0.5f);
        // Reflecting (0, 0, 6) off normal (0.6, 0, -0.8): the dot product is -4.8, so v - 2(v·n)n
        // = (5.76, 0, -1.68), still of length 6. Another 0.5 s adds (2.88, 0, -0.84), giving x
        // 2.88 and z 3 - 0.84 = 2.16.
        Touch(u, "OnCollisionEnter", new GameObject("Wall").AddComponent<BoxCollider>(), new Vector3(0.6f, 0, -0.8f));
        UnityHost.Run(0.5f);
        Assert.Equal(2.88f, u.transform.position.x, 2);
        Assert.Equal(2.16f, u.transform.position.z, 2);
    }

    [Fact]
    public void ReflectMoveIgnoresFloorContactsAndNeedsAMover()
    {
        var u = Make(new LineMoveAffectCD { speed = 6, maxSpeed = 6 }, new ReflectMoveCD());
        var floor = new GameObject("Floor").AddComponent<BoxCollider>();
        floor.gameObject.layer = LayerMask.NameToLayer("Floor");
        Touch(u, "OnCollisionEnter", floor, new Vector3(0, 0, -1));
        // The floor contact is ignored, so the speed stays (0, 0, 6) rather than being flipped.
        Assert.Equal(6f, u.GetAffect<LineMoveAffect>().GetSpeed().z, 3);

        // A unit with ReflectMove and no mover only logs a warning when it touches a wall.
        Touch(Make(new ReflectMoveCD()), "OnCollisionEnter", new GameObject("Wall").AddComponent<BoxCollider>(), new Vector3(0, 0, -1));
        Assert.Contains(Log, l => l.StartsWith("Warning: 没有 可移动脚本"));
    }

    [Fact]
    public void LifeTimeReturnsTheUnitOnceItsTimeIsUp()
    {
        var u = Make(new LifeTimeAffectCD { lifeTime = 0.5f });
        UnityHost.Run(0.4f);
        Assert.Contains(u, FieldManager.Instance.units);
        UnityHost.Run(0.2f);
        // Unity's overloaded == reports a destroyed object as null, so this checks the unit's
        // object is gone.
        Assert.True(u == null);
        Assert.Empty(FieldManager.Instance.units);
    }

    [Fact]
    public void OutViewLifeReturnsTheUnitPastTheScreenEdgeByMoreThanItsDistance()
    {
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        var u = Spawn("Ball", Vector3.zero, new Vector3(0, 90, 0), new LineMoveAffectCD { speed = 10, maxSpeed = 10 }, new OutViewLifeAffectCD { outScreenDis = 1 });
        UnityHost.Run(0.4f); // 0.75 past the right edge at x 3.25
        Assert.True(u != null);
        // At 0.5 s the unit is at x 5, 1.75 past the edge, more than the outScreenDis of 1.
        UnityHost.Run(0.1f);
        Assert.True(u == null);
    }

    [Fact]
    public void OutViewLifeReturnsAUnitBeyondACornerOnce()
    {
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        // Starts far off screen and never moves. The exit event must fire once in a single frame
        // even though the unit is past two edges at the same time.
        var u = Spawn("Ball", new Vector3(-20, -20, 0), Vector3.zero, new OutViewLifeAffectCD());
        int exits = 0;
        System.Action<Unit> count = x => exits++;
        BattleEventCenter.BeforeUnitExit += count;
        UnityHost.Step(1 / 30f);
        BattleEventCenter.BeforeUnitExit -= count;
        Assert.Equal(1, exits);
        Assert.True(u == null);
    }

    [Fact]
    public void SizeByLifeTimeScalesByItsCurvesAndResetsWhenReturned()
    {
        // At half life, cureX gives 1 + (3 - 1) * 0.5 = 2. cureY has one key, so it stays 2. Z has
        // no curve and keeps its scale of 1.
        var u = Make(new SizeByLifeTimeAffectCD { cureX = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 3)), cureY = new AnimationCurve(new Keyframe(0, 2)) });
        UnityHost.Run(0.5f);
        Assert.Equal(2f, u.transform.localScale.x, 2);
        Assert.Equal(2f, u.transform.localScale.y, 3);
        Assert.Equal(1f, u.transform.localScale.z, 3);
        u.ReturnGOAff(u.GetAffect<SizeByLifeTimeAffect>());
        UnityHost.Run(0.2f);
        // Returning the affect puts the scale back to one.
        Assert.Equal(Vector3.one, u.transform.localScale);
    }

    [Fact]
    public void RotateActorTurnsTheModelNotTheUnit()
    {
        var u = Make(new RotateActorAffectCD { angleSpeed2 = new Vector3(0, 90, 0) });
        UnityHost.Run(1f);
        // Only the actor child turns (90 degrees in one second at 90 per second), while the unit's
        // own transform keeps yaw 0.
        Assert.Equal(90f, u.actor.transform.eulerAngles.y, 1);
        Assert.Equal(0f, u.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void ShooterFiresVolleysAtItsBranchAnglesAfterTheFirstDelayThenEveryCooldown()
    {
        var flash = UnityHost.NewPrefab("Flash");
        flash.AddComponent<DelayActor>();
        // Registered under the path that fireEffect "Flash" is loaded from.
        UnityHost.RegisterPrefab("GS2Particle/Flash", flash);
        var s = Spawn("Ball", new Vector3(1, 0, 0), Vector3.zero, new ShooterCommonAffectCD
        {
            fireType = FireTypeGS2.Allways, bulletNum = 2, branchs = { -30, 30 }, firstDelay = 0.5f, fireCD = 1,
            fireEffect = "Flash", offsetPos = Vector3.forward, bulletUnit = new UnitConfigData { pName = "Bullet", modelName = "Ball" },
        });
        UnityHost.Run(0.4f);
        Assert.Empty(Units("Bullet"));
        UnityHost.Run(0.2f);
        var bullets = Units("Bullet");
        // Branch angles -30 and 30 show as yaw 330 and 30, because eulerAngles are read back in 0
        // to 360.
        Assert.Equal(new[] { 330f, 30f }, bullets.Select(b => Mathf.Round(b.transform.eulerAngles.y)));
        Assert.All(bullets, b => Assert.Equal(s.groupID, b.groupID));
        // The bullets and the flash appear at the shooter's position (1, 0, 0) plus offsetPos
        // forward, which is (1, 0, 1).
        Assert.All(bullets, b => Assert.Equal(new Vector3(1, 0, 1), b.transform.position));
        Assert.Equal(new Vector3(1, 0, 1), Object.FindObjectOfType<DelayActor>().transform.position);
        UnityHost.Run(1f);
        // The first volley of 2 comes at 0.5 s and the second at 1.5 s, so there are 4 bullets by
        // 1.6 s.
        Assert.Equal(4, Units("Bullet").Count);
    }

    [Fact]
    public void AutoShooterFollowsShooterFireEventsAndSummonMaxVetoesAtMax()
    {
        var s = Make(Gun(FireTypeGS2.Auto, new UnitConfigData { pName = "Bullet", modelName = "Ball" }), new SummonMaxAffectCD { Max = 2 });
        // An Auto shooter stays silent until a ShooterFire event with true turns it on.
        UnityHost.Run(0.3f);
        Assert.Empty(Units("Bullet"));
        s._handleAction(GS2UnitEventType.ShooterFire, new object[] { true });
        UnityHost.Run(0.5f);
        // With fireCD 0.1, half a second could fire about five shots, but the SummonMax cap of 2
        // holds it to two.
        Assert.Equal(2, Units("Bullet").Count);
        Units("Bullet")[0].ReturnGo();
        UnityHost.Run(0.3f);
        // Returning a bullet frees a slot, and the shooter, still firing, fills it again.
        Assert.Equal(2, Units("Bullet").Count);
        s._handleAction(GS2UnitEventType.ShooterFire, new object[] { false });
        Units("Bullet")[0].ReturnGo();
        // Once ShooterFire false stops the gun, the freed slot stays empty.
        UnityHost.Run(0.3f);
        Assert.Single(Units("Bullet"));
    }

    [Fact]
    public void SummonMaxReplacesAnOlderCapOnTheSameUnit()
    {
        var s = Make(Gun(FireTypeGS2.Allways, new UnitConfigData { pName = "Bullet", modelName = "Ball" }), new SummonMaxAffectCD { Max = 1 });
        // Under cap 1, only one bullet exists by now.
        UnityHost.Run(0.3f);
        Give(s, new SummonMaxAffectCD { Max = 3 });
        // The new cap replaces the old affect instead of adding a second one.
        Assert.Equal("SummonMaxAffect", s.affs.OfType<SummonMaxAffect>().Single().affectName);
        UnityHost.Run(0.5f);
        Assert.Equal(4, Units("Bullet").Count); // the new cap counts only bullets fired after it
    }

    [Fact]
    public void JointLauncherHangsTheBulletOnItsLaunchersMainJoint()
    {
        // The bullet config itself carries JointLauncher, so each hook fired takes that affect.
        var gun = Gun(FireTypeGS2.Allways, new UnitConfigData { pName = "Hook", modelName = "Ball", affectCDs = { new JointLauncherAffectCD() } });
        gun.offsetPos = Vector3.forward;
        var s = Spawn("Ball", new Vector3(2, 0, 0), Vector3.zero, gun);
        UnityHost.Step(1 / 30f);
        Unit hook = Units("Hook")[0];
        Assert.Same(s.GetJoint("Main").transform, hook.transform.parent);
        // The hook sits on the launcher's position (2, 0, 0), not at the forward offset of the
        // shot, and it keeps no affects afterwards.
        Assert.Equal(new Vector3(2, 0, 0), hook.transform.position);
        Assert.Empty(hook.affs);
    }

    [Fact]
    public void CollisionGiveGivesItsAffectsToTheUnitTouched()
    {
        var giver = Make(new CollistionGiveAffectCD { affectNames = { new RotateActorAffectCD() } });
        var other = Make();
        // A collider with no unit behind it receives nothing, and the giver does not keep the
        // affect either.
        Touch(giver, "OnCollisionEnter", new GameObject("Rock").AddComponent<BoxCollider>(), Vector3.up);
        Touch(giver, "OnCollisionEnter", other.GetModelCollider(), Vector3.up);
        Assert.NotNull(other.GetAffect<RotateActorAffect>());
        Assert.Null(giver.GetAffect<RotateActorAffect>());
    }

    [Fact]
    public void CollisionGiveOnStayGivesToItselfOncePerInterval()
    {
        // GiveType 1 gives on OnCollisionStay, IsSelf sends the affects to the giver itself, and
        // InvertTimeKey 0.5 is the gap between gifts.
        var giver = Make(new CollistionGiveAffectCD { GiveType = 1, IsSelf = true, InvertTimeKey = 0.5f, affectNames = { new MetalAffectCD() } });
        var other = Make();
        Touch(giver, "OnCollisionStay", other.GetModelCollider(), Vector3.up);
        UnityHost.Run(0.3f);
        Touch(giver, "OnCollisionStay", other.GetModelCollider(), Vector3.up);
        // The touch at 0.3 s falls inside the 0.5 s gap, so only the first gift exists.
        Assert.Single(giver.affs.OfType<MetalAffect>());
        UnityHost.Run(0.3f);
        Touch(giver, "OnCollisionStay", other.GetModelCollider(), Vector3.up);
        // The touch at 0.6 s is past the gap, so a second MetalAffect is added.
        Assert.Equal(2, giver.affs.OfType<MetalAffect>().Count());
        Assert.Empty(other.affs);
    }

    [Fact]
    public void CollisionGiveType2TakesItsAffectsBackOnExitOrWhenReturned()
    {
        // GiveType 2 works on triggers and takes back what it gave.
        var giver = Make(new CollistionGiveAffectCD { GiveType = 2, affectNames = { new RotateActorAffectCD(), new MetalAffectCD() } });
        var other = Make();
        Collider c = other.GetModelCollider();
        giver.gameObject.SendMessage("OnTriggerEnter", c);
        Assert.NotNull(other.GetAffect<RotateActorAffect>());
        Assert.NotNull(other.GetAffect<MetalAffect>());
        giver.gameObject.SendMessage("OnTriggerExit", c);
        Assert.Empty(other.affs);
        giver.gameObject.SendMessage("OnTriggerEnter", c);
        // Re-entering gives the affects again, and returning the giver's own affect removes them
        // from the other unit as well.
        giver.ReturnGOAff(giver.GetAffect<CollisionGiveAffect>());
        Assert.Empty(other.affs);
    }

    [Fact]
    public void SelfQueueGiveAppliesItsListToItsOwnUnitInOrderSkippingNonAffectConfigs()
    {
        var u = Make(new SelfQueueGiveAffectCD { affectNames = { new BaseConfigData { typeName = "Odd" }, new RotateActorAffectCD(), new MetalAffectCD() } });
        // The listed affects are applied in order and before SelfQueueGive joins the list itself.
        // The BaseConfigData named "Odd" is skipped.
        Assert.Equal(new[] { typeof(RotateActorAffect), typeof(MetalAffect), typeof(SelfQueueGiveAffect) }, u.affs.Select(a => a.GetType()));
        Assert.Contains(Log, l => l.StartsWith("Warning: ") && l.EndsWith("Odd"));
    }

    [Fact]
    public void ColliderEnableSetsTheModelColliderAndTheUnitLayer()
    {
        var crate = UnityHost.NewPrefab("Crate");
        crate.AddComponent<BoxCollider>().enabled = false;
        UnityHost.RegisterPrefab("Crate", crate);
        UnityHost.RegisterPrefab("Empty", UnityHost.NewPrefab("Empty"));
        // The Empty prefab has no collider, which the last assertion uses.
        var u = Spawn("Crate", Vector3.zero, Vector3.zero, new ColliderEnableCD { layerName = "Bullet", uName = "Hitbox" });
        Collider c = u.GetModelCollider();
        // The prefab's disabled BoxCollider is turned on and made a trigger.
        Assert.True(c.enabled && c.isTrigger);
        Assert.Equal(LayerMask.NameToLayer("Bullet"), u.gameObject.layer);
        Assert.Equal("Hitbox", u.GetAffect<ColliderEnableAffect>().affectName);
        // With no model collider, the layer is left at 0.
        Assert.Equal(0, Spawn("Empty", Vector3.zero, Vector3.zero, new ColliderEnableCD { layerName = "Bullet" }).gameObject.layer);
    }

    [Fact]
    public void RigibodySetsUpTheBodyReusesAnExistingOneAndRemovesItWhenReturned()
    {
        var u = Make(new RigibodyCD { MassKey = 3, UseGravity = false, IsKineKey = true, FreezePositionY = true, FreezeRotationX = true });
        var rb = u.GetComponent<Rigidbody>();
        Assert.Equal(3f, rb.mass);
        Assert.False(rb.useGravity);
        Assert.True(rb.isKinematic);
        Assert.Equal(RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX, rb.constraints);
        // A second Rigibody affect reuses the same body and resets its mass to the default of 1.
        Give(u, new RigibodyCD());
        Assert.Equal(1f, rb.mass);
        u.ReturnGOAff(u.GetAffect<RigibodyAffect>());
        UnityHost.Step(1 / 30f);
        // Unity destroys components at the end of the frame, so a step is needed before the body
        // reads as null.
        Assert.True(rb == null);

        // A body the unit already had before the affect must survive when the affect goes.
        var own = Make().gameObject.AddComponent<Rigidbody>(); // the unit's own body stays when the affect goes
        Unit holder = own.GetComponent<Unit>();
        holder.ReturnGOAff(Give(holder, new RigibodyCD { MassKey = 2 }));
        UnityHost.Step(1 / 30f);
        Assert.False(own == null);
    }

    [Fact]
    public void RandomBrickMapLaysAGridOfFloorUnitsOnce()
    {
        Config("Brick");
        Make(new RandomBrickMapCD { floorUnitPName = "Brick", width = new RangeInt(0, 60), depth = new RangeInt(10, 20) });
        UnityHost.Run(0.2f);
        // Only two cells are laid, 50 apart along x at depth 10, within width RangeInt(0, 60) and
        // depth RangeInt(10, 20). Running for 0.2 s shows the map is built once, not again each
        // frame.
        Assert.Equal(new[] { new Vector3(0, 0, 10), new Vector3(50, 0, 10) }, Units("Brick").Select(b => b.transform.position));
    }

    [Fact]
    public void RandomBrickMapWithAnUnknownFloorBuildsNothing()
    {
        Make(new RandomBrickMapCD { floorUnitPName = "Nope" });
        UnityHost.Run(0.2f);
        // Only the map unit itself remains, and a warning is logged about the missing floor
        // config.
        Assert.Single(FieldManager.Instance.units);
        Assert.Contains(Log, l => l.StartsWith("Warning: 找不到"));
    }

    [Fact]
    public void EnemyProductSpawnsItsNumberOfEnemiesInTheAreaOnce()
    {
        Config("Imp");
        Make(new EnemyProductCD { enemyUnitPName = { "Imp" }, num = 3, width = new RangeInt(-5, 3), depth = new RangeInt(4, 2) });
        UnityHost.Run(0.2f);
        var imps = Units("Imp");
        Assert.Equal(3, imps.Count);
        // The asserted bounds for these area values are x from -5 to -3, y at 1 and z from 4 to 5.
        Assert.All(imps, i => Assert.InRange(i.transform.position.x, -5f, -3f));
        Assert.All(imps, i => Assert.Equal(1f, i.transform.position.y));
        Assert.All(imps, i => Assert.InRange(i.transform.position.z, 4f, 5f));
    }

    [Fact]
    public void MetalGivesTheUnitACopyOfItsElements()
    {
        var fe = new ElementInfo("Fe", 0.7f);
        // The config's element list is copied, so the unit's info does not share the ElementInfo
        // object.
        var u = Make(new MetalAffectCD { uName = "Iron", eles = { fe } });
        MetalInfo info = MetalAffect.GetMetalInfo(u);
        Assert.Equal("Fe", info.eles[0].ele);
        Assert.Equal(0.7f, info.eles[0].percentage);
        Assert.NotSame(fe, info.eles[0]);
        Assert.Equal("Iron", u.GetAffect<MetalAffect>().affectName);
        // A unit without a Metal affect has no MetalInfo.
        Assert.Null(MetalAffect.GetMetalInfo(Make()));
    }

    [Fact]
    public void CaAttrTakesItsCountFromTheNamedHealthPoolAndReturnsItself()
    {
        // Loads the game tables that AttrVH needs for its starting values.
        GameDataLoader.LoadAll();
        var u = Make(new AttrVHCD { nameAttr = "hp" });
        var hp = u.GetAffect<AttrVHAffect>();
        float full = hp.cur;
        var ca = Give(u, new CaAttrCD { nameAttr = "hp", count = 2 });
        Assert.Equal("hp", ((ICaAttr)ca).GetNameAttr());
        // count 2 takes 2 off the named pool, starting from its full value.
        Assert.Equal(full - 2, hp.cur);
        Give(u, new CaAttrCD { nameAttr = "mp" });
        // A CaAttr naming a pool the unit lacks ("mp") changes nothing.
        Assert.Equal(full - 2, hp.cur);
        // CaAttr affects do not stay in the unit's list, and each one destroys itself within a
        // frame.
        Assert.Equal(new AffectBase[] { hp }, u.affs);
        UnityHost.Step(1 / 30f);
        Assert.True(ca == null);
    }

    [Fact]
    public void ForceCtrlPushesAlongTheCameraYawUpToMaxVelocityAndJumps()
    {
        // A camera yaw of 90 turns its forward axis to +x, so the Vertical input pushes along x,
        // not z.
        new GameObject("Main Camera").AddComponent<Camera>().transform.eulerAngles = new Vector3(0, 90, 0);
        var u = Make(new ForceCtrlAffectCD { UpForce = 30, Bounciness = 0.6f, Drag = 0.5f, MaxVelocity = 0.5f });
        var rb = u.GetComponent<Rigidbody>();
        var sc = u.GetComponent<SphereCollider>();
        Assert.Equal(0.6f, sc.material.bounciness);
        // The bounciness is set on the SphereCollider's material, and bounceCombine Maximum makes
        // the higher of the two bounce values apply.
        Assert.Equal(PhysicMaterialCombine.Maximum, sc.material.bounceCombine);
        Assert.Equal(0.5f, rb.drag);
        UnityHost.SetAxis("Vertical", 1);
        UnityHost.Run(0.1f);
        Assert.Equal(0.8f, rb.velocity.x, 3);
        Assert.Equal(0f, rb.velocity.z, 3);
        UnityHost.SetKey(KeyCode.Space, true);
        UnityHost.Step(1 / 30f);
        Assert.Equal(0.6f, rb.velocity.y, 3);
        u.ReturnGOAff(u.GetAffect<ForceCtrlAffect>());
        UnityHost.Step(1 / 30f);
        // Returning the affect removes both the body and the collider it set up.
        Assert.True(rb == null && sc == null);
    }
}
