/*
 * Animates the qiandai object toward its resting spot: ResetPosition sets the start values, and
 * Update interpolates from them.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    public Vector3 mStartPos = new Vector3(-2.1f, 3.0f, 0.79f);
    public float distanct;
    public GameObject rpc;
    public GameObject rpcgold;

    private float mtime;
    private float time;
    private Vector3 mStartPosoition;
    private Vector3 mStartLocal;

    public Animator qianDaiAnimator;

    void Update()
    {
        // time accumulates seconds and Lerp clamps it at 1, so the motion ends 1 s after
        // ResetPosition; with distanct 3 the end is (-1, -3, 0) and the scale grows from 0.05 to
        // 1.
        transform.localPosition = Vector3.Lerp(mStartPosoition, Vector3.down * distanct + new Vector3(-1f, 0, 0), (time += Time.deltaTime));
        transform.localScale = Vector3.Lerp(mStartLocal, Vector3.one, time);
    }

    public void ResetPosition()
    {
        time = 0;
        mStartPosoition = mStartPos;
        // Both start values come from here, so ResetPosition must run before the object is shown.
        mStartLocal = Vector3.one*0.05f;
        rpcgold.SetActive(false);
    }
    public void OpenQianDai()
    {
        Debug.Log("OpenQianDai");
        qianDaiAnimator.enabled = true;
        rpcgold.SetActive(true);

    }
    public void HideQianDai()
    {
        qianDaiAnimator.enabled = false;
        rpcgold.SetActive(false);
    }
    
    GameObject qiandaiIcon(Transform trans)
    {
        return trans.gameObject;
    }

    #region 动画设置
    public Animator OpenMotion()
    {
        return rpc.GetComponent<Animator>();
    }

    public Animator MoneyMotion()
    {
        return rpcgold.GetComponent<Animator>();
    }

    public Vector3 CameraPosition()
    {
        float fX = this.transform.localPosition.x;
        // Returns the local position lowered by 4 units.
        float fY = this.transform.localPosition.y
            - 4;
        float fZ = this.transform.localPosition.z;
        return new Vector3(fX, fY, fZ);
    }
    #endregion
}
