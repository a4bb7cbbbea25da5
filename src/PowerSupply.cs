/*
 * Toggles a power effect made of this object's AudioSource and a particle group under
 * "Main(Clone)" (child 1, then its child 12). OnDoneButton must run before OnPowerButton or msg,
 * because both use that group. msg forces the off state whatever PowerOn is.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerSupply : MonoBehaviour
{
    GameObject PowerParticleGrp;
    bool PowerOn;

    void Start ()
    {
        // Stops the audio at start, so it is silent until power is turned on.
        GetComponent<AudioSource>().Stop();
	}

    public void OnDoneButton()
    {
        PowerParticleGrp = GameObject.Find("Main(Clone)").transform.GetChild(1).GetChild(12).gameObject;
    }

    public void OnPowerButton()
    {
        if (PowerOn == false)
        {
            GetComponent<AudioSource>().Play();
            PowerParticleGrp.SetActive(true);
            PowerOn = true;
        }

        else if (PowerOn == true)
        {
            GetComponent<AudioSource>().Stop();
            PowerParticleGrp.SetActive(false);
            PowerOn = false;
        }
    }

    public void msg()
    {
        GetComponent<AudioSource>().Stop();
        PowerParticleGrp.SetActive(false);
        PowerOn = false;
    }
}
