/*
 * Plays short match scenes through Game's text commands and checks the results on transforms,
 * components, sounds and console output. Each fact starts its own run, with PitchTests.Match or
 * Game.Start, before driving it, and reads positions or angles only after a wait so that frame
 * updates have run. Out captures what a batch of commands prints, which lets the half-time test
 * look for the word interstitial.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CarTests
{
    static string Out(params string[] lines)
    {
        // Swaps the console writer only for the length of the commands; the finally puts the old
        // one back even when a command throws, so later tests still print to the real output.
        TextWriter was = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        try
        {
            Game.Do(lines);
        }
        finally
        {
            Console.SetOut(was);
        }
        return w.ToString();
    }

    static void Angles(float x, float y, Transform t)
    {
        // Precision 1 rounds both values to one decimal place before comparing, so an angle of
        // 31.68 matches 31.7.
        Assert.Equal(x, t.eulerAngles.x, 1);
        Assert.Equal(y, t.eulerAngles.y, 1);
    }

    [Fact]
    public void IndicatorsFollowAndFaceTheirTargets()
    {
        PitchTests.Match(2);
        Transform cam = Camera.main.transform, ball = Game.Find("Ball").transform, blue = Game.Find("CarManager/Blue0").transform;
        // The camera pose is set before the Show calls because the arrow and plate below are
        // expected at its angles, 20 and 30.
        cam.position = new Vector3(0, 10, -30);
        cam.eulerAngles = new Vector3(20, 30, 0);
        Game.Do("call Pitch/Arrow TargetArrow.Show /Ball 3", "call Pitch/Ref Ref.Show /CarManager/Red0 Red 2 \"Bob\"",
            "call Pitch/Circle PropCircle.Init /CarManager/Blue0 true", "call Pitch/Line PropLine.Init /CarManager/Blue0",
            "wait 0.1");
        Transform arrow = Game.Find("Pitch/Arrow").transform, plate = Game.Find("Pitch/Ref").transform;
        // The arrow's height above the ball matches the 3 passed to TargetArrow.Show.
        PitchTests.Near(ball.position + Vector3.up * 3, arrow.position);
        Angles(20, 30, arrow);
        Assert.Equal(10, arrow.localScale.x);
        PitchTests.Near(Game.Find("CarManager/Red0").transform.position + Vector3.up * 2.5f, plate.position);
        Angles(20, 30, plate);
        Assert.Equal(6, plate.localScale.x);
        Assert.Equal("xiutiao_hong", Game.Get<UISprite>("Pitch/Ref/Bar").spriteName);
        Assert.Equal("Bob", Game.Text("Pitch/Ref/Name"));
        Assert.Equal(Color.red, Game.Get<UILabel>("Pitch/Ref/Name").color);
        Transform circle = Game.Find("CarManager/Blue0/Circle").transform, line = Game.Find("CarManager/Blue0/Line").transform;
        // The circle's horizontal offset from Blue0, (3, 5.196), has length 6 (9 + 27 = 36), at a
        // fixed height of 0.5.
        PitchTests.Near(new Vector3(blue.position.x + 3, 0.5f, blue.position.z + 5.196f), circle.position);
        Assert.Equal(4, circle.localScale.x);
        PitchTests.Near(blue.position, line.position);
        Transform box = Game.Find("Pitch/PropRoot/0/PropSphere(Clone)/Trigger").transform.GetChild(0);
        // The box under the prop trigger must face the camera: its forward equals the unit vector
        // from the box to the camera.
        PitchTests.Near((cam.position - box.position).normalized, box.forward);
        Transform spot = Game.Find("Pitch/BallCam").transform;
        Angles(30, 270, spot);
        // Moving the ball and waiting one update turns BallCam: yaw goes from 270 to 240 here,
        // then to 292.5 with a new pitch for the next position.
        ball.position = new Vector3(40, 0, -40);
        Game.Do("wait 0.1");
        Angles(30, 240, spot);
        ball.position = new Vector3(30, 0, 10);
        Game.Do("wait 0.1");
        Angles(31.68f, 292.5f, spot);
        // Calling Init again on the existing circle with Red0 moves it, since it is then found
        // under CarManager/Red0, centred on that car.
        Game.Do("call CarManager/Blue0/Circle PropCircle.Init /CarManager/Red0 false", "wait 0.1");
        PitchTests.Near(Game.Find("CarManager/Red0").transform.position, Game.Find("CarManager/Red0/Circle").transform.position);
        Assert.Equal(18, Game.Find("CarManager/Red0/Circle").transform.localScale.x);
    }

    [Fact]
    public void WheelsSpinWithEngineSpeedAndPartsLoadTheirTextures()
    {
        PitchTests.Match(2, p => p.fireID = 4);
        Rotation wheels = Game.Get<Rotation>("CarManager/Blue0/Wheels");
        Rigidbody car = Game.Get<Rigidbody>("CarManager/Blue0");
        car.velocity = new Vector3(6, 0, 8);
        Game.Do("wait 0.1");
        // Speed is the velocity's length: (6, 0, 8) gives 10, so 259.2 is 25.92 per unit; at 50
        // the expected 720 is below 50 × 25.92 = 1296.
        Assert.Equal(259.2f, wheels.rotateSpeed, 2);
        car.velocity = new Vector3(0, 0, 50);
        Game.Do("wait 0.5");
        Assert.Equal(720, wheels.rotateSpeed);
        // A nonzero pitch shows the wheels were actually turned during the 0.5 s wait, not only
        // given a speed.
        Assert.NotEqual(0, wheels.transform.localEulerAngles.x);
        Material fire = Game.Get<Renderer>("CarManager/Blue0/BoostFire").sharedMaterial;
        Assert.Equal("huoyan05", fire.mainTexture.name);
        // LoadTexture changes the texture on the same material, so the reference read earlier sees
        // the new name.
        Game.Do("call CarManager/Blue0/BoostFire LoadFireTexture.LoadTexture 9");
        Assert.Equal("huoyan010", fire.mainTexture.name);
        Game.Do("drag \"UI Root/GameWin(Clone)/Joystick\" 30");
        Assert.Equal(0.5f, Game.Get<Joystic>("UI Root/GameWin(Clone)/Joystick").currentNPosition.x, 3);
        // Starting again mid-test begins a new run on a new save, here with weapon 1, and reloads
        // scene 0 where the weapon preview is.
        Game.Start(p => p.weaponID = 1);
        Assert.Equal("wuqi04", Game.Get<Renderer>("UIScene/MoodBox/Weapon").sharedMaterial.mainTexture.name);
        Game.Do("call UIScene/MoodBox/Weapon LoadWeaponTexture.LoadTexture 9");
        Assert.Equal("wuqi08", Game.Get<Renderer>("UIScene/MoodBox/Weapon").sharedMaterial.mainTexture.name);
    }

    [Fact]
    public void HalfTimeShowsScoresAndClampedLogosThenAClickStartsTheSecondHalf()
    {
        // Team indexes 5 and 12 feed the logos checked after the half-time window opens.
        PitchTests.Match(2, p => { p.myTeamIdx = 5; p.normalMatchCup[0].teamIdx2 = 12; });
        Game.Find("Ball").transform.position = new Vector3(0, 0, 49);
        // The ball is placed at z 49 first; entering the red goal's trigger scores and puts the
        // ball back at the origin.
        Game.Do("enter Pitch/RedDoor/Trigger Ball");
        PitchTests.Near(Vector3.zero, Game.Find("Ball").transform.position);
        AudioManager audio = Singleton<AudioManager>.Instance;
        Assert.Equal("gameplay_ballcrash_2", audio.sound.clip.name);
        Game.Do("wait 0.3");
        Assert.Equal("gameplay_scorehooter", audio.sound2.clip.name);
        // Two more ball entries and one car in the blue goal leave the scores at 2 to 1, so the
        // car entering the trigger does not count.
        Game.Do("enter Pitch/RedDoor/Trigger Ball", "enter Pitch/BlueDoor/Trigger Ball", "enter Pitch/BlueDoor/Trigger CarManager/Red0");
        Assert.Equal("2", Game.Text("UI Root/GameWin(Clone)/BlueScore"));
        string win = "UI Root/HalfTimeWin(Clone)";
        // Opening the window and waiting 1.4 s prints no interstitial; only the first click on its
        // background does, within 0.2 s, and that click leaves the window open.
        Assert.DoesNotContain("interstitial", Out("call \"UI Root\" UIManager.ShowWin HalfTimeWin", "wait 1.4"));
        Assert.Equal("2", Game.Text(win + "/BlueScore"));
        Assert.Equal("1", Game.Text(win + "/RedScore"));
        Assert.Equal("m3", Game.Get<UISprite>(win + "/BlueLogo").spriteName);
        Assert.Equal("10", Game.Get<UISprite>(win + "/RedLogo").spriteName);
        Game.Do("click \"" + win + "/Bg\"");
        Assert.True(Game.Find(win).activeSelf);
        Assert.Contains("interstitial", Out("wait 0.2"));
        // The ball is moved off the origin so that the second click's reset to Vector3.zero can be
        // seen, along with the cars' respawn points.
        Game.Find("Ball").transform.position = new Vector3(5, 0, 5);
        Game.Do("wait 0.2", "click \"" + win + "/Bg\"", "wait 0.1");
        Assert.False(Game.Find(win).activeSelf);
        Assert.Equal(WindowName.GameWin, Game.Current.winName);
        PitchInfo pitch = Game.Get<PitchInfo>("Pitch");
        PitchTests.Near(pitch.blueRespawnPos[1].position, Game.Find("CarManager/Blue0").transform.position);
        PitchTests.Near(pitch.redRespawnPos[4].position, Game.Find("CarManager/Red2").transform.position);
        PitchTests.Near(Vector3.zero, Game.Find("Ball").transform.position);
    }
}
