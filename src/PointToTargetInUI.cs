/*
 * Keeps a UI arrow pointing at a 3D target. Each frame, it rotates the arrow by the target's angle
 * as seen from the camera and slides it to the matching point on its parent's border. Nothing
 * happens until Init supplies camera and target.
 */
using UnityEngine;
/// <summary>
/// 根据2d物体与3d相机空间的转换计算UI箭头指向物体的角度
/// </summary>
public class PointToTargetInUI : MonoBehaviour {

    /// <summary>
    /// 3d摄像机
    /// </summary>
    public Camera theCamera;
    /// <summary>
    /// 指向目标物体
    /// </summary>
    public GameObject theTarget;
    /// <summary>
    /// 箭头2d物体
    /// </summary>
    public RectTransform theArrow;
    /// <summary>
    /// 箭头ui
    /// </summary>
    RectTransform arrow;
    Transform cameraTran;
    /// <summary>
    /// 目标位置
    /// </summary>
    Transform targetTran;

    /// <summary>
    /// 箭头方向
    /// </summary>
    private float angleInScreen;

    RectTransform selfRect;
    RectTransform fatherRect;
    bool isEnable;

    float posx;
    float posy;

    public void Init(Camera ca,GameObject tar)
    {
        if (theArrow == null)
            arrow = transform as RectTransform;
        else
            arrow = theArrow;
        theCamera = ca;
        theTarget = tar;
        targetTran = theTarget.transform;

        cameraTran = theCamera.transform;
        selfRect = transform as RectTransform;
        // The parent must be a RectTransform, since its size bounds the arrow's placement.
        fatherRect = transform.parent as RectTransform;

        isEnable = true;



    }
    void Update()
    {
        if (isEnable)
        {
            angleInScreen = getTheAngleInScreen();

            //这个方向角就是箭头应该指向的方向角度
            arrow.transform.localEulerAngles = new Vector3(0, 0, angleInScreen);
            placeArrowToScreenEdge(angleInScreen);
        }

    }

    float getTheAngleInScreen()
    {
        Vector3 dir = targetTran.position - cameraTran.position;
        //z轴缩放比例
        float z = Mathf.Sqrt(Mathf.Pow(dir.z, 2) + Mathf.Pow(dir.x, 2));
        //利用缩放重新计算相机的forward
        Vector3 camForward = cameraTran.position + z * cameraTran.forward;
        Vector3 v = targetTran.position - camForward;
        //四元数取逆计算物体在相机下的坐标系坐标
        v = Quaternion.Inverse(Quaternion.Euler(cameraTran.eulerAngles)) * v;
        //计算箭头方向角
        float finalAngle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;


        if (Mathf.Abs(v.z) > z)
        {
            finalAngle = rejustAngleInBack(finalAngle);
        }

        return finalAngle;
    }

    /// <summary>
    /// 如果目标位置在摄像机后,重新矫正目标位置
    /// </summary>
    /// <param name="angleIn"></param>
    /// <returns></returns>
    float rejustAngleInBack(float angleIn)
    {
        float angle;

        // Halves the angle and pushes wide angles further out: 60 becomes 30, 120 becomes 150, and
        // -120 becomes -150.
        if (Mathf.Abs(angleIn) < 90)
        {
            angle = angleIn / 2;
        }
        else
        {
            angle = angleIn / 2 + 90 * Mathf.Sign(angleIn);
        }
        return angle;
    }



    void placeArrowToScreenEdge(float angleIn)
    {
        float x = 0;
        float y = 0;
        // Finds where a ray at angleIn from the centre leaves the parent rect. In an 800x600
        // parent, 30 degrees gives y ≈ 230.9, still inside the height, so x is 400. At 60 degrees
        // y would be ≈ 692.8, so the ray hits the top instead: x ≈ 173.2 and y is 300.
        y = fatherRect.rect.width / 2 * Mathf.Tan(Mathf.Deg2Rad * angleIn);

        if (Mathf.Abs(y) * 2 >= fatherRect.rect.height)
        {
            x = (fatherRect.rect.height / 2) / Mathf.Tan(Mathf.Deg2Rad * angleIn);
            y = fatherRect.rect.height / 2;
        }
        else
        {
            x = fatherRect.rect.width / 2;

        }

        // Insets by half the arrow's size so it stays inside the edge; the sign is then restored
        // from the angle, with negatives pointing down and beyond 90 degrees pointing left.
        x = Mathf.Abs(x) - arrow.rect.width / 2;
        y = Mathf.Abs(y) - arrow.rect.height / 2;

        //judge vertical
        if (angleIn < 0)
        {
            y = -1 * y;
        }

        if (Mathf.Abs(angleIn) > 90)
        {
            x = -1 * x;
        }

        posx = x; posy = y;
        selfRect.anchoredPosition = new Vector2(x, y);

    }
}
