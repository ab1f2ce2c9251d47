// Stand-in for the minimap package: the minimap with its target, and an item that can be hidden from it.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public void HideItem() => enabled = false;
}
