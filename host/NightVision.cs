// Stand-in for the night-vision image effect on the camera (a renderer effect, not rebuilt): a
// MonoBehaviour that Cont only switches on and off.
using UnityEngine;

public class NightVision : MonoBehaviour
{
}
