using UnityEngine;

/// <summary>
/// One part in a garage list. tab: 0 car, 1 vent, 2 wheel, 3 ornament, 4 fire, 5 weapon.
/// id: car 0..5, vent/wheel 1..6, ornament 1..9, fire 0..9, weapon 0..9.
/// </summary>
public class ShopItem : MonoBehaviour
{
    public int tab;
    public int id;
    public UISprite ownMark;

    GarageWin Window
    {
        get { return Singleton<UIManager>.Instance.GetWindowByName(WindowName.GarageWin) as GarageWin; }
    }

    T ByTab<T>(params T[] values)
    {
        return values[tab];
    }

    bool IsBought()
    {
        PlayerData p = Singleton<GameDataManager>.Instance.playerData;
        return ByTab(p.hasBoughtCar, p.hasBoughtVent, p.hasBoughtWheel, p.hasBoughtOr, p.hasBoughtFire, p.hasBoughtWeapon)[id];
    }

    public void ShowItem()
    {
        UIScene scene = Singleton<UIScene>.Instance;
        switch (tab)
        {
            case 0:
                scene.ChangeCar(id);
                break;
            case 1:
                scene.ChangeVent(id);
                break;
            case 2:
                scene.ChangeWheel(id);
                break;
            case 3:
                scene.ChangeOrnament(id);
                break;
            case 4:
                scene.ChangeFireID(id);
                break;
            default:
                scene.ChangeWeapID(id);
                break;
        }
        ShowButtons();
        GarageWin win = Window;
        win.SetBPScore();
        win.ShowSlides();
        if (tab == 5)
        {
            win.ShowWeaponInfo();
        }
        else
        {
            win.ShowSpecialPower();
        }
    }

    /// <summary>
    /// Owned mark; the part shown on the display car also sets the garage buttons.
    /// </summary>
    public void ShowMark()
    {
        ownMark.enabled = IsBought();
        UIScene s = Singleton<UIScene>.Instance;
        if (ByTab(s.currentCarID, s.currentVentID, s.currentWheelID, s.currentOrID, s.currentFireID, s.currentWeaponID) == id)
        {
            ShowButtons();
        }
    }

    void ShowButtons()
    {
        PlayerData p = Singleton<GameDataManager>.Instance.playerData;
        GarageWin win = Window;
        if (ByTab(p.carID, p.ventID, p.wheelID, p.orID, p.fireID, p.weaponID) == id)
        {
            win.ShowEquip();
            return;
        }
        if (IsBought())
        {
            win.ShowOwn();
            return;
        }
        CSVData d = CSVData.instance;
        switch (tab)
        {
            case 0:
                win.ShowBuy(d.carItemData[id].unit, d.carItemData[id].cost);
                break;
            case 1:
                win.ShowBuy(d.rocketData[id - 1].unit, d.rocketData[id - 1].cost);
                break;
            case 2:
                win.ShowBuy(d.tyreData[id - 1].unit, d.tyreData[id - 1].cost);
                break;
            case 3:
                win.ShowBuy(d.decorData[id - 1].unit, d.decorData[id - 1].cost);
                break;
            case 4:
                win.ShowBuy(d.fireData[id].unit, d.fireData[id].cost);
                break;
            default:
                win.ShowBuy(d.weaponData[id].unit, d.weaponData[id].cost);
                break;
        }
    }

    void OnClick()
    {
        Window.SelectItem(tab >= 1 && tab <= 3 ? id - 1 : id);
    }
}
