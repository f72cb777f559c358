/*
 * Wraps a Rect with the index of a list item, so overlap tests between item rectangles and another
 * rectangle report which item they belong to.
 */
using UnityEngine;
using UnityEngine.UI;

public class VerticalLoopListRect
{
    private Rect mRect;
    public int Index;

    public VerticalLoopListRect(float x, float y, float width, float height, int index)
    {
        Index = index;
        mRect = new Rect(x, y, width, height);
    }

    public bool Overlaps(VerticalLoopListRect otherRect)
    {
        return mRect.Overlaps(otherRect.mRect);
    }

    public bool Overlaps(Rect otherRect)
    {
        return mRect.Overlaps(otherRect);
    }

    public override string ToString()
    {
        // Index and geometry as text, for log output.
        return string.Format("index:{0},x:{1},y:{2},w:{3},h:{4}", Index, mRect.x, mRect.y, mRect.width, mRect.height);
    }
}
