/*
 * Each frame moves this object toward the nearer of two tagged players, measured in 2D, and tells
 * the game manager when any trigger touches it.
 */
using UnityEngine;

public class EnemyFollow : MonoBehaviour {

	public GameObject Perso1;
	public GameObject Perso2;
	public float Distance1;
	public float Distance2;
	public float Speed;
	
	void Start () {
	
	}

	void Update () {
		// The players may spawn after Start, so they are looked up here.
		if (Perso1 == null || Perso2 == null) {
			Perso1 = GameObject.FindGameObjectWithTag ("pA");
			Perso2 = GameObject.FindGameObjectWithTag ("pB");
		}
		Distance1 = Vector2.Distance(transform.position,  Perso1.transform.position);
		Distance2 = Vector2.Distance(transform.position,  Perso2.transform.position);
		// Scaling by frame time makes Speed units per second.
		float step = Speed * Time.deltaTime;
		// Equal distances pick Perso1; only a strictly greater Distance1 chases Perso2.
		if(Distance1 > Distance2)
		{
			transform.position = Vector3.MoveTowards(transform.position, Perso2.transform.position, step);
		}
		else
		{
			transform.position = Vector3.MoveTowards(transform.position, Perso1.transform.position, step);
		}
	}
	
	void OnTriggerEnter2D()
	{
		Scr_GameManager.Instance().PlayerABDead(2, "ExplosionP1","ExplosionP2","Gotcha!");
	}
}
