/*
 * Drives one puppet-controlled fighter. Start finds the info, Animator and PuppetMaster parts
 * under the same root and picks the opponent from easy.me: the boss for the player's info, the
 * player otherwise. It then hooks the BehaviourPuppet events, sets fixed life and energy values
 * and runs a regeneration that slows over thirty seconds. Muscle collisions during an attack
 * damage the target, set its Animator parameters and add score, while hithere damages this fighter
 * instead. easy.me.scriptplayer and scriptboss must be set before Start runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using RootMotion.Dynamics;
using UnityEngine.AI;
using UnityEngine.EventSystems;

namespace RootMotion.Demos
{
    //Pupette gère les interaction avec les Meca.
    //la classe contient les données de base via info.
    //modifier le info pour changer la vie ou la résistance aux coups.
    public class Pupette : MonoBehaviour
    {
        //si le coup est superieur a cette valeur alors le meca donne une réaction.
        public float minCollisionImpulse = 100f;
        /// <summary>
        /// Start overwrites these component fields with lookups, so inspector values are replaced.
        /// </summary>
        public BehaviourPuppet puppet;
        public UserControlThirdPerson control_pla;
        public UserControlAI control_bot;
        public CharacterPuppet control_pup;
        public PuppetMaster master;
        public PuppetMaster master_target;
        public int emission = 2;
        public float emissionImpulseAdd = 0.01f;
        public int maxEmission = 7;
        ParticleSystem particles;
        public info action;
        public Animator meca;
        /// <summary>
        /// iswaiting is set by OnCollisionImpulse and cleared by after once wait seconds have
        /// passed.
        /// </summary>
        public bool iswaiting;
        public float wait = 0.1f;
        public AnimationCurve cc;
        public float offsetcc;
        public float tt;
        public bool bot;
        public int iam;

        public bool shake;
        /// <summary>
        /// target is the opposing info chosen in Start, and its invu flag blocks further landed
        /// hits for 0.3 s.
        /// </summary>
        public info target;
        public bool invu;
        /// <summary>
        /// Counts landed hits modulo 5.
        /// </summary>
        public int hit;
        public Vector3 vbug;
        public int ido;
        public bool look;
        /// <summary>
        /// Holds the last loot spawned by check, so the next spawn removes it first.
        /// </summary>
        public GameObject gg;
        public void Set_iam(int page)
        {
            iam = page;
        }

        IEnumerator Start()
        {
            //il cherche les composants enfant pour les interactions necessaire.
            action = gameObject.transform.root.GetComponentInChildren<info>();
            // Lookups start from transform.root and take the first match anywhere in the
            // character's hierarchy.
            meca = gameObject.transform.root.GetComponentInChildren<Animator>();
            puppet = gameObject.GetComponentInChildren<BehaviourPuppet>();
            master = gameObject.GetComponentInChildren<PuppetMaster>();
            control_pla = gameObject.GetComponentInChildren<UserControlThirdPerson>();
            control_bot = gameObject.GetComponentInChildren<UserControlAI>();
            control_pup = gameObject.GetComponentInChildren<CharacterPuppet>();
       
            // This is a reference comparison: only this fighter's own player info selects the boss
            // as target.
            if (action == easy.me.scriptplayer) {
                target = easy.me.scriptboss; 
                master_target = target.GetComponentInChildren<PuppetMaster>();
            } else {
                target = easy.me.scriptplayer;
                master_target = target.GetComponentInChildren<PuppetMaster>();
            }

            //observer le traumatisme sur les composant pour réagir.
            if (puppet != null)
            {
                puppet.OnCollisionImpulse += OnCollisionImpulse;
            }

            puppet.OnPostMuscleCollision += OnMuscleCollision;
            puppet.onLoseBalance.unityEvent.AddListener(() => {
                OnLoseBalance();
            });
            puppet.onLoseBalanceFromPuppet.unityEvent.AddListener(() => {
                LoseBalanceFromPuppet();
            });
            puppet.onRegainBalance.unityEvent.AddListener(() => {
                onRegainBalance();
            });
            puppet.onGetUpProne.unityEvent.AddListener(() => {
                onGetUpProne();
            });
            // "Perso" marks the player, and any other object becomes a bot that enables MecaBot
            // and calls fake every second after a one-second delay.
            if (name == "Perso") {
   
            } else {
                gameObject.transform.root.GetComponentInChildren<MecaBot>(true).enabled = true;
                bot = true;
                InvokeRepeating("fake" , 1f, 1f);
            }

            yield return new WaitForSeconds(0.1f);
            action.life = 1000;
            action.pow_atk = 1;
            action.max_life = 1000 ;
            action.Energie = 100;
            // Regeneration ticks every 0.25 s for ten seconds, then every 0.5 s, then every 0.75
            // s, and then stops; the first phase gives roughly 39 ticks.
            InvokeRepeating("regen" , 0.5f, 0.25f);
            yield return new WaitForSeconds(10f);
            CancelInvoke("regen");
            InvokeRepeating("regen" , 0.5f, 0.5f);
            if (name == "Perso")
            {
                // shake is set for the player after ten seconds, and the next hithere clears it.
                shake = true;
                
            }
            yield return new WaitForSeconds(10f);
             CancelInvoke("regen");
            InvokeRepeating("regen" , 0.5f, 0.75f);
              yield return new WaitForSeconds(10f);
             CancelInvoke("regen");

        }

            /// <summary>
            /// Fills the bot's movement floats with random values in [-1, 1].
            /// </summary>
            public void fake(){
                           meca.SetFloat("Horizontal" , UnityEngine.Random.Range(-1f,1f));
                    meca.SetFloat("Vertical" , UnityEngine.Random.Range(-1f,1f));
            }

        //reprend l'observation retirée par OnDisable (Start ne repasse pas).
        void OnEnable()
        {
            if (puppet != null)
            {
                puppet.OnCollisionImpulse += OnCollisionImpulse;
                puppet.OnPostMuscleCollision += OnMuscleCollision;
            }
        }

        /// <summary>
        /// Only the two C# event handlers are removed here, and the listeners added with
        /// AddListener in Start stay attached.
        /// </summary>
        void OnDisable()
        {
            if (puppet != null)
            {
                puppet.OnCollisionImpulse -= OnCollisionImpulse;
            }

            if (puppet != null) puppet.OnPostMuscleCollision -= OnMuscleCollision;
        }

        void OnDestroy()
        {
            if (puppet != null)
            {
                puppet.OnCollisionImpulse -= OnCollisionImpulse;
            }

            if (puppet != null) puppet.OnPostMuscleCollision -= OnMuscleCollision;
        }
        public void LoseBalanceFromPuppet()
        {
            Debug.Log(" LoseBalanceFromPuppetLoseBalanceFromPuppetLoseBalanceFromPuppetLoseBalanceFromPuppetLoseBalanceFromPuppet");
        }
        public void OnLoseBalance()
        {
 
            Debug.Log("OnLoseBalanceOnLoseBalanceOnLoseBalanceOnLoseBalanceOnLoseBalanceOnLoseBalanceOnLoseBalance ");

            // Losing balance puts pin and muscle weight back to full.
            master.pinWeight = 1f;
            master.muscleWeight = 1f;

        }

        public void onRegainBalance()
        {
            Debug.Log("onRegainBalanceonRegainBalanceonRegainBalanceonRegainBalanceonRegainBalanceonRegainBalance");
            // Clears the flag that a fourth consecutive landed hit sets on this fighter's
            // Animator.
            meca.SetBool("dead" , false);

        }

        public void onGetUpProne()
        {

   
            Debug.Log("onGetUpProneonGetUpProneonGetUpProneonGetUpProneonGetUpProneonGetUpProne");
            meca.SetBool("dead" , false);
        }
        public void regen(){
            if(!action.dead){
            // Life is clamped to 0–1000 and energy to 0–100, so energy at 98 becomes 100, not 103.
            action.life = Mathf.Clamp ( action.life + 1f, 0f , 1000);
            action.Energie = Mathf.Clamp (action.Energie + 5 , 0 , 100);
            }

        }

        /// <summary>
        /// Called 0.3 s after a landed hit to let the target be hit again.
        /// </summary>
        public void end_invu(){
            target.invu = false;
        }
        public void OnMuscleCollision(MuscleCollision mus)
        {
            // A hit lands only if action.fast exists and has not yet landed, the other root has a
            // different info, the attack flag is on and the target is not invulnerable. Setting
            // onetime limits each attack to one landing.
            if(action.fast != null){
            if(!action.fast.onetime){
            if (mus.collision.transform.root.GetComponent<info>() != null && mus.collision.transform.root.GetComponent<info>() != action){

                Debug.Log(transform.root.name + "Muscle" + mus.collision.transform.root.name + "ff "  + mus.collision.contacts[0].thisCollider.transform.root.name ); 
                if(action.fast.atk && !target.invu){
                    target.invu = true;
                    Invoke("end_invu" , 0.3f);
                action.fast.onetime = true;
                //determine la puissance.
                float linpact = mus.collision.relativeVelocity.magnitude;
                
                //inscrit le nombre de coup consecutif.
                hit = (hit + 1) % 5;
                //0 1 2 3 4 -> 4 
                target.meca.SetFloat("Y", mus.collision.contacts[0].point.y);
                // F gets the relative collision speed, and Y gets the contact height.
                target.meca.SetFloat("F", linpact);
                // hit goes 1, 2, 3, 4, 0, so the fourth landed hit and then every fifth sets dead.
                // Otherwise there is a 70% chance of setting hit.
                if (hit == 4)
                {
                    target.meca.SetBool("dead" , true);
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 100) < 70f) { target.meca.SetBool("hit" , true);}
                }

                   // on crée un effet de style sur le point de collision entre les deux meca.
                    GameObject fx = Instantiate(easy.me.super_obj[ UnityEngine .Random .Range(0 , easy.me.super_obj.Length)], mus.collision.contacts[0].point ,UnityEngine .Random .rotation );
                    Destroy(fx , 5f);
                    Sonman.me.play_sound ( Sonnore.sonhit , mus.collision.contacts[0].point );

                // The integer overload returns 6 to 11. At speed 3 and a roll of 8, the target
                // loses 24 life and the score gains 24.
                float puis = UnityEngine.Random.Range(6, 12);
                target.life -= linpact  * puis ;

                target.check_if_life();
                if(action.dead ){
                    meca.SetBool("dead2" , true);
                }
                // Only the player reports damage and grows the combo, and a bot landing a hit
                // resets the combo to 0.
                if (!bot ){
                easy.me.Calcul_dmg(linpact  * puis); 
                easy.me.combo = easy.me.combo +1;}else{
                    easy.me.combo = 0;
                }

                easy.me.score += (int)(linpact * puis);

            }}}}
        }



        public void LateUpdate() {

            if(!bot){
            // Keyboard and on-screen axes are summed, so both held fully give 2.
            float xx = Input.GetAxisRaw("Horizontal") + ETCInput .GetAxis ("Horizontal") ;
            float yy = Input.GetAxisRaw("Vertical") + ETCInput .GetAxis ("Vertical");
            meca.SetFloat("Horizontal" , xx);
            meca.SetFloat("Vertical" , yy);  }

        
            // youwin is set on every frame after the finish while the player's life is not
            // negative.
            if(easy .me .isfinish && name == "Perso" && action .life >=0f){
                easy .me .youwin = true;
            }
        }

        public void hithere(UnityEngine.Collision other, MuscleCollisionBroadcaster muscle){
            Debug.Log(transform.root.name + "hit " + other.transform.root.name );
            Debug.Log(other.collider.name + "other.contacts [0].normal.magnitude" + other.relativeVelocity .magnitude );


            if (shake) {
                shake = false;
            } 
   
            // Needs a Rigidbody on the muscle. The impulse is ten times the collision speed, and
            // the force is 35 times the muscle's velocity.
            muscle.Hit(other.relativeVelocity  .magnitude * 10f , muscle .gameObject .GetComponent <Rigidbody >().velocity *35f, other.contacts[0].point );
            // Damage here equals the relative speed, with no random multiplier.
            action.life -= other.relativeVelocity  .magnitude;
            tt = 0f;
            if (!bot ){
            easy.me.Calcul_dmg(other.relativeVelocity  .magnitude); 
            easy.me.combo = easy.me.combo +1;
            }else{
                easy.me.combo = 0;
            }

            easy.me.score += (int)other.relativeVelocity  .magnitude;
            action.check_if_life();
            Invoke("after_hit" , 0.5f);
           Invoke("after_hit" , 0.5f);
            Invoke("after_hit" , 0.5f);
        }

        /// <summary>
        /// Each call raises pin and muscle weight by 0.005, clamped to 1.
        /// </summary>
        public void after_hit(){
              master.pinWeight = Mathf.Clamp01(master.pinWeight + 0.005f);
            master.muscleWeight = Mathf.Clamp01(master.muscleWeight + 0.005f);  
        }

        /// <summary>
        /// Costs 5 energy, clamped at 0, and sets action to a random integer from 0 to 3.
        /// </summary>
        public void send_int(int i){
            
            ido = i;
            action.Energie = Mathf.Clamp (action.Energie - 5 , 0 , 100);
            meca.SetFloat("action" , UnityEngine.Random.Range ( 0 , 4));
                    

      
            }


        /// <summary>
        /// Unknown names leave ido unchanged, and no name maps to 4.
        /// </summary>
        public void use_by_name(string Action){
            Debug.Log("Use Pupette");
            if (Action == "atka"){
                ido = 1 ;
            }
            if (Action == "atkb"){
                ido = 2 ;
            }
            if (Action == "atkc"){
                ido = 3 ;
            }
            if (Action == "atkd"){
                ido = 5 ;
            }
            if (Action == "atke"){
                ido = 6 ;
            }
            if (Action == "atkf"){
                ido = 7 ;
            }
            if (Action == "atkg"){
                ido = 8 ;
            }
            if (Action == "atkh"){
                ido = 9 ;
            }
        }
        public void Push_Here(){
                      master.pinWeight = 1f;
              master.muscleWeight = 1f;
              tt = 0.88f;

        }
        public void Setup_Master(){
            master.muscleSpring = 75f;
            master.muscleDamper = 50f;
            master.pinDistanceFalloff = 5f;
           master.blendTime = 0.3f;
             master.solverIterationCount = 12;
        }
        public void check(){
            //crée un loot a la place du l'ancien.

            if (gameObject.GetComponentInChildren<PropMelee>() == null){
                // Runs only when no PropMelee is found in children, replacing the previous loot at
                // the info's position.
                if (gg != null){
                    Destroy(gg);
                }

                gg = Instantiate(easy.me.PickObj, action.transform.position, Quaternion.identity);

            }

            
        }

        void OnCollisionImpulse(MuscleCollision m, float impulse)
        {
            if (m.collision.contacts.Length == 0) return;

           
            // Only react if the impulse is big enough
            if (impulse < minCollisionImpulse) return;

            Debug.Log("OnCollisionImpulse" + m.collision.collider.name)  ;
            
            // The iswaiting flag keeps a second after call from being scheduled during the wait.
            if(m.collision.transform.root.GetComponentInChildren <Basic_anim >() != null && !iswaiting ){
            Invoke("after", wait);
            iswaiting = true;
            }

  

        }

        public void after() {
            iswaiting = false;
        }

    }
}
