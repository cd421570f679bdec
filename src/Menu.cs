using UnityEngine;

public class Menu : MonoBehaviour
{
    public static bool secondPart;
    public GameObject player, circleAds;

    // The continue that circleAds offers: a new player, whose next death shows the death menu.
    public void Continue()
    {
        secondPart = true;
        circleAds.SetActive(false);
        Instantiate(player, player.transform.position, Quaternion.identity);
    }
}
