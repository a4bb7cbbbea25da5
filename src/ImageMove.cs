using UnityEngine;

public class ImageMove : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void MoveUI()
    {
        // Screen pixels match world position only on a Screen Space Overlay canvas.
        transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y,0);
    }
}
