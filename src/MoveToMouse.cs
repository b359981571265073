using UnityEngine;

public class MoveToMouse : MonoBehaviour
{

    public Transform moveThis;
    public LayerMask hitLayers;

    public Vector3 mouse;
    public float h;

    public Vector3 mouseY;

    // Start is called before the first frame update
    void Start()
    {

    }
    void MouseMove()
    {
        mouse = ControlFreak2.CF2Input.mousePosition;

        RaycastHit hit;

        // Moves moveThis to the point under the pointer on hitLayers, with no range limit. When
        // nothing is hit, it stays where it is.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(mouse), out hit, Mathf.Infinity, hitLayers)) //pointing to where mouse is in 3d space
        {
            moveThis.transform.position = hit.point;
        }
    }

    private void OnMouseDrag()
    {
        Vector3 position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1);
        transform.position = Camera.main.ScreenToWorldPoint(position);
    }
    // Update is called once per frame
    void Update()
    {
        MouseMove();
    }
}
