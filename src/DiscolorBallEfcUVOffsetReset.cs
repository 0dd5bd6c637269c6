/*
 * Restarts a UV-scrolling animation from offset (-1, -1) by disabling it, resetting both offsets
 * and enabling it again.
 */
using UnityEngine;

//处理聪明豆UV的偏移。聪明豆因为用到图集，需要注意时间偏移
public class DiscolorBallEfcUVOffsetReset : MonoBehaviour
{
    public NcUvAnimation UVAnimation;
   
    //挂在特效最上层父节点obj上，外部通过调用DoReset解决聪明豆时间偏移问题，
    public void DoReset()
    {
        UVAnimation.enabled = false;
        UVAnimation.m_fOffsetX = -1f;
        UVAnimation.m_fOffsetY = -1f;
        UVAnimation.enabled = true;
    }
}
