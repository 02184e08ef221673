/*
 * Runs three windows of a car game built on NGUI-style widgets: the garage, the half-time score
 * screen and the league menu. GarageWin keeps a static tab index that picks which UIScene preview
 * ID, item list and CSV table are in use. It previews items, shows buy, equip or own buttons,
 * spends coins or gems, writes the chosen IDs into player data, and redraws the battle-power label
 * and three stat sliders. Each change follows one refresh order: update player data, recache BP
 * with GetCarBP, recompute totals with CalcCurrentV, then redraw with ShowSelectTabItem.
 * HalfTimeWin shows scores and team logos and ignores taps until a short coroutine marks it ready.
 * LeagueMenuView plays its tweens when shown and rewinds them when hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every method that reads gameView depends on Register having cast and stored the view first.
/// </summary>
public class GarageWin : WindowBase
{
    /// <summary>
    /// Static, so the tab survives closing and reopening the window. Values 0 to 5 select entries
    /// in gameView.itemsCollects, content, bigBt and smallBt, and pick the matching UIScene
    /// current*ID; any other value makes most branches below do nothing.
    /// </summary>
    public static int currentTab;
    /// <summary>
    /// Caps used in two ways: CalcCurrentV clamps summed stats to them, and ShowSlides divides by
    /// them to get slider fractions. For example, an HP total of 2250 draws at 2250 / 4500 = 0.5.
    /// </summary>
    public const float MAX_HP = 4500f;
    public const float MAX_V = 150f;
    public const float MAX_N2O = 400f;
    /// <summary>
    /// One-shot flag. CheckBoost clears it on its first call, so the automatic jump to an unbought
    /// upgrade happens only once unless other code sets it back to true.
    /// </summary>
    public static bool isShowBoost = true;
    internal GarageView gameView;
    private Transform[] cacheSmallTrans;
    /// <summary>
    /// Battle power of the equipped loadout, cached by GetCarBP. SetBPScore compares it with the BP
    /// of the previewed loadout, so it must be recached whenever an equipped ID changes.
    /// </summary>
    private int carBp;
    /// <summary>
    /// Equipped stat totals, already clamped to the MAX_ caps by CalcCurrentV; ShowSlides uses them
    /// as the base of every slider.
    /// </summary>
    private float currentHP;
    private float currentN2O;
    private float currentV;

    /// <summary>
    /// Serves both as the match button handler and as the escape path. The GameObject argument is
    /// never read, which is why OnEscape can pass null.
    /// </summary>
    public void Match(GameObject go)
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.MainWin);
        Singleton<UIScene>.Instance.ShowMainWin();
    }

    /// <summary>
    /// Works like Show, but always opens tab 0 with the equipped car selected and never calls
    /// CheckBoost, so the one-shot boost flag is left as it is.
    /// </summary>
    public void ShowOwningCar()
    {
        base.Show();
        Singleton<UIScene>.Instance.LoadPlayerCar();
        this.GetCarBP();
        this.HideAllBts();
        currentTab = 0;
        this.ShowTab();
        this.ShowSelectTabItem();
        this.SelectItem(Singleton<GameDataManager>.Instance.playerData.carID);
        // The sale popup opens only outside the tutorial, when a sale is available and it has not
        // yet been shown in the garage. Show repeats this same test.
        if (!TutorialManager.isInTut && Singleton<GameDataManager>.Instance.CouldShowSale() && !Singleton<GameDataManager>.Instance.HaveShowSaleGarage())
        {
            Singleton<UIManager>.Instance.ShowPopWin(WindowName.SaleWin, true);
        }
    }

    /// <summary>
    /// Leaves only the buy button visible and forwards type and num to the view for display.
    /// </summary>
    public void ShowBuy(int type, int num)
    {
        // The buy button is switched on only when it is currently inactive.
        if (!this.gameView.buyBt.active)
        {
            this.gameView.buyBt.SetActiveRecursively(true);
        }
        this.gameView.equipBt.SetActiveRecursively(false);
        this.gameView.ownBt.SetActiveRecursively(false);
        this.gameView.ShowBuy(type, num);
    }

    /// <summary>
    /// Searches cars, then vents, then wheels for the first unbought upgrade above the equipped
    /// one. It sets currentTab to that category and returns the result as an item index. It returns
    /// -1 without touching the tab when the flag was already consumed or nothing is found.
    /// </summary>
    public int CheckBoost()
    {
        if (!isShowBoost)
        {
            return -1;
        }
        isShowBoost = false;
        int num = this.CheckCar();
        if (num != -1)
        {
            currentTab = 0;
            return num;
        }
        num = this.CheckVent();
        if (num != -1)
        {
            currentTab = 1;
            return num;
        }
        num = this.CheckWheel();
        if (num != -1)
        {
            currentTab = 2;
            return num;
        }
        return -1;
    }

    /// <summary>
    /// Car IDs run 0 to 5 and index hasBoughtCar directly. Example: carID 2 with hasBoughtCar[3]
    /// false returns 3. A carID of 5 or more returns -1 at once because no higher car exists.
    /// </summary>
    public int CheckCar()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        if (playerData.carID >= 5)
        {
            return -1;
        }
        for (int i = playerData.carID + 1; i < 6; i++)
        {
            if (!playerData.hasBoughtCar[i])
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Vent IDs run 1 to 6; the scan reads hasBoughtVent up to index 6, so that array needs at
    /// least seven entries. The hit is returned as i - 1. Example: ventID 2 with hasBoughtVent[3]
    /// false returns 2.
    /// </summary>
    public int CheckVent()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        if (playerData.ventID >= 6)
        {
            return -1;
        }
        for (int i = playerData.ventID + 1; i <= 6; i++)
        {
            if (!playerData.hasBoughtVent[i])
            {
                return i - 1;
            }
        }
        return -1;
    }

    /// <summary>
    /// Same scan as CheckVent, over wheel IDs 1 to 6 and hasBoughtWheel. Example: wheelID 6 returns
    /// -1 immediately.
    /// </summary>
    public int CheckWheel()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        if (playerData.wheelID >= 6)
        {
            return -1;
        }
        for (int i = playerData.wheelID + 1; i <= 6; i++)
        {
            if (!playerData.hasBoughtWheel[i])
            {
                return i - 1;
            }
        }
        return -1;
    }

    /// <summary>
    /// Reads the equipped car, wheel, vent and or IDs from player data, so it must run after any of
    /// them change and before SetBPScore redraws.
    /// </summary>
    public void GetCarBP()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        this.carBp = Singleton<GameDataManager>.Instance.GetBPValue(playerData.carID, playerData.wheelID, playerData.ventID, playerData.orID);
    }

    public void HideAllBts()
    {
        this.gameView.buyBt.SetActiveRecursively(false);
        this.gameView.equipBt.SetActiveRecursively(false);
        this.gameView.ownBt.SetActiveRecursively(false);
    }

    public override void OnEscape()
    {
        this.Match(null);
    }

    /// <summary>
    /// Reads the preview ID for the current tab, steps it one to the left or right with
    /// wrap-around, and passes the result to SelectItem as an array index. A tab outside 0 to 5
    /// leaves itemIdx at -1, and nothing happens.
    /// </summary>
    public void ChangeItem(bool isLeft)
    {
        int itemIdx = -1;
        if (currentTab == 0)
        {
            itemIdx = Singleton<UIScene>.Instance.currentCarID;
        }
        else if (currentTab == 1)
        {
            itemIdx = Singleton<UIScene>.Instance.currentVentID;
        }
        else if (currentTab == 2)
        {
            itemIdx = Singleton<UIScene>.Instance.currentWheelID;
        }
        else if (currentTab == 3)
        {
            itemIdx = Singleton<UIScene>.Instance.currentOrID;
        }
        else if (currentTab == 4)
        {
            itemIdx = Singleton<UIScene>.Instance.currentFireID;
        }
        else if (currentTab == 5)
        {
            itemIdx = Singleton<UIScene>.Instance.currentWeaponID;
        }
        Debug.LogError("CurrTab: " + currentTab);
        Debug.LogError("CurrIdx before: " + itemIdx);
        if (itemIdx != -1)
        {
            if (isLeft)
            {
                Debug.LogError("Change left");
                itemIdx--;
                // Tabs 1 to 3 hold 1-based IDs while carItems is 0-based, so one extra decrement
                // turns the ID into an index. Example: tab 1 with currentVentID 3 gives index 1
                // going left and index 3 going right.
                if (currentTab <= 3 && currentTab >= 1)
                {
                    itemIdx--;
                }
                // Stepping left past index 0 wraps to the last item. Example: tab 2 with wheel ID
                // 1 gives 1 - 1 - 1 = -1, which becomes Length - 1.
                if (itemIdx < 0)
                {
                    itemIdx = this.gameView.itemsCollects[currentTab].carItems.Length - 1;
                }
            }
            else
            {
                Debug.LogError("Change right");
                itemIdx++;
                if (currentTab <= 3 && currentTab >= 1)
                {
                    itemIdx--;
                }
                // Stepping right wraps by modulo, so one past the last index becomes 0.
                itemIdx %= this.gameView.itemsCollects[currentTab].carItems.Length;
            }
            Debug.LogError("CurrIdx after: " + itemIdx);
            this.SelectItem(itemIdx);
        }
    }

    /// <summary>
    /// Recursive depth-first walk that only logs each parent and child name; it changes nothing.
    /// </summary>
    private void OnShowChild(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Debug.Log("!!父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
            this.OnShowChild(parent.GetChild(i));
        }
    }

    private void OnShowText(Transform parent)
    {
        // The parameterless GetComponentsInChildren skips inactive objects, so labels under hidden
        // children are not logged.
        UILabel[] uiLabels = parent.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < uiLabels.Length; i++)
        {
            Debug.Log("!!字体父对象的名字是：" + uiLabels[i].transform.parent.name + "字体的名字是：" + uiLabels[i].transform.name + "字体是" + uiLabels[i].text);
        }
    }

    /// <summary>
    /// Full garage refresh, also run by every tab-button click. CheckBoost must run before ShowTab
    /// because it may change currentTab.
    /// </summary>
    public override void Show()
    {
        Debug.Log("!! GarageWin Show ============");
        base.Show();
        Singleton<UIScene>.Instance.LoadPlayerCar();
        this.GetCarBP();
        this.HideAllBts();
        int itemIdx = this.CheckBoost();
        // Tutorial state 2 forces the or tab with item 0, overriding whatever CheckBoost chose.
        if (Singleton<GameDataManager>.Instance.playerData.tutorialState == 2)
        {
            currentTab = 3;
            itemIdx = 0;
        }
        Debug.LogError("Garage Show(): itemIdx: " + itemIdx);
        this.ShowTab();
        this.ShowSelectTabItem();
        // A result of -1 leaves the current preview as it is rather than selecting an item.
        if (itemIdx != -1)
        {
            this.SelectItem(itemIdx);
        }
        if (!TutorialManager.isInTut && Singleton<GameDataManager>.Instance.CouldShowSale() && !Singleton<GameDataManager>.Instance.HaveShowSaleGarage())
        {
            Singleton<UIManager>.Instance.ShowPopWin(WindowName.SaleWin, true);
        }

        // Overwrites the HP, V and No2 captions with fixed text. Each path is looked up under this
        // transform, and a missing path is skipped.
        if (transform.Find("GarageWin(Clone)/Info/HP"))
            transform.Find("GarageWin(Clone)/Info/HP").GetComponentInChildren<UILabel>().text = "生命";

        if (transform.Find("GarageWin(Clone)/Info/V"))
            transform.Find("GarageWin(Clone)/Info/V").GetComponentInChildren<UILabel>().text = "伤害";

        if (transform.Find("GarageWin(Clone)/Info/No2"))
            transform.Find("GarageWin(Clone)/Info/No2").GetComponentInChildren<UILabel>().text = "氮气";
    }

    /// <summary>
    /// itemIdx must be a valid index into the current tab's carItems; no range check is made. Index
    /// 0 scrolls the list back to its start, indexes above 5 scroll the item into view, and indexes
    /// 1 to 5 leave the scroll position unchanged.
    /// </summary>
    public void SelectItem(int itemIdx)
    {
        Debug.LogError("Select Item: " + itemIdx);
        ShopItem item = this.gameView.itemsCollects[currentTab].carItems[itemIdx];
        item.ShowItem();
        if (itemIdx == 0)
        {
            UIScrollView scrollView = this.gameView.itemsCollects[currentTab].GetComponent<UIScrollView>();
            scrollView.ResetPosition();
        }
        if (itemIdx > 5)
        {
            UIScrollView scrollView = this.gameView.itemsCollects[currentTab].GetComponent<UIScrollView>();
            Transform cachedTransform = scrollView.panel.cachedTransform;
            // All positions are converted into the panel's local space so the offset can be
            // subtracted from its localPosition directly.
            Vector3 itemPos = cachedTransform.InverseTransformPoint(item.transform.position);
            Vector3[] worldCorners = scrollView.panel.worldCorners;
            // NGUI worldCorners run bottom-left, top-left, top-right, bottom-right, so the average
            // of entries 0 and 3 is the centre of the bottom edge.
            Vector3 panelBottom = (worldCorners[0] + worldCorners[3]) * 0.5f;
            // The target sits half an item plus 2 units above the bottom edge. Example: an item
            // 100 high is aimed 52 units above the bottom, so it ends just inside the panel.
            Vector3 targetPos = cachedTransform.InverseTransformPoint(panelBottom) + new Vector3(0f, item.GetComponent<UIWidget>().height / 2 + 2, 0f);
            Vector3 offset = itemPos - targetPos;
            // Axes the scroll view cannot move along are zeroed so the spring only moves the panel
            // along its scroll direction.
            if (!scrollView.canMoveHorizontally)
            {
                offset.x = 0f;
            }
            if (!scrollView.canMoveVertically)
            {
                offset.y = 0f;
            }
            offset.z = 0f;
            // SpringPanel animates the panel to its new position at strength 16 instead of jumping
            // there.
            SpringPanel.Begin(scrollView.panel.cachedGameObject, scrollView.panel.cachedTransform.localPosition - offset, 16f);
        }
    }

    /// <summary>
    /// The preview BP uses UIScene's current IDs for car, wheel, vent and or; fire and weapon are
    /// not passed. carBp must already be fresh.
    /// </summary>
    public void SetBPScore()
    {
        int bPValue = Singleton<GameDataManager>.Instance.GetBPValue(Singleton<UIScene>.Instance.currentCarID, Singleton<UIScene>.Instance.currentWheelID, Singleton<UIScene>.Instance.currentVentID, Singleton<UIScene>.Instance.currentOrID);
        this.gameView.SetBPValue(this.carBp, bPValue);
    }

    /// <summary>
    /// Wires the match, buy and own buttons, and one shared handler for all small tab buttons.
    /// CalcCurrentV runs last so the cached totals exist before the first slider draw.
    /// </summary>
    protected override void Register()
    {
        this.gameView = (GarageView) this.view;
        this.gameView.Window = this;
        UIEventListener.Get(this.gameView.matchBt).onClick += this.Match;
        UIEventListener.Get(this.gameView.buyBt).onClick += this.BuyBtClick;
        UIEventListener.Get(this.gameView.ownBt).onClick += this.OwnBtClick;
        for (int i = 0; i < this.gameView.smallBt.Length; i++)
        {
            // All small buttons share ItemButtonClick, which finds the clicked tab by comparing
            // GameObject identity.
            UIEventListener.Get(this.gameView.smallBt[i]).onClick += this.ItemButtonClick;
        }
        this.CalcCurrentV();
    }

    /// <summary>
    /// Leaves only the equip button visible, switching it on only when it is currently inactive.
    /// </summary>
    public void ShowEquip()
    {
        this.gameView.buyBt.SetActiveRecursively(false);
        if (!this.gameView.equipBt.active)
        {
            this.gameView.equipBt.SetActiveRecursively(true);
        }
        this.gameView.ownBt.SetActiveRecursively(false);
    }

    public void ShowOwn()
    {
        this.gameView.buyBt.SetActiveRecursively(false);
        this.gameView.equipBt.SetActiveRecursively(false);
        if (!this.gameView.buyBt.active)
        {
            this.gameView.ownBt.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// The redraw step of every refresh: BP label, the tab's item list, then sliders. The sliders
    /// read the cached totals, so CalcCurrentV must run first.
    /// </summary>
    public void ShowSelectTabItem()
    {
        this.SetBPScore();
        this.gameView.itemsCollects[currentTab].ShowItem();
        this.ShowSlides();
    }

    /// <summary>
    /// Each slider gets two fractions: the equipped total divided by its cap, and the preview
    /// part's stat minus the equipped part's stat, also divided by the cap. Example: currentHP
    /// 2250, equipped car hp 1000, previewed car hp 1450 gives 0.5 and 0.1. Tabs 4 and 5 have no
    /// case, so the sliders keep their last values.
    /// </summary>
    public void ShowSlides()
    {
        switch (currentTab)
        {
            case 0:
            {
                int carID = Singleton<GameDataManager>.Instance.playerData.carID;
                int selectCarIdx = Singleton<UIScene>.Instance.currentCarID;
                float hpDelta = CSVData.instance.carItemData[selectCarIdx].hp - CSVData.instance.carItemData[carID].hp;
                this.gameView.SetSlider(0, this.currentHP / MAX_HP, hpDelta / MAX_HP);
                float speedDelta = CSVData.instance.carItemData[selectCarIdx].speed - CSVData.instance.carItemData[carID].speed;
                this.gameView.SetSlider(1, this.currentV / MAX_V, speedDelta / MAX_V);
                float fuelDelta = CSVData.instance.carItemData[selectCarIdx].max_fuel - CSVData.instance.carItemData[carID].max_fuel;
                this.gameView.SetSlider(2, this.currentN2O / MAX_N2O, fuelDelta / MAX_N2O);
                break;
            }
            case 1:
            {
                // Vent, wheel and or IDs are 1-based, so 1 is subtracted to index their 0-based
                // tables.
                int ventID = Singleton<GameDataManager>.Instance.playerData.ventID - 1;
                int selectVenIdx = Singleton<UIScene>.Instance.currentVentID - 1;
                float hpDelta = CSVData.instance.rocketData[selectVenIdx].hp - CSVData.instance.rocketData[ventID].hp;
                this.gameView.SetSlider(0, this.currentHP / MAX_HP, hpDelta / MAX_HP);
                float speedDelta = CSVData.instance.rocketData[selectVenIdx].speed - CSVData.instance.rocketData[ventID].speed;
                this.gameView.SetSlider(1, this.currentV / MAX_V, speedDelta / MAX_V);
                float fuelDelta = CSVData.instance.rocketData[selectVenIdx].max_fuel - CSVData.instance.rocketData[ventID].max_fuel;
                this.gameView.SetSlider(2, this.currentN2O / MAX_N2O, fuelDelta / MAX_N2O);
                break;
            }
            case 2:
            {
                int wheelID = Singleton<GameDataManager>.Instance.playerData.wheelID - 1;
                int selectWheelIdx = Singleton<UIScene>.Instance.currentWheelID - 1;
                float hpDelta = CSVData.instance.tyreData[selectWheelIdx].hp - CSVData.instance.tyreData[wheelID].hp;
                this.gameView.SetSlider(0, this.currentHP / MAX_HP, hpDelta / MAX_HP);
                float speedDelta = CSVData.instance.tyreData[selectWheelIdx].speed - CSVData.instance.tyreData[wheelID].speed;
                this.gameView.SetSlider(1, this.currentV / MAX_V, speedDelta / MAX_V);
                float fuelDelta = CSVData.instance.tyreData[selectWheelIdx].max_fuel - CSVData.instance.tyreData[wheelID].max_fuel;
                this.gameView.SetSlider(2, this.currentN2O / MAX_N2O, fuelDelta / MAX_N2O);
                break;
            }
            case 3:
            {
                int orID = Singleton<GameDataManager>.Instance.playerData.orID - 1;
                int selectOrIdx = Singleton<UIScene>.Instance.currentOrID - 1;
                // An or ID of 0 means none; this matches CalcCurrentV, which skips decor when orID
                // is below 0. With nothing equipped and nothing previewed, every delta is 0.
                if (orID < 0 && selectOrIdx < 0)
                {
                    this.gameView.SetSlider(0, this.currentHP / MAX_HP, 0f);
                    this.gameView.SetSlider(1, this.currentV / MAX_V, 0f);
                    this.gameView.SetSlider(2, this.currentN2O / MAX_N2O, 0f);
                    break;
                }
                if (orID >= 0)
                {
                    float hpDelta = CSVData.instance.decorData[selectOrIdx].hp - CSVData.instance.decorData[orID].hp;
                    this.gameView.SetSlider(0, this.currentHP / MAX_HP, hpDelta / MAX_HP);
                    float speedDelta = CSVData.instance.decorData[selectOrIdx].speed - CSVData.instance.decorData[orID].speed;
                    this.gameView.SetSlider(1, this.currentV / MAX_V, speedDelta / MAX_V);
                    float fuelDelta = CSVData.instance.decorData[selectOrIdx].max_fuel - CSVData.instance.decorData[orID].max_fuel;
                    this.gameView.SetSlider(2, this.currentN2O / MAX_N2O, fuelDelta / MAX_N2O);
                    break;
                }
                // With nothing equipped but a decor previewed, the preview's full stats are drawn
                // as the gain.
                this.gameView.SetSlider(0, this.currentHP / MAX_HP, CSVData.instance.decorData[selectOrIdx].hp / MAX_HP);
                this.gameView.SetSlider(1, this.currentV / MAX_V, CSVData.instance.decorData[selectOrIdx].speed / MAX_V);
                this.gameView.SetSlider(2, this.currentN2O / MAX_N2O, CSVData.instance.decorData[selectOrIdx].max_fuel / MAX_N2O);
                break;
            }
        }
    }

    /// <summary>
    /// Only some items carry special text: car 5, vent ID 6, wheel ID 6 (both read table row 5),
    /// and or IDs 8 and up (row ID - 1). Every other case passes false to ShowItemInfo. Tab 5 does
    /// nothing here.
    /// </summary>
    public void ShowSpecialPower()
    {
        if (currentTab != 5)
        {
            string info = string.Empty;
            switch (currentTab)
            {
                case 0:
                {
                    int selectCarIdx = Singleton<UIScene>.Instance.currentCarID;
                    if (selectCarIdx == 5)
                    {
                        info = CSVData.instance.carItemData[5].special;
                    }
                    if (info != string.Empty)
                    {
                        this.gameView.ShowItemInfo(info);
                    }
                    else
                    {
                        this.gameView.ShowItemInfo(false);
                    }
                    break;
                }
                case 1:
                {
                    int selectVenIdx = Singleton<UIScene>.Instance.currentVentID;
                    if (selectVenIdx == 6)
                    {
                        info = CSVData.instance.rocketData[5].special;
                    }
                    if (info != string.Empty)
                    {
                        this.gameView.ShowItemInfo(info);
                    }
                    else
                    {
                        this.gameView.ShowItemInfo(false);
                    }
                    break;
                }
                case 2:
                {
                    int selectWheelIdx = Singleton<UIScene>.Instance.currentWheelID;
                    if (selectWheelIdx == 6)
                    {
                        info = CSVData.instance.tyreData[5].special;
                    }
                    if (info != string.Empty)
                    {
                        this.gameView.ShowItemInfo(info);
                    }
                    else
                    {
                        this.gameView.ShowItemInfo(false);
                    }
                    break;
                }
                case 3:
                {
                    int selectOrIdx = Singleton<UIScene>.Instance.currentOrID;
                    if (selectOrIdx >= 8)
                    {
                        info = CSVData.instance.decorData[selectOrIdx - 1].special;
                    }
                    if (info != string.Empty)
                    {
                        this.gameView.ShowItemInfo(info);
                    }
                    else
                    {
                        this.gameView.ShowItemInfo(false);
                    }
                    break;
                }
                default:
                    this.gameView.ShowItemInfo(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Shows only the current tab's content and big button, and turns every other tab into a small
    /// button. Small buttons are stacked 62 units apart going down, and those after the current tab
    /// move a further 18 units. Example: with currentTab 2, small button 1 sits at -62 and small
    /// button 3 at -204.
    /// </summary>
    public void ShowTab()
    {
        for (int i = 0; i < this.gameView.content.Length; i++)
        {
            if (i != currentTab)
            {
                this.gameView.content[i].SetActiveRecursively(false);
                this.gameView.bigBt[i].SetActiveRecursively(false);
                this.gameView.smallBt[i].SetActiveRecursively(true);
                if (i < currentTab)
                {
                    this.gameView.smallBt[i].transform.SetLocalPositionY(-i * 62);
                }
                else
                {
                    this.gameView.smallBt[i].transform.SetLocalPositionY(-i * 62 - 18);
                }
            }
            else
            {
                this.gameView.content[i].SetActiveRecursively(true);
                this.gameView.bigBt[i].SetActiveRecursively(true);
                this.gameView.smallBt[i].SetActiveRecursively(false);
            }
        }
        // Turns the car model to a set pose for each tab; tab 5 rotates to a fixed target of 10.
        if (currentTab == 0 || currentTab == 2 || currentTab == 3)
        {
            Singleton<UIScene>.Instance.carRotation.MoveForwardRotation();
        }
        else if (currentTab == 1 || currentTab == 4)
        {
            Singleton<UIScene>.Instance.carRotation.MoveBackRotation();
        }
        else if (currentTab == 5)
        {
            Singleton<UIScene>.Instance.carRotation.RotationToTarget(10f);
        }
        // Tab 5 shows the weapon model and its description. All other tabs show the car, with the
        // boost fire visible only on tab 4.
        if (currentTab == 5)
        {
            Singleton<UIScene>.Instance.ShowWeapon();
            this.ShowWeaponInfo();
        }
        else
        {
            this.ShowSpecialPower();
            this.gameView.ShowItemInfo(false);
            Singleton<UIScene>.Instance.ShowCar();
            if (currentTab == 4)
            {
                Singleton<UIScene>.Instance.ShowBoostFire(true);
            }
            else
            {
                Singleton<UIScene>.Instance.ShowBoostFire(false);
            }
        }
    }

    public void ShowWeaponInfo()
    {
        // Weapon IDs index weaponData directly, unlike the 1-based vent, wheel and or IDs.
        WeaponData data = CSVData.instance.weaponData[Singleton<UIScene>.Instance.currentWeaponID];
        this.gameView.ShowItemInfo(data.describe);
    }

    /// <summary>
    /// Stores the index of the clicked small button; an unknown GameObject leaves the tab
    /// unchanged. Show then refreshes everything, and if the one-shot boost flag is still set,
    /// CheckBoost may replace the chosen tab.
    /// </summary>
    private void ItemButtonClick(GameObject go)
    {
        for (int i = 0; i < this.gameView.smallBt.Length; i++)
        {
            if (this.gameView.smallBt[i] == go)
            {
                currentTab = i;
                break;
            }
        }
        this.Show();
    }

    /// <summary>
    /// unit 0 means the price is in coins; any other unit means gems. On success the item is
    /// recorded as bought and equipped at once. isCoin starts true, so a tab outside 0 to 5 opens
    /// the coin shop.
    /// </summary>
    private void BuyBtClick(GameObject go)
    {
        bool isBought = false;
        bool isCoin = true;
        if (currentTab == 0)
        {
            int carIdx = Singleton<UIScene>.Instance.currentCarID;
            CarItemData data = CSVData.instance.carItemData[carIdx];
            if (data.unit == 0)
            {
                isCoin = true;
                // The test is >=, so an exact balance buys the item and leaves 0.
                if (Singleton<GameDataManager>.Instance.CoinNum >= data.cost)
                {
                    Singleton<GameDataManager>.Instance.CoinNum -= data.cost;
                    isBought = true;
                }
            }
            else
            {
                isCoin = false;
                if (Singleton<GameDataManager>.Instance.GemNum >= data.cost)
                {
                    Singleton<GameDataManager>.Instance.GemNum -= data.cost;
                    isBought = true;
                }
            }
            if (isBought)
            {
                // The car is equipped before BoughtCar records it, so both fields already hold the
                // new car when GetCarBP runs below.
                Singleton<GameDataManager>.Instance.playerData.carID = carIdx;
                Singleton<GameDataManager>.Instance.playerData.BoughtCar(carIdx);
                Singleton<UIScene>.Instance.PlayBuyCarEffect();
            }
        }
        else if (currentTab == 1)
        {
            int venIdx = Singleton<UIScene>.Instance.currentVentID;
            // Vent IDs are 1-based, so rocketData is read at ID - 1; wheel and or purchases below
            // do the same.
            RocketData data = CSVData.instance.rocketData[venIdx - 1];
            if (data.unit == 0)
            {
                isCoin = true;
                if (Singleton<GameDataManager>.Instance.CoinNum >= data.cost)
                {
                    Singleton<GameDataManager>.Instance.CoinNum -= data.cost;
                    isBought = true;
                }
            }
            else
            {
                isCoin = false;
                if (Singleton<GameDataManager>.Instance.GemNum >= data.cost)
                {
                    Singleton<GameDataManager>.Instance.GemNum -= data.cost;
                    isBought = true;
                }
            }
            if (isBought)
            {
                Singleton<GameDataManager>.Instance.playerData.ventID = venIdx;
                Singleton<GameDataManager>.Instance.playerData.BoughtRocket(venIdx);
            }
        }
        else if (currentTab == 2)
        {
            int wheelIdx = Singleton<UIScene>.Instance.currentWheelID;
            TyreData data = CSVData.instance.tyreData[wheelIdx - 1];
            if (data.unit == 0)
            {
                isCoin = true;
                if (Singleton<GameDataManager>.Instance.CoinNum >= data.cost)
                {
                    Singleton<GameDataManager>.Instance.CoinNum -= data.cost;
                    isBought = true;
                }
            }
            else
            {
                isCoin = false;
                if (Singleton<GameDataManager>.Instance.GemNum >= data.cost)
                {
                    Singleton<GameDataManager>.Instance.GemNum -= data.cost;
                    isBought = true;
                }
            }
            if (isBought)
            {
                Singleton<GameDataManager>.Instance.playerData.wheelID = wheelIdx;
                Singleton<GameDataManager>.Instance.playerData.BoughtTyre(wheelIdx);
            }
        }
        else if (currentTab == 3)
        {
            int orIdx = Singleton<UIScene>.Instance.currentOrID;
            DecorData data = CSVData.instance.decorData[orIdx - 1];
            if (data.unit == 0)
            {
                isCoin = true;
                if (Singleton<GameDataManager>.Instance.CoinNum >= data.cost)
                {
                    Singleton<GameDataManager>.Instance.CoinNum -= data.cost;
                    isBought = true;
                }
            }
            else
            {
                isCoin = false;
                if (Singleton<GameDataManager>.Instance.GemNum >= data.cost)
                {
                    Singleton<GameDataManager>.Instance.GemNum -= data.cost;
                    isBought = true;
                }
            }
            if (isBought)
            {
                Singleton<GameDataManager>.Instance.playerData.orID = orIdx;
                Singleton<GameDataManager>.Instance.playerData.BoughtOr(orIdx);
            }
        }
        else if (currentTab == 4)
        {
            int fireIdx = Singleton<UIScene>.Instance.currentFireID;
            // Fire and weapon IDs index their tables directly.
            FireData data = CSVData.instance.fireData[fireIdx];
            if (data.unit == 0)
            {
                isCoin = true;
                if (Singleton<GameDataManager>.Instance.CoinNum >= data.cost)
                {
                    Singleton<GameDataManager>.Instance.CoinNum -= data.cost;
                    isBought = true;
                }
            }
            else
            {
                isCoin = false;
                if (Singleton<GameDataManager>.Instance.GemNum >= data.cost)
                {
                    Singleton<GameDataManager>.Instance.GemNum -= data.cost;
                    isBought = true;
                }
            }
            if (isBought)
            {
                Singleton<GameDataManager>.Instance.playerData.fireID = fireIdx;
                // Fire ownership is written straight into hasBoughtFire rather than through a
                // Bought method.
                Singleton<GameDataManager>.Instance.playerData.hasBoughtFire[fireIdx] = true;
            }
        }
        else if (currentTab == 5)
        {
            int weaponID = Singleton<UIScene>.Instance.currentWeaponID;
            WeaponData data = CSVData.instance.weaponData[weaponID];
            if (data.unit == 0)
            {
                isCoin = true;
                if (Singleton<GameDataManager>.Instance.CoinNum >= data.cost)
                {
                    Singleton<GameDataManager>.Instance.CoinNum -= data.cost;
                    isBought = true;
                }
            }
            else
            {
                isCoin = false;
                if (Singleton<GameDataManager>.Instance.GemNum >= data.cost)
                {
                    Singleton<GameDataManager>.Instance.GemNum -= data.cost;
                    isBought = true;
                }
            }
            if (isBought)
            {
                Singleton<GameDataManager>.Instance.playerData.weaponID = weaponID;
                Singleton<GameDataManager>.Instance.playerData.BoughtWeapon(weaponID);
            }
        }
        // When funds run short, the shop popup opens on the coin or gem tab that matches the
        // item's price unit.
        if (!isBought)
        {
            if (isCoin)
            {
                ShopWin.SetCoinTab();
            }
            else
            {
                ShopWin.SetGemTab();
            }
            Singleton<UIManager>.Instance.ShowPopWin(WindowName.ShopWin, true);
        }
        else
        {
            // Buying a car plays the unlock sound; every other purchase plays the equip sound.
            this.GetCarBP();
            if (currentTab == 0)
            {
                Singleton<AudioManager>.Instance.PlayUnlock();
            }
            else
            {
                Singleton<AudioManager>.Instance.Equip();
            }
        }
        // Runs on success and on failure alike, so totals and sliders are always redrawn after a
        // buy attempt.
        this.CalcCurrentV();
        this.ShowSelectTabItem();
    }

    /// <summary>
    /// Equips the previewed ID of the current tab by writing it into player data, then follows the
    /// same refresh order as a purchase.
    /// </summary>
    private void OwnBtClick(GameObject go)
    {
        if (currentTab == 0)
        {
            Singleton<GameDataManager>.Instance.playerData.carID = Singleton<UIScene>.Instance.currentCarID;
        }
        else if (currentTab == 1)
        {
            Singleton<GameDataManager>.Instance.playerData.ventID = Singleton<UIScene>.Instance.currentVentID;
        }
        else if (currentTab == 2)
        {
            Singleton<GameDataManager>.Instance.playerData.wheelID = Singleton<UIScene>.Instance.currentWheelID;
        }
        else if (currentTab == 3)
        {
            Singleton<GameDataManager>.Instance.playerData.orID = Singleton<UIScene>.Instance.currentOrID;
        }
        else if (currentTab == 4)
        {
            Singleton<GameDataManager>.Instance.playerData.fireID = Singleton<UIScene>.Instance.currentFireID;
        }
        else if (currentTab == 5)
        {
            Singleton<GameDataManager>.Instance.playerData.weaponID = Singleton<UIScene>.Instance.currentWeaponID;
        }
        this.GetCarBP();
        this.CalcCurrentV();
        this.ShowSelectTabItem();
    }

    /// <summary>
    /// Sums car, vent, wheel and, if one is equipped, decor stats, then clamps each total to its
    /// cap. Example: hp 3000 + 1000 + 800 = 4800 clamps to 4500. Vent and wheel IDs must be at
    /// least 1 to index their tables. Fire and weapon add nothing.
    /// </summary>
    public void CalcCurrentV()
    {
        int carID = Singleton<GameDataManager>.Instance.playerData.carID;
        int ventID = Singleton<GameDataManager>.Instance.playerData.ventID - 1;
        int wheelID = Singleton<GameDataManager>.Instance.playerData.wheelID - 1;
        int orID = Singleton<GameDataManager>.Instance.playerData.orID - 1;
        int hp = CSVData.instance.carItemData[carID].hp;
        hp += CSVData.instance.rocketData[ventID].hp;
        hp += CSVData.instance.tyreData[wheelID].hp;
        if (orID >= 0)
        {
            hp += CSVData.instance.decorData[orID].hp;
        }
        // Mathf.Min takes the float overload here, so the int sum is widened before clamping.
        this.currentHP = Mathf.Min(hp, MAX_HP);
        int speed = CSVData.instance.carItemData[carID].speed;
        speed += CSVData.instance.rocketData[ventID].speed;
        speed += CSVData.instance.tyreData[wheelID].speed;
        if (orID >= 0)
        {
            speed += CSVData.instance.decorData[orID].speed;
        }
        this.currentV = Mathf.Min(speed, MAX_V);
        int max_fuel = CSVData.instance.carItemData[carID].max_fuel;
        max_fuel += CSVData.instance.rocketData[ventID].max_fuel;
        max_fuel += CSVData.instance.tyreData[wheelID].max_fuel;
        if (orID >= 0)
        {
            max_fuel += CSVData.instance.decorData[orID].max_fuel;
        }
        this.currentN2O = Mathf.Min(max_fuel, MAX_N2O);
    }
}

/// <summary>
/// Shows two team logos. ShowLogo logs any out-of-range team number and clamps it, the player team
/// to 1–3 and the enemy team to 1–10. Example: myTeam 0 becomes 1 and uses sprite "m1"; enemyTeam
/// 12 becomes 10. Both sprites are then passed to GameTools.SpriteFitHeight with 110.
/// </summary>
public class HalfTimeView : WindowView
{
    public GameObject bg;
    public UILabel blueTeamScoreLabel;
    public UISprite blueTeamLogo;
    public UISprite redTeamLogo;
    public UILabel redTeamScoreLabel;

    public void ShowLogo(int myTeam, int enemyTeam)
    {
        if (myTeam <= 0 || myTeam > 3)
        {
            Debug.LogError(myTeam.ToString());
            myTeam = Mathf.Clamp(myTeam, 1, 3);
        }
        if (enemyTeam <= 0 || enemyTeam > 10)
        {
            Debug.LogError(enemyTeam.ToString());
            enemyTeam = Mathf.Clamp(enemyTeam, 1, 10);
        }
        this.blueTeamLogo.spriteName = "m" + myTeam.ToString();
        this.redTeamLogo.spriteName = enemyTeam.ToString();
        GameTools.SpriteFitHeight(this.blueTeamLogo, 110f);
        GameTools.SpriteFitHeight(this.redTeamLogo, 110f);
    }
}

/// <summary>
/// isWindowReady gates the tap handler. Show clears it and starts ShowAd, so taps during the first
/// 1.8 seconds are ignored.
/// </summary>
public class HalfTimeWin : WindowBase
{
    private HalfTimeView gameView;
    private bool isWindowReady;

    /// <summary>
    /// Switches to the game window before telling GameManager that half time has ended.
    /// </summary>
    public void Next(GameObject go)
    {
        if (this.isWindowReady)
        {
            Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.GameWin);
            GameManager.instance.EndHalfTime();
        }
    }

    protected override void Register()
    {
        base.Register();
        this.gameView = (HalfTimeView) this.view;
        UIEventListener.Get(this.gameView.bg).onClick += this.Next;
    }

    public override void Show()
    {
        base.Show();
        this.SetContent();
        this.isWindowReady = false;
        // Each call to Show starts a new ShowAd coroutine.
        StartCoroutine(this.ShowAd());
    }

    /// <summary>
    /// Waits 1.6 seconds, calls Platform.ShowFullScreenSmall, then waits 0.2 seconds more before
    /// accepting taps.
    /// </summary>
    private IEnumerator ShowAd()
    {
        yield return Yielder.GetWaitForSeconds(1.6f);
        Platform.ShowFullScreenSmall();
        yield return Yielder.GetWaitForSeconds(0.2f);
        this.isWindowReady = true;
    }

    public void SetContent()
    {
        int blueScores = GameManager.instance.gameSession.blueScores;
        int redScores = GameManager.instance.gameSession.redScores;
        this.gameView.blueTeamScoreLabel.text = blueScores.ToString();
        this.gameView.redTeamScoreLabel.text = redScores.ToString();
        // Team indices are 0-based, so 1 is added to match the 1-based ranges ShowLogo accepts.
        int myTeam = Singleton<GameDataManager>.Instance.playerData.myTeamIdx + 1;
        int enemyTeam = Singleton<CarManager>.Instance.opTeamIdx + 1;
        this.gameView.ShowLogo(myTeam, enemyTeam);
    }
}

/// <summary>
/// Show plays every tween forward, and Hide resets each tween to its start so the next Show replays
/// it in full.
/// </summary>
public class LeagueMenuView : WindowView
{
    public GameObject backBt;
    public UILabel[] cupsNum;
    public UITweener[] tws;
    public GameObject[] infoButton;
    public GameObject[] menuButton;

    public override void Hide()
    {
        base.Hide();
        for (int i = 0; i < this.tws.Length; i++)
        {
            this.tws[i].ResetToBeginning();
        }
    }

    /// <summary>
    /// Unity calls Start once before the component's first frame update, so the back-button caption
    /// is set a single time.
    /// </summary>
    private void Start()
    {
        Debug.Log("!! LeagueMenuView Start ================");
        this.backBt.GetComponentInChildren<UILabel>().text = "返回";
    }

    public override void Show()
    {
        base.Show();
        for (int i = 0; i < this.tws.Length; i++)
        {
            this.tws[i].PlayForward();
        }
    }
}
