/*
 * Holds a tag object and a list of other objects; its enable and disable handlers do nothing.
 */
using UnityEngine;

public class DorsalTagCon : MonoBehaviour {

    public GameObject TagMat;
    public GameObject[] Others;

    void OnEnable() {
    }

    void OnDisable() {
    }
}
