// Stand-in for SWS, the waypoint-mover asset (not a part of this project): a splineMove keeps the
// speed that the race raises; no path is followed.
namespace SWS
{
    public class splineMove : UnityEngine.MonoBehaviour
    {
        public float speed;
    }
}
