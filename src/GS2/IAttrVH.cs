using System;

/// <summary>
/// A named attribute pool; ChangeAction reports each change and the pool.
/// </summary>
public interface IAttrVH
{
    event Action<float, IAttrVH> ChangeAction;
    string AttrRangeName();
}
