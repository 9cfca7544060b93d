/*
 * Fills its own label, or sizes its own sprite, from camera and screen measures. At Start, no1
 * shows the first camera's orthographic size, and no3 shows Screen.width × 0.224 × the UI camera's
 * orthographic size. ContentBox applies that width along with a height of Screen.height × that
 * size. no2 refreshes a screen-size label every frame.
 */
using UnityEngine;

public class infosize : MonoBehaviour
{
    public bool no1;
    public bool no2;
    public bool no3;
    public bool ContentBox;
    public UICamera Ucam;
    public UISprite Uspr;

	void Start ()
    {
        if (no1)
        {
            gameObject.GetComponent<UILabel>().text = Camera.allCameras[0].orthographicSize.ToString();
        }

        if (no3)
        {
            gameObject.GetComponent<UILabel>().text = (Screen.width * 0.224f * Ucam.gameObject.GetComponent<Camera>().orthographicSize).ToString();
        }

        if (ContentBox)
        {
            // E.g. a 1920×1080 screen with size 1 gives height 1080 and width 1920×0.224 = 430.08,
            // which the int casts cut to 430.
            gameObject.GetComponent<UISprite>().height = (int)(Screen.height * Ucam.gameObject.GetComponent<Camera>().orthographicSize);
            gameObject.GetComponent<UISprite>().width = (int)(Screen.width * 0.224f * Ucam.gameObject.GetComponent<Camera>().orthographicSize);
        }
	}

    void Update()
    {
        if (no2)
        {
            gameObject.GetComponent<UILabel>().text = NGUITools.screenSize.x.ToString() + " : " + NGUITools.screenSize.y.ToString();
        }
    }

}
