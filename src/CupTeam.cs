/*
 * One team slot in the championship bracket, showing either an opponent's logo and name or the
 * player's own team, and able to hide both.
 */
using UnityEngine;

public class CupTeam : MonoBehaviour
{
    public UISprite logo;
    public UILabel name;
    /// <summary>
    /// Indexed by opponent team index 0–9; the sprite name uses the index plus one.
    /// </summary>
    string[] teamName = new string[10] { "黑色战队", "疯狗战队", "火爆之队", "肥鼠战队", "反叛者", "黑暗科学", "谎言", "死亡之家", "惩罚者", "黑色之神" };
    string[] myTeam = new string[3] { "革命者", "斯特莱尔", "铁血战士" };

    public void ShowTeam(int idx)
    {
        // -1 stands for the player's own team, whose index comes from playerData.myTeamIdx and
        // whose logo takes an m prefix, so myTeamIdx 2 gives sprite m3.
        if (idx == -1)
        {
            int myIdx = Singleton<GameDataManager>.Instance.playerData.myTeamIdx;
            logo.spriteName = "m" + (myIdx + 1).ToString();
            name.text = myTeam[myIdx];
        }
        else
        {
            logo.spriteName = (idx + 1).ToString();
            name.text = teamName[idx];
        }
    }

    public void Hide()
    {
        logo.enabled = name.enabled = false;
    }
}
