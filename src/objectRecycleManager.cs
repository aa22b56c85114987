/*
 * Publishes itself as the static instance in Awake, then runs an empty build step.
 */
using UnityEngine;

public class objectRecycleManager : MonoBehaviour {

	public static objectRecycleManager instance;

	void Awake(){
		instance = this;
		this.buildObjectRecyclers();
	}

	void buildObjectRecyclers(){

	}
}
