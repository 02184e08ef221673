/*
 * Runs the menu scene. Start waits for the platform countdown, then either sends the player into
 * tutorial level 0 or opens the starting window, playing the garage camera animation when needed.
 * The showroom car is one instance under carRoot, rebuilt only when the car ID changes and
 * otherwise patched part by part. The car and the weapon box are shown one at a time.
 */
using UnityEngine;
using System.Collections;

public class UIScene : Singleton<UIScene>
{
    public Animation mainCamera;

    public Transform carRoot;
    public GameObject moodBox;
    internal Transform currentCar;
    internal LoadWeaponTexture weaponTexture;
    public CarRotation carRotation;
    public ParticleSystem buyCarEffect;

    /// <summary>
    /// Static, so a window set before this scene loads is the one Start opens.
    /// </summary>
    public static WindowName nextWin = WindowName.MainWin;
    /// <summary>
    /// The current*ID fields mirror what is on screen; -1 means nothing is loaded yet, so the first
    /// request for any ID goes through.
    /// </summary>
    internal int currentCarID = -1;
    internal int currentWheelID = -1;
    internal int currentVentID = -1;
    internal int currentOrID = -1;
    internal int currentFireID = -1;
    internal int currentWeaponID = -1;

    System.Collections.IEnumerator Start()
    {
        // Checked once per frame until the count is no longer positive.
        while (Platform.GetTimeLeft() > 0)
        {
            yield return null;
        }
        
        int ts = Singleton<GameDataManager>.Instance.playerData.tutorialState;
        // At tutorial state 1 or less, it sets the tutorial flags and loads level 0 at once, so
        // nothing below runs.
        if (ts <= 1)
        {
            GameDataManager.isFirstEnter = true;
            TutorialManager.isInTut = true;
            MainWin.isFirst = true;
            GlobalData.level = 0;
            StoryModeInfoWin.SetLevelGloablData(CSVData.instance.levelData[0]);
            Loading.LoadToGame();
            yield break;
        }
        else if (ts == 2)
        {
            TutorialManager.isInTut = true;
            nextWin = WindowName.GarageWin;
        }
        
		// Only reached when the scene stays in the menu.
		mainCamera.GetComponent<UICamera>().enabled = true;

        Singleton<AudioManager>.Instance.PlayBGM(0);
        Singleton<UIManager>.Instance.ShowWin(nextWin);
        if (nextWin == WindowName.GarageWin)
        {
            ShowGarageCamera();
            if (ts == 2)
            {
                Singleton<TutorialManager>.Instance.ShowGarage();
            }
        }
        Singleton<AudioManager>.Instance.InitUIAudio();
        yield return Yielder.GetWaitForSeconds(0.1f);

        Platform.HideFakeLoading();
    }

