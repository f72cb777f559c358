using System;
using UnityEngine;

/// <summary>
/// Base of a row drawn by VerticalLoopListRenderer: holds the bound data and the renderer's
/// select/update handlers. Subclasses draw mData in OnRenderer and call OnSelectHandler(this).
/// </summary>
public class VerticalLoopListItem : MonoBehaviour
{
    protected object mData;
    public Action<VerticalLoopListItem> OnSelectHandler;
    public Action<VerticalLoopListItem> OnUpdateHandler;

    public void SetData(object data)
    {
        mData = data;
        OnUpdateHandler?.Invoke(this);
        OnRenderer();
    }

    public object GetData()
    {
        return mData;
    }

    protected virtual void OnRenderer()
    {
    }
}
