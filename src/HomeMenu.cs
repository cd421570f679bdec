using UnityEngine;

public class HomeMenu : MonoBehaviour
{
    public static bool itIsMute;

    // The home menu's mute button.
    public void MuteButton()
    {
        itIsMute = !itIsMute;
    }
}
