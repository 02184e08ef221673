/*
 * Swaps the main texture of this renderer's shared material to one of ten Resources paths, chosen
 * by index. Awake applies the weapon ID from player data, and a repeat of the loaded index is
 * skipped.
 */
using UnityEngine;

public class LoadWeaponTexture : MonoBehaviour
{

    /// <summary>
    /// The paths are not in file-number order, so an id is a position in this array: id 1 loads
    /// wuqi04.
    /// </summary>
    private string[] texturePath = new string[]{
			"WuQi/wuqi01",
			"WuQi/wuqi04",
    "WuQi/wuqi07",
			"WuQi/wuqi10",
			"WuQi/wuqi05",
			"WuQi/wuqi02",
			"WuQi/wuqi03",	
		"WuQi/wuqi09",
		"WuQi/wuqi06",
    "WuQi/wuqi08"
		};
    private int currentId = -1;
    public void Awake()
    {
        int id = Singleton<GameDataManager>.Instance.playerData.weaponID;
        LoadTexture(id);
    }
    public void LoadTexture(int id)
    {
        if (currentId == id)
        {
            return;
        }
        renderer.sharedMaterial.mainTexture = Resources.Load(texturePath[id]) as Texture;
        currentId = id;
    }
}
