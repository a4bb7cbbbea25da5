/*
 * Switches a spawned "Main(Clone)" model between three views: an intact model, a half-broken one,
 * and an exploded one animated through the Animator bool "Out". OnDoneButton must run first,
 * because it finds those objects by child index and stores them in the fields that the view
 * buttons use. explodeAnim records whether "Out" is currently true. When leaving the exploded
 * view, "Out" is cleared and the model swap waits two seconds in a coroutine. The three view
 * buttons stop pending coroutines first, so a newer press cancels a delayed swap.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ButtonsScript : MonoBehaviour
{
    /// <summary>
    /// original, halfBroken and Explode are assigned only in OnDoneButton, so that call must come
    /// before any view button.
    /// </summary>
    GameObject original;
	GameObject halfBroken;
	GameObject Explode;
	Animator anim;
	public GameObject doneButton;
	public GameObject switchButton;
	public GameObject focus;
	/// <summary>
	/// True while "Out" has been set true on Explode's Animator; it decides whether leaving the
	/// exploded view goes through a delayed collapse.
	/// </summary>
	bool explodeAnim;

    void Start()
    {
			doneButton.SetActive (true);
			focus.SetActive (true);
			switchButton.SetActive (false);
    }

    void Update()
    {
            
    }

    public void originalButton()
    {
		GetComponent<AudioSource> ().Play ();
		// Cancels a pending collapse. For example, pressing half within two seconds of original
		// shows halfBroken at once, and CollapseToOriginal no longer flips the view back
		// afterwards.
		StopAllCoroutines ();
		// When exploded, "Out" is cleared and the swap is deferred through CollapseToOriginal(),
		// giving the collapse two seconds to play before Explode is hidden.
		if (explodeAnim == true) {
			anim = Explode.GetComponent<Animator> ();
			anim.SetBool ("Out", false);
			explodeAnim = false;
			StartCoroutine (CollapseToOriginal ());

		} else if (explodeAnim == false) {
			original.SetActive (true);
			halfBroken.SetActive (false);
			Explode.SetActive (false);
		}
    }

    public void halfButton()
    {
		GetComponent<AudioSource> ().Play ();
		StopAllCoroutines ();
		if (explodeAnim == true) {
			anim = Explode.GetComponent<Animator> ();
			anim.SetBool ("Out", false);
			explodeAnim = false;
			StartCoroutine (CollapseToHalf ());

		} else if (explodeAnim == false) {
			original.SetActive (false);
			halfBroken.SetActive (true);
			Explode.SetActive (false);
		}
    }

	public void OnDoneButton()
	{
		doneButton.SetActive (false);
		focus.SetActive (false);
		switchButton.SetActive (true);
		// Child 0 of "Main(Clone)" holds the three views: its child 1 is Explode (also the
		// Animator source), child 2 is halfBroken and child 3 is original.
		anim = GameObject.Find ("Main(Clone)").transform.GetChild (0).GetChild (1).GetComponent<Animator>();
		original = GameObject.Find ("Main(Clone)").transform.GetChild (0).GetChild (3).gameObject;
		halfBroken = GameObject.Find ("Main(Clone)").transform.GetChild (0).GetChild (2).gameObject;
		Explode = GameObject.Find ("Main(Clone)").transform.GetChild (0).GetChild (1).gameObject;

		// The intact model is shown each time this runs.
		original.SetActive (true);
		halfBroken.SetActive (false);
		Explode.SetActive (false);
	}

    public void restartButton()
    {
        // Reloading the active scene by name resets every script, including these cached fields.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void ExplodeButton()
    {
		GetComponent<AudioSource> ().Play ();
		StopAllCoroutines ();
		original.SetActive (false);
		halfBroken.SetActive (false);
		Explode.SetActive (true);
		anim = Explode.GetComponent<Animator> ();
		// A second press toggles the animation back: it sets "Out" false and clears the flag,
		// while Explode stays active.
		if (explodeAnim == false)
		{
			anim.SetBool ("Out", true);
			explodeAnim = true;
		}
		else if (explodeAnim == true)
		{
			anim.SetBool ("Out", false);
			explodeAnim = false;
		}
    }

	/// <summary>
	/// Runs after the two-second wait unless a later view press calls StopAllCoroutines.
	/// </summary>
	IEnumerator CollapseToOriginal()
	{
		yield return new WaitForSeconds (2.0f);
		original.SetActive (true);
		halfBroken.SetActive (false);
		Explode.SetActive (false);
	}
		
	IEnumerator CollapseToHalf()
	{
		yield return new WaitForSeconds (2.0f);
		original.SetActive (false);
		halfBroken.SetActive (true);
		Explode.SetActive (false);
	}

}
