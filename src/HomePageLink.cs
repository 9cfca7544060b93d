 /*
  * Opens a fixed homepage URL and, on click or drag, sets TouchControl's drag, tap and two-finger
  * timestamps a quarter second ahead.
  */
 using UnityEngine;

public class HomePageLink : MonoBehaviour {

    public void GoHome() {
        Application.OpenURL("http://www.homepage.example/");
    }

    void OnClick()
    {

        // At Time.time 10 each of the three values becomes 10.25.
        TouchControl.nextDragTime = Time.time + 0.25f;
        TouchControl.nextTapTime = Time.time + 0.25f;
        TouchControl.nextTwoFingerDrag = Time.time + 0.25f;

    }

    void OnDrag()
    {

        TouchControl.nextDragTime = Time.time + 0.25f;
        TouchControl.nextTapTime = Time.time + 0.25f;
        TouchControl.nextTwoFingerDrag = Time.time + 0.25f;
    }
}
