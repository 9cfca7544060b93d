/*
 * Sets the shared direction, static Dir and TouchControl.KHDirection, to "L" or "R", showing red
 * LEFT or blue RIGHT; Start selects right.
 */
using UnityEngine;

public class DirSet : MonoBehaviour {
    
    public UILabel DirLabel;
    public static string Dir;

	// Use this for initialization
	void Start () 
    {
        RightDir();
	}
	
    public void LeftDir()
    {
        DirLabel.color = Color.red;
        DirLabel.text = "LEFT";
        Dir = "L";
        TouchControl.KHDirection = Dir;
    }

    public void RightDir()
    {
        DirLabel.color = Color.blue;
        DirLabel.text = "RIGHT";
        Dir = "R";
        TouchControl.KHDirection = Dir;
    }
}
