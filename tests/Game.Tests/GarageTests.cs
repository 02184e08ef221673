/*
 * Drives the garage window over the 3D menu scene: browsing cars and parts with the arrow and tab
 * buttons, buying and equipping them, and checking the coins, gems and battle points left in the
 * save. G is the garage window's path prefix, and Click wraps each path in quotes because the path
 * holds a space. On reads a GameObject's own active flag, not whether its parents are active too.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GarageTests
{
    const string G = "UI Root/GarageWin(Clone)/";

    static UIScene Scene
    {
        get { return Singleton<UIScene>.Instance; }
    }

    static void Click(params string[] paths)
    {
        foreach (string p in paths)
        {
            Game.Do("click \"" + G + p + "\"");
        }
    }

    static bool On(string path)
    {
        return Game.Find(path).activeSelf;
    }

    static string Texture(string path)
    {
        return Game.Get<Renderer>(path).sharedMaterial.mainTexture.name;
    }

    // The first garage visit pops the sale offer up over the garage: closed as a user would.
    static void OpenGarage()
    {
        Game.Do("click UIScene/CarRoot", "click \"UI Root/SaleWin(Clone)/Close\"");
    }

    [Fact]
    public void CarClickOpensTheGarageOnTheOwnedCarAndTabsBrowseItsParts()
    {
        Game.Start(p => { p.carID = 1; p.hasBoughtCar[1] = true; });
        OpenGarage();
        // Opening with car 1 owned and equipped shows that car with Equip rather than Buy.
        Assert.Equal(1, Scene.currentCarID);
        Assert.True(On(G + "Equip"));
        // Right previews the next car, Car2(Clone), which is not owned: Buy shows the price 8000
        // and the info panel its BP of 300 with a +80 delta.
        Click("Right");
        Assert.True(On("UIScene/CarRoot/Car2(Clone)"));
        Assert.True(On(G + "Buy"));
        Assert.Equal("8000", Game.Text(G + "Buy/Label"));
        Assert.Equal("300", Game.Text(G + "Info/BP"));
        Assert.Equal("+80", Game.Text(G + "Info/BP/Delta"));
        Assert.Equal("xiutiao_hong", Game.Get<UISprite>(G + "Info/V/Delta").spriteName);
        // On the vent tab, Left moves to vent 6, whose power text comes from rocketData row 5.
        Click("Tabs/Vent", "Left");
        Assert.True(On(G + "Vent") && !On(G + "Car"));
        Assert.Equal(6, Scene.currentVentID);
        Assert.True(On("UIScene/CarRoot/Car1(Clone)/Vents/6"));
        Assert.Equal(CSVData.instance.rocketData[5].special, Game.Text(G + "Info/Power"));
        Click("Tabs/Weapon", "Right");
        // The weapon tab swaps the car for the MoodBox preview; Right picks the weapon whose
        // description is in weaponData row 1.
        Assert.True(On("UIScene/MoodBox") && !On("UIScene/CarRoot/Car1(Clone)"));
        Assert.Equal(CSVData.instance.weaponData[1].describe, Game.Text(G + "Info/Power"));
        Game.Do("drag UIScene/MoodBox 40");
        Assert.NotEqual(0f, Game.Find("UIScene/MoodBox").transform.localEulerAngles.y);
        Click("Tabs/Fire", "Fire/2", "Tabs/Weapon");
        Assert.Equal("wuqi01", Texture("UIScene/MoodBox/Weapon"));
        Click("Tabs/Car");
        // Back on the car tab, the equipped vent 1 is shown again and the previewed vent 6 is
        // hidden.
        Assert.True(On("UIScene/CarRoot/Car1(Clone)/Vents/1") && !On("UIScene/CarRoot/Car1(Clone)/Vents/6"));
        Click("Match");
        Assert.Equal(WindowName.MainWin, Game.Current.winName);
        Assert.Equal("huoyan01", Texture("UIScene/CarRoot/Car1(Clone)/BoostFire"));
    }

    [Fact]
    public void DraggingTheMenuCarTurnsItWithTheBoostFlameOnMeanwhile()
    {
        Game.Start();
        GameObject root = Game.Find("UIScene/CarRoot");
        // OnDragStart is sent directly; the flame is lit while dragging and off once the drag
        // command completes.
        root.SendMessage("OnDragStart");
        Assert.True(On("UIScene/CarRoot/Car0(Clone)/BoostFire"));
        float y = root.transform.localEulerAngles.y;
        Game.Do("drag UIScene/CarRoot 16");
        // A drag of 16 turns the car by -10 degrees, so y goes to (y + 350) mod 360.
        Assert.Equal((y + 350f) % 360f, root.transform.localEulerAngles.y, 2);
        Assert.False(On("UIScene/CarRoot/Car0(Clone)/BoostFire"));
        Game.Do("wait 0.2");
        // After 0.2 s the car's state is back to Rotation.
        Assert.Equal(UICarState.Rotation, Scene.carRotation.carState);
    }

    [Fact]
    public void BuyingACarSpendsCoinsEquipsItAndRestoresItsColourLater()
    {
        Game.Start(p => { p.coinNum = 5000; });
        OpenGarage();
        Click("Right");
        SetCarMainColor color = Game.Get<SetCarMainColor>("UIScene/CarRoot/Car1(Clone)/Body");
        Assert.False(color.isColorOn);
        Click("Buy");
        // Car 1 costs 3000 here: 5000 coins leave 2000, shown in the head bar.
        Assert.Equal("2000", Game.Text(G + "Head/Coin/Num"));
        Assert.True(Game.Player.hasBoughtCar[1]);
        Assert.Equal(1, Game.Player.carID);
        Assert.True(On(G + "Equip") && !On(G + "Buy"));
        Assert.True(Game.Get<ParticleSystem>("UIScene/BuyCarEffect").isPlaying);
        Assert.Equal("UI_fire", Singleton<AudioManager>.Instance.sound.clip.name);
        // The body colour stays off until 0.3 s after the purchase.
        Assert.False(color.isColorOn);
        Game.Do("wait 0.3");
        Assert.True(color.isColorOn);
        // Quit writes the save, which now holds the 2000 coins.
        Application.Quit();
        Assert.Contains("\"coinNum\":2000", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerData.json")));
    }

    [Fact]
    public void TooFewCoinsOrGemsOpenTheShopOnThatTab()
    {
        Game.Start(p => { p.coinNum = 50; });
        OpenGarage();
        // With 50 coins, Buy opens the shop on its Coin tab and changes neither the owned cars nor
        // the coins.
        Click("Right", "Buy");
        Assert.Equal(WindowName.ShopWin, Game.Current.winName);
        Assert.True(On("UI Root/ShopWin(Clone)/Coin") && !On("UI Root/ShopWin(Clone)/Gem"));
        Assert.False(Game.Player.hasBoughtCar[1]);
        Assert.Equal(50, Game.Player.coinNum);
        Game.Do("key escape");
        // Car 3 is priced in gems, so this time the shop opens on the Gem tab and the gem count
        // stays 10.
        Click("Car/3", "Buy");
        Assert.True(On("UI Root/ShopWin(Clone)/Gem") && !On("UI Root/ShopWin(Clone)/Coin"));
        Assert.Equal(10, Game.Player.gemNum);
    }

    [Fact]
    public void OwnButtonEquipsAnOwnedPartAndMaxBPOnlyRises()
    {
        Game.Start(p => { p.maxBP = 200; p.hasBoughtVent[6] = true; p.orID = 1; });
        Assert.Equal(200, Game.Player.maxBP);
        OpenGarage();
        // The HP bar fills to 1670 of 4500 for the starting car.
        Assert.Equal(1670f / 4500f, Game.Get<UISprite>(G + "Info/HP/Bar").fillAmount, 4);
        Click("Tabs/Vent", "Left");
        Assert.True(On(G + "Own"));
        Click("Own");
        Assert.Equal(6, Game.Player.ventID);
        Assert.True(On(G + "Equip") && !On(G + "Own"));
        Game.Do("key escape");
        // Leaving the garage sets maxBP from car 0, tyre 1, vent 6 and ornament 1, replacing the
        // 200 saved.
        Assert.Equal(Singleton<GameDataManager>.Instance.GetBPValue(0, 1, 6, 1), Game.Player.maxBP);
    }

    [Fact]
    public void GarageEntryAfterALoadShowsTheNextUnboughtPartOnce()
    {
        Game.Start(p => { p.hasBoughtCar = new[] { true, true, true, true, true, true }; p.hasBoughtVent[2] = true; });
        // The call commands set UIScene.nextWin and run Loading.LoadToUI, so the menu reloads
        // straight into the garage; the sale pop-up is closed as usual.
        Game.Do("call - UIScene.nextWin GarageWin", "call - Loading.LoadToUI", "wait 0.3", "click \"UI Root/SaleWin(Clone)/Close\"");
        Assert.Equal(WindowName.GarageWin, Game.Current.winName);
        // With every car owned, the garage opens on tab 1 at vent 3, with vent 2 marked bought in
        // the save.
        Assert.Equal(1, GarageWin.currentTab);
        Assert.Equal(3, Scene.currentVentID);
        // Switching tabs drops that preview, and the vent goes back to 1.
        Click("Tabs/Car");
        Assert.Equal(0, GarageWin.currentTab);
        Assert.Equal(1, Scene.currentVentID);
    }
}
