// Stand-in for NGUI's UISpriteAnimation (NGUI library, not available here): would cycle its
// sprite through the atlas frames of a name prefix while enabled. The callers only switch it on
// and off, and the atlases hold no frames here (no art), so it has no frames to show.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
}
