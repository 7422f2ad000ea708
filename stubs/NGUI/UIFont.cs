// Stand-in for NGUI's UIFont (NGUI library, not available here): the font a UILabel draws with.
// Nothing is drawn here, so it carries no glyphs; it is only referred to and compared.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
