using UnityEngine;

public class Puzzle : MonoBehaviour
{
    public static Puzzle instance;
    public GameObject PuzzlePanel;
    void Awake() //생성될 때
    {
        // The last Puzzle to wake becomes the shared instance.
        instance = this;
    }
    
    // Start is called before the first frame update
    void Start()
    {
        // The panel stays hidden until the video ends.
        PuzzlePanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OpenPuzzle() {
        PuzzlePanel.SetActive(true);
    }
    public void BackButton() {
        PuzzlePanel.SetActive(false);
    }
}
