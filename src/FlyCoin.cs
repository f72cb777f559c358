/*
 * Emits a burst of pooled coin items that each fly from a start point to a random nearby point,
 * then on to a target. Items come from a queue, and new ones are cloned from coinDemo under this
 * transform when the queue is empty. Each item gets PushItem as its finish callback, so it returns
 * to the queue once its flight ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FlyCoin : MonoBehaviour
{
    private Vector3 starPos;
    private Vector3 endPos;

    private float radius = 50;

    private int count = 10;

    public GameObject coinDemo;

    public void Fly(Vector3 start, Vector3 end, float radius, int num, float time1, float time2)
    {
        starPos = start;
        this.radius = radius;
        endPos = end;
        count = num;

        for (int i = 0; i < num; i++)
        {
            FlyCoinItem item = PopItem();

            // The offsets fill a square, not a circle: radius 50 gives x and y each in [-50, 50].
            float x = Random.RandomRange(radius * -1, radius);
            float y = Random.RandomRange(radius * -1, radius);

            // Times are passed as absolute Time.time values, and the item subtracts them; with
            // time1 0.6 and time2 1.2, the burst takes 0.6 s and the flight to the target takes
            // another 0.6 s, so time2 is the total.
            item.Initial(starPos, starPos + new Vector3(x, y, 0), end, Time.time, Time.time + time1, Time.time + time2, PushItem);
        }
    }

    // Use this for initialization
    void Start()
    {
        // The template is hidden, so clones made from it start inactive until Initial activates
        // them.
        coinDemo.gameObject.SetActive(false);
    }

    Queue<FlyCoinItem> pool = new Queue<FlyCoinItem>();

    public void PushItem(FlyCoinItem item)
    {
        pool.Enqueue(item);
    }

    public FlyCoinItem PopItem()
    {
        if (pool.Count > 0)
        {
            return pool.Dequeue();
        }
        else
        {
            // Passing false to SetParent keeps the clone's local layout from the template.
            var item = GameObject.Instantiate(coinDemo);
            item.transform.SetParent(transform, false);

            return item.GetComponent<FlyCoinItem>();
        }
    }
}
