using UnityEngine;

/// <summary>
/// Virus ball on the level field. When the player unit hits it, it hides (renderers and
/// SphereCollider off) and counts one kill and one combo step on the level HUD; hits that come
/// within ComboTime of the last one chain into a combo. GamingUI shows it again on (re)start.
/// </summary>
public class ComboBall : MonoBehaviour
{
    const string PlayerPName = "39ceca75-8f40-4511-80c4-f79047d26e4e";

    [Header("连击时间")]
    public float ComboTime = 3f;

    public void RenderShow()
    {
        SetRenderers(true);
    }

    void OnCollisionEnter(Collision col)
    {
        if (!GamingUI.Instance || !GetComponent<SphereCollider>().enabled)
            return;
        GS2.Unit unit = col.gameObject.GetComponent<GS2.Unit>();
        if (unit == null || unit.unitPName != PlayerPName)
            return;

        SetRenderers(false);
        GetComponent<SphereCollider>().enabled = false;

        GamingUI ui = GamingUI.Instance;
        if (ui.CheckIsCombo())
        {
            // PlayPerfectAdd shows PlayerPerfectNum + 1, so the count goes up after it.
            ui.PlayPerfectAdd();
            GameGlobal.PlayerPerfectNum++;
        }
        else
        {
            GameGlobal.PlayerPerfectNum = 0;
            ui.PlayPerfectShow();
        }
        ui.StartProgressByTime(ComboTime);
        // PlayPerfectAdd cancels this by name when the next hit keeps the combo going.
        vp_Timer.CancelAll("Disappear");
        vp_Timer.In(ComboTime, Disappear);

        GameGlobal.BoomNum++;
        ui.RefreshEliminateNum();
    }

    void Disappear()
    {
        if (GamingUI.Instance)
        {
            GamingUI.Instance.PlayPerfecDisappear();
        }
    }

    void SetRenderers(bool show)
    {
        foreach (MeshRenderer r in GetComponentsInChildren<MeshRenderer>())
        {
            r.enabled = show;
        }
    }
}
