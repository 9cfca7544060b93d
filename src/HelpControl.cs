/*
 * Shows or hides a set of help objects and fades the search button to match. Start publishes the
 * instance in the static HelpCon. HelpUIOn also hides TouchControl's arrow and clears its
 * touched-button grid.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpControl : MonoBehaviour {

    public static HelpControl HelpCon;
    public GameObject[] HelpUIs;
    public Image SearchBtn;


	// Use this for initialization
	void Start () {
        // Other scripts reach this component through HelpCon only after Start has run.
        HelpCon = this;
	}


    public void HelpUIOn()
    {
        foreach(GameObject go in HelpUIs)
        {
            go.SetActive(true);
        }

        Color myColor = new Color();
        // The last hex pair 1E gives alpha 30/255, about 0.12, so the button turns almost
        // transparent white.
        ColorUtility.TryParseHtmlString("#FFFFFF1E", out myColor);

        SearchBtn.color = myColor;


        TouchControl.oneThis.TCArrow.SetActive(false);
        // This needs TouchControl.oneThis to be set and TouchedBtns to have a child named "Grid".
        NGUITools.DestroyChildren(TouchControl.oneThis.TouchedBtns.transform.FindChild("Grid"));
    }

    public void HelpUIOff()
    {
        foreach (GameObject go in HelpUIs)
        {
            go.SetActive(false);
        }

        Color myColor = new Color();
        ColorUtility.TryParseHtmlString("#FFFFFFFF", out myColor);

        SearchBtn.color = myColor;
    }
}
