/*
 * Central store for prop data. It rolls random prop types from per-pitch probability tables, maps
 * each type to its icon sprite and pickup box, and spawns and despawns prop objects from the
 * "Props" and "PropBox" pools. It also works out how long a timed prop lasts. Lookups by type
 * subtract 3, so prop types are expected to run from 3 to 12 in table order.
 */
using UnityEngine;
using static GlobalDefine;

public class PropsSystem : Singleton<PropsSystem>
{
    public const float Prop_Area = 30f;
	public const string PoolName = "Props";
    public float shieldTime = 10f;

    /// <summary>
    /// Each table holds ten weights, one per prop type in the order of propName in GetPropBox, and
    /// each table sums to 1. A zero weight is never picked, because the running sum already met r
    /// at an earlier index.
    /// </summary>
    float[] probability_normal1 = { 0.1f, 0.25f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.05f, 0 };
    float[] probability_normal2 = { 0.1f, 0.2f, 0.1f, 0.15f, 0.1f, 0.1f, 0.1f, 0.1f, 0.05f, 0 };

    float[] probability_sp1 = { 0.05f, 0.2f, 0.1f, 0.15f, 0.05f, 0.15f, 0.1f, 0.15f, 0.05f, 0 };
    float[] probability_sp2 = { 0.2f, 0.3f, 0, 0.15f, 0, 0.2f, 0.15f, 0, 0, 0 };

    string[] propsSpriteName = new string[] { "hudun_anniu", "huojian_anniu", "bingdong_anniu", "chongjibo_anniu", "dingci_anniu",
        "gouzhua_anniu", "genzhonghuojian_anniu", "dilei_anniu", "tiemen_anniu", "shijian_anniu"};

    public static float GetPropTime(PropType type, float addRatio)
	{
		const float time = 5;
		float addTime = 0;
		switch (type)
		{
			case PropType.Shield:
			case PropType.Ice:
			case PropType.Spike:
			case PropType.SolidDoor:
			case PropType.TimeStop:
				addTime += time;
				break;
		}

		addTime += Singleton<CarManager>.Instance.playerLevelData.GetWeaponTime();
		// Timed types start from 5 seconds and others from 0; the weapon time is then added and
		// the total scaled by 1 + addRatio. Example: Shield, a weapon time of 2 and addRatio 0.5
		// give 7 + 3.5 = 10.5.
		return addTime + addTime * addRatio;
	}
    public string GetSpriteName(PropType type)
	{
		return propsSpriteName[(int)type - 3];
	}

	public void DestoryProp(GameObject go)
	{
		PoolManager.Pools[PoolName].Despawn(go.transform);
	}
	public GameObject GetShield()
	{
		return PoolManager.Pools[PoolName].Spawn("Shield").gameObject;
	}

	public GameObject GetMissile()
	{
		return PoolManager.Pools[PoolName].Spawn("Missile").gameObject;
	}

    public GameObject GetSpike()
    {
        return PoolManager.Pools[PoolName].Spawn("Spike").gameObject;
    }

    public GameObject GetIce()
    {
        return PoolManager.Pools[PoolName].Spawn("Ice").gameObject;
    }

	public GameObject GetWave()
	{
		return PoolManager.Pools[PoolName].Spawn("Wave").gameObject;
	}

    public GameObject GetMine()
    {
        return PoolManager.Pools[PoolName].Spawn("Mine").gameObject;
    }

    public GameObject GetSeekMissile()
    {
        return PoolManager.Pools[PoolName].Spawn("SeekMissile").gameObject;
    }

    public GameObject GetClaw()
    {
        return PoolManager.Pools[PoolName].Spawn("Claw").gameObject;
    }

	public PropType GenRandomProp()
	{
        float[] probability = null;
        // PitchIdx must be 1 to 4; any other value leaves probability null and the loop below
        // throws.
        switch (GlobalData.PitchIdx)
        {
            case 1:
                probability = probability_normal1;
                break;
            case 2:
                probability = probability_normal2;
                break;
            case 3:
                probability = probability_sp1;
                break;
            case 4:
                probability = probability_sp2;
                break;
        }
		float r = Random.value;
		int index = 0;
        float sum = 0;
		// Cumulative pick: with normal1 and r 0.3, the sums run 0.1 then 0.35, so index 1 is
		// returned as type 4. If rounding leaves r above the final sum, index stays 0.
		for (int i = 0; i < 10; i++)
		{
			sum += probability[i];
			if (sum >= r)
			{
				index = i;
				break;
			}
		}
		return (PropType)(index + 3);
	}

	public Transform GetPropBox(PropType type)
	{
		string[] propName = new string[] { "Prop_Shield", "Prop_Missile", "Prop_Ice", 
            "Prop_Wave", "Prop_Spike", "Prop_Claw", "Prop_SeekMissile", "Prop_Mine", "Prop_SolidDoor", "Prop_TimeStop"};
		int index = (int)type - 3;
		return PoolManager.Pools["PropBox"].Spawn(propName[index]);
	}
    public void DestoryPropBox(Transform t)
    {
        PoolManager.Pools["PropBox"].Despawn(t);
    }
}
