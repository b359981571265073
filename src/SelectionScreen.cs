/*
 * Runs the horse selection menu: it swaps canvases, cameras and the showcase between the main menu
 * and selection views, keeps each horse's Buy or Select button in step with its status string, and
 * handles selecting and buying horses. Status and active horse live here and are copied into the
 * SaveData component, whose Save writes them to disk; SaveData.Load copies them back in. Start
 * marks all five horses owned and saves at once. Cash is read from and deducted on SaveData
 * directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectionScreen : MonoBehaviour
{
    public static SelectionScreen inventory;

    [Header("Menu Control")]
    public GameObject selectionShowcase;
    public GameObject skyDome;
    public GameObject cameraPivot;
    public GameObject selectionCanvas;
    public GameObject mainMenuCanvas;
    public GameObject mainCamera;
    public GameObject selectionCamera;

    [Header("Active")]
    public string activeHorse;

    [Header("Horses")]
    public GameObject horse1;
    public string horse1Name;
    public string horse1Status;
    public GameObject horse2;
    public string horse2Name;
    public int horse2Cost;
    public string horse2Status;
    public GameObject horse3;
    public string horse3Name;
    public int horse3Cost;
    public string horse3Status;
    public GameObject horse4;
    public string horse4Name;
    public int horse4Cost;
    public string horse4Status;
    public GameObject horse5;
    public string horse5Name;
    public int horse5Cost;
    public string horse5Status;


    [Header("Buttons")]
    public GameObject horse1Buy;
    public GameObject horse1Select;

    public GameObject horse2Buy;
    public GameObject horse2Select;

    public GameObject horse3Buy;
    public GameObject horse3Select;

    public GameObject horse4Buy;
    public GameObject horse4Select;

    public GameObject horse5Buy;
    public GameObject horse5Select;

    [Header("Text Component")]
    public Text horse2CostText;
    public Text horse3CostText;
    public Text horse4CostText;
    public Text horse5CostText;

    public bool loadData;

    public SaveData data;

    // Start is called before the first frame update
    void Start()
    {
        // The sky dome is shown only while the selection screen is open, so it starts hidden.
        skyDome.SetActive(false);
        EnableAllHorses();
    }

    /// <summary>
    /// CloseSelectionScreen reverses exactly these six activations.
    /// </summary>
    public void OpenSelectionScreen() {

        selectionCanvas.SetActive(true);
        mainMenuCanvas.SetActive(false);
        selectionShowcase.SetActive(true);
        selectionCamera.SetActive(true);
        mainCamera.SetActive(false);
        skyDome.SetActive(true);

    }

    /// <summary>
    /// Restores the main menu view; every SelectHorse method ends by calling it.
    /// </summary>
    public void CloseSelectionScreen() {
        
        selectionCanvas.SetActive(false);
        mainMenuCanvas.SetActive(true);
        selectionShowcase.SetActive(false);
        selectionCamera.SetActive(false);
        mainCamera.SetActive(true);
        skyDome.SetActive(false);
    }

    /// <summary>
    /// Only the active horse name is mirrored here; statuses reach SaveData through SavePlayerData.
    /// </summary>
    void UpdateActiveHorse() {
        data.activeHorse = activeHorse;
    }

    /// <summary>
    /// Sets every status to owned and immediately writes all five statuses plus activeHorse through
    /// SaveData to the file.
    /// </summary>
    public void EnableAllHorses() {

        horse1Status = "owned";
        horse2Status = "owned";
        horse3Status = "owned";
        horse4Status = "owned";
        horse5Status = "owned";

        SavePlayerData();

    }

    /// <summary>
    /// Each SelectHorse method stores the configured name as activeHorse, mirrors it into SaveData,
    /// saves, and returns to the main menu; the name string is what gets persisted, not an index.
    /// </summary>
    public void SelectHorse1() {

        activeHorse = horse1Name;
        UpdateActiveHorse();
        SavePlayerData();
        CloseSelectionScreen();
    }

    public void SelectHorse2() {

        activeHorse = horse2Name;
        UpdateActiveHorse();
        SavePlayerData();
        CloseSelectionScreen();
    }

    public void SelectHorse3() {

        activeHorse = horse3Name;
        UpdateActiveHorse();
        SavePlayerData();
        CloseSelectionScreen();
    }

    public void SelectHorse4() {

        activeHorse = horse4Name;
        UpdateActiveHorse();
        SavePlayerData();
        CloseSelectionScreen();
    }

    public void SelectHorse5() {

        activeHorse = horse5Name;
        UpdateActiveHorse();
        SavePlayerData();
        CloseSelectionScreen();
    }

    public void BuyHorse2() {
        
        
        // With cash 500 and cost 300 the horse becomes owned and cash drops to 200; with cash 299
        // nothing changes. SelectHorse2 already saves once before the deduction, so the second
        // SavePlayerData call is what writes the reduced cash to disk.
        if (data.cash >= horse2Cost) {
            horse2Status = "owned";
            SelectHorse2();
            data.cash -= horse2Cost;
            data.activeHorse = horse2Name;
            SavePlayerData();
        }
    }

    public void BuyHorse3() {
        
        
        if (data.cash >= horse3Cost) {
            horse3Status = "owned";
            SelectHorse3();
            data.cash -= horse3Cost;
            data.activeHorse = horse3Name;
            SavePlayerData();
            
        }
    }

    public void BuyHorse4() {
        
        
        if (data.cash >= horse4Cost) {
            horse4Status = "owned";
            SelectHorse4();
            data.cash -= horse4Cost;
            data.activeHorse = horse4Name;
            SavePlayerData();
        }
    }

    public void BuyHorse5() {
        
        
        if (data.cash >= horse5Cost) {
            horse5Status = "owned";
            SelectHorse5();
            data.cash -= horse5Cost;
            data.activeHorse = horse5Name;
            SavePlayerData();
        }
    }

    void EnableHorse1() {

        // Only the exact strings owned and buy change the buttons; any other value leaves both
        // buttons in their current state.
        if (horse1Status == "owned") {
            horse1Buy.SetActive(false);
            horse1Select.SetActive(true);
        } else if (horse1Status == "buy") {
            horse1Buy.SetActive(true);
            horse1Select.SetActive(false);
        }

    }

    void EnableHorse2() {

        if (horse2Status == "owned") {
            horse2Buy.SetActive(false);
            horse2Select.SetActive(true);
        } else if (horse2Status == "buy") {
            horse2Buy.SetActive(true);
            horse2Select.SetActive(false);
        }
        
    }

    void EnableHorse3() {

        if (horse3Status == "owned") {
            horse3Buy.SetActive(false);
            horse3Select.SetActive(true);
        } else if (horse3Status == "buy") {
            horse3Buy.SetActive(true);
            horse3Select.SetActive(false);
        }

        

    }

    void EnableHorse4() {

        if (horse4Status == "owned") {
            horse4Buy.SetActive(false);
            horse4Select.SetActive(true);
        } else if (horse4Status == "buy") {
            horse4Buy.SetActive(true);
            horse4Select.SetActive(false);
        }
        

    }

    void EnableHorse5() {

        if (horse5Status == "owned") {
            horse5Buy.SetActive(false);
            horse5Select.SetActive(true);
        } else if (horse5Status == "buy") {
            horse5Buy.SetActive(true);
            horse5Select.SetActive(false);
        }
        


    }

    /// <summary>
    /// Copies the menu's statuses and active horse into SaveData, then Save serializes all SaveData
    /// fields, including cash, to the file.
    /// </summary>
    void SavePlayerData() {
        data.horse1Status = horse1Status;
        data.horse2Status = horse2Status;
        data.horse3Status = horse3Status;
        data.horse4Status = horse4Status;
        data.horse5Status = horse5Status;
        data.activeHorse = activeHorse;
        data.Save();
    }

    /// <summary>
    /// Reverse of SavePlayerData: pulls statuses and active horse from SaveData without reading the
    /// file, so it reflects whatever SaveData holds in memory.
    /// </summary>
    void LoadData() {
        horse1Status = data.horse1Status;
        horse2Status = data.horse2Status;
        horse3Status = data.horse3Status;
        horse4Status = data.horse4Status;
        horse5Status = data.horse5Status;
        activeHorse = data.activeHorse;

    }

    // Update is called once per frame
    void Update()
    {
        
        // Refreshing every frame keeps the buttons matching the status strings after a purchase or
        // load without separate UI update calls.
        EnableHorse1();
        EnableHorse2();
        EnableHorse3();
        EnableHorse4();
        EnableHorse5();

        // Horse 1 has no cost field or cost text; costs are shown for horses 2 to 5 only.
        horse2CostText.text = horse2Cost.ToString();
        horse3CostText.text = horse3Cost.ToString();
        horse4CostText.text = horse4Cost.ToString();
        horse5CostText.text = horse5Cost.ToString();


        

    }
}
