// The example host, which plays the engine's part: Main plays a command a line (see README.md).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The player template's script: Instantiate copies its components field by field, so every
    /// live player shares the objects these fields point to.
    /// </summary>
    public static playerScript prefab;
    public static Menu menu;

    /// <summary>
    /// Rebuilds the scene from empty; the template gets every field before it is copied, since the
    /// copy only takes what it holds then.
    /// </summary>
    public static void Scene()
    {
        GameObject.scene.Clear();
        new GameObject("Fade").AddComponent<AudioSource>();
        new GameObject("TimePos");
        // A plain new GameObject gets no Start message, so Start is called here to begin the run.
        new GameObject("Score").AddComponent<ScoreScript>().Start();
        menu = new GameObject("Menu").AddComponent<Menu>();
        menu.player = new GameObject("Player");
        menu.player.AddComponent<Rigidbody2D>();
        prefab = menu.player.AddComponent<playerScript>();
        prefab.force = 10;
        var ui = new GameObject("UI");
        // The three animators set keys of their own, so one holds them all.
        prefab.playerAnim = prefab.FlyScoreAnim = prefab.ComboScoreAnim = ui.AddComponent<Animator>();
        prefab.JumpEffect = ui.AddComponent<ParticleSystem>();
        prefab.rotateEffect = ui.AddComponent<ParticleSystem>();
        prefab.comboSound = ui.AddComponent<AudioSource>();
        prefab.plusFlytext = ui.AddComponent<Text>();
        prefab.bestScoreText = ui.AddComponent<Text>();
        prefab.lastScoreText = ui.AddComponent<Text>();
        prefab.BestComboText = ui.AddComponent<Text>();
        prefab.BestTimeText = ui.AddComponent<Text>();
        prefab.deathEffect = new GameObject("DeathEffect");
        prefab.playingMenu = new GameObject("UI");
        prefab.index = new GameObject("UI");
        prefab.deathMenu = new GameObject("UI");
        prefab.deathMenu.SetActive(false);
        menu.circleAds = prefab.circleAds = new GameObject("UI");
        prefab.circleAds.SetActive(false);
        // The player and its death effect are prefabs, kept out of the scene.
        GameObject.scene.RemoveAll(o => o.tag is "Player" or "DeathEffect");
        // The live player is a copy of the template, and its Start runs during Instantiate.
        GameObject.Instantiate(menu.player, menu.player.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// The collision goes out before any Update, so this frame's Update already sees the contact.
    /// </summary>
    public static void Frame(bool click, string message = null, GameObject other = null)
    {
        Time.time += 0.1f;
        Input.mouseDown = click;
        if (message != null)
            GameObject.FindGameObjectWithTag("Player")?.SendMessage(message, new Collision2D { gameObject = other });
        // The loops run over a copy of the scene, so objects created meanwhile wait for the next
        // frame, while those removed still get this pass.
        foreach (var o in GameObject.scene.ToList()) o.SendMessage("Update");
        foreach (var o in GameObject.scene.ToList()) o.SendMessage("LateUpdate");
        MonoBehaviour.ResumeCoroutines();
    }

    /// <summary>
    /// Unknown words and unmet guards fall to the default, a frame with nothing pressed; the tests'
    /// wait is such a word.
    /// </summary>
    public static void Command(string line)
    {
        var words = line.Split(' ');
        var player = GameObject.FindGameObjectWithTag("Player")?.transform;
        var held = player?.parent;
        switch (words[0])
        {
            case "click":
                Frame(true);
                break;
            case "land" when player != null:
                var obstacle = new GameObject("obstacle");
                obstacle.transform.position = player.position - new Vector3(0, 1, 0);
                Frame(false, "OnCollisionEnter2D", obstacle);
                break;
            case "leave":
                Frame(false, "OnCollisionExit2D");
                break;
            case "turn" when held != null:
                // The player stands on top of the obstacle, which turns and carries it round.
                held.localEulerAngles = new Vector3(0, 0, (held.localEulerAngles.z + float.Parse(words[1])) % 360);
                // With z at 90, up is (-1, 0), so the player sits one unit left of the obstacle.
                player.position = held.position + held.up;
                Frame(false, "OnCollisionStay2D", held.gameObject);
                break;
            case "fire":
                Frame(false, "OnCollisionEnter2D", new GameObject("Fire"));
                break;
            // Only while the offer shows; goto default then also plays a frame, so the new player
            // gets an Update.
            case "continue" when menu.circleAds.activeSelf:
                menu.Continue();
                goto default;
            default:
                Frame(false);
                break;
        }
    }

    public static void Main(string[] args)
    {
        // Before Scene, so the first player's Start already sees the mute.
        if (args.Contains("mute")) new HomeMenu().MuteButton();
        Scene();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Command(line);
            // The text fields are shared with the live player's clone, so the template shows its
            // writes; the combo text starts with a line break, hence the Replace.
            Console.WriteLine($"score {ScoreScript.scoreCount:0.00} combo {playerScript.CollidePoint} air {playerScript.flyingTime:0.00} volume {AudioListener.volume} | {prefab.plusFlytext.text} | continue {prefab.circleAds.activeSelf} | {prefab.lastScoreText.text} {prefab.bestScoreText.text} {prefab.BestComboText.text} {prefab.BestTimeText.text}".Replace("\r\n", " "));
        }
    }
}
