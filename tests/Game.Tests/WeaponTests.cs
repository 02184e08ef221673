/*
 * Fires props inside a loaded pitch-2 match and checks which cars are crashed, frozen or revived
 * and what happens to the pooled props. Use gives a car a prop, then fires it through the prop
 * button for Blue0 or by calling UseProp for any other car. Car fetches a car's CarBase. Matches
 * start through PitchTests.Match, and velocities are compared with PitchTests.Near.
 */
using UnityEngine;
using Xunit;

public class WeaponTests
{
    static void Use(string car, PropType prop)
    {
        Game.Do("call CarManager/" + car + " CarProps.OnGetProp " + prop,
            car == "Blue0" ? "click \"UI Root/GameWin(Clone)/PropBt\"" : "call CarManager/" + car + " CarProps.UseProp");
    }

    static CarBase Car(string name)
    {
        return Game.Get<CarBase>("CarManager/" + name);
    }

    [Fact]
    public void MissileFromThePropButtonPassesItsOwnTeamAndCrashesAnEnemy()
    {
        PitchTests.Match(2);
        Use("Blue0", PropType.Missile);
        GameObject missile = Game.Find("PropsPool/Missile(Clone)");
        Assert.False(Game.Find("UI Root/GameWin(Clone)/PropBt").activeSelf);
        // Hits on the shooter and a teammate leave the missile active.
        Game.Do("hit PropsPool/Missile(Clone) CarManager/Blue0", "hit PropsPool/Missile(Clone) CarManager/Blue1");
        Assert.True(missile.activeSelf);
        // The enemy hit 0.2 s later crashes Red0, hides its body, deactivates the missile and
        // leaves a baoza particle in ParticlePool, and 3 s later Red0 is alive again.
        Game.Do("wait 0.2", "hit PropsPool/Missile(Clone) CarManager/Red0");
        Assert.True(Car("Red0").isDead);
        Assert.False(Car("Blue0").isDead);
        Assert.False(Game.Find("CarManager/Red0/Body").activeSelf);
        Assert.False(missile.activeSelf);
        Assert.NotNull(Game.Find("ParticlePool/baoza(Clone)"));
        Game.Do("wait 3");
        Assert.False(Car("Red0").isDead);
    }

    [Fact]
    public void MissileClawAndSeekerEndInThePoolAndMoveTheBall()
    {
        PitchTests.Match(2);
        Rigidbody ball = Game.Get<Rigidbody>("Ball");
        Use("Blue0", PropType.Missile);
        Transform missile = Game.Find("PropsPool/Missile(Clone)").transform;
        Game.Do("wait 0.1", "hit PropsPool/Missile(Clone) Ball");
        // The ball is pushed upward and away from the missile's side along z, so its z velocity
        // times the missile's z is negative.
        Assert.True(ball.velocity.z * missile.position.z < 0 && ball.velocity.y > 0);
        Use("Blue0", PropType.Missile);
        // A missile that hits nothing is still active at 2.9 s and inactive by 3.1 s.
        Game.Do("wait 2.9");
        Assert.True(missile.gameObject.activeSelf);
        Game.Do("wait 0.2");
        Assert.False(missile.gameObject.activeSelf);
        Use("Blue0", PropType.Claw);
        Game.Do("hit PropsPool/Claw(Clone) Ball");
        // A claw hitting the ball sets the ball's velocity to (0, 5, 30) and is deactivated at
        // once.
        PitchTests.Near(new Vector3(0, 5, 30), ball.velocity);
        Assert.False(Game.Find("PropsPool/Claw(Clone)").activeSelf);
        Use("Blue0", PropType.SeekMissile);
        Transform seeker = Game.Find("PropsPool/SeekMissile(Clone)").transform;
        Game.Do("wait 0.1");
        // The seeker climbs above y 8 within 0.1 s, and within another second it has crashed Red0
        // and left Red1 alive.
        Assert.True(seeker.position.y > 8);
        Game.Do("wait 1");
        Assert.False(seeker.gameObject.activeSelf);
        Assert.True(Car("Red0").isDead);
        Assert.False(Car("Red1").isDead);
    }

    [Fact]
    public void MineLandsAheadAndCatchesOnlyEnemies()
    {
        PitchTests.Match(2);
        Use("Red0", PropType.Mine);
        Transform mine = Game.Find("PropsPool/Mine(Clone)").transform;
        Game.Do("wait 1");
        // After 1 s the mine lies 8 to 10 units ahead of Red0 along z. A teammate driving over it
        // leaves it active, while an enemy crashes and deactivates it.
        Assert.InRange((mine.position - Car("Red0").transform.position).z, 8f, 10f);
        Assert.True(Game.Find("PropsPool/Mine(Clone)/Bg").activeSelf);
        Game.Do("enter PropsPool/Mine(Clone) CarManager/Red1");
        Assert.True(mine.gameObject.activeSelf);
        Game.Do("enter PropsPool/Mine(Clone) CarManager/Blue2");
        Assert.True(Car("Blue2").isDead);
        Assert.False(mine.gameObject.activeSelf);
    }

