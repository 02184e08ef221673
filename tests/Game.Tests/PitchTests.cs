/*
 * Tests a loaded match pitch: where pickups are placed under marker roots, car kick-off and
 * respawn slots, a pickup handing over its prop and its cooldown, prop odds per pitch, and the
 * lift. Match and Near are shared helpers that WeaponTests also calls. Match starts the game with
 * an optional player-data edit, sets the pitch index, loads into the match and waits half a
 * second. Because of that order, each test that uses Match begins on a running pitch.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class PitchTests
{
    /// <summary>
    /// The pitch index must be set before LoadToGame runs, and the half-second wait comes before
    /// any assertion reads the scene.
    /// </summary>
    internal static void Match(int pitch, Action<PlayerData> save = null)
    {
        Game.Start(save);
        Game.Do("call - GlobalData.PitchIdx " + pitch, "call - Loading.LoadToGame", "wait 0.5");
    }

    internal static void Near(Vector3 want, Vector3 got)
    {
        // Positions within 0.01 units count as equal, and a failure message prints both vectors.
        Assert.True((want - got).magnitude < 0.01f, want + " != " + got);
    }

    static int Filled(string root)
    {
        // Each child of the root is a marker, and the clones under all markers are summed. A root
        // whose markers hold 2, 0 and 2 clones yields 4.
        Transform t = Game.Find("Pitch/" + root).transform;
        return Enumerable.Range(0, t.childCount).Sum(i => t.GetChild(i).childCount);
    }

    /// <summary>
    /// Counts follow the order of roots below. Pitch 2 at Low quality places only 2 pickups, both
    /// under BigSpeedRoot, and tutorial state 0 places none.
    /// </summary>
    [Theory]
    [InlineData(3, 3, Quality.High, "4 2 4 0 0 2")]
    [InlineData(3, 4, Quality.High, "0 0 0 2 3 0")]
    [InlineData(3, 2, Quality.Low, "0 2 0 0 0 0")]
    [InlineData(0, 3, Quality.High, "0 0 0 0 0 0")]
    public void PitchPutsPickupsUnderItsMarkers(int tutorialState, int pitch, Quality quality, string counts)
    {
        Game.Start(p => p.tutorialState = tutorialState);
        // Quality is set after Game.Start but before the load, so pickup placement sees it.
        QualityManager.CurrentQuality = quality;
        Game.Do("call - GlobalData.PitchIdx " + pitch, "call - Loading.LoadToGame", "wait 0.5");
        string[] roots = { "SmallSpeedRoot", "BigSpeedRoot", "PropRoot", "DeathBigRoot", "DeathPropRoot", "LiftRoot" };
        Assert.Equal(counts, string.Join(" ", roots.Select(Filled)));
        // Only clones whose grandparent is a root are checked, and each must sit on its marker
        // within Near's tolerance.
        foreach (Transform c in Game.Find("Pitch").GetComponentsInChildren<Transform>().Where(c => c.name.EndsWith("(Clone)") && c.parent.parent.name.EndsWith("Root")))
        {
            Near(c.parent.position, c.position);
        }
    }

    [Fact]
    public void CarsKickOffFromTheirSlotsAndReviveAtTheFirstFreeSlot()
    {
        Match(2);
        PitchInfo pitch = Game.Get<PitchInfo>("Pitch");
        Transform blue1 = Game.Find("CarManager/Blue1").transform, blue2 = Game.Find("CarManager/Blue2").transform;
        Near(pitch.blueRespawnPos[4].position, Game.Find("CarManager/Blue0").transform.position);
        Near(pitch.redRespawnPos[2].position, Game.Find("CarManager/Red2").transform.position);
        // A crashed car is revived after 3 s at the lowest free slot: slot 0 for Blue1, then slot
        // 1 for Blue2 because Blue1 holds slot 0.
        Game.Do("call CarManager/Blue1 CarBase.Crash", "wait 3");
        Near(pitch.blueRespawnPos[0].position, blue1.position);
        Game.Do("call CarManager/Blue2 CarBase.Crash", "wait 3");
        Near(pitch.blueRespawnPos[1].position, blue2.position);
        string[] others = { "Blue1", "Blue2", "Red0", "Red1", "Red2" };
        // Puts the five other cars on blue slots 0 to 4, so no slot is free.
        for (int i = 0; i < others.Length; i++)
        {
            Game.Find("CarManager/" + others[i]).transform.position = pitch.blueRespawnPos[i].position;
        }
        // The revival must finish within 10 s on a worker task, and with all slots taken Blue0 is
        // expected back on slot 0.
        Assert.True(Task.Run(() => Game.Do("call CarManager/Blue0 CarBase.Crash", "wait 3")).Wait(10000), "no free slot hangs the revival");
        Near(pitch.blueRespawnPos[0].position, Game.Find("CarManager/Blue0").transform.position);
    }

    [Fact]
    public void CarDrivingIntoAPickupTakesItsPropAndThePickupComesBackAfterCd()
    {
        Match(2);
        string trigger = "Pitch/PropRoot/0/PropSphere(Clone)/Trigger";
        Transform box = Game.Find(trigger).transform.GetChild(0);
        CarProps blue = Game.Get<CarProps>("CarManager/Blue0"), red = Game.Get<CarProps>("CarManager/Red0");
        Game.Do("enter " + trigger + " CarManager/Blue0");
        // Taking the pickup renames its box after Blue0's new prop, hides the box under
        // PropBoxPool, shows the prop button with that prop's sprite and disables the trigger.
        Assert.Equal("Prop_" + blue.prop + "(Clone)", box.name);
        Assert.Equal(Singleton<PropsSystem>.Instance.GetSpriteName(blue.prop), Game.Get<UISprite>("UI Root/GameWin(Clone)/PropBt").spriteName);
        Assert.True(Game.Find("UI Root/GameWin(Clone)/PropBt").activeSelf);
        Assert.False(box.gameObject.activeSelf);
        Assert.Equal("PropBoxPool", box.parent.name);
        Assert.False(Game.Find(trigger).activeSelf);
        // Red0 entering at 4.9 s gets nothing, and 0.1 s later, at 5 s, the pickup is back and
        // hands Red0 a prop.
        Game.Do("enter " + trigger + " CarManager/Red0", "wait 4.9");
        Assert.Equal(PropType.None, red.prop);
        Game.Do("wait 0.1", "enter " + trigger + " CarManager/Red0");
        Assert.NotEqual(PropType.None, red.prop);
        Assert.Equal(1, Game.Find("ParticlePool").transform.childCount);
    }

    [Fact]
    public void PropOddsFollowThePitch()
    {
        Match(1);
        // The fixed seed makes the 4000 draws per pitch repeatable.
        UnityEngine.Random.InitState(7);
        float[] missile = { 0.25f, 0.2f, 0.2f, 0.3f }, shield = { 0.1f, 0.1f, 0.05f, 0.2f };
        for (int pitch = 1; pitch <= 4; pitch++)
        {
            GlobalData.PitchIdx = pitch;
            PropType[] draws = Enumerable.Range(0, 4000).Select(i => Singleton<PropsSystem>.Instance.GenRandomProp()).ToArray();
            // Each share must lie within 0.03 of the table entry, so pitch 4 missiles must fall
            // between 0.27 and 0.33.
            Assert.InRange(draws.Count(p => p == PropType.Missile) / 4000f, missile[pitch - 1] - 0.03f, missile[pitch - 1] + 0.03f);
            Assert.InRange(draws.Count(p => p == PropType.Shield) / 4000f, shield[pitch - 1] - 0.03f, shield[pitch - 1] + 0.03f);
            Assert.DoesNotContain(PropType.TimeStop, draws);
            // Pitches 1 to 3 must draw each of these four props at least once, and pitch 4 none of
            // them.
            Assert.Equal(pitch == 4 ? 0 : 4, new[] { PropType.Ice, PropType.Spike, PropType.Mine, PropType.SolidDoor }.Count(draws.Contains));
        }
    }

    [Fact]
    public void LiftPushesACarTowardItsTargetAndGoesBackDown()
    {
        Match(3);
        Rigidbody car = Game.Get<Rigidbody>("CarManager/Blue1");
        Transform platform = Game.Find("Pitch/LiftRoot/0/Lift(Clone)/Platform").transform;
        // The expected velocity is the unit vector from the car's position before the lift fires
        // toward (0, 50, 0), times 20.
        Vector3 dir = (new Vector3(0, 50, 0) - car.transform.position).normalized;
        Game.Do("enter Pitch/LiftRoot/0/Lift(Clone) CarManager/Blue1");
        Near(dir * 20, car.velocity);
        float top = 0;
        // Samples the platform's height scale every 0.03 s for about 1.2 s. The peak must be
        // exactly 3, and the scale must end back at 1 with its TweenScale stopped.
        for (int i = 0; i < 40; i++)
        {
            Game.Do("wait 0.03");
            top = Mathf.Max(top, platform.localScale.y);
        }
        Assert.Equal(3f, top);
        Assert.Equal(1f, platform.localScale.y);
        Assert.False(platform.GetComponent<TweenScale>().enabled);
    }
}
