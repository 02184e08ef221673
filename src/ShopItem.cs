/*
 * A garage list entry that maps its tab and id onto the matching owned flag, the part shown on the
 * display car and the equipped part. ShowItem puts the part on the display car, then updates the
 * garage buttons, BP score, slides and info text. ShowMark only sets the owned mark and, for the
 * part being shown, the buttons. ShowButtons picks equip, own or buy in that order, with the price
 * read from the tab's CSV table.
 */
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
        // Looked up through UIManager on each use; the as cast gives null if the window found is
        // not a GarageWin.
        get { return Singleton<UIManager>.Instance.GetWindowByName(WindowName.GarageWin) as GarageWin; }
    }

    bool IsBought()
    {
        PlayerData p = Singleton<GameDataManager>.Instance.playerData;
        // Any tab above 4 falls to the weapon case, in this switch and in the others.
        switch (tab)
        {
            case 0:
                return p.hasBoughtCar[id];
            case 1:
                // Vent and wheel ids index their owned arrays directly, so id 1 reads slot 1.
                return p.hasBoughtVent[id];
            case 2:
                return p.hasBoughtWheel[id];
            case 3:
                // Ornament ids 1..9 index the ten-slot array directly, so slot 0 is never read
                // here.
                return p.hasBoughtOr[id];
            case 4:
                return p.hasBoughtFire[id];
            default:
                return p.hasBoughtWeapon[id];
        }
    }

    // The part of this tab shown on the display car.
    int ShownID()
    {
        UIScene s = Singleton<UIScene>.Instance;
        switch (tab)
        {
            case 0:
                return s.currentCarID;
            case 1:
                return s.currentVentID;
            case 2:
                return s.currentWheelID;
            case 3:
                return s.currentOrID;
            case 4:
                return s.currentFireID;
            default:
                return s.currentWeaponID;
        }
    }

    // The part of this tab the player has equipped.
    int EquippedID()
    {
        PlayerData p = Singleton<GameDataManager>.Instance.playerData;
        switch (tab)
        {
            case 0:
                return p.carID;
            case 1:
                return p.ventID;
            case 2:
                return p.wheelID;
            case 3:
                return p.orID;
            case 4:
                return p.fireID;
            default:
                return p.weaponID;
        }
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
        // Tab 5 is the weapon list; every other tab shows the special power text.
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
        // Only the entry that matches the part on the display car sets the buttons, so the buttons
        // follow the part being shown.
        if (ShownID() == id)
        {
            ShowButtons();
        }
    }

    void ShowButtons()
    {
        GarageWin win = Window;
        // Equipped comes before owned, and owned before buy.
        if (EquippedID() == id)
        {
            win.ShowEquip();
            return;
        }
        if (IsBought())
        {
            win.ShowOwn();
            return;
        }
        // Car, fire and weapon rows sit at id; vent, wheel and ornament rows sit at id - 1.
        // Example: wheel id 2 reads tyreData[1].
        CSVData d = CSVData.instance;
        switch (tab)
        {
            case 0:
                win.ShowBuy(d.carItemData[id].unit, d.carItemData[id].cost);
                break;
            case 1:
                // Vent prices come from rocketData, the same table GetBPValue uses for vents.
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

    /// <summary>
    /// NGUI calls OnClick on the clicked object. The garage gets a zero-based index, so vent, wheel
    /// and ornament ids 1..n become 0..n-1; for example, wheel 3 gives 2.
    /// </summary>
    void OnClick()
    {
        // Car, fire and weapon ids are passed unchanged, since they already start at 0.
        Window.SelectItem(tab >= 1 && tab <= 3 ? id - 1 : id);
    }
}
