/*
 * Editor context-menu action that renames every direct child to Line_1, Line_2 and so on, in
 * hierarchy order.
 */
using UnityEngine;

public class ModifyChildName : MonoBehaviour
{
    [ContextMenu("ModifyChildName")]
    void ChangeIt()
    {
        int num = transform.childCount;
        for (int i = 0; i < num; i++)
        {
            transform.GetChild(i).name = "Line_" + (i + 1);
        }

        Debug.LogError("修改所有子节点名字成功");
    }
}
