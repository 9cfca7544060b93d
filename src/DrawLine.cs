using UnityEngine;
using Vectrosity;

/// <summary>
/// Pen overlay that draws one continuous screen-space line with Vectrosity; drawing stays off until
/// a colour button is pressed.
/// </summary>
public class DrawLine : MonoBehaviour {


    public Material lineMaterial;
    public int maxPoints = 1000;
    private Vector2[] linePoints;
    public static VectorLine line;
    public float lineWidth = 4f;
    public int minPixelMove = 2;
    public int lineIndex = 0;
    private Vector2 previousPosition;
    private int sqrMinPixelMove;
    private bool canDraw;
    private bool StopDraw;
    private int oldWidth;
    private Color[] lineColors;
    public GameObject PenBtn;
    public bool DoNotRun = true;
    private RaycastHit hit;
    public Color BlackColor;
    public UISprite Red, Blue, Black;

    Color penColor;

    // Also runs on each later enable, to rebuild the line that OnDisable destroyed.
    void OnEnable() {
        DefaultDrawSetting();
    }

    void DefaultDrawSetting()
    {
        linePoints = new Vector2[maxPoints];
        // A continuous line of N points has N-1 segments, so 1000 points give 999 segment colours.
        lineColors = new Color[linePoints.Length - 1];
        line = new VectorLine( "DrawnLine", linePoints, lineColors, lineMaterial, lineWidth, LineType.Continuous, Joins.Weld ); // Draw 했을 때 위에 올라오던 Point Overwrite 문제 해결 (20161115)
        // Squared so the per-frame distance test can use sqrMagnitude without a square root; the
        // default 2 pixels becomes 4.
        sqrMinPixelMove = minPixelMove * minPixelMove;
        oldWidth = Screen.width;
        canDraw = true;
        // Only points up to lineIndex are drawn, so a fresh line shows nothing.
        line.maxDrawIndex = lineIndex;
    }




    void GoDrawLine()
    {
        Vector2 mouse_p = Input.mousePosition; // Create Ray
        // Both camera 0 and camera 1 are raycast so that a press on layer 5 (UI) under either one
        // never draws; this assumes at least two cameras exist.
        Ray ray0 = Camera.allCameras[0].ScreenPointToRay(mouse_p);


        if ( Physics.Raycast(ray0, out hit, Mathf.Infinity) )
        {
            if( hit.transform.gameObject.layer == 5) // UI Click
            {
                return;
            }
        }

        Ray ray1 = Camera.allCameras[1].ScreenPointToRay(mouse_p);

        if ( Physics.Raycast(ray1, out hit, Mathf.Infinity))
        {
            if (hit.transform.gameObject.layer == 5) // UI Click
            {
                return;
            }
        }

        if (Input.GetMouseButton(0) )
        {
            // The first press after a stop compares against the last point of the previous stroke,
            // which is why StopDraw overwrites the current point below.
            Vector2 diff = ( (Vector2)Input.mousePosition - previousPosition); // prev 값이 처음 클릭 하면 연결되있던 선풀림
            if (diff.sqrMagnitude > sqrMinPixelMove  && canDraw)
            {

                previousPosition = Input.mousePosition;


                if(StopDraw == true) // 잠깐 멈췄다가 다시 그릴 때 (20161115)
                {
                    // After a release, the current point moves to the new touch so the new stroke
                    // does not join the old one.
                    linePoints[lineIndex]  = Input.mousePosition;
                }

                StopDraw = false;
                linePoints[++lineIndex] = Input.mousePosition; // 새로운 Point 게속 생성
                // Only the newest segment is redrawn, so earlier points are not overwritten on
                // top.
                line.minDrawIndex = lineIndex - 1; // Draw 했을 때 위에 올라오던 Point Overwrite 문제 해결 (20161115)
                line.maxDrawIndex = lineIndex; // Draw 했을 때 위에 올라오던 Point Overwrite 문제 해결 (20161115)


                // When the buffer is full (index 999 of 1000), the whole line is cleared and
                // started again.
                if (lineIndex >= (maxPoints - 1)) // 끝
                {

                    ResetLine(); // 제거
                }

                line.Draw();



            }
        }


    }


