/*
 * Moves the GameObject it sits on over a plane of fixed height while any of four on-screen
 * direction buttons is held. UI pointer events set one flag per direction. Each frame Update reads
 * the flags, moves along local Z for up and down and along local X for left and right at moveSpeed
 * units per second, then sets world Y back to posY. Start publishes the instance and fills the
 * static button size and padding, which other scripts read through GetButtonSize and GetPadding.
 * Both values stay 0 until a CameraControll has started.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraControll : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so getI returns null until a CameraControll has started; an instance started
    /// later replaces the earlier one.
    /// </summary>
    private static CameraControll instance = null;
    public static CameraControll getI()
    {
        return instance;
    }

    //cached components-----------------------------------------
    private Texture2D texture;

    //simple velocity------------------------
    private Vector3 currentVelocity;

    //private vars----------------------------------------------
    [SerializeField]
    private float    moveSpeed = 100;
    /// <summary>
    /// World Y the object is forced to after every movement step, so moving along a tilted local
    /// axis never changes its height.
    /// </summary>
    [SerializeField]
    private float    posY = -1.0f;


    /// <summary>
    /// Held-direction flags: pointer down sets a flag true, pointer up or exit sets it false, so
    /// dragging off a pressed button stops movement. Up and down can both be true at once and then
    /// cancel out.
    /// </summary>
    private bool    moveUP;
    private bool    moveDOWN;
    private bool    moveLEFT;
    private bool    moveRIGHT;

    /// <summary>
    /// Bottom-row button rectangles in GUI pixels; only CalcButtonsSize fills them.
    /// </summary>
    private Rect    rectButUP       = new Rect(0, 0, 0, 0);
    private Rect    rectButDN       = new Rect(0, 0, 0, 0);
    private Rect    rectButLT       = new Rect(0, 0, 0, 0);
    private Rect    rectButRT       = new Rect(0, 0, 0, 0);

    int yPosition;

    /// <summary>
    /// Static so GetButtonSize and GetPadding work without a reference to an instance; both are 0
    /// until Start runs InitVarInStart.
    /// </summary>
    static int buttonsSize;
    static int padding;
        
    private void InitVarInStart()
    {
        // 8 mm converted to pixels by MMtoPX, so the buttons keep the same physical size on
        // screens of different density.
        buttonsSize = PixelPerfect_v1f1.PixelPerfect.MMtoPX(8f);
        padding = PixelPerfect_v1f1.PixelPerfect.MMtoPX(0f);
    }

    //MonoBehavior--------------------------------------------
    private void Start()
    {
        instance = this; //for quick access
        InitVarInStart();

        // 1x1 ARGB32 texture without mipmaps; Apply uploads the pixel set on the next line to the
        // GPU.
        texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        texture.SetPixel(0, 0, new Color(1.0f, 1.0f, 1.0f, 0.3f));
        texture.Apply();
    }

    private void Update()
    {
        ProcessingButtonPressd();
    }

    //Calls-------------------------------------------------------------------------------------------------
    public void OnGUI_My()
    {
    }

    //controll-------------------------------------------
    public void PressdUP_PointerDown()
    {
        moveUP = true;
    }
    public void PressdUP_PointerExit()
    {
        moveUP = false;
    }

    public void PressdUP_PointerUp()
    {
        moveUP = false;
    }

    public void PressdDOWN_PointerDown()
    {
        moveDOWN = true;
    }
    public void PressdDOWN_PointerExit()
    {
        moveDOWN = false;
    }

    public void PressdDOWN_PointerUp()
    {
        moveDOWN = false;
    }
    //
    public void PressdLEFT_PointerDown()
    {
        moveLEFT = true;
    }
    public void PressdLEFT_PointerExit()
    {
        moveLEFT = false;
    }

    public void PressdLEFT_PointerUp()
    {
        moveLEFT = false;
    }

    public void PressdRIGHT_PointerDown()
    {
        moveRIGHT = true;
    }
    public void PressdRIGHT_PointerExit()
    {
        moveRIGHT = false;
    }

    public void PressdRIGHT_PointerUp()
    {
        moveRIGHT = false;
    }

    private void ProcessingButtonPressd()
    {
        if (moveUP)
        {
            // Scaled by Time.deltaTime so the speed is per second, not per frame; e.g. moveSpeed
            // 100 at 0.02 s per frame moves 2 units.
            transform.Translate(0, 0, moveSpeed * Time.deltaTime);
        }
       
        if (moveDOWN)
        {
            transform.Translate(0, 0, -moveSpeed * Time.deltaTime);
        }
        
        if (moveLEFT)
        {
            transform.Translate(-moveSpeed * Time.deltaTime, 0, 0);
        }
       
        if (moveRIGHT)
        {
            transform.Translate(moveSpeed * Time.deltaTime, 0, 0);
        }
        
        // Runs every frame even when no button is held, so world Y is always pinned to posY.
        transform.position = new Vector3(transform.position.x, posY, transform.position.z);
    }

    /// <summary>
    /// Lays out four square buttons along the bottom edge: UP in the left corner, DOWN just right
    /// of it, LEFT and RIGHT in the right corner. E.g. a 1080x1920 screen with buttonsSize 50 and
    /// padding 0 gives y 1870, UP x 0, DOWN x 50, LEFT x 980 and RIGHT x 1030.
    /// </summary>
    private void CalcButtonsSize()
    {
        // GUI coordinates grow downward, so height minus size puts the row flush with the bottom
        // edge.
        yPosition = Screen.height - buttonsSize;
        rectButUP.x = padding;
        rectButUP.y = yPosition;
        rectButUP.width = buttonsSize;
        rectButUP.height = buttonsSize;

        rectButDN.x = padding * 2 + buttonsSize;
        rectButDN.y = yPosition;
        rectButDN.width = buttonsSize;
        rectButDN.height = buttonsSize;

        rectButLT.x = Screen.width - buttonsSize * 2 - padding * 2;
        rectButLT.y = yPosition;
        rectButLT.width = buttonsSize;
        rectButLT.height = buttonsSize;

        rectButRT.x = Screen.width - buttonsSize - padding;
        rectButRT.y = yPosition;
        rectButRT.width = buttonsSize;
        rectButRT.height = buttonsSize;
    }

    /// <summary>
    /// ClickOnMapItem reads this to ignore clicks in the bottom button strip.
    /// </summary>
    public static int  GetButtonSize()
    {
        return buttonsSize;
    }

    public static int GetPadding()
    {
        return padding;
    }
}
