/*
 * Holds the player's progress in memory, shows best distance and cash in UI text each frame, and
 * persists everything as JSON in playerInfo.dat under Application.persistentDataPath. Start
 * registers this component as Instance and loads the file; Save copies every field into a
 * PlayerData object and overwrites the file. Load also pushes the horse statuses and active horse
 * into the SelectionScreen inventory.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;


public class SaveData : MonoBehaviour
{
    public Text highScoreDistance;
    public Text cashText;
    
    //player data
    public float bestDistance;
    public string activeHorse;
    public int cash;
    public string horse1Status;
    public string horse2Status;
    public string horse3Status;
    public string horse4Status;
    public string horse5Status;
    public string audioOn;
    public SelectionScreen inventory;
    public int adDisplayed;
    public string Ads;
    public int level;
    public string tutScreen;

    public static SaveData Instance { get; set; }


    void Start()
    {
        Instance = this;
        Load();
    }

    // Update is called once per frame
    void Update()
    {
       // F0 shows no decimals and rounds, so 123.6 displays as 124.
       highScoreDistance.text = bestDistance.ToString("F0");
       cashText.text = cash.ToString();
    }

    public void LoadInfo() {

        Debug.Log("Loading data");

   }

    public void Save() {

        PlayerData data = new PlayerData();

        data.bestDistance = bestDistance;
        data.activeHorse = activeHorse;
        data.cash = cash;
        data.horse1Status = horse1Status;
        data.horse2Status = horse2Status;
        data.horse3Status = horse3Status;
        data.horse4Status = horse4Status;
        data.horse5Status = horse5Status;
        data.audioOn = audioOn;
        data.adDisplayed = adDisplayed;
        data.Ads = Ads;
        data.level = level;
        data.tutScreen = tutScreen;

        // WriteAllText replaces the whole file, so each save holds only the latest field values.
        File.WriteAllText(Application.persistentDataPath + "/playerInfo.dat", JsonUtility.ToJson(data));

        Debug.Log("Data Saved");
    }

    public void Load() {

        //check if file exists
        if(File.Exists(Application.persistentDataPath + "/playerInfo.dat")) {

            PlayerData data = null;
            try {
                data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/playerInfo.dat"));
            } catch (System.ArgumentException) {
                data = null;
            }

            if (data != null) {
                bestDistance = data.bestDistance;
                activeHorse = data.activeHorse;
                cash = data.cash;
                horse1Status = data.horse1Status;
                horse2Status = data.horse2Status;
                horse3Status = data.horse3Status;
                horse4Status = data.horse4Status;
                horse5Status = data.horse5Status;
                audioOn = data.audioOn;
                adDisplayed = data.adDisplayed;
                Ads = data.Ads;
                level = data.level;
                tutScreen = data.tutScreen;
               

                Debug.Log("Data Loaded");
            }

        }

        // Runs whether or not a file was read, so without a save file the inventory receives the
        // values already set on this component, such as its Inspector values.
        inventory.horse1Status = horse1Status;
        inventory.horse2Status = horse2Status;
        inventory.horse3Status = horse3Status;
        inventory.horse4Status = horse4Status;
        inventory.horse5Status = horse5Status;
        inventory.activeHorse = activeHorse;
    }
}
