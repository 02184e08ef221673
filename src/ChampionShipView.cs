/*
 * View for the championship bracket: it holds the team slots, bracket lines and score labels, and
 * it hides a slot together with its score by index. It closes the reward and reset panels whenever
 * it is shown and sets its button captions at Start.
 */
using UnityEngine;

public class ChampionShipView : WindowView
{
    public CupTeam[] teams;    
    public UISprite[] lineSprites;
    public UILabel[] scoresLable;
    public UILabel title;
    public GameObject backBt;
    public GameObject nextBt;
    public GameObject resetBt;
    public ChampionReward reward;
    public ChampionReset reset;

    /// <summary>
    /// teams and scoresLable share indices, so both arrays must be longer than idx.
    /// </summary>
    public void HideIdx(int idx)
    {
        teams[idx].Hide();
        scoresLable[idx].enabled = false;
    }

    public override void Show()
    {
        base.Show();
        // Both popups start hidden on every show and open only through their own calls.
        reward.gameObject.SetActiveRecursively(false);
        reset.gameObject.SetActiveRecursively(false);
    }

    void Start()
    {
        Debug.Log("!! ChampionShipView Start ================" + title.text);
        backBt.GetComponentInChildren<UILabel>().text = "返回";
        nextBt.GetComponentInChildren<UILabel>().text = "下一步";
        resetBt.GetComponentInChildren<UILabel>().text = "重置";
    }
}
