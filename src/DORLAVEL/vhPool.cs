/*
 * Pools copies of the demo object. Requests wait as callbacks and are served by a coroutine once
 * demo is set, each getting the most recently returned copy or a new one instantiated under the
 * pool. Returned copies are reparented, rescaled to one, deactivated and stored. The vhPoolGo on
 * each copy remembers its pool so the copy can send itself back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace DORLAVEL
{
    public class vhPool:MonoBehaviour
    {
        public GameObject demo;
        /// <summary>
        /// Pending requests, served first in, first out.
        /// </summary>
        List<Action<GameObject>> borrows=new List<Action<GameObject>>();
        /// <summary>
        /// Inactive copies ready for reuse, served last in, first out.
        /// </summary>
        List<GameObject> queue = new List<GameObject>();
        public bool SetParent = true;
        public void Borrow(Action<GameObject> callback)
        {
            borrows.Add(callback);
            StartCoroutine(BorrowDelay());
        }
        /// <summary>
        /// Each Borrow starts its own run of this loop. With no demo it waits a frame per pass;
        /// otherwise it serves every pending request without yielding.
        /// </summary>
        System.Collections.IEnumerator BorrowDelay()
        {
            while(borrows.Count>0)
            {
                if (demo == null)
                    yield return 0;
                else
                {
                    // Removed before the callback, so a callback that borrows again is served
                    // next and not handed back this request.
                    var callback = borrows[0];
                    borrows.RemoveAt(0);
                    callback?.Invoke(Borrow());
                }
            }
        }
        GameObject Borrow()
        {
            GameObject go;
            if (queue.Count>0)
            {
                go = queue[queue.Count - 1];
                queue.RemoveAt(queue.Count-1);
            }
            else
                go = Create();
            go.SetActive(true);
            return go;
        }
        //------------------Generic Version--------------
        public T Borrow<T>()
        {
            return Borrow().GetComponent<T>();
        }
        public void ReturnGo(GameObject go)
        {
            // A copy that is already pooled is ignored, so returning it twice cannot hand it out
            // twice.
            for(int i = 0; i < queue.Count; i++)
            {
                if (queue[i] == go)
                    return;
            }
            if(SetParent)
                go.transform.SetParent(transform, false);
            go.transform.localScale = Vector3.one;

            queue.Add(go);
            go.SetActive(false);
        }
        GameObject Create()
        {
            var go = GameObject.Instantiate(demo);
            go.transform.SetParent(transform, false);
            var pg = go.GetComponent<vhPoolGo>();
            if (pg == null)
                pg = go.AddComponent<vhPoolGo>();
            pg.pool=this;
            return go;
        }
    }
    public class vhPoolGo : MonoBehaviour
    {
        [HideInInspector]
        public vhPool pool;
        public void ReturnGo()
        {
            if (pool != null)
                pool.ReturnGo(gameObject);
            else
                Destroy(gameObject);
        }
    }
}
