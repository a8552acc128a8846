/*
 * Lets the player drop through this platform. Collision callbacks track the Player-tagged objects
 * touching it. When the joystick button raises isFallPlatform while the player is listed,
 * player–platform collision is ignored for one second, and PlayerClimb.isFallPlatform blocks ledge
 * grabs during that time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OneWayPlatform : MonoBehaviour
{
    /// <summary>
    /// Holds the first platform whose Start runs; later platforms leave it unchanged.
    /// </summary>
    public static OneWayPlatform instance;
    public List<GameObject> currentobject = new List<GameObject>();
    private BoxCollider2D box;
    public BoxCollider2D Playerbox;
    public JoySkic_Button JoyButton;
    public PlayerClimb playerclimb;
    public GameObject Player;
    private void Start()
    {
        box = GetComponent<BoxCollider2D>();
        if (instance == null)
        {
            instance = this;
        }
    }
    private void Update()
    {
        if (JoyButton.isFallPlatform)
        {
            if (currentobject.Contains(Player))
            {
                Physics2D.IgnoreCollision(Playerbox, box, true);
                StartCoroutine(Recover());
                playerclimb.isFallPlatform = true;
                // Clearing the button flag consumes the request so it fires once; when the player
                // is not on this platform, the flag is left as it is.
                JoyButton.isFallPlatform = false;
            }

        }
       
    }

    IEnumerator Recover()
    {
        // After one second the collision pair and ledge climbing are enabled again.
        yield return new WaitForSeconds(1);
        Physics2D.IgnoreCollision(Playerbox, box, false);
        playerclimb.isFallPlatform = false;
        StopCoroutine(Recover());
    }
   

    private void OnCollisionEnter2D(Collision2D co)
    {
        if (co.transform.CompareTag("Player"))
        {
            currentobject.Add(co.gameObject);
        }
    }
    private void OnCollisionExit2D(Collision2D co)
    {
        if (co.transform.CompareTag("Player"))
        {
            currentobject.Remove(co.gameObject);
        }
    }
}
