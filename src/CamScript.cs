/*
 * Only carries a static flag; the class has no behaviour of its own.
 */
using UnityEngine;

public class CamScript : MonoBehaviour
{
    public static bool playdieSound;
}
