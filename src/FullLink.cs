/*
 * Holds two popup references and opens a fixed store page URL through Application.OpenURL when
 * GoStore is called.
 */
using UnityEngine;

public class FullLink : MonoBehaviour {

    public GameObject LinkPopup;
    public GameObject QuitPopup;

    public void GoStore() {
        Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.taep");
    }
}
