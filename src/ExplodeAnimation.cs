using UnityEngine;

public class ExplodeAnimation : MonoBehaviour {
    private Animator anim;
    /// <summary>
    /// Mirrors the Animator's "Out" flag; starts false, so the first press explodes the object.
    /// </summary>
    private bool Eout;

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();	
    }
	
    // Update is called once per frame
    void Update () {

    }

    public void onAnimationButton() {
        if (!Eout) {
            anim.SetBool("Out", true);
            Eout = true;
        } else if (Eout == true) {
            anim.SetBool("Out", false);
            Eout = false;
        }
    }
}
