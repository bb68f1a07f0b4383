using UnityEngine;

/// <summary>
/// Gives the line renderer its starting point on the rod.
/// </summary>
public class RodCtrl : MonoBehaviour
{
    //鱼竿 回收的起始 与 鱼钩结束 连线的渲染。
    [HideInInspector]
    public Transform lineAnchor;

    private void Awake()
    {
        // Assigned at runtime, which is why it is hidden in the Inspector.
        lineAnchor = transform.Find("StartPoint");
    }
}
