/*
 * On Escape, Update opens the quit popup, retints the search button, hides every help UI, the
 * touch arrow and the input field, and destroys the touched-buttons Grid's children. QuitAppOn
 * exits the application; QuitPopipOff closes the popup, restores the button tint and shows the
 * input field again.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitPopup : MonoBehaviour {

	public GameObject QuitPopupObj;

	public Image SearchBtn;

	public GameObject InputTextField;
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			QuitPopupObj.SetActive (true);

			Color color;
			color = new Color();
			ColorUtility.TryParseHtmlString ("#FFFFFF1E" , out color );
			SearchBtn.color = color;

			foreach(GameObject i in HelpControl.HelpCon.HelpUIs)
				i.SetActive(false);

			TouchControl.oneThis.TCArrow.SetActive(false);
			NGUITools.DestroyChildren(TouchControl.oneThis.TouchedBtns.transform.FindChild("Grid"));
			InputTextField.SetActive (false);

		}
	}

	public void QuitAppOn()
	{

		Application.Quit();
	}

	public void QuitPopipOff()
	{
		QuitPopupObj.SetActive (false);

		Color color;
		color = new Color();
		ColorUtility.TryParseHtmlString ("#FFFFFFFF" , out color );
		SearchBtn.color = color;

		InputTextField.SetActive (true);
	}
}