    public void LoadPlayerCar()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        // On a car change the part IDs are copied first, because ChangeCar builds the new car with
        // them; otherwise each part that differs from player data is swapped on its own.
        if (currentCarID != playerData.carID)
        {
            currentWheelID = playerData.wheelID;
            currentVentID = playerData.ventID;
            currentOrID = playerData.orID;
            currentFireID = playerData.fireID;
            ChangeCar(playerData.carID);
            InitCar();
        }
        else
        {

            if (currentWheelID != playerData.wheelID)
            {
                ChangeWheel(playerData.wheelID);
            }
            if (currentOrID != playerData.orID)
            {
                ChangeOrnament(playerData.orID);
            }
            if (currentVentID != playerData.ventID)
            {
                ChangeVent(playerData.ventID);
            }
            if (currentFireID != playerData.fireID)
            {
                ChangeFireID(playerData.fireID);
            }

        }
        // Always ends on the car view with engine fire, and maxBP is raised when this build scores
        // higher, never lowered.
        ShowCar();
        ShowBoostFire(false);
        int bp = Singleton<GameDataManager>.Instance.GetBPValue(currentCarID, currentWheelID, currentVentID, currentOrID);
        if (Singleton<GameDataManager>.Instance.playerData.maxBP < bp)
        {

            Singleton<GameDataManager>.Instance.playerData.maxBP = bp;
        }
    }
    /// <summary>
    /// Puts the car at carRoot's origin, scales small cars to 0.85, and turns off gravity with all
    /// motion frozen so it stays still.
    /// </summary>
    void InitCar()
    {
        currentCar.parent = carRoot;
        currentCar.localPosition = Vector3.zero;
        currentCar.localRotation = Quaternion.identity;
        RGKCar_Setup setup = currentCar.GetComponent<RGKCar_Setup>();
        if (setup.carSize == CarSize.Small)
        {
            currentCar.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        }
        else
        {
            currentCar.localScale = Vector3.one;
        }
        Rigidbody rigidbody = currentCar.rigidbody;
        rigidbody.useGravity = false;
        rigidbody.constraints = RigidbodyConstraints.FreezeAll;
    }
    public void ChangeCar(int carID)
    {
        if (currentCarID == carID)
        {
            return;
        }
        // The old instance is destroyed first, and the new one is built from the current part IDs.
        if(currentCar){
            Destroy(currentCar.gameObject);
        }
        currentCar = CarManager.LoadShowingCar(carID, currentWheelID, currentVentID, currentOrID, true);
        InitCar();
        currentCarID = carID;
        // Unbought cars are shown without their main color until ChangeCarColor turns it back on.
        if (!Singleton<GameDataManager>.Instance.playerData.hasBoughtCar[carID])
        {
            SetCarMainColor scmc = currentCar.GetComponentInChildren<SetCarMainColor>();
            if (scmc)
            {
                scmc.EnableCarColor(false);
            }
        }
        Debug.LogError("CurrCarId: " + currentCarID);
    }
    /// <summary>
    /// Needs currentCar loaded; the guard compares with the wheel shown, not with player data.
    /// ChangeVent and ChangeOrnament follow the same steps.
    /// </summary>
    public void ChangeWheel(int wheelIdx)
    {
        if (currentWheelID == wheelIdx)
        {
            return;
        }

        RGKCar_Setup setup = currentCar.GetComponent<RGKCar_Setup>();

        setup.ChangeWheel(wheelIdx);
        currentWheelID = wheelIdx;

        Debug.LogError("CurrWheelId: " + currentWheelID);

    }
    public void ChangeVent(int idx)
    {
        if (currentVentID == idx)
        {
            return;
        }

        RGKCar_Setup setup = currentCar.GetComponent<RGKCar_Setup>();

        setup.ChangeVent(idx);
        currentVentID = idx;

        Debug.LogError("CurrVentId: " + currentVentID);

    }
    public void ChangeOrnament(int idx)
    {
        if (currentOrID == idx)
        {
            return;
        }

        RGKCar_Setup setup = currentCar.GetComponent<RGKCar_Setup>();

        setup.ChangeOrnament(idx);
        currentOrID = idx;

        Debug.LogError("CurrOrnamentId: " + currentOrID);

    }
    public void ShowGarageCamera()
    {
        ActiveAnimation.Play(mainCamera, AnimationOrTween.Direction.Forward);
    }
    public void ShowMainWin()
    {
        ActiveAnimation.Play(mainCamera, AnimationOrTween.Direction.Reverse);
    }

    public void ShowBoostFire(bool isBoost)
    {
        RGKCar_Setup setup = currentCar.GetComponent<RGKCar_Setup>();
        if (isBoost)
        {
            setup.SetupBoostFire();
        }
        else
        {
            setup.SetEngineFire();
        }
    }
    /// <summary>
    /// Uses the same guard and steps for the boost fire ID.
    /// </summary>
    public void ChangeFireID(int id)
    {
        if (currentFireID == id)
        {
            return;
        }
        RGKCar_Setup setup = currentCar.GetComponent<RGKCar_Setup>();
        setup.ChageBoostFireID(id);
        currentFireID = id;
        Debug.LogError("CurrFireId: " + currentFireID);

    }

    /// <summary>
    /// Hides the car and shows the weapon box; weaponTexture is looked up only while the box is
    /// being activated.
    /// </summary>
    public void ShowWeapon()
    {
        if (currentCar.gameObject.active)
        {
            currentCar.gameObject.SetActiveRecursively(false);
        }
        currentWeaponID = Singleton<GameDataManager>.Instance.playerData.weaponID;
        if (!moodBox.active)
        {
            moodBox.SetActiveRecursively(true);
            if (!weaponTexture)
            {
                weaponTexture = moodBox.GetComponentInChildren<LoadWeaponTexture>();
            }
        }
        weaponTexture.LoadTexture(currentWeaponID);

    }
    public void ShowCar()
    {
        if (!currentCar.gameObject.active)
        {
            currentCar.gameObject.SetActiveRecursively(true);
        }
        if (moodBox.active)
        {
            moodBox.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// Relies on weaponTexture having been found by an earlier ShowWeapon.
    /// </summary>
    public void ChangeWeapID(int id)
    {
        if (currentWeaponID == id)
        {
            return;
        }

        weaponTexture.LoadTexture(id);

        currentWeaponID = id;

        Debug.LogError("CurrWeaponId: " + currentWeaponID);

    }

    /// <summary>
    /// ChangeCarColor runs by name 0.3 seconds after the effect starts and restores the main color
    /// that is hidden for unbought cars.
    /// </summary>
    public void PlayBuyCarEffect()
    {
        if (!buyCarEffect.gameObject.active)
        {
            buyCarEffect.gameObject.SetActiveRecursively(true);
        }
        buyCarEffect.Play();
        Invoke("ChangeCarColor", 0.3f);
    }
    public void ChangeCarColor()
    {
        SetCarMainColor scmc = currentCar.GetComponentInChildren<SetCarMainColor>();
        if (scmc)
        {
            scmc.EnableCarColor(true);
        }
    }
}