    public void ResetLine()
    {

        // Clears the old colours and destroys the old line before it is rebuilt.
        for (int i = 0; i < lineColors.Length-1; i++) // 이전 Line 제거
        {
            line.SetColor(Color.clear, i);
        }
        VectorLine.Destroy(ref line);

        lineIndex = 0;
        DefaultDrawSetting(); // 초기화

        // A fresh line starts drawing at segment 1, and the rest get the last chosen pen colour.
        line.maxDrawIndex = 1; // Draw 했을 때 위에 올라오던 Point Overwrite 문제 해결 (20161115)

        for (int i = line.maxDrawIndex; i < lineColors.Length - 1; i++) // Draw 했을 때 위에 올라오던 Point Overwrite 문제 해결 (20161115)
        {
            line.SetColor( penColor, i);
        }


    }

    public void LineColorSetRed()
    {
        DoNotRun = false;

        // On an empty line, colouring starts from segment 1; otherwise only segments past the
        // drawn ones are recoloured, so existing strokes keep their colour.
        if(lineIndex == 0)
        line.maxDrawIndex = 1;


        for (int i = line.maxDrawIndex; i < lineColors.Length - 1; i++)
        {
            line.SetColor(Color.red, i);
        }

        penColor = Color.red;
    }
    public void LineColorSetBlue()
    {
        DoNotRun = false;

        if (lineIndex == 0)
            line.maxDrawIndex = 1;

        for (int i = line.maxDrawIndex; i < lineColors.Length - 1; i++)
        {
            line.SetColor(Color.blue, i);
        }

        penColor = Color.blue;
    }
    public void LineColorSetBlack()
    {
        DoNotRun = false;

        if (lineIndex == 0)
            line.maxDrawIndex = 1;

        for (int i = line.maxDrawIndex; i < lineColors.Length - 1; i++)
        {
            line.SetColor(BlackColor, i);
        }

        penColor = BlackColor;
    }

    void Update () {

        // Drawing runs only after a colour button has cleared DoNotRun.
        if(DoNotRun == false) // 한번 색 클릭 하기전까지 그림 못그림
        GoDrawLine();


        DrawEndCheck(); // MouseButton UP_ 마무리 선이 바로 연결 되지 않아서 만든 함수


        // Vectrosity needs its camera reset whenever the screen width changes.
        if (oldWidth != Screen.width) // 시야각 조절 (MENU 버튼 왔다갔다의 경우 시야각이 평소와 다르게 보임)
        {
            oldWidth = Screen.width;
            VectorLine.SetCamera();
        }
    }

    void AllowDraw() 
    {
        // Sets the shared TouchControl lock speed to 0 while the pen is active; LimitDraw restores
        // it to 1.
        TouchControl._LockSpeed = 0f;
    }

    void LimitDraw()
    {
        DoNotRun = true;

        TouchControl._LockSpeed = 1f;

        ResetLine();
    }

    void DrawEndCheck() //선이 바로 연결 되지 않아서 만든 함수
    {
        Vector2 mouse_p = Input.mousePosition; // Create Ray
        Ray ray0 = Camera.allCameras[0].ScreenPointToRay(mouse_p);


        if (Physics.Raycast(ray0, out hit, Mathf.Infinity))
        {
            if (hit.transform.gameObject.layer == 5) // UI Click
            {
                return;
            }
        }

        Ray ray1 = Camera.allCameras[1].ScreenPointToRay(mouse_p);

        if (Physics.Raycast(ray1, out hit, Mathf.Infinity))
        {
            if (hit.transform.gameObject.layer == 5) // UI Click
            {
                return;
            }
        }


        // Marks the end of a stroke so the next press starts a new one instead of joining the old
        // point.
        if ( Input.GetMouseButtonUp(0) )
        {
            StopDraw = true; // 잠깐 멈췄다가 다시 그릴 때 (20161115)
            if (line.maxDrawIndex >= maxPoints)
            {
                

                ResetLine();
            }

        }
    }


    void OnClick()
    {
        // Pushes TouchControl drag, tap and two-finger input back by 0.25 s so a UI press does not
        // also move the model.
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

    void OnHover()
    {
        TouchControl.PinchTime = Time.time + 0.5f;
    }

    void OnDisable()
    {
        // The static line is destroyed here; OnEnable rebuilds it.
        VectorLine.Destroy(ref line);
    }
}
