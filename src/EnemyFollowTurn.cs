using UnityEngine;

public class EnemyFollowTurn : MonoBehaviour 
{

	public GameObject Perso1;
	public GameObject Perso2;

	public GameObject Amb;

	public float AngleEnemy;
	public float Speed;


	public Vector3 RightAngle;
	public Vector3 LeftAngle;
	public Vector3 Movements;
	// Use this for initialization
	void Start () 
	{
		// The int overload excludes the max, so 0 or 1 picks either player with equal odds.
		int random = Random.Range (0, 2);
		if(random==0)
		{
			Amb = Perso1;
		}
		else
		{
			Amb = Perso2;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The players may spawn after Start, so they are looked up here and the target is
		// picked from them then.
		if (Perso1 == null || Perso2 == null) {
			Perso1 = GameObject.FindGameObjectWithTag ("pA");
			Perso2 = GameObject.FindGameObjectWithTag ("pB");
			Start ();
		}
		// The vector points from target to enemy; exactly 90 degrees turns neither way.
		AngleEnemy = Vector2.Angle (transform.right, transform.position - Amb.transform.position);

		transform.Translate (Movements * Time.deltaTime);
		if (AngleEnemy < 90) 
		{
			transform.Rotate (RightAngle * Time.deltaTime);
		} 
		else if (AngleEnemy > 90)
		{
			transform.Rotate (LeftAngle * Time.deltaTime);
		}
	}
}
