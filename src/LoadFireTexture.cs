/*
 * Swaps the main texture of this renderer's shared material to one of ten Resources paths, chosen
 * by index. Awake applies the fire ID stored in player data.
 */
using UnityEngine;

public class LoadFireTexture : MonoBehaviour
{

    private string[] fireTexture = new string[]{
            "YanTexture/huoyan01",
			"YanTexture/huoyan02",
			"YanTexture/huoyan03",
			"YanTexture/huoyan04",
			"YanTexture/huoyan05",
			"YanTexture/huoyan06",
			"YanTexture/huoyan07",
			"YanTexture/huoyan08",
			"YanTexture/huoyan09",
            "YanTexture/huoyan010"
        };
    private int currentId = -1;
    public void Awake()
    {
        int id = Singleton<GameDataManager>.Instance.playerData.fireID;
        LoadTexture(id);
    }
    public void LoadTexture(int id)
    {
        // Skips the reload when the index is already shown; currentId starts at -1, so the first
        // call always loads.
        if (currentId == id)
        {
            return;
        }
        // Editing sharedMaterial changes the material asset, so every renderer using it shows the
        // new texture; an id outside 0 to 9 throws.
        renderer.sharedMaterial.mainTexture = Resources.Load(fireTexture[id]) as Texture;
        currentId = id;
    }
}
