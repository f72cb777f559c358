using UnityEngine;

/// <summary>
/// Bomb of the boss level's bomb field (prefab "CellExpolde", laid by RandomPlace). When the player
/// unit touches it, it blows up: it leaves the field's lists and the boss loses one hit.
/// </summary>
public class CellExpolde : MonoBehaviour
{
    const string PlayerPName = "39ceca75-8f40-4511-80c4-f79047d26e4e";

    void OnCollisionEnter(Collision col)
    {
        GS2.Unit unit = col.gameObject.GetComponent<GS2.Unit>();
        if (unit == null || unit.unitPName != PlayerPName || !GamingUI.Instance)
            return;

        RandomPlace place = GamingUI.Instance.GetCurrentRandomPlace();
        place.RemoveBomb(gameObject);
        place.RemoveSceneListBomb(gameObject);
        GamingUI.Instance.DecBossHp();
        Destroy(gameObject);
    }
}