    [Fact]
    public void ShieldStopsAttacksAndSpikesCrashTheAttacker()
    {
        PitchTests.Match(2);
        Use("Blue0", PropType.Shield);
        // Blue0's shield absorbs an enemy missile, and Blue1's spikes crash the attacker Red1
        // rather than Blue1.
        Use("Blue1", PropType.Spike);
        Assert.NotNull(Game.Find("CarManager/Blue0/Shield(Clone)"));
        Use("Red0", PropType.Missile);
        Game.Do("hit PropsPool/Missile(Clone) CarManager/Blue0");
        Assert.False(Car("Blue0").isDead);
        Use("Red1", PropType.Claw);
        Game.Do("hit PropsPool/Claw(Clone) CarManager/Blue1");
        Assert.False(Car("Blue1").isDead);
        Assert.True(Car("Red1").isDead);
        // After 5 s the shield is inactive, and the next missile crashes Blue0.
        Game.Do("wait 5");
        Assert.False(Game.Find("PropsPool/Shield(Clone)").activeSelf);
        Use("Red2", PropType.Missile);
        Game.Do("hit PropsPool/Missile(Clone) CarManager/Blue0");
        Assert.True(Car("Blue0").isDead);
    }

    [Fact]
    public void SolidDoorClosesTheOwnGoalForThePropTimeOfThePlayersLevel()
    {
        // At player level 3 the SolidDoor prop time is 5.6 s.
        PitchTests.Match(2, p => p.playerLevel = 3);
        Assert.Equal(5.6f, PropsSystem.GetPropTime(PropType.SolidDoor, 0), 3);
        Use("Blue0", PropType.SolidDoor);
        Game.Do("wait 1");
        Use("Red2", PropType.SolidDoor);
        Use("Blue1", PropType.SolidDoor);
        // The first blue gate ends after 5.6 s; Blue1's, like Red2's, holds its door 1 s longer.
        foreach (string wait in new[] { "wait 0", "wait 4.7" })
        {
            Game.Do(wait);
            foreach (string door in new[] { "Pitch/BlueDoor", "Pitch/RedDoor" })
            {
                Assert.Equal(LayerMask.NameToLayer("SolidDoor"), Game.Find(door).layer);
                Assert.True(Game.Find(door + "/SolidDoor/Door").activeSelf);
                Assert.False(Game.Find(door + "/Trigger").activeSelf);
            }
            Game.Do("enter Pitch/BlueDoor/Trigger Ball");
            Assert.Equal(0, GameManager.instance.gameSession.redScores);
        }
        // At 6.7 s all three gates have run out: both doors are back on layer 0 with triggers on,
        // and the same entry scores one red goal.
        Game.Do("wait 1");
        foreach (string door in new[] { "Pitch/BlueDoor", "Pitch/RedDoor" })
        {
            Assert.Equal(0, Game.Find(door).layer);
            Assert.False(Game.Find(door + "/SolidDoor/Door").activeSelf);
            Assert.True(Game.Find(door + "/Trigger").activeSelf);
        }
        Game.Do("enter Pitch/BlueDoor/Trigger Ball");
        Assert.Equal(1, GameManager.instance.gameSession.redScores);
    }

    [Fact]
    public void IceAndTimeStopHoldEnemiesAndTheWaveCrashesThoseNear()
    {
        PitchTests.Match(2);
        // Only Blue0 is moved to (0, 0.5, 5). Red0's Ice freezes it but not Blue1, and TimeStop
        // then freezes Blue1 as well.
        Car("Blue0").transform.position = new Vector3(0, 0.5f, 5);
        Use("Red0", PropType.Ice);
        Assert.Equal(RigidbodyConstraints.FreezeAll, Car("Blue0").rigidbody.constraints);
        Assert.NotEqual(RigidbodyConstraints.FreezeAll, Car("Blue1").rigidbody.constraints);
        Use("Red0", PropType.TimeStop);
        Assert.Equal(RigidbodyConstraints.FreezeAll, Car("Blue1").rigidbody.constraints);
        // Five seconds later Blue0 is no longer frozen, and the Wave then crashes Blue0 but not
        // Blue1.
        Game.Do("wait 5");
        Assert.NotEqual(RigidbodyConstraints.FreezeAll, Car("Blue0").rigidbody.constraints);
        Use("Red0", PropType.Wave);
        Assert.True(Car("Blue0").isDead);
        Assert.False(Car("Blue1").isDead);
    }
}
