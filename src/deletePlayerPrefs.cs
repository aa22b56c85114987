using UnityEngine;

public class deletePlayerPrefs : MonoBehaviour {

	public bool DeleteAll;
	// Use this for initialization
	void Awake () {
		// When this is set, every saved preference is wiped at Awake, before other scripts load
		// them. That includes the wind direction and the backer data.
		if(this.DeleteAll){
			PlayerPrefs.DeleteAll();   //Delete your PP
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
