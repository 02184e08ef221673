/*
 * Weapon picker. On show, owned weapons are drawn white and unowned ones grey. Clicking an owned
 * weapon equips its index and closes the window, while clicking an unowned one does nothing.
 */
using UnityEngine;

public class SelectWeaponView : WindowView
{
    public GameObject closeBt;
    // One per weapon id, each with its UISprite.
    public GameObject[] weapons;
}

public class SelectWeapon : WindowBase
{
    internal SelectWeaponView gameView;

    protected override void Register()
    {
        gameView = (SelectWeaponView)view;
        UIEventListener.Get(gameView.closeBt).onClick += OnClose;
        for (int i = 0; i < gameView.weapons.Length; i++)
        {
            UIEventListener.Get(gameView.weapons[i]).onClick += OnWeaponClick;
        }
    }

    public override void Show()
    {
        base.Show();
        bool[] bought = Singleton<GameDataManager>.Instance.playerData.hasBoughtWeapon;
        for (int i = 0; i < gameView.weapons.Length; i++)
        {
            // Mid grey marks a weapon that is not bought.
            gameView.weapons[i].GetComponent<UISprite>().color = bought[i] ? Color.white : new Color(0.5f, 0.5f, 0.5f);
        }
    }

    void OnWeaponClick(GameObject go)
    {
        // The button's array index is the weapon id saved in weaponID.
        int idx = System.Array.IndexOf(gameView.weapons, go);
        if (Singleton<GameDataManager>.Instance.playerData.hasBoughtWeapon[idx])
        {
            Singleton<GameDataManager>.Instance.playerData.weaponID = idx;
            Hide();
        }
    }

    void OnClose(GameObject go)
    {
        Hide();
    }
}
