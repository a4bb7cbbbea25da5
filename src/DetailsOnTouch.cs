/*
 * Drives a details UI for the spawned "Main(Clone)" model. It switches between the set group
 * (child 1) and the turbine group (child 0), together with their camera panels. It also shows one
 * info panel when a touch ray hits a named part. Touches are examined only while TouchArea is
 * true, and the pointer down and up handlers set and clear it. A hit hides all panels, shows the
 * one at a fixed index, and narrows TouchButton to make room for CloseButton; OnCloseButton and
 * Start widen it again and hide every panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailsOnTouch : MonoBehaviour
{
    /// <summary>
    /// Filled only by OnDoneButton; OnSwitchButton looks the groups up again on its own.
    /// </summary>
    GameObject SetGrp;
    GameObject TurbineGrp;
    public GameObject Cam1Panel;
    public GameObject Cam2Panel;
    public GameObject CloseButton;
	/// <summary>
	/// The order must match the indices used in Update, from 0 for Anemometer to 12 for Nacelle, so
	/// at least 13 entries are needed.
	/// </summary>
	public GameObject[] Panels;
    public RectTransform TouchButton;
    /// <summary>
    /// Update ignores every touch while this is false.
    /// </summary>
    public bool TouchArea;
    public PowerSupply offSound;
    public Image SwitchButton;
    public Sprite Set;
    public Sprite Detailed;
    /// <summary>
    /// Starts false, so the first OnSwitchButton takes the first branch, which shows the set group
    /// and Cam1Panel.
    /// </summary>
    bool on;

    void Start ()
    {
        SwitchButton.sprite = Set;
        // 800 is the wide width used while no info panel is open; opening a panel narrows it to
        // 560.
        TouchButton.sizeDelta = new Vector2(800, -60);
        Cam1Panel.SetActive(false);
        Cam2Panel.SetActive(false);
        CloseButton.SetActive(false);
	    foreach (GameObject panel in Panels)
        {
            panel.SetActive(false);
        }
    }

    public void OnDoneButton()
    {
        // Showing the set group and hiding the turbine group matches the first branch of
        // OnSwitchButton.
        SetGrp = GameObject.Find("Main(Clone)").transform.GetChild(1).gameObject;
        TurbineGrp = GameObject.Find("Main(Clone)").transform.GetChild(0).gameObject;
        Cam1Panel.SetActive(true);
        SetGrp.SetActive(true);
        TurbineGrp.SetActive(false);
    }

    public void onPointerDown()
    {
         TouchArea = true;
    }

    public void onPointerUp()
    {
         TouchArea = false;
    }

    public void OnSwitchButton()
    {
        if(on == false)
        {
            SwitchButton.sprite = Set;
            // msg stops the power audio and hides the particle group. It uses the group that
            // PowerSupply.OnDoneButton finds, so that call must already have run.
            offSound.msg();
            GameObject.Find("Main(Clone)").transform.GetChild(1).gameObject.SetActive(true);
            GameObject.Find("Main(Clone)").transform.GetChild(0).gameObject.SetActive(false);
            Cam1Panel.SetActive(true);
            Cam2Panel.SetActive(false);
            on = true;
        }
        else if (on == true)
        {
            SwitchButton.sprite = Detailed;
            offSound.msg();
            GameObject.Find("Main(Clone)").transform.GetChild(1).gameObject.SetActive(false);
            GameObject.Find("Main(Clone)").transform.GetChild(0).gameObject.SetActive(true);
            Cam1Panel.SetActive(false);
            Cam2Panel.SetActive(true);
            on = false;
        }
    }

    void Update()
    {
        if (TouchArea == true)
        {
            // Only a single touch counts here, so two-finger gestures, which RotateObject and
            // ScleObject use, never open a panel.
            if (Input.touchCount == 1)
            {
                // Checking only the Began phase makes a held finger trigger once, not every frame.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                    RaycastHit hit;
                    // Only objects with colliders can be hit, and it is the collider's own name
                    // that picks the panel.
                    if (Physics.Raycast(ray, out hit))
                    {
                        Debug.Log("Something Hit");
                        // Every branch repeats the same steps with a different index; a hit on
                        // "Gearbox", for example, leaves only Panels[2] visible. The names are
                        // distinct, so at most one branch matches a hit.
                        if (hit.collider.name == "Anemometer")
                        {
                            TouchButton.sizeDelta = new Vector2(560, -60);
                            CloseButton.SetActive(true);

                            foreach (GameObject panel in Panels )
                            {
                                panel.SetActive (false);
                            }
							Panels [0].SetActive (true);

                        }

                        if (hit.collider.name == "Controller")
                        {
							TouchButton.sizeDelta = new Vector2(560, -60);
							CloseButton.SetActive(true);
							foreach (GameObject panel in Panels)
							{
                                panel.SetActive(false);
							}
							Panels [1].SetActive (true);
                        }

                        if (hit.collider.name == "Gearbox")
                        {
                            TouchButton.sizeDelta = new Vector2(560, -60);
							CloseButton.SetActive(true);
							foreach (GameObject panel in Panels)
							{
								panel.SetActive(false);
							}
							Panels [2].SetActive (true);
                        }

						if (hit.collider.name == "Generator")
						{
							TouchButton.sizeDelta = new Vector2(560, -60);
							CloseButton.SetActive(true);
							foreach (GameObject panel in Panels)
							{
								panel.SetActive(false);
							}
							Panels [3].SetActive (true);
						}

						if (hit.collider.name == "Yaw")
						{
							TouchButton.sizeDelta = new Vector2(560, -60);
							CloseButton.SetActive(true);
							foreach (GameObject panel in Panels)
							{
								panel.SetActive(false);
							}
							Panels [4].SetActive (true);
						}

						if (hit.collider.name == "Brake")
						{
							TouchButton.sizeDelta = new Vector2(560, -60);
							CloseButton.SetActive(true);
							foreach (GameObject panel in Panels)
							{
								panel.SetActive(false);
							}
							Panels [5].SetActive (true);
						}

                        if (hit.collider.name == "Rotor")
                        {
							TouchButton.sizeDelta = new Vector2(560, -60);
							CloseButton.SetActive(true);
							foreach (GameObject panel in Panels)
							{
								panel.SetActive(false);
							}
							Panels [6].SetActive (true);
                        }

						if (hit.collider.name == "WindVane")
						{
							TouchButton.sizeDelta = new Vector2(560, -60);
							CloseButton.SetActive(true);
							foreach (GameObject panel in Panels)
							{
								panel.SetActive(false);
							}
							Panels [7].SetActive (true);
						}

						if (hit.collider.name == "LowSpeedShaft")
						{
							TouchButton.sizeDelta = new Vector2(560, -60);
							CloseButton.SetActive(true);
							foreach (GameObject panel in Panels)
							{
								panel.SetActive(false);
							}
							Panels [8].SetActive (true);
						}

						if (hit.collider.name == "HighSpeedShaft")
						{
							TouchButton.sizeDelta = new Vector2(560, -60);
							CloseButton.SetActive(true);
							foreach (GameObject panel in Panels)
							{
								panel.SetActive(false);
							}
							Panels [9].SetActive (true);
						}

						if (hit.collider.name == "Tower")
						{
							TouchButton.sizeDelta = new Vector2(560, -60);
							CloseButton.SetActive(true);
							foreach (GameObject panel in Panels)
							{
								panel.SetActive(false);
							}
							Panels [10].SetActive (true);
						}

						if (hit.collider.name == "Blade")
						{
							TouchButton.sizeDelta = new Vector2(560, -60);
							CloseButton.SetActive(true);
							foreach (GameObject panel in Panels)
							{
								panel.SetActive(false);
							}
							Panels [11].SetActive (true);
						}

						if (hit.collider.name == "Nacelle")
						{
							TouchButton.sizeDelta = new Vector2(560, -60);
							CloseButton.SetActive(true);
							foreach (GameObject panel in Panels)
							{
								panel.SetActive(false);
							}
							Panels [12].SetActive (true);
						}

                    }

                }

            }
        }
    }

    /// <summary>
    /// Reuses Start to reset the sprite and hide the camera panels, the close button and the info
    /// panels. It does not reset on or the model groups.
    /// </summary>
    public void OnBackButton()
    {
        Start();
    }

    public void OnExitButton()
    {
        Application.Quit();
    }

    public void OnCloseButton()
    {
        // Restores the wide width, since no panel stays open.
        TouchButton.sizeDelta = new Vector2(800, -60);
        CloseButton.SetActive(false);
		foreach (GameObject panel in Panels)
		{
			panel.SetActive(false);
		}
	}
}
