/*
 * SetData places two copies of a sprite at a point and tweens them apart with DOTween. Once the
 * left copy reaches its end, Update pulls both to x 14. They are hidden 0.2 s later, and the
 * object is destroyed one second after that.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MergeEffectUI : MonoBehaviour
{
    public Transform Root;
    public Image LeftImg;
    public Image RightImg;

    public float openDuration = 0.2f;//打开时长
    public float mergeDuration = 0.06f;//合并时长

    public float openEndValue = 500;
    // Start is called before the first frame update
    void Start()
    {

    }
    public void SetData(Sprite sp, Vector3 v3)
    {
        // These values replace whatever the inspector set, so the field defaults never take effect
        // once SetData runs.
        openDuration = 0.15f;
        mergeDuration = 0.04f;
        openEndValue = 240;

        LeftImg.sprite = sp;
        RightImg.sprite = sp;
        Root.position = v3;
        DoMove();
    }
    void DoMove()
    {
        LeftImg.transform.DOLocalMoveX(-openEndValue, openDuration);
        RightImg.transform.DOLocalMoveX(openEndValue, openDuration);
    }

    // Update is called once per frame
    void Update()
    {
        // Triggers when the opening tween has carried the left image to -openEndValue, which is
        // -240 after SetData.
        if(LeftImg.transform.localPosition.x <= -openEndValue)//合入中间
        {
            LeftImg.transform.DOLocalMoveX(14, mergeDuration);
            RightImg.transform.DOLocalMoveX(14, mergeDuration);
            vp_Timer.In(0.2f,HideImg);
            vp_Timer.In(0.1f, PlayBtnSound);
        }
    }
    public void PlayBtnSound()
    {
    }
    void HideImg()
    {
        LeftImg.gameObject.SetActive(false);
        RightImg.gameObject.SetActive(false);
        vp_Timer.In(1f, DestroyItem);
    }

    void DestroyItem()
    {
        Destroy(this.gameObject);
    }
}
