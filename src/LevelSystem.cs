/*
 * Tracks how far the tagged player has moved, turns that into progress inside the current level,
 * and raises the saved level when that progress reaches the level's threshold. Each frame Update
 * reads the level from the SaveData singleton and lets ChangeLevel compare the accumulated
 * distance against levelMax. UpdateMaxVal then sizes the slider for the resulting level, and only
 * after that does UpdateLevelDistance add this frame's movement. The level number lives in
 * SaveData and is saved on every promotion. The in-level distance lives only in this component and
 * restarts at zero after each promotion.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSystem : MonoBehaviour
{
    /// <summary>
    /// Found by tag in Start and again in every Update; UpdateLevelDistance reads its transform
    /// without a null check, so a Player-tagged object must exist while this component updates.
    /// </summary>
    private GameObject player;
    /// <summary>
    /// Written in Update as the saved level minus one, after the label showing it has already been
    /// filled for that frame.
    /// </summary>
    public int previousLevel;
    public Slider levelSlider;
    public Text previousLevelText;
    public Text nextLevelText;
    public Text newLevelText;
    LevelLoader levelLoader;
 
    public GameObject sliderSystemObj;
    /// <summary>
    /// Progress inside the current level, in world units divided by five; compared against levelMax
    /// entries and set back to 0 on promotion.
    /// </summary>
    public float levelDistance;

    /// <summary>
    /// Player position at the end of the previous frame, used as the start point of the next step
    /// length.
    /// </summary>
    Vector3 playerLastPosition;


    /// <summary>
    /// Entry n-1 is both the slider maximum and the promotion threshold while the saved level is n;
    /// ChangeLevel also reads entry n as the upper bound, reaching index 20 at level 20.
    /// </summary>
    [Header("Unlock Levels")]
    public int[] levelMax;

    // Start is called before the first frame update
    void Start()
    {
        // Looked up here as in Update, so the first frame counts only movement from where the
        // horse stands.
        player = GameObject.FindGameObjectWithTag("Player");
        if (player)
        {
            playerLastPosition = player.transform.position;
        }
    }

    /// <summary>
    /// Maps saved level n, for n from 1 to 20, to levelMax[n-1] as the slider maximum; any other
    /// level leaves the previous maximum in place. Example: at level 3 with levelMax[2] = 300, the
    /// slider runs up to 300, which is the same distance ChangeLevel needs for the next promotion.
    /// </summary>
    void UpdateMaxVal()
    {
        if (SaveData.Instance.level == 1)
        {
            levelSlider.maxValue = levelMax[0];
        }
        else if (SaveData.Instance.level == 2)
        {
            levelSlider.maxValue = levelMax[1];
        }
        else if (SaveData.Instance.level == 3)
        {
            levelSlider.maxValue = levelMax[2];
        }
        else if (SaveData.Instance.level == 4)
        {
            levelSlider.maxValue = levelMax[3];
        }
        else if (SaveData.Instance.level == 5)
        {
            levelSlider.maxValue = levelMax[4];
        }
        else if (SaveData.Instance.level == 6)
        {
            levelSlider.maxValue = levelMax[5];
        }
        else if (SaveData.Instance.level == 7)
        {
            levelSlider.maxValue = levelMax[6];
        }
        else if (SaveData.Instance.level == 8)
        {
            levelSlider.maxValue = levelMax[7];
        }
        else if (SaveData.Instance.level == 9)
        {
            levelSlider.maxValue = levelMax[8];
        }
        else if (SaveData.Instance.level == 10)
        {
            levelSlider.maxValue = levelMax[9];
        }
        else if (SaveData.Instance.level == 11)
        {
            levelSlider.maxValue = levelMax[10];
        }
        else if (SaveData.Instance.level == 12)
        {
            levelSlider.maxValue = levelMax[11];
        }
        else if (SaveData.Instance.level == 13)
        {
            levelSlider.maxValue = levelMax[12];
        }
        else if (SaveData.Instance.level == 14)
        {
            levelSlider.maxValue = levelMax[13];
        }
        else if (SaveData.Instance.level == 15)
        {
            levelSlider.maxValue = levelMax[14];
        }
        else if (SaveData.Instance.level == 16)
        {
            levelSlider.maxValue = levelMax[15];
        }
        else if (SaveData.Instance.level == 17)
        {
            levelSlider.maxValue = levelMax[16];
        }
        else if (SaveData.Instance.level == 18)
        {
            levelSlider.maxValue = levelMax[17];
        }
        else if (SaveData.Instance.level == 19)
        {
            levelSlider.maxValue = levelMax[18];
        }
        else if (SaveData.Instance.level == 20)
        {
            levelSlider.maxValue = levelMax[19];
        }
    }

    /// <summary>
    /// Of all the branches, only the one for the saved level n can match, and it needs
    /// levelMax[n-1] &lt;= levelDistance &lt; levelMax[n]. On a match the level becomes n+1 and is
    /// saved at once, and the distance restarts at 0. Example: with levelMax = {100, 250, ...},
    /// level 1 and distance 103 give level 2 and distance 0, so the next threshold is 250.
    /// </summary>
    void ChangeLevel()
    {

        // Set before any promotion, so on the promoting frame the slider still shows the value
        // that crossed the threshold; the reset to 0 only reaches the slider on the next frame.
        levelSlider.value = levelDistance;

        if (levelDistance >= levelMax[0] && levelDistance < levelMax[1] && SaveData.Instance.level == 1)
        {
            SaveData.Instance.level = 2;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[1] && levelDistance < levelMax[2] && SaveData.Instance.level == 2)
        {
            SaveData.Instance.level = 3;
            SaveData.Instance.Save();
            levelDistance = 0;
        }

        else if (levelDistance >= levelMax[2] && levelDistance < levelMax[3] && SaveData.Instance.level == 3)
        {
            SaveData.Instance.level = 4;
            SaveData.Instance.Save();
            levelDistance = 0;
        }

        else if (levelDistance >= levelMax[3] && levelDistance < levelMax[4] && SaveData.Instance.level == 4)
        {
            SaveData.Instance.level = 5;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[4] && levelDistance < levelMax[5] && SaveData.Instance.level == 5)
        {
            SaveData.Instance.level = 6;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[5] && levelDistance < levelMax[6] && SaveData.Instance.level == 6)
        {
            SaveData.Instance.level = 7;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[6] && levelDistance < levelMax[7] && SaveData.Instance.level == 7)
        {
            SaveData.Instance.level = 8;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[7] && levelDistance < levelMax[8] && SaveData.Instance.level == 8)
        {
            SaveData.Instance.level = 9;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[8] && levelDistance < levelMax[9] && SaveData.Instance.level == 9)
        {
            SaveData.Instance.level = 10;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[9] && levelDistance < levelMax[10] && SaveData.Instance.level == 10)
        {
            SaveData.Instance.level = 11;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[10] && levelDistance < levelMax[11] && SaveData.Instance.level == 11)
        {
            SaveData.Instance.level = 12;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[11] && levelDistance < levelMax[12] && SaveData.Instance.level == 12)
        {
            SaveData.Instance.level = 13;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[12] && levelDistance < levelMax[13] && SaveData.Instance.level == 13)
        {
            SaveData.Instance.level = 14;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[13] && levelDistance < levelMax[14] && SaveData.Instance.level == 14)
        {
            SaveData.Instance.level = 15;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[14] && levelDistance < levelMax[15] && SaveData.Instance.level == 15)
        {
            SaveData.Instance.level = 16;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[15] && levelDistance < levelMax[16] && SaveData.Instance.level == 16)
        {
            SaveData.Instance.level = 17;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[16] && levelDistance < levelMax[17] && SaveData.Instance.level == 17)
        {
            SaveData.Instance.level = 18;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[17] && levelDistance < levelMax[18] && SaveData.Instance.level == 18)
        {
            SaveData.Instance.level = 19;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[18] && levelDistance < levelMax[19] && SaveData.Instance.level == 19)
        {
            SaveData.Instance.level = 20;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
        else if (levelDistance >= levelMax[19] && levelDistance < levelMax[20] && SaveData.Instance.level == 20)
        {
            SaveData.Instance.level = 21;
            SaveData.Instance.Save();
            levelDistance = 0;
        }
    }

    /// <summary>
    /// Adds one fifth of the straight-line distance moved since the last frame, then makes the
    /// current position the new base. Example: a move from (0,0,0) to (3,0,4) is 5 units and adds
    /// 1.
    /// </summary>
    void UpdateLevelDistance()
    {

        // Since this runs last in Update, movement added here is first tested against the
        // thresholds on the next frame.
        levelDistance += (Vector3.Distance(player.transform.position, playerLastPosition) / 5);
        playerLastPosition = player.transform.position;
    }


    // Update is called once per frame
    void Update()
    {
        // Looked up every frame, so a replacement player object is picked up; if no object carries
        // the tag, the null result fails in UpdateLevelDistance.
        player = GameObject.FindGameObjectWithTag("Player");

        // Both labels are filled before ChangeLevel runs, so after a promotion they show the old
        // pair for one more frame.
        previousLevelText.text = previousLevel.ToString();
        nextLevelText.text = SaveData.Instance.level.ToString();
       

        levelLoader = GetComponent<LevelLoader>();

        // Order matters: ChangeLevel may raise the level, UpdateMaxVal then sizes the slider for
        // that new level, and previousLevel is derived from the level afterwards.
        ChangeLevel();
        UpdateMaxVal();
        previousLevel = SaveData.Instance.level - 1;
        UpdateLevelDistance();

    }

}
