/*
 * Plays and pauses a video when a touch lands on an object named "Cube", and opens the puzzle
 * panel when the video ends. Update toggles playVideo and clickIcon together, while EndReached
 * relies on Puzzle.instance being set by Puzzle's Awake.
 */
using UnityEngine;
using UnityEngine.Video;
public class Play : MonoBehaviour
{
    public VideoPlayer video;
    /// <summary>
    /// Starts false, so the first tap on the cube plays the video and hides clickIcon.
    /// </summary>
    bool playVideo;
    public GameObject clickIcon;
    public GameObject SkipIcon;
    // Start is called before the first frame update
    void Start()
    {
        // Replaces any inspector-assigned player with the one on this object.
        video = GetComponent<VideoPlayer>();
        video.loopPointReached += EndReached;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                Debug.Log(hit.transform.name);
                if (hit.transform.name == "Cube")
                {
                    if (!playVideo)
                    {
                        clickIcon.SetActive(false);
                        playVideo = true;
                        video.Play();
                    }
                    else if (playVideo)
                    {
                        clickIcon.SetActive(true);
                        playVideo = false;
                        video.Pause();
                    }
                }
            }
        }
    }
    void EndReached(VideoPlayer player)
    {
        // Fires when playback reaches the end.
        Puzzle.instance.OpenPuzzle();
    }
}
