/*
 * Serializable record of the saved profile: best distance, cash, per-horse status strings, and the
 * audio, ad, level and tutorial settings.
 */
using UnityEngine;

[System.Serializable]
class PlayerData 
{
    public float bestDistance;
    public string activeHorse;
    public int cash;
    public string horse1Status;
    public string horse2Status;
    public string horse3Status;
    public string horse4Status;
    public string horse5Status;

    public string audioOn;

    public int adDisplayed;

    public string Ads;

    public int level;

    public string tutScreen;


}
