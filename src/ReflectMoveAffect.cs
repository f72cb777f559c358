/*
 * Bounces the target off what it hits by reflecting the velocity of its IMover affect. Initial
 * subscribes to the target's collision event. Each collision that is not with the Floor layer
 * mirrors the velocity about the first contact normal and keeps its length. ReturnGo unsubscribes.
 */
using GS2;
using UnityEngine;

public class ReflectMoveAffect : AffectBase
{
    private IMover _moveAff;
    /// <summary>
    /// Looked up on first use and cached; while no mover is found, each access repeats the lookup
    /// and logs a warning.
    /// </summary>
    private IMover moveAff
    {
        get
        {
            if(_moveAff == null)
            {
                _moveAff = target.GetAffet(typeof(IMover)) as IMover;
                if(_moveAff == null)
                {
                    Debug.LogWarning("没有 可移动脚本就 反射不会起作用");
                }
            }

            return _moveAff;
        }
    }

    public override void ReturnGo()
    {
        target.OnCollisionEnterAction -= OnCollision;
        base.ReturnGo();
    }
    public override void Initial(AffectData msg)
    {
        target.OnCollisionEnterAction += OnCollision;
    }

    private void OnCollision(Collision obj)
    {
        if(moveAff == null)
        {
            return;
        }
        if(obj.gameObject.layer == LayerMask.NameToLayer("Floor"))
        {
            return;
        }
        Vector3 speed = moveAff.GetSpeed();
        // Example: a velocity of (3,0,-4) hitting a normal of (0,0,1) becomes (3,0,4), still of
        // length 5.
        Vector3 ref1 = Vector3.Reflect(speed.normalized, obj.contacts[0].normal);
        float _speed = speed.magnitude;
        moveAff.SetSpeed(ref1 * _speed);
    }
}
