/*
 * Each ToggleSideBar call flips Show and turns the object to 180° about Z when Show becomes true,
 * and back to 0° when it becomes false.
 */
using UnityEngine;

public class ArrowBtn : MonoBehaviour {

    public bool Show = false;
    public void ToggleSideBar()
    {

        if(Show == true)
        {            
            transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            Show = false;
        }

        else
        {            
            transform.rotation = Quaternion.Euler(0f, 0f, 180f);            
            Show = true;
        }
    }
}
