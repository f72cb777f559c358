using GS2;
using UnityEngine;

/// <summary>
/// Base of every affect. GS2System adds it to its unit's object, sets target, then calls
/// InitialAffectCData and Initial; ReturnGo removes the component and keeps target.
/// </summary>
public class AffectBase : MonoBehaviour
{
    public Unit target;
    public string affectName;
    public int id;
    public int ID { get { return id; } }
    protected AffectConfigData selfCData;
    internal bool isReturned;

    public virtual void InitialAffectCData(AffectConfigData cData)
    {
        selfCData = cData;
    }

    public virtual void Initial(AffectData msg)
    {
    }

    public virtual void ReturnGo()
    {
        isReturned = true;
        Destroy(this);
    }

    public virtual AffectReplaceType GetRelaceType()
    {
        return AffectReplaceType.None;
    }

    public Unit GetTarget()
    {
        return target;
    }

    public void SetName(string name)
    {
        affectName = name;
    }
}
