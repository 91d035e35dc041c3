// Stand-in for the bl_MiniMap asset: nothing is drawn, the map only keeps its target.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}
