/*
 * Switches skin-related UI state and the shaders of a model's materials. SkinOn and SkinOff swap
 * which of two buttons is active. The Right/Left methods set per-side skin-off flags on the
 * TouchControl.oneThis singleton, choosing the Body or Mouth flags by its CurrnetBodyName.
 * AlphaColorSliderControl walks every material of every body part and, for the names listed in
 * TextureName, applies the Diff shader when transparency is false, or the Td shader plus fixed
 * alpha tints on some materials when it is true.
 */
using UnityEngine;

public class AlphaControl : MonoBehaviour {

    public GameObject[] BodyParts;

    public Shader Td;    
    public Shader Diff;
    public Material Alpha;

    /// <summary>
    /// Material names without the " (Instance)" suffix that Unity gives per-renderer material
    /// copies; the comparison below appends that suffix.
    /// </summary>
    public string[] TextureName;

    public float ColorValue = 0;

    public GameObject SkinOnBtn;
    public GameObject SkinOffBtn;
    public bool transparency = false;
    
    public string Dir;

    public void SkinOn()
    {
        SkinOnBtn.SetActive(false);
        SkinOffBtn.SetActive(true);
    }

    public void RightSkinOn()
    {
        // Any CurrnetBodyName other than "Body" or "Mouth" leaves every flag unchanged; the same
        // holds in the three methods below.
        if (TouchControl.oneThis.CurrnetBodyName == "Body")
        {
            TouchControl.oneThis.BodyRSkinOff = false;
        }


        else if (TouchControl.oneThis.CurrnetBodyName == "Mouth")
        {
            TouchControl.oneThis.MouthRSkinOff = false;
        }
    }

    public void RightSkinOff()
    {
        if (TouchControl.oneThis.CurrnetBodyName == "Body")
        {
            TouchControl.oneThis.BodyRSkinOff = true;
        }


        else if (TouchControl.oneThis.CurrnetBodyName == "Mouth")
        {
            TouchControl.oneThis.MouthRSkinOff = true;
        }
    }

    public void LeftSkinOn()
    {
        if (TouchControl.oneThis.CurrnetBodyName == "Body")
        {
            TouchControl.oneThis.BodyLSkinOff = false;
        }


        else if (TouchControl.oneThis.CurrnetBodyName == "Mouth")
        {
            TouchControl.oneThis.MouthLSkinOff = false;
        }
    }

    public void LeftSkinOff()
    {
        if (TouchControl.oneThis.CurrnetBodyName == "Body")
        {
            TouchControl.oneThis.BodyLSkinOff = true;
        }


        else if (TouchControl.oneThis.CurrnetBodyName == "Mouth")
        {
            TouchControl.oneThis.MouthLSkinOff = true;
        }
    }

    public void SkinOff()
    {
        SkinOnBtn.SetActive(true);
        SkinOffBtn.SetActive(false);
    }

    public void AlphaColorSliderControl()
    {
        for (int j = 0; j < BodyParts.Length; j++)
        {
            // Renderer.materials hands back the renderer's own instanced materials, which is why
            // their names end in " (Instance)".
            for (int k = 0; k < BodyParts[j].GetComponent<Renderer>().materials.Length; ++k)
            {
                for (int i = 0; i < TextureName.Length; ++i)
                {
                    // A material is handled once for each TextureName entry it matches, so a name
                    // listed twice is processed twice with the same result.
                    if (BodyParts[j].GetComponent<Renderer>().materials[k].name == TextureName[i] + " (Instance)")
                    {

                        // Only the shader changes in this branch, so material colors keep whatever
                        // alpha the transparent branch last gave them.
                        if (transparency == false)
                        {
                            BodyParts[j].GetComponent<Renderer>().materials[k].shader = Diff;
                        }
                        else if (transparency == true)
                        {
                            BodyParts[j].GetComponent<Renderer>().materials[k].shader = Td;

                            // Eye materials get white at alpha 0.2549 (65/255) and the chest
                            // materials get white at alpha 0.188 (48/255); materials that match
                            // none of these names keep their current color.
                            if (BodyParts[j].GetComponent<Renderer>().materials[k].name == "James_body_all_151023-Jms_Eye_R (Instance)")
                            {
                                BodyParts[j].GetComponent<Renderer>().materials[k].color = new Color(1f, 1f, 1f, 0.25490198f);
                            }
                            if (BodyParts[j].GetComponent<Renderer>().materials[k].name == "James_body_all_151023-Jms_Eye_L (Instance)")
                            {
                                BodyParts[j].GetComponent<Renderer>().materials[k].color = new Color(1f, 1f, 1f, 0.25490198f);
                            }
                            if (BodyParts[j].GetComponent<Renderer>().materials[k].name == "Jss_Chest_RMat (Instance)")
                            {
                                BodyParts[j].GetComponent<Renderer>().materials[k].color = new Color(1f, 1f, 1f, 0.1882353f);
                            }

                            if (BodyParts[j].GetComponent<Renderer>().materials[k].name == "Jss_Chest_LMat (Instance)")
                            {
                                BodyParts[j].GetComponent<Renderer>().materials[k].color = new Color(1f, 1f, 1f, 0.1882353f);
                            }

                            if (BodyParts[j].GetComponent<Renderer>().materials[k].name == "Jss_Eye_RMat (Instance)")
                            {
                                BodyParts[j].GetComponent<Renderer>().materials[k].color = new Color(1f, 1f, 1f, 0.25490198f);
                            }
                        }
                    }
                }
            }
        }
    }

    void OnDrag()
    {
        // Sets each of TouchControl's three next-gesture times to now plus 0.25 s; for example, at
        // Time.time 10.0 all three become 10.25.
        TouchControl.nextDragTime = Time.time + 0.25f;
        TouchControl.nextTapTime = Time.time + 0.25f;
        TouchControl.nextTwoFingerDrag = Time.time + 0.25f;
    }
}
