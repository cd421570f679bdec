/*
 * Controls a 2D player that hops between rotating obstacles. A mouse click launches it along its
 * up vector, and landing on an obstacle tagged "obstacle" makes it kinematic and parents it to
 * that obstacle, so it rides along while facing outward. Time from leaving a collider to the next
 * landing counts as flying time, and each counted landing adds the running combo to
 * ScoreScript.scoreCount. Static fields share state with other scripts, and PlayerPrefs keeps best
 * combo, time and score between runs. Touching an object tagged "Fire" ends the run, showing
 * either an ad panel or a death menu with saved records.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playerScript : MonoBehaviour
{
    public Rigidbody2D playerRb;
    public float force, startFlying;
    /// <summary>
    /// isJumping blocks another jump until the next landing, and isCollide blocks a new landing
    /// until 0.1 s after a jump.
    /// </summary>
    bool isJumping, isCollide;
    public static bool isFlying;
    public Animator playerAnim;
    public GameObject deathEffect, deathMenu, playingMenu, PointCollide, circleAds, index;
    public ParticleSystem JumpEffect, rotateEffect;
    public static int CollidePoint;
    public static float collidedRotationDegree, flyingTime, flyPoint;
    public Animator FlyScoreAnim, ComboScoreAnim;
    public Text plusFlytext, bestScoreText, lastScoreText, BestComboText, BestTimeText;
    public static bool isDead;
    public AudioSource comboSound;
    /// <summary>
    /// Statics outlive the scene, so the run's shared state is reset here each time a player
    /// spawns.
    /// </summary>
    public void Start()
    {


        GameObject.FindGameObjectWithTag("Fade").GetComponent<AudioSource>().mute = false;
        CamScript.playdieSound = false;
        isDead = false;
        isFlying = false;
        playerRb = GetComponent<Rigidbody2D>();
        CollidePoint = 0;
        flyingTime = 0;
        flyPoint = 0;
        startFlying = 0;
        ScoreScript.timeScorePosition = GameObject.FindGameObjectWithTag("TimePos").GetComponent<Transform>();
        if (HomeMenu.itIsMute == true)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }
    }

    private void LateUpdate()
    {
        if (isFlying == true)
        {
            // Measured from the last OnCollisionExit2D, so leaving a collider at 12.0 s gives 1.5
            // s at 13.5 s.
            flyingTime = Time.time - startFlying;
        }


    }
    private void Update()
    {
        if (Input.GetMouseButtonDown(0) == true)
        {
            Jump();
        }
        // While riding an obstacle, the player turns so that transform.up points away from the
        // parent's centre, which makes the next jump push outward.
        if(transform.parent != null)
        {
            Vector3 direction = transform.parent.position - transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 90f + angle));
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "obstacle")
        {
            if (isCollide == false)
            {
                playerAnim.SetBool("Jump", false);
                isJumping = false;
                isFlying = false;
                index.SetActive(false);
                // EndFlying runs its first part right away, so BestTime is checked against
                // flyingTime, which stops changing once isFlying is false.
                StartCoroutine(EndFlying());
                flyPoint = flyingTime;
                collidedRotationDegree = collision.gameObject.transform.localEulerAngles.z;
                // The combo is added before it is incremented, so consecutive landings score 0, 1,
                // 2 and so on. The sound plays from the second landing onward.
                ScoreScript.scoreCount += CollidePoint;
                CollidePoint += 1;
                if(CollidePoint>1)
                {
                    comboSound.Play();
                }
                if(CollidePoint>PlayerPrefs.GetFloat("BestCombo"))
                {
                    PlayerPrefs.SetFloat("BestCombo",CollidePoint);
                }

                ComboScoreAnim.SetTrigger("scaleCombo");
                JumpEffect.enableEmission = false;
                rotateEffect.enableEmission = true;
                isCollide = true;
                // Kinematic plus parenting lets the obstacle carry the player without physics
                // pushing it off.
                playerRb.bodyType = RigidbodyType2D.Kinematic;
                transform.rotation = Quaternion.Euler(0, 0, 0);
                transform.SetParent(collision.gameObject.transform);

            }
        }

        if (collision.gameObject.tag == "Fire")
        {
            Die();
        }

    }
    private void OnCollisionExit2D(Collision2D collision)
    {

        // Any exit starts the flight timer, including sliding off an obstacle without jumping.
        startFlying = Time.time;
        isFlying = true;

    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        // Degree is how far the obstacle has turned since landing, wrapped past 360. For example,
        // a landing at 350 with the obstacle now at 20 gives 20 + 360 − 350 = 30.
        float Degree = 0;
        if (collision.gameObject.transform.localEulerAngles.z > collidedRotationDegree)
        {
            Degree = collision.gameObject.transform.localEulerAngles.z - collidedRotationDegree;
        }
        else
        {
            Degree = collision.gameObject.transform.localEulerAngles.z + 360 - collidedRotationDegree;
        }

        // Staying on for nearly a full turn resets the combo to 1.
        if (Degree > 338)
        {
            CollidePoint = 1;
        }
    }

    public void Jump()
    {
        if (isJumping == false)
        {
            isJumping = true;
            FlyScoreAnim.SetBool("startScale", false);
            index.SetActive(true);
            JumpEffect.enableEmission = true;
            rotateEffect.enableEmission = false;
            playerAnim.SetBool("Jump", true);
            transform.parent = null;
            playerRb.bodyType = RigidbodyType2D.Dynamic;
            playerRb.AddForce(transform.up * force);

            // The reset is delayed so the player can clear the obstacle it just left before
            // landings count again.
            if (isCollide == true)
            {
                StartCoroutine(wait(0.1f));
            }
        }
    }
    IEnumerator wait(float time)
    {
        yield return new WaitForSeconds(time);
        isCollide = false;
    }
    public void Die()
    {
        // Die can be reached from several collisions, and this guard keeps records and menus from
        // being processed twice.
        if (isDead == true)
        {
            return;
        }
        isDead = true;
        GameObject.FindGameObjectWithTag("Fade").GetComponent<AudioSource>().mute = true;

        // The effect is unparented first so Destroy on the player does not remove it along with
        // the player.
        JumpEffect.transform.parent = null;
        Instantiate(deathEffect, transform.position, Quaternion.identity);
        Destroy(gameObject);
        
            // With Menu.secondPart false only the ad panel appears. Otherwise the death menu
            // shows, records are saved, and secondPart is set back to false.
            if (Menu.secondPart == false)
            {
                circleAds.SetActive(true);
            }
            else
            {
                playingMenu.SetActive(false);
                deathMenu.SetActive(true);
                if (ScoreScript.scoreCount > PlayerPrefs.GetFloat("BestScore"))
                {
                    PlayerPrefs.SetFloat("BestScore", ScoreScript.scoreCount);
                }

                PlayerPrefs.SetFloat("LastScore", ScoreScript.scoreCount);

                if (PlayerPrefs.GetFloat("BestCombo") > PlayerPrefs.GetFloat("BestComboEver"))
                {
                    PlayerPrefs.SetFloat("BestComboEver", PlayerPrefs.GetFloat("BestCombo"));
                }

                if (PlayerPrefs.GetFloat("BestTime") > PlayerPrefs.GetFloat("BestTimeEver"))
                {
                    PlayerPrefs.SetFloat("BestTimeEver", PlayerPrefs.GetFloat("BestTime"));
                }

                // "00.00" pads and rounds, so 7.5 displays as "07.50".
                bestScoreText.text = "BEST SCORE: " + PlayerPrefs.GetFloat("BestScore").ToString("00.00");
                lastScoreText.text = "SCORE: " + PlayerPrefs.GetFloat("LastScore").ToString("00.00");
                BestComboText.text = "\r\n×" + PlayerPrefs.GetFloat("BestCombo").ToString("00.00") ;
                BestTimeText.text = "\r\n" + PlayerPrefs.GetFloat("BestTime").ToString("00.00") ;
                Menu.secondPart = false;
            }
        
      


    }

    IEnumerator EndFlying()
    {
        // The fly-score animation holds for 1 s and the "+Time in AIR" text for 1.5 s. After that,
        // flyString is cleared for the next flight.
        FlyScoreAnim.SetBool("startScale", true);
        StartCoroutine(plusFly());
        if (flyingTime > PlayerPrefs.GetFloat("BestTime"))
        {
            PlayerPrefs.SetFloat("BestTime", flyingTime);

        }
        yield return new WaitForSeconds(1f);
        FlyScoreAnim.SetBool("startScale", false);
        ScoreScript.flyString = string.Empty;
    }
    IEnumerator plusFly()
    {
        plusFlytext.text = "+Time in AIR: " + ScoreScript.flyString + "s";
        yield return new WaitForSeconds(1.5f);
        plusFlytext.text = string.Empty;
    }

}
