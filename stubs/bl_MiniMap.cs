// Stand-in for the HUD and minimap asset: a HUD marker and a minimap icon that can hide, and the
// minimap's target.
using UnityEngine;

public class bl_Hud : MonoBehaviour
{
    public bool hidden;
    public void Hide() => hidden = true;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public bool hidden;
    public void HideItem() => hidden = true;
}

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}
