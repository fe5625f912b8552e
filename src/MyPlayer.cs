/*
 * Handles the player's side of the game. Each frame it switches UI panels through
 * LinkUi.me.mask_this when the game is finished or the fight target disappears, and it pulls
 * easy.me.car next to the player on the CallMount button. Collisions with tagged objects start a
 * fight, open the loot panel or bring the car. The boss set by a GameController collision is what
 * Update later checks to leave combat.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.AI;
using UnityEngine.Events;

///script du joueur permet des interactions.
/// tout doit passé par UI.
///la principale fonction de this est d'afficher les boutons.
//toutes les opérations logiques doivent passer par easy.

public class MyPlayer : MonoBehaviour
{

    public GameObject boss;
    public bool incombat;

    // Use this for initialization
    void Start()
    {

    }
    void Update()
    {

        // This runs every frame for as long as isfinish stays true.
        if (easy.me.isfinish)
        {

            //win.
            LinkUi.me.mask_this(2);
        }


        // A destroyed GameObject compares equal to null in Unity, so this fires once after the
        // boss is destroyed.
        if (incombat && boss == null)
        {
            incombat = false;
            LinkUi.me.mask_this(2);
            Debug.Log("GoOutCombat");


        }
if (ETCInput.GetButtonDown("CallMount"))
{
        // The car is only moved when it is more than 15 units away: at 20 it is pulled over, at 10
        // nothing happens.
        if (Vector3.Distance(transform.position, easy.me.car.transform.position) > 15f)
        {
            easy.me.car.transform.position = transform.position;
            Sonman.me.boost.Play();
        }
        }

    }

 
    public void OnTriggerEnter(Collider other)
    {

    }
    public void OnTriggerExit(Collider other)
    {

    }

    public void OnCollisionEnter(UnityEngine.Collision other)
    {

        Debug.Log("OnCollisionEnter");
        if (other.gameObject.tag == "GameController")
        {
             LinkUi.me.mask_this(0);
            incombat = true;
            boss = other.gameObject;
            boss.GetComponentInChildren<MecaBot>(true).enabled = true;
            easy.me.scriptboss = boss.GetComponent<info>();
            easy.me.boss = boss;
            easy.me.info = "FIGHT";
            // The target height is flattened so LookAt only turns the player around the vertical
            // axis, after a 1.5 unit step along the boss's forward.
            Vector3 target = boss.transform.position;
            target.y = transform.position.y;
            transform.position += boss.transform.forward * 1.5f;

            transform.LookAt(target);



        }
        if (other.gameObject.tag == "Loot")
        {
            // Retagging stops a second touch of the same object from opening panel 3 again.
            other.gameObject.tag = "Untagged";
            LinkUi.me.mask_this(3);
        }

        if (other.gameObject.tag == "Special")
        {
            
            easy.me.car.transform.position = transform.position +transform.forward *-2f;
            Sonman.me.boost.Play();
            LinkUi.me.mask_this(4);

        }

    }

    public void OnCollisionExit(UnityEngine.Collision other)
    {

    }







}
