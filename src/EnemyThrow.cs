/*
 * Makes an enemy throw a knife from 1 unit behind and 1 unit above itself every 3 seconds, after a
 * 2.5-second delay, while its EnemyScript is not dead.
 */
using UnityEngine;

public class EnemyThrow : MonoBehaviour {

    public GameObject knife;
    public Animator anim;
    EnemyScript enemyScript;
	void Start ()
    {
        enemyScript = GetComponent<EnemyScript>();
        anim = GetComponent<Animator>();
        InvokeRepeating("Spawner", 2.5f, 3f);
	}

    public void Spawner()
    {
        if (!enemyScript.dead)
        {
            Instantiate(knife, new Vector3(gameObject.transform.position.x - 1f, gameObject.transform.position.y + 1f, gameObject.transform.position.z), knife.transform.rotation);
            anim.Play("Rogue_attack_03");
        }
    }

}
