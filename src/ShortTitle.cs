using UnityEngine;
using System.Text;

/// <summary>
/// Shortens an overflowing label "a,b,c)" to "a,b)", once: a text of fewer than three comma parts
/// is left as it is.
/// </summary>
public class ShortTitle : MonoBehaviour
{
	StringBuilder ShortSb;

	void Update ()
	{
		// Rechecked each frame. Once shortened, the text stays short even if the label later has
		// room.
		if (gameObject.GetComponent<UILabel> ().width > transform.parent.GetComponent<UISprite> ().width - 7 && gameObject.GetComponent<UILabel> ().text.Split (',').Length > 2) {
			SimpleTitle ();
		}
	}

	void SimpleTitle ()
	{
		ShortSb = new StringBuilder ();
		ShortSb.Append (gameObject.GetComponent<UILabel> ().text.Split (',')[0]).Append (",");
		ShortSb.Append (gameObject.GetComponent<UILabel> ().text.Split (',')[1]).Append (")");
		gameObject.GetComponent<UILabel> ().text = ShortSb.ToString ();
		ShortSb.Length = 0;
	}
}
