/*
 * Fires projectiles automatically whenever a countdown runs out, with extra shots from any active
 * gun accessories. Awake takes PlayerController, and Start then asks it for GameManager and
 * PlayerStats, since the stats are needed to set the first timer. Each physics step lowers the
 * timer and calls Fire, which resets the timer before spawning so only one volley goes out per
 * interval.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour {

	public Transform bulletSpawner;
	public Transform projectilePrefab;
	/// <summary>
	/// Lets other code stop the automatic fire without touching the timer.
	/// </summary>
	[HideInInspector] public bool canFire = true;
	float fireTime;
	GameManager gm;
	PlayerStats stats;
	PlayerController con;

	void Awake () {
		con = GetComponent<PlayerController>();
	}

	void Start () {
		gm = con.GetGm();
		stats = con.GetStats();
		ResetFireTimer();
		
	}
	
	void FixedUpdate () {
		fireTime -= Time.deltaTime;
		Fire();
	}

	public void Fire () {
		if(fireTime <= 0 && canFire){
			
			ResetFireTimer();
			// Projectiles are parented to the player and shrunk to 0.6 scale, as are the accessory
			// shots below.
			Transform instance = Instantiate(projectilePrefab, bulletSpawner.position, bulletSpawner.rotation, this.transform);
			instance.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
			con.PlayAudio(con.sounds[0], 0.4f, 2.27f);
			if(transform.FindChild("Accessories").FindChild("Accessory_guns").gameObject.activeSelf){
				// Each of the four side guns fires from its first child.
				for (int i = 0; i < 4; i++) {
					Transform accessory = transform.FindChild("Accessories").FindChild("Accessory_guns").GetChild(i).GetChild(0);
					Transform ins = Instantiate(projectilePrefab, accessory.position, accessory.rotation, this.transform);
					ins.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
				}
			}
			if(transform.FindChild("Accessories").FindChild("Accessory_front_guns").gameObject.activeSelf){
				// Each of the two front guns fires the same way.
				for (int i = 0; i < 2; i++) {
					Transform accessoryF = transform.FindChild("Accessories").FindChild("Accessory_front_guns").GetChild(i).GetChild(0);
					Transform insF = Instantiate(projectilePrefab, accessoryF.position, accessoryF.rotation, this.transform);
					insF.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
				}
			}
		}
	}

	void ResetFireTimer () {
		fireTime = stats.fireRate;
		if(PlayerPrefs.HasKey("fireRate")){
			// Upgrade levels above 1 cut 0.05 s per level: a fireRate of 0.5 at level 4 gives 0.5
			// − 0.2 = 0.3 s.
			if(PlayerPrefs.GetInt("fireRate") > 1){
				float incBy = PlayerPrefs.GetInt("fireRate") * 0.05f;
				fireTime -= incBy;
			}
		}
	}
}
