/*
 * Steps currentIndex between 0 and maxIndex with ChangeRight and ChangeLeft or the 8 and 7 keys;
 * after each step only the objectSelection and buttonSelection entries at that index stay active.
 */
using UnityEngine;

public class SwitchObject : MonoBehaviour
{
    public int maxIndex;
    public int currentIndex;
    public GameObject[] objectSelection;
    public GameObject[] buttonSelection;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    public void ChangeRight() {
        
        if (currentIndex < maxIndex) {
            
            currentIndex++;
            SelectObject(currentIndex);
        }

    }

    void ChangeWithKeys() {
        
        // GetKey reports a held key, so holding 8 or 7 moves one index every frame until the limit
        // is reached.
        if (ControlFreak2.CF2Input.GetKey(KeyCode.Alpha8)) {
            if (currentIndex < maxIndex) {
                
                currentIndex++;
                SelectObject(currentIndex);
            }
        } else if (ControlFreak2.CF2Input.GetKey(KeyCode.Alpha7)) {
            if (currentIndex >= 1 ) {
                currentIndex--;
                SelectObject(currentIndex);
            }
        }

    }

    public void ChangeLeft() {
        if (currentIndex >= 1 ) {
            currentIndex--;
            SelectObject(currentIndex);
        }

    }

    void SelectObject(int num) {

        // buttonSelection is indexed alongside objectSelection, so it needs at least as many
        // entries; an index past the last entry matches nothing and hides every object and button.
        for (int i = 0; i < objectSelection.Length; i++) {

            if (i == num) {
                objectSelection[i].SetActive(true);
                buttonSelection[i].SetActive(true);
            } else {
                objectSelection[i].SetActive(false);
                buttonSelection[i].SetActive(false);
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        ChangeWithKeys();
    }
}
