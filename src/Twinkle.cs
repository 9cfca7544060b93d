/*
 * Each frame moves the material's _RimPower from 0 up to 4 and back, a full cycle every 1.33 s.
 */
using UnityEngine;

public class Twinkle : MonoBehaviour {	
    void Update ()
    {
        float Power = Mathf.PingPong(Time.time*6, 4);		
        transform.GetComponent<Renderer>().material.SetFloat("_RimPower", Power);
	}
}
