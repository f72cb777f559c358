/*
 * Keeps a unit's affects in affs and looks them up by generic type or by Type, either the first
 * match or every match appended to a caller's list. Unity's update, collision and trigger messages
 * are forwarded to events for any subscriber. ReturnGo tears the unit down: it returns every
 * affect, removes the unit from FieldManager and destroys its object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GS2
{
    /// <summary>
    /// A unit on the field: root object, "Main" joint, the model (actor) under it, and its affects,
    /// which are components on this object. Unity's physics and update messages are raised as events.
    /// </summary>
    public class Unit : GSU
    {
        /// <summary>
        /// Compared with UnitConfigData.pName to find the field unit of a config.
        /// </summary>
        public string unitPName;
        /// <summary>
        /// GetModelCollider returns null while this is unset.
        /// </summary>
        public GameObject actor;
        public List<AffectBase> affs = new List<AffectBase>();

        public event Action<Collision> OnCollisionEnterAction;
        public event Action<Collision> OnCollisionStayAction;
        public event Action<Collision> OnCollisionExitAction;
        public event Action<Collider> OnTriggerEnterAction;
        public event Action<Collider> OnTriggerStayAction;
        public event Action<Collider> OnTriggerExitAction;
        public event Action UpdateAction;
        public Action<GS2UnitEventType, object[]> _handleAction;

        /// <summary>
        /// Subclasses of T match too; the first in list order wins.
        /// </summary>
        public T GetAffect<T>() where T : AffectBase
        {
            for (int i = 0; i < affs.Count; i++)
            {
                T aff = affs[i] as T;
                if (aff != null)
                    return aff;
            }
            return null;
        }

        /// <summary>
        /// With isClear false the earlier contents of result stay, so repeated calls can add the
        /// same affect twice.
        /// </summary>
        public void GetAffect<T>(List<T> result, bool isClear) where T : AffectBase
        {
            if (isClear)
                result.Clear();
            for (int i = 0; i < affs.Count; i++)
            {
                T aff = affs[i] as T;
                if (aff != null)
                    result.Add(aff);
            }
        }

        /// <summary>
        /// The oldest affect of class or interface t.
        /// </summary>
        public AffectBase GetAffet(Type t)
        {
            for (int i = 0; i < affs.Count; i++)
            {
                if (t.IsInstanceOfType(affs[i]))
                    return affs[i];
            }
            return null;
        }

        public void GetAffet(Type t, List<AffectBase> result, bool isClear)
        {
            if (isClear)
                result.Clear();
            for (int i = 0; i < affs.Count; i++)
            {
                if (t.IsInstanceOfType(affs[i]))
                    result.Add(affs[i]);
            }
        }

        public void ReturnGOAff(AffectBase aff)
        {
            // Removed from affs before its own ReturnGo runs, so lookups made during that call no
            // longer find it.
            affs.Remove(aff);
            aff.ReturnGo();
        }

        /// <summary>
        /// Returns every affect, leaves the field and destroys the unit.
        /// </summary>
        public void ReturnGo()
        {
            // Walks a copy after clearing affs, so an affect that calls ReturnGOAff while
            // returning does not change the list being walked.
            List<AffectBase> list = new List<AffectBase>(affs);
            affs.Clear();
            for (int i = 0; i < list.Count; i++)
                list[i].ReturnGo();
            // Taken off the field first; Destroy only takes effect at the end of the frame.
            SingletonBehaviour<FieldManager>.Instance.RemoveUnit(this);
            Destroy(gameObject);
        }

        public Collider GetModelCollider()
        {
            return actor != null ? actor.GetComponentInChildren<Collider>() : null;
        }

        public UnitBKJoint GetJoint(string jointName)
        {
            // Only active joints, the unit's own object included, are searched; the first with the
            // name wins.
            foreach (UnitBKJoint joint in GetComponentsInChildren<UnitBKJoint>())
            {
                if (joint.jointName == jointName)
                    return joint;
            }
            return null;
        }

        /// <summary>
        /// The unit that t belongs to: the first one found walking up from t, or null.
        /// </summary>
        public static Unit GetUnitFather(Transform t)
        {
            // t itself is checked first, so for nested units the nearest one is returned.
            while (t != null)
            {
                Unit unit = t.GetComponent<Unit>();
                if (unit != null)
                    return unit;
                t = t.parent;
            }
            return null;
        }

        /// <summary>
        /// Each forwarder raises its event only when there is a subscriber, since an event with no
        /// handlers is null.
        /// </summary>
        void Update()
        {
            if (UpdateAction != null) UpdateAction();
        }

        void OnCollisionEnter(Collision collision)
        {
            if (OnCollisionEnterAction != null) OnCollisionEnterAction(collision);
        }

        void OnCollisionStay(Collision collision)
        {
            if (OnCollisionStayAction != null) OnCollisionStayAction(collision);
        }

        void OnCollisionExit(Collision collision)
        {
            if (OnCollisionExitAction != null) OnCollisionExitAction(collision);
        }

        void OnTriggerEnter(Collider other)
        {
            if (OnTriggerEnterAction != null) OnTriggerEnterAction(other);
        }

        void OnTriggerStay(Collider other)
        {
            if (OnTriggerStayAction != null) OnTriggerStayAction(other);
        }

        void OnTriggerExit(Collider other)
        {
            if (OnTriggerExitAction != null) OnTriggerExitAction(other);
        }
    }
}
