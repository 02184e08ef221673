/*
 * Sets up a match's six cars and answers distance queries over them. Awake reads the saved cup to
 * find this match's opponent team. Start then finds the pitch and loads three blue cars (the
 * player's first) and three red ones. It names and turns them and places each on its kick-off
 * slot. The other methods use the pitch and cars that Start sets.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the three cars of each team and answers area questions about them.
/// </summary>
public class CarManager : MonoBehaviour
{
    public float nearDistance = 3;
    public float explosionRadius = 6;
    public int opTeamIdx;
    public PlayerLevelData playerLevelData;
    public PitchInfo pitch;
    public CarBase playerCar;
    public List<CarBase> cars = new List<CarBase>();
    // The steel gates holding each team's door, by TeamColor.
    public int[] doorGates = new int[2];

    void Awake()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        playerLevelData = CSVData.instance.GetPlayerLevelData(playerData.playerLevel);
        bool normal = GlobalData.gameType == BattleType.NormalMatch;
        int state = normal ? playerData.cup1State : playerData.cup2State;
        MatchInfo[] cup = normal ? playerData.normalMatchCup : playerData.deathCup;
        // The player's match of the round: first round 0, semi-final 4, final 6.
        int match = 0;
        // A state of 0 to 2 picks match 0, 3 to 5 picks match 4, and 6 or more picks match 6. For
        // example, state 4 plays match 4 against its teamIdx2.
        if (state >= 6)
        {
            match = 6;
        }
        else if (state >= 3)
        {
            match = 4;
        }
        opTeamIdx = cup[match].teamIdx2;
    }

    void Start()
    {
        pitch = FindObjectOfType(typeof(PitchInfo)) as PitchInfo;
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        // Indices 0 to 2 are Blue and 3 to 5 are Red. idx is the slot within the team, and only
        // index 0 is the player's car.
        for (int i = 0; i < 6; i++)
        {
            TeamColor color = i < 3 ? TeamColor.Blue : TeamColor.Red;
            int idx = i % 3;
            bool isPlayer = i == 0;
            Transform car;
            if (isPlayer)
            {
                car = LoadShowingCar(playerData.carID, playerData.wheelID, playerData.ventID, playerData.orID, false);
            }
            else
            {
                // The player's team mates follow the player's car, the opponents the opponent team's.
                int firstCar = opTeamIdx;
                if (color == TeamColor.Blue)
                {
                    firstCar = playerData.carID;
                }
                // Non-player cars use fixed parts and cycle through six models. For example, with
                // opTeamIdx 5, red slot 2 loads Car1.
                car = LoadShowingCar((firstCar + idx) % 6, 1, 1, 0, false);
            }
            // Names run Blue0 to Blue2 and Red0 to Red2, and red cars are turned to face the
            // opposite way.
            car.name = color.ToString() + idx;
            car.parent = transform;
            car.eulerAngles = new Vector3(0, color == TeamColor.Blue ? 0 : 180, 0);
            CarBase carBase = car.GetComponent<CarBase>();
            carBase.teamColor = color;
            carBase.carIdx = idx;
            carBase.isPlayerCar = isPlayer;
            if (isPlayer)
            {
                playerCar = carBase;
            }
            cars.Add(carBase);
            carBase.Respawn(pitch.GetRespawnPos(color, idx));
        }
    }

    /// <summary>
    /// Puts every car back on its kick-off slot.
    /// </summary>
    public void ResetCars()
    {
        foreach (CarBase car in cars)
        {
            car.Respawn(pitch.GetRespawnPos(car.teamColor, car.carIdx));
        }
    }

    public bool IsCarNearPos(Vector3 pos)
    {
        foreach (CarBase car in cars)
        {
            // The distance test is strict, and dead cars are ignored.
            if (!car.isDead && (car.transform.position - pos).magnitude < nearDistance)
            {
                return true;
            }
        }
        return false;
    }

    public void MissileExplosion(Vector3 pos)
    {
        foreach (CarBase car in cars)
        {
            if (!car.isDead && (car.transform.position - pos).magnitude < explosionRadius)
            {
                // No owner is passed, so spikes on a hit car block this attack without crashing
                // anyone.
                car.carProps.OnPropAttack(PropType.Missile, null);
            }
        }
    }

    /// <summary>
    /// The nearest live car of the other team, or null.
    /// </summary>
    public Transform GetNearestEnemy(CarBase from)
    {
        Transform best = null;
        float bestDist = float.MaxValue;
        foreach (CarBase car in cars)
        {
            float dist = (car.transform.position - from.transform.position).magnitude;
            // On equal distances, the earlier car in the list is kept.
            if (car.teamColor != from.teamColor && !car.isDead && dist < bestDist)
            {
                best = car.transform;
                bestDist = dist;
            }
        }
        return best;
    }

    /// <summary>
    /// Loads Cars/Car plus the ID from Resources, applies the wheel, vent and ornament, and then
    /// sets the engine fire.
    /// </summary>
    public static Transform LoadShowingCar(int carID, int wheelID, int ventID, int orID, bool isShowing)
    {
        GameObject go = Instantiate(Resources.Load("Cars/Car" + carID)) as GameObject;
        RGKCar_Setup setup = go.GetComponent<RGKCar_Setup>();
        setup.ChangeWheel(wheelID);
        setup.ChangeVent(ventID);
        setup.ChangeOrnament(orID);
        setup.SetEngineFire();
        return go.transform;
    }
}
