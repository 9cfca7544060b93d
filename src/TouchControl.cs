/*
 * Drives an orbiting camera around a body model, picks tagged points by raycast on tap, and
 * manages highlight markers, skin toggles and description text for the selected point. Gesture
 * handlers change the yaw and pitch angles oX and oY, the pan offset MovePosition and the zoom
 * value Camera_distance, and LateUpdate turns these into transforms every frame. A tap either
 * opens a button menu of nearby candidate points or makes a single point the current tCollider,
 * which FocusOn then pairs with tCollider2, lights with Twinkle markers and flies to with
 * SmoothMove. The static fields nextTapTime, nextDragTime, nextTwoFingerDrag and PinchTime are
 * shared cooldowns: each gesture pushes the others' times forward so that one finger movement is
 * not read as two gestures, and a pointer over UI blocks all of them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake must run before any other member is used, because it sets oneThis and the starting
/// colours; Start then calls Reset, which fills tCollider before LateUpdate first reads it.
/// </summary>
public class TouchControl : MonoBehaviour {
   
    #region Public Var
    /// <summary>
    /// Assigned in Awake, so with several instances in a scene the last one to wake is the one left
    /// here.
    /// </summary>
    public static TouchControl oneThis;

    /// <summary>
    /// When set, Update pushes the cooldowns on mouse button presses so that left, right and middle
    /// button drags do not also fire the other gestures.
    /// </summary>
    public bool PC;
    /// <summary>
    /// Reduced mode: shared point colours get alpha 50/255, taps accept only points whose own Lite
    /// flag is set, and FocusOn shows LiteRulers instead of ActiveRulers.
    /// </summary>
    public bool Lite;

    /// <summary>
    /// Reset makes this object the starting tCollider, so code that reads tCollider.transform works
    /// before any point has been tapped.
    /// </summary>
    public Transform model;
    /// <summary>
    /// Centre of the orbit; LateUpdate places the camera rig 300 units behind it, and SmoothMove
    /// interpolates it toward a selected point.
    /// </summary>
    public Transform CameraTarget;
    /// <summary>
    /// OrbitObj and CameraOrbit get the same rotation every frame, but only CameraOrbit gets the
    /// pan offset, so the gap between the two measures how far the view has been panned.
    /// </summary>
    public Transform OrbitObj;
    public Transform CameraOrbit;

    public static Vector3 distance;

    /// <summary>
    /// Degrees of turn per pixel of drag after the 0.001 factor in OnDrag: a 100 pixel horizontal
    /// drag with xSpeed 2.5 and _LockSpeed 1 adds 0.25 to oX.
    /// </summary>
    public float xSpeed = 2.5f;
    public float ySpeed = 1.2f;
    /// <summary>
    /// Bounds in degrees for pitch oY, applied after it has been wrapped into the range -180 to
    /// 180.
    /// </summary>
    public float yMinLimit = -100f;
    public float yMaxLimit = 100f;

    /// <summary>
    /// Yaw (oX) and pitch (oY) in degrees, static so other components can read the view angles;
    /// LateUpdate rebuilds the rotation from them whenever no SmoothMove is running.
    /// </summary>
    [HideInInspector]
    public static float oX;
    [HideInInspector]
    public static float oY;
    /// <summary>
    /// Roll, set to zero by Reset and never changed by the gestures.
    /// </summary>
    [HideInInspector]
    public float oZ;

    /// <summary>
    /// Backing value for Camera_distance; Reset and SmoothMove write this field directly and so
    /// skip the clamp, and Reset replaces the starting 42 with 20 from Start onward.
    /// </summary>
    float camera_distance = 42f;
    /// <summary>
    /// Lower bound of the Camera_distance clamp; the upper bound is fixed at 45.
    /// </summary>
    public float MaxZoom = 5f;
    /// <summary>
    /// The zoom value, also used as the field of view in degrees. Writes clamp to the range MaxZoom
    /// to 45: with MaxZoom 5, a write of 3 stores 5 and a write of 50 stores 45.
    /// </summary>
    float Camera_distance
    {
        get { return camera_distance; }
        set { camera_distance = Mathf.Clamp(value, MaxZoom, 45); }
    }

    /// <summary>
    /// Candidate points from the last tap that got past the early checks; cleared at the start of
    /// each such tap.
    /// </summary>
    [HideInInspector]
     public List<GameObject> ColliderPoints = new List<GameObject>();
    #region Camera Position
    /// <summary>
    /// Rotation applied to the rig in LateUpdate; SmoothMove drives it while running, otherwise it
    /// is rebuilt from oY, oX and oZ every frame.
    /// </summary>
    Quaternion oRotation;
    Vector3 oPosition;

    /// <summary>
    /// Pan offset in the rig's local frame; LateUpdate rotates it by oRotation, so panning follows
    /// the screen axes whatever the view angle.
    /// </summary>
    [HideInInspector]
    internal Vector3 MovePosition;
    #endregion

    /// <summary>
    /// Multiplies every rotate, pan and zoom delta; at zero the camera stops responding and OnTap
    /// returns before raycasting.
    /// </summary>
    [HideInInspector]
    public static float _LockSpeed = 1;
    /// <summary>
    /// Set in LateUpdate when the pan has carried the view too far from the target, which starts a
    /// SmoothMove back.
    /// </summary>
    bool EscapesCamera;

    #region Btn
    /// <summary>
    /// Marker pools: child 0 marks the selected point and child a+1 marks the point's child a, so
    /// each pool needs one more child than the point has. Unused markers are parked at -9999.
    /// </summary>
    public Transform TwinkleR;
    public Transform TwinkleL;
    [HideInInspector]
    public static string KHDirection = "R";

    bool MoveAllow;
	#endregion
    #endregion

    #region Private Var
    #region Ray
    /// <summary>
    /// Shared result for the single raycasts in OnDrag, OnPinch and LateUpdate; temp is the swap
    /// slot for sorting hits.
    /// </summary>
    RaycastHit hit;
    RaycastHit temp;
    RaycastHit[] hits;
    RaycastHit[] AlignHits;
    #endregion

    #region UI
    public UILabel TempLabel;
    #endregion
    #endregion

    #region Public Var
    /// <summary>
    /// Alternative body models; FocusOn shows one of them according to Jessi, or the Mouth model
    /// for mouth points.
    /// </summary>
    public GameObject JamesObj;
    public GameObject JessiObj;
    public GameObject Mouth;
    /// <summary>
    /// Parent of the list entries, each looked up by the name SelectKHNum followed by "(Clone)".
    /// </summary>
    public GameObject KHUIGrid;
    /// <summary>
    /// Holds one child per region, looked up by SelectKRName.
    /// </summary>
    public GameObject TabMenu;
    public Color[] TitleColor;
    //Kr
    public GameObject TitleKorUl;
    public GameObject TitleEngUl;
    public GameObject TitleChnUl;
    /// <summary>
    /// Root labels of the three description languages; each parent carries the UIScrollView that
    /// SetOrientationText scrolls back to the top.
    /// </summary>
    public GameObject KorUl;
    public GameObject EngUl;
    public GameObject ChnUl;

    //Kr no.1
    public GameObject Kr_01Location1;
    public GameObject Kr_02Character1;
    public GameObject Kr_03Indications1;
    public GameObject Kr_01Location2;
    public GameObject Kr_02Character2;
    public GameObject Kr_03Indications2;

    //En no.1
    public GameObject En_01Location1;
    public GameObject En_02Character1;
    public GameObject En_03Indications1;
    public GameObject En_01Location2;
    public GameObject En_02Character2;
    public GameObject En_03Indications2;

    //Ch no.1
    public GameObject Ch_01Location1;
    public GameObject Ch_02Character1;
    public GameObject Ch_03Indications1;
    public GameObject Ch_01Location2;
    public GameObject Ch_02Character2;
    public GameObject Ch_03Indications2;

    public GameObject Banner;
    public GameObject CopyRight;

    /// <summary>
    /// Chooses which body model FocusOn shows for body points: JessiObj when true, JamesObj
    /// otherwise.
    /// </summary>
    public static bool Jessi;

    public GameObject[] AllTags;
    public GameObject[] Rullers;

    public static bool OnlyJmsKh;
    public static bool OnlyJssKh;
    #endregion
    #region Private Var
    /// <summary>
    /// TopBar width seen on the last frame; Update compares it to detect a screen size change.
    /// </summary>
    public int ScreenWidth;
    public UISprite TopBar;
    #endregion
    #region Public Var
    /// <summary>
    /// Time before which OnTap ignores taps; pushed forward by drags, pinches, mouse buttons and UI
    /// hits.
    /// </summary>
    public static float nextTapTime;

    /// <summary>
    /// MenuName of the selected point, used as the child name under TabMenu and compared with
    /// khClick.tempKRName to tell whether the listed region matches the selection.
    /// </summary>
    public static string SelectKRName;
    public static string tempKRname;
    /// <summary>
    /// No of the selected point; SetOrientationText treats 0 as nothing selected.
    /// </summary>
    public static int SelectKHNum;
    #endregion
    #region Private Var

    #region TouchedGroup
    /// <summary>
    /// Nearest non-Body hit of the current tap; other hits join ColliderPoints only when they lie
    /// within 1.5 units of it.
    /// </summary>
    GameObject FirstTouch;
    /// <summary>
    /// Popup menu with a "Grid" child that receives clones of the TCBtn template; TCArrow is shown
    /// only while the menu holds several candidates.
    /// </summary>
    public GameObject TouchedBtns;
    public GameObject TCBtn;
    public GameObject TCArrow;
    private int tempTCbtnNo;
    #endregion
    /// <summary>
    /// Loaded again from Resources on each SubMenuLangSet call.
    /// </summary>
    TextAsset KeyWordsfile;
    #endregion

    #region InputInfo
    /// <summary>
    /// tCollider is the current selection, or the model after Reset; tCollider2 is its partner on
    /// the other side, or the same object when the point has no Opposite.
    /// </summary>
    public GameObject tCollider;
    public GameObject tCollider2;
    #endregion

    #region SkinControl
    #region AlphaOnOff
    /// <summary>
    /// FocusOn calls SkinOn on an AlphaOn object when the matching SkinOff flag is true, and
    /// SkinOff on the AlphaOff object when it is false.
    /// </summary>
    public GameObject AlphaOnR;
    public GameObject AlphaOnL;
    public GameObject AlphaOffR;
    public GameObject AlphaOffL;

    /// <summary>
    /// DefaultColor and TwinkleColor are indexed 0 to 7 by the material names "aa (Instance)" to
    /// "hh (Instance)"; DefaultColor also needs at least as many entries as KHColor.
    /// </summary>
    public Color[] DefaultColor;
    public Color[] TwinkleColor;
    public Color[] OffColor;
    public Material[] KHColor;
    #endregion

    /// <summary>
    /// Per-side skin state for the body and the mouth, read by FocusOn to choose which AlphaControl
    /// call to make.
    /// </summary>
    public bool BodyRSkinOff;
    public bool BodyLSkinOff;

    public bool MouthRSkinOff;
    public bool MouthLSkinOff;

    [HideInInspector]
    public string CurrnetBodyName;
    #endregion

    #region MouseSpeed
    /// <summary>
    /// Time before which OnDrag ignores input; nextTwoFingerDrag and PinchTime do the same for
    /// panning and zooming.
    /// </summary>
    public static float nextDragTime;
    Vector3 Move;
    public static float nextTwoFingerDrag;
    float Pinch;
    public static float PinchTime;

    /// <summary>
    /// Label width the description text was last laid out for; SetOrientationText reloads the text
    /// when the current width differs.
    /// </summary>
    int tempTextWidth;
    #endregion

    int num;
    string tex1;
    bool b1;
    public UILabel TestLogLabel;
    /// <summary>
    /// OrbitObj position minus CameraOrbit position, the rotated pan offset with its sign reversed,
    /// as last placed.
    /// </summary>
    Vector3 ResetPositionValue;
    /// <summary>
    /// True while SmoothMove runs; LateUpdate then stops rebuilding the rotation and does not start
    /// another return move.
    /// </summary>
    bool isSmoothMoving;

    void Awake()
    {
        oneThis = this;

        // Taken now so that Update does not read the first frame as a width change.
        ScreenWidth = TopBar.width;
        #region Color Start Value
        // Shared point materials start at DefaultColor, or at alpha 50/255 (about 0.2) in Lite
        // mode.
        for (int a = 0; a < KHColor.Length; a++)
        {
            if (!Lite)
            {
                KHColor[a].color = DefaultColor[a];
            }
            if (Lite)
            {
                KHColor[a].color = new Color(DefaultColor[a].r, DefaultColor[a].g, DefaultColor[a].b, 50 / 255f);
            }
        }

        // FindGameObjectsWithTag returns only active objects, so this model is switched on for the
        // search so its points are found, and switched off again at the end.
        JessiObj.SetActive(true);
        GameObject[] tempTags = GameObject.FindGameObjectsWithTag("EXMP");
        for (int b = 0; b < tempTags.Length; b++)
        {
            // Here each point's own Lite flag decides: points flagged Lite keep the full
            // DefaultColor, the rest get alpha 50/255. Reading .material gives the renderer its
            // own material copy, whose name ends in " (Instance)".
            if (tempTags[b].GetComponent<KyungHyulPointB>().Lite)
            {
                // Each material name maps to one DefaultColor index; a point whose material
                // matches none of the eight names keeps its colour.
                if (tempTags[b].GetComponent<Renderer>().material.name == "aa (Instance)")
                    tempTags[b].GetComponent<Renderer>().material.color = DefaultColor[0];
                if (tempTags[b].GetComponent<Renderer>().material.name == "bb (Instance)")
                    tempTags[b].GetComponent<Renderer>().material.color = DefaultColor[1];
                if (tempTags[b].GetComponent<Renderer>().material.name == "cc (Instance)")
                    tempTags[b].GetComponent<Renderer>().material.color = DefaultColor[2];
                if (tempTags[b].GetComponent<Renderer>().material.name == "dd (Instance)")
                    tempTags[b].GetComponent<Renderer>().material.color = DefaultColor[3];
                if (tempTags[b].GetComponent<Renderer>().material.name == "ee (Instance)")
                    tempTags[b].GetComponent<Renderer>().material.color = DefaultColor[4];
                if (tempTags[b].GetComponent<Renderer>().material.name == "ff (Instance)")
                    tempTags[b].GetComponent<Renderer>().material.color = DefaultColor[5];
                if (tempTags[b].GetComponent<Renderer>().material.name == "gg (Instance)")
                    tempTags[b].GetComponent<Renderer>().material.color = DefaultColor[6];
                if (tempTags[b].GetComponent<Renderer>().material.name == "hh (Instance)")
                    tempTags[b].GetComponent<Renderer>().material.color = DefaultColor[7];
            }
            if (!tempTags[b].GetComponent<KyungHyulPointB>().Lite)
            {
                if (tempTags[b].GetComponent<Renderer>().material.name == "aa (Instance)")
                    tempTags[b].GetComponent<Renderer>().material.color = new Color(DefaultColor[0].r, DefaultColor[0].g, DefaultColor[0].b, 50 / 255f);
                if (tempTags[b].GetComponent<Renderer>().material.name == "bb (Instance)")
                    tempTags[b].GetComponent<Renderer>().material.color = new Color(DefaultColor[1].r, DefaultColor[1].g, DefaultColor[1].b, 50 / 255f);
                if (tempTags[b].GetComponent<Renderer>().material.name == "cc (Instance)")
                    tempTags[b].GetComponent<Renderer>().material.color = new Color(DefaultColor[2].r, DefaultColor[2].g, DefaultColor[2].b, 50 / 255f);
                if (tempTags[b].GetComponent<Renderer>().material.name == "dd (Instance)")
                    tempTags[b].GetComponent<Renderer>().material.color = new Color(DefaultColor[3].r, DefaultColor[3].g, DefaultColor[3].b, 50 / 255f);
                if (tempTags[b].GetComponent<Renderer>().material.name == "ee (Instance)")
                    tempTags[b].GetComponent<Renderer>().material.color = new Color(DefaultColor[4].r, DefaultColor[4].g, DefaultColor[4].b, 50 / 255f);
                if (tempTags[b].GetComponent<Renderer>().material.name == "ff (Instance)")
                    tempTags[b].GetComponent<Renderer>().material.color = new Color(DefaultColor[5].r, DefaultColor[5].g, DefaultColor[5].b, 50 / 255f);
                if (tempTags[b].GetComponent<Renderer>().material.name == "gg (Instance)")
                    tempTags[b].GetComponent<Renderer>().material.color = new Color(DefaultColor[6].r, DefaultColor[6].g, DefaultColor[6].b, 50 / 255f);
                if (tempTags[b].GetComponent<Renderer>().material.name == "hh (Instance)")
                    tempTags[b].GetComponent<Renderer>().material.color = new Color(DefaultColor[7].r, DefaultColor[7].g, DefaultColor[7].b, 50 / 255f);
            }
        }
        // Hidden again; FocusOn shows it later when Jessi is set.
        JessiObj.SetActive(false);
        #endregion
    }
    void Start()
    {
        // Reset runs here rather than in Awake, after every object's Awake has run.
        Reset();

        // The Korean label's width is the starting reference, whatever the language;
        // SetOrientationText compares the active language's label against it.
        tempTextWidth = Kr_01Location2.GetComponent<UILabel>().width;
    }

    /// <summary>
    /// Puts the camera at its home pose at once and parks the markers; unlike RePosition it does
    /// not animate and does not restore point colours.
    /// </summary>
    public void Reset()
    {
        // Written through the field, skipping the clamp; 20 matches the field of view set next.
        camera_distance = 20.0f;
        Camera.main.fieldOfView = 20.0f;

        CameraTarget.position = new Vector3(0, 140, 0);

        // Freezes physics rotation only when a Rigidbody is attached.
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;

        MovePosition = Vector3.zero;

        // oX and oY must hold the same angles as oRotation, because LateUpdate rebuilds the
        // rotation from them every frame.
        oX = 180.0f;
        oY = 0;
        oZ = 0.0f;
        oRotation = Quaternion.Euler(oY, oX, oZ);
        
        // The model is not a point, so RePosition skips its colour restore and FocusOn's
        // KHCollider is null until a point is chosen.
        tCollider = model.gameObject;
		
        // The loop runs over TwinkleR's child count, so TwinkleL needs at least as many children.
        for (int a = 0; a < TwinkleR.childCount; a++)
        {
            TwinkleR.GetChild(a).position = new Vector3(-9999, -9999, -9999);
            TwinkleL.GetChild(a).position = new Vector3(-9999, -9999, -9999);
        }
    }
    /// <summary>
    /// Animates back to the home view over 0.6 seconds and returns the previous selection and its
    /// partner to their resting colours.
    /// </summary>
    public void RePosition()
    {
        Vector3 toPosition = new Vector3(0, 140, 0);
        Quaternion toRotation = Quaternion.Euler(0, 180, 0);
        // Set to the same angles as toRotation, Euler(0, 180, 0), so that when SmoothMove ends and
        // LateUpdate resumes rebuilding from oX and oY the view does not jump.
        oX = 180.0f;
        oY = 0;
        // Target pan zero and field of view 20, the same values Reset uses.
        StartCoroutine(SmoothMove(toPosition, toRotation, Vector3.zero, 20));

        // Markers move to the world origin here, while Reset and FocusOn park them at -9999.
        for (int a = 0; a < TwinkleR.childCount; a++)
        {
            TwinkleR.GetChild(a).position = Vector3.zero;
            TwinkleL.GetChild(a).position = Vector3.zero;
        }
        // Colours are restored only when the selection is a point; in this method Lite is the
        // component's flag, not the point's as in Awake.
        if (tCollider.tag == "EXMP")
        {
            if (tCollider.GetComponent<Renderer>().material.name == "aa (Instance)")
            {
                if (!Lite)
                {
                    tCollider.GetComponent<Renderer>().material.color = DefaultColor[0];
                }
                if (Lite)
                {
                    tCollider.GetComponent<Renderer>().material.color = new Color(DefaultColor[0].r, DefaultColor[0].g, DefaultColor[0].b, 50 / 255f);
                }

                // Each branch restores the parent, its children, then tCollider2 and its children,
                // using the colour index that matches the material name.
                for (int a = 0; a < tCollider.transform.childCount; a++)
                {
                    if (!Lite)
                    {
                        tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color = DefaultColor[0];
                    }
                    if (Lite)
                    {
                        tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color = new Color(DefaultColor[0].r, DefaultColor[0].g, DefaultColor[0].b, 50 / 255f);
                    }
                }
                if (!Lite)
                {
                    tCollider2.GetComponent<Renderer>().material.color = DefaultColor[0];
                }
                if (Lite)
                {
                    tCollider2.GetComponent<Renderer>().material.color = new Color(DefaultColor[0].r, DefaultColor[0].g, DefaultColor[0].b, 50 / 255f);
                }
                for (int a = 0; a < tCollider2.transform.childCount; a++)
                {

                    if (!Lite)
                    {
                        tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color = DefaultColor[0];
                    }
                    if (Lite)
                    {
                        tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color = new Color(DefaultColor[0].r, DefaultColor[0].g, DefaultColor[0].b, 50 / 255f);
                    }
                }
            }
            else if (tCollider.GetComponent<Renderer>().material.name == "bb (Instance)")
            {
                
                // The same four steps as the branch above, with DefaultColor[1] for the bb
                // material; each later branch repeats them with the next index.
                if (!Lite)
                {
                    tCollider.GetComponent<Renderer>().material.color = DefaultColor[1];
                }
                if (Lite)
                {
                    tCollider.GetComponent<Renderer>().material.color = new Color(DefaultColor[1].r, DefaultColor[1].g, DefaultColor[1].b, 50 / 255f);
                }
                for (int a = 0; a < tCollider.transform.childCount; a++)
                {
                    if (!Lite)
                    {
                        tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color = DefaultColor[1];
                    }
                    if (Lite)
                    {
                        tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color = new Color(DefaultColor[1].r, DefaultColor[1].g, DefaultColor[1].b, 50 / 255f);
                    }
                }
                if (!Lite)
                {
                    tCollider2.GetComponent<Renderer>().material.color = DefaultColor[1];
                }
                if (Lite)
                {
                    tCollider2.GetComponent<Renderer>().material.color = new Color(DefaultColor[1].r, DefaultColor[1].g, DefaultColor[1].b, 50 / 255f);
                }
                for (int a = 0; a < tCollider2.transform.childCount; a++)
                {
                    if (!Lite)
                    {
                        tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color = DefaultColor[1];
                    }
                    if (Lite)
                    {
                        tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color = new Color(DefaultColor[1].r, DefaultColor[1].g, DefaultColor[1].b, 50 / 255f);
                    }
                }
            }
            else if (tCollider.GetComponent<Renderer>().material.name == "cc (Instance)")
            {
                if (!Lite)
                {
                    tCollider.GetComponent<Renderer>().material.color = DefaultColor[2];
                }
                if (Lite)
                {
                    tCollider.GetComponent<Renderer>().material.color = new Color(DefaultColor[2].r, DefaultColor[2].g, DefaultColor[2].b, 50 / 255f);
                }
                for (int a = 0; a < tCollider.transform.childCount; a++)
                {
                    if (!Lite)
                    {
                        tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color = DefaultColor[2];
                    }
                    if (Lite)
                    {
                        tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color = new Color(DefaultColor[2].r, DefaultColor[2].g, DefaultColor[2].b, 50 / 255f);
                    }
                }
                if (!Lite)
                {
                    tCollider2.GetComponent<Renderer>().material.color = DefaultColor[2];
                }
                if (Lite)
                {
                    tCollider2.GetComponent<Renderer>().material.color = new Color(DefaultColor[2].r, DefaultColor[2].g, DefaultColor[2].b, 50 / 255f);
                }
                for (int a = 0; a < tCollider2.transform.childCount; a++)
                {
                    if (!Lite)
                    {
                        tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color = DefaultColor[2];
                    }
                    if (Lite)
                    {
                        tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color = new Color(DefaultColor[2].r, DefaultColor[2].g, DefaultColor[2].b, 50 / 255f);
                    }
                }
            }
            else if (tCollider.GetComponent<Renderer>().material.name == "dd (Instance)")
            {
                if (!Lite)
                {
                    tCollider.GetComponent<Renderer>().material.color = DefaultColor[3];
                }
                if (Lite)
                {
                    tCollider.GetComponent<Renderer>().material.color = new Color(DefaultColor[3].r, DefaultColor[3].g, DefaultColor[3].b, 50 / 255f);
                }
                for (int a = 0; a < tCollider.transform.childCount; a++)
                {
                    if (!Lite)
                    {
                        tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color = DefaultColor[3];
                    }
                    if (Lite)
                    {
                        tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color = new Color(DefaultColor[3].r, DefaultColor[3].g, DefaultColor[3].b, 50 / 255f);
                    }
                }
                if (!Lite)
                {
                    tCollider2.GetComponent<Renderer>().material.color = DefaultColor[3];
                }
                if (Lite)
                {
                    tCollider2.GetComponent<Renderer>().material.color = new Color(DefaultColor[3].r, DefaultColor[3].g, DefaultColor[3].b, 50 / 255f);
                }
                for (int a = 0; a < tCollider2.transform.childCount; a++)
                {
                    if (!Lite)
                    {
                        tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color = DefaultColor[3];
                    }
                    if (Lite)
                    {
                        tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color = new Color(DefaultColor[3].r, DefaultColor[3].g, DefaultColor[3].b, 50 / 255f);
                    }
                }
            }
            else if (tCollider.GetComponent<Renderer>().material.name == "ee (Instance)")
            {
                if (!Lite)
                {
                    tCollider.GetComponent<Renderer>().material.color = DefaultColor[4];
                }
                if (Lite)
                {
                    tCollider.GetComponent<Renderer>().material.color = new Color(DefaultColor[4].r, DefaultColor[4].g, DefaultColor[4].b, 50 / 255f);
                }
                for (int a = 0; a < tCollider.transform.childCount; a++)
                {
                    if (!Lite)
                    {
                        tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color = DefaultColor[4];
                    }
                    if (Lite)
                    {
                        tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color = new Color(DefaultColor[4].r, DefaultColor[4].g, DefaultColor[4].b, 50 / 255f);
                    }
                }
                if (!Lite)
                {
                    tCollider2.GetComponent<Renderer>().material.color = DefaultColor[4];
                }
                if (Lite)
                {
                    tCollider2.GetComponent<Renderer>().material.color = new Color(DefaultColor[4].r, DefaultColor[4].g, DefaultColor[4].b, 50 / 255f);
                }
                for (int a = 0; a < tCollider2.transform.childCount; a++)
                {
                    if (!Lite)
                    {
                        tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color = DefaultColor[4];
                    }
                    if (Lite)
                    {
                        tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color = new Color(DefaultColor[4].r, DefaultColor[4].g, DefaultColor[4].b, 50 / 255f);
                    }
                }
            }
            else if (tCollider.GetComponent<Renderer>().material.name == "ff (Instance)")
            {
                if (!Lite)
                {
                    tCollider.GetComponent<Renderer>().material.color = DefaultColor[5];
                }
                if (Lite)
                {
                    tCollider.GetComponent<Renderer>().material.color = new Color(DefaultColor[5].r, DefaultColor[5].g, DefaultColor[5].b, 50 / 255f);
                }
                for (int a = 0; a < tCollider.transform.childCount; a++)
                {
                    if (!Lite)
                    {
                        tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color = DefaultColor[5];
                    }
                    if (Lite)
                    {
                        tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color = new Color(DefaultColor[5].r, DefaultColor[5].g, DefaultColor[5].b, 50 / 255f);
                    }
                }
                if (!Lite)
                {
                    tCollider2.GetComponent<Renderer>().material.color = DefaultColor[5];
                }
                if (Lite)
                {
                    tCollider2.GetComponent<Renderer>().material.color = new Color(DefaultColor[5].r, DefaultColor[5].g, DefaultColor[5].b, 50 / 255f);
                }
                for (int a = 0; a < tCollider2.transform.childCount; a++)
                {
                    if (!Lite)
                    {
                        tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color = DefaultColor[5];
                    }
                    if (Lite)
                    {
                        tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color = new Color(DefaultColor[5].r, DefaultColor[5].g, DefaultColor[5].b, 50 / 255f);
                    }
                }
            }
            else if (tCollider.GetComponent<Renderer>().material.name == "gg (Instance)")
            {
                if (!Lite)
                {
                    tCollider.GetComponent<Renderer>().material.color = DefaultColor[6];
                }
                if (Lite)
                {
                    tCollider.GetComponent<Renderer>().material.color = new Color(DefaultColor[6].r, DefaultColor[6].g, DefaultColor[6].b, 50 / 255f);
                }
                for (int a = 0; a < tCollider.transform.childCount; a++)
                {
                    if (!Lite)
                    {
                        tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color = DefaultColor[6];
                    }
                    if (Lite)
                    {
                        tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color = new Color(DefaultColor[6].r, DefaultColor[6].g, DefaultColor[6].b, 50 / 255f);
                    }
                }
                if (!Lite)
                {
                    tCollider2.GetComponent<Renderer>().material.color = DefaultColor[6];
                }
                if (Lite)
                {
                    tCollider2.GetComponent<Renderer>().material.color = new Color(DefaultColor[6].r, DefaultColor[6].g, DefaultColor[6].b, 50 / 255f);
                }
                for (int a = 0; a < tCollider2.transform.childCount; a++)
                {
                    if (!Lite)
                    {
                        tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color = DefaultColor[6];
                    }
                    if (Lite)
                    {
                        tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color = new Color(DefaultColor[6].r, DefaultColor[6].g, DefaultColor[6].b, 50 / 255f);
                    }
                }
            }
            else if (tCollider.GetComponent<Renderer>().material.name == "hh (Instance)")
            {
                if (!Lite)
                {
                    tCollider.GetComponent<Renderer>().material.color = DefaultColor[7];
                }
                if (Lite)
                {
                    tCollider.GetComponent<Renderer>().material.color = new Color(DefaultColor[7].r, DefaultColor[7].g, DefaultColor[7].b, 50 / 255f);
                }
                for (int a = 0; a < tCollider.transform.childCount; a++)
                {
                    if (!Lite)
                    {
                        tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color = DefaultColor[7];
                    }
                    if (Lite)
                    {
                        tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color = new Color(DefaultColor[7].r, DefaultColor[7].g, DefaultColor[7].b, 50 / 255f);
                    }
                }
                if (!Lite)
                {
                    tCollider2.GetComponent<Renderer>().material.color = DefaultColor[7];
                }
                if (Lite)
                {
                    tCollider2.GetComponent<Renderer>().material.color = new Color(DefaultColor[7].r, DefaultColor[7].g, DefaultColor[7].b, 50 / 255f);
                }
                for (int a = 0; a < tCollider2.transform.childCount; a++)
                {
                    if (!Lite)
                    {
                        tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color = DefaultColor[7];
                    }
                    if (Lite)
                    {
                        tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color = new Color(DefaultColor[7].r, DefaultColor[7].g, DefaultColor[7].b, 50 / 255f);
                    }
                }
            }
            // Restores the shared point materials to their start colours, with the Lite alpha in
            // Lite builds as Awake sets them.
            for (int a = 0; a < KHColor.Length; a++)
            {
                KHColor[a].color = Lite ? new Color(DefaultColor[a].r, DefaultColor[a].g, DefaultColor[a].b, 50 / 255f) : DefaultColor[a];
            }
        }
    }
    /// <summary>
    /// Handles a tap: raycasts through the pointer, keeps the nearest point and the points close to
    /// it, then opens a choice menu for several or selects directly for one.
    /// </summary>
    void OnTap(TapGesture gesture)
    {
        // Inside the cooldown set by another gesture or an earlier tap, the tap is dropped.
        if (Time.time < nextTapTime)
            return;

        // With no selected object, the menu closes and its buttons are destroyed.
        if (!gesture.Selection)
        {
            TCArrow.SetActive(false);
            NGUITools.DestroyChildren(TouchedBtns.transform.FindChild("Grid"));
            return;
        }

        if (_LockSpeed == 0) return;
        ColliderPoints.Clear();

        FirstTouch = null;
        Vector2 MPos = Input.mousePosition;
        // Uses the first camera in Camera.allCameras, which must be the one showing the model.
        Ray ray = Camera.allCameras[0].ScreenPointToRay(MPos);
        // RaycastAll has no distance limit and returns hits in no set order, hence the sort below.
        hits = Physics.RaycastAll(ray.origin, ray.direction);

        if (hits.Length == 0)
        {
            return;
        }

        // Exchange sort into ascending distance: for distances 5, 2, 9 the first pass gives 2, 5,
        // 9.
        for (int a = 0; a < hits.Length; ++a)
        {
            for (int b = a + 1; b < hits.Length; ++b)
            {
                if (hits[a].distance > hits[b].distance)
                {
                    temp = hits[a];
                    hits[a] = hits[b];
                    hits[b] = temp;
                }
            }
        }

        // A tap whose nearest hit is the Body collider selects nothing, so points behind the body
        // surface cannot be picked.
        if (hits[0].collider.CompareTag("Body"))
        {
            TCArrow.SetActive(false);
            NGUITools.DestroyChildren(TouchedBtns.transform.FindChild("Grid"));
            return;
        }
        else
        {
            // Anything nearest other than a point also closes the menu.
            if (!hits[0].collider.CompareTag("EXMP"))
            {
                TCArrow.SetActive(false);
                NGUITools.DestroyChildren(TouchedBtns.transform.FindChild("Grid"));
                return;
            }
        }

        // In Lite mode the nearest point must itself be flagged Lite.
        if (Lite)
        {
            if (!hits[0].collider.GetComponent<KyungHyulPointB>().Lite)
            {
                return;
            }
        }

        // FirstTouch is the nearest non-body hit. Later hits join the list only if they lie within
        // 1.5 units of it and have a different KyungHyulName, so duplicates of the same point
        // appear once. Lite builds take Lite points only.
        for (int a = 0; a < hits.Length; a++)
        {
            // hits[0] is a point at this stage, so it always becomes FirstTouch and the list
            // always has at least one entry.
            if (!FirstTouch && !hits[a].collider.CompareTag("Body"))
            {
                ColliderPoints.Add(hits[a].collider.gameObject);
                FirstTouch = hits[a].collider.gameObject;
            }
            else if (FirstTouch && Vector3.Distance(FirstTouch.transform.position, hits[a].collider.transform.position) < 1.5f && FirstTouch.GetComponent<KyungHyulPointB>().KyungHyulName != hits[a].collider.GetComponent<KyungHyulPointB>().KyungHyulName && (!Lite || hits[a].collider.GetComponent<KyungHyulPointB>().Lite))
            {
                ColliderPoints.Add(hits[a].collider.gameObject);
            }
        }
        // Converts the pointer into the UI camera's world space so the menu opens at the touch,
        // then shifts it 110 right and 25 up in local units.
        Vector3 position = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);

        TouchedBtns.transform.position = position;
        TouchedBtns.transform.localPosition = new Vector3(TouchedBtns.transform.localPosition.x + 110, TouchedBtns.transform.localPosition.y + 25, TouchedBtns.transform.localPosition.z);

        // Old buttons are cleared both before a new menu and before a direct selection.
        NGUITools.DestroyChildren(TouchedBtns.transform.FindChild("Grid"));
        // With several candidates the choice is left to the menu buttons, and this tap changes no
        // selection.
        if (ColliderPoints.Count > 1)
        {
            TCArrow.SetActive(true);
            for (int a = 0; a < ColliderPoints.Count; a++)
            {
                // The template itself is edited before each clone, so every clone carries the
                // labels and values of its own candidate; KHDirection ends as the last candidate's
                // Dir.
                SubMenuLangSet(TCBtn.transform, ColliderPoints[a]);
                TCBtn.GetComponent<TouchedClick>().CurKRName = ColliderPoints[a].GetComponent<KyungHyulPointB>().MenuName;
                TCBtn.GetComponent<TouchedClick>().No = ColliderPoints[a].GetComponent<KyungHyulPointB>().No;
                TCBtn.GetComponent<TouchedClick>().Dir = ColliderPoints[a].GetComponent<KyungHyulPointB>().Dir;
                KHDirection = ColliderPoints[a].GetComponent<KyungHyulPointB>().Dir;
                GameObject obj = NGUITools.AddChild(TouchedBtns.transform.FindChild("Grid").gameObject, TCBtn);
                // Hides every child of the clone, then shows the one named after
                // LanguageSet.Language, so the template needs children named for each language.
                for (int b = 0; b < obj.transform.childCount; b++)
                {
                    obj.transform.GetChild(b).gameObject.SetActive(false);
                }
                obj.transform.FindChild(LanguageSet.Language).gameObject.SetActive(true);
                tempTCbtnNo = TCBtn.GetComponent<TouchedClick>().No;
            }
            TouchedBtns.transform.FindChild("Grid").GetComponent<UIGrid>().Reposition();
            return;
        }
        else if (ColliderPoints.Count == 1)
        {
            // Exactly one candidate becomes the selection.
            tCollider = ColliderPoints[0];
        }
        if (tCollider.CompareTag("EXMP"))
        {

            SelectKHNum = tCollider.GetComponent<KyungHyulPointB>().No;
            SelectKRName = tCollider.GetComponent<KyungHyulPointB>().MenuName;
            KHDirection = tCollider.GetComponent<KyungHyulPointB>().Dir;
            // The region's tab is refreshed only when the listed region differs from the tapped
            // one.
            if (khClick.tempKRName != SelectKRName)
            {
                TabMenu.transform.FindChild(SelectKRName).GetComponent<btnControl>().CountChildKR();
            }

            // Looks up the list entry named after the point's No and calls KHPointSet, then
            // KHHistory, on it.
            KHUIGrid.transform.FindChild(SelectKHNum.ToString() + "(Clone)").GetComponent<khClick>().KHPointSet();
            KHUIGrid.transform.FindChild(SelectKHNum.ToString() + "(Clone)").GetComponent<khClick>().KHHistory();
            tempKRname = SelectKRName;
            // Blocks a second tap for 0.25 seconds.
            nextTapTime = Time.time + 0.25f;
        }
    }
    /// <summary>
    /// Fills the Kor, Eng and Chn labels of a menu button from the Keywords text resource. Lines
    /// split on '\n' and fields on '$'; a line whose first field equals MenuName plus No matches:
    /// for MenuName X and No 3 the key is "X3", and a line "X3$a$b" gives Kor "a" and Chn "b". With
    /// duplicate keys the last matching line wins.
    /// </summary>
    void SubMenuLangSet(Transform TCbtn, GameObject TCPoint)
    {
        KeyWordsfile = (TextAsset)Resources.Load("Keywords");

        string[] KeyWordsSplited = KeyWordsfile.text.Split('\n');

        string curword;
        for (int a = 0; a < KeyWordsSplited.Length; ++a)
        {
            curword = TCPoint.GetComponent<KyungHyulPointB>().MenuName + TCPoint.GetComponent<KyungHyulPointB>().No.ToString();
            if (curword == KeyWordsSplited[a].Split('$')[0])
            {
                TCbtn.FindChild("Kor").GetComponent<UILabel>().text = KeyWordsSplited[a].Split('$')[1];
            }
            if (curword == KeyWordsSplited[a].Split('$')[0])
            {
                TCbtn.FindChild("Eng").GetComponent<UILabel>().text = KeyWordsSplited[a].Split('$')[0];
            }
            if (curword == KeyWordsSplited[a].Split('$')[0])
            {
                TCbtn.FindChild("Chn").GetComponent<UILabel>().text = KeyWordsSplited[a].Split('$')[2];
            }
        }
    }
    public void FocusOn()
    {
        // Null when tCollider has no KyungHyulPointB, as for the model after Reset; only the
        // Twinkle section below then runs.
        KyungHyulPointB KHCollider = tCollider.GetComponent<KyungHyulPointB>();

        #region Current KHpoint pivot
        if (KHCollider != null)
        {
            // Mouth points switch to the Mouth model, hiding both bodies and showing the Mouth tag
            // in the current language.
            if (KHCollider.MouthPoint)
            {
                CurrnetBodyName = "Mouth";
                JamesObj.SetActive(false);
                JessiObj.SetActive(false);
                Mouth.SetActive(true);
                Mouth.transform.FindChild("Tag").FindChild(LanguageSet.Language).gameObject.SetActive(true);

                // Replaces the selection with the object of the same name under Mouth/EX-HN/R, so
                // that object must exist there.
                tCollider = Mouth.transform.FindChild("EX-HN").FindChild("R").FindChild(tCollider.name).gameObject;
                // For "R" the selection stays and its Opposite becomes the partner; for "L" the
                // selection moves to the Opposite and the partner becomes that object's own
                // Opposite. Without an Opposite both are the same object.
                if (KHDirection == "R")
                {
                    if (tCollider.GetComponent<KyungHyulPointB>().Opposite)
                    {
                        tCollider2 = tCollider.GetComponent<KyungHyulPointB>().Opposite;
                    }
                    else if (!tCollider.GetComponent<KyungHyulPointB>().Opposite)
                    {
                        tCollider2 = tCollider;
                    }
                }
                else if (KHDirection == "L")
                {
                    if (tCollider.GetComponent<KyungHyulPointB>().Opposite)
                    {
                        tCollider = tCollider.GetComponent<KyungHyulPointB>().Opposite;
                        tCollider2 = tCollider.GetComponent<KyungHyulPointB>().Opposite;
                    }
                    else if (!tCollider.GetComponent<KyungHyulPointB>().Opposite)
                    {
                        tCollider2 = tCollider;
                    }
                }
                // Each side is handled on its own: a side with its SkinOff flag set gets AlphaOn's
                // SkinOn, otherwise AlphaOff's SkinOff, each after AlphaColorSliderControl.
                if (MouthRSkinOff)
                {
                    AlphaOnR.GetComponent<AlphaControl>().AlphaColorSliderControl();
                    AlphaOnR.GetComponent<AlphaControl>().SkinOn();
                }
                else if (!MouthRSkinOff)
                {
                    AlphaOffR.GetComponent<AlphaControl>().AlphaColorSliderControl();
                    AlphaOffR.GetComponent<AlphaControl>().SkinOff();
                }
                if (MouthLSkinOff)
                {
                    AlphaOnL.GetComponent<AlphaControl>().AlphaColorSliderControl();
                    AlphaOnL.GetComponent<AlphaControl>().SkinOn();
                }
                else if (!MouthLSkinOff)
                {
                    AlphaOffL.GetComponent<AlphaControl>().AlphaColorSliderControl();
                    AlphaOffL.GetComponent<AlphaControl>().SkinOff();
                }
            }
            else if (!KHCollider.MouthPoint)
            {
                // The body branch shows one body model and does not assign tCollider2; the markers
                // below use whatever partner it already holds.
                CurrnetBodyName = "Body";
                Mouth.SetActive(false);
                if (Jessi)
                    JessiObj.SetActive(true);
                else if (!Jessi)
                    JamesObj.SetActive(true);

                if (BodyRSkinOff)
                {
                    AlphaOnR.GetComponent<AlphaControl>().AlphaColorSliderControl();
                    AlphaOnR.GetComponent<AlphaControl>().SkinOn();
                }
                else if (!BodyRSkinOff)
                {
                    AlphaOffR.GetComponent<AlphaControl>().AlphaColorSliderControl();
                    AlphaOffR.GetComponent<AlphaControl>().SkinOff();
                }
                if (BodyLSkinOff)
                {
                    AlphaOnL.GetComponent<AlphaControl>().AlphaColorSliderControl();
                    AlphaOnL.GetComponent<AlphaControl>().SkinOn();
                }
                else if (!BodyLSkinOff)
                {
                    AlphaOffL.GetComponent<AlphaControl>().AlphaColorSliderControl();
                    AlphaOffL.GetComponent<AlphaControl>().SkinOff();
                }
            }
            if (KHCollider.Exm162)
            {

            }
            else if (!KHCollider.Exm162)
            {

            }
            if (KHCollider.OnlyJms)
            {

            }
            // Angles come from the component of the object first selected, captured before any
            // mouth or opposite switch; setting oX and oY keeps the view after SmoothMove ends.
            oX = KHCollider.eulerAngles.y;
            oY = KHCollider.eulerAngles.x;

            // Flies to the possibly switched selection, with the point's own pan offset pOffset
            // and field of view FOV.
            StartCoroutine(SmoothMove(tCollider.transform.position, Quaternion.Euler(oY, oX, oZ), KHCollider.pOffset, KHCollider.FOV));
        }
        
        // Rulers are shown only for a point. In Lite builds, LiteRulers must be at least as long as
        // ActiveRulers.
        if (KHCollider != null)
        for (int a = 0; a < KHCollider.ActiveRulers.Length; a++)
        {
            // Rulers are switched on only while RulerManager.RulerSet is true; nothing here
            // switches them off.
            if (!Lite)
            {
                if (RulerManager.RulerSet)
                {
                    KHCollider.ActiveRulers[a].SetActive(true);
                }
            }
            if (Lite)
            {
                if (RulerManager.RulerSet)
                {
                    KHCollider.LiteRulers[a].SetActive(true);
                }
            }
        }
        #endregion

        #region TouchCollider pivot
        //불필요한 트윙클 삭제
        for (int a = 0; a < TwinkleR.childCount; a++)
        {
            TwinkleR.GetChild(a).position = new Vector3(-9999f, -9999f, -9999f);
            TwinkleL.GetChild(a).position = new Vector3(-9999f, -9999f, -9999f);
        }

        //중심점 콜라이더의 마테리얼 색을 기준으로 색관계를 정립시켜주기
        TwinkleR.GetChild(0).position = tCollider.transform.position;
        // The marker first takes the point's colour, then a TwinkleColor by material name; an
        // unknown name keeps the point's colour.
        TwinkleR.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", tCollider.GetComponent<Renderer>().material.color);
        if (tCollider.GetComponent<Renderer>().material.name == "aa (Instance)")
        {
            TwinkleR.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[0]);
        }
        else if (tCollider.GetComponent<Renderer>().material.name == "bb (Instance)")
        {
            TwinkleR.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[1]);
        }
        else if (tCollider.GetComponent<Renderer>().material.name == "cc (Instance)")
        {
            TwinkleR.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[2]);
        }
        else if (tCollider.GetComponent<Renderer>().material.name == "dd (Instance)")
        {
            TwinkleR.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[3]);
        }
        else if (tCollider.GetComponent<Renderer>().material.name == "ee (Instance)")
        {
            TwinkleR.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[4]);
        }
        else if (tCollider.GetComponent<Renderer>().material.name == "ff (Instance)")
        {
            TwinkleR.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[5]);
        }
        else if (tCollider.GetComponent<Renderer>().material.name == "gg (Instance)")
        {
            TwinkleR.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[6]);
        }
        else if (tCollider.GetComponent<Renderer>().material.name == "hh (Instance)")
        {
            TwinkleR.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[7]);
        }

        // One marker per child of the selection, at index a+1, since index 0 holds the point
        // itself.
        if (tCollider.transform.childCount > 0)
        {
            for (int a = 0; a < tCollider.transform.childCount; a++)
            {
                TwinkleR.GetChild(a + 1).position = tCollider.transform.GetChild(a).transform.position;
                TwinkleR.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", tCollider.transform.GetChild(a).GetComponent<Renderer>().material.color);
                if (tCollider.GetComponent<Renderer>().material.name == "aa (Instance)")
                {
                    TwinkleR.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[0]);
                }
                else if (tCollider.GetComponent<Renderer>().material.name == "bb (Instance)")
                {
                    TwinkleR.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[1]);
                }
                else if (tCollider.GetComponent<Renderer>().material.name == "cc (Instance)")
                {
                    TwinkleR.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[2]);
                }
                else if (tCollider.GetComponent<Renderer>().material.name == "dd (Instance)")
                {
                    TwinkleR.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[3]);
                }
                else if (tCollider.GetComponent<Renderer>().material.name == "ee (Instance)")
                {
                    TwinkleR.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[4]);
                }
                else if (tCollider.GetComponent<Renderer>().material.name == "ff (Instance)")
                {
                    TwinkleR.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[5]);
                }
                else if (tCollider.GetComponent<Renderer>().material.name == "gg (Instance)")
                {
                    TwinkleR.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[6]);
                }
                else if (tCollider.GetComponent<Renderer>().material.name == "hh (Instance)")
                {
                    TwinkleR.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[7]);
                }
            }
        }

        // The left marker sits on the partner, but its colour index is chosen from the selection's
        // material name, not the partner's.
        TwinkleL.GetChild(0).position = tCollider2.transform.position;
        TwinkleL.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", tCollider2.GetComponent<Renderer>().material.color);
        if (tCollider.GetComponent<Renderer>().material.name == "aa (Instance)")
        {
            TwinkleL.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[0]);
        }
        else if (tCollider.GetComponent<Renderer>().material.name == "bb (Instance)")
        {
            TwinkleL.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[1]);
        }
        else if (tCollider.GetComponent<Renderer>().material.name == "cc (Instance)")
        {
            TwinkleL.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[2]);
        }
        else if (tCollider.GetComponent<Renderer>().material.name == "dd (Instance)")
        {
            TwinkleL.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[3]);
        }
        else if (tCollider.GetComponent<Renderer>().material.name == "ee (Instance)")
        {
            TwinkleL.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[4]);
        }
        else if (tCollider.GetComponent<Renderer>().material.name == "ff (Instance)")
        {
            TwinkleL.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[5]);
        }
        else if (tCollider.GetComponent<Renderer>().material.name == "gg (Instance)")
        {
            TwinkleL.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[6]);
        }
        else if (tCollider.GetComponent<Renderer>().material.name == "hh (Instance)")
        {
            TwinkleL.GetChild(0).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[7]);
        }

        // The partner's children fill TwinkleL from index 1, as the selection's children do for
        // TwinkleR.
        if (tCollider2.transform.childCount > 0)
        {
            for (int a = 0; a < tCollider2.transform.childCount; a++)
            {
                TwinkleL.GetChild(a + 1).position = tCollider2.transform.GetChild(a).transform.position;
                TwinkleL.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", tCollider2.transform.GetChild(a).GetComponent<Renderer>().material.color);
                if (tCollider.GetComponent<Renderer>().material.name == "aa (Instance)")
                {
                    TwinkleL.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[0]);
                }
                else if (tCollider.GetComponent<Renderer>().material.name == "bb (Instance)")
                {
                    TwinkleL.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[1]);
                }
                else if (tCollider.GetComponent<Renderer>().material.name == "cc (Instance)")
                {
                    TwinkleL.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[2]);
                }
                else if (tCollider.GetComponent<Renderer>().material.name == "dd (Instance)")
                {
                    TwinkleL.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[3]);
                }
                else if (tCollider.GetComponent<Renderer>().material.name == "ee (Instance)")
                {
                    TwinkleL.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[4]);
                }
                else if (tCollider.GetComponent<Renderer>().material.name == "ff (Instance)")
                {
                    TwinkleL.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[5]);
                }
                else if (tCollider.GetComponent<Renderer>().material.name == "gg (Instance)")
                {
                    TwinkleL.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[6]);
                }
                else if (tCollider.GetComponent<Renderer>().material.name == "hh (Instance)")
                {
                    TwinkleL.GetChild(a + 1).GetComponent<Renderer>().material.SetColor("_ColorTint", TwinkleColor[7]);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// One-finger drag turns the view by changing oX or oY; LateUpdate applies the result.
    /// </summary>
    void OnDrag(DragGesture gesture)
    {
        if (Time.time < nextDragTime)
            return;

        Vector2 MPos = Input.mousePosition;
        // Casts 10 units from the first two cameras; a hit on layer 5, Unity's UI layer, starts
        // the cooldowns. This call still turns the view, and only later drags are blocked.
        Ray rayL = Camera.allCameras[0].ScreenPointToRay(MPos);
        if (Physics.Raycast(rayL, out hit, 10))
        {
            if (hit.transform.gameObject.layer == 5)
            {
                LimitTouchCon();
            }
        }
        Ray rayR = Camera.allCameras[1].ScreenPointToRay(MPos);
        if (Physics.Raycast(rayR, out hit, 10))
        {
            if (hit.transform.gameObject.layer == 5)
            {
                LimitTouchCon();
            }
        }
        // Only the dominant axis counts, and equal magnitudes change nothing; a delta of (30, -10)
        // with xSpeed 2.5 adds 0.075 to oX.
        if (Mathf.Abs(gesture.DeltaMove.x) > Mathf.Abs(gesture.DeltaMove.y))
        {
            oX += xSpeed * 0.001f * gesture.DeltaMove.x * _LockSpeed;
        }
        if (Mathf.Abs(gesture.DeltaMove.y) > Mathf.Abs(gesture.DeltaMove.x))
        {
            // Subtracted, so an upward drag lowers the pitch value.
            oY -= ySpeed * 0.001f * gesture.DeltaMove.y * _LockSpeed;
        }
        //For infinite Rotation.
        if (oY >= 180)
        {
            // Wraps into -180 to 180: 190 becomes -170.
            oY = oY -360;
        }
        if (oY <= -180)
        {
            oY = oY +360;
        }
        // After the wrap oY is already within ±180, so only the clamp in ClampAngle has any effect
        // here.
        oY = ClampAngle(oY, yMinLimit, yMaxLimit);
    }

	/// <summary>
	/// Pushes every cooldown forward: taps and rotate drags 0.25 seconds, panning 0.15 and pinch
	/// 0.1. LateUpdate calls it every frame the pointer is over UI, so the camera ignores gestures
	/// there.
	/// </summary>
	public void LimitTouchCon()
    {
        nextTapTime = Time.time + 0.25f;
        nextDragTime = Time.time + 0.25f;
        nextTwoFingerDrag = Time.time + 0.15f;
        PinchTime = Time.time + 0.1f;
    }
	
	/// <summary>
	/// Two-finger drag pans the view by changing MovePosition.
	/// </summary>
	void OnTwoFingerDrag(DragGesture gesture)
    {
        if (Time.time < nextTwoFingerDrag)
            return;

        // Scaled by distance over 20, floored at 1: a delta of (10, 0) with _LockSpeed 1 gives a
        // step of 2 at distance 20 and 4 at distance 40.
        Move = (Vector3.right * gesture.DeltaMove.x + Vector3.up * gesture.DeltaMove.y) * 0.2f * _LockSpeed * (Mathf.Max(1, Camera_distance) / 20);
        // Subtracted, so the view offset moves opposite to the finger.
        MovePosition -= Move;

        // Blocks taps and rotate drags for 0.25 seconds so the pan is not also read as a turn.
        nextTapTime = Time.time + 0.25f;
        nextDragTime = Time.time + 0.25f;

        if (Mathf.Abs(gesture.DeltaMove.x) > Mathf.Abs(gesture.DeltaMove.y))
        {
            Pinch = gesture.DeltaMove.x;
        }
        else if (Mathf.Abs(gesture.DeltaMove.y) > Mathf.Abs(gesture.DeltaMove.x))
        {
            Pinch = gesture.DeltaMove.y;
        }
    }
	
	/// <summary>
	/// Mouse equivalent of OnTwoFingerDrag with the same step and cooldowns; Update holds its
	/// cooldown while the left button is down.
	/// </summary>
	void OnRightClickDrag(DragGesture gesture)
    {
        if (Time.time < nextTwoFingerDrag)
            return;

        Move = (Vector3.right * gesture.DeltaMove.x + Vector3.up * gesture.DeltaMove.y) * 0.2f * _LockSpeed * (Mathf.Max(1, Camera_distance) / 20);
        MovePosition -= Move;

        nextTapTime = Time.time + 0.25f;
        nextDragTime = Time.time + 0.25f;

        if (Mathf.Abs(gesture.DeltaMove.x) > Mathf.Abs(gesture.DeltaMove.y))
        {
            Pinch = gesture.DeltaMove.x;
        }
        else if (Mathf.Abs(gesture.DeltaMove.y) > Mathf.Abs(gesture.DeltaMove.x))
        {
            Pinch = gesture.DeltaMove.y;
        }
    }
	
	/// <summary>
	/// Pinch zoom: changes Camera_distance and copies it into the field of view.
	/// </summary>
	void OnPinch(PinchGesture gesture)
    {
        if (Time.time < PinchTime)
            return;
        Vector2 MPos =Input.mousePosition;
        Ray rayL = Camera.allCameras[0].ScreenPointToRay(MPos);
        if (Physics.Raycast(rayL, out hit, 10))
        {
            if (hit.transform.gameObject.layer == 5)
            {
                LimitTouchCon();
            }
        }
        Ray rayR = Camera.allCameras[1].ScreenPointToRay(MPos);
        if (Physics.Raycast(rayR, out hit, 10))
        {
            if (hit.transform.gameObject.layer == 5)
            {
                LimitTouchCon();
            }
        }
        // With the default fixed step of 0.02 seconds, a pinch delta of 50 lowers the distance by
        // 0.2; the property's clamp keeps the result within MaxZoom to 45.
        Camera_distance -= gesture.Delta * Time.fixedDeltaTime * 0.2f * _LockSpeed;

        Camera.main.fieldOfView = Camera_distance;

        // Blocks taps and drags after zooming so the two fingers leaving the screen do not fire
        // them.
        nextDragTime = Time.time + 0.25f;
        nextTapTime = Time.time + 0.25f;
        nextTwoFingerDrag = Time.time + 0.15f;
    }

    /// <summary>
    /// Written through the property, so a MaxZoom above 15 raises the result to MaxZoom.
    /// </summary>
    public void CameraReset()
    {
        Camera_distance = 15;
        Camera.main.fieldOfView = Camera_distance;
    }
 
    /// <summary>
    /// Re-lays out the description text when the visible label width changes, for example after
    /// rotation. It does nothing until a point has been selected (SelectKHNum 0), nor while another
    /// region is listed.
    /// </summary>
    void SetOrientationText()
    {
        if (SelectKHNum == 0 || khClick.tempKRName != SelectKRName) return;
        // For each language, the active language's reference label is compared to the cached
        // width; on a change the text reloads, all three roots scroll back to the top and
        // re-align, and the new width is cached.
        if(LanguageSet.Language == "Kor")
        {
            if (tempTextWidth != Kr_01Location2.GetComponent<UILabel>().width)
            {

                KHUIGrid.transform.FindChild(SelectKHNum.ToString() + "(Clone)").GetComponent<khClick>().TextLoad();

                KorUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);
                KorUl.GetComponent<AlignText>().DoAlignText();

                EngUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);
                EngUl.GetComponent<AlignText>().DoAlignText();

                ChnUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);
                ChnUl.GetComponent<AlignText>().DoAlignText();
                tempTextWidth = Kr_01Location2.GetComponent<UILabel>().width;
                

                

            }
        }
        else if(LanguageSet.Language == "Eng")
        {
            if (tempTextWidth != En_01Location2.GetComponent<UILabel>().width)
            {
                KHUIGrid.transform.FindChild(SelectKHNum.ToString() + "(Clone)").GetComponent<khClick>().TextLoad();
                KorUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);
                KorUl.GetComponent<AlignText>().DoAlignText();

                EngUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);
                EngUl.GetComponent<AlignText>().DoAlignText();

                ChnUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);
                ChnUl.GetComponent<AlignText>().DoAlignText();
                tempTextWidth = En_01Location2.GetComponent<UILabel>().width;
            }
        }
        else if (LanguageSet.Language == "Chn")
        {
            if (tempTextWidth != Ch_01Location2.GetComponent<UILabel>().width)
            {
                KHUIGrid.transform.FindChild(SelectKHNum.ToString() + "(Clone)").GetComponent<khClick>().TextLoad();
                KorUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);
                KorUl.GetComponent<AlignText>().DoAlignText();

                EngUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);
                EngUl.GetComponent<AlignText>().DoAlignText();

                ChnUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);
                ChnUl.GetComponent<AlignText>().DoAlignText();
                tempTextWidth = Ch_01Location2.GetComponent<UILabel>().width;
            }
        }
    }
    /// <summary>
    /// Holds cooldowns for mouse buttons and reloads the text after a screen size change.
    /// </summary>
    void Update()
    {
        if (PC)
        {
            // While the left button is held, panning stays blocked; a right or middle press blocks
            // taps and rotation for 0.25 seconds.
            if (Input.GetMouseButton(0))
            {
                nextTwoFingerDrag = Time.time + 0.25f;
            }
            if (Input.GetMouseButtonDown(1))
            {
                nextTapTime = Time.time + 0.25f;
                nextDragTime = Time.time + 0.25f;
            }
            if (Input.GetMouseButtonDown(2))
            {
                nextTapTime = Time.time + 0.25f;
                nextDragTime = Time.time + 0.25f;
            }
        }
        // A changed TopBar width reloads the text only when the listed region matches the
        // selection and its list entry exists; ScreenWidth is updated at once so each change
        // starts one coroutine.
        if (ScreenWidth != TopBar.width )
        {
            if (khClick.tempKRName == SelectKRName && KHUIGrid.transform.FindChild(SelectKHNum.ToString() + "(Clone)"))
            {
                StartCoroutine(WaitTextContent());
            }
            ScreenWidth = TopBar.width;
        }
    }
    /// <summary>
    /// Waits 0.1 seconds for the layout to settle, then clears and reloads the selected entry's
    /// text, looked up by SelectKHNum when it resumes.
    /// </summary>
    IEnumerator WaitTextContent()
    {
        yield return new WaitForSeconds(0.1f);
        KHUIGrid.transform.FindChild(SelectKHNum.ToString() + "(Clone)").GetComponent<khClick>().TextClear();
        KHUIGrid.transform.FindChild(SelectKHNum.ToString() + "(Clone)").GetComponent<khClick>().TextLoad();
    }
    
    
    void LateUpdate()
	{
        // Without a target there is no orbit centre, so the whole frame update is skipped.
        if (!CameraTarget)
            return;

        SetOrientationText();

		Vector2 MPos = Input.mousePosition;
        // The same UI check as OnDrag, run every frame so that hovering over UI blocks gestures.
        if (Physics.Raycast(Camera.allCameras[0].ScreenPointToRay(MPos), out hit, 10))
        {
            if (hit.transform.gameObject.layer == 5)
            {
                LimitTouchCon();
            }
        }
        if (Physics.Raycast(Camera.allCameras[1].ScreenPointToRay(MPos), out hit, 10))
        {
            if (hit.transform.gameObject.layer == 5)
            {
                LimitTouchCon();
            }
        }
        // Reflects last frame's placement, which is the rotated pan offset with its sign reversed.
        ResetPositionValue = OrbitObj.transform.position - CameraOrbit.transform.position;
        // The allowed pan grows with zoom: 160 units at distance 20 or less, 360 at 45.
        float tempResetPosition = 8 * Mathf.Max(20, Camera_distance);
        // Evaluated only with no touches, so during a touch the flag keeps its last value; a value
        // exactly on the limit leaves it unchanged.
        if (Input.touchCount < 1)
        {
            if (Mathf.Abs(ResetPositionValue.x) > tempResetPosition || Mathf.Abs(ResetPositionValue.y) > tempResetPosition || Mathf.Abs(ResetPositionValue.z) > tempResetPosition)
            {
                EscapesCamera = true;
            }
            else if (Mathf.Abs(ResetPositionValue.x) < tempResetPosition && Mathf.Abs(ResetPositionValue.y) < tempResetPosition && Mathf.Abs(ResetPositionValue.z) < tempResetPosition)
            {
                EscapesCamera = false;
            }
        }
        // Re-centres on the current selection with the pan cleared. isSmoothMoving prevents a new
        // move from starting every frame while one is running.
        if (EscapesCamera && !isSmoothMoving)
        {
            // Returns to the current selection with the same angles and field of view, clearing
            // only the pan.
            StartCoroutine(SmoothMove(tCollider.transform.position, Quaternion.Euler(oY, oX, oZ), Vector3.zero, Camera.main.fieldOfView));
        }

		if(!isSmoothMoving)
            oRotation = Quaternion.Euler(oY, oX, oZ);
        //Rotation
        OrbitObj.transform.rotation = oRotation;
        // Rotation is set before position because the position step reads CameraOrbit.forward.
        CameraOrbit.transform.rotation = oRotation;
        //Position
        oPosition = CameraTarget.position - CameraOrbit.forward * 300.0f;
        OrbitObj.transform.position = oPosition;
        // Pan is rotated into the view frame, so its axes follow the screen.
        CameraOrbit.transform.position = oPosition + oRotation * MovePosition;

        // Bounces between 0 and 4 and back every 8/9 of a second.
        float rimPower = Mathf.PingPong(Time.time*9, 4);
        TwinkleR.GetChild(0).GetComponent<Renderer>().material.SetFloat("_RimPower", rimPower);
        TwinkleL.GetChild(0).GetComponent<Renderer>().material.SetFloat("_RimPower", rimPower);
        // Both pools are pulsed for the selection's child count, including TwinkleL.
        for (int a = 0; a < tCollider.transform.childCount; a++)
        {
            TwinkleR.GetChild(a+1).GetComponent<Renderer>().material.SetFloat("_RimPower", rimPower);
            TwinkleL.GetChild(a+1).GetComponent<Renderer>().material.SetFloat("_RimPower", rimPower);
        }
    }
    /// <summary>
    /// Removes at most one whole turn before clamping: 370 becomes 10, -400 becomes -40.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
        {
            angle += 360;
        }
        if (angle > 360)
        {
            angle -= 360;
        }
        return Mathf.Clamp(angle, min, max);
    }
    /// <summary>
    /// Eases the camera toward a target over 0.6 seconds with factor sqrt(t / 0.6): a quarter of
    /// the time already covers half the way, and the end is slow.
    /// </summary>
    IEnumerator SmoothMove(Vector3 toPosition, Quaternion toRotation, Vector3 toMovePosition, float toFOV)
    {
        isSmoothMoving = true;
        // Target, rotation and pan interpolate from values captured here.
        Vector3 fromPosition = CameraTarget.position;
        Quaternion fromRotation = oRotation;
        Vector3 fromMovePosition = MovePosition;
        float duration = 0.6f;
        float t = 0;

        while (t < duration)
        {
            float fd = Mathf.Pow(t, 0.5f) / Mathf.Pow(duration, 0.5f);
            CameraTarget.position = Vector3.Lerp(fromPosition, toPosition, fd);
            oRotation = Quaternion.Lerp(fromRotation, toRotation, fd);
            MovePosition = Vector3.Lerp(fromMovePosition, toMovePosition, fd);
            // Field of view and camera_distance interpolate from their current values each frame
            // rather than a captured start, so they approach the target faster than the other
            // values.
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, toFOV, fd);
            // Written to the field directly, so the zoom clamp does not apply during the move.
            camera_distance = Mathf.Lerp(camera_distance, toFOV, fd);
            // The time step is added after yielding, so the first frame uses factor 0.
            yield return null;
            t += Time.deltaTime;
        }
        // Snaps position, rotation and pan exactly onto the targets.
        CameraTarget.position = toPosition;
        oRotation = toRotation;
        MovePosition = toMovePosition;
        // From the next LateUpdate the rotation is rebuilt from oY and oX again, which is why
        // callers set them to match toRotation.
        isSmoothMoving = false;

    }
}
