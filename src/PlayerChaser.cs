/*
 * Makes this body drift toward the player object found by name, on three timers with random start
 * offsets: the cached squared distance is refreshed every 2 s, a pull force is applied every 1 s,
 * and a small random jump is made every 5 s.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[System.Serializable]
public class PlayerChaser : MonoBehaviour
{
	private GameObject playerObject;
	private bool closeEnough;
	private Vector3 offset;
	private float distance;
	private float size;
	private float lastDistance;

	public virtual void Start (){
		// find our player
		playerObject = GameObject.Find("Lander v3");
		InvokeRepeating("TestLocation",5,5);
		InvokeRepeating("UpdateDistance",Random.Range(0.1f,0.9f),2);
		InvokeRepeating("MoveTowardPlayer",Random.Range(0.1f,0.9f),1);

		// pick a random color and scale
		this.renderer.material.color = new Color(Random.Range(0.8f,0.95f),Random.Range(0.8f,0.95f),Random.Range(0.8f,0.95f));
		this.transform.localScale *= Random.Range(0.8f,1.2f);
	}
	public virtual void Update (){
	}
	public virtual void UpdateDistance (){
		offset = playerObject.transform.position - this.transform.position;
		distance = offset.sqrMagnitude;
	}
	public virtual void MoveTowardPlayer (){
		Vector3 offset = playerObject.transform.position - this.gameObject.transform.position;
		offset.Normalize();

		// distance is squared; with the cap at 3000 the force runs from 30 up to 30 + 3000/20 =
		// 180, e.g. 1000 gives 80.
		if(distance > 3000)
			distance = 3000;

		rigidbody.AddForce(offset * (30+(distance/20)));
	}
	public virtual void TestLocation (){
		transform.localPosition = transform.localPosition + new Vector3(Random.Range(-0.5f,0.5f),Random.Range(-0.5f,0.5f),Random.Range(-0.5f,0.5f));
	}
	public virtual void OnParticleCollision (GameObject other){
		// Particles hitting the player push it down with a fixed force.
		if(other == playerObject)
			playerObject.rigidbody.AddForce(new Vector3(0,-1000,0));
	}
}
