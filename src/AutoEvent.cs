using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

//auto event lance un serie d'instruction de facon automatique pour l'aleatoire surtout pour le faire apparatire en aleatoire dans une liste et a intervalle controler.
public class AutoEvent : MonoBehaviour
{
    //liste option.
    [SerializeField]
    public List <Option> op;

    void Start()
    {

        // One looping coroutine runs per option, and the option index is passed as its
        // argument.
        for (int i = 0; i < op.Count; i++)
        {
            StartCoroutine("routine", i);
        }
    }
    //tick aleatoire entre x et y.
    //en fonction du tag cherche le tag et crée un object.
    //LOOP
    public IEnumerator routine(int index)
    {

        // The initial delay applies only once because it is zeroed afterwards. Each later cycle
        // waits a random time between auto.x and auto.y.
        yield return new WaitForSeconds(op[index].wait);
        op[index].wait =0f;
        float delay = Random.Range(op[index].auto.x, op[index].auto.y);
        yield return new WaitForSeconds(delay);


        op[index].eve.Invoke();

        // The next cycle is started before spawning, so a spawn error does not stop the loop.
        StartCoroutine("routine" , index);

        if (op[index].obj != null && op[index].obj.Length > 0)
        {
            // The tag name is the enum name of tt. The spawn is skipped when no object carries
            // that tag.
            string tagName = System.Enum.GetName(typeof(Tagg), op[index].tt);

       if(GameObject.FindGameObjectsWithTag(tagName).Length > 0){
             GameObject[] spawnpoints =  GameObject .FindGameObjectsWithTag(tagName);
       
            easy.me.Create_new(op[index].obj[Random.Range(0 , op[index].obj.Length)]  , spawnpoints[Random.Range(0 , spawnpoints.Length)].transform);
       }
        }

 

    }

    //import au menu pour arret du lancement precedrant victoire ou autre.
    void Update()
    {

        // Stops every spawn loop once the game is finished.
        if (easy.me.isfinish)
        {
            StopAllCoroutines();
        }
    }
    //stock les options
    [System.Serializable]
    public class Option
    {
        //temps d'apparition
        public Vector2 auto = new Vector2(1f, 1f);
        public float wait;
        //tag pour la localisation.
        public Tagg tt;
        //liste pour varier.
        public GameObject[] obj;
        //l'evenement possible pour autre chose.
        public UnityEvent eve;
    }
}
