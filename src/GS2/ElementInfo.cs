/*
 * Pairs an element name with its share; MetalInfo keeps a list of these.
 */
using System;

[Serializable]
public class ElementInfo
{
    public string ele;
    public float percentage;

    public ElementInfo(string ele, float percentage)
    {
        this.ele = ele;
        this.percentage = percentage;
    }
}
