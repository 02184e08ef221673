/*
 * Reward popup for a championship result: ShowRankReward activates it and fills the experience
 * count, the screws count and the cup sprite, and clicking the background deactivates it again.
 */
using UnityEngine;

public class ChampionReward : MonoBehaviour
{
    public UILabel expLabel;
    public UILabel screwsLabel;
    public UISprite rewardCup;
    public GameObject bgBt;
    public void ShowRankReward(int rk, int exp, int screws)
    {
        this.gameObject.SetActiveRecursively(true);
        expLabel.text = "x" + exp.ToString();
        screwsLabel.text = "x" + screws.ToString();
        // Rank 1 gets one cup sprite, and every other rank value gets the other one.
        rewardCup.spriteName = rk == 1 ? "jiangbei2" : "jiangbei3";
    }

    public void Start()
    {
        UIEventListener.Get(bgBt).onClick += Next;
    }

    void Next(GameObject go)
    {
        this.gameObject.SetActiveRecursively(false);
    }
}
