// Stand-in for DOTween (DG.Tweening): the tween animation component; scripts only find it by type, it animates nothing.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
    }
}
