/*
 * Sets the Scrollbar to 1 in Awake, before any Start runs, so it opens at that end.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollOnStart : MonoBehaviour
{
	void Awake () {
		GetComponent<Scrollbar>().value = 1;
	}
}
