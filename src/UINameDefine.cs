/*
 * Three parallel static tables of team logo sprite names, default player names and small logo
 * sprite names. Each getter reads by index and throws outside 0 to 2.
 */
using System;

public class UINameDefine
{
    public static String[] myTeamSprites = new String[] { "m1", "m2", "m3" };
    public static String[] playerNameDefault = new String[] { "A.K", "Microwave", "Captain" };
    public static String[] myTeamSmallSprites = new String[] { "duibiaoxiaotu1", "duibiaoxiaotu2", "duibiaoxiaotu3" };
    public static String GetMyTeamLogoName(int idx)
    {
        return myTeamSprites[idx];
    }
    public static String GetMyName(int idx)
    {
        return playerNameDefault[idx];
    }
    public static String GetMyTeamSmallLogo(int idx)
    {
        return myTeamSmallSprites[idx];
    }

}
